/*
 * Loads collections of customer records by building SQL filter text for different criteria, such
 * as company, group, approval cycle, asset ownership, vendor products and end user desktop work
 * items. Most methods fill a new EntityQuery with a CustomWhereCondition and sometimes extra
 * Joins, register named parameters on DataAccessService, and hand the query to the inherited
 * LoadCollection. Registration has to happen before the load runs, and ClearParameters in a
 * finally block then removes the parameters even when loading throws. Three methods build or wrap
 * the SELECT text themselves, execute it, and fill a CustomerCollection from the reader, with
 * IsLoading set to true while rows are added. GetCountForCustomerSelect applies the same filter
 * rewrite as GetForCustomerSelect, so a count matches the loaded list.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Data.Access;
// The SQL text below names the customer table and its columns unqualified, as CUSTOMERS_TABLE,
// ID_COLUMN and the like; they are declared in CustomerProvider.DataDefinitions.
using static Fenvolia.cSupport.Providers.CustomerProvider.DataDefinitions;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Defines how 'CustomerCollection' entities are constructed and mapped to data sources.
    /// </summary>
    internal class CustomerCollectionProvider : CustomerProviderBase
    {
        #region Methods
        #region Get
        /// <summary>
        /// Loads every customer, optionally without those flagged for deletion. When they are
        /// included, query stays null and is passed to LoadCollection that way, so no custom
        /// condition is attached.
        /// </summary>
        internal CustomerCollection Get(CustomerLoadSpan loadSpan, bool includePendingDeletion)
        {
            // The load span is checked under the name "loadSpan" before any query object is built.
            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = null;
            if (!includePendingDeletion)
            {
                query = new EntityQuery();
                // Keeps rows whose flag is anything other than 1. Under standard SQL comparison
                // rules, a row whose flag is NULL does not satisfy "!= 1" either.
                query.CustomWhereCondition = string.Format(" {0}.{1} != 1 ", CUSTOMERS_TABLE, PENDING_DELETION_COLUMN);
            }
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Adds the deletion filter to a query the caller supplies. The passed object is changed in
        /// place, so the caller's query still holds the added condition after the call returns.
        /// </summary>
        internal CustomerCollection Get(EntityQuery query, CustomerLoadSpan loadSpan, bool includePendingDeletion)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");
            if (!includePendingDeletion)
            {
                string customWhereCondition = string.Format(" {0}.{1} != 1 ", CUSTOMERS_TABLE, PENDING_DELETION_COLUMN);
                // The existing condition is wrapped in parentheses so that an OR inside it cannot
                // bind to the added AND. For example, "A OR B" becomes "(A OR B) AND
                // CUSTOMERS_TABLE.PENDING_DELETION_COLUMN != 1 ", which keeps the deletion filter
                // on both branches.
                if (query.CustomWhereCondition.Length > 0)
                {
                    query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, customWhereCondition);
                }
                else
                {
                    // With no existing condition, the deletion filter becomes the whole condition.
                    query.CustomWhereCondition = customWhereCondition;
                }
            }
            return LoadCollection(loadSpan, query);
        }

        internal CustomerCollection Get(Company company, CustomerLoadSpan loadSpan, bool includePendingDeletion)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sql = new StringBuilder();

            // In the multi-level layout a customer is linked to companies through the association
            // table, so membership is tested with a subquery. In the single-company layout the
            // customer row carries its own company column.
            if (SysConfig.Global.UseMultiLevelCompanies)
            {
                // The result reads "CUSTOMERS_TABLE.ID_COLUMN IN ( SELECT
                // CUSTOMER_COMPANY_ASSOCIATIONS_TABLE.ID_CUSTOMER_COLUMN FROM
                // CUSTOMER_COMPANY_ASSOCIATIONS_TABLE WHERE
                // CUSTOMER_COMPANY_ASSOCIATIONS_TABLE.ID_COMPANY_COLUMN = @companyIdentifier)",
                // with the constants' values in place of the names.
                sql.AppendFormat("{0}.{1} IN ( SELECT {2}.{3} FROM {2} WHERE {2}.{4} = @companyIdentifier)",
                    CUSTOMERS_TABLE, ID_COLUMN, CUSTOMER_COMPANY_ASSOCIATIONS_TABLE, ID_CUSTOMER_COLUMN, ID_COMPANY_COLUMN);
            }
            else
            {
                sql.AppendFormat("{0}.{1} =  @companyIdentifier", CUSTOMERS_TABLE, ID_COMPANY_COLUMN);
            }

            if (!includePendingDeletion)
            {
                // Appended after the company test with AND, so a customer must belong to the
                // company and must not be flagged for deletion.
                sql.AppendFormat(" AND {0}.{1} != 1", CUSTOMERS_TABLE, PENDING_DELETION_COLUMN);
            }

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = sql.ToString();
            // The parameter is described by the association column or by the customer's own
            // company column, under the same UseMultiLevelCompanies test that chose the SQL above.
            // The description therefore matches the column the parameter is compared with.
            try
            {
                // company Identifier parameter
                DataAccessService.AddParameter(
                    "@companyIdentifier",
                     (SysConfig.Global.UseMultiLevelCompanies) ?
                     CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn :
                     DataDefinitions.CompanyIdentifierColumn,
                    company.Identifier);

                // LoadCollection runs while @companyIdentifier is still registered. The finally
                // block clears it only after the result is computed.
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the customers whose approval cycle column equals the given cycle's identifier.
        /// Customers flagged for deletion are not filtered out here.
        /// </summary>
        internal CustomerCollection Get(ApprovalCycle approvalCycle, CustomerLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = string.Format("{0}.{1} = @approvalCycleIdentifier",
                CUSTOMERS_TABLE, DataDefinitions.ApprovalCycleIdentifierColumn);
            // The parameter is registered inside the try block, so ClearParameters still runs if
            // registration or loading throws.
            try
            {
                DataAccessService.AddParameter(
                    "@approvalCycleIdentifier",
                    DataDefinitions.ApprovalCycleIdentifierColumn,
                    approvalCycle.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads customers by a list of identifiers written as literals into an IN list. For {3, 7}
        /// the condition is "ID_COLUMN IN (3,7)". The array must not be null, because the foreach
        /// dereferences it.
        /// </summary>
        internal CustomerCollection Get(int[] identifiers, CustomerLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sb = new StringBuilder();
            sb.Append(ID_COLUMN);
            sb.Append(" IN (");
            foreach (int i in identifiers)
            {
                // Each identifier is an int, so only its numeric text goes into the SQL.
                sb.Append(i.ToString());
                sb.Append(",");
            }
            // Removes the trailing comma left by the loop. An empty array gives "ID_COLUMN IN
            // (NULL)", which no row satisfies because a comparison with NULL is never true, so the
            // result is an empty collection.
            if (identifiers.Length > 0)
                sb.Remove(sb.Length - 1, 1);
            else
                sb.Append("NULL");
            sb.Append(")");
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = sb.ToString();

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Loads with an optional caller query. When deleted rows are excluded, the deletion filter
        /// is assigned rather than appended, so it replaces any CustomWhereCondition already on the
        /// passed query. The overload taking the query first appends instead.
        /// </summary>
        internal CustomerCollection Get(CustomerLoadSpan loadSpan, EntityQuery query, bool includePendingDeletion)
        {
            try
            {
                if (query == null)
                    query = new EntityQuery();
                if (!includePendingDeletion)
                    query.CustomWhereCondition = string.Format("{0}.{1} != 1 ", CUSTOMERS_TABLE, PENDING_DELETION_COLUMN);
                // This method registers no parameters itself. Any parameters the caller registered
                // on DataAccessService before the call are used by this load.
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                // Clearing here also removes parameters the caller registered for this query, so
                // the caller does not need to clear them afterwards.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the list for a customer picker. Customers flagged for deletion are always
        /// excluded. Every "Company.Name" search filter is rewritten into raw SQL against the
        /// companies table, with the joins that reach it, instead of being left in SearchFilters.
        /// </summary>
        internal CustomerCollection GetForCustomerSelect(CustomerLoadSpan loadSpan, EntityQuery query)
        {
            try
            {
                if (query == null)
                    query = new EntityQuery();

                // Assigning here replaces any condition the caller set, and each company filter is
                // then appended after it. Because this string is never empty, every company filter
                // is joined with " AND ".
                query.CustomWhereCondition = string.Format("{0}.{1} != 1 ", CustomerProvider.DataDefinitions.CUSTOMERS_TABLE, CustomerProvider.DataDefinitions.PENDING_DELETION_COLUMN);

                // hunt for company name filter and remove it from the search filter list
                bool hasCompanyNameFilter = false;
                // Matched filters are collected first and removed after the loop, so SearchFilters
                // is not modified while it is being enumerated.
                List<EntityQuery.SearchFilter> companyNameFiltersToRemove = new List<EntityQuery.SearchFilter>();
                foreach (EntityQuery.SearchFilter filter in query.SearchFilters)
                {
                    // Only SearchFilterCriteria instances whose PropertyName equals "Company.Name"
                    // exactly are taken. Other filter kinds and properties stay in SearchFilters
                    // and are handled by the normal query path.
                    if (filter as EntityQuery.SearchFilterCriteria != null
                        && (filter as EntityQuery.SearchFilterCriteria).PropertyName == "Company.Name")
                    {
                        hasCompanyNameFilter = true;
                        companyNameFiltersToRemove.Add(filter);
                        // A Contains filter for "north" turns the condition into
                        // "CUSTOMERS_TABLE.PENDING_DELETION_COLUMN != 1  AND
                        // COMPANIES_TABLE.COMPANY_NAME LIKE '%north%'" followed by a line break.
                        // Several company filters are all ANDed together.
                        query.CustomWhereCondition = string.Format("{0}{1}{2}.{3}{4}", query.CustomWhereCondition, (query.CustomWhereCondition.Length > 0) ? " AND " : string.Empty, CompanyProvider.DataDefinitions.COMPANIES_TABLE, "COMPANY_NAME", ResolveCompanySearchFilter(filter as EntityQuery.SearchFilterCriteria));
                    }
                }

                foreach (EntityQuery.SearchFilter filterToRemove in companyNameFiltersToRemove)
                {
                    query.SearchFilters.Remove(filterToRemove);
                }

                // The two joins are added once, however many company filters were found.
                if (hasCompanyNameFilter)
                {
                    // The first join reaches the association rows and the second reaches the
                    // companies through them, so the two must stay in this order. With LEFT OUTER
                    // joins, a customer with no company has a NULL name, and the LIKE or "=" tests
                    // then exclude that customer.
                    query.Joins.Add(" LEFT OUTER JOIN " + CUSTOMER_COMPANY_ASSOCIATIONS_TABLE + " ON " + DataDefinitions.CUSTOMERS_TABLE + "." + DataDefinitions.ID_COLUMN + " = " + DataDefinitions.CUSTOMER_COMPANY_ASSOCIATIONS_TABLE + "." + DataDefinitions.ID_CUSTOMER_COLUMN);
                    query.Joins.Add(" LEFT OUTER JOIN " + CompanyProvider.DataDefinitions.COMPANIES_TABLE + " ON " + DataDefinitions.CUSTOMER_COMPANY_ASSOCIATIONS_TABLE + "." + DataDefinitions.ID_COMPANY_COLUMN + " = " + CompanyProvider.DataDefinitions.COMPANIES_TABLE + "." + CompanyProvider.DataDefinitions.ID_COLUMN);
                }

                // LoadCollection receives the rewritten query; the removed company filters no
                // longer appear in its SearchFilters.
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Retrieves a collection of Customers based on a query
        /// </summary>
        /// <param name="query">The <see cref="EntityQuery" /> instance to use</param>
        /// <param name="loadSpan">An existing <see cref="CustomerLoadSpan" /> instance describing a custom load span.</param>
        /// <param name="commandTimeout">Specifies a timeout specific to this query.  Useful for dashboards that may have long execution times.</param>
        /// <returns>A populated <see cref="CustomerCollection" /> instance.</returns>
        internal CustomerCollection Get(CustomerLoadSpan loadSpan, EntityQuery query, bool includePendingDeletion, int commandTimeout)
        {
            // Same as the overload without a timeout: an optional query, and the deletion filter
            // assigned over any existing condition. The one difference is that commandTimeout is
            // passed on to LoadCollection.
            try
            {
                if (query == null)
                    query = new EntityQuery();
                if (!includePendingDeletion)
                    query.CustomWhereCondition = string.Format("{0}.{1} != 1 ", CUSTOMERS_TABLE, PENDING_DELETION_COLUMN);
                // The timeout applies only to this load call.
                return LoadCollection(loadSpan, query, commandTimeout);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the members of a customer group through a subquery on the group members table.
        /// </summary>
        internal CustomerCollection GetGroupMembers(Group group, CustomerLoadSpan loadSpan)
        {
            ValidateEntity(group, "group");
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Groups of any other type are rejected with an ArgumentException whose message names
            // both the expected type and the actual type.
            if (group.GroupType != GroupTypes.Customer)
                throw new ArgumentException(
                    string.Format("The Specified Group is not a {0} Group it's a {1} Group.",
                        GroupTypes.Customer, group.GroupType), "group");

            // The built condition reads "CUSTOMERS_TABLE.ID_COLUMN IN ( SELECT
            // CUSTOMER_GROUPS.ID_MEMBER FROM CUSTOMER_GROUPS WHERE CUSTOMER_GROUPS.ID_GROUP =
            // @groupIdentifier)". No deletion filter is added.
            StringBuilder sb = new StringBuilder();
            sb.Append(CUSTOMERS_TABLE);
            sb.Append(".");
            sb.Append(ID_COLUMN);
            sb.Append(" IN ( SELECT ");
            sb.Append(DataDefinitions.GroupMembersMemberIdentifier);
            sb.Append(" FROM ");
            sb.Append(DataDefinitions.GroupMembersTable);
            sb.Append(" WHERE ");
            sb.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sb.Append(" = @groupIdentifier)");

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = sb.ToString();

            try
            {
                // GroupIdentifierColumn comes from the nested DataDefinitions below and describes
                // the parameter as an Int32.
                DataAccessService.AddParameter("@groupIdentifier", DataDefinitions.GroupIdentifierColumn, group.Identifier);
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the customers of a company that are in a customer group (inclusive) or not in it
        /// (not inclusive), optionally leaving out customers flagged for deletion.
        /// </summary>
        internal CustomerCollection GetGroupMembersForCompany(Group group, Company company, bool inclusive, CustomerLoadSpan loadSpan, bool includeMembersPendingDeletion)
        {
            ValidateEntity(group, "group");
            ValidateEntity(company, "company");
            ValidateLoadSpan(loadSpan, "loadSpan");

            if (group.GroupType != GroupTypes.Customer)
                throw new ArgumentException(
                    string.Format("The Specified Group is not a {0} Group it's a {1} Group.",
                        GroupTypes.Customer, group.GroupType), "group");

            StringBuilder sb = new StringBuilder();
            // The deletion clause comes first and ends in " AND ", so the company clause can be
            // appended directly after it. If the order of these appends changes, the connector
            // ends up in the wrong place.
            if (!includeMembersPendingDeletion)
            {
                sb.Append(CUSTOMERS_TABLE);
                sb.Append(".");
                sb.Append(DataDefinitions.PENDING_DELETION_COLUMN);
                sb.Append(" != 1 AND ");
            }
            // The company test uses the same UseMultiLevelCompanies switch as Get(Company, ...),
            // and the parameter description below uses it too.
            if (SysConfig.Global.UseMultiLevelCompanies)
            {
                sb.AppendFormat("{0}.{1} IN ( SELECT {2}.{3} FROM {2} WHERE {2}.{4} = @companyIdentifier)",
                    CUSTOMERS_TABLE, ID_COLUMN, CUSTOMER_COMPANY_ASSOCIATIONS_TABLE, ID_CUSTOMER_COLUMN, ID_COMPANY_COLUMN);
            }
            else
            {
                sb.Append(CUSTOMERS_TABLE);
                sb.Append(".");
                sb.Append(ID_COMPANY_COLUMN);
                sb.Append(" = @companyIdentifier");
            }

            // Joins the company test to the group test, so both must hold.
            sb.Append(" AND ");

            sb.Append(CUSTOMERS_TABLE);
            sb.Append(".");
            sb.Append(ID_COLUMN);
            // With inclusive false, the result is "... AND CUSTOMERS_TABLE.ID_COLUMN NOT IN (
            // SELECT CUSTOMER_GROUPS.ID_MEMBER FROM CUSTOMER_GROUPS WHERE CUSTOMER_GROUPS.ID_GROUP
            // = @groupIdentifier)", which keeps the company's customers who are outside the group.
            if (!inclusive)
            {
                sb.Append(" NOT");
            }
            sb.Append(" IN ( SELECT ");
            sb.Append(DataDefinitions.GroupMembersMemberIdentifier);
            sb.Append(" FROM ");
            sb.Append(DataDefinitions.GroupMembersTable);
            sb.Append(" WHERE ");
            sb.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sb.Append(" = @groupIdentifier)");

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = sb.ToString();

            try
            {
                // Both named parameters must be registered before LoadCollection runs. The finally
                // block clears both together.
                DataAccessService.AddParameter(
                    "@groupIdentifier",
                    DataDefinitions.GroupIdentifierColumn,
                    group.Identifier);

                DataAccessService.AddParameter(
                    "@companyIdentifier",
                     (SysConfig.Global.UseMultiLevelCompanies) ?
                     CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn :
                     DataDefinitions.CompanyIdentifierColumn,
                    company.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the customers to notify for a container. DataDefinitions resolves the link table,
        /// the container column and the parameter description from the container itself, so one
        /// method serves every container type those resolvers accept.
        /// </summary>
        internal CustomerCollection GetOthersToNotify(IOthersToNotifyContainer othersToNotifyContainer, CustomerLoadSpan loadSpan)
        {
            // The container is cast with "as", so a container that is not an EntityBase reaches
            // ValidateEntity as null.
            ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sb = new StringBuilder();
            sb.Append(CUSTOMERS_TABLE);
            sb.Append(".");
            sb.Append(ID_COLUMN);
            sb.Append(" IN ( SELECT ");
            sb.Append(ID_CUSTOMER_OTN_COLUMN);
            sb.Append(" FROM ");
            sb.Append(DataDefinitions.ResolveOtnTableName(othersToNotifyContainer));
            sb.Append(" WHERE ");
            sb.Append(DataDefinitions.ResolveOtnIdentifierColumnName(othersToNotifyContainer));
            sb.Append(" = @otherToNotifyContainerIdentifier)");

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = sb.ToString();

            try
            {
                DataAccessService.AddParameter(
                    "@otherToNotifyContainerIdentifier",
                    DataDefinitions.ResolveOtnColumnInfo(othersToNotifyContainer),
                    othersToNotifyContainer.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the owners of a container through the asset owners table. ID_ASSET_OWNERS holds
        /// the customer identifier, matched against the customer ID, and ID_ASSET is compared with
        /// the container's identifier.
        /// </summary>
        internal CustomerCollection GetOwners(IOwnersContainer ownersContainer, CustomerLoadSpan loadSpan)
        {
            ValidateEntity(ownersContainer as EntityBase, "ownersContainer");
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sb = new StringBuilder();
            sb.Append(CUSTOMERS_TABLE);
            sb.Append(".");
            sb.Append(ID_COLUMN);
            sb.Append(" IN ( SELECT ");
            sb.Append("ID_ASSET_OWNERS");
            sb.Append(" FROM ");
            sb.Append(AssetProvider.DataDefinitions.ASSET_OWNERS_TABLE);
            sb.Append(" WHERE ");
            sb.Append("ID_ASSET");
            sb.Append(" = @ownersContainerIdentifier)");

            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition = sb.ToString();

            try
            {
                DataAccessService.AddParameter(
                    "@ownersContainerIdentifier",
                    AssetProvider.DataDefinitions.AssetOwnerIdentifierColumn,
                    ownersContainer.Identifier);
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads customers by their approval for end user desktop access, always leaving out
        /// customers flagged for deletion. The bool is written as a quoted literal, and .NET
        /// formats it as "True" or "False", giving "IS_APPROVED_COLUMN = 'True' AND
        /// CUSTOMERS_TABLE.PENDING_DELETION_COLUMN != 1".
        /// </summary>
        internal CustomerCollection GetCustomersByAccessToEUD(bool approvedToAccessEUD, CustomerLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition =
                string.Format("{0} = '{1}' AND {2}.{3} != 1",
                    IS_APPROVED_COLUMN,
                    approvedToAccessEUD,
                    CUSTOMERS_TABLE,
                    PENDING_DELETION_COLUMN);

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Loads the current approvers of an incident. The INNER JOIN keeps only customers with a
        /// row in the incident approvers table. The incident identifier is written as a literal,
        /// for example "INCIDENT_CURRENT_CUSTOMER_APPROVERS_TABLE.ID_INCIDENT_COLUMN = 42", so no
        /// parameter needs clearing.
        /// </summary>
        internal CustomerCollection GetCurrentApprovers(Incident incident, CustomerLoadSpan loadSpan)
        {
            EntityQuery query = new EntityQuery();
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                INCIDENT_CURRENT_CUSTOMER_APPROVERS_TABLE,
                ID_CUSTOMER_COLUMN,
                CUSTOMERS_TABLE,
                ID_COLUMN));
            query.CustomWhereCondition = string.Format("{0}.{1} = {2}",
                INCIDENT_CURRENT_CUSTOMER_APPROVERS_TABLE,
                ID_INCIDENT_COLUMN,
                incident.Identifier);

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Same pattern as the incident overload, using the change approvers table and its change
        /// identifier column.
        /// </summary>
        internal CustomerCollection GetCurrentApprovers(Change change, CustomerLoadSpan loadSpan)
        {
            EntityQuery query = new EntityQuery();
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                CHANGE_CURRENT_CUSTOMER_APPROVERS_TABLE,
                ID_CUSTOMER_COLUMN,
                CUSTOMERS_TABLE,
                ID_COLUMN));
            query.CustomWhereCondition = string.Format("{0}.{1} = {2}",
                CHANGE_CURRENT_CUSTOMER_APPROVERS_TABLE,
                ID_CHANGE_COLUMN,
                change.Identifier);

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Same pattern again, using the purchase approvers table and its purchase identifier
        /// column.
        /// </summary>
        internal CustomerCollection GetCurrentApprovers(Purchase purchase, CustomerLoadSpan loadSpan)
        {
            EntityQuery query = new EntityQuery();
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                PURCHASE_CURRENT_CUSTOMER_APPROVERS_TABLE,
                ID_CUSTOMER_COLUMN,
                CUSTOMERS_TABLE,
                ID_COLUMN));
            query.CustomWhereCondition = string.Format("{0}.{1} = {2}",
                PURCHASE_CURRENT_CUSTOMER_APPROVERS_TABLE,
                ID_PURCHASE_COLUMN,
                purchase.Identifier);

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Loads the customers synchronised from one Active Directory definition. The column name
        /// is written as the bare literal "ID_AD_DEFINITION", without a table name.
        /// </summary>
        internal CustomerCollection GetCustomersByAdSource(ActiveDirectoryDefinition activeDirectoryDefinition, CustomerLoadSpan loadSpan)
        {
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition =
                string.Format(
                    "{0} = @idAdDef",
                    "ID_AD_DEFINITION");
            try
            {
                DataAccessService.AddParameter(
                    "@idAdDef",
                    DataDefinitions.ADSyncSourceIdentifierColumn,
                    activeDirectoryDefinition.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// LDAP counterpart of GetCustomersByAdSource. Here the column name comes from
        /// DataDefinitions, and the parameter is described by the LDAP sync source column.
        /// </summary>
        internal CustomerCollection GetCustomersByLdapSource(LdapDefinition ldapDefinition, CustomerLoadSpan loadSpan)
        {
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition =
                string.Format(
                    "{0} = @idLdapDef",
                    DataDefinitions.ID_LDAP_DEFINITION_COLUMN);
            try
            {
                DataAccessService.AddParameter(
                    "@idLdapDef",
                    DataDefinitions.LdapSyncSourceIdentifierColumn,
                    ldapDefinition.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /*
         * this method should get customers that the current customer(based on parameters passed)
         * should have access to view based on ownership permissions
         * */
        internal CustomerCollection GetCustomersWithAssets(Customer currentCustomer, CustomerLoadSpan loadSpan)
        {
            // The customer is checked before the load span, and both are checked before any SQL is
            // built.
            ValidateEntity(currentCustomer, "currentCustomer");
            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();
            // The first INNER JOIN pairs each customer with the asset owner rows that name that
            // customer. A customer who owns nothing drops out, and a customer who owns several
            // assets yields several rows.
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                AssetProvider.DataDefinitions.ASSET_OWNERS_TABLE,
                "ID_ASSET_OWNERS",
                CustomerProvider.DataDefinitions.CUSTOMERS_TABLE,
                ID_COLUMN));

            // The second join reaches the asset row itself, so the asset's deletion flag can be
            // tested at the end of the condition.
            query.Joins.Add(string.Format(" INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                AssetProvider.DataDefinitions.ASSET_TABLE,
                "ID",
                AssetProvider.DataDefinitions.ASSET_OWNERS_TABLE,
                "ID_ASSET"));


            // Opens a parenthesis that is closed at the final append, grouping the customer's
            // own-asset test with the OR branches below. The AND on the asset flag therefore
            // applies to all of them. In C#, += on a null string treats it as empty.
            query.CustomWhereCondition +=
                string.Format("({0}.{1} = @customerIdentifier",
                    AssetProvider.DataDefinitions.ASSET_OWNERS_TABLE,
                    "ID_ASSET_OWNERS");

            // Each permission flag widens the result with another OR branch. The added branches
            // keep asset owners who share the current customer's company, department or location.
            if (currentCustomer.AllowedToViewCompanyIncidents)
            {
                // The subquery reads the current customer's own company value from their row,
                // through the same @customerIdentifier parameter. With only this flag set, the
                // condition becomes "(ASSET_OWNERS_TABLE.ID_ASSET_OWNERS = @customerIdentifier OR
                // CUSTOMERS_TABLE.ID_COMPANY_COLUMN IN ( SELECT ... WHERE ID =
                // @customerIdentifier)) AND ASSET_TABLE.PENDING_DELETION_COLUMN = 0".
                query.CustomWhereCondition +=
                    string.Format(
                        " OR {0}.{1} IN ( SELECT {1} FROM {0} WHERE ID = @customerIdentifier)",
                        CustomerProvider.DataDefinitions.CUSTOMERS_TABLE,
                        ID_COMPANY_COLUMN);
            }
            if (currentCustomer.AllowedToViewDepartmentIncidents)
            {
                query.CustomWhereCondition +=
                    string.Format(
                        " OR {0}.{1} IN ( SELECT {1} FROM {0} WHERE ID = @customerIdentifier)",
                        CustomerProvider.DataDefinitions.CUSTOMERS_TABLE,
                        "DEPT");
            }
            if (currentCustomer.AllowedToViewLocationIncidents)
            {
                query.CustomWhereCondition +=
                    string.Format(
                        " OR {0}.{1} IN ( SELECT {1} FROM {0} WHERE ID = @customerIdentifier)",
                        CustomerProvider.DataDefinitions.CUSTOMERS_TABLE,
                        "LOCATION");
            }
            // Keeps owners who belong to any group the current customer belongs to. The inner
            // subquery lists the current customer's groups, and the outer one lists every member
            // of those groups.
            if (currentCustomer.AllowedToViewAssociatedGroupsIncidents)
            {
                query.CustomWhereCondition +=
                    string.Format(
                        " OR {0}.{1} IN (SELECT {2} FROM {3} WHERE {4} IN (SELECT {4} FROM {3} WHERE {2} = @customerIdentifier))",
                        CustomerProvider.DataDefinitions.CUSTOMERS_TABLE,
                        ID_COLUMN,
                        "ID_MEMBER",
                        DataDefinitions.GroupMembersTable,
                        "ID_GROUP");
            }

            // Closes the parenthesis opened at the start. Only assets whose deletion flag equals 0
            // count toward ownership.
            query.CustomWhereCondition +=
                string.Format(
                    ") AND {0}.{1} = 0",
                    AssetProvider.DataDefinitions.ASSET_TABLE,
                    AssetProvider.DataDefinitions.PENDING_DELETION_COLUMN);


            /*	
             * Manually Loading is required because we need to add distinct keyword
             * to the sql statement
             * 
             * we want to eliminate duplicates because a customer could be a
             * asset ownerin more than 1 asset row. associated to the group
             * passed in. so a distinct s required on the result.
             * 
             */
            CustomerCollection customers = new CustomerCollection();
            // One parameter serves every branch, because each subquery refers to
            // @customerIdentifier by name.
            try
            {
                DataAccessService.AddParameter(
                        "@customerIdentifier",
                        CustomerProvider.DataDefinitions.IdentifierColumn,
                        currentCustomer.Identifier);

                // GetSelectStatement builds the complete SELECT for the load span and query. "
                // DISTINCT " is then inserted right after the first "SELECT", so "SELECT A, B FROM
                // ..." becomes "SELECT DISTINCT  A, B FROM ...", and a customer who owns several
                // assets is returned once.
                string sql = GetSelectStatement(loadSpan, query);
                sql = sql.Insert(
                    sql.IndexOf("SELECT", 0) + 6, // 6 = "SELECT" length
                    " DISTINCT ");

                IDataReader reader = null;
                // The statement runs while @customerIdentifier is still registered. The outer
                // finally clears it only after the reader has been closed.
                DataAccessService.Execute(CommandType.Text, sql, out reader);
                try
                {
                    // The first Read tests whether any row exists before IsLoading is set. An
                    // empty result leaves the collection empty and never touches IsLoading.
                    if (reader != null && reader.Read())
                    {
                        // populate in data
                        customers.IsLoading = true;
                        Customer customerFromReader = null;
                        do
                        {
                            // Each Customer is built from the ID column value of the current row
                            // and the caller's load span. LoadFromReader then fills it from the
                            // same row, and its return value is what gets added.
                            customerFromReader =
                                new Customer(
                                    DataAccessHelper.GetValueFromReader(reader, ID_COLUMN, 0),
                                    loadSpan);

                            customers.Add(LoadFromReader(customerFromReader, reader));
                        } while (reader.Read());
                        customers.IsLoading = false;
                    }
                }
                finally
                {
                    // The reader is closed in its own finally, so it is released even when
                    // building a customer throws.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            return customers;
        }

        /// <summary>
        /// Loads the vendors that can still be linked to a product. The method uses its own load
        /// span that requests only DisplayName, and no load span parameter is taken.
        /// </summary>
        internal CustomerCollection GetCustomerVendors(Product product, List<int> preInsertIds)
        {
            try
            {
                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
                customerLoadSpan.DisplayName.Load = true;

                EntityQuery query = new EntityQuery();
                // Keeps vendor customers whose deletion flag equals 0. The column names are
                // written without a table name.
                query.CustomWhereCondition = string.Format("{0} = 1 AND {1} = 0",
                    IS_VENDOR_COLUMN,
                    PENDING_DELETION_COLUMN);

                // For a saved product, vendors already linked in the vendor products table are
                // excluded through a subquery. "IS NOT NULL" keeps NULL customer identifiers out
                // of the NOT IN list, because one NULL there would make the test unknown for every
                // row and return nothing.
                if (!product.IsNew)
                {
                    //for existing products that have already been selected
                    //exclude them from the available list of products
                    query.CustomWhereCondition = string.Format("{0} AND {1} NOT IN (SELECT {2} FROM {3} WHERE {4} = @productId AND {2} IS NOT NULL)",
                        query.CustomWhereCondition,
                        ID_COLUMN,
                        ID_CUSTOMER_COLUMN,
                        VendorProductProvider.DataDefinitions.VENDOR_PRODUCTS_TABLE,
                        "ID_PRODUCT");

                    DataAccessService.AddParameter(
                        "@productId",
                        VendorProductProvider.DataDefinitions.ProductIdentifierColumn,
                        product.Identifier);
                }
                else
                {
                    //for new products exclude those that have been preselected
                    if (preInsertIds.Count > 0)
                    {
                        // For an unsaved product the excluded vendors exist only in memory, so
                        // their identifiers are written as literals. preInsertIds must be non-null
                        // on this branch; an empty list adds no clause.
                        StringBuilder preInsertIdCsv = new StringBuilder(string.Empty);
                        
                        // Commas go between items only, so [4, 9, 12] gives "4, 9, 12" and the
                        // condition ends with "ID_COLUMN NOT IN (4, 9, 12)".
                        for (int i=0; i < preInsertIds.Count; i++)
                        {
                            preInsertIdCsv.Append(preInsertIds[i].ToString());
                            if (i != (preInsertIds.Count - 1))
                            {
                                preInsertIdCsv.Append(", ");
                            }
                        }

                        query.CustomWhereCondition = string.Format("{0} AND {1} NOT IN ({2})", 
                            query.CustomWhereCondition, ID_COLUMN, preInsertIdCsv.ToString());
                    }
                }

                // Only the saved-product branch registered @productId, but the finally block
                // clears parameters on both branches.
                return LoadCollection(customerLoadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the vendors that supply at least one product of an asset type, optionally only
        /// products available to the end user desktop. The join path from customers to asset types
        /// is not part of the normal customer query, so the SQL is wrapped and executed directly.
        /// </summary>
        internal CustomerCollection GetCustomerVendorsForAssetType(AssetType assetType, bool getAvailableToEud)
        {            
            //using manual load since we need to join in some tables that are not part of the entity
            CustomerCollection customerCollection = new CustomerCollection();
            try
            {                
                EntityQuery query = new EntityQuery();

                // Chains vendor products to products on the product ID, and products to asset
                // types on the product's ID_ASSET_TYPE. This text is attached to the outer join
                // below as one join entry, so these INNER JOINs follow it in the FROM clause.
                string joinCondition = string.Format(@" INNER JOIN {0} ON {0}.{1} = {2}.{3}
                                                INNER JOIN {4} ON {4}.{5} = {0}.{6}",
                                                ProductProvider.DataDefinitions.PRODUCTS_TABLE,
                                                "ID",
                                                VendorProductProvider.DataDefinitions.VENDOR_PRODUCTS_TABLE,
                                                "ID_PRODUCT",
                                                AssetTypeProvider.DataDefinitions.ASSET_TYPES_TABLE,
                                                "ID",
                                                "ID_ASSET_TYPE");

                // Placeholders are used out of order, so {2} names the joined table first. The
                // text reads " LEFT OUTER JOIN VENDOR_PRODUCTS_TABLE ON CUSTOMERS_TABLE.ID_COLUMN
                // = VENDOR_PRODUCTS_TABLE.ID_CUSTOMER_COLUMN  INNER JOIN PRODUCTS_TABLE ...".
                query.Joins.Add(string.Format(" LEFT OUTER JOIN {2} ON {0}.{1} = {2}.{3} {4}", 
                                        CustomerProvider.DataDefinitions.CUSTOMERS_TABLE, 
                                        ID_COLUMN, 
                                        VendorProductProvider.DataDefinitions.VENDOR_PRODUCTS_TABLE,
                                        ID_CUSTOMER_COLUMN, 
                                        joinCondition));

                // Requires the asset type to match the parameter and the customer to be a vendor.
                // Customers without a matching product have a NULL asset type, fail the equality,
                // and drop out despite the LEFT OUTER JOIN.
                query.CustomWhereCondition = string.Format(" {0}.{1} = @assetTypeId AND ({2}.{3} IS NOT NULL AND {2}.{4} = 1)",
                    AssetTypeProvider.DataDefinitions.ASSET_TYPES_TABLE,
                    "ID",
                    CustomerProvider.DataDefinitions.CUSTOMERS_TABLE,
                    ID_COLUMN,
                    CustomerProvider.DataDefinitions.IS_VENDOR_COLUMN);

                // Registered before the statement is built and executed, and cleared in the outer
                // finally.
                DataAccessService.AddParameter(
                        "@assetTypeId",
                        AssetTypeProvider.DataDefinitions.IdentifierColumn,
                        assetType.Identifier);


                // The optional filter adds "AND PRODUCTS_TABLE.AVAILABLE_TO_EUD_COLUMN = 1" to the
                // existing condition.
                if (getAvailableToEud == true)
                {
                    query.CustomWhereCondition = string.Format(" {0} AND {1}.{2} = 1", 
                            query.CustomWhereCondition,
                            ProductProvider.DataDefinitions.PRODUCTS_TABLE,
                            ProductProvider.DataDefinitions.AVAILABLE_TO_EUD_COLUMN);
                }

                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
                customerLoadSpan.DisplayName.Load = true;

                
                // The full customer SELECT becomes a derived table named vendorTable. Only its ID,
                // FNAME and LNAME are selected with DISTINCT, so a vendor with several qualifying
                // products is returned once, and the reader carries only those three columns.
                string sql = string.Format("SELECT DISTINCT vendorTable.{0}, vendorTable.{1}, vendorTable.{2} FROM ({3}) AS vendorTable", 
                    ID_COLUMN, "FNAME", "LNAME", GetSelectStatement(customerLoadSpan, query));


                IDataReader reader = null;
                DataAccessService.Execute(CommandType.Text, sql, out reader);
                try
                {
                    // Same population pattern as GetCustomersWithAssets: check for a first row,
                    // add each row through LoadFromReader, and set IsLoading only around the fill.
                    if (reader != null && reader.Read())
                    {
                        // populate in data
                        customerCollection.IsLoading = true;
                        Customer customerFromReader = null;
                        do
                        {
                            customerFromReader =
                                new Customer(
                                    DataAccessHelper.GetValueFromReader(reader, ID_COLUMN, 0),
                                    customerLoadSpan);

                            customerCollection.Add(LoadFromReader(customerFromReader, reader));
                        } while (reader.Read());
                        customerCollection.IsLoading = false;
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        // Closing here releases the reader before the parameters are cleared.
                        reader.Close();
                    }
                }
            }
            finally
            {
                DataAccessService.ClearParameters();
            }

            return customerCollection;
        }

        /// <summary>
        /// Lists the customers whose work items of one type the current customer may see on an end
        /// user desktop. Because &amp;&amp; binds tighter than ||, the guard passes on any one of:
        /// company rights with a saved company, department rights with a department, location
        /// rights with a location, group rights with at least one group, or a CI item type.
        /// </summary>
        internal CustomerCollection GetCustomersWithEudWorkItems(int endUserDesktopIdentifier, Customer currentCustomer, EntityTypes workItemType, bool fromServiceCatalog)
        {
            if (currentCustomer.AllowedToViewCompanyIncidents && !currentCustomer.Company.IsNew
                ||
                (currentCustomer.AllowedToViewDepartmentIncidents && !string.IsNullOrEmpty(currentCustomer.Department)
                    ||
                    (currentCustomer.AllowedToViewLocationIncidents && !string.IsNullOrEmpty(currentCustomer.Location)
                        ||
                        (currentCustomer.AllowedToViewAssociatedGroupsIncidents && currentCustomer.Groups.Count > 0 || workItemType == EntityTypes.CI))))
            {
                // A fixed load span is used instead of one from the caller. The SQL below selects
                // ID, FNAME, LNAME, LOCATION, DEPT and ID_COMPANY.
                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
                customerLoadSpan.DisplayName.Load = true;
                customerLoadSpan.Location.Load = true;
                customerLoadSpan.Department.Load = true;
                customerLoadSpan.Groups.Name.Load = true;
                customerLoadSpan.Company.DisplayName.Load = true;
                customerLoadSpan.Companies.DisplayName.Load = true;

                // These names are filled according to the work item type, and they stay null for
                // any type not handled below.
                string eudConfigTableName = null;
                string eudCustomerIdentifierColumn = null;
                string eudViewableStatusColumn = null;

                string eudCustomerStatusIdentifierColumn = null;
                string eudDisplayStatusTableName = null;

                string eudConfigIdentifierColumn = null;

                // Incident, Change and Purchase differ only in the work item table, the customer
                // column and the status display table. Purchase links customers through
                // ID_CUSTOMER_RECIPIENT instead of ID_CUSTOMER.
                if (workItemType == EntityTypes.Incident)
                {
                    eudConfigTableName = IncidentProvider.DataDefinitions.INCIDENTS_TABLE;
                    eudViewableStatusColumn = "ID_STATUS";
                    eudCustomerIdentifierColumn = "ID_CUSTOMER";

                    eudDisplayStatusTableName = IncidentStatusProvider.DataDefinitions.EudStatusToDisplayTable;
                    eudCustomerStatusIdentifierColumn = "ID_STATUS";

                    eudConfigIdentifierColumn = "ID_CONFIG_EUD";
                }
                else if (workItemType == EntityTypes.Change)
                {
                    eudConfigTableName = ChangeProvider.DataDefinitions.CHANGES_TABLE;
                    eudViewableStatusColumn = "ID_STATUS";
                    eudCustomerIdentifierColumn = "ID_CUSTOMER";

                    eudDisplayStatusTableName = ChangeStatusProvider.DataDefinitions.EudStatusToDisplayTable;
                    eudCustomerStatusIdentifierColumn = "ID_STATUS";

                    eudConfigIdentifierColumn = "ID_CONFIG_EUD";
                }
                else if (workItemType == EntityTypes.Purchase)
                {
                    eudConfigTableName = PurchaseProvider.DataDefinitions.PURCHASES_TABLE;
                    eudViewableStatusColumn = "ID_STATUS";
                    eudCustomerIdentifierColumn = "ID_CUSTOMER_RECIPIENT";

                    eudDisplayStatusTableName = PurchaseStatusProvider.DataDefinitions.EudStatusToDisplayTable;
                    eudCustomerStatusIdentifierColumn = "ID_STATUS";

                    eudConfigIdentifierColumn = "ID_CONFIG_EUD";
                }
                else if (workItemType == EntityTypes.ServiceContract)
                {
                    // No customer column is set for service contracts. Their customers are reached
                    // through SERVICE_CONTRACT_CUSTOMERS in the service contract SQL shape.
                    eudConfigTableName = ServiceContractProvider.DataDefinitions.SERVICE_CONTRACTS_TABLE;
                    eudViewableStatusColumn = "ID_STATUS";

                    eudDisplayStatusTableName = ServiceContractStatusProvider.DataDefinitions.EudStatusToDisplayTable;
                    eudCustomerStatusIdentifierColumn = "ID_STATUS";

                    eudConfigIdentifierColumn = "ID_CONFIG_EUD";
                }

                StringBuilder sql = new StringBuilder();
                // Three SQL shapes follow, and each ends with an open "(" that collects the
                // visibility branches added below. The final append at the end closes it.
                if (workItemType == EntityTypes.ServiceContract)
                {
                    // Customers link to contracts through SERVICE_CONTRACT_CUSTOMERS. The
                    // contract's status must appear in the desktop's display list, for example
                    // "SERVICE_CONTRACTS_TABLE.ID_STATUS IN (SELECT ID_STATUS FROM <display table>
                    // WHERE ID_CONFIG_EUD = 5)" for desktop 5.
                    sql.AppendFormat(@"SELECT Distinct CUSTOMERS.ID, CUSTOMERS.[FNAME], CUSTOMERS.[LNAME], CUSTOMERS.[LOCATION], CUSTOMERS.[DEPT], CUSTOMERS.[ID_COMPANY] 
FROM CUSTOMERS 
INNER JOIN {0} ON {0}.{1} = CUSTOMERS.ID
INNER JOIN {2} ON {2}.{3} = {0}.{4}
LEFT OUTER JOIN CUSTOMER_GROUPS on CUSTOMER_GROUPS.ID_MEMBER = CUSTOMERS.ID
LEFT OUTER JOIN CUSTOMER_COMPANY_ASSOCIATIONS on CUSTOMER_COMPANY_ASSOCIATIONS.ID_CUSTOMER = CUSTOMERS.ID

WHERE {2}.{5} IN 
	(SELECT {5} FROM {6} WHERE {7} = {8}) 
	AND 
	(
        ",
                    "SERVICE_CONTRACT_CUSTOMERS",
                    ID_CUSTOMER_COLUMN,
                    eudConfigTableName,
                    "ID",
                    "ID_SERVICE_CONTRACT",
                    eudViewableStatusColumn,
                    eudDisplayStatusTableName,
                    eudConfigIdentifierColumn,
                    endUserDesktopIdentifier);
                }
                else if (workItemType == EntityTypes.CI)
                {
                    // For configuration items, the table and the owner column are set here. No
                    // status filter is applied, so the open "(" follows WHERE directly.
                    eudConfigTableName = "CONFIGURATION_ITEMS";
                    eudCustomerIdentifierColumn = "ID_CUSTOMER_OWNER";
                    sql.AppendFormat(@"SELECT Distinct CUSTOMERS.ID, CUSTOMERS.[FNAME], CUSTOMERS.[LNAME], CUSTOMERS.[LOCATION], CUSTOMERS.[DEPT], CUSTOMERS.[ID_COMPANY] 
FROM CUSTOMERS 
INNER JOIN {0} ON {0}.{1} = CUSTOMERS.ID
LEFT OUTER JOIN CUSTOMER_GROUPS on CUSTOMER_GROUPS.ID_MEMBER = CUSTOMERS.ID
LEFT OUTER JOIN CUSTOMER_COMPANY_ASSOCIATIONS on CUSTOMER_COMPANY_ASSOCIATIONS.ID_CUSTOMER = CUSTOMERS.ID

WHERE (
        ",
                    eudConfigTableName,
                    eudCustomerIdentifierColumn);
                }
                else
                {
                    // Joins the work item table on its customer column and restricts its status to
                    // the desktop's display list. When fromServiceCatalog is true,
                    // "<table>.FROM_SERVICE_CATALOG = 1 AND" is placed before the open
                    // parenthesis, so only work items from the service catalog count.
                    sql.AppendFormat(@"SELECT Distinct CUSTOMERS.ID, CUSTOMERS.[FNAME], CUSTOMERS.[LNAME], CUSTOMERS.[LOCATION], CUSTOMERS.[DEPT], CUSTOMERS.[ID_COMPANY] 
FROM CUSTOMERS 
INNER JOIN {0} ON {0}.{1} = CUSTOMERS.ID
LEFT OUTER JOIN CUSTOMER_GROUPS on CUSTOMER_GROUPS.ID_MEMBER = CUSTOMERS.ID
LEFT OUTER JOIN CUSTOMER_COMPANY_ASSOCIATIONS on CUSTOMER_COMPANY_ASSOCIATIONS.ID_CUSTOMER = CUSTOMERS.ID
WHERE {0}.{2} IN 
	(SELECT {3} FROM {4} WHERE {5} = {6}) 
	AND {7}
	(
        ",
                        eudConfigTableName,
                        eudCustomerIdentifierColumn,
                        eudViewableStatusColumn,
                        eudCustomerStatusIdentifierColumn,
                        eudDisplayStatusTableName,
                        eudConfigIdentifierColumn,
                        endUserDesktopIdentifier,
                        fromServiceCatalog ? string.Format("{0}.FROM_SERVICE_CATALOG = 1 AND", eudConfigTableName) : string.Empty);
                }

                // Tracks whether a branch has been written, so that "OR" goes between branches and
                // never before the first one. Department plus location gives "CUSTOMERS.DEPT =
                // '...'", then "OR", then "CUSTOMERS.LOCATION = '...'", each on its own line.
                bool firstStatementAdded = false;

                if (workItemType == EntityTypes.CI)
                {
                    // For configuration items, the current customer is always one of the branches,
                    // so their own items are included.
                    sql.AppendLine("CUSTOMERS.ID = " + currentCustomer.Identifier.ToString());
                    firstStatementAdded = true;
                }

                // Matches through the joined association rows, using the identifiers of every
                // company in the current customer's Companies list, for example
                // "CUSTOMER_COMPANY_ASSOCIATIONS.ID_COMPANY in (3,8)".
                if (currentCustomer.AllowedToViewCompanyIncidents && currentCustomer.Companies.Count > 0)
                {
                    if (firstStatementAdded)
                        sql.AppendLine("OR");
                    firstStatementAdded = true;

                    List<string> companyIdStrings = new List<string>(currentCustomer.Companies.Count);

                    foreach (Company company in currentCustomer.Companies)
                    {
                        companyIdStrings.Add(company.Identifier.ToString());
                    }

                    sql.AppendLine(
                        string.Format("CUSTOMER_COMPANY_ASSOCIATIONS.ID_COMPANY in ({0})",
                            string.Join(",", companyIdStrings.ToArray())));
                }

                if (currentCustomer.AllowedToViewDepartmentIncidents && !String.IsNullOrEmpty(currentCustomer.Department))
                {
                    if (firstStatementAdded)
                        sql.AppendLine("OR");

                    // Single quotes are doubled so the value stays inside the SQL literal. A
                    // department named "Dept's" becomes 'Dept''s'.
                    sql.AppendLine(string.Format("CUSTOMERS.DEPT = '{0}'", currentCustomer.Department.Replace("'", "''")));
                    firstStatementAdded = true;
                }

                if (currentCustomer.AllowedToViewLocationIncidents && !String.IsNullOrEmpty(currentCustomer.Location))
                {
                    if (firstStatementAdded)
                        sql.AppendLine("OR");

                    sql.AppendLine(string.Format("CUSTOMERS.LOCATION = '{0}'", currentCustomer.Location.Replace("'", "''")));
                    firstStatementAdded = true;
                }

                // Matches through the joined CUSTOMER_GROUPS rows, using the identifiers of every
                // group of the current customer.
                if (currentCustomer.AllowedToViewAssociatedGroupsIncidents && currentCustomer.Groups.Count > 0)
                {
                    if (firstStatementAdded)
                        sql.AppendLine("OR");

                    List<string> groupIdStrings = new List<string>(currentCustomer.Groups.Count);

                    foreach (Group group in currentCustomer.Groups)
                    {
                        groupIdStrings.Add(group.Identifier.ToString());
                    }

                    sql.AppendLine(
                        string.Format("CUSTOMER_GROUPS.ID_GROUP in ({0})",
                            string.Join(",", groupIdStrings.ToArray())));
                }

                // Closes the parenthesis opened by whichever SQL shape was chosen.
                sql.Append(")");

                IDataReader reader = null;
                CustomerCollection customerWorkList = new CustomerCollection();
                try
                {
                    // All values are literals here, so no parameters are registered or cleared.
                    // Executing inside the try ensures the reader is closed even if population
                    // fails.
                    DataAccessService.Execute(CommandType.Text, sql.ToString(), out reader);
                    if (reader != null && reader.Read())
                    {
                        // populate in data
                        customerWorkList.IsLoading = true;
                        Customer customerFromReader = null;
                        do
                        {
                            // The LEFT OUTER joins to groups and associations can repeat a
                            // customer across rows. The DISTINCT in the SELECT removes repeats
                            // whose six selected columns are identical.
                            customerFromReader = new Customer(DataAccessHelper.GetValueFromReader(reader, ID_COLUMN, 0), customerLoadSpan);
                            customerWorkList.Add(LoadFromReader(customerFromReader, reader));
                        } while (reader.Read());
                        customerWorkList.IsLoading = false;
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
                return customerWorkList;
            }

            // When the guard fails, no query runs and an empty collection is returned.
            return new CustomerCollection();
        }

        #endregion Get
        internal CustomerCollection GetServiceContractCustomers(ServiceContract serviceContract, CustomerLoadSpan loadSpan)
        {
            // Force joining of Customers and Service Contract Customers

            EntityQuery query = new EntityQuery();
            // The INNER JOIN keeps only customers with a row in SERVICE_CONTRACT_CUSTOMERS, and
            // the condition narrows those rows to the given contract.
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                "SERVICE_CONTRACT_CUSTOMERS",
                ID_CUSTOMER_COLUMN,
                CustomerProvider.DataDefinitions.CUSTOMERS_TABLE,
                ID_COLUMN));
            query.CustomWhereCondition = string.Format("{0}.{1} = @serviceContractIdentifier",
                "SERVICE_CONTRACT_CUSTOMERS",
                "ID_SERVICE_CONTRACT");

            try
            {
                DataAccessService.AddParameter(
                    "@serviceContractIdentifier",
                    ServiceContractProvider.DataDefinitions.ServiceContractCustomersServiceContractIdentifierColumn,
                    serviceContract.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads a contract's contacts of one contact type. The enum is cast to int, so the
        /// parameter carries its numeric value.
        /// </summary>
        internal CustomerCollection GetServiceContractCustomerContacts(ServiceContract serviceContract, CustomerLoadSpan loadSpan, ServiceContractContactType serviceContractContactType)
        {
            EntityQuery query = new EntityQuery();
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                "SERVICE_CONTRACT_CUSTOMER_CONTACTS",
                ID_CUSTOMER_COLUMN,
                CUSTOMERS_TABLE,
                ID_COLUMN));
            query.CustomWhereCondition = string.Format("{0}.{1} = @serviceContractIdentifier AND {0}.{2} = @serviceContractContactType",
                "SERVICE_CONTRACT_CUSTOMER_CONTACTS",
                "ID_SERVICE_CONTRACT",
                "CONTACT_TYPE");

            try
            {
                DataAccessService.AddParameter(
                    "@serviceContractIdentifier",
                    ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn,
                    serviceContract.Identifier);

                DataAccessService.AddParameter(
                    "@serviceContractContactType",
                    ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn,
                    (int)serviceContractContactType);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Template counterpart of GetServiceContractCustomerContacts, using the template contacts
        /// table and its own column definitions for both parameters.
        /// </summary>
        internal CustomerCollection GetServiceContractTemplateCustomerContacts(ServiceContractTemplate serviceContractTemplate, CustomerLoadSpan loadSpan, ServiceContractContactType serviceContractContactType)
        {
            EntityQuery query = new EntityQuery();
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                "SERVICE_CONTRACT_TEMPLATE_CUSTOMER_CONTACTS",
                ID_CUSTOMER_COLUMN,
                CUSTOMERS_TABLE,
                ID_COLUMN));
            query.CustomWhereCondition = string.Format("{0}.{1} = @serviceContractTemplateIdentifier AND {0}.{2} = @serviceContractContactType",
                "SERVICE_CONTRACT_TEMPLATE_CUSTOMER_CONTACTS",
                "ID_SERVICE_CONTRACT_TEMPLATE",
                "CONTACT_TYPE");

            try
            {
                DataAccessService.AddParameter(
                    "@serviceContractTemplateIdentifier",
                    ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn,
                    serviceContractTemplate.Identifier);

                DataAccessService.AddParameter(
                    "@serviceContractContactType",
                    ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn,
                    (int)serviceContractContactType);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the customers of the specified company
        /// </summary>
        /// <param name="company">Company to load customers for</param>
        /// <param name="loadSpan">Load Span</param>
        /// <returns>List of customers that belong to the company</returns>
        internal CustomerCollection GetCompanysCustomers(Company company, CustomerLoadSpan loadSpan)
        {
            // Force joining of Customers and Customer Company Associations
            EntityQuery query = new EntityQuery();
            // Always joins through the association table, whatever UseMultiLevelCompanies says,
            // unlike Get(Company, ...). Customers are matched only by their association rows.
            query.Joins.Add(string.Format("INNER JOIN {0} ON {0}.{1} = {2}.{3}",
                CompanyProvider.DataDefinitions.CUSTOMER_COMPANY_ASSOCIATIONS_TABLE,
                ID_CUSTOMER_COLUMN,
                CustomerProvider.DataDefinitions.CUSTOMERS_TABLE,
                ID_COLUMN));
            query.CustomWhereCondition = string.Format("{0}.{1} = @companyIdentifier",
                CompanyProvider.DataDefinitions.CUSTOMER_COMPANY_ASSOCIATIONS_TABLE,
                ID_COMPANY_COLUMN);

            try
            {
                DataAccessService.AddParameter(
                    "@companyIdentifier",
                    CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn,
                    company.Identifier);

                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #region Helpers
        /// <summary>
        /// Builds the operator-and-literal suffix that follows COMPANY_NAME. "%" and "*" are
        /// removed so the value adds no wildcards of its own, and quotes are doubled so they stay
        /// inside the literal. Contains with "ab*c'd" gives " LIKE '%abc''d%'" and a line break.
        /// </summary>
        private string ResolveCompanySearchFilter(EntityQuery.SearchFilterCriteria filter)
        {
            StringBuilder sb = new StringBuilder();
            switch (filter.Condition)
            {
                case EntityQuery.SearchFilterCondition.Contains:
                    sb.Append(" LIKE '%");
                    sb.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.AppendLine("%'");
                    break;
                case EntityQuery.SearchFilterCondition.StartsWith:
                    sb.Append(" LIKE '");
                    sb.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.AppendLine("%'");
                    break;
                case EntityQuery.SearchFilterCondition.EndsWith:
                    sb.Append(" LIKE '%");
                    sb.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                    sb.AppendLine("'");
                    break;
                // "Is" produces an equality only for string values. For a non-string value, or any
                // condition not listed, the method returns an empty string.
                case EntityQuery.SearchFilterCondition.Is:
                    if (filter.Value is String)
                    {
                        sb.Append(" = '");
                        sb.Append(filter.Value.ToString().Replace("%", "").Replace("*", "").Replace("'", "''"));
                        sb.AppendLine("'");
                    }
                    break;
            }
            return sb.ToString();
        }

        #region GetCountXXX Methods
        /// <summary>
        /// Counts the rows GetForCustomerSelect would load. The caller's query is changed in place
        /// in the same way: the deletion filter is assigned, "Company.Name" filters are moved into
        /// raw SQL, and the company joins are added.
        /// </summary>
        internal int GetCountForCustomerSelect(EntityQuery query)
        {
            // if the query is null
            if (query == null)
                query = new EntityQuery();

            query.CustomWhereCondition = string.Format("{0}.{1} != 1 ", CustomerProvider.DataDefinitions.CUSTOMERS_TABLE, CustomerProvider.DataDefinitions.PENDING_DELETION_COLUMN);

            // hunt for company name filter and remove it from the search filter list
            bool hasCompanyNameFilter = false;
            List<EntityQuery.SearchFilter> companyNameFiltersToRemove = new List<EntityQuery.SearchFilter>();
            foreach (EntityQuery.SearchFilter filter in query.SearchFilters)
            {
                if (filter as EntityQuery.SearchFilterCriteria != null
                    && (filter as EntityQuery.SearchFilterCriteria).PropertyName == "Company.Name")
                {
                    hasCompanyNameFilter = true;
                    companyNameFiltersToRemove.Add(filter);
                    query.CustomWhereCondition = string.Format("{0}{1}{2}.{3}{4}", query.CustomWhereCondition, (query.CustomWhereCondition.Length > 0) ? " AND " : string.Empty, CompanyProvider.DataDefinitions.COMPANIES_TABLE, "COMPANY_NAME", ResolveCompanySearchFilter(filter as EntityQuery.SearchFilterCriteria));
                }
            }

            foreach (EntityQuery.SearchFilter filterToRemove in companyNameFiltersToRemove)
            {
                query.SearchFilters.Remove(filterToRemove);
            }

            if (hasCompanyNameFilter)
            {
                query.Joins.Add(" LEFT OUTER JOIN " + CUSTOMER_COMPANY_ASSOCIATIONS_TABLE + " ON " + DataDefinitions.CUSTOMERS_TABLE + "." + DataDefinitions.ID_COLUMN + " = " + DataDefinitions.CUSTOMER_COMPANY_ASSOCIATIONS_TABLE + "." + DataDefinitions.ID_CUSTOMER_COLUMN);
                query.Joins.Add(" LEFT OUTER JOIN " + CompanyProvider.DataDefinitions.COMPANIES_TABLE + " ON " + DataDefinitions.CUSTOMER_COMPANY_ASSOCIATIONS_TABLE + "." + DataDefinitions.ID_COMPANY_COLUMN + " = " + CompanyProvider.DataDefinitions.COMPANIES_TABLE + "." + CompanyProvider.DataDefinitions.ID_COLUMN);
            }



            StringBuilder sql = new StringBuilder();

            // Counting the customer ID column produces a single scalar. Every join and condition
            // that follows is applied to the customers table.
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", CUSTOMERS_TABLE, ID_COLUMN);
            // The join text and the WHERE text come from the query, through the DataDefinitions
            // callbacks that add joins for property names and resolve property names to columns.
            sql.Append(query.GetJoinStatement(DataDefinitions.AddJoinsForPropertyName));
            sql.Append(query.GetResolvedWhereClause(DataDefinitions.ResolvePropertyName));

            // The scalar is unboxed directly to int, so it must come back as an int or the cast
            // throws InvalidCastException.
            return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql.ToString(), 30);
        }

        #endregion
        #endregion
        #endregion
        
        #region DataDefinitions Inner Class
        /// <summary>
        /// "new" hides the inherited nested DataDefinitions. Within this class, the unqualified
        /// name therefore refers to this class, which adds the group member table constants and
        /// inherits everything else from CustomerProvider.DataDefinitions.
        /// </summary>
        private new class DataDefinitions : CustomerProvider.DataDefinitions
        {
            #region GroupMembers
            /// <summary>
            /// The name of the group members table
            /// </summary>
            public const string GroupMembersTable = "CUSTOMER_GROUPS";

            /// <summary>
            /// Group Members table member identifier
            /// </summary>
            public const string GroupMembersMemberIdentifier = "CUSTOMER_GROUPS.ID_MEMBER";

            /// <summary>
            /// GroupMembers table group identifier
            /// </summary>
            public const string GroupMembersGroupIdentifier = "CUSTOMER_GROUPS.ID_GROUP";

            /// <summary>
            /// The column locator data for the groups identifier field 
            /// </summary>
            public static readonly ColumnInfo GroupIdentifierColumn = new ColumnInfo(GroupMembersGroupIdentifier, ParameterType.Int32);
            #endregion

        }
        #endregion
    }
}
