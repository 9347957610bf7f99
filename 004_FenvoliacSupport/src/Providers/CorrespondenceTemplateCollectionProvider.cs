/*
 * Loads collections of correspondence templates through the generated provider base. Each entry
 * point checks its load span, plus its query or category where it takes one. Where a filter is
 * needed, it builds an EntityQuery with a custom WHERE clause and passes it with the span to
 * LoadCollection. Query parameters go onto the shared DataAccessService before loading and are
 * cleared in a finally block afterwards, so they must be added before LoadCollection runs.
 */
using System;

using Fenvolia.Data;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class CorrespondenceTemplateCollectionProvider : Fenvolia.cSupport.Providers.Generated.CorrespondenceTemplateProviderBase
	{
		#region Methods

		internal CorrespondenceTemplateCollection Get(
			CorrespondenceTemplateLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// No query is passed, so no custom WHERE condition is applied to this load.
			return this.LoadCollection(loadSpan, null);
		}

		internal CorrespondenceTemplateCollection Get(
			EntityQuery query,
			CorrespondenceTemplateLoadSpan loadSpan)
		{
			if (query == null) { throw new ArgumentNullException("query"); }

			ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Returns a collection of active templates associated with a container.
		/// </summary>
		internal CorrespondenceTemplateCollection GetActiveTemplates(
			CorrespondenceTemplateContainerType containerType,
			CorrespondenceTemplateLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Construct the query..
			EntityQuery query = new EntityQuery();
			// Keeps rows whose TEMPLATE_ACTIVE differs from @active (bound to false below) and
			// whose RELATED_TO is either zero, meaning any container, or shares a set bit with the
			// container type; e.g. containerType 4 matches RELATED_TO 0, 4 or 6 but not 3, since 3
			// & 4 is 0.
			query.CustomWhereCondition = String.Format(
				"{0} != @active AND ({1} = @zeroValue OR ({1} & @containerType > 0))", // Handle the "Any" condition..
				"TEMPLATE_ACTIVE",
				"RELATED_TO");

			// Execute the query..
			try
			{
				// These names must match the placeholders in the WHERE text built above.
				DataAccessService.AddParameter("@active", DataDefinitions.TemplateActiveColumn, false);
				DataAccessService.AddParameter("@zeroValue", DataDefinitions.ContainersColumn, 0);
				DataAccessService.AddParameter("@containerType", DataDefinitions.ContainersColumn, (int)containerType);

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Runs even when loading throws, so these parameters are not left on the shared
				// service for the next query.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns a subset of a container's templates. The templates
		/// are filtered by category.
		/// </summary>
		internal CorrespondenceTemplateCollection GetTemplatesAssociatedWithCategory(
			Category category,
			CorrespondenceTemplateLoadSpan loadSpan)
		{
			ValidateEntity(category, "CorrespondenceTemplate");
			ValidateLoadSpan(loadSpan, "CorrespondenceTemplateLoadSpan");

			// Construct the query..
			EntityQuery query = new EntityQuery();
			// Keeps templates whose EMAIL_MESSAGE_TEMPLATE.ID appears in the template–category
			// link table on a row for the given category, filtering through a subquery on that
			// table.
			query.CustomWhereCondition = String.Format(
				"{0}.{1} IN (SELECT {2}.{3} FROM {2} WHERE {2}.{4} = @categoryID)",
				"EMAIL_MESSAGE_TEMPLATE",
				"ID",
				CorrespondenceTemplateProvider.DataDefinitions.CorrespondenceTemplateRelationshipTable,
				CorrespondenceTemplateProvider.DataDefinitions.CorrespondenceTemplateIdentifier,
				CorrespondenceTemplateProvider.DataDefinitions.CategoryIdentifier);

			// Execute the query..
			try
			{
				DataAccessService.AddParameter("@categoryID", CorrespondenceTemplateProvider.DataDefinitions.CategoryIdentifierColumn, category.Identifier);

				return this.LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region DataDefinitions

		/// <summary>
		/// Private nested subclass of the template provider's definitions, so the link-table names
		/// and columns resolve as DataDefinitions inside this provider.
		/// </summary>
		private class DataDefinitions : Fenvolia.cSupport.Providers.CorrespondenceTemplateProvider.DataDefinitions
		{
			#region Constructor
			public DataDefinitions() : base() {}
			#endregion
		}
		#endregion
	}
}
