using System;
using System.Data;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// <para>Performs data access operations over <see cref="CategoryCollection"/> objects.</para>
	/// </summary>
	/// <remarks>
	/// <para>	/// Providers encapsulate the procedures used to access FENVOLIA entities.</para>
	/// <para>Most of the methods provided by providers whose names start with the <c>Get</c>
	/// string expect a <see cref="CategoryLoadSpan"/> object as a parameter.</para>
	/// <para><see cref="CategoryLoadSpan"/> objects indicate which of the associations the queried
	/// entities will have initially loaded.</para>
	/// <para>When you pass <see langword="null"/> as the <see cref="CategoryLoadSpan"/>
	/// parameter the default load span will be used—see associations' documentation to
	/// determine which associations are the ones included in it.</para>
	/// <para><strong>Note:</strong> providers are part of the FENVOLIA's multi-tier architecture.
	/// End user code should never use, directly, any of the features of the providers.
	/// Access to features of this class must be performed through the <see cref="CategoryCollection"/>'s
	/// proxy properties.</para>
	/// </remarks>
	internal class CategoryCollectionProvider
		: CategoryProviderBase
	{
		public CategoryCollectionProvider()
		{
		}

		/// <summary>
		/// <para>Fetches all instances from the database.</para>
		/// </summary>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or <see langword="null"/>
		/// to use the default load span.</param>
		/// <param name="includePendingDeletion">Indicates whether to include entities marked
		/// as pending for deletion and, therefore, are excluded from UI searches.</param>
		/// <returns>A collection with all instances in the database.</returns>
		internal CategoryCollection Get(CategoryLoadSpan loadSpan, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = null;

			// When pending-deletion rows are included, the query stays null and LoadCollection
			// receives no filter at all, so every category row is loaded.
			if (!includePendingDeletion)
			{
				query = new EntityQuery();
				// Under SQL comparison rules, a NULL PENDING_DELETION value makes "!= 1" not true,
				// so such rows are filtered out along with the flagged ones.
				query.CustomWhereCondition = String.Format(
					" {0}.{1} != 1 ",
					"CATEGORIES",
					"PENDING_DELETION");
			}

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// <para>Fetches instances from the database according to the specified <paramref name="query"/>.</para>
		/// </summary>
		/// <param name="query">Filter to apply to the executed query.</param>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or <see langword="null"/> to
		/// use the default load span.</param>
		/// <param name="includePendingDeletion">Indicates whether to include entities marked
		/// as pending for deletion and, therefore, are excluded from UI searches.</param>
		/// <returns>A collection of instances.</returns>
		internal CategoryCollection Get(EntityQuery query,
										CategoryLoadSpan loadSpan,
										bool includePendingDeletion)
		{
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			if (!includePendingDeletion)
			{
				string restriction = String.Format(
					" {0}.{1} != 1 ",
					"CATEGORIES",
					"PENDING_DELETION");

				// The caller's query object is changed in place. The pending-deletion test is
				// joined with AND after any existing condition, so passing the same query again
				// appends the test a second time.
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = String.Format("({0}) AND {1}",
						query.CustomWhereCondition,
						restriction);
				}
				else
				{
					query.CustomWhereCondition = restriction;
				}
			}

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// <para>Fetches all categories by ApprovalCycle from the database.</para>
		/// </summary>
		/// <param name="approvalCycle">ApprovalCycle associated with the categories.</param>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or <see langword="null"/>
		/// to use the default load span.</param>
		/// <returns>A collection with all instances in the database.</returns>
		internal CategoryCollection Get(ApprovalCycle approvalCycle, CategoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = String.Format(
				"{0}.{1} = @approvalCycleIdentifier",
				"CATEGORIES",
				DataDefinitionsBase.ApprovalCycleIdentifierColumn);

			// The parameter is cleared in finally whether or not LoadCollection throws, so later
			// queries never see a stale @approvalCycleIdentifier.
			try
			{
				DataAccessService.AddParameter(
					"@approvalCycleIdentifier",
					DataDefinitionsBase.ApprovalCycleIdentifierColumn,
					approvalCycle.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// <para>Fetches the categories that have the given category as a parent.</para>
		/// </summary>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or <see langword="null"/>
		/// to use the default load span.</param>
		/// <param name="category">The parent category.</param>
		/// <param name="includePendingDeletion">Indicates whether to include child categories
		/// marked as pending for deletion and, therefore, are excluded
		/// from UI searches.</param>
		/// <returns>A collection of categories</returns>
		internal CategoryCollection GetChildren(CategoryLoadSpan loadSpan, Category category, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// Children come back ordered by their Entry value, lowest first.
			query.SortExpression = "Entry ASC";
			query.CustomWhereCondition = string.Format(@"{0}.{1} = @parentID",
				"CATEGORIES", "ID_PARENT", category.Identifier.ToString());

			if (!includePendingDeletion)
			{
				query.CustomWhereCondition += string.Format(@" AND {0}.{1} != 1",
					"CATEGORIES", "PENDING_DELETION");
			}

			// AddParameter and ClearParameters work on the shared DataAccessService. Clearing in
			// finally means a failed load never leaves @parentID behind to be bound into the next
			// query.
			try
			{
				DataAccessService.AddParameter("@parentID", DataDefinitionsBase.ParentIdentifierColumn, category.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// <para>Fetches all the child nodes for a specified category</para>
		/// </summary>
		/// <param name="category">Category to query from</param>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or <see langword="null"/>
		/// to use the default load span.</param>
		/// <returns>A category collection containing the categories</returns>
		internal CategoryCollection GetAllChildCategories(Category category, CategoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader idr = null;
			CategoryCollection categories = new CategoryCollection();
			string procedureName = "GET_CATEGORY_CHILDREN_HIERARCHY";

			try
			{
				// The hierarchy procedure takes the parent id as a 4-byte Int32 input parameter.
				DataAccessService.AddParameter("@id", ParameterDirection.Input, ParameterType.Int32, 4, category.Identifier);
				DataAccessService.Execute(CommandType.StoredProcedure, procedureName, out idr);

				// With no reader or no rows, the empty collection is returned rather than null.
				if (idr != null && idr.Read())
				{
					// IsLoading brackets the bulk Add calls and is reset only after the last row
					// has been read.
					categories.IsLoading = true;
					Category parentCategory = null;

					do
					{
						// Each row becomes a new Category keyed by its ID column, using the
						// caller's load span, and is then filled from the same reader row.
						parentCategory = new Category(DataAccessHelper.GetValueFromReader(idr, "ID", 0), loadSpan);
						categories.Add(LoadFromReader(parentCategory, idr));
					} while (idr.Read());

					categories.IsLoading = false;
				}

				return categories;
			}
			finally
			{
				// The reader is closed before the parameters are cleared, whether or not reading
				// succeeded.
				if (idr != null)
					idr.Close();

				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// <para>Fetches the Root Category</para>
		/// </summary>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or <see langword="null"/>
		/// to use the default load span.</param>
		/// <returns>The Root Category object</returns>
		internal CategoryCollection GetRootCategories(CategoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// ORDER BY is carried inside the where condition, so it has to stay at the very end.
			// Any extra condition must be placed before it, not appended.
			query.CustomWhereCondition = string.Format(@"{0}.{1} = 1 AND {0}.{2} != 1 ORDER BY ENTRY",
				"CATEGORIES", "CAT_LEVEL", "PENDING_DELETION");

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// <para>Fetches the Root Categories for End Users</para>
		/// </summary>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or <see langword="null"/>
		/// to use the default load span.</param>
		/// <returns>The Root Category object available to end users</returns>
		internal CategoryCollection GetRootCategoriesForEndUsers(CategoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// Root level (CAT_LEVEL = 1), not pending deletion, and flagged for customers. ORDER
			// BY must stay last in the string.
			query.CustomWhereCondition = string.Format(@"{0}.{1} = 1 AND {0}.{2} != 1 AND {0}.{3} = 1 ORDER BY ENTRY",
				"CATEGORIES", "CAT_LEVEL",
				"PENDING_DELETION", "AVAILABLE_TO_CUSTOMERS");

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// <para>Fetches a collection of categories that are available to end users, and are the children of the specified category identifier</para>
		/// </summary>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or <see langword="null"/>
		/// to use the default load span.</param>
		/// <param name="categoryIdentifier">Identifer of the category whose children we wish to acquire</param>
		/// <returns>Collection of category children that are available to end users</returns>
		internal CategoryCollection GetCategoryChildrenAvailableToEndUsers(CategoryLoadSpan loadSpan, int categoryIdentifier)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// @parentID is bound from categoryIdentifier below. Only direct children that are
			// customer-visible and not pending deletion are returned, ordered by ENTRY.
			query.CustomWhereCondition = string.Format(
				@"{0}.{1} = @parentID AND {0}.{2} != 1 AND {0}.{3} = 1 ORDER BY ENTRY",
				"CATEGORIES",
				"ID_PARENT",
				"PENDING_DELETION",
				"AVAILABLE_TO_CUSTOMERS");

			try
			{
				DataAccessService.AddParameter("@parentID", DataDefinitionsBase.ParentIdentifierColumn, categoryIdentifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// <para>Fetches all categories that are available to end users</para>
		/// </summary>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or <see langword="null"/>
		/// to use the default load span.</param>
		/// <returns>Collection of all categories that are available to end users</returns>
		internal CategoryCollection GetAllCategoriesAvailableToEndUsers(CategoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = string.Format(@"{0}.{1} = 1 AND {0}.{2} != 1 ORDER BY ENTRY",
				"CATEGORIES", "AVAILABLE_TO_CUSTOMERS",
				"PENDING_DELETION");

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// <para>Fetches the categories with join method from the database that match the given <paramref name="template"/>.</para>
		/// </summary>
		/// <param name="template">CorrepondenceTemplate associated with the categories.</param>
		/// <param name="loadSpan">The load span that indicates the associations that
		/// will be loaded for the all resulting collection members, or
		/// <see langword="null"/> to use the default load span.</param>
		/// <param name="includePendingDeletion">Indicates whether to include entities marked
		/// as pending for deletion and, therefore, are excluded from UI searches.</param>
		/// <returns>A collection of categories which are assoicated with <paramref name="template"/>.</returns>
		internal CategoryCollection GetCategoriesAssociatedWithCorrespondenceTemplate(
			CorrespondenceTemplate template, CategoryLoadSpan loadSpan, bool includePendingDeletion)
		{
			// The template is checked before any SQL is built, because its Identifier is bound as
			// @templateID.
			ValidateEntity(template, "CorrespondenceTemplate");
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// Categories are matched through the template-to-category link table. Only IDs listed
			// against @templateID qualify, so a category linked twice still appears once.
			query.CustomWhereCondition = String.Format(
				"{0}.{1} IN (SELECT {2}.{3} FROM {2} WHERE {2}.{4} = @templateID)",
				"CATEGORIES",
				"ID",
				DataDefinitions.CorrespondenceTemplateRelationshipTable,
				DataDefinitions.CategoryIdentifier,
				DataDefinitions.CorrespondenceTemplateIdentifier);

			if (!includePendingDeletion)
			{
				query.CustomWhereCondition += String.Format(
				" AND {0}.{1} != 1",
				"CATEGORIES",
				"PENDING_DELETION");
			}

			// As elsewhere, @templateID must be removed from the shared parameter list even when
			// loading fails.
			try
			{
				DataAccessService.AddParameter(
					"@templateID",
					DataDefinitions.CorrespondenceTemplateIdentifierColumn,
					template.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Extends the shared category definitions with the names of the link table between e-mail
		/// templates and categories.
		/// </summary>
		private class DataDefinitions
			: CategoryProvider.DataDefinitions
		{
			public DataDefinitions()
			{
			}

			public const string CorrespondenceTemplateRelationshipTable = "EMAIL_MESSAGE_TEMPLATE_CATEGORIES";
			public const string CategoryIdentifier = "ID_CATEGORY";
			public const string CorrespondenceTemplateIdentifier = "ID_EMAIL_MESSAGE_TEMPLATE";

			public static readonly ColumnInfo CorrespondenceTemplateIdentifierColumn = new ColumnInfo(CorrespondenceTemplateIdentifier, ParameterType.Int32);
		}
	}
}
