/*
 * Builds the SQL filter text used to load collections of Problem records, then hands it to the
 * base LoadCollection. Most query methods follow the same path: validate the load span, fill an
 * EntityQuery with join text and a CustomWhereCondition, register named parameters on
 * DataAccessService, and load. Where parameters are registered, a finally block calls
 * ClearParameters, because registered parameters persist until cleared. AppendTypeWhereClause
 * supplies the open/closed status conditions. FilterResults and FilterResultsByPermissions append
 * a role-based restriction on assignee, author, group or location.
 */
using System;
using System.Collections.Generic;
using System.Text;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Category = Fenvolia.cSupport.Entities.Category;
using SupportRepresentative = Fenvolia.cSupport.Entities.SupportRepresentative;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provides specific queries for Problems
    /// </summary>
    class ProblemCollectionProvider
        : Generated.ProblemProviderBase
    {
        /// <summary>
        /// Gets a ProblemProblemCollection for Problem records.
        /// </summary>
        /// <param name="loadSpan">Provides defaults as to whether or not an attribute needs to be loaded.</param>
        /// <returns>Returns a ProblemCollection</returns>
        internal Fenvolia.cSupport.Entities.Collections.ProblemCollection Get(ProblemLoadSpan loadSpan)
        {
            // The load span is checked before any query work starts. Null is passed in place of an
            // EntityQuery, so no join or where text from this class is added.
            ValidateLoadSpan(loadSpan, "loadSpan");
            return base.LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Gets a ProblemProblemCollection for Problem records based on a criteria.
        /// </summary>
        /// <param name="query">Provides a criteria collection from which to draw data from.</param>
        /// <param name="loadSpan">Provides defaults as to whether or not an attribute needs to be loaded.</param>
        /// <returns>Returns a ProblemCollection</returns>
        internal Fenvolia.cSupport.Entities.Collections.ProblemCollection Get(EntityQuery query, ProblemLoadSpan loadSpan)
        {
            // A null query is rejected here, unlike the loadSpan-only overload, which passes null
            // to LoadCollection itself.
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            return base.LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets a ProblemProblemCollection for Problem records based on a criteria.
        /// </summary>
        /// <param name="query">Provides a criteria collection from which to draw data from.</param>
        /// <param name="loadSpan">Provides defaults as to whether or not an attribute needs to be loaded.</param>
        /// <param name="commandTimeout">The time in seconds to wait for the command to execute. Use a value of 0 to use the default time (30 seconds).</param>
        /// <returns>Returns a ProblemCollection</returns>
        internal Fenvolia.cSupport.Entities.Collections.ProblemCollection Get(EntityQuery query, ProblemLoadSpan loadSpan, int commandTimeout)
        {
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");
            // Only this overload forwards commandTimeout. The other overloads call the
            // two-argument LoadCollection.
            return base.LoadCollection(loadSpan, query, commandTimeout);
        }

        /// <summary>
        /// Gets a ProblemCollection for the Problem records with the given identifiers.
        /// </summary>
        /// <param name="identifiers">The identifiers of the problems to load.</param>
        /// <param name="loadSpan">Provides defaults as to whether or not an attribute needs to be loaded.</param>
        /// <returns>Returns a ProblemCollection</returns>
        internal Fenvolia.cSupport.Entities.Collections.ProblemCollection Get(int[] identifiers, ProblemLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The IN list is written as literal text rather than as parameters. Each value is an
            // int formatted with ToString, so only digits and a minus sign reach the SQL. For
            // identifiers {3, 7} the loop writes "<identifier column> IN (3,7," and the trailing
            // comma is removed before ")" is appended.
            var clause = new StringBuilder();
            clause.Append(DataDefinitions.IdentifierColumn);
            clause.Append(" IN (");
            // A null identifiers array throws NullReferenceException at this foreach, after the
            // load span check but before any query is built.
            foreach (int identifier in identifiers)
            {
                clause.Append(identifier.ToString());
                clause.Append(",");
            }
            // Every identifier is followed by a comma, so the last character is dropped before the
            // closing parenthesis. With no identifiers, NULL is written so the list matches nothing.
            if (identifiers.Length > 0)
                clause.Remove(clause.Length - 1, 1);
            else
                clause.Append("NULL");
            clause.Append(")");

            // This query carries only a where condition: no joins and no registered parameters, so
            // no ClearParameters is needed here.
            var whereClause = new EntityQuery();
            whereClause.CustomWhereCondition = clause.ToString();
            return base.LoadCollection(loadSpan, whereClause);
        }

        /// <summary>
        /// GetProblemsForEUD
        /// </summary>
        /// <returns></returns>
        internal Fenvolia.cSupport.Entities.Collections.ProblemCollection GetProblemsForEud(ProblemLoadSpan loadSpan, Boolean getKnownIssues, EndUserDesktop endUserDesktop)
        {
            // Loads published problems whose status is linked to the given end-user desktop,
            // newest first.
            ValidateLoadSpan(loadSpan, "loadSpan");
            // Parameters are registered inside the try block so that the finally block always
            // clears them, even if building the query or loading throws.
            var whereClause = new EntityQuery();
            try
            {
                // The condition filters on published status and on the desktop id taken from the
                // joined display table. It also embeds an ORDER BY on the created date,
                // descending, directly in the condition text, so it relies on this text being
                // placed last in the final statement.
                whereClause.CustomWhereCondition = string.Format("{0}.{1} = @publishedStatus AND {2}.{3} = @id_eud ORDER BY {0}.{4} DESC", 
                                                                DataDefinitions.Table, 
                                                                DataDefinitions.PublishedStatusColumn, 
                                                                DataDefinitions.EudStatusToDisplayTable,
                                                                DataDefinitions.EudStatusIdConfigEudColumn,
                                                                DataDefinitions.CreatedDateColumn);
                // Each problem's status identifier is joined to the display table's status column.
                // Only problems whose status has a row in that table for some desktop survive; the
                // @id_eud condition then narrows these to one desktop.
                whereClause.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                                                    DataDefinitions.EudStatusToDisplayTable,
                                                    DataDefinitions.EudStatusesIdStatusColumn,
                                                    DataDefinitions.Table,
                                                    DataDefinitions.StatusIdentifierColumn));
                // Only problems whose published status is ProblemPublishedStatus.Published are
                // returned.
                DataAccessService.AddParameter("@publishedStatus", 
                                                Generated.ProblemProviderBase.DataDefinitionsBase.PublishedStatusColumn, 
                                                ProblemPublishedStatus.Published);
                // If endUserDesktop is null, reading Identifier throws here, after
                // @publishedStatus is already registered. The finally block still removes that
                // parameter.
                DataAccessService.AddParameter("@id_eud",
                                                DataDefinitions.EudStatusesIdStatusColumn, 
                                                endUserDesktop.Identifier);
                // The collection is returned from inside the try, so ClearParameters runs after
                // LoadCollection has used the parameters, not before.
                return base.LoadCollection(loadSpan, whereClause);
            }
            finally
            {
                // Clears every parameter registered on DataAccessService. Without this,
                // @publishedStatus and @id_eud would remain for the next query this provider
                // builds.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// GetProblemsByCategory
        /// </summary>
        /// <returns></returns>
        internal Fenvolia.cSupport.Entities.Collections.ProblemCollection GetByCategory(Category category, ProblemLoadSpan loadSpan, ProblemStatusTypes types)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The category is validated before its Identifier is read for @categoryId.
            ValidateEntity(category, "category");
            var whereClause = new EntityQuery();
            var clause = new StringBuilder();
            try
            {
                // The status table is joined because AppendTypeWhereClause writes conditions
                // qualified with ProblemStatusProvider.TABLE_NAME. Without this join, those column
                // references would not resolve.
                whereClause.Joins.Add(string.Format(" INNER JOIN {2} ON {0}.{1} = {2}.{3}",
                                                    DataDefinitions.Table,
                                                    DataDefinitions.StatusIdentifierColumn,
                                                    ProblemStatusProvider.TABLE_NAME,
                                                    ProblemStatusProvider.DataDefinitions.IdentifierColumn));
                // This first assignment is only the category part of the condition. The status
                // part is added to it a few lines below.
                whereClause.CustomWhereCondition = string.Format("{0}.{1} = @categoryId",
                                                                    DataDefinitions.Table,
                                                                    DataDefinitions.CategoryIdentifierColumn);
                // The inner call runs first, because it is an argument. With types = Open |
                // Closed, it writes the Closed condition and returns true, so the outer call
                // prefixes its Open condition with " OR ". With types = Open alone, the inner call
                // writes nothing and returns false, so the Open condition is written without an
                // OR.
                AppendTypeWhereClause(clause, types, ProblemStatusTypes.Open, 
                    AppendTypeWhereClause(clause, types, ProblemStatusTypes.Closed, false));
                // The status conditions are wrapped in parentheses so that their ORs stay grouped
                // and do not bind looser than the category AND. The result reads: "<category
                // condition> AND (<closed> OR <open>)".
                whereClause.CustomWhereCondition = string.Format("{0} AND ({1})", whereClause.CustomWhereCondition, clause);
                // @categoryId is registered last, after the text is complete. It is cleared in the
                // finally block like the others.
                DataAccessService.AddParameter("@categoryId", Generated.ProblemProviderBase.DataDefinitionsBase.CategoryIdentifierColumn, category.Identifier);
                return base.LoadCollection(loadSpan, whereClause);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the problems linked to an asset through the problem–asset relationship table.
        /// Results are limited to the requested status types and, unless the roles include
        /// Problem_View_All, to what the representative may view.
        /// </summary>
        internal ProblemCollection GetProblemsForAsset(Asset asset, ProblemLoadSpan loadSpan, ProblemStatusTypes problemStatusTypes, AuthorizationRoles roles, SupportRepresentative rep)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            var whereClause = new EntityQuery();
            var clause = new StringBuilder();

            // Here the status types are matched through an IN subquery over the status table,
            // rather than through a join as in GetByCategory. The type conditions from
            // AppendTypeWhereClause become the subquery's WHERE.
            clause.Append(DataDefinitions.StatusIdentifierColumn);
            clause.Append(" IN (");
            clause.Append("SELECT ");
            clause.Append(ProblemStatusProvider.DataDefinitions.IdentifierColumn);
            clause.Append(" FROM ");
            clause.Append(ProblemStatusProvider.DataDefinitions.Table);
            clause.Append(" WHERE ");
            AppendTypeWhereClause(clause, problemStatusTypes, ProblemStatusTypes.Open,
                AppendTypeWhereClause(clause, problemStatusTypes, ProblemStatusTypes.Closed, false));
            clause.Append(") ");

            // The join adds one row per link between a problem and an asset. The @id_asset
            // condition below then keeps only this asset's links.
            whereClause.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                                                AssetProvider.ProblemAssetRelationship.TableName,
                                                AssetProvider.ProblemAssetRelationship.ProblemIdentifierDefinition.ColumnName,
                                                DataDefinitions.Table,
                                                DataDefinitions.IdentifierColumn));

            // The asset condition is appended after the closing parenthesis of the status
            // subquery, so it applies to the outer query.
            clause.AppendFormat(" AND {0}.{1} = @id_asset", AssetProvider.ProblemAssetRelationship.TableName, AssetProvider.ProblemAssetRelationship.AssetIdentifierDefinition.ColumnName);
            // FilterResultsByPermissions always opens its block with " AND (". This works here
            // because the clause already holds the status and asset conditions.
            this.FilterResultsByPermissions(roles, rep, clause);
            whereClause.CustomWhereCondition = clause.ToString();
            // The where text is complete before the try begins. Only parameter registration and
            // loading need the finally cleanup.
            try
            {
                // The parameter is typed from the relationship's asset column definition and takes
                // the asset's Identifier. A null asset throws here.
                DataAccessService.AddParameter("@id_asset",
                                                AssetProvider.DataDefinitions.ProblemAssetRelationshipAssetIdentifierColumn,
                                                asset.Identifier);
                return base.LoadCollection(loadSpan, whereClause);
            }
            finally
            {
                // Removes @id_asset so it does not carry into later queries.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets the problems by ids.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        /// <param name="problemStatusTypes">The problem status types.</param>
        /// <param name="idList">A comma separated list of problem ids</param>
        /// <returns></returns>
        internal ProblemCollection GetByIds(ProblemLoadSpan loadSpan, ProblemStatusTypes problemStatusTypes, String idList)
        {
            // Loads problems whose ids appear in a comma-separated string and whose status matches
            // the requested types. The string is parsed defensively rather than placed in the SQL
            // as given.
            ValidateLoadSpan(loadSpan, "loadSpan");

            // None is rejected because with neither Open nor Closed set, AppendTypeWhereClause
            // writes nothing. The subquery's WHERE would then be empty.
            if (problemStatusTypes == ProblemStatusTypes.None)
                throw new ArgumentException("An ProblemStatusTypes other than None must be specified.", "problemStatusTypes");

            var clause = new StringBuilder();
            clause.Append(DataDefinitions.StatusIdentifierColumn);
            clause.Append(" IN (");
            clause.Append("SELECT ");
            clause.Append(ProblemStatusProvider.DataDefinitions.IdentifierColumn);
            clause.Append(" FROM ");
            clause.Append(ProblemStatusProvider.DataDefinitions.Table);
            clause.Append(" WHERE ");
            AppendTypeWhereClause(clause, problemStatusTypes, ProblemStatusTypes.Open,
                AppendTypeWhereClause(clause, problemStatusTypes, ProblemStatusTypes.Closed, false));
            // This closes the status subquery. The id filter is then joined to it with AND.
            clause.Append(")");
            var ids = new List<string>();
            // A null list counts as empty. Parts that do not parse as ints are dropped, and the
            // rest are re-formatted from int, so only numbers, or NULL when none parse, reach the SQL text. For "12, 5,abc"
            // the ids are "12,5".
            foreach (var part in (idList ?? string.Empty).Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                    ids.Add(id.ToString());
            }
            // The NULL placeholder keeps the IN list syntactically non-empty. A comparison with
            // NULL matches no row, so an empty or unparsable list returns no problems.
            if (ids.Count == 0)
                ids.Add("NULL");
            // For idList "12, 5,abc", this appends " AND <identifier column> IN (12,5)".
            clause.AppendFormat(" AND {0} IN ({1})", DataDefinitions.IdentifierColumn, string.Join(",", ids));
            var whereClause = new EntityQuery();
            whereClause.CustomWhereCondition = clause.ToString();
            // No parameters are registered, so this method has no try/finally around the load.
            return LoadCollection(loadSpan, whereClause);
        }

        /// <summary>
        /// Appends the type where clause.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="types">The types.</param>
        /// <param name="type">The type.</param>
        /// <param name="appendOrStatement">Whether an OR is placed before the appended condition.</param>
        /// <returns></returns>
        private bool AppendTypeWhereClause(StringBuilder whereClause, ProblemStatusTypes types, ProblemStatusTypes type, bool appendOrStatement)
        {
            // ProblemStatusTypes is treated as bit flags: the condition is written only when the
            // requested set shares a bit with this single type.
            if ((types & type) > 0)
            {
                // The flag tells whether an earlier condition was already written. If so, " OR "
                // separates the two, so either status type matches.
                if (appendOrStatement)
                    whereClause.Append(" OR ");

                // Writes "<status table>.<type column> = <numeric value of type>". The enum is
                // cast to int so that the number, not the member name, is placed in the SQL text.
                whereClause.AppendFormat("{0}.{1} = {2}",
                    ProblemStatusProvider.TABLE_NAME,
                    ProblemStatusProvider.DataDefinitions.TypeColumn,
                    (int)type);
                // Returning true tells the next chained call that it must prefix its own condition
                // with OR.
                return true;
            }
            // When nothing is written, the incoming flag is passed through unchanged. A later call
            // therefore still knows whether an earlier call wrote a condition.
            return appendOrStatement;
        }
        /// <summary>
        /// Returns the problems which are not associated with the specific work item.
        /// </summary>
        /// <param name="workItem"></param>
        /// <param name="entity"></param>
        /// <param name="loadSpan"></param>
        /// <param name="roles"></param>
        /// <param name="rep"></param>
        /// <param name="problemStatusTypes">The problem status types.</param>
        /// <returns></returns>
        internal Fenvolia.cSupport.Entities.Collections.ProblemCollection GetUnassociatedProblemsForWorkItemForEntity(IWorkItem workItem, EntityBase entity, ProblemLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, ProblemStatusTypes problemStatusTypes)
        {
            // The load span is validated before the try. An invalid span therefore fails before
            // any parameter exists.
            ValidateLoadSpan(loadSpan, "loadSpan");
            var query = new EntityQuery();
            try
            {
                
                // This check sits inside the try. Nothing is registered yet, but ClearParameters
                // still runs when it throws.
                if (problemStatusTypes == ProblemStatusTypes.None)
                    throw new ArgumentException("An ProblemStatusTypes other than None must be specified.", "problemStatusTypes");

                var whereClause = new StringBuilder();
                // The status subquery selects status ids from ProblemStatusProvider.TABLE_NAME.
                // Its type conditions are qualified with that same name.
                whereClause.Append(ProblemProvider.DataDefinitions.StatusIdentifierColumn);
                whereClause.Append(" IN (SELECT ");
                whereClause.Append(ProblemStatusProvider.DataDefinitions.IdentifierColumn);
                whereClause.Append(" FROM ");
                whereClause.Append(ProblemStatusProvider.TABLE_NAME);
                whereClause.Append(" WHERE ");
                AppendTypeWhereClause(whereClause, problemStatusTypes, ProblemStatusTypes.Open,
                    AppendTypeWhereClause(whereClause, problemStatusTypes, ProblemStatusTypes.Closed, false));
                whereClause.Append(") ");
                
                // The category filter is added only when the entity is a Category. For any other
                // entity type, or null, problems from every category remain.
                if (entity as Category != null)
                {
                    whereClause.AppendFormat(" AND {0}.{1} = @id_category",
                                               ProblemProvider.DataDefinitions.Table, DataDefinitions.CategoryIdentifierColumn);
                    // @id_category is registered as soon as its condition text is written. Every
                    // branch below likewise pairs its text with its parameter.
                    DataAccessService.AddParameter("@id_category", 
                                                   Generated.ProblemProviderBase.DataDefinitionsBase.CategoryIdentifierColumn, 
                                                   (entity as Category).Identifier);
                }

                // The link table depends on the work item's runtime type: Incident, Change or
                // Purchase are checked in that order. Problems already linked to this work item
                // are excluded with NOT IN. For any other type no exclusion is added, and
                // @id_workItem is never registered.
                if (workItem as Incident != null)
                {
                    whereClause.Append(" AND ");
                    whereClause.Append(ProblemProvider.DataDefinitions.IdentifierColumn);
                    whereClause.Append(" NOT IN (SELECT  ");
                    whereClause.Append(IncidentProvider.ProblemRelatedIncidents.ProblemIdentifierDefinition.ColumnName);
                    whereClause.Append(" FROM ");
                    whereClause.Append(IncidentProvider.ProblemRelatedIncidents.TableName);
                    whereClause.AppendFormat(" WHERE {0} = @id_workItem",
                        IncidentProvider.ProblemRelatedIncidents.IncidentIdentifierDefinition.ColumnName);
                    whereClause.Append(") ");
                    // The same placeholder name, @id_workItem, is used in every branch. Only one
                    // branch runs, so it is registered at most once per call.
                    DataAccessService.AddParameter("@id_workItem",
                                       IncidentProvider.DataDefinitions.ProblemRelatedIncidentsIncidentIdentifierColumn,
                                       workItem.Identifier);
                }
                else if (workItem as Change != null)
                {
                    // Mirrors the Incident branch, but uses the change-to-problem association
                    // table and its change column.
                    whereClause.Append(" AND ");
                    whereClause.Append(ProblemProvider.DataDefinitions.IdentifierColumn);
                    whereClause.Append(" NOT IN (SELECT  ");
                    whereClause.Append(ChangeProvider.ChangeAssociatedProblems.ProblemIdentifierDefinition.ColumnName);
                    whereClause.Append(" FROM ");
                    whereClause.Append(ChangeProvider.ChangeAssociatedProblems.TableName);
                    whereClause.AppendFormat(" WHERE {0} = @id_workItem",
                        ChangeProvider.ChangeAssociatedProblems.ChangeIdentifierDefinition.ColumnName);
                    whereClause.Append(") ");
                    DataAccessService.AddParameter("@id_workItem",
                                       ChangeProvider.DataDefinitions.ChangeAssociatedProblemsChangeIdentifierColumn,
                                       workItem.Identifier);
                }
                else if (workItem as Purchase != null)
                {
                    // Mirrors the Incident branch, but uses the purchase-to-problem association
                    // table and its purchase column.
                    whereClause.Append(" AND ");
                    whereClause.Append(ProblemProvider.DataDefinitions.IdentifierColumn);
                    whereClause.Append(" NOT IN (SELECT  ");
                    whereClause.Append(PurchaseProvider.PurchaseAssociatedProblems.ProblemIdentifierDefinition.ColumnName);
                    whereClause.Append(" FROM ");
                    whereClause.Append(PurchaseProvider.PurchaseAssociatedProblems.TableName);
                    whereClause.AppendFormat(" WHERE {0} = @id_workItem",
                        PurchaseProvider.PurchaseAssociatedProblems.PurchaseIdentifierDefinition.ColumnName);
                    whereClause.Append(") ");
                    DataAccessService.AddParameter("@id_workItem",
                                       PurchaseProvider.DataDefinitions.PurchaseAssociatedProblemsPurchaseIdentifierColumn,
                                       workItem.Identifier);
                }

                // The builder already holds the status subquery, so FilterResults prefixes its
                // role block with " AND (". This is the one caller of FilterResults.
                FilterResults(roles, rep, whereClause);
                query.CustomWhereCondition = whereClause.ToString();
                // The where text is assigned only after all optional parts are appended, because
                // the query holds a string copy rather than the builder.
                return LoadCollection(loadSpan, query);
                
            }
            finally
            {
                // Clears whichever of @id_category and @id_workItem were registered, including
                // when the None check throws.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets the problems by incident that also have a work around
        /// </summary>
        /// <param name="incident">Incident</param>
        /// <returns>Returns a ProblemCollection</returns>
        internal ProblemCollection RelatedProblemsWithWorkaround(Incident incident)
        {
            // This method does not validate a load span, because it builds its own below. It does
            // not check incident for null; a null incident throws when its Identifier is read.
            var whereClause = new EntityQuery();
            // The join pairs each problem with its rows in the problem–incident relationship
            // table. The incident condition then keeps the rows for this incident.
            whereClause.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                IncidentProvider.ProblemRelatedIncidents.TableName,
                DataDefinitions.Table,
                DataDefinitions.IdentifierColumn,
                IncidentProvider.ProblemRelatedIncidents.ProblemIdentifierDefinition.ColumnName));

            // LIKE '_%' needs at least one character, so problems with an empty workaround are
            // left out. NULL workarounds are also left out, because LIKE on NULL does not match.
            whereClause.CustomWhereCondition =
                string.Format("{0}.{1} = @id_incident AND {2}.{3} LIKE '_%'",
                    IncidentProvider.ProblemRelatedIncidents.TableName,
                    IncidentProvider.ProblemRelatedIncidents.IncidentIdentifierDefinition.ColumnName,
                    DataDefinitions.Table,
                    ProblemProvider.DataDefinitions.WorkAroundColumn);

            try
            {
                DataAccessService.AddParameter("@id_incident",
                                               IncidentProvider.DataDefinitions.ProblemRelatedIncidentsIncidentIdentifierColumn,
                                               incident.Identifier);

                // The span is built from scratch with false and turns on only WorkAround and
                // Number, so the caller gets just enough to show each workaround.
                var loadspan = new ProblemLoadSpan(false);
                loadspan.WorkAround.Load = true;
                loadspan.Number.Load = true;

                return base.LoadCollection(loadspan, whereClause);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets the related problems for incident.
        /// </summary>
        /// <param name="incident">The incident.</param>
        /// <param name="loadSpan">The load span.</param>
        /// <returns></returns>
        internal ProblemCollection GetRelatedProblemsForIncident(Incident incident, ProblemLoadSpan loadSpan)
        {
            // Same join and incident condition as RelatedProblemsWithWorkaround, without the
            // workaround filter. The caller's load span is used as given, without
            // ValidateLoadSpan.
            var whereClause = new EntityQuery();
            whereClause.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                IncidentProvider.ProblemRelatedIncidents.TableName,
                DataDefinitions.Table,
                DataDefinitions.IdentifierColumn,
                IncidentProvider.ProblemRelatedIncidents.ProblemIdentifierDefinition.ColumnName));

            whereClause.CustomWhereCondition =
                string.Format("{0}.{1} = @id_incident",
                    IncidentProvider.ProblemRelatedIncidents.TableName,
                    IncidentProvider.ProblemRelatedIncidents.IncidentIdentifierDefinition.ColumnName);

            // @id_incident is registered inside the try so that the finally block removes it after
            // loading or on failure.
            try
            {
                DataAccessService.AddParameter("@id_incident",
                                               IncidentProvider.DataDefinitions.ProblemRelatedIncidentsIncidentIdentifierColumn,
                                               incident.Identifier);

                return base.LoadCollection(loadSpan, whereClause);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Adds to a caller's query rather than loading. It excludes problems whose status type
        /// equals Closed, and adds the status table join that condition needs.
        /// </summary>
        internal void GetProblemStatusQuery(EntityQuery query)
        {
            // The existing condition is kept in front, followed by " AND ". The caller is expected
            // to have set a condition already; with an empty one, the text starts with " AND".
            query.CustomWhereCondition = string.Format("{0} AND {1}.{2} != @closedStatus",
                query.CustomWhereCondition,
                ProblemStatusProvider.DataDefinitions.Table,
                ProblemStatusProvider.DataDefinitions.TypeColumn);

            // The join is appended to the caller's join list. Calling this twice on the same query
            // would add the same join and condition twice.
            query.Joins.Add(string.Format(" INNER JOIN {2} ON {0}.{1} = {2}.{3}",
                                                DataDefinitions.Table,
                                                DataDefinitions.StatusIdentifierColumn,
                                                ProblemStatusProvider.TABLE_NAME,
                                                ProblemStatusProvider.DataDefinitions.IdentifierColumn));
            // The @closedStatus parameter is left registered. The caller that runs the query must
            // clear DataAccessService's parameters afterwards.
            DataAccessService.AddParameter("@closedStatus",
                                            Generated.ProblemStatusProviderBase.DataDefinitionsBase.TypeColumn,
                                            ProblemStatusTypes.Closed);
        }

        /// <summary>
        /// Appends a role-based restriction to a builder. Roles including Problem_View_All add
        /// nothing. Otherwise, each granted view role adds one condition, and the conditions are
        /// ORed inside one parenthesised block. If none of the four roles is present, nothing is
        /// appended.
        /// </summary>
        internal void FilterResults(AuthorizationRoles roles, SupportRepresentative rep, StringBuilder whereClause)
        {
            if (!roles.Contains(PermissionRoleTypes.Problem_View_All))
            {
                // The flag marks whether the opening parenthesis has been written. The first
                // granted role opens the block, and each later role is joined with " OR ".
                var addedPermissionClauses = false;
                if (roles.Contains(PermissionRoleTypes.Problem_View_My_Assigned))
                {
                    if (addedPermissionClauses)
                        whereClause.Append(" OR ");
                    else
                    {
                        // " AND" is written only when the builder already holds text. With an
                        // empty builder, the block begins with " (", so it can stand as the whole
                        // condition.
                        whereClause.AppendFormat("{0} (", whereClause.ToString() == string.Empty ? string.Empty : " AND");
                        addedPermissionClauses = true;
                    }

                    whereClause.Append(DataDefinitions.AssigneeIdentifierColumn);
                    whereClause.Append(" = ");
                    // The representative's id is appended as literal text rather than as a
                    // parameter. With id 42 and only this role, " AND (<assignee column> = 42)" is
                    // added.
                    whereClause.Append(rep.Identifier);
                }

                if (roles.Contains(PermissionRoleTypes.Problem_View_My_Authored))
                {
                    if (addedPermissionClauses)
                        whereClause.Append(" OR ");
                    else
                    {
                        whereClause.AppendFormat("{0} (", whereClause.ToString() == string.Empty ? string.Empty : " AND");
                        addedPermissionClauses = true;
                    }

                    whereClause.Append(DataDefinitions.AuthorIdentifierColumn);
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                }

                if (roles.Contains(PermissionRoleTypes.Problem_View_My_Groups))
                {
                    if (addedPermissionClauses)
                        whereClause.Append(" OR ");
                    else
                    {
                        whereClause.AppendFormat("{0} (", whereClause.ToString() == string.Empty ? string.Empty : " AND");
                        addedPermissionClauses = true;
                    }

                    // Matches problems whose group is one where the representative is listed as a
                    // member, using a subquery on the group table.
                    whereClause.Append(DataDefinitions.GroupIdentifierColumn);
                    whereClause.Append(" IN ( SELECT ");
                    whereClause.Append(GroupProvider.DataDefinitions.IdentifierColumn);
                    whereClause.Append(" FROM ");
                    whereClause.Append(GroupProvider.DataDefinitions.Table);
                    whereClause.Append(" WHERE ");

                    whereClause.Append(GroupProvider.DataDefinitions.MemberIdentifierColumn);
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                    whereClause.Append(")");
                }

                if (roles.Contains(PermissionRoleTypes.Problem_View_My_Location))
                {
                    if (addedPermissionClauses)
                        whereClause.Append(" OR ");
                    else
                    {
                        whereClause.AppendFormat("{0} (", whereClause.ToString() == string.Empty ? string.Empty : " AND");
                        addedPermissionClauses = true;
                    }
                    // Matches problems assigned to any representative at the same location as rep.
                    // rep.Location must be non-null when this role is present.
                    whereClause.Append(DataDefinitions.AssigneeIdentifierColumn);
                    whereClause.Append(" IN ( SELECT ");
                    whereClause.Append(SupportRepresentativeProvider.DataDefinitions.IdentifierColumn);
                    whereClause.Append(" FROM ");
                    whereClause.Append(SupportRepresentativeProvider.DataDefinitions.Table);
                    whereClause.Append(" WHERE ");

                    whereClause.Append(SupportRepresentativeProvider.DataDefinitions.LocationIdentifierColumn);
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Location.Identifier);
                    whereClause.Append(")");
                }

                // The block is closed only if it was opened, so the parentheses stay balanced
                // whatever subset of roles is granted.
                if (addedPermissionClauses)
                    whereClause.Append(")");
            }
        }

        /// <summary>
        /// Builds the same role restriction as FilterResults, but always opens the block with " AND
        /// (". It must therefore follow an existing condition in the builder; both callers pass one
        /// that already holds status and link conditions.
        /// </summary>
        private void FilterResultsByPermissions(AuthorizationRoles roles, SupportRepresentative rep, StringBuilder whereClause)
        {
            if (!roles.Contains(PermissionRoleTypes.Problem_View_All))
            {
                var addedPermissionClauses = false;
                if (roles.Contains(PermissionRoleTypes.Problem_View_My_Assigned))
                {
                    if (addedPermissionClauses)
                        whereClause.Append(" OR ");
                    else
                    {
                        // Unlike FilterResults, there is no empty-builder check here. The leading
                        // AND is unconditional.
                        whereClause.Append(" AND (");
                        addedPermissionClauses = true;
                    }

                    whereClause.Append(DataDefinitions.AssigneeIdentifierColumn);
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                }

                if (roles.Contains(PermissionRoleTypes.Problem_View_My_Authored))
                {
                    if (addedPermissionClauses)
                        whereClause.Append(" OR ");
                    else
                    {
                        whereClause.Append(" AND (");
                        addedPermissionClauses = true;
                    }

                    whereClause.Append(DataDefinitions.AuthorIdentifierColumn);
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                }

                if (roles.Contains(PermissionRoleTypes.Problem_View_My_Groups))
                {
                    if (addedPermissionClauses)
                        whereClause.Append(" OR ");
                    else
                    {
                        whereClause.Append(" AND (");
                        addedPermissionClauses = true;
                    }

                    // The group subquery is the same as in FilterResults: groups whose member
                    // column equals rep's identifier.
                    whereClause.Append(DataDefinitions.GroupIdentifierColumn);
                    whereClause.Append(" IN ( SELECT ");
                    whereClause.Append(GroupProvider.DataDefinitions.IdentifierColumn);
                    whereClause.Append(" FROM ");
                    whereClause.Append(GroupProvider.DataDefinitions.Table);
                    whereClause.Append(" WHERE ");

                    whereClause.Append(GroupProvider.DataDefinitions.MemberIdentifierColumn);
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                    whereClause.Append(")");
                }

                if (roles.Contains(PermissionRoleTypes.Problem_View_My_Location))
                {
                    if (addedPermissionClauses)
                        whereClause.Append(" OR ");
                    else
                    {
                        whereClause.Append(" AND (");
                        addedPermissionClauses = true;
                    }
                    // The location subquery matches assignees at rep's location. A null
                    // rep.Location throws here only when this role is present.
                    whereClause.Append(DataDefinitions.AssigneeIdentifierColumn);
                    whereClause.Append(" IN ( SELECT ");
                    whereClause.Append(SupportRepresentativeProvider.DataDefinitions.IdentifierColumn);
                    whereClause.Append(" FROM ");
                    whereClause.Append(SupportRepresentativeProvider.DataDefinitions.Table);
                    whereClause.Append(" WHERE ");

                    whereClause.Append(SupportRepresentativeProvider.DataDefinitions.LocationIdentifierColumn);
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Location.Identifier);
                    whereClause.Append(")");
                }

                // Closes the parenthesis opened by the first granted role. With Problem_View_All,
                // or with no view roles, nothing was opened and nothing is closed.
                if (addedPermissionClauses)
                    whereClause.Append(")");
            }
        }

        /// <summary>
        /// Gets the problems for change.
        /// </summary>
        /// <param name="change"></param>
        /// <param name="problemLoadSpan"></param>
        /// <returns></returns>
        internal ProblemCollection GetChangeAssociatedProblems(Change change, ProblemLoadSpan problemLoadSpan)
        {
            // The parameter name given to ValidateLoadSpan is "loadSpan", although this method's
            // argument is named problemLoadSpan.
            ValidateLoadSpan(problemLoadSpan, "loadSpan");
            var whereClause = new EntityQuery();
            // Joins problems to the change–problem association table, so that the change condition
            // below can select the linked problems.
            whereClause.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                ChangeProvider.ChangeAssociatedProblems.TableName,
                DataDefinitions.Table,
                DataDefinitions.IdentifierColumn,
                ChangeProvider.ChangeAssociatedProblems.ProblemIdentifierDefinition.ColumnName));

            whereClause.CustomWhereCondition =
                string.Format("{0}.{1} = @id_change",
                    ChangeProvider.ChangeAssociatedProblems.TableName,
                    ChangeProvider.ChangeAssociatedProblems.ChangeIdentifierDefinition.ColumnName);

            try
            {
                // A null change throws here, inside the try, and the finally block still runs.
                DataAccessService.AddParameter("@id_change",
                                               ChangeProvider.DataDefinitions.ChangeAssociatedProblemsChangeIdentifierColumn,
                                               change.Identifier);

                return base.LoadCollection(problemLoadSpan, whereClause);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets the problems for purchase.
        /// </summary>
        /// <param name="purchase"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        internal ProblemCollection GetPurchaseAssociatedProblems(Purchase purchase, ProblemLoadSpan loadSpan)
        {
            // Loads the problems linked to a purchase through the purchase–problem association
            // table.
            ValidateLoadSpan(loadSpan, "loadSpan");
            var whereClause = new EntityQuery();
            whereClause.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                PurchaseProvider.PurchaseAssociatedProblems.TableName,
                DataDefinitions.Table,
                DataDefinitions.IdentifierColumn,
                PurchaseProvider.PurchaseAssociatedProblems.ProblemIdentifierDefinition.ColumnName));

            // The placeholder here is named @id_problem, but it is compared against the purchase
            // column and receives the purchase's Identifier.
            whereClause.CustomWhereCondition =
                string.Format("{0}.{1} = @id_problem",
                    PurchaseProvider.PurchaseAssociatedProblems.TableName,
                    PurchaseProvider.PurchaseAssociatedProblems.PurchaseIdentifierDefinition.ColumnName);

            try
            {
                DataAccessService.AddParameter("@id_problem",
                                               PurchaseProvider.DataDefinitions.PurchaseAssociatedProblemsPurchaseIdentifierColumn,
                                               purchase.Identifier);

                return base.LoadCollection(loadSpan, whereClause);
            }
            finally
            {
                // Clears @id_problem after the load, or after a failure.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the problems linked to a configuration item, limited by status types and by the
        /// representative's roles. It follows the same construction order as GetProblemsForAsset.
        /// </summary>
        internal ProblemCollection GetProblemsForConfigurationItems(ConfigurationItem configurationItem, ProblemLoadSpan loadSpan, ProblemStatusTypes statusTypes, AuthorizationRoles roles, SupportRepresentative rep)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            var whereClause = new EntityQuery();
            var clause = new StringBuilder();

            clause.Append(DataDefinitions.StatusIdentifierColumn);
            clause.Append(" IN (");
            clause.Append("SELECT ");
            clause.Append(ProblemStatusProvider.DataDefinitions.IdentifierColumn);
            clause.Append(" FROM ");
            clause.Append(ProblemStatusProvider.DataDefinitions.Table);
            clause.Append(" WHERE ");
            // With statusTypes = None neither call writes anything, leaving the subquery's WHERE
            // empty. Unlike GetByIds, this method does not check for None first.
            AppendTypeWhereClause(clause, statusTypes, ProblemStatusTypes.Open,
                AppendTypeWhereClause(clause, statusTypes, ProblemStatusTypes.Closed, false));
            clause.Append(") ");

            // Joins problems to the problem–configuration-item link table, so that the
            // @id_configurationItem condition can select one item's links.
            whereClause.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                ProblemProvider.ProblemAssociatedConfigurationItems.TableName,
                ProblemProvider.ProblemAssociatedConfigurationItems.ProblemIdentifierDefinition.ColumnName,
                DataDefinitions.Table,
                DataDefinitions.IdentifierColumn));

            // Appended after the status subquery and before the permission block.
            // FilterResultsByPermissions then adds its " AND (" group at the end.
            clause.AppendFormat(" AND {0}.{1} = @id_configurationItem", ProblemProvider.ProblemAssociatedConfigurationItems.TableName, ProblemProvider.ProblemAssociatedConfigurationItems.ConfigurationIdentifierDefinition.ColumnName);
            this.FilterResultsByPermissions(roles, rep, clause);
            whereClause.CustomWhereCondition = clause.ToString();

            try
            {
                // The parameter takes its definition from ConfigurationItemProvider's identifier
                // column and its value from configurationItem.Identifier.
                DataAccessService.AddParameter("@id_configurationItem",
                                               ConfigurationItemProvider.DataDefinitions.ConfigurationItemIdentifierColumn,
                                               configurationItem.Identifier);
                return base.LoadCollection(loadSpan, whereClause);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// An empty nested subclass. Inside this provider, the name DataDefinitions resolves to it,
        /// so unqualified column and table names come from ProblemProvider.DataDefinitions.
        /// </summary>
        class DataDefinitions
            : ProblemProvider.DataDefinitions
        {
        }
    }
}
