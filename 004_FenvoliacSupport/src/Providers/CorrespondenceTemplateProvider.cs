/*
 * Changes correspondence template data with parameterized SQL: it deletes a template row and adds
 * or removes rows in the template–category link table. Each method validates its entities and
 * builds its command text. It then adds parameters to the shared DataAccessService, executes the
 * command as text, and clears the parameters in a finally block so one call's values do not reach
 * the next. The nested DataDefinitions class holds the link table's name and identifier columns,
 * and the collection provider reuses it.
 */
using System;
using System.Data;

using Fenvolia.Data;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class CorrespondenceTemplateProvider : Fenvolia.cSupport.Providers.Generated.CorrespondenceTemplateProviderBase
	{
		#region Methods

		internal void Delete(
			CorrespondenceTemplate correspondenceTemplate)
		{
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate");

			// Only the template row is deleted here; this method issues no statement against the
			// category link table.
			string query = "DELETE FROM EMAIL_MESSAGE_TEMPLATE WHERE ID = @identifier";
			try
			{
				// Bound with the base identifier column definition, matching the template table's
				// ID column.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, correspondenceTemplate.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, query.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal void RemoveTemplateCategoryAssociation(
			CorrespondenceTemplate template,
			Category category)
		{
			ValidateEntity(template, "CorrespondenceTemplate");
			ValidateEntity(category, "Category");

			// Prepare the query string..
			string queryString = String.Format(
				"DELETE FROM {0} WHERE {0}.{1} = @categoryID AND {0}.{2} = @templateID",
				DataDefinitions.CorrespondenceTemplateRelationshipTable,
				DataDefinitions.CategoryIdentifier,
				DataDefinitions.CorrespondenceTemplateIdentifier);

			// Execute the query..
			try
			{
				// Both identifiers are bound because the WHERE clause removes only the single
				// pairing of this category and this template, leaving the template's other
				// category links in place.
				DataAccessService.AddParameter("@categoryID", DataDefinitions.CategoryIdentifierColumn, category.Identifier);
				DataAccessService.AddParameter("@templateID", DataDefinitions.CorrespondenceTemplateIdentifierColumn, template.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, queryString);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal void AddTemplateCategoryAssociation(
			CorrespondenceTemplate template,
			Category category)
		{
			ValidateEntity(template, "CorrespondenceTemplate");
			ValidateEntity(category, "Category");

			// Prepare the query string..
			string queryString = String.Format(
				"INSERT INTO {0} ({1}, {2}) VALUES(@templateID, @categoryID)",
				DataDefinitions.CorrespondenceTemplateRelationshipTable,
				DataDefinitions.CorrespondenceTemplateIdentifierColumn,
				DataDefinitions.CategoryIdentifierColumn);

			// Execute the query..
			try
			{
				DataAccessService.AddParameter("@categoryID", DataDefinitions.CategoryIdentifierColumn, category.Identifier);
				DataAccessService.AddParameter("@templateID", DataDefinitions.CorrespondenceTemplateIdentifierColumn, template.Identifier);

				// Each call inserts a new link row, and nothing here checks whether the pair
				// already exists, so repeated calls depend on the table's own constraints.
				DataAccessService.Execute(System.Data.CommandType.Text, queryString);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region DataDefinitions

		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.CorrespondenceTemplateProviderBase.DataDefinitionsBase
		{
			/// <summary>
			/// Link table holding template–category pairings, keyed by the two identifier columns
			/// below.
			/// </summary>
			public const string CorrespondenceTemplateRelationshipTable = "EMAIL_MESSAGE_TEMPLATE_CATEGORIES";
			public const string CategoryIdentifier = "ID_CATEGORY";
			public const string CorrespondenceTemplateIdentifier = "ID_EMAIL_MESSAGE_TEMPLATE";

			/// <summary>
			/// Both link-table identifiers are bound as 32-bit integers.
			/// </summary>
			public static readonly ColumnInfo CategoryIdentifierColumn = new ColumnInfo(CategoryIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo CorrespondenceTemplateIdentifierColumn = new ColumnInfo(CorrespondenceTemplateIdentifier, ParameterType.Int32);

			#region Constructor
			public DataDefinitions() : base() {}
			#endregion
		}
		#endregion
	}
}
