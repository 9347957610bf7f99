/*
 * Loads product collections from the database, optionally filtered through an EntityQuery. The
 * vendor and asset-type methods build SQL WHERE text, and sometimes a join, against the
 * vendor-product link table. They bind values as parameters on the shared DataAccessService before
 * calling LoadCollection, then clear those parameters in a finally block so they never carry over
 * into a later command. Sorting by Name is applied by the excluding-vendor and asset-type lookups.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>BL For Collection</summary>
	internal class ProductCollectionProvider : Fenvolia.cSupport.Providers.Generated.ProductProviderBase
	{
		internal ProductCollection Get( ProductLoadSpan loadSpan)
		{
			// This overload passes null for the query, so LoadCollection gets no filter, join or
			// sort. Only this overload allows that; the others reject a null query.
			ValidateLoadSpan( loadSpan, "loadSpan");

			return LoadCollection( loadSpan, null);
		}


		internal ProductCollection Get( EntityQuery query, ProductLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan( loadSpan, "loadSpan");

			return LoadCollection( loadSpan, query);
		}


		internal ProductCollection Get( EntityQuery query, ProductLoadSpan loadSpan, int commandTimeout)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan( loadSpan, "loadSpan");

			// The same as the two-argument overload, except that commandTimeout is forwarded to
			// LoadCollection.
			return LoadCollection( loadSpan, query, commandTimeout);
		}

		#region GetExcludingVendor
		internal ProductCollection GetExcludingVendor(ProductLoadSpan loadSpan, int vendorId, EntityTypes vendorType, AssetType assetType, List<int> preInsertIds)
		{
			EntityQuery query = new EntityQuery();
			// vendorInfo supplies the VENDOR_PRODUCTS column, parameter name and column metadata
			// that match vendorType.
			VendorProductCollectionProvider.VendorInfo vendorInfo = VendorProductCollectionProvider.ResolveVendorInfo(vendorType);

			try
			{
				// A non-zero vendorId takes priority. Products already linked to that vendor are
				// excluded, and preInsertIds is then ignored.
				if (vendorId != 0)
				{
					query.CustomWhereCondition = String.Format(" {0} NOT IN (SELECT {1}.{2} FROM {1} WHERE {3} = {4})", DataDefinitions.IdentifierColumn.Name, DataDefinitions.VendorProductTableName, DataDefinitions.VendorProductIdentifierColumn.Name, vendorInfo.Column, vendorInfo.VendorParameter);
					DataAccessService.AddParameter(vendorInfo.VendorParameter, vendorInfo.ColumnInfo, vendorId);
				}
				else if (preInsertIds.Count > 0)
				{
					StringBuilder idBuilder = new StringBuilder();

					foreach (int productId in preInsertIds)
					{
						idBuilder.AppendFormat("{0}, ", productId);
					}

					// Only reached when at least one id was appended, so a trailing ", " always
					// exists. For example, ids 5 and 7 build "5, 7, ", which this trims to "5, 7".
					idBuilder = idBuilder.Remove(idBuilder.ToString().LastIndexOf(", "), 2);

					// The ids are written into the SQL text rather than bound as parameters.
					query.CustomWhereCondition = String.Format(" {0} NOT IN (SELECT {1}.{2} FROM {1} WHERE {1}.{3} IN ({4}))", DataDefinitions.IdentifierColumn.Name, DataDefinitions.VendorProductTableName, DataDefinitions.VendorProductIdentifierColumn.Name, DataDefinitions.IdentifierColumn.Name, idBuilder);
				}

				if (!assetType.IsNew)
				{
					// " AND " is inserted only when an earlier branch already produced a
					// condition, so the asset-type test can also stand alone.
					query.CustomWhereCondition = String.Format("{0}{1}{2} = @assetTypeId", query.CustomWhereCondition, query.CustomWhereCondition.Length > 0 ? " AND " : String.Empty, DataDefinitions.AssetTypeIdentifierColumn.Name);
					DataAccessService.AddParameter("@assetTypeId", DataDefinitions.AssetTypeIdentifierColumn, assetType.Identifier);
				}

				query.SortExpression = "Name";

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Runs even when LoadCollection throws, so parameters added above don't remain on
				// DataAccessService for later queries.
				DataAccessService.ClearParameters();
			}
		}
		#endregion GetExcludingVendor

		#region GetForVendor
		internal ProductCollection GetForAssetTypeAndVendor(ProductLoadSpan loadSpan, int vendorId, EntityTypes vendorType, AssetType assetType, Purchase purchase)
		{
			EntityQuery query = new EntityQuery();
			VendorProductCollectionProvider.VendorInfo vendorInfo = VendorProductCollectionProvider.ResolveVendorInfo(vendorType);

			try
			{
				// The inner join keeps only products that have a VENDOR_PRODUCTS row; the WHERE
				// clause below narrows those rows to the given vendor.
				query.Joins.Add(String.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}", DataDefinitions.VendorProductTableName, DataDefinitions.VendorProductIdentifierColumn.Name, DataDefinitions.Table, DataDefinitions.IdentifierColumn.Name));
				query.CustomWhereCondition = String.Format(" {0}.{1} = {2}", DataDefinitions.VendorProductTableName, vendorInfo.Column, vendorInfo.VendorParameter);
				DataAccessService.AddParameter(vendorInfo.VendorParameter, vendorInfo.ColumnInfo, vendorId);

				if (!assetType.IsNew)
				{
					// Unlike GetExcludingVendor, a vendor condition always exists here, so AND is
					// added unconditionally.
					query.CustomWhereCondition = String.Format(" {0} AND {1} = @assetTypeId", query.CustomWhereCondition, DataDefinitions.AssetTypeIdentifierColumn.Name);
					DataAccessService.AddParameter("@assetTypeId", DataDefinitions.AssetTypeIdentifierColumn, assetType.Identifier);
				}

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion GetForVendor

		#region GetForAssetType
		internal ProductCollection GetForAssetType(ProductLoadSpan loadSpan, AssetType assetType, Boolean getAvailableToEud)
		{
			EntityQuery query = new EntityQuery();

			try
			{
				// Keeps only products named in at least one VENDOR_PRODUCTS row, that is, products
				// offered by some vendor.
				query.CustomWhereCondition = String.Format(" {0} IN (SELECT {1} FROM {2})", DataDefinitions.IdentifierColumn.Name, DataDefinitions.VendorProductIdentifierColumn.Name, DataDefinitions.VendorProductTableName);

				// An asset type with IsNew set skips the asset-type filter entirely, so products
				// of every asset type are returned.
				if (!assetType.IsNew)
				{
					query.CustomWhereCondition = String.Format(" {0} AND {1} = @assetTypeId", query.CustomWhereCondition, DataDefinitions.AssetTypeIdentifierColumn.Name);
					DataAccessService.AddParameter("@assetTypeId", DataDefinitions.AssetTypeIdentifierColumn, assetType.Identifier);
				}

				if (getAvailableToEud)
				{
					// The flag is compared with the literal 1 and qualified by the products table
					// name, so no parameter is needed.
					query.CustomWhereCondition = String.Format(" {0} AND {1}.{2} = 1", query.CustomWhereCondition, DataDefinitions.Table, DataDefinitions.AvailableToEudColumn.Name);
				}

				query.SortExpression = "Name";

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion GetForAssetType

		/// <summary>Extend DataDefinitions</summary>
		private class DataDefinitions : ProductProvider.DataDefinitions
		{
			/// <summary>
			/// VENDOR_PRODUCTS links a product (ID_PRODUCT) to the customer, company or
			/// representative that sells it, so a product is offered by a vendor when a row names
			/// it there.
			/// </summary>
			public const string VendorProductTableName = VendorProductProvider.DataDefinitions.Table;
			/// <summary>
			/// The product-id column of VENDOR_PRODUCTS. The subqueries and the join match it
			/// against the product identifier column.
			/// </summary>
			public static readonly ColumnInfo VendorProductIdentifierColumn = VendorProductProvider.DataDefinitions.ProductIdentifierColumn;
		}
	}
}
