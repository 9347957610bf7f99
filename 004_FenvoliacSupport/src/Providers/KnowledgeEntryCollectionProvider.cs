using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using KnowledgeApprovalStatusTypes = Fenvolia.cSupport.Entities.KnowledgeApprovalStatusTypes;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	///  Overrides the generated provider so that we can tack on cSupport pseudo-application security
	///  functionality.
	/// </summary>
	/// <remarks>
	///  This layer allows us to modify generated behavior without having to regenerate the tier.
	/// </remarks>
	internal class KnowledgeEntryCollectionProvider : KnowledgeEntryProviderBase
	{

        #region Internal Methods

        /// <summary>
		///  Loads a collection of <see cref="KnowledgeEntry" /> objects with
        ///  all properties preloaded based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">Load span indicating what properties should be preloaded.</param>
		internal KnowledgeEntryCollection Get(KnowledgeEntryLoadSpan loadSpan)
		{
			// The load span is checked before anything runs. This overload is the only one that
			// hands LoadCollection a null query; the query overloads reject null at the top.
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		///  Loads a collection of <see cref="KnowledgeEntry" /> objects with
        ///  all properties preloaded based on the specified load span and query.
		/// </summary>
		/// <param name="loadSpan">Load span indicating what properties should be preloaded.</param>
		/// <param name="query">Query object that specifies the search criteria.</param>
		internal KnowledgeEntryCollection Get(EntityQuery query, KnowledgeEntryLoadSpan loadSpan)
		{
			// A null query is rejected here rather than passed on, unlike the load-span-only
			// overload.
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
        }

        /// <summary>
        ///  Loads a collection of <see cref="KnowledgeEntry" /> objects with
        ///  all properties preloaded based on the specified load span and query and command timeout.
        /// </summary>
        /// <param name="loadSpan">Load span indicating what properties should be preloaded.</param>
        /// <param name="query">Query object that specifies the search criteria.</param>
        /// <param name="commandTimeout">Command timeout used when loading the collection.</param>
        internal KnowledgeEntryCollection Get(EntityQuery query, KnowledgeEntryLoadSpan loadSpan, int commandTimeout )
        {
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            // The command timeout is passed straight to LoadCollection without a range check.
            return LoadCollection(loadSpan, query, commandTimeout );
        }

        #endregion

        #region Get for Eud reps

        internal KnowledgeEntryCollection GetEntriesForEud(KnowledgeEntryLoadSpan loadSpan, KnowledgeApprovalStatusTypes approvalStatusType, KnowledgeSearchTargetTypes[] searchTargetType, Category category, string searchString)
        {
            // freetextString keeps the text exactly as typed, because the fulltext branch binds it
            // as the @searchString parameter. Only the fallback filters use the copy with doubled
            // single quotes.
            string freetextString = searchString;
            /*
            // replace '[squote]' with '[squote][squote]' in the searchstring as '[squote]' was causing
            // the catalog activation process to fail next service pack when run.
            */

            EntityQuery query = new EntityQuery();
            // searchString must not be null; a null fails here, before the try and before any
            // parameter is added. Example: O'Brien becomes O''Brien.
            searchString = searchString.Replace("'", "''");
            // Parameters live on the shared DataAccessService, not on the query, so every path
            // must reach the finally that clears them.
            try
            {
                
                // When a fulltext index is active the search goes through FREETEXTTABLE;
                // otherwise the framework query does the filtering.
                bool hasActiveFulltextIndex = ((int)DataAccessService.ExecuteScalar(CommandType.Text, "SELECT OBJECTPROPERTY(OBJECT_ID('KBASE'), 'TableHasActiveFulltextIndex')") == 1);
                if (hasActiveFulltextIndex)
                {
                    string searchFilter = String.Empty;
                    StringBuilder filterBuilder = new StringBuilder();
                    // Each selected target appends its column followed by ", "; the trailing
                    // separator is trimmed after the loop.
                    foreach (KnowledgeSearchTargetTypes targetType in searchTargetType)
                    {
                        switch (targetType)
                        {
                            case KnowledgeSearchTargetTypes.All:
                                filterBuilder.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, ",
                                 DataDefinitions.ProblemColumn, DataDefinitions.ResolutionColumn,
                                 DataDefinitions.CauseColumn, DataDefinitions.ErrorMessageColumn,
                                 DataDefinitions.SolutionStepsColumn, DataDefinitions.WebLinkColumn);
                                searchFilter = filterBuilder.ToString();
                                break;
                            case KnowledgeSearchTargetTypes.ProblemDescription:
                                filterBuilder.AppendFormat("{0}, ", DataDefinitions.ProblemColumn);
                                break;
                            case KnowledgeSearchTargetTypes.ProblemResolution:
                                filterBuilder.AppendFormat("{0}, ", DataDefinitions.ResolutionColumn);
                                break;
                            case KnowledgeSearchTargetTypes.Cause:
                                filterBuilder.AppendFormat("{0}, ", DataDefinitions.CauseColumn);
                                break;
                            case KnowledgeSearchTargetTypes.ErrorMessage:
                                filterBuilder.AppendFormat("{0}, ", DataDefinitions.ErrorMessageColumn);
                                break;
                            case KnowledgeSearchTargetTypes.SolutionSteps:
                                filterBuilder.AppendFormat("{0}, ", DataDefinitions.SolutionStepsColumn);
                                break;
                            case KnowledgeSearchTargetTypes.WebLink:
                                filterBuilder.AppendFormat("{0}, ", DataDefinitions.WebLinkColumn);
                                break;
                        }
                    }

                    searchFilter = filterBuilder.ToString();
                    // TrimEnd strips every trailing comma and space, not just one pair. Example:
                    // "PROBLEM, CAUSE, " becomes "PROBLEM, CAUSE".
                    searchFilter = searchFilter.TrimEnd(new char[] { ',', ' ' });
                    // The INNER JOIN keeps only rows that FREETEXTTABLE matched. The KEY_TBL alias
                    // is referenced again by the RANK condition and the ORDER BY appended below.
                    query.Joins.Add(String.Format(" INNER JOIN FREETEXTTABLE({0}, ({1}), @searchString) AS KEY_TBL ON {2} = KEY_TBL.[KEY]", DataDefinitions.Table, searchFilter, DataDefinitions.IdentifierColumn));
                    // The raw text travels as a parameter, so it needs no quote doubling on this
                    // branch.
                    DataAccessService.AddParameter("@searchString", DataDefinitions.ProblemColumn, freetextString);

                    if (approvalStatusType != KnowledgeApprovalStatusTypes.AnyStatus)
                    {
                        // Each optional condition ends in " AND " because the RANK condition is
                        // always appended last and closes the chain.
                        query.CustomWhereCondition += String.Format("{0} = @approvalStatus AND ", DataDefinitions.ApprovalStatusColumn );
                        DataAccessService.AddParameter("@approvalStatus", DataDefinitionsBase.ApprovalStatusColumn, (int)approvalStatusType);
                    }

                    // The category queries for the KB apply to all child categories
                    // of the passed-in category.
                    //
                    // Requirements are:  (when inside a category label)
                    //			1. Display all KB entries for that category
                    //			2. If there are child categories,
                    //			a. label them with their own category name in the Category column
                    //			b. also display their KB entries (if any)
                    // 
                    if (category.Identifier > 0)
                    {
                        // Here an identifier of zero or less means no category restriction. The
                        // fallback branch tests IsNew instead.
                        query.CustomWhereCondition += String.Format(
                            "{0} IN (SELECT {1} FROM fn_GetCategoryChildHeirarchy(@id_category)) AND ",
                            DataDefinitions.CategoryIdentifierColumn, CategoryProviderBase.DataDefinitionsBase.IdentifierColumn);
                        DataAccessService.AddParameter("@id_category", CategoryProviderBase.DataDefinitionsBase.IdentifierColumn, category.Identifier);
                    }
                    
                    // This must stay the last addition to CustomWhereCondition. The ORDER BY is
                    // carried inside the condition text, so anything appended after it would
                    // follow the ORDER BY.
                    query.CustomWhereCondition += "KEY_TBL.RANK > -1 ORDER BY KEY_TBL.RANK DESC";
                }
                else
                {
                    // Without a fulltext index the Framework Query does the searching.
                    // On its own, Framework Query can't do ORs (all query conditions are anded together),
                    // so a query component that supports ORing is used
                    // (ie, entity.problem = foo) OR (entity.resolution = foo) OR (entity.cause = foo)
                    EntityQuery.SearchFilterGroup searchCriteriaGroup = new EntityQuery.SearchFilterGroup(true);

                    foreach (KnowledgeSearchTargetTypes targetType in searchTargetType)
                    {
                        switch (targetType)
                        {
                            case KnowledgeSearchTargetTypes.All:
                                // These names are entity property names, not column names. They
                                // receive the quote-doubled copy of the search text.
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Problem", EntityQuery.SearchFilterCondition.Contains, searchString));
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Resolution", EntityQuery.SearchFilterCondition.Contains, searchString));
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Cause", EntityQuery.SearchFilterCondition.Contains, searchString));
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ErrorMessage", EntityQuery.SearchFilterCondition.Contains, searchString));
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "SolutionSteps", EntityQuery.SearchFilterCondition.Contains, searchString));
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "WebLink", EntityQuery.SearchFilterCondition.Contains, searchString));
                                break;
                            case KnowledgeSearchTargetTypes.ProblemDescription:
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Problem", EntityQuery.SearchFilterCondition.Contains, searchString));
                                break;
                            case KnowledgeSearchTargetTypes.ProblemResolution:
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Resolution", EntityQuery.SearchFilterCondition.Contains, searchString));
                                break;
                            case KnowledgeSearchTargetTypes.Cause:
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Cause", EntityQuery.SearchFilterCondition.Contains, searchString));
                                break;
                            case KnowledgeSearchTargetTypes.ErrorMessage:
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ErrorMessage", EntityQuery.SearchFilterCondition.Contains, searchString));
                                break;
                            case KnowledgeSearchTargetTypes.SolutionSteps:
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "SolutionSteps", EntityQuery.SearchFilterCondition.Contains, searchString));
                                break;
                            case KnowledgeSearchTargetTypes.WebLink:
                                searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "WebLink", EntityQuery.SearchFilterCondition.Contains, searchString));
                                break;
                        }
                    }

                    // With no targets selected the group would be empty, so it is left out.
                    // Entries then match only on status and category, not on text.
                    if (searchCriteriaGroup.SearchFilters.Count > 0)
                    {
                        query.SearchFilters.Add(searchCriteriaGroup);
                    }

                    if (approvalStatusType != KnowledgeApprovalStatusTypes.AnyStatus)
                    {
                        // This is added as a top-level criterion, so it is ANDed with the OR group
                        // of text filters.
                        query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(true, "ApprovalStatus", EntityQuery.SearchFilterCondition.Is, (int)approvalStatusType));
                    }

                    // The category queries for the KB apply to all child categories
                    // of the passed-in category.
                    //
                    // Requirements are:  (when inside a category label)
                    //			1. Display all KB entries for that category
                    //			2. If there are child categories,
                    //				a. label them with their own category name in the Category column
                    //				b. also display their KB entries (if any)
                    // 
                    if ( ! category.IsNew )
                    {
                        // No trailing AND is needed here, because nothing else is appended to the
                        // custom condition on this branch.
                        query.CustomWhereCondition += String.Format("{0} IN (SELECT {1} FROM fn_GetCategoryChildHeirarchy(@id_category)) ",
                            DataDefinitions.CategoryIdentifierColumn, CategoryProviderBase.DataDefinitionsBase.IdentifierColumn);
                        DataAccessService.AddParameter("@id_category", CategoryProviderBase.DataDefinitionsBase.IdentifierColumn, category.Identifier);
                    }
                }

                // LoadCollection runs inside the try so the parameters are still present when the
                // command executes. They are cleared only afterwards.
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                // Clearing in finally keeps these parameters from leaking into the next command on
                // the shared service, even when the load throws.
                DataAccessService.ClearParameters();
            }
        }

        internal  KnowledgeEntryCollection GetEntriesForEudByCategory(KnowledgeEntryLoadSpan loadSpan, Category category)
        {
            EntityQuery query = new EntityQuery();
            try
            {
                // This search always restricts to Approved entries; there is no status argument.
                query.CustomWhereCondition += String.Format("{0} = @approvalStatus AND ",DataDefinitions.ApprovalStatusColumn);
                DataAccessService.AddParameter("@approvalStatus", DataDefinitionsBase.ApprovalStatusColumn, KnowledgeApprovalStatusTypes.Approved);

                if (category.Identifier > 0)
                {
                    // This matches the category exactly, so subcategories are not included, unlike
                    // the hierarchy function used in GetEntriesForEud.
                    query.CustomWhereCondition += String.Format("{0} = @id_category", DataDefinitions.CategoryIdentifierColumn);
                    DataAccessService.AddParameter("@id_category", DataDefinitionsBase.CategoryIdentifierColumn, category.Identifier);
                }
                
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        #region Get for Knowledge Components (eg, Archive, Unapproved, My Entries reps)

        internal KnowledgeEntryCollection GetEntriesForKnowledgeComponent(KnowledgeEntryLoadSpan loadSpan, SupportRepresentative rep, bool showAll, string searchString)
        {
            string freetextString = searchString;
            /*
            // replace '[squote]' with '[squote][squote]' in the searchstring as '[squote]' was causing
            // the catalog activation process to fail next service pack when run.
            */

            EntityQuery query = new EntityQuery();
            // searchString must not be null; it is dereferenced here, outside the try.
            searchString = searchString.Replace("'", "''");
            try
            {
                // When a fulltext index is active the search goes through FREETEXTTABLE;
                // otherwise the framework query does the filtering.
                bool hasActiveFulltextIndex = ((int) DataAccessService.ExecuteScalar(CommandType.Text, "SELECT OBJECTPROPERTY(OBJECT_ID('KBASE'), 'TableHasActiveFulltextIndex')") == 1);
                if (hasActiveFulltextIndex )
                {
                    string searchFilter = String.Empty;
                    StringBuilder filterBuilder = new StringBuilder();
                    // This search always covers all six columns, with no target selection. The
                    // TrimEnd below leaves this list unchanged.
                    filterBuilder.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}",
                                               DataDefinitions.ProblemColumn, DataDefinitions.ResolutionColumn,
                                               DataDefinitions.CauseColumn, DataDefinitions.ErrorMessageColumn,
                                               DataDefinitions.SolutionStepsColumn, DataDefinitions.WebLinkColumn);
                    searchFilter = filterBuilder.ToString();
                    searchFilter = searchFilter.TrimEnd(new char[] {',', ' '});
                    query.Joins.Add(String.Format(" INNER JOIN FREETEXTTABLE({0}, ({1}), @searchString) AS KEY_TBL ON {2} = KEY_TBL.[KEY]", DataDefinitions.Table, searchFilter, DataDefinitions.IdentifierColumn));
                    DataAccessService.AddParameter("@searchString", DataDefinitions.ProblemColumn, freetextString);

                    if (!showAll)
                    {
                        // The parentheses keep the ORs from binding with the RANK condition
                        // appended after them. Without showAll, a rep sees approved and
                        // internal-use entries plus their own entries in any status.
                        query.CustomWhereCondition += String.Format("({0} = @approvedExternal OR {0} = @approvedInternal OR {1} = @id_rep) AND ", DataDefinitions.ApprovalStatusColumn, DataDefinitions.AuthorIdentifierColumn);
                        DataAccessService.AddParameter("@approvedExternal", DataDefinitionsBase.ApprovalStatusColumn, KnowledgeApprovalStatusTypes.Approved);
                        DataAccessService.AddParameter("@approvedInternal", DataDefinitionsBase.ApprovalStatusColumn, KnowledgeApprovalStatusTypes.InternalUseOnly);
                        // rep is dereferenced only when showAll is false, so a null rep is
                        // tolerated when showAll is true.
                        DataAccessService.AddParameter("@id_rep", DataDefinitionsBase.AuthorIdentifierColumn, rep.Identifier);
                    }

                    // Must remain the final addition, because the ORDER BY rides inside the
                    // condition text.
                    query.CustomWhereCondition += "KEY_TBL.RANK > -1 ORDER BY KEY_TBL.RANK DESC";
                }
                else
                {
                    // Without a fulltext index the Framework Query does the searching.
                    // On its own, Framework Query can't do ORs (all query conditions are anded together),
                    // so a query component that supports ORing is used
                    // (ie, entity.problem = foo) OR (entity.resolution = foo) OR (entity.cause = foo)
                    EntityQuery.SearchFilterGroup searchCriteriaGroup = new EntityQuery.SearchFilterGroup(true);
                    // The fallback also searches all six fields, using the quote-doubled copy of
                    // the text.
                    searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Problem", EntityQuery.SearchFilterCondition.Contains, searchString));
                    searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Resolution", EntityQuery.SearchFilterCondition.Contains, searchString));
                    searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Cause", EntityQuery.SearchFilterCondition.Contains, searchString));
                    searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ErrorMessage", EntityQuery.SearchFilterCondition.Contains, searchString));
                    searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "SolutionSteps", EntityQuery.SearchFilterCondition.Contains, searchString));
                    searchCriteriaGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "WebLink", EntityQuery.SearchFilterCondition.Contains, searchString));
                    query.SearchFilters.Add(searchCriteriaGroup);

                    if (!showAll)
                    {
                        // This mirrors the OR condition of the fulltext branch as a separate
                        // group, which the query ANDs with the text group.
                        EntityQuery.SearchFilterGroup showAllGroup = new EntityQuery.SearchFilterGroup(true);
                        showAllGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ApprovalStatus", EntityQuery.SearchFilterCondition.Is, KnowledgeApprovalStatusTypes.Approved));
                        showAllGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ApprovalStatus", EntityQuery.SearchFilterCondition.Is, KnowledgeApprovalStatusTypes.InternalUseOnly));
                        showAllGroup.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Author.Identifier", EntityQuery.SearchFilterCondition.Is, rep.Identifier));
                        query.SearchFilters.Add(showAllGroup);
                    }
                }

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        internal KnowledgeEntryCollection GetApprovedEntriesByCategory(KnowledgeEntryLoadSpan loadSpan, Category category)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // The condition is assigned rather than appended, so it replaces any existing text. It
            // uses fn_GetCategoryAncestry, not the child-hierarchy function used by the EUD
            // search, and accepts both Approved and InternalUseOnly.
            query.CustomWhereCondition = string.Format(@"
            	{0} IN (SELECT ID FROM fn_GetCategoryAncestry(@categoryID)) AND ({1} = @approvedInternal OR {1} = @approvedExternal)",
                DataDefinitions.CategoryIdentifierColumn, DataDefinitions.ApprovalStatusColumn);

			try
			{
				// These parameters are declared explicitly as 4-byte ints instead of being typed
				// from a column definition.
				DataAccessService.AddParameter("@categoryID", ParameterDirection.Input, ParameterType.Int, 4, category.Identifier);
				DataAccessService.AddParameter("@approvedInternal", ParameterDirection.Input, ParameterType.Int, 4, KnowledgeApprovalStatusTypes.InternalUseOnly);
				DataAccessService.AddParameter("@approvedExternal", ParameterDirection.Input, ParameterType.Int, 4, KnowledgeApprovalStatusTypes.Approved);
                
                return LoadCollection(loadSpan, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
        }
        #endregion

        #region Class DataDefinitions
        /// <summary>
        /// The empty subclass lets DataDefinitions.ProblemColumn and the other column names resolve
        /// to the constants inherited from KnowledgeEntryProvider.DataDefinitions.
        /// </summary>
        private class DataDefinitions : KnowledgeEntryProvider.DataDefinitions
		{
		}
        #endregion
    }
}
