/*
 * Reads and writes customer rows and their link tables through one shared DataAccessService, whose
 * parameter list is common to every method here. Each method follows the same pattern: validate
 * the inputs where it does so, build SQL text with table and column names filled in, add the named
 * parameters, execute, then clear the parameters in a finally block so the next command starts
 * with an empty list. The nested DataDefinitions class supplies the table names, column names and
 * ColumnInfo typing. Its three Resolve methods map each others-to-notify container type to its own
 * table, key column and parameter type. The add and remove methods for others to notify use those
 * mappings.
 */
using System.Data;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers {
    class CustomerProvider : CustomerProviderBase {
        /// <summary>
        ///   Delete the specified entity.
        /// </summary>
        internal void Delete(Customer customer) {
            // Validation runs before any parameter is added, so a rejected customer leaves the
            // shared parameter list untouched.
            ValidateEntity(customer, "customer");

            object affectedRowCount;
            // After formatting, the lookup reads "SELECT @intID=ID FROM CUSTOMERS WHERE ID =
            // @identifier" and the delete reads "DELETE FROM CUSTOMERS WHERE ID = @identifier".
            // The whole batch runs as one command, so the reference check and the delete happen in
            // the same round trip. The final SELECT reports 0 when the customer is still
            // referenced and 1 after the row is removed.
            string deleteSQL = string.Format(
              @"DECLARE @intID int;
                SELECT @intID={0} FROM {1} WHERE {2} = @identifier;
                -- Delete the specified record, and return the number of rows modified
                IF @intID IS NOT NULL
                BEGIN
                    -- Don't allow deletion of the customer entry if it is used by an incident
                    -- or asset, survey, or company.
                    IF ( @intID IN ( SELECT ID_CUSTOMER FROM INCIDENTS WHERE ID_CUSTOMER IS NOT NULL )
                        OR @intID IN ( SELECT ID_CUSTOMER FROM INCIDENT_CUSTOMERS WHERE ID_CUSTOMER IS NOT NULL )
                        OR @intID IN ( SELECT ID_ASSET_OWNERS FROM ASSET_OWNERS WHERE ID_ASSET_OWNERS IS NOT NULL )
                        OR @intID IN ( SELECT ID_RECIPIENT FROM cSurvey.dbo.REQUEST WHERE ID_RECIPIENT IS NOT NULL )
                        OR @intID IN (SELECT ID_CUSTOMER FROM COMPANIES WHERE ID_CUSTOMER IS NOT NULL)
                        OR @intID IN (SELECT ID_CUSTOMER FROM CHANGES WHERE ID_CUSTOMER IS NOT NULL))
                    BEGIN
                        SELECT 0
                    END
                    ELSE
                    BEGIN
                        -- When a customer is deleted it needs to be removed from others to notify because there can only be one cascade delete
                        DELETE FROM {3} WHERE {4} = @identifier;
                        -- Group Membership is deleted by CascadeDelete on the Foreign Key
                        -- The customer is deleted from Others to Notify by CascadeDelete on the Foreign Key
                        -- The customer is deleted from Customer Custom Fields by CascadeDelete on the Foreign Key
                        SELECT 1
                    END
                END",
              "ID", "CUSTOMERS", "ID", "CUSTOMERS", "ID");

            try {
                // This single parameter serves both the lookup and the delete inside the batch,
                // because both use @identifier.
                DataAccessService.AddParameter(
                  "@identifier", DataDefinitions.IdentifierColumn, customer.Identifier);
                // affectedRowCount receives the value selected at the end of the batch, not a
                // count of rows changed by the DELETE. The check below treats it as a flag.
                DataAccessService.Execute(CommandType.Text, deleteSQL.ToString(), out affectedRowCount);

                // For example, a customer still named in CHANGES.ID_CUSTOMER makes the batch
                // select 0. That becomes a FenvoliaConstraintException, and the row is left in
                // place.
                if ((int) affectedRowCount == 0) {
                    throw new FenvoliaConstraintException("Customer entity could not be deleted becuase it is referenced by other entities");
                }
            }
            finally {
                // The parameters are cleared even when the constraint exception is thrown. Without
                // this, @identifier would linger and be sent with the next command on the shared
                // service.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        ///   Adds an Other to Notify customer to the respective customer's list of "Others to Notify."
        /// </summary>
        /// <param name = "othersToNotifyContainer">The container for which to add the OTN.</param>
        /// <param name = "customer">Customer to add.</param>
        internal void AddOtherToNotify(IOthersToNotifyContainer othersToNotifyContainer, Customer customer) {
            // The "as" cast yields null for a container that is not an EntityBase, and that null
            // is what ValidateEntity receives.
            ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");
            ValidateEntity(customer, "customer");

            // The built statement keys the row on the container's own identifier column plus
            // ID_CUSTOMER_OTN. For example, incident 42 and customer 7 give "INSERT INTO
            // INCIDENT_OTHERS_TO_NOTIFY ( ID_INCIDENT, ID_CUSTOMER_OTN ) VALUES (
            // @otherToNotifyContainerIdentifier, @otherToNotifyCustomerIdentifier )", bound to 42
            // and 7.
            StringBuilder queryBuilder = new StringBuilder("INSERT INTO ");
            queryBuilder.Append(DataDefinitions.ResolveOtnTableName(othersToNotifyContainer));
            queryBuilder.Append(" ( ");
            queryBuilder.Append(DataDefinitions.ResolveOtnIdentifierColumnName(othersToNotifyContainer));
            queryBuilder.Append(", ");
            queryBuilder.Append(DataDefinitions.OtherToNotifyCustomerIdentifier);
            queryBuilder.Append(" ) VALUES ( @otherToNotifyContainerIdentifier, @otherToNotifyCustomerIdentifier )");

            try {
                // The ColumnInfo comes from the same type test as the table and column names, so
                // the parameter type follows whichever container type matched.
                DataAccessService.AddParameter("@otherToNotifyContainerIdentifier",
                                               DataDefinitions.ResolveOtnColumnInfo(othersToNotifyContainer),
                                               othersToNotifyContainer.Identifier);
                DataAccessService.AddParameter("@otherToNotifyCustomerIdentifier",
                                               DataDefinitions.OtherToNotifyCustomerIdentifierColumn,
                                               customer.Identifier);

                DataAccessService.Execute(CommandType.Text, queryBuilder.ToString());
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        ///   Removes an OTN to an Othertable.
        /// </summary>
        internal void RemoveOtherToNotify(IOthersToNotifyContainer othersToNotifyContainer, Customer customer) {
            // This is the inverse of AddOtherToNotify. It builds its names from the same Resolve
            // calls, so it targets the same table and columns that the insert used.
            ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");
            ValidateEntity(customer, "customer");

            // Both conditions are required, so only the one container-and-customer pair is
            // removed. For example, incident 42 and customer 7 delete just the row holding 42 and
            // 7, and leave other customers notified on incident 42.
            var queryBuilder = new StringBuilder("DELETE FROM ");
            queryBuilder.Append(DataDefinitions.ResolveOtnTableName(othersToNotifyContainer));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(DataDefinitions.ResolveOtnIdentifierColumnName(othersToNotifyContainer));
            queryBuilder.Append(" = @otherToNotifyContainerIdentifier AND ");
            queryBuilder.Append(DataDefinitions.OtherToNotifyCustomerIdentifier);
            queryBuilder.Append(" = @otherToNotifyCustomerIdentifier");

            try {
                DataAccessService.AddParameter("@otherToNotifyContainerIdentifier",
                                               DataDefinitions.ResolveOtnColumnInfo(othersToNotifyContainer),
                                               othersToNotifyContainer.Identifier);
                DataAccessService.AddParameter("@otherToNotifyCustomerIdentifier",
                                               DataDefinitions.OtherToNotifyCustomerIdentifierColumn,
                                               customer.Identifier);

                DataAccessService.Execute(CommandType.Text, queryBuilder.ToString());
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Clears the whole others-to-notify list of one container. The WHERE clause filters only
        /// on the container key, so every customer linked to that container is removed.
        /// </summary>
        internal void RemoveOthersToNotify(IOthersToNotifyContainer othersToNotifyContainer) {
            ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");

            // No customer condition is appended here, which is the difference from
            // RemoveOtherToNotify.
            string deleteSQL = "DELETE FROM " + DataDefinitions.ResolveOtnTableName(othersToNotifyContainer) +
                               " WHERE " + DataDefinitions.ResolveOtnIdentifierColumnName(othersToNotifyContainer) +
                               " = @otherToNotifyContainerIdentifier";

            try {
                DataAccessService.AddParameter("@otherToNotifyContainerIdentifier",
                                               DataDefinitions.ResolveOtnColumnInfo(othersToNotifyContainer),
                                               othersToNotifyContainer.Identifier);

                DataAccessService.Execute(CommandType.Text, deleteSQL.ToString());
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes the customer wherever it appears as the notified party in the customer list.
        /// Passing a Customer to ResolveOtnTableName always yields CUSTOMER_OTHERS_TO_NOTIFY, so
        /// other containers' tables are not touched by this method.
        /// </summary>
        internal void RemoveCustomerFromOthersToNotify(Customer customer) {
            ValidateEntity(customer, "customer");

            // The column is written as a literal, which matches the value of
            // OtherToNotifyCustomerIdentifier. Rows are matched on the notified customer, not on
            // the owning ID_CUSTOMER.
            string deleteSQL = "DELETE FROM " + DataDefinitions.ResolveOtnTableName(customer) +
                               " WHERE ID_CUSTOMER_OTN = @otherToNotifyCustomerIdentifier";

            try {
                DataAccessService.AddParameter("@otherToNotifyCustomerIdentifier",
                                               DataDefinitions.OtherToNotifyCustomerIdentifierColumn,
                                               customer.Identifier);

                DataAccessService.Execute(CommandType.Text, deleteSQL.ToString());
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Looks for another customer whose LOGIN equals this customer's login, ignoring case.
        /// Returns that customer, or null when there is none.
        /// </summary>
        internal Customer GetDuplicateLoginEntry(Customer customer, CustomerLoadSpan loadSpan) {
			ValidateEntity(customer, "customer", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();

            // Formatted, the condition reads "CUSTOMERS.ID != @identifier AND
            // LOWER(CUSTOMERS.LOGIN) = LOWER(@Login)". The ID test keeps the customer from
            // matching its own row. For example, customer 5 logging in as "JSmith" matches row 9
            // holding "jsmith", but not row 5.
            query.CustomWhereCondition = string.Format("{0}.{1} != @identifier AND LOWER({0}.{2}) = LOWER(@Login)",
                                   "CUSTOMERS",
                                   "ID",
                                   "LOGIN");
            try {
                // The parameters are added before the shared private overload builds and runs the
                // query, so @identifier and @Login are bound when the reader executes.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, customer.Identifier);
                DataAccessService.AddParameter("@Login", DataDefinitions.LoginColumn, customer.Login);

                // This resolves to the private overload below, because the argument types are
                // (CustomerLoadSpan, EntityQuery).
                return GetDuplicateLoginEntry(loadSpan, query);
            }
            finally {
                // The private overload also clears the parameters. Clearing again here leaves the
                // list empty even if the call fails before reaching that finally.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Same duplicate test as GetDuplicateLoginEntry, applied to SECONDARY_LOGIN and bound to
        /// the customer's SecondaryLogin.
        /// </summary>
        internal Customer GetDuplicateSecondaryLoginEntry(Customer customer, CustomerLoadSpan loadSpan) {
			ValidateEntity(customer, "customer", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

			
			EntityQuery query = new EntityQuery();

            // Only the column and parameter names differ from the primary login condition. The
            // self-exclusion on ID and the case folding with LOWER are the same.
            query.CustomWhereCondition = string.Format("{0}.{1} != @identifier AND LOWER({0}.{2}) = LOWER(@SecondaryLogin)",
                                                       "CUSTOMERS",
                                                       "ID",
                                                       "SECONDARY_LOGIN");
            try {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, customer.Identifier);
                DataAccessService.AddParameter("@SecondaryLogin", DataDefinitions.SecondaryLoginColumn, customer.SecondaryLogin);

                return GetDuplicateLoginEntry(loadSpan, query);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Shared by both duplicate lookups. It runs the prepared query and turns only the first
        /// returned row, if any, into a Customer. Further matches are ignored.
        /// </summary>
        private Customer GetDuplicateLoginEntry(CustomerLoadSpan loadSpan, EntityQuery query) {
            IDataReader reader = null;

            try {
                reader = GetReader(loadSpan, query);

                // A null reader and an empty result both end in a null return.
                if (reader != null && reader.Read()) {
                    // The entity is created from the row's ID value and the caller's load span
                    // first. LoadFromReader then fills the remaining fields from the same row,
                    // while the reader is still positioned on it.
                    Customer duplicateCustomer = new Customer(DataAccessHelper.GetValueFromReader(reader,
                                                                                                  "ID",
                                                                                                  0), loadSpan);
                    return LoadFromReader(duplicateCustomer, reader);
                }

                return null;
            }
            finally {
                // The parameters are cleared before the reader is closed, in the same finally.
                // Both steps happen whether a customer is returned, null is returned or an
                // exception is raised.
                DataAccessService.ClearParameters();

                if (reader != null) {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Finds an existing customer with exactly the given first name, last name and email. The
        /// customer argument is used only as the source of those three values and of the load span.
        /// </summary>
        internal Customer GetCustomerByFirstLastEmail(Customer customer) {
            // The span is built from the incoming customer's load span and serves both the query
            // and the returned Customer, so either result carries the same span.
            CustomerLoadSpan span = new CustomerLoadSpan(customer.LoadSpan);

            EntityQuery query = new EntityQuery();
            StringBuilder conditionBuilder = new StringBuilder();
            conditionBuilder.Append("FNAME");
            conditionBuilder.Append(" = @fname AND ");
            conditionBuilder.Append("LNAME");
            conditionBuilder.Append(" = @lname AND ");
            conditionBuilder.Append("EMAIL");
            conditionBuilder.Append(" = @email AND ");
            // Rows marked PENDING_DELETION = 1 are excluded. A row whose PENDING_DELETION is NULL
            // also fails the != test under SQL comparison rules, so it is not returned either.
            conditionBuilder.Append("PENDING_DELETION");
            conditionBuilder.Append(" != 1");

            query.CustomWhereCondition = conditionBuilder.ToString();

            try {
                DataAccessService.AddParameter("@fname", DataDefinitions.FirstNameColumn, customer.FirstName);
                DataAccessService.AddParameter("@lname", DataDefinitions.LastNameColumn, customer.LastName);
                DataAccessService.AddParameter("@email", DataDefinitions.EmailAddressColumn, customer.EmailAddress);

                CustomerCollection matchingCustomers = LoadCollection(span, query);
                // The result is never null. With two matches the first one loaded is returned, and
                // with none a new Customer with identifier 0 is returned, so callers must test the
                // identifier rather than test for null.
                return matchingCustomers.Count > 0 ? matchingCustomers[0] : new Customer(0, span);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Links a customer to a service contract by inserting one row into
        /// SERVICE_CONTRACT_CUSTOMERS. Unlike the methods above, neither argument is passed through
        /// ValidateEntity.
        /// </summary>
        internal void AddServiceContractCustomer(ServiceContract serviceContract, Customer customer) {
            string sql = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_serviceContract, @id_customer)",
                                       "SERVICE_CONTRACT_CUSTOMERS",
                                       "ID_SERVICE_CONTRACT",
                                       "ID_CUSTOMER");
            try {
                // Both ColumnInfo values come from ServiceContractProvider.DataDefinitions,
                // because the link table belongs to the service contract side.
                DataAccessService.AddParameter("@id_serviceContract",
                                               ServiceContractProvider.DataDefinitions.ServiceContractCustomersServiceContractIdentifierColumn,
                                               serviceContract.Identifier);
                DataAccessService.AddParameter("@id_customer",
                                               ServiceContractProvider.DataDefinitions.ServiceContractCustomersCustomerIdentifierColumn,
                                               customer.Identifier);
                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes only the row matching both identifiers. The table and column names are the same
        /// as in AddServiceContractCustomer, so the two methods stay symmetric.
        /// </summary>
        internal void RemoveServiceContractCustomer(ServiceContract serviceContract, Customer customer) {
            string sql = string.Format(
                "DELETE FROM {0} WHERE {1}=@id_serviceContract AND {2}=@id_customer",
                "SERVICE_CONTRACT_CUSTOMERS",
                "ID_SERVICE_CONTRACT",
                "ID_CUSTOMER");
            try {
                DataAccessService.AddParameter("@id_serviceContract",
                                               ServiceContractProvider.DataDefinitions.ServiceContractCustomersServiceContractIdentifierColumn,
                                               serviceContract.Identifier);
                DataAccessService.AddParameter("@id_customer",
                                               ServiceContractProvider.DataDefinitions.ServiceContractCustomersCustomerIdentifierColumn,
                                               customer.Identifier);
                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }


        /// <summary>
        /// Records the customer as a contact of a service contract under one contact type. The same
        /// customer may therefore appear once for each type.
        /// </summary>
        internal void AddServiceContractCustomerContact(ServiceContract serviceContract, Customer customer, ServiceContractContactType serviceContractContactType) {
            string sql = string.Format(
                "INSERT INTO {0} ({1}, {2}, {3}) VALUES (@id_serviceContract, @id_customer, @serviceContractContactType)",
                "SERVICE_CONTRACT_CUSTOMER_CONTACTS",
                "ID_SERVICE_CONTRACT",
                "ID_CUSTOMER",
                "CONTACT_TYPE");

            try {
                DataAccessService.AddParameter("@id_serviceContract",
                                               ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn,
                                               serviceContract.Identifier);
                DataAccessService.AddParameter("@id_customer",
                                               ServiceContractProvider.DataDefinitions.ServiceContractCustomerContactsCustomerIdentifierColumn,
                                               customer.Identifier);
                // The enum is written as its integer value, so stored rows depend on the numeric
                // values of ServiceContractContactType.
                DataAccessService.AddParameter("@serviceContractContactType",
                                               ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn,
                                               (int) serviceContractContactType);

                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// The contact type is part of the match. Removing one type leaves the same customer's rows
        /// for other contact types on that contract.
        /// </summary>
        internal void RemoveServiceContractCustomerContact(ServiceContract serviceContract, Customer customer, ServiceContractContactType serviceContractContactType) {
            string sql = string.Format(
                "DELETE FROM {0} WHERE {1}=@id_serviceContract AND {2}=@id_customer AND {3}=@serviceContractContactType",
                "SERVICE_CONTRACT_CUSTOMER_CONTACTS",
                "ID_SERVICE_CONTRACT",
                "ID_CUSTOMER",
                "CONTACT_TYPE");

            try {
                DataAccessService.AddParameter("@id_serviceContract",
                                               ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn,
                                               serviceContract.Identifier);
                DataAccessService.AddParameter("@id_customer",
                                               ServiceContractProvider.DataDefinitions.ServiceContractCustomerContactsCustomerIdentifierColumn,
                                               customer.Identifier);
                DataAccessService.AddParameter("@serviceContractContactType",
                                               ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn,
                                               (int)serviceContractContactType);

                DataAccessService.Execute(CommandType.Text, sql);
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Mirrors AddServiceContractCustomerContact for templates, writing to
        /// SERVICE_CONTRACT_TEMPLATE_CUSTOMER_CONTACTS and keying on ID_SERVICE_CONTRACT_TEMPLATE.
        /// </summary>
        internal void AddServiceContractTemplateCustomerContact(ServiceContractTemplate serviceContractTemplate, Customer customer, ServiceContractContactType serviceContractContactType) {
            string sql = string.Format(
                "INSERT INTO {0} ({1}, {2}, {3}) VALUES (@id_serviceContractTemplate, @id_customer, @serviceContractContactType)",
                "SERVICE_CONTRACT_TEMPLATE_CUSTOMER_CONTACTS",
                "ID_SERVICE_CONTRACT_TEMPLATE",
                "ID_CUSTOMER",
                "CONTACT_TYPE");

            try {
                // The template's identifier is bound with the template-specific ColumnInfo values
                // from ServiceContractProvider.DataDefinitions, not with the contract ones.
                DataAccessService.AddParameter("@id_serviceContractTemplate",
                                               ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn,
                                               serviceContractTemplate.Identifier);
                DataAccessService.AddParameter("@id_customer",
                                               ServiceContractProvider.DataDefinitions.ServiceContractTemplateCustomerContactsCustomerIdentifierColumn,
                                               customer.Identifier);
                DataAccessService.AddParameter("@serviceContractContactType",
                                               ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn,
                                               (int)serviceContractContactType);

                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Deletes only the row whose template, customer and integer contact type all match the
        /// arguments.
        /// </summary>
        internal void RemoveServiceContractTemplateCustomerContact(ServiceContractTemplate serviceContractTemplate, Customer customer, ServiceContractContactType serviceContractContactType) {
            string sql = string.Format(
                "DELETE FROM {0} WHERE {1}=@id_serviceContractTemplate AND {2}=@id_customer AND {3}=@serviceContractContactType",
                "SERVICE_CONTRACT_TEMPLATE_CUSTOMER_CONTACTS",
                "ID_SERVICE_CONTRACT_TEMPLATE",
                "ID_CUSTOMER",
                "CONTACT_TYPE");

            try {
                DataAccessService.AddParameter("@id_serviceContractTemplate",
                                               ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn,
                                               serviceContractTemplate.Identifier);
                DataAccessService.AddParameter("@id_customer",
                                               ServiceContractProvider.DataDefinitions.ServiceContractTemplateCustomerContactsCustomerIdentifierColumn,
                                               customer.Identifier);
                DataAccessService.AddParameter("@serviceContractContactType",
                                               ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn,
                                               (int)serviceContractContactType);

                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        ///   Adds an M2M between the given Customer and the provided company
        /// </summary>
        internal void AddCompanyCustomer(Company company, Customer customer) {
            // The table and customer column come from this class's DataDefinitions, while the
            // company column is written as the literal "ID_COMPANY".
            string sql = string.Format("INSERT INTO {0} ({1}, {2}) VALUES (@id_company, @id_customer)",
                                       DataDefinitions.CustomerCompanyAssociationsTable,
                                       "ID_COMPANY",
                                       DataDefinitions.CustomerCompanyAssociationsCustomerIdentifier);
            try {
                // The company parameter's typing comes from CompanyProvider.DataDefinitions and
                // the customer's from this class, so each side of the association keeps its own
                // column definition.
                DataAccessService.AddParameter("@id_company",
                                               CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn,
                                               company.Identifier);
                DataAccessService.AddParameter("@id_customer",
                                               DataDefinitions.CustomerCompanyAssociationsCustomerIdentifierColumn,
                                               customer.Identifier);
                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }


        /// <summary>
        ///   Removes the M2M between the given customer and the provided company
        /// </summary>
        internal void RemoveCompanyCustomer(Company company, Customer customer) {
            // Uses the same table and columns as AddCompanyCustomer. Only the row pairing this
            // company with this customer is removed.
            string sql = string.Format(
                "DELETE FROM {0} WHERE {1}=@id_company AND {2}=@id_customer",
                DataDefinitions.CustomerCompanyAssociationsTable,
                "ID_COMPANY",
                DataDefinitions.CustomerCompanyAssociationsCustomerIdentifier);
            try {
                DataAccessService.AddParameter("@id_company",
                                               CompanyProvider.DataDefinitions.CustomerCompanyAssociationsCompanyIdentifierColumn,
                                               company.Identifier);
                DataAccessService.AddParameter("@id_customer",
                                               DataDefinitions.CustomerCompanyAssociationsCustomerIdentifierColumn,
                                               customer.Identifier);
                DataAccessService.Execute(CommandType.Text, sql);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        #region Nested Types

        /// <summary>
        /// The "new" modifier hides the inherited DataDefinitions name. Code in this provider
        /// therefore sees both these additions and the base definitions through the derived class.
        /// </summary>
        internal new class DataDefinitions : CustomerProviderBase.DataDefinitionsBase {
            public const string CustomerOtnTable = "CUSTOMER_OTHERS_TO_NOTIFY";
            public const string CompanyOtnTable = "COMPANY_OTHERS_TO_NOTIFY";
            public const string CategoryOtnTable = "CATEGORY_OTHERS_TO_NOTIFY";
            public const string IncidentOtnTable = "INCIDENT_OTHERS_TO_NOTIFY";
            public const string ProblemOtnTable = "PROBLEM_OTHERS_TO_NOTIFY";
            public const string ChangeOtnTable = "CHANGE_OTHERS_TO_NOTIFY";
            public const string ConfigurationItemOtnTable = "CONFIGURATION_ITEM_OTHER_CUSTOMERS_TO_NOTIFY";

            /// <summary>
            /// These static readonly initializers refer to const names declared further down. That
            /// works because consts are compile-time values; a static readonly field declared later
            /// would still be null at this point.
            /// </summary>
            public static readonly ColumnInfo CustomerOtnIdentifierColumn = new ColumnInfo(CustomerOtnIdentifier, ParameterType.Integer);
            public static readonly ColumnInfo CompanyOtnIdentifierColumn = new ColumnInfo(CompanyOtnIdentifier, ParameterType.Integer);
            public static readonly ColumnInfo CategoryOtnIdentifierColumn = new ColumnInfo(CategoryOtnIdentifier, ParameterType.Integer);
            public static readonly ColumnInfo IncidentOtnIdentifierColumn = new ColumnInfo(IncidentOtnIdentifier, ParameterType.Integer);
            public static readonly ColumnInfo ProblemOtnIdentifierColumn = new ColumnInfo(ProblemOtnIdentifier, ParameterType.Integer);
            public static readonly ColumnInfo ChangeOtnIdentifierColumn = new ColumnInfo(ChangeOtnIdentifier, ParameterType.Integer);
            public static readonly ColumnInfo ConfigurationItemOtnIdentifierColumn = new ColumnInfo(ConfigurationItemOtnIdentifier, ParameterType.Integer);

            /// <summary>
            /// The customer container's key shares the name ID_CUSTOMER with other tables, while
            /// the notified customer always sits in ID_CUSTOMER_OTN. This keeps the two customer
            /// columns apart within CUSTOMER_OTHERS_TO_NOTIFY.
            /// </summary>
            public const string CustomerOtnIdentifier = "ID_CUSTOMER";
            public const string CompanyOtnIdentifier = "ID_COMPANY";
            public const string CategoryOtnIdentifier = "ID_CATEGORY";
            public const string IncidentOtnIdentifier = "ID_INCIDENT";
            public const string ProblemOtnIdentifier = "ID_PROBLEM";
            public const string ChangeOtnIdentifier = "ID_CHANGE";
            public const string ConfigurationItemOtnIdentifier = "ID_CONFIGURATION_ITEM";
            /// <summary>
            /// All seven others-to-notify tables use this one column for the notified customer, so
            /// add and remove share a single parameter definition for it.
            /// </summary>
            public const string OtherToNotifyCustomerIdentifier = "ID_CUSTOMER_OTN";
            public static readonly ColumnInfo OtherToNotifyCustomerIdentifierColumn = new ColumnInfo(OtherToNotifyCustomerIdentifier, ParameterType.Integer);
            public const string CustomerCompanyAssociationsTable = "CUSTOMER_COMPANY_ASSOCIATIONS";
            public const string CustomerCompanyAssociationsCustomerIdentifier = "ID_CUSTOMER";
            public static readonly ColumnInfo CustomerCompanyAssociationsCustomerIdentifierColumn = new ColumnInfo(CustomerCompanyAssociationsCustomerIdentifier, ParameterType.Integer);

            /// <summary>
            /// The upper-case names that the collection provider's SQL text is written with. Each
            /// is the generated or association name above under the column's own spelling, so
            /// both always name the same column. ID_CUSTOMER, ID_COMPANY, ID_INCIDENT, ID_CHANGE
            /// and ID_PURCHASE are the same in CUSTOMER_COMPANY_ASSOCIATIONS and the three
            /// *_CURRENT_CUSTOMER_APPROVERS tables.
            /// </summary>
            public const string CUSTOMERS_TABLE = Table;
            /// <summary>
            /// Being consts, each alias compiles to the same string as the name it is set from, so
            /// changing the source value changes the alias with it.
            /// </summary>
            public const string ID_COLUMN = Identifier;
            public const string PENDING_DELETION_COLUMN = PendingDeletion;
            public const string IS_VENDOR_COLUMN = IsVendor;
            public const string IS_APPROVED_COLUMN = ApprovedToAccessEUD;
            public const string ID_COMPANY_COLUMN = CompanyIdentifier;
            public const string ID_LDAP_DEFINITION_COLUMN = LdapSyncSourceIdentifier;
            public const string ID_CUSTOMER_OTN_COLUMN = OtherToNotifyCustomerIdentifier;
            public const string CUSTOMER_COMPANY_ASSOCIATIONS_TABLE = CustomerCompanyAssociationsTable;
            public const string ID_CUSTOMER_COLUMN = CustomerCompanyAssociationsCustomerIdentifier;
            /// <summary>
            /// These approver tables and their key columns are written as literals rather than
            /// taken from another definitions class.
            /// </summary>
            public const string INCIDENT_CURRENT_CUSTOMER_APPROVERS_TABLE = "INCIDENT_CURRENT_CUSTOMER_APPROVERS";
            public const string CHANGE_CURRENT_CUSTOMER_APPROVERS_TABLE = "CHANGE_CURRENT_CUSTOMER_APPROVERS";
            public const string PURCHASE_CURRENT_CUSTOMER_APPROVERS_TABLE = "PURCHASE_CURRENT_CUSTOMER_APPROVERS";
            public const string ID_INCIDENT_COLUMN = "ID_INCIDENT";
            public const string ID_CHANGE_COLUMN = "ID_CHANGE";
            public const string ID_PURCHASE_COLUMN = "ID_PURCHASE";


            /// <summary>
            /// Each type test has a matching branch in ResolveOtnIdentifierColumnName and
            /// ResolveOtnColumnInfo, in the same order. Supporting a new container type means
            /// adding it to all three. For example, an Incident maps to INCIDENT_OTHERS_TO_NOTIFY,
            /// ID_INCIDENT and IncidentOtnIdentifierColumn. Any other container type falls through
            /// to string.Empty.
            /// </summary>
            public static string ResolveOtnTableName(IOthersToNotifyContainer otnContainer) {
                if (otnContainer is Customer)
                    return CustomerOtnTable;
                if (otnContainer is Company)
                    return CompanyOtnTable;
                if (otnContainer is Category)
                    return CategoryOtnTable;
                if (otnContainer is Incident)
                    return IncidentOtnTable;
                if (otnContainer is Problem)
                    return ProblemOtnTable;
                if (otnContainer is Change)
                    return ChangeOtnTable;
                if (otnContainer is ConfigurationItem)
                    return ConfigurationItemOtnTable;
                return string.Empty;
            }

            /// <summary>
            /// Returns the key column of the table picked by ResolveOtnTableName, so the two
            /// results must describe the same table. Only the Customer branch shares the name
            /// ID_CUSTOMER with an unrelated column, the association's customer key.
            /// </summary>
            public static string ResolveOtnIdentifierColumnName(IOthersToNotifyContainer otnContainer) {
                if (otnContainer is Customer)
                    return CustomerOtnIdentifier;
                if (otnContainer is Company)
                    return CompanyOtnIdentifier;
                if (otnContainer is Category)
                    return CategoryOtnIdentifier;
                if (otnContainer is Incident)
                    return IncidentOtnIdentifier;
                if (otnContainer is Problem)
                    return ProblemOtnIdentifier;
                if (otnContainer is Change)
                    return ChangeOtnIdentifier;
                if (otnContainer is ConfigurationItem)
                    return ConfigurationItemOtnIdentifier;
                return string.Empty;
            }

            /// <summary>
            /// Every mapped ColumnInfo is integer-typed, so all container identifiers bind as
            /// integers. A container matching none of the tests yields null.
            /// </summary>
            public static ColumnInfo ResolveOtnColumnInfo(IOthersToNotifyContainer otnContainer) {
                if (otnContainer is Customer)
                    return CustomerOtnIdentifierColumn;
                if (otnContainer is Company)
                    return CompanyOtnIdentifierColumn;
                if (otnContainer is Category)
                    return CategoryOtnIdentifierColumn;
                if (otnContainer is Incident)
                    return IncidentOtnIdentifierColumn;
                if (otnContainer is Problem)
                    return ProblemOtnIdentifierColumn;
                if (otnContainer is Change)
                    return ChangeOtnIdentifierColumn;
                if (otnContainer is ConfigurationItem)
                    return ConfigurationItemOtnIdentifierColumn;
                return null;
            }
        }

        #endregion
    }
}
