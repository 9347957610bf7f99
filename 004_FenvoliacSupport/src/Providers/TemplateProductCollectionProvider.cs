using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// DataProvider managing <see cref="TemplateProduct"/> data that results in zero or
	/// more Entity objects.
	/// </summary>
	/// <remarks>
	/// <b>Note:</b>
	/// This class (and all .Generated classes) should not be modified because it may be regenerated in the future.
	/// <br />
	/// Any code and business rules specific to the current development environment should be placed in regular classes
	/// with one file per class(to open on visual studio, press Control+“]”, Control+“]”, Control+P)
	 
	/// For example:
	/// <list type="bullet">
	/// <item>
	/// <description>
	/// Code for logging errors
	/// </description></item>
	/// <item>
	/// <description>
	/// Any code specific to the current development environment
	/// </description></item>
	/// <item>
	/// <description>
	/// Validation logic that it is specific to the context and may not be true in other applications
	/// </description></item>
	/// </list>
	/// </remarks>
	internal class TemplateProductCollectionProvider : TemplateProductProviderBase
	{
		#region Local Classes

		/// <summary>
		/// This inner class allows setting of the data definitions used within this Collection Provider.
		/// It inherits all of the Entity Provider data definitions and will overwrite any definitions provided.
		/// </summary>
		private class DataDefinitions : TemplateProductProvider.DataDefinitions
		{
			#region Constructors
			/// <summary>
			/// Default constructor
			/// </summary>
			public DataDefinitions()
			{
			}
			#endregion
		}   
		#endregion // End of Local Classes

		/// <summary>
		/// The buisness rule-based method to get all <see cref="TemplateProductCollection"/> object.
		/// </summary>
		/// <param name="loadSpan">
		/// TemplateProduct LoadSpan specifying which properties to load.
		/// </param>
		/// <returns>
		/// A collection of TemplateProduct entities. If no entities were loaded, the method will return an empty collection. 
		/// </returns>
		internal TemplateProductCollection Get(TemplateProductLoadSpan loadSpan)
		{
			// Validates the load span before any query runs. No entity query is passed, so no
			// caller criteria narrow the load.
			ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Method to get a collection of <see cref="TemplateProduct"/> object using the supplied query.
		/// </summary>
		/// <param name="query">
		/// An Entity Query with criteria for the TemplateProducts loaded.
		/// </param>
		/// <param name="loadSpan">
		/// TemplateProduct LoadSpan specifying which properties to load.
		/// </param>
		/// <returns>
		/// A collection of TemplateProduct entities. If no entities were loaded, the method will return an empty collection. 
		/// </returns>
		internal TemplateProductCollection Get(EntityQuery query, TemplateProductLoadSpan loadSpan)
		{
			// Unlike the parameterless overload, this one requires a query, because its criteria
			// are what narrow the load.
			if (query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");
			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Method to get a collection of <see cref="TemplateProduct"/> object assigned to the
		/// passed in <see cref="PurchaseTemplate"/> object, using the query supplied.
		/// </summary>
		/// <param name="query">
		/// An EntityQuery with criteria for the TemplateProducts loaded.
		/// </param>
		/// <param name="loadSpan">
		/// TemplateProduct LoadSpan specifying which properties to load.
		/// </param>
		/// <param name="purchaseTemplate">
		/// The PurchaseTemplate the returned TemplateProducts must be assigned to.
		/// </param>
		/// <param name="preInsertIds">
		/// Identifier for new Template Products.
		/// </param>
		/// <returns>
		/// A collection of TemplateProduct entities. If no entities were loaded, the method will return an empty collection. 
		/// </returns>
		internal TemplateProductCollection GetForPurchaseTemplate(TemplateProductLoadSpan loadSpan, EntityQuery query,
			PurchaseTemplate purchaseTemplate, List<int> preInsertIds)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			try
			{
				// The finally block clears the shared parameter list on every path: normal return,
				// the early empty return, or an exception. That keeps @purchaseTemplateId from
				// carrying into the next command.
				StringBuilder customWhereCondition = new StringBuilder();

				// A saved template is matched by its identifier. A new template has no identifier
				// yet, so its products are found by the ids collected before insert.
				if (!purchaseTemplate.IsNew)
				{
					customWhereCondition.AppendFormat(" {0}.{1} = @purchaseTemplateId",
						"TEMPLATE_PRODUCTS", "ID_TEMPLATE");

					// Add the parameter we're comparing against
					DataAccessService.AddParameter("@purchaseTemplateId",
						DataDefinitions.TemplateIdentifierColumn, purchaseTemplate.Identifier);
				}
				else
				{
					// With no pre-insert ids nothing can match, and the condition would end as "IN
					// ()", so an empty collection is returned without a query.
					if (preInsertIds.Count == 0)
						return new TemplateProductCollection();

					customWhereCondition.AppendFormat(" {0}.{1} IN (", "TEMPLATE_PRODUCTS", "ID");
					
					// Example: ids 5 and 9 give " TEMPLATE_PRODUCTS.ID IN (5, 9, " before the
					// closing brace is added.
					foreach(int id in preInsertIds)
						customWhereCondition.AppendFormat("{0}, ", id);

					// Remove the appended ",  " and end brace
					customWhereCondition.Append(")");
					// The ")" is appended first, so LastIndexOf finds the final ", " just before
					// it. Removing those two characters turns "IN (5, 9, )" into "IN (5, 9)".
					customWhereCondition = customWhereCondition.Remove(customWhereCondition.ToString().LastIndexOf(", "), 2);
				}

				// This replaces any condition already set on the caller's query.
				query.CustomWhereCondition = customWhereCondition.ToString();

				// Load up template products with base content type
				return base.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Method to get a the number of template product entities for the given load span and purchase template.
		/// </summary>
		/// <param name="purchaseTemplate">
		/// The PurchaseTemplate the returned TemplateProducts must be assigned to.
		/// </param>
		/// <param name="preInsertIds">
		/// Identifier for new Template Products.
		/// </param>
		internal Int32 GetForPurchaseTemplateCount(PurchaseTemplate purchaseTemplate, List<int> preInsertIds)
		{
			// This builds the same condition as GetForPurchaseTemplate. Keep the two in step, so
			// that a count matches the collection that would be loaded.
			try
			{
				StringBuilder customWhereCondition = new StringBuilder();

				if (!purchaseTemplate.IsNew)
				{
					customWhereCondition.AppendFormat(" {0}.{1} = @purchaseTemplateId",
						"TEMPLATE_PRODUCTS", "ID_TEMPLATE");

					// Add the parameter we're comparing against
					DataAccessService.AddParameter("@purchaseTemplateId",
						DataDefinitions.TemplateIdentifierColumn, purchaseTemplate.Identifier);
				}
				else
				{
					// With no pre-insert ids nothing can match, so the count is 0 and no query is
					// run.
					if(preInsertIds.Count == 0)
						return 0;

					customWhereCondition.AppendFormat(" {0}.{1} IN (", "TEMPLATE_PRODUCTS", "ID");
					
					foreach(int id in preInsertIds)
						customWhereCondition.AppendFormat("{0}, ", id);

					// Remove the appended ",  " and end brace
					customWhereCondition.Append(")");
					customWhereCondition = customWhereCondition.Remove(customWhereCondition.ToString().LastIndexOf(", "), 2);
				}

				String command = string.Format(
					"SELECT COUNT({0}.{1}) FROM {0} WHERE {2}",
					"TEMPLATE_PRODUCTS", "ID", customWhereCondition.ToString());
				
				// SQL Server's COUNT returns int, so the scalar unboxes directly to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, command);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Updates template product in the database upon save, after Sales Item sku-product
		/// purchase template inserted row id in sales item product table.
		/// </summary>
		/// <param name="purchaseTemplate">
		/// Sales item product id.
		/// </param>
		/// <param name="preInsertIds">
		/// Indeterminate value carried forward to be updated in post-save.
		/// </param>
		internal void UpdatePreInsert(PurchaseTemplate purchaseTemplate, List<int> preInsertIds)
		{
			try
			{
				// This moves products created before the template was saved onto the template's
				// identifier. Call it only once the template has one.
				if(preInsertIds.Count == 0)
					return;

				StringBuilder customWhereCondition = new StringBuilder();

				foreach(int id in preInsertIds)
					customWhereCondition.AppendFormat("{0}, ", id);

				// The trailing ", " is removed only when ids were appended. Example: "7, 8, "
				// becomes "7, 8".
				if(preInsertIds.Count > 0)
					customWhereCondition = customWhereCondition.Remove(customWhereCondition.ToString().LastIndexOf(", "), 2);

				StringBuilder command = new StringBuilder();

				command.AppendFormat("UPDATE {0} SET {1} = @purchaseTemplateId WHERE {2} IN ({3})",
					"TEMPLATE_PRODUCTS", "ID_TEMPLATE", "ID", customWhereCondition.ToString());

				DataAccessService.AddParameter("@purchaseTemplateId",
						DataDefinitions.TemplateIdentifierColumn, purchaseTemplate.Identifier);

				DataAccessService.Execute(CommandType.Text, command.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
	}
}
