/*
 * Data access for support representatives, built on a generated base provider. It reads and writes
 * a rep's serialized roles through stored procedures, looks up a rep by email, and maintains link
 * rows that tie reps to other entities: others-to-notify lists, access to queries, charts and
 * dashboards, a rep's ordered dashboards, and service contract and template contacts. The nested
 * DataDefinitions maps an entity's runtime type to the table and column names that are pasted into
 * SQL text, while every identifier value goes in as a typed parameter. Each method adds parameters
 * to the shared DataAccessService, executes, and clears the parameters in a finally block, so one
 * command's parameters never carry over into the next.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using mivaTix.Framework.Web;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    class SupportRepresentativeProvider : Generated.SupportRepresentativeProviderBase
    {
        #region DataDefinitions class

        /// <summary>
        /// Hides the generated DataDefinitionsBase with `new` and adds the names used here; members
        /// it does not declare, such as EmailAddressColumn, are resolved from the base. The
        /// type-switch resolvers below all use `is` checks in a fixed order, so the first matching
        /// type wins.
        /// </summary>
        new internal class DataDefinitions : Generated.SupportRepresentativeProviderBase.DataDefinitionsBase
        {
            /// <summary>
            /// Stored procedure names used by SaveRoles and GetRoles.
            /// </summary>
            public const String SaveRolesStoredProcedure = "SAVE_REP_ROLES";
            public const String GetRolesStoredProcedure = "GET_ROLES_BY_REP_ID";
            /// <summary>
            /// Result column holding the rep's roles as a byte array, which GetRoles deserializes.
            /// </summary>
            public const String SupportRepresentativeRoles = "ROLES";

            #region Support Rep OTN Container Tables

            /// <summary>
            /// Link tables pairing an entity with the reps to notify, one per container type;
            /// ResolveOtnTableName picks among them.
            /// </summary>
            public const String ProblemOtnTable = "PROBLEM_OTHERS_TO_NOTIFY_REPS";
            public const String ConfigurationItemOtnTable = "CONFIGURATION_ITEM_OTHER_REPS_TO_NOTIFY";
            public const String IncidentOtnTable = "INCIDENT_OTHERS_TO_NOTIFY_REPS";
            public const String ChangeOtnTable = "CHANGE_OTHERS_TO_NOTIFY_REPS";
            public const String CompanyOtnTable = "COMPANY_OTHERS_TO_NOTIFY_REPS";
            public const String CustomerOtnTable = "CUSTOMER_OTHERS_TO_NOTIFY_REPS";
            public const String CategoryOtnTable = "CATEGORY_OTHERS_TO_NOTIFY_REPS";

            #endregion

            #region Support Rep OTN Container Column Names

            /// <summary>
            /// ColumnInfo values pair a column name with ParameterType.Int and are used to type the
            /// SQL parameters, while the matching string constants below are pasted into the SQL
            /// text.
            /// </summary>
            public static readonly ColumnInfo ProblemOtnIdentifierColumn = new ColumnInfo("ID_PROBLEM", ParameterType.Int);
            public static readonly ColumnInfo ChangeOtnIdentifierColumn = new ColumnInfo("ID_CHANGE", ParameterType.Int);
            public static readonly ColumnInfo ConfigurationItemOtnIdentifierColumn = new ColumnInfo("ID_CONFIGURATION_ITEM", ParameterType.Int);
            public static readonly ColumnInfo IncidentOtnIdentifierColumn = new ColumnInfo("ID_INCIDENT", ParameterType.Int);
            public static readonly ColumnInfo OtherToNotifyRepIdentifierColumn = new ColumnInfo("ID_REP_OTN", ParameterType.Int);
            public static readonly ColumnInfo CompanyOtnIdentifierColumn = new ColumnInfo("ID_COMPANY", ParameterType.Int);
            public static readonly ColumnInfo CustomerOtnIdentifierColumn = new ColumnInfo("ID_CUSTOMER", ParameterType.Int);
            public static readonly ColumnInfo CategoryOtnIdentifierColumn = new ColumnInfo("ID_CATEGORY", ParameterType.Int);

            /// <summary>
            /// Plain names of the same columns, for building SQL strings.
            /// </summary>
            public const String ConfigurationItemOtnIdentifier = "ID_CONFIGURATION_ITEM";
            public const String IncidentOtnIdentifier = "ID_INCIDENT";
            public const String ChangeOtnIdentifier = "ID_CHANGE";
            public const String ProblemOtnIdentifier = "ID_PROBLEM";
            public const String OtherToNotifyRepIdentifier = "ID_REP_OTN";
            public const String CompanyOtnIdentifier = "ID_COMPANY";
            public const String CustomerOtnIdentifier = "ID_CUSTOMER";
            public const String CategoryOtnIdentifier = "ID_CATEGORY";

            #endregion

            #region Support Rep Members Containers Tables and Columns

            /// <summary>
            /// Maps an access member to its rep link table: Query to REP_QUERIES, QueryChart to
            /// REP_QUERY_CHARTS, NewDashboard to REP_ACCESS_DASHBOARDS. Any other type yields
            /// String.Empty.
            /// </summary>
            public static String ResolveTableName(ISupportRepresentativeWithAccessMember member)
            {
                if (member is Query)
                {
                    return "REP_QUERIES";
                }

                if (member is QueryChart)
                {
                    return "REP_QUERY_CHARTS";
                }

                if (member is NewDashboard)
                {
                    return "REP_ACCESS_DASHBOARDS";
                }

                return String.Empty;
            }

            /// <summary>
            /// Gives the member-side key column of the table chosen by ResolveTableName, for
            /// example ID_QUERY_CHART for a QueryChart. Any other type yields String.Empty.
            /// </summary>
            public static String ResolveMemberIdentifierColumnName(ISupportRepresentativeWithAccessMember member)
            {
                if (member is Query)
                {
                    return "ID_QUERY";
                }

                if (member is QueryChart)
                {
                    return "ID_QUERY_CHART";
                }

                if (member is NewDashboard)
                {
                    return "ID_DASHBOARD";
                }

                return String.Empty;
            }

            /// <summary>
            /// Returns ID_REP for each of the three known member types and String.Empty for any
            /// other type, so callers still go through the same type check as the other two
            /// resolvers.
            /// </summary>
            public static String ResolveRepIdentifierColumnName(ISupportRepresentativeWithAccessMember member)
            {
                if (member is Query)
                {
                    return "ID_REP";
                }

                if (member is QueryChart)
                {
                    return "ID_REP";
                }

                if (member is NewDashboard)
                {
                    return "ID_REP";
                }

                return String.Empty;
            }

            #endregion
            #region General Others to Notify containers methods

            /// <summary>
            /// Resolves the name of the support rep OTN table.
            /// </summary>
            /// <param name="otnContainer">The otn container.</param>
            public static String ResolveOtnTableName(IOthersToNotifyContainer otnContainer)
            {
                // Problem, ConfigurationItem, Incident, Change, Company, Customer and Category
                // each map to their own link table; any other container yields String.Empty.
                if (otnContainer is Problem)
                {
                    return ProblemOtnTable;
                }

                if (otnContainer is ConfigurationItem)
                {
                    return ConfigurationItemOtnTable;
                }

                if (otnContainer is Incident)
                {
                    return IncidentOtnTable;
                }

                if (otnContainer is Change)
                {
                    return ChangeOtnTable;
                }

                if (otnContainer is Company)
                {
                    return CompanyOtnTable;
                }

                if (otnContainer is Customer)
                {
                    return CustomerOtnTable;
                }

                if (otnContainer is Category)
                {
                    return CategoryOtnTable;
                }

                return String.Empty;
            }

            /// <summary>
            /// Resolves the name of the support rep OTN container identifier column.
            /// </summary>
            /// <param name="otnContainer">The otn container.</param>
            public static String ResolveOtnIdentifierColumnName(IOthersToNotifyContainer otnContainer)
            {
                // Must stay in step with ResolveOtnTableName, because the column returned here
                // goes into the WHERE or column list of the table chosen there.
                if (otnContainer is Problem)
                {
                    return ProblemOtnIdentifier;
                }

                if (otnContainer is ConfigurationItem)
                {
                    return "ID_CONFIGURATION_ITEM";
                }

                if (otnContainer is Incident)
                {
                    return IncidentOtnIdentifier;
                }

                if (otnContainer is Change)
                {
                    return ChangeOtnIdentifier;
                }

                if (otnContainer is Company)
                {
                    return CompanyOtnIdentifier;
                }

                if (otnContainer is Customer)
                {
                    return CustomerOtnIdentifier;
                }

                if (otnContainer is Category)
                {
                    return CategoryOtnIdentifier;
                }

                return String.Empty;
            }

            /// <summary>
            /// Resolves the support rep OTN container column info.
            /// </summary>
            /// <param name="otnContainer">The otn container.</param>
            public static ColumnInfo ResolveOtnColumnInfo(IOthersToNotifyContainer otnContainer)
            {
                // Unlike the two string resolvers, an unrecognized container yields null instead
                // of an empty value.
                if (otnContainer is Problem)
                {
                    return ProblemOtnIdentifierColumn;
                }

                if (otnContainer is ConfigurationItem)
                {
                    return ConfigurationItemOtnIdentifierColumn;
                }

                if (otnContainer is Incident)
                {
                    return IncidentOtnIdentifierColumn;
                }

                if (otnContainer is Change)
                {
                    return ChangeOtnIdentifierColumn;
                }

                if (otnContainer is Company)
                {
                    return CompanyOtnIdentifierColumn;
                }

                if (otnContainer is Customer)
                {
                    return CustomerOtnIdentifierColumn;
                }

                if (otnContainer is Category)
                {
                    return CategoryOtnIdentifierColumn;
                }

                return null;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Returns the roles of a rep.
        /// </summary>
        /// <param name="supportRepresentative">The rep.</param>
        /// <returns><see cref="AuthorizationRoles"/> of the rep</returns>
        internal AuthorizationRoles GetRoles(SupportRepresentative supportRepresentative)
        {
            // Validates the rep, passes its Identifier as @id to GET_ROLES_BY_REP_ID, and
            // deserializes the ROLES column of the first row only. If the procedure returns no
            // row, the caller gets the freshly constructed, empty AuthorizationRoles.
            ValidateEntity(supportRepresentative, "SupportRepresentative");

            IDataReader dataReader = null;
            AuthorizationRoles roles = new AuthorizationRoles();

            try
            {
                DataAccessService.AddParameter("@id", ParameterDirection.Input, ParameterType.Int,
                    4, supportRepresentative.Identifier);

                DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.GetRolesStoredProcedure, out dataReader);

                // The reader is checked for null before Read, so a missing result set falls
                // through to the empty roles object.
                if (dataReader != null && dataReader.Read())
                {
                    // An empty byte array is passed as the fallback value handed to
                    // DeserializeRoles when the reader has no value in the ROLES column.
                    roles.DeserializeRoles(DataAccessHelper.GetValueFromReader(dataReader, DataDefinitions.SupportRepresentativeRoles, new byte[0]));
                }
            }
            finally
            {
                // Runs even when Execute throws, so the @id parameter is not left behind for the
                // next command; the reader is closed only if Execute produced one.
                DataAccessService.ClearParameters();

                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }

            return roles;
        }


        /// <summary>
        /// Saves the roles of a rep.
        /// </summary>
        /// <param name="supportRepresentative">The rep.</param>
        internal void SaveRoles(SupportRepresentative supportRepresentative)
        {
            // Writes the rep's current Roles object, serialized to bytes, through SAVE_REP_ROLES
            // keyed by the rep's Identifier. Any SQL behavior beyond passing the two parameters is
            // up to the stored procedure.
            ValidateEntity(supportRepresentative, "SupportRepresentative");

            try
            {
                DataAccessService.AddParameter("@id_rep", ParameterDirection.Input, ParameterType.Int,
                    4, supportRepresentative.Identifier);

                // The roles travel as one Binary parameter produced by SerializeRoles, the
                // counterpart of the DeserializeRoles call in GetRoles.
                DataAccessService.AddParameter("@roles", ParameterDirection.Input, ParameterType.Binary,
                    0, supportRepresentative.Roles.SerializeRoles());

                DataAccessService.Execute(CommandType.StoredProcedure, DataDefinitions.SaveRolesStoredProcedure);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #region Others to notify methods

        #region Add/Remove/Save/Delete

        /// <summary>
        /// Removes an other to notify from the others to notify list of an entity.
        /// </summary>
        /// <param name="othersToNotifyContainer">The entity that holds the others to notify (otn) list.</param>
        /// <param name="rep">The support rep to remove.</param>
        internal void RemoveOtherToNotify(IOthersToNotifyContainer othersToNotifyContainer, SupportRepresentative rep)
        {
            // The container is validated through an `as EntityBase` cast, so the interface alone
            // is not enough; it has to be an entity for ValidateEntity to receive it.
            ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");
            ValidateEntity(rep, "rep");

            // Builds, for example for an Incident, "DELETE FROM INCIDENT_OTHERS_TO_NOTIFY_REPS
            // WHERE ID_INCIDENT = @otherToNotifyContainerIdentifier AND ID_REP_OTN =
            // @othersToNotifyRepIdentifier". Table and column names are concatenated because SQL
            // parameters can only carry values.
            StringBuilder sqlCommand = new StringBuilder("DELETE FROM ");
            sqlCommand.Append(DataDefinitions.ResolveOtnTableName(othersToNotifyContainer));
            sqlCommand.Append(" WHERE ");
            sqlCommand.Append(DataDefinitions.ResolveOtnIdentifierColumnName(othersToNotifyContainer));
            sqlCommand.Append(" = @otherToNotifyContainerIdentifier AND ");
            sqlCommand.Append(DataDefinitions.OtherToNotifyRepIdentifier);
            sqlCommand.Append(" = @othersToNotifyRepIdentifier");

            try
            {
                // The container parameter is typed with the ColumnInfo that matches the same
                // container type, so the name in the SQL and the parameter definition come from
                // the same switch.
                DataAccessService.AddParameter("@otherToNotifyContainerIdentifier", DataDefinitions.ResolveOtnColumnInfo(othersToNotifyContainer),
                    othersToNotifyContainer.Identifier);
                DataAccessService.AddParameter("@othersToNotifyRepIdentifier", DataDefinitions.OtherToNotifyRepIdentifierColumn,
                    rep.Identifier);

                DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Adds an other to notify to the others to notify list of an entity.
        /// </summary>
        /// <param name="othersToNotifyContainer">The entity that holds the others to notify (otn) list.</param>
        /// <param name="rep">The support rep to add.</param>
        internal void AddOtherToNotify(IOthersToNotifyContainer othersToNotifyContainer, SupportRepresentative rep)
        {
            // Same validation and name resolution as RemoveOtherToNotify, but it inserts the pair
            // with no check for an existing row.
            ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");
            ValidateEntity(rep, "rep");

            // For a Change with Identifier 42 and a rep 7, the command becomes "INSERT INTO
            // CHANGE_OTHERS_TO_NOTIFY_REPS ( ID_CHANGE, ID_REP_OTN ) VALUES (
            // @otherToNotifyContainerIdentifier, @othersToNotifyRepIdentifier )", with 42 and 7
            // bound to the two parameters.
            StringBuilder sqlCommand = new StringBuilder("INSERT INTO ");
            sqlCommand.Append(DataDefinitions.ResolveOtnTableName(othersToNotifyContainer));
            sqlCommand.Append(" ( ");
            sqlCommand.Append(DataDefinitions.ResolveOtnIdentifierColumnName(othersToNotifyContainer));
            sqlCommand.Append(", ");
            sqlCommand.Append(DataDefinitions.OtherToNotifyRepIdentifier);
            sqlCommand.Append(" ) VALUES ( @otherToNotifyContainerIdentifier, @othersToNotifyRepIdentifier )");

            try
            {
                DataAccessService.AddParameter("@otherToNotifyContainerIdentifier", DataDefinitions.ResolveOtnColumnInfo(othersToNotifyContainer),
                    othersToNotifyContainer.Identifier);
                DataAccessService.AddParameter("@othersToNotifyRepIdentifier", DataDefinitions.OtherToNotifyRepIdentifierColumn,
                    rep.Identifier);

                DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #endregion
        #region Access to Containers methods

        /// <summary>
        /// Add a <see cref="SupportRepresentative"/> with access to a member.
        /// </summary>
        /// <param name="member">The member.</param>
        /// <param name="supportRepresentative">The <see cref="SupportRepresentative"/>.</param>
        internal void AddSupportRepresentativeWithAccessToMember(ISupportRepresentativeWithAccessMember member, SupportRepresentative supportRepresentative)
        {
            // The three resolvers are called once and their results reused for both the existence
            // check and the insert, so both parts of the command refer to the same table and
            // columns.
            ValidateEntity(member as EntityBase, "memeber");
            ValidateEntity(supportRepresentative, "supportRepresentative");

            String tableName = DataDefinitions.ResolveTableName(member);
            String memberIdentifierColumn = DataDefinitions.ResolveMemberIdentifierColumnName(member);
            String repIdentifierColumn = DataDefinitions.ResolveRepIdentifierColumnName(member);

            // The command is a single T-SQL statement of the form IF ((SELECT COUNT(*) ...) = 0)
            // INSERT, so the link is only added when absent. Example: giving rep 7 access to Query
            // 12 inserts (12, 7) into REP_QUERIES; a second identical call finds a count of 1 and
            // does nothing.
            StringBuilder sqlCommand = new StringBuilder();
            sqlCommand.Append("IF((SELECT COUNT(*) FROM ");
            sqlCommand.Append(tableName);
            sqlCommand.Append(" WHERE ");
            sqlCommand.Append(memberIdentifierColumn);
            sqlCommand.Append(" = @memberIdentifier AND ");
            sqlCommand.Append(repIdentifierColumn);
            sqlCommand.Append(" = @repIdentifier) = 0)");
            sqlCommand.Append("INSERT INTO ");
            sqlCommand.Append(tableName);
            sqlCommand.Append(" ( ");
            sqlCommand.Append(memberIdentifierColumn);
            sqlCommand.Append(", ");
            sqlCommand.Append(repIdentifierColumn);
            sqlCommand.Append(" ) VALUES ( @memberIdentifier, @repIdentifier )");

            try
            {
                // The ColumnInfo objects are built on the fly from the resolved names and typed
                // Int, because these member tables have no static ColumnInfo fields in
                // DataDefinitions.
                DataAccessService.AddParameter("@memberIdentifier", new ColumnInfo(memberIdentifierColumn, ParameterType.Int), member.Identifier);
                DataAccessService.AddParameter("@repIdentifier", new ColumnInfo(repIdentifierColumn, ParameterType.Int), supportRepresentative.Identifier);

                DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Remove a <see cref="SupportRepresentative"/> with access from a member.
        /// </summary>
        /// <param name="member">The member.</param>
        /// <param name="supportRepresentative">The <see cref="SupportRepresentative"/>.</param>
        internal void RemoveSupportRepresentativeWithAccessFromMember(ISupportRepresentativeWithAccessMember member, SupportRepresentative supportRepresentative)
        {
            // Deletes the single member/rep pair from the table that matches the member's type; if
            // no such row exists the DELETE affects nothing.
            ValidateEntity(member as EntityBase, "memeber");
            ValidateEntity(supportRepresentative, "supportRepresentative");

            String tableName = DataDefinitions.ResolveTableName(member);

            StringBuilder sqlCommand = new StringBuilder("DELETE FROM ");
            sqlCommand.Append(tableName);
            sqlCommand.Append(" WHERE ");
            sqlCommand.Append(DataDefinitions.ResolveMemberIdentifierColumnName(member));
            sqlCommand.Append(" = @memberIdentifier AND ");
            sqlCommand.Append(DataDefinitions.ResolveRepIdentifierColumnName(member));
            sqlCommand.Append(" = @repIdentifier");

            try
            {
                // The column names are resolved again here instead of reusing the values pasted
                // into the SQL; both calls take the same type checks, so they give the same names.
                DataAccessService.AddParameter("@memberIdentifier", new ColumnInfo(DataDefinitions.ResolveMemberIdentifierColumnName(member), ParameterType.Int), member.Identifier);
                DataAccessService.AddParameter("@repIdentifier", new ColumnInfo(DataDefinitions.ResolveRepIdentifierColumnName(member), ParameterType.Int), supportRepresentative.Identifier);

                DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        /// <summary>
        /// Deletes the rep's row for one dashboard from REP_DASHBOARDS. The POSITION values of the
        /// rep's remaining rows are not touched by this statement.
        /// </summary>
        internal void RemoveAssociatedDashboard(SupportRepresentative rep, NewDashboard dashboard)
        {
            // Table and column names are fixed literals placed through String.Format; only the two
            // ids are parameters.
            string query = String.Format("DELETE FROM {0} WHERE {1}=@id_rep AND {2}=@id_dashboard",
                "REP_DASHBOARDS", "ID_REP", "ID_DASHBOARD");
            try
            {
                DataAccessService.AddParameter("@id_dashboard", NewDashboardProvider.DataDefinitions.RepDashboardsRepIdentifierColumn, dashboard.Identifier);
                DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.RepDashboardsDashboardIdentifierColumn, rep.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Swaps which dashboard a rep's existing REP_DASHBOARDS row points to. Only ID_DASHBOARD
        /// is set, so the row keeps its POSITION; if the rep has no row for the old dashboard,
        /// nothing changes.
        /// </summary>
        internal void UpdateAssociatedDashboard(SupportRepresentative rep, NewDashboard newDashboard, NewDashboard oldDashboard)
        {
            // Placeholder {2} is used twice, as both the SET target and the match on the old
            // value, giving "UPDATE REP_DASHBOARDS SET ID_DASHBOARD = @id_new_dashboard WHERE
            // ID_REP=@id_rep AND ID_DASHBOARD=@id_old_dashboard".
            string query = String.Format("UPDATE {0} SET {2} = @id_new_dashboard WHERE {1}=@id_rep AND {2}=@id_old_dashboard",
                "REP_DASHBOARDS", "ID_REP", "ID_DASHBOARD");
            try
            {
                DataAccessService.AddParameter("@id_new_dashboard", NewDashboardProvider.DataDefinitions.RepDashboardsDashboardIdentifierColumn, newDashboard.Identifier);
                DataAccessService.AddParameter("@id_old_dashboard", NewDashboardProvider.DataDefinitions.RepDashboardsDashboardIdentifierColumn, oldDashboard.Identifier);
                DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.RepDashboardsRepIdentifierColumn, rep.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        
        /// <summary>
        /// Appends a dashboard at the end of the rep's dashboard list in REP_DASHBOARDS.
        /// </summary>
        internal void SaveAssociatedDashboard(SupportRepresentative rep, NewDashboard dashboard)
        {
            // INSERT ... SELECT computes POSITION as the rep's current row count plus one.
            // Example: a rep with 3 rows gets position 4, a rep with none gets 1. Because COUNT(*)
            // without GROUP BY always returns one row, exactly one row is inserted per call.
            string query = String.Format("INSERT INTO {0} ({1}, {2}, {3}) SELECT @id_rep, @id_dashboard, COUNT(*) + 1 FROM {0} WHERE {1} = @id_rep",
                "REP_DASHBOARDS", "ID_REP", "ID_DASHBOARD", "POSITION");
            try
            {
                DataAccessService.AddParameter("@id_dashboard", NewDashboardProvider.DataDefinitions.RepDashboardsRepIdentifierColumn, dashboard.Identifier);
                DataAccessService.AddParameter("@id_rep", NewDashboardProvider.DataDefinitions.RepDashboardsDashboardIdentifierColumn, rep.Identifier);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Inserts one rep contact for a service contract, with no check for an existing row. The
        /// same rep can be linked to the same contract several times with different contact types.
        /// </summary>
        internal void AddServiceContractRepContact(ServiceContract serviceContract, SupportRepresentative rep, ServiceContractContactType serviceContractContactType)
        {
            string query = String.Format("INSERT INTO {0} ({1}, {2}, {3}) VALUES (@id_serviceContract, @id_rep, @serviceContractContactType)",
                "SERVICE_CONTRACT_REP_CONTACTS", "ID_SERVICE_CONTRACT", "ID_REP", "CONTACT_TYPE");
            try
            {
                DataAccessService.AddParameter("@id_serviceContract", ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn, serviceContract.Identifier);
                DataAccessService.AddParameter("@id_rep", ServiceContractProvider.DataDefinitions.ServiceContractRepContactsRepIdentifierColumn, rep.Identifier);
                // The enum is stored by its integer value in CONTACT_TYPE, so reordering or
                // renumbering ServiceContractContactType would change the meaning of stored rows.
                DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn, (int)serviceContractContactType);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes only the row that matches contract, rep and contact type together; the rep's
        /// other contact types on the same contract stay in place.
        /// </summary>
        internal void RemoveServiceContractRepContact(ServiceContract serviceContract, SupportRepresentative rep, ServiceContractContactType serviceContractContactType)
        {
            string query = String.Format("DELETE FROM {0} WHERE {1}=@id_serviceContract AND {2}=@id_rep AND {3}=@serviceContractContactType",
                "SERVICE_CONTRACT_REP_CONTACTS", "ID_SERVICE_CONTRACT", "ID_REP", "CONTACT_TYPE");
            try
            {
                DataAccessService.AddParameter("@id_serviceContract", ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn, serviceContract.Identifier);
                DataAccessService.AddParameter("@id_rep", ServiceContractProvider.DataDefinitions.ServiceContractRepContactsRepIdentifierColumn, rep.Identifier);
                DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn, (int)serviceContractContactType);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Template counterpart of AddServiceContractRepContact, writing to
        /// SERVICE_CONTRACT_TEMPLATE_REP_CONTACTS with the template's Identifier.
        /// </summary>
        internal void AddServiceContractTemplateRepContact(ServiceContractTemplate serviceContractTemplate, SupportRepresentative rep, ServiceContractContactType serviceContractContactType)
        {
            string query = String.Format("INSERT INTO {0} ({1}, {2}, {3}) VALUES (@id_serviceContractTemplate, @id_rep, @serviceContractContactType)",
                "SERVICE_CONTRACT_TEMPLATE_REP_CONTACTS", "ID_SERVICE_CONTRACT_TEMPLATE", "ID_REP", "CONTACT_TYPE");
            try
            {
                DataAccessService.AddParameter("@id_serviceContractTemplate", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn, serviceContractTemplate.Identifier);
                DataAccessService.AddParameter("@id_rep", ServiceContractProvider.DataDefinitions.ServiceContractTemplateRepContactsRepIdentifierColumn, rep.Identifier);
                DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn, (int)serviceContractContactType);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Deletes the one template contact row that matches template, rep and contact type,
        /// mirroring RemoveServiceContractRepContact.
        /// </summary>
        internal void RemoveServiceContractTemplateRepContact(ServiceContractTemplate serviceContractTemplate, SupportRepresentative rep, ServiceContractContactType serviceContractContactType)
        {
            string query = String.Format("DELETE FROM {0} WHERE {1}=@id_serviceContractTemplate AND {2}=@id_rep AND {3}=@serviceContractContactType",
                "SERVICE_CONTRACT_TEMPLATE_REP_CONTACTS", "ID_SERVICE_CONTRACT_TEMPLATE", "ID_REP", "CONTACT_TYPE");
            try
            {
                DataAccessService.AddParameter("@id_serviceContractTemplate", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn, serviceContractTemplate.Identifier);
                DataAccessService.AddParameter("@id_rep", ServiceContractProvider.DataDefinitions.ServiceContractTemplateRepContactsRepIdentifierColumn, rep.Identifier);
                DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn, (int)serviceContractContactType);
                DataAccessService.Execute(CommandType.Text, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads one rep through the base Load using a custom WHERE condition, and returns a rep
        /// with identifier 0 instead of null when no match is found.
        /// </summary>
        internal SupportRepresentative GetRepByEmail(SupportRepresentativeLoadSpan loadSpan, string email)
        {
            SupportRepresentative supportRepToReturn = null;

            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery entityQuery = new EntityQuery();
            entityQuery.CustomWhereCondition = String.Format("LTRIM(RTRIM({0})) = @email AND {1} != 1",
                "EMAIL", "PENDING_DELETION");


            try
            {
                // The parameter is added before Load so that the @email placeholder in the custom
                // condition has a value when the query runs. The supplied email is trimmed to
                // match the trimmed column.
                DataAccessService.AddParameter("@email", DataDefinitions.EmailAddressColumn, email.Trim());

                supportRepToReturn = this.Load(loadSpan, entityQuery);

                // Callers always get an object back and can test for identifier 0 instead of
                // checking for null.
                return supportRepToReturn == null ? new SupportRepresentative(0, loadSpan) : supportRepToReturn;
            }
            finally
            {
                // Clears @email even when Load throws, so it does not leak into the next command.
                DataAccessService.ClearParameters();
            }
        }
    }
}
