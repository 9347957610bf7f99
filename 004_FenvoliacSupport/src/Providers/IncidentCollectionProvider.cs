using System;
using System.Data;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Loads incident collections and counts. Most methods build a where clause as text and hand it
    /// to LoadCollection, and any parameters they add to DataAccessService are cleared in a finally
    /// block.
    /// </summary>
    internal class IncidentCollectionProvider : IncidentProviderBase
    {
       /// <summary>
        /// This method gets a collection of all Incidents, with the specified LoadSpan
        /// </summary>
        /// <param name="loadSpan">The LoadSpan containing configuration options to loading the collection</param>
        /// <returns>The Incident Collection</returns>
        internal IncidentCollection Get(IncidentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A null query loads every incident.
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// This method gets a collection of Incidents matching the specified EntityQuery, with the specified LoadSpan
        /// </summary>
        /// <param name="query">The EntityQuery to execute that searches for certain records</param>
        /// <param name="loadSpan">The LoadSpan containing configuration options to loading the collection</param>
        /// <returns>The Incident Collection</returns>
        internal IncidentCollection Get(EntityQuery query, IncidentLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// This method gets a collection of Incidents matching the specified EntityQuery, with the specified LoadSpan
        /// </summary>
        /// <param name="query">The EntityQuery to execute that searches for certain records</param>
        /// <param name="loadSpan">The LoadSpan containing configuration options to loading the collection</param>
        /// <returns>The Incident Collection</returns>
        internal IncidentCollection Get(EntityQuery query, IncidentLoadSpan loadSpan, int commandTimeout)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query, commandTimeout);
        }

        /// <summary>
        /// This method gets a collection of Incidents matching the specified Ids
        /// </summary>
        /// <param name="identifiers">The incident ids to retrieve from the data store.</param>
        /// <param name="loadSpan">The load span determining which properties to load.</param>
        /// <returns>An incident collection containing the specified identifiers.</returns>
        internal IncidentCollection Get(int[] identifiers, IncidentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // An empty array returns an empty collection without reaching the data store. Building
            // the clause for it would produce "ID IN )", because the comma removal would take out
            // the opening parenthesis.
            if (identifiers != null && identifiers.Length == 0)
            {
                return new IncidentCollection();
            }

            // Create where clause
            StringBuilder strbuilderWhere = new StringBuilder();
            // Ids are written as formatted integers. Example: {3, 17} gives "ID IN (3,17)".
            strbuilderWhere.Append("ID");
            strbuilderWhere.Append(" IN (");
            foreach (int ID in identifiers)
            {
                strbuilderWhere.Append(ID.ToString());
                strbuilderWhere.Append(",");
            }
            // Remove the extra comma
            strbuilderWhere.Remove(strbuilderWhere.Length - 1, 1);
            strbuilderWhere.Append(")");

            EntityQuery query = new EntityQuery {CustomWhereCondition = strbuilderWhere.ToString()};

            return LoadCollection(loadSpan, query);
        }
      
        /// <summary>
        /// This method gets a collection of Incidents matching the specified incident status types.
        /// </summary>
        /// <param name="loadSpan">The load span determining which properties to load.</param>
        /// <param name="incidentStatusTypes">The incident status types to match on for the incidents.</param>
        /// <returns>An incident collection containing incidents with the specified status types.</returns>
        internal IncidentCollection Get(IncidentLoadSpan loadSpan, IncidentStatusTypes incidentStatusTypes)
        {
            // With a null entity, only the status filter applies.
            return Get(loadSpan, incidentStatusTypes, null);
        }

        /// <summary>
        /// This method gets a collection of Incidents matching the specified incident status types.
        /// </summary>
        /// <param name="loadSpan">The load span determining which properties to load.</param>
        /// <param name="incidentStatusTypes">
        /// The incident status types to match on for the incidents.
        /// </param>
        /// <param name="entity">
        /// The entity (of type Category, Company, Customer, Service Level Agreement,
        /// or Incident Template) used to filter the results.
        /// </param>
        /// <returns>An incident collection containing incidents with the specified status types.</returns>
        internal IncidentCollection Get(IncidentLoadSpan loadSpan, IncidentStatusTypes incidentStatusTypes, EntityBase entity)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // With None, no type condition would be written and the subquery would end in "WHERE
            // )", so None is rejected before any SQL is built.
            if (incidentStatusTypes == IncidentStatusTypes.None)
            {
                throw new ArgumentException("An IncidentStatusTypes other than None must be specified.", "incidentStatusTypes");
            }

            StringBuilder whereClause = new StringBuilder();
            whereClause.Append("ID_STATUS");
            whereClause.Append(" IN (SELECT ");
            whereClause.Append("ID");
            whereClause.Append(" FROM ");
            whereClause.Append("INCIDENT_STATUSES");
            whereClause.Append(" WHERE ");

            // The five calls run in a fixed order, and each one passes on whether a condition
            // already exists, so only the second and later matches get an " OR " prefix. Only
            // these five flags become conditions. For OnHold | Complete the clause reads
            // "ID_STATUS IN (SELECT ID FROM INCIDENT_STATUSES WHERE TYPE = <OnHold> OR TYPE =
            // <Complete>)".
            bool statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.OnHold, false);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.InProgress, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingVendor, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingCustomer, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.Complete, statusAppended);

            whereClause.Append(")");

            // Only the first matching type is used, and an entity of any other type, or null, adds
            // no filter. The identifier is written into the statement as a literal number.
            if (entity is ServiceLevelAgreement)
            {
                whereClause.AppendFormat(" AND {0} = {1}",
                    "ID_SLA",
                    entity.Identifier.ToString());
            }
            else if (entity is Category)
            {
                whereClause.AppendFormat(" AND {0} = {1}",
                    "ID_CATEGORY",
                    entity.Identifier.ToString());
            }
            else if (entity is Company)
            {
                // Select all customers that are part of this company
                whereClause.AppendFormat(" AND {0} IN (SELECT {1} FROM {2} WHERE {3} = {4})",
                    "ID_CUSTOMER",
                    "ID",
                    "CUSTOMERS",
                    "ID_COMPANY",
                    entity.Identifier.ToString());
            }
            else if (entity is Customer)
            {
                whereClause.AppendFormat(" AND {0} = {1}",
                     "ID_CUSTOMER",
                     entity.Identifier.ToString());
            }
            else if (entity is IncidentTemplate)
            {
                whereClause.AppendFormat(" AND {0} = {1}",
                     "ID_TEMPLATE",
                     entity.Identifier.ToString());
            }
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereClause.ToString();
   
            return LoadCollection(loadSpan, query);
        }
        /// <summary>
        /// This method gets a collection of Incidents matching the specified incident status types and the specified data store query.
        /// </summary>
        /// <param name="entityQuery">The EntityQuery to execute that searches for certain records.</param>
        /// <param name="loadSpan">The load span determining which properties to load.</param>
        /// <param name="incidentStatusTypes">The incident status types to match on for the incidents.</param>
        /// <returns>An incident collection containing incidents with the specified status types.</returns>
        internal IncidentCollection Get(EntityQuery entityQuery, IncidentLoadSpan loadSpan, IncidentStatusTypes incidentStatusTypes)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            if (incidentStatusTypes == IncidentStatusTypes.None)
            {
                throw new ArgumentException("An IncidentStatusTypes other than None must be specified.", "incidentStatusTypes");
            }

            StringBuilder whereClause = new StringBuilder();
            // Qualified with INCIDENTS because the caller's query may bring joins that carry their
            // own ID_STATUS column.
            whereClause.AppendFormat(string.Format("{0}.{1}", "INCIDENTS", "ID_STATUS"));
            whereClause.Append(" IN (SELECT ");
            whereClause.Append("ID");
            whereClause.Append(" FROM ");
            whereClause.Append("INCIDENT_STATUSES");
            whereClause.Append(" WHERE ");

            bool statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.OnHold, false);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.InProgress, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingVendor, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingCustomer, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.Complete, statusAppended);

            whereClause.Append(")");

            // Replaces any CustomWhereCondition already on the caller's query. The caller's object
            // is changed in place.
            entityQuery.CustomWhereCondition = whereClause.ToString();

            return LoadCollection(loadSpan, entityQuery);
        }

        /// <summary>
        /// This method retrieves all incidents with specified incident status types and ids
        /// </summary>
        /// <param name="loadSpan">The load span determining which properties to load.</param>
        /// <param name="incidentStatusTypes">The incident status types to match on for the incidents.</param>
        /// <param name="idList">The list of ids to match on, separated by a comma followed by a space</param>
        /// <returns>An incident collection containing incidents with the specified status types and ids</returns>
        internal IncidentCollection GetByIds(IncidentLoadSpan loadSpan, IncidentStatusTypes incidentStatusTypes, string idList)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            if (incidentStatusTypes == IncidentStatusTypes.None)
            {
                throw new ArgumentException("An IncidentStatusTypes other than None must be specified.", "incidentStatusTypes");
            }

            StringBuilder whereClause = new StringBuilder();
            whereClause.Append("ID_STATUS");
            whereClause.Append(" IN (SELECT ");
            whereClause.Append("ID");
            whereClause.Append(" FROM ");
            whereClause.Append("INCIDENT_STATUSES");
            whereClause.Append(" WHERE ");

            bool statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.OnHold, false);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.InProgress, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingVendor, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingCustomer, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.Complete, statusAppended);

            whereClause.Append(")");

            // Only whole numbers are taken over into the statement
            StringBuilder safeIdList = new StringBuilder();
            if (idList != null)
            {
                // Each comma-separated piece is trimmed and kept only if it parses as an int, and
                // the kept values are joined with ", ". Example: "4, 5x, 6" gives "4, 6". Pieces
                // that do not parse are dropped without an error.
                foreach (string idText in idList.Split(','))
                {
                    int id;
                    if (int.TryParse(idText.Trim(), out id))
                    {
                        if (safeIdList.Length > 0)
                        {
                            safeIdList.Append(", ");
                        }
                        safeIdList.Append(id);
                    }
                }
            }

            // With no usable id nothing can match, so an empty collection is returned without a query.
            if (safeIdList.Length == 0)
            {
                return new IncidentCollection();
            }

            // The id list is ANDed after the closing parenthesis of the status subquery, so it
            // applies to the incident, not to INCIDENT_STATUSES.
            whereClause.AppendFormat(" AND {0} IN ({1})", "ID", safeIdList.ToString());

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereClause.ToString();

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// This method retrieves all Incidents related to a Problem.
        /// </summary>
        /// <param name="problem">The entity for which to related Incidents</param>
        /// <param name="loadSpan">Configurable set of properties to retrieve about the given incidents</param>
        internal IncidentCollection GetProblemRelatedIncidents(Problem problem, IncidentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // Joins the link table so only incidents with a row for this problem match. The
            // problem id travels as a parameter, not as literal text.
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                "PROBLEM_RELATED_INCIDENTS",
                "INCIDENTS",
                "ID",
                "ID_INCIDENT"));
            query.CustomWhereCondition = string.Format("{0}.{1} = @id_problem",
                "PROBLEM_RELATED_INCIDENTS",
                "ID_PROBLEM");

            // The parameter is added inside the try, so ClearParameters runs even when
            // LoadCollection throws. Parameters stay on DataAccessService until they are cleared
            // and would otherwise travel with the next command.
            try
            {
                DataAccessService.AddParameter("@id_problem", IncidentProvider.DataDefinitions.ProblemRelatedIncidentsProblemIdentifierColumn, problem.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// This method retrieves all Incidents associated with a Change.
        /// </summary>
        /// <param name="change">The entity for which to related Incidents</param>
        /// <param name="loadSpan">Configurable set of properties to retrieve about the given incidents</param>
        internal IncidentCollection GetChangeAssociatedIncidents(Change change, IncidentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                "CHANGE_ASSOCIATED_INCIDENTS",
                "INCIDENTS",
                "ID",
                "ID_INCIDENT"));
            query.CustomWhereCondition = string.Format("{0}.{1} = @id_change",
                "CHANGE_ASSOCIATED_INCIDENTS",
                "ID_CHANGE");

            try
            {
                DataAccessService.AddParameter("@id_change", IncidentProvider.DataDefinitions.ChangeAssociatedIncidentsChangeIdentifierColumn, change.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// This method retrieves all Incidents associated with a Purchase.
        /// </summary>
        /// <param name="purchase">The entity for which to related Incidents</param>
        /// <param name="loadSpan">Configurable set of properties to retrieve about the given incidents</param>
        internal IncidentCollection GetPurchaseAssociatedIncidents(Purchase purchase, IncidentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                "PURCHASE_ASSOCIATED_INCIDENTS",
                "INCIDENTS",
                "ID",
                "ID_INCIDENT"));
            query.CustomWhereCondition = string.Format("{0}.{1} = @id_purchase",
                "PURCHASE_ASSOCIATED_INCIDENTS",
                "ID_PURCHASE");

            try
            {
                // The parameter column definition comes from PurchaseProvider, which describes the
                // PURCHASE_ASSOCIATED_INCIDENTS table.
                DataAccessService.AddParameter("@id_purchase", PurchaseProvider.DataDefinitions.PurchaseAssociatedIncidentsPurchaseIdentifierColumn, purchase.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>Get the number of incidents that are children to an incident.
        /// </summary>
        internal int GetBaseIncidentChildCount(Incident incident)
        {
            StringBuilder query = new StringBuilder();
            query.AppendFormat("Select COUNT(*) FROM {0}", "INCIDENTS");
            query.AppendFormat(" INNER JOIN {0} ON {1}.{2} = {0}.{3}", 
                "SCHEDULE_RELATIONSHIPS","INCIDENTS",
                "ID",
                "ID_CHILD");
            query.AppendFormat(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                "INCIDENT_STATUSES", "INCIDENTS",
                "ID_STATUS",
                "ID"
                );
            // ID_CHILD != the parent keeps a relationship row that points an incident at itself
            // out of the count. Only children whose status type is InProgress are counted.
            query.AppendFormat(" WHERE {0}.{1} != @id_incident AND {0}.{2} = @id_incident AND {3}.{4} = @status_type",
                "SCHEDULE_RELATIONSHIPS",
                "ID_CHILD",
                "ID_PARENT",
                "INCIDENT_STATUSES","TYPE");

            try
            {
                // The same @id_incident parameter feeds both the ID_CHILD and the ID_PARENT
                // comparisons.
                DataAccessService.AddParameter("@id_incident", ScheduleRelationshipProviderBase.DataDefinitionsBase.ChildIdentifierColumn, incident.Identifier);
                DataAccessService.AddParameter("@status_type", IncidentStatusProviderBase.DataDefinitionsBase.TypeColumn, IncidentStatusTypes.InProgress);
                // COUNT returns a number even when no rows match, so the unboxing cast always
                // receives a value. That value must be a 32-bit integer for the cast to succeed.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>Retrieve the child of an incident.
        /// </summary>
        internal IncidentCollection GetBaseIncidentChildren(Incident incident, IncidentLoadSpan loadSpan)
        {
            // Uses the same joins and conditions as GetBaseIncidentChildCount, so the count and
            // the list agree. If either query changes, change both.
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                "SCHEDULE_RELATIONSHIPS",
                "INCIDENTS",
                "ID",
                "ID_CHILD"));
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
               "INCIDENT_STATUSES", "INCIDENTS",
                "ID_STATUS",
                "ID"
                ));
            query.CustomWhereCondition = string.Format("{0}.{1} != @id_incident AND {0}.{2} = @id_incident AND {3}.{4} = @status_type",
                "SCHEDULE_RELATIONSHIPS",
                "ID_CHILD",
                "ID_PARENT",
                "INCIDENT_STATUSES", "TYPE");

            try
            {
                DataAccessService.AddParameter("@id_incident", ScheduleRelationshipProviderBase.DataDefinitionsBase.ChildIdentifierColumn, incident.Identifier);
                DataAccessService.AddParameter("@status_type", IncidentStatusProviderBase.DataDefinitionsBase.TypeColumn, IncidentStatusTypes.InProgress);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets all incidents for the portal page's incident viewer.
        /// </summary>
        /// <param name="loadSpan">The incidents to load.</param>
        /// <param name="rep">The rep for whom to load incidents.</param>
        /// <param name="statuses">The status types to load incidents for.</param>
        /// <param name="querySelector">The route type.</param>
        /// <returns>An incident collection containing all incidents associated with the specified rep.</returns>
        internal IncidentCollection GetIncidentsForPortal(IncidentLoadSpan loadSpan, EntityQuery query, SupportRepresentative rep, IncidentStatusTypes statuses, IncidentViewerQueryType querySelector)
        {
            try
            {
                // When no query is given, all incidents are loaded without the status or rep
                // filters below.
                if(query != null)
                {
                    StringBuilder whereClause = new StringBuilder();
                    // The join and the where condition are added to the caller's EntityQuery.
                    // Reusing the same object for a second call would add the join a second time.
                    query.Joins.Add(string.Format(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                        "INCIDENT_STATUSES",
                        "INCIDENTS",
                        "ID_STATUS",
                        "ID"));
                    // The status filter here is fixed to Complete.
                    whereClause.AppendFormat("{0}.{1} = @status_Type", "INCIDENT_STATUSES", "TYPE");
                    DataAccessService.AddParameter("@status_type", IncidentStatusProviderBase.DataDefinitionsBase.TypeColumn, IncidentStatusTypes.Complete);
                    
                    // A querySelector outside these four cases leaves only the status filter.
                    switch ((int)querySelector)
                    {
                        case IncidentViewerQueryType.AssignedToMe:
                            whereClause.AppendFormat(" AND {0} = @id_rep", "ID_ASSIGNEE");
                            DataAccessService.AddParameter("@id_rep", IncidentProviderBase.DataDefinitionsBase.AssigneeIdentifierColumn, rep.Identifier);
                            break;
                        case IncidentViewerQueryType.MyGroups:
                            // Matches incidents whose group is one of the groups that the rep
                            // belongs to as a member.
                            whereClause.AppendFormat(" AND {0} in ((Select {0} FROM {1}\r\n                                                                INNER JOIN {2} ON {1}.{3} = {2}.{4}\r\n                                                                WHERE {2}.{4} = @id_rep))", "ID_GROUP", "REP_GROUPS", "REPS", "ID_MEMBER", "ID");
                            DataAccessService.AddParameter("@id_rep", IncidentProviderBase.DataDefinitionsBase.AssigneeIdentifierColumn, rep.Identifier);
                            break;
                        case IncidentViewerQueryType.SubmittedByMe:
                            whereClause.AppendFormat(" AND {0} = @id_rep", "ID_AUTHOR");
                            DataAccessService.AddParameter("@id_rep", IncidentProviderBase.DataDefinitionsBase.AuthorIdentifierColumn, rep.Identifier);
                            break;
                        case IncidentViewerQueryType.AssignedMyLocation:
                            // Matches incidents assigned to any rep who shares a location with
                            // this rep.
                            whereClause.AppendFormat(" AND {0} IN ( SELECT {1}.{2} FROM {1} WHERE  {1}.{3} IN\r\n                                (SELECT {1}.{3} FROM {1} WHERE {1}.{2} = @id_rep))", "ID_ASSIGNEE", "REPS", "ID", "ID_LOCATION");
                            DataAccessService.AddParameter("@id_rep", IncidentProviderBase.DataDefinitionsBase.AuthorIdentifierColumn, rep.Identifier);
                            break;
                    }
                    query.CustomWhereCondition = whereClause.ToString();
                }
                else
                {
                    query = new EntityQuery();
                }
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
            
        }

        /// <summary>
        /// Gets a count of all incidents for the portal page's incident viewer.
        /// </summary>
        /// <param name="rep">The rep for whom to load incidents.</param>
        /// <param name="statuses">The status types to load incidents for.</param>
        /// <param name="querySelector">The route type.</param>
        /// <returns>The number of incidents associated with the specified rep.</returns>
        internal int GetIncidentsForPortalCount(SupportRepresentative rep, IncidentStatusTypes statuses, IncidentViewerQueryType querySelector)
        {
            try
            {
                StringBuilder query;
                query = new StringBuilder();
                // Built to mirror GetIncidentsForPortal with a non-null query, so the count
                // matches that listing. If either method changes, change both.
                query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
                    "INCIDENTS", "ID");
                query.AppendFormat(" INNER JOIN {0} ON {1}.{2} = {0}.{3}",
                        "INCIDENT_STATUSES",
                        "INCIDENTS",
                        "ID_STATUS",
                        "ID");
                query.AppendFormat(" WHERE {0}.{1} = @status_Type", "INCIDENT_STATUSES", "TYPE");
                DataAccessService.AddParameter("@status_type", IncidentStatusProviderBase.DataDefinitionsBase.TypeColumn, IncidentStatusTypes.Complete);

                switch ((int)querySelector)
                {
                    case IncidentViewerQueryType.AssignedToMe:
                        query.AppendFormat(" AND {0} = @id_rep", "ID_ASSIGNEE");
                        DataAccessService.AddParameter("@id_rep", IncidentProviderBase.DataDefinitionsBase.AssigneeIdentifierColumn, rep.Identifier);
                        break;
                    case IncidentViewerQueryType.MyGroups:
                        query.AppendFormat(" AND {0} in ((Select {0} FROM {1}\r\n                                                            INNER JOIN {2} ON {1}.{3} = {2}.{4}\r\n                                                            WHERE {2}.{4} = @id_rep))", "ID_GROUP", "REP_GROUPS", "REPS", "ID_MEMBER", "ID");
                        DataAccessService.AddParameter("@id_rep", IncidentProviderBase.DataDefinitionsBase.AssigneeIdentifierColumn, rep.Identifier);
                        break;
                    case IncidentViewerQueryType.SubmittedByMe:
                        query.AppendFormat(" AND {0} = @id_rep", "ID_AUTHOR");
                        DataAccessService.AddParameter("@id_rep", IncidentProviderBase.DataDefinitionsBase.AuthorIdentifierColumn, rep.Identifier);
                        break;
                    case IncidentViewerQueryType.AssignedMyLocation:
                        query.AppendFormat(" AND {0} IN ( SELECT {1}.{2} FROM {1} WHERE  {1}.{3} IN\r\n                                (SELECT {1}.{3} FROM {1} WHERE {1}.{2} = @id_rep))", "ID_ASSIGNEE", "REPS", "ID", "ID_LOCATION");
                        DataAccessService.AddParameter("@id_rep", IncidentProviderBase.DataDefinitionsBase.AuthorIdentifierColumn, rep.Identifier);
                        break;
                }
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
            
        }

        /// <summary>
        /// This method gets a collection of Incidents that are active and associated with the specified status type
        /// for a specified EUD
        /// </summary>
        /// <param name="eudIdentifier">The ID of the Configurable External User Display entity for which to load incidents.</param>
        /// <param name="query">The query containing search criteria and sorting parameters.</param>
        /// <param name="loadSpan">The LoadSpan containing configuration options for loading the collection.</param>
        /// <returns>The Incident Collection</returns>
        internal IncidentCollection GetIncidentsForEud(int eudIdentifier, EntityQuery query, IncidentLoadSpan loadSpan)
        {
            // Zero is rejected. The identifier is written into the statement as a literal number.
            if (eudIdentifier == 0)
            {
                throw new ArgumentException("eudIdentifier must be greater than zero.");
            }

            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            // Replaces the caller's CustomWhereCondition. Example: eud 5 gives
            // "INCIDENTS.ID_STATUS IN (SELECT ID_STATUS FROM EUD_INCIDENT_STATUSES_TO_DISPLAY
            // WHERE ID_CONFIG_EUD = 5)".
            query.CustomWhereCondition = string.Format("{0}.{1} IN (SELECT {2} FROM {3} WHERE {4} = {5})",
                "INCIDENTS",
                "ID_STATUS",
                "ID_STATUS",
                "EUD_INCIDENT_STATUSES_TO_DISPLAY",
                "ID_CONFIG_EUD",
                eudIdentifier);

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// This method gets the number of Incidents that are active and associated with the specified status type
        /// for a specified EUD
        /// </summary>
        /// <param name="eudIdentifier">The ID of the Configurable External User Display entity for which to load incidents.</param>
        /// <param name="query">The query containing search criteria and sorting parameters.</param>
        /// <returns>The number of Incidents that are active and associated with the specified status type</returns>
        internal int GetIncidentsForEudCount(int eudIdentifier, EntityQuery query)
        {
            if (eudIdentifier == 0)
            {
                throw new ArgumentException("eudIdentifier must be greater than zero.");
            }

            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            query.CustomWhereCondition = string.Format("{0}.{1} IN (SELECT {2} FROM {3} WHERE {4} = {5})",
               "INCIDENTS",
               "ID_STATUS",
               "ID_STATUS",
               "EUD_INCIDENT_STATUSES_TO_DISPLAY",
               "ID_CONFIG_EUD",
               eudIdentifier);

            // The count is assembled from the same joins and resolved where clause as the query,
            // so it counts the rows the list would load.
            StringBuilder queryText = new StringBuilder();
            queryText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
                "INCIDENTS",
                "ID");
            queryText.Append(query.GetJoinStatement(IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
            queryText.Append(query.GetResolvedWhereClause(IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName));

            // No parameter is added here, but ClearParameters still removes any that a caller left
            // on DataAccessService.
            try
            {
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, queryText.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets all incidents that contain not null approval guids.
        /// </summary>
        /// <param name="loadSpan">The load span whose properties will be filled in.</param>
        /// <returns>An incident collection of incidents pending approval.</returns>
        internal IncidentCollection GetIncidentsPendingApproval(IncidentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // A non-null approval workflow guid is what marks an incident as pending approval.
            query.CustomWhereCondition = string.Format("{0}.{1} IS NOT NULL", "INCIDENTS", "APPROVAL_WORKFLOW_GUID");
            
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets all incidents that contain not null approval guids and await approval by the specified customer.
        /// </summary>
        /// <param name="loadSpan">The load span whose properties will be filled in.</param>
        /// <returns>An incident collection of incidents pending approval.</returns>
        internal IncidentCollection GetIncidentsRequiringCustomerApproval(IncidentLoadSpan loadSpan, EntityQuery query, int customerId)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            // Adds a join to the caller's query, so the query must not be null and should not be
            // reused for another call.
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}", 
                "INCIDENT_CURRENT_CUSTOMER_APPROVERS", 
                "ID_INCIDENT", 
                "INCIDENTS",
                "ID"));
            query.CustomWhereCondition = string.Format("{0}.{1} IS NOT NULL AND {2}.{3} = @customer", "INCIDENTS", "APPROVAL_WORKFLOW_GUID", "INCIDENT_CURRENT_CUSTOMER_APPROVERS", "ID_CUSTOMER");

            try
            {
                // Passed as a 4-byte Int32 input parameter.
                DataAccessService.AddParameter("@customer", ParameterDirection.Input, ParameterType.Int32, 4, customerId);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets all incidents that contain not null approval guids and await approval by the specified rep.
        /// </summary>
        /// <param name="loadSpan">The load span whose properties will be filled in.</param>
        /// <returns>An incident collection of incidents pending approval.</returns>
        internal IncidentCollection GetIncidentsPendingRepsApproval(int repId, EntityQuery query, IncidentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                "INCIDENT_CURRENT_REP_APPROVERS",
                "ID_INCIDENT",
                "INCIDENTS",
                "ID"));
            query.CustomWhereCondition = string.Format("{0}.{1} IS NOT NULL AND {2}.{3} = @repId", "INCIDENTS", "APPROVAL_WORKFLOW_GUID", "INCIDENT_CURRENT_REP_APPROVERS", "ID_REP");

            try
            {
                DataAccessService.AddParameter("@repId", ParameterDirection.Input, ParameterType.Int32, 4, repId);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Finds the number of pending incidents for a rep.
        /// </summary>
        /// <param name="repId">the id of the rep.</param>
        /// <returns>the number of pending incidents.</returns>
        internal int GetIncidentsPendingRepsApprovalCount(int repId, EntityQuery query)
        {
            // Adds the same join and condition as GetIncidentsPendingRepsApproval, so the count
            // matches that list.
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                "INCIDENT_CURRENT_REP_APPROVERS",
                "ID_INCIDENT",
                "INCIDENTS",
                "ID"));
            query.CustomWhereCondition = string.Format("{0}.{1} IS NOT NULL AND {2}.{3} = @repId", "INCIDENTS", "APPROVAL_WORKFLOW_GUID", "INCIDENT_CURRENT_REP_APPROVERS", "ID_REP");

            StringBuilder queryText = new StringBuilder();
            queryText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0} ",
                "INCIDENTS",
                "ID");
            
            if (query != null)
            {
                queryText.Append(query.GetJoinStatement(IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
                queryText.Append(query.GetResolvedWhereClause(IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                DataAccessService.AddParameter("@repId", ParameterDirection.Input, ParameterType.Int32, 4, repId);

                return (int)DataAccessService.ExecuteScalar(CommandType.Text, queryText.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets all incidents that can be related to another incident.
        /// </summary>
        /// <param name="currentIncidentNum">The incident id of the current incident.</param>
        /// <param name="rep">The rep to load the incidents for</param> 
        /// <param name="incidentStatusTypes">The incident status types to load</param>
        /// <returns>A collection of unrelated incidents.</returns>
        internal IncidentCollection GetUnrelatedIncidents(int currentIncidentNum, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes incidentStatusTypes, EntityBase entity)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            if (incidentStatusTypes == IncidentStatusTypes.None)
            {
                throw new ArgumentException("An IncidentStatusTypes other than None must be specified.", "incidentStatusTypes");
            }

            // Clause order: status, not the current incident, optional entity, workflow exclusion,
            // then the permission group. FilterResults must come last, because it prefixes its own
            // " AND".
            StringBuilder whereClause = new StringBuilder();
            whereClause.Append("ID_STATUS");
            whereClause.Append(" IN (SELECT ");
            whereClause.Append("ID");
            whereClause.Append(" FROM ");
            whereClause.Append("INCIDENT_STATUSES");
            whereClause.Append(" WHERE ");

            bool statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.OnHold, false);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.InProgress, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingVendor, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingCustomer, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.Complete, statusAppended);

            whereClause.Append(") ");
            whereClause.Append(" AND ");
            whereClause.Append("ID");
            whereClause.Append(" != ");
            // Keeps the current incident out of its own candidate list.
            whereClause.Append(currentIncidentNum);

            if (entity != null)
            {
                whereClause.Append(" AND ");
                if (entity is Customer)
                {
                    AppendCustomerClause(whereClause, entity as Customer);
                }
                else if (entity is Company)
                {
                    AppendCompanyClause(whereClause, entity as Company);
                }
                else if (entity is Category)
                {
                    AppendCategoryClause(whereClause, entity as Category);
                }
            }

            whereClause.Append(" AND ");
            // Removes incidents already placed in a workflow tree, and the root of the current
            // incident's tree.
            AppendWorkflowClause(whereClause, currentIncidentNum);

            FilterResults(roles, rep, whereClause);

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereClause.ToString();

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets all incidents that can be associated with a work item.
        /// </summary>
        /// <param name="workItem">The workItem to get unassociated incidents for.</param>
        /// <param name="loadSpan">The properties to include on the incidents.</param>
        /// <param name="roles">The user's roles, used to determine rep relationships.</param>
        /// <param name="rep">The rep to get incidents for.</param>
        /// <param name="incidentStatusTypes">The status types to include.</param>
        /// <param name="entity">Optional entity to criteria to use.</param>
        /// <returns>An incident collection containing the specified incidents.</returns>
        internal IncidentCollection GetUnassociatedIncidentsForWorkItem(EntityBase workItem, IncidentLoadSpan loadSpan, AuthorizationRoles roles, SupportRepresentative rep, IncidentStatusTypes incidentStatusTypes, EntityBase entity)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            if (incidentStatusTypes == IncidentStatusTypes.None)
            {
                throw new ArgumentException("An IncidentStatusTypes other than None must be specified.", "incidentStatusTypes");
            }

            StringBuilder whereClause = new StringBuilder();
            whereClause.Append("ID_STATUS");
            whereClause.Append(" IN (SELECT ");
            whereClause.Append("ID");
            whereClause.Append(" FROM ");
            whereClause.Append("INCIDENT_STATUSES");
            whereClause.Append(" WHERE ");

            bool statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.OnHold, false);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.InProgress, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingVendor, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.PendingCustomer, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, incidentStatusTypes, IncidentStatusTypes.Complete, statusAppended);

            whereClause.Append(") ");

            // Excludes incidents already tied to the given work item. The NOT IN subquery opened
            // in each branch is closed below.
            if (workItem is Problem)
            {
                whereClause.Append(" AND ");
                whereClause.Append("ID");
                whereClause.Append(" NOT IN (SELECT  ");
                whereClause.Append("ID_INCIDENT");
                whereClause.Append(" FROM ");
                whereClause.Append("PROBLEM_RELATED_INCIDENTS");
                whereClause.Append(" WHERE ");
                whereClause.Append("ID_PROBLEM");
                whereClause.Append(" = ");
                whereClause.Append(workItem.Identifier.ToString());
            }
            else if (workItem is Change)
            {
                whereClause.Append(" AND ");
                whereClause.Append("ID");
                whereClause.Append(" NOT IN (SELECT  ");
                whereClause.Append("ID_INCIDENT");
                whereClause.Append(" FROM ");
                whereClause.Append("CHANGE_ASSOCIATED_INCIDENTS");
                whereClause.Append(" WHERE ");
                whereClause.Append("ID_CHANGE");
                whereClause.Append(" = ");
                // The work item id is written as a literal number.
                whereClause.Append(workItem.Identifier.ToString());               
            }
            else if (workItem is Purchase)
            {
                whereClause.Append(" AND ");
                whereClause.Append("ID");
                whereClause.Append(" NOT IN (SELECT  ");
                whereClause.Append("ID_INCIDENT");
                whereClause.Append(" FROM ");
                whereClause.Append("PURCHASE_ASSOCIATED_INCIDENTS");
                whereClause.Append(" WHERE ");
                whereClause.Append("ID_PURCHASE");
                whereClause.Append(" = ");
                whereClause.Append(workItem.Identifier.ToString());                
            }

            // Closes the NOT IN subquery opened above.
            whereClause.Append(") ");

            if (entity != null)
            {
                whereClause.Append(" AND ");
                if (entity is Category)
                {
                    AppendCategoryClause(whereClause, entity as Category);
                }
            }

            // Applied last, because it prefixes " AND" whenever the clause is not empty.
            FilterResults(roles, rep, whereClause);

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = whereClause.ToString();

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// This method gets a collection of incidents associated with the specified incident as its child
        /// </summary>
        /// <param name="parent">The incident to find children for</param>
        /// <param name="loadSpan">The LoadSpan containing configuration options to loading the collection</param>
        /// <returns>The incidents that are children of the specified incident</returns>
        internal IncidentCollection GetImmediateChildren(Incident parent, IncidentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder whereClauseForIDs = new StringBuilder();

            IDataReader reader = null;

            DataAccessService.AddParameter("@incidentIdentifier", ParameterDirection.Input, ParameterType.Int32, 4, parent.Identifier);

            try
            {
                // The stored procedure returns the ID column of each immediate child. Those ids
                // are collected into a literal IN list, so the full entities can be loaded through
                // the normal LoadCollection path.
                DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.GetImmediateChildren, out reader);

                if (reader != null && reader.Read())
                {
                    // read() has already moved to the first row, so do/while keeps that row. A
                    // plain while loop would skip it.
                    do
                    {
                        whereClauseForIDs.Append(DataAccessHelper.GetValueFromReader(reader, "ID", 0));
                        whereClauseForIDs.Append(",");
                    }
                    while (reader.Read());

                    // Removes the trailing comma and wraps the list. Example: rows 8 and 9 give
                    // "ID IN (8,9)".
                    whereClauseForIDs.Remove(whereClauseForIDs.Length - 1, 1);
                    whereClauseForIDs.Insert(0, "ID IN (");
                    whereClauseForIDs.Append(")");

                    // The reader is closed before LoadCollection runs its own command, so the
                    // first result set is released before the second query starts. The finally
                    // block closes it on the paths that leave earlier.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    EntityQuery query = new EntityQuery();
                    query.CustomWhereCondition = whereClauseForIDs.ToString();

                    return LoadCollection(loadSpan, query);
                }
                else
                {
                    // When the procedure returns no rows, an empty collection is returned and no
                    // second query is issued.
                    return new IncidentCollection();
                }

            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the incidents of one category whose status type is among those given.
        /// </summary>
        internal IncidentCollection GetByCategory(Category category, IncidentLoadSpan loadSpan, IncidentStatusTypes types)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            ValidateEntity(category, "category");

            EntityQuery query = new EntityQuery();
            StringBuilder queryBuilder = new StringBuilder();

            try
            {
                // Joins INCIDENT_STATUSES so that TYPE in the status conditions can be resolved
                // against the status row.
                query.Joins.Add(string.Format(" INNER JOIN {2} ON {0}.{1} = {2}.{3}", "INCIDENTS", "ID_STATUS", "INCIDENT_STATUSES", "ID"));
                query.CustomWhereCondition = string.Format("{0}.{1} = @categoryId", "INCIDENTS", "ID_CATEGORY");

                bool statusAppended;

                // The status conditions are built separately and wrapped in parentheses below, so
                // their ORs do not bind to the category condition. Example: "INCIDENTS.ID_CATEGORY
                // = @categoryId AND (TYPE = <OnHold> OR TYPE = <Complete>)".
                statusAppended = AppendTypeWhereClause(queryBuilder, types, IncidentStatusTypes.OnHold, false);
                statusAppended = AppendTypeWhereClause(queryBuilder, types, IncidentStatusTypes.InProgress, statusAppended);
                statusAppended = AppendTypeWhereClause(queryBuilder, types, IncidentStatusTypes.PendingVendor, statusAppended);
                statusAppended = AppendTypeWhereClause(queryBuilder, types, IncidentStatusTypes.PendingCustomer, statusAppended);
                statusAppended = AppendTypeWhereClause(queryBuilder, types, IncidentStatusTypes.Complete, statusAppended); 
            
                query.CustomWhereCondition = string.Format("{0} AND ({1})", query.CustomWhereCondition, queryBuilder);

                // The category id travels as a parameter, so it is added before LoadCollection
                // runs.
                DataAccessService.AddParameter("@categoryId", IncidentProviderBase.DataDefinitionsBase.CategoryIdentifierColumn, category.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #region Private Methods

        /// <summary>
        /// Appends an sql where clause to filter results based on project hierarchies and redundancy
        /// </summary>
        private void AppendWorkflowClause(StringBuilder whereClause, int currentIncidentNum)
        {
            // Excludes every incident listed in INCIDENT_WORKFLOWS with both ID_TREE_ROOT and
            // ID_INCIDENT set, plus any row matched by the tree root of the current incident. The
            // inner scalar subquery must return at most one row for currentIncidentNum, or the
            // whole statement fails at run time. currentIncidentNum is written as a literal
            // number.
            whereClause.Append("ID");
            whereClause.Append(" NOT IN (SELECT ");
            whereClause.Append("ID_INCIDENT");
            whereClause.Append(" FROM ");
            whereClause.Append("INCIDENT_WORKFLOWS");
            whereClause.Append(" WHERE (");
            whereClause.Append("ID_TREE_ROOT");
            whereClause.Append(" IS NOT NULL ");
            whereClause.Append(" AND ");
            whereClause.Append("ID_INCIDENT");
            whereClause.Append(" IS NOT NULL) ");
            whereClause.Append(" OR ID = ");
            whereClause.Append(" (SELECT ");
            whereClause.Append("ID_TREE_ROOT");
            whereClause.Append(" FROM ");
            whereClause.Append("INCIDENT_WORKFLOWS");
            whereClause.Append(" WHERE ");
            whereClause.Append("ID_INCIDENT");
            whereClause.Append(" = ");
            whereClause.Append(currentIncidentNum.ToString());
            whereClause.Append(") )");
        }

        /// <summary>
        /// Appends an sql where clause to filter results to those incidents that have the specified customer
        /// </summary>
        private void AppendCustomerClause(StringBuilder whereClause, Customer customer)
        {
            // The customer identifier is written into the statement as a literal.
            whereClause.Append("ID_CUSTOMER");
            whereClause.Append(" = ");
            whereClause.Append(customer.Identifier);
        }

        /// <summary>
        /// Appends an sql where clause to filter results to those incidents that are part of the given company
        /// </summary>
        private void AppendCompanyClause(StringBuilder whereClause, Company company)
        {
            // Matches every incident whose customer belongs to the company.
            whereClause.Append("ID_CUSTOMER");
            whereClause.Append(" IN (SELECT ");
            whereClause.Append("ID");
            whereClause.Append(" FROM ");
            whereClause.Append("CUSTOMERS");
            whereClause.Append(" WHERE ");
            whereClause.Append("ID_COMPANY");
            whereClause.Append(" = ");
            whereClause.Append(company.Identifier);
            whereClause.Append(")");
        }

        /// <summary>
        /// Appends an sql where clause to filter results to those incidents that are of the specifed category
        /// </summary>
        private void AppendCategoryClause(StringBuilder whereClause, Category category)
        {
            whereClause.Append("ID_CATEGORY");
            whereClause.Append(" = ");
            whereClause.Append(category.Identifier);
        }

        /// <summary>
        /// Appends an sql where clause to filter results by status type
        /// </summary>
        private bool AppendTypeWhereClause(StringBuilder whereClause, IncidentStatusTypes types, IncidentStatusTypes type, bool appendOrStatement)
        {
            // Tests one flag of a combined IncidentStatusTypes value. The return value tells the
            // caller whether a condition has been written so far, and the caller passes it into
            // the next call. Example: for OnHold | Complete, the OnHold call writes "TYPE =
            // <OnHold>" and returns true, the InProgress, PendingVendor and PendingCustomer calls
            // write nothing and pass true along, and the Complete call writes " OR TYPE =
            // <Complete>". The integer value of the flag itself is written, so the TYPE column
            // must hold the same numbers as the enum.
            if ((types & type) > IncidentStatusTypes.None)
            {
                if (appendOrStatement)
                {
                    whereClause.Append(" OR ");
                }

                whereClause.Append("TYPE");
                whereClause.Append(" = ");
                whereClause.Append((int)type);

                return true;
            }
            else
            {
                return appendOrStatement;
            }
        }

        /// <summary>
        /// Appends an sql where clause to filter results by rep/rep relation and project redundancy and hierarchy
        /// </summary>
        internal void FilterResults(AuthorizationRoles roles, SupportRepresentative rep, StringBuilder whereClause)
        {
            // If they have access to everything just return all because they already have the where clause taking care of Project filtering
            if (!roles.Contains(PermissionRoleTypes.Incident_View_All))
            {
                // Tracks whether the OR group has been opened, so the group is opened once and
                // closed once.
                bool conditionAppended = false;

                if (roles.Contains(PermissionRoleTypes.Incident_View_My_Assigned))
                {
                    if (conditionAppended)
                    {
                        whereClause.Append(" OR ");
                    }
                    else
                    {
                        // " AND" is written only when the clause already holds text, so this
                        // method can also start an empty clause. The first role that matches opens
                        // the parenthesis, and the later ones join with " OR ".
                        whereClause.AppendFormat("{0} (", string.IsNullOrEmpty(whereClause.ToString()) ? string.Empty : " AND" );
                        conditionAppended = true;
                    }

                    whereClause.Append("ID_ASSIGNEE");
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                }

                if (roles.Contains(PermissionRoleTypes.Incident_View_My_Authored))
                {
                    if (conditionAppended)
                    {
                        whereClause.Append(" OR ");
                    }
                    else
                    {
                        whereClause.AppendFormat("{0} (", string.IsNullOrEmpty(whereClause.ToString()) ? string.Empty : " AND");
                        conditionAppended = true;
                    }

                    whereClause.Append("ID_AUTHOR");
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                }

                if (roles.Contains(PermissionRoleTypes.Incident_View_My_Groups))
                {
                    if (conditionAppended)
                    {
                        whereClause.Append(" OR ");
                    }
                    else
                    {
                        whereClause.AppendFormat("{0} (", string.IsNullOrEmpty(whereClause.ToString()) ? string.Empty : " AND");
                        conditionAppended = true;
                    }

                    whereClause.Append("ID_GROUP");
                    whereClause.Append(" IN ( SELECT ");
                    whereClause.Append("ID");
                    whereClause.Append(" FROM ");
                    whereClause.Append("REP_GROUPS");
                    whereClause.Append(" WHERE ");
                    whereClause.Append(GroupProvider.DataDefinitions.MemberIdentifierColumn);
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                    whereClause.Append(")");
                }

                if (roles.Contains(PermissionRoleTypes.Incident_View_My_Location))
                {
                    if (conditionAppended)
                    {
                        whereClause.Append(" OR ");
                    }
                    else
                    {
                        whereClause.AppendFormat("{0} (", string.IsNullOrEmpty(whereClause.ToString()) ? string.Empty : " AND");
                        conditionAppended = true;
                    }
                    whereClause.Append("ID_ASSIGNEE");
                    whereClause.Append(" IN ( SELECT ");
                    whereClause.Append("ID");
                    whereClause.Append(" FROM ");
                    whereClause.Append("REPS");
                    whereClause.Append(" WHERE ");
                    whereClause.Append("ID_LOCATION");
                    whereClause.Append(" = ");
                    // rep.Location must be set whenever the location role is held.
                    whereClause.Append(rep.Location.Identifier);
                    whereClause.Append(")");
                }

                // close the or parenthesis
                if (conditionAppended)
                {
                    // Closes the OR group only if it was opened, which keeps the parentheses
                    // balanced.
                    whereClause.Append(")");
                }
            }
        }

        /// <summary>
        /// Works like FilterResults but is driven by the Unir roles, and it always writes " AND (".
        /// The clause it extends must therefore already hold a condition.
        /// </summary>
        private void FilterResultsByPermissions(AuthorizationRoles roles, SupportRepresentative rep, StringBuilder whereClause)
        {
            if (!roles.Contains(PermissionRoleTypes.Incident_View_All))
            {
                bool conditionAppended = false;

                if (roles.Contains(PermissionRoleTypes.Incident_View_My_Assigned))
                {
                    if (conditionAppended)
                    {
                        whereClause.Append(" OR ");
                    }
                    else
                    {
                        whereClause.Append(" AND (");
                        conditionAppended = true;
                    }

                    whereClause.Append("ID_ASSIGNEE");
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                }

                if (roles.Contains(PermissionRoleTypes.Incident_View_My_Authored))
                {
                    if (conditionAppended)
                    {
                        whereClause.Append(" OR ");
                    }
                    else
                    {
                        whereClause.Append(" AND (");
                        conditionAppended = true;
                    }

                    whereClause.Append("ID_AUTHOR");
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                }

                if (roles.Contains(PermissionRoleTypes.Incident_View_My_Groups))
                {
                    if (conditionAppended)
                    {
                        whereClause.Append(" OR ");
                    }
                    else
                    {
                        whereClause.Append(" AND (");
                        conditionAppended = true;
                    }

                    whereClause.Append("ID_GROUP");
                    whereClause.Append(" IN ( SELECT ");
                    whereClause.Append("ID");
                    whereClause.Append(" FROM ");
                    whereClause.Append("REP_GROUPS");
                    whereClause.Append(" WHERE ");
                    whereClause.Append(GroupProvider.DataDefinitions.MemberIdentifierColumn);
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Identifier);
                    whereClause.Append(")");
                }

                if (roles.Contains(PermissionRoleTypes.Incident_View_My_Location))
                {
                    if (conditionAppended)
                    {
                        whereClause.Append(" OR ");
                    }
                    else
                    {
                        whereClause.Append(" AND (");
                        conditionAppended = true;
                    }

                    whereClause.Append("ID_ASSIGNEE");
                    whereClause.Append(" IN ( SELECT ");
                    whereClause.Append("ID");
                    whereClause.Append(" FROM ");
                    whereClause.Append("REPS");
                    whereClause.Append(" WHERE ");
                    whereClause.Append("ID_LOCATION");
                    whereClause.Append(" = ");
                    whereClause.Append(rep.Location.Identifier);
                    whereClause.Append(")");
                }

                // close the or parenthesis
                if (conditionAppended)
                {
                    whereClause.Append(")");
                }
            }
        }

        /// <summary>
        /// Gets all incidents for a configuration item.
        /// </summary>
        /// <param name="configurationItem">The configurationItem id to check for.</param>
        /// <param name="loadSpan">The loadspan of the properties to return.</param>
        /// <param name="statusTypes">The status of the incidents to return.</param>
        /// <param name="roles">The roles of the user.</param>
        /// <param name="rep">The rep whose group to pull.</param>
        /// <returns>A collection of incidents.</returns>
        internal IncidentCollection GetIncidentsForConfigurationItems(ConfigurationItem configurationItem, IncidentLoadSpan loadSpan, IncidentStatusTypes statusTypes, AuthorizationRoles roles, SupportRepresentative rep)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();

            StringBuilder whereClause = new StringBuilder();
            whereClause.Append("ID_STATUS");
            whereClause.Append(" IN (SELECT ");
            whereClause.Append("ID");
            whereClause.Append(" FROM ");
            whereClause.Append("INCIDENT_STATUSES");
            whereClause.Append(" WHERE ");

            bool statusAppended = AppendTypeWhereClause(whereClause, statusTypes, IncidentStatusTypes.OnHold, false);
            statusAppended = AppendTypeWhereClause(whereClause, statusTypes, IncidentStatusTypes.InProgress, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, statusTypes, IncidentStatusTypes.PendingVendor, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, statusTypes, IncidentStatusTypes.PendingCustomer, statusAppended);
            statusAppended = AppendTypeWhereClause(whereClause, statusTypes, IncidentStatusTypes.Complete, statusAppended);

            whereClause.Append(") ");
            // Joins the link table so the configuration item parameter below can filter on it.
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                "INCIDENT_ASSOCIATED_CONFIGURATION_ITEMS",
                "ID_INCIDENT",
                "INCIDENTS",
                "ID"));
            whereClause.AppendFormat(" AND {0}.{1} = @id_configurationItem", "INCIDENT_ASSOCIATED_CONFIGURATION_ITEMS", "ID_CONFIGURATION_ITEM");
            // Runs after the configuration item condition, because its output always starts with "
            // AND (".
            FilterResultsByPermissions(roles, rep, whereClause);

            query.CustomWhereCondition = whereClause.ToString();

            try
            {
                // The configuration item id travels as a parameter, and the finally block clears
                // it after the load.
                DataAccessService.AddParameter("@id_configurationItem", ConfigurationItemProvider.DataDefinitions.ConfigurationItemIdentifierColumn, configurationItem.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        /// <summary>
        /// Hides the inherited DataDefinitions inside this class, so
        /// DataDefinitions.GetImmediateChildren resolves to the stored procedure name below. Every
        /// other member still comes from IncidentProvider.DataDefinitions.
        /// </summary>
        private new class DataDefinitions : IncidentProvider.DataDefinitions
        {
            public new const string GetImmediateChildren = "INCIDENT_GET_IMMEDIATE_CHILDREN";
        }


    }
}
