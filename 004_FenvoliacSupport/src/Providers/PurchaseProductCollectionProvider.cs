using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides a set of methods for performing operations on PurchaseProductCollection entities.
	/// </summary>
	internal class PurchaseProductCollectionProvider : PurchaseProductProviderBase
	{
		#region Get Methods

		/// <summary>
		/// Gets a collection of PurchaseProductCollection entities from the data store.
		/// </summary>
		/// <param name="loadSpan">A PurchaseProductLoadSpan.</param>
		/// <returns>A PurchaseProductCollection.</returns>
		internal PurchaseProductCollection Get(PurchaseProductLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Gets a collection of PurchaseProductCollection entities from the data store, applying the query.
		/// </summary>
		/// <param name="query">The query to apply.</param>
		/// <param name="loadSpan">A PurchaseProductLoadSpan.</param>
		/// <returns>A PurchaseProductCollection.</returns>
		internal PurchaseProductCollection Get(EntityQuery query, PurchaseProductLoadSpan loadSpan)
		{
			if (query == null) { throw new ArgumentNullException("query"); }

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Gets a collection of PurchaseProducts for a Purchase.
		/// </summary>
		/// <param name="loadSpan">A PurchaseProductLoadSpan.</param>
		/// <param name="query">The query to apply.</param>
		/// <param name="purchase">The Purchase to use.</param>
		/// <param name="preInsertIds">A preinsert list.</param>
		/// <param name="partialQuantities">Flag indicating if partial quantities should be returned.</param>
		/// <returns>A PurchaseProductCollection.</returns>
		internal PurchaseProductCollection GetForPurchase(PurchaseProductLoadSpan loadSpan, EntityQuery query, Purchase purchase, List<int> preInsertIds, Boolean partialQuantities)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			try
			{
				StringBuilder customWhereCondition = new StringBuilder();

				if (partialQuantities)
				{
					// The filter is added to the caller's query object and stays on it after this
					// call.
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("VendorProduct.Product.AllowPartialQuantities", EntityQuery.SearchFilterCondition.Is, 1));
				}

				// Actual purchase.
				if (!purchase.IsNew)
				{
					customWhereCondition.AppendFormat(" {0}.{1} = @purchaseId", "PURCHASE_PRODUCTS", "ID_PURCHASE");

					DataAccessService.AddParameter("@purchaseId", DataDefinitionsBase.PurchaseIdentifierColumn, purchase.Identifier);
				}
				// Fake purchase.
				else
				{
					// A new purchase has no rows of its own yet, so its lines are found only by
					// their pre-inserted ids. With none there is nothing to load, and the data
					// store is not queried.
					if (preInsertIds.Count == 0)
					{
						return new PurchaseProductCollection();
					}
					else
					{
						customWhereCondition.AppendFormat(" {0}.{1} IN (", "PURCHASE_PRODUCTS", "ID");

						foreach (int id in preInsertIds)
						{
							customWhereCondition.AppendFormat("{0}, ", id);
						}

						// The closing parenthesis goes on before the trailing separator is cut, so
						// the last ", " sits just before it. For ids 4 and 7 the text "
						// PURCHASE_PRODUCTS.ID IN (4, 7, )" becomes " PURCHASE_PRODUCTS.ID IN (4,
						// 7)".
						customWhereCondition.Append(")");

						// Remove the last comma.
						customWhereCondition = customWhereCondition.Remove(customWhereCondition.ToString().LastIndexOf(", "), 2);
					}
				}

				// This replaces any custom condition already set on the query.
				query.CustomWhereCondition = customWhereCondition.ToString();

				return base.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters gather on DataAccessService until they are cleared. Clearing here,
				// also on the early return or an exception, keeps @purchaseId out of the next
				// command.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Gets a count of the PurchaseProducts for a Purchase.
		/// </summary>
		/// <param name="purchase">The Purchase to use.</param>
		/// <param name="preInsertIds">A preinsert list.</param>
		/// <returns>The count.</returns>
		internal Int32 GetForPurchaseCount(Purchase purchase, List<int> preInsertIds)
		{
			try
			{
				StringBuilder customWhereCondition = new StringBuilder();

				// Real purchase.
				if (!purchase.IsNew)
				{
					customWhereCondition.AppendFormat(" {0}.{1} = @purchaseId", "PURCHASE_PRODUCTS", "ID_PURCHASE");

					DataAccessService.AddParameter("@purchaseId", DataDefinitionsBase.PurchaseIdentifierColumn, purchase.Identifier);
				}
				// New purchase.
				else
				{
					if (preInsertIds.Count == 0)
					{
						return 0;
					}
					else
					{
						customWhereCondition.AppendFormat(" {0}.{1} IN (", "PURCHASE_PRODUCTS", "ID");

						foreach (int id in preInsertIds)
						{
							customWhereCondition.AppendFormat("{0}, ", id);
						}

						customWhereCondition.Append(")");

						// Remove the last comma.
						customWhereCondition = customWhereCondition.Remove(customWhereCondition.ToString().LastIndexOf(", "), 2);
					}
				}

				string sql = string.Format("SELECT COUNT({0}.{1}) FROM {0} WHERE {2}", "PURCHASE_PRODUCTS", "ID", customWhereCondition.ToString());

				// COUNT yields an integer scalar, which is unboxed directly to Int32.
				return (Int32)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Updates a set of records with the specified Purchase.
		/// </summary>
		/// <param name="purchase">The Purchase record to update.</param>
		/// <param name="preInsertIds">The list of PurchaseProducts to update.</param>
		internal void UpdatePreInsert(Purchase purchase, List<int> preInsertIds)
		{
			try
			{
				if (preInsertIds.Count == 0)
				{
					return;
				}

				StringBuilder idCommaList = new StringBuilder();

				foreach (int id in preInsertIds)
				{
					idCommaList.AppendFormat("{0}, ", id);
				}

				// With an empty list LastIndexOf returns -1 and Remove would throw, so the trim
				// only runs when ids exist.
				if (preInsertIds.Count > 0)
				{ idCommaList = idCommaList.Remove(idCommaList.ToString().LastIndexOf(", "), 2); }

				StringBuilder sql = new StringBuilder();
				// The ids are written into the statement as integer literals; only the purchase
				// identifier goes as a parameter.
				sql.AppendFormat("UPDATE {0} SET {1} = @purchaseId WHERE {2} IN ({3})",
					"PURCHASE_PRODUCTS", "ID_PURCHASE", "ID", idCommaList.ToString());

				DataAccessService.AddParameter("@purchaseId", DataDefinitionsBase.PurchaseIdentifierColumn, purchase.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region DataDefinitions

		private class DataDefinitions : PurchaseProductProvider.DataDefinitions
		{
		}
		#endregion
	}
}
