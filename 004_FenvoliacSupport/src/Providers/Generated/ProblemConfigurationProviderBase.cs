/*
 * Maps the CONFIG_PROBLEM table to ProblemConfiguration entities by building parameterised T-SQL
 * text at run time and sending it through DataAccessService. The nested DataDefinitionsBase holds
 * the column names and typed column descriptors, and turns property paths into qualified columns
 * and JOIN clauses; GetSelectStatement and GetCountStatement-style query code hands those two
 * methods to EntityQuery as callbacks. Reads follow one path: GetSelectStatement builds the text
 * from the load span, GetReader executes it, and LoadFromReader copies the row into the entity.
 * Writes include only the properties whose load-span state is Dirty. Every command method retries
 * once when a SqlException carries number 1205. Parameters live on the shared DataAccessService
 * between AddParameter and ClearParameters, so each command adds its parameters, executes, and
 * clears them in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

/*
---------------------------------------------------
 TableName: CONFIG_PROBLEM
 PrimaryKey: ID
---------------------------------------------------
*/

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Serves as an abstract base class for the <see cref="ProblemConfigurationProvider"/> class.
    /// </summary>
    internal abstract class ProblemConfigurationProviderBase : ProviderBase
    {
        #region Data Definitions Base

        /// <summary>
        /// Provides a level of abstraction for the data definitions required for the <see cref="ProblemConfiguration"/> entity.
        /// </summary>
        internal class DataDefinitionsBase
        {
            #region Table Mappings

            /// <summary>
            /// Physical table name. It is also the default alias whenever a caller passes no alias,
            /// and it is reused as the derived-table alias in paged queries, so the column list
            /// "CONFIG_PROBLEM.ID, …" still resolves outside the subquery.
            /// </summary>
            public const string Table = "CONFIG_PROBLEM";
            /// <summary>
            /// Primary-key column. Join clauses also use it as the key column of every joined
            /// table, which assumes those tables name their key ID as well.
            /// </summary>
            public const string Identifier = "ID";
            /// <summary>
            /// The property-to-column constants below feed the INSERT and UPDATE column lists, the
            /// SELECT list and ResolvePropertyName; each is wrapped in square brackets where it is
            /// emitted.
            /// </summary>
            public const string CloseIncidentOnProblemClose = "CLOSE_INC_ON_PROB_CLOSE";
            public const string UseCustomFields = "USE_CUSTOM_FIELDS";
            public const string CustomFieldsTabName = "CUSTOM_FIELD_TAB_NAME";
            public const string SetAssigneeAsAuthor = "SET_ASSIGNEE_SAME_AS_AUTHOR";
            public const string DisplayAssetsTab = "DISPLAY_ASSETS_TAB";
            public const string DisplayScansTab = "DISPLAY_SCANS_TAB";
            public const string DisplayConfigurationItemsTab = "DISPLAY_CONFIGURATION_ITEMS_TAB";
            public const string NotifyOnCreate = "NOTIFY_ON_CREATE";
            public const string NotifyOnWorkHistoryAdd = "NOTIFY_ON_WORK_HISTORY_ADD";
            public const string NotifyOnReassignment = "NOTIFY_ON_REASSIGNMENT";
            public const string NotifyOnWorkaroundFound = "NOTIFY_ON_WORKAROUND_FOUND";
            public const string NotifyOnClosed = "NOTIFY_ON_CLOSED";
            public const string NotifyOnPublishedToEud = "NOTIFY_ON_PUBLISHED_TO_EUD";
            /// <summary>
            /// Foreign-key columns for the four related entities. The entity exposes them only as
            /// navigation objects, so ResolvePropertyName reaches them through a
            /// "DefaultAssignee."-style path and never by their own name.
            /// </summary>
            public const string DefaultAssigneeIdentifier = "ID_DEFAULT_ASSIGNEE";
            public const string DefaultMappingIdentifier = "ID_DEFAULT_MAPPING";
            public const string DefaultStatusIdentifier = "ID_DEFAULT_STATUS";
            public const string IncidentClosureStatusIdentifier = "ID_INCIDENT_CLOSURE_STATUS";

            #endregion Table Mappings

            #region Data Column Definitions

            /// <summary>
            /// Typed column descriptors passed to AddParameter so that each parameter gets the
            /// right database type. They repeat the column names as literals instead of using the
            /// constants above, so a rename must change both places.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn
                = new ColumnInfo("ID", ParameterType.Int32);

            public static readonly ColumnInfo CloseIncidentOnProblemCloseColumn
                = new ColumnInfo("CLOSE_INC_ON_PROB_CLOSE", ParameterType.Boolean);

            /// <summary>
            /// Some Boolean columns are declared with an extra third argument of 1 and others
            /// without one; the value is passed through to ColumnInfo unchanged.
            /// </summary>
            public static readonly ColumnInfo UseCustomFieldsColumn
                = new ColumnInfo("USE_CUSTOM_FIELDS", ParameterType.Boolean, 1);

            /// <summary>
            /// The only string column, declared fixed-length with a size of 50.
            /// </summary>
            public static readonly ColumnInfo CustomFieldsTabNameColumn
                = new ColumnInfo("CUSTOM_FIELD_TAB_NAME", ParameterType.StringFixedLength, 50);

            public static readonly ColumnInfo SetAssigneeAsAuthorColumn
                = new ColumnInfo("SET_ASSIGNEE_SAME_AS_AUTHOR", ParameterType.Boolean);

            public static readonly ColumnInfo DisplayAssetsTabColumn
                = new ColumnInfo("DISPLAY_ASSETS_TAB", ParameterType.Boolean, 1);

            public static readonly ColumnInfo DisplayScansTabColumn
                = new ColumnInfo("DISPLAY_SCANS_TAB", ParameterType.Boolean, 1);

            public static readonly ColumnInfo DisplayConfigurationItemsTabColumn
                = new ColumnInfo("DISPLAY_CONFIGURATION_ITEMS_TAB", ParameterType.Boolean, 1);

            /// <summary>
            /// The notification settings are stored as Int32. Writes cast the enum to int and
            /// LoadFromReader casts the stored integer back to IncidentNotificationRecipient.
            /// </summary>
            public static readonly ColumnInfo NotifyOnCreateColumn
                = new ColumnInfo("NOTIFY_ON_CREATE", ParameterType.Int32);

            public static readonly ColumnInfo NotifyOnWorkHistoryAddColumn
                = new ColumnInfo("NOTIFY_ON_WORK_HISTORY_ADD", ParameterType.Int32);

            public static readonly ColumnInfo NotifyOnReassignmentColumn
                = new ColumnInfo("NOTIFY_ON_REASSIGNMENT", ParameterType.Int32);

            public static readonly ColumnInfo NotifyOnWorkaroundFoundColumn
                = new ColumnInfo("NOTIFY_ON_WORKAROUND_FOUND", ParameterType.Int32);

            public static readonly ColumnInfo NotifyOnClosedColumn
                = new ColumnInfo("NOTIFY_ON_CLOSED", ParameterType.Int32);

            public static readonly ColumnInfo NotifyOnPublishedToEudColumn
                = new ColumnInfo("NOTIFY_ON_PUBLISHED_TO_EUD", ParameterType.Int32);

            /// <summary>
            /// Foreign-key descriptors. Insert and Update bind either the related entity's
            /// Identifier or DBNull.Value through them.
            /// </summary>
            public static readonly ColumnInfo DefaultAssigneeIdentifierColumn
                = new ColumnInfo("ID_DEFAULT_ASSIGNEE", ParameterType.Int32);

            public static readonly ColumnInfo DefaultMappingIdentifierColumn
                = new ColumnInfo("ID_DEFAULT_MAPPING", ParameterType.Int32);

            public static readonly ColumnInfo DefaultStatusIdentifierColumn
                = new ColumnInfo("ID_DEFAULT_STATUS", ParameterType.Int32);

            public static readonly ColumnInfo IncidentClosureStatusIdentifierColumn
                = new ColumnInfo("ID_INCIDENT_CLOSURE_STATUS", ParameterType.Int32);

            #endregion Data Column Definitions

            #region AddJoinsForPropertyName Method

            /// <summary>
            /// Callback for EntityQuery.GetJoinStatement. For a dotted property path it appends the
            /// JOIN clauses needed to reach the related table, and it recurses into the related
            /// provider for deeper paths. The joins list is shared across calls and acts as an
            /// accumulator. A plain property such as "NotifyOnClosed" matches no branch and adds
            /// nothing.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
            {
                // Holds the alias chosen for the table being joined. It is also passed as the
                // parent alias on the recursive call, so nested joins hang off this alias instead
                // of CONFIG_PROBLEM.
                string joinTableAlias = null;

                // A top-level call passes no alias, so columns are qualified with the table name
                // itself. A recursive call from another provider passes its own join alias
                // instead.
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                // Example: "DefaultAssignee.Name" with innerJoin false adds " LEFT OUTER JOIN REPS
                // AS REPS__ID_DEFAULT_ASSIGNEE ON CONFIG_PROBLEM.ID_DEFAULT_ASSIGNEE =
                // REPS__ID_DEFAULT_ASSIGNEE.ID". It then passes "Name" on to the representative
                // definitions with that alias.
                if (valueContainingPropertyName.StartsWith("DefaultAssignee."))
                {
                    // The alias is the target table plus the foreign-key column, joined by a
                    // double underscore. ResolvePropertyName builds exactly the same string, so
                    // the qualified column it returns matches the alias declared here.
                    joinTableAlias = string.Format("{0}__{1}", "REPS", DefaultAssigneeIdentifier);
                    // Adds the join only when no existing entry already mentions this alias, so a
                    // filter and a sort on the same related entity produce one JOIN. The check is
                    // a substring match against whole clause strings.
                    if (joins.TrueForAll(
                        delegate(string value)
                        {
                            return !value.Contains(joinTableAlias);
                        }))
                    {
                        // innerJoin selects INNER or LEFT OUTER. With LEFT OUTER, rows whose
                        // foreign key is NULL still appear in the result.
                        joins.Add(
                            string.Format(
                                " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                                innerJoin ? "INNER" : "LEFT OUTER",
                                "REPS", joinTableAlias, tableAlias, DefaultAssigneeIdentifier, Identifier
                                )
                            );
                    }

                    // Strips the navigation prefix so that the related provider receives a path
                    // relative to its own entity.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultAssignee.", string.Empty);
                    // Recursion lets the representative provider add its own joins for deeper
                    // paths, anchored on this join's alias.
                    SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }

                // Same pattern for the urgency/impact mapping: it joins URGENCY_IMPACT_MAPPING
                // through ID_DEFAULT_MAPPING and recurses with the stripped remainder.
                if (valueContainingPropertyName.StartsWith("DefaultMapping."))
                {
                    joinTableAlias = string.Format("{0}__{1}", "URGENCY_IMPACT_MAPPING", DefaultMappingIdentifier);
                    if (joins.TrueForAll(
                        delegate(string value)
                        {
                            return !value.Contains(joinTableAlias);
                        }))
                    {
                        joins.Add(
                            string.Format(
                                " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                                innerJoin ? "INNER" : "LEFT OUTER",
                                "URGENCY_IMPACT_MAPPING", joinTableAlias, tableAlias, DefaultMappingIdentifier, Identifier
                                )
                            );
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", string.Empty);
                    // Delegates any further segments of the path to the mapping provider's own
                    // join builder.
                    UrgencyImpactMappingProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }

                // The problem-status branch adds its single join but does not strip the prefix or
                // recurse. Only this one level of join is produced here for "DefaultStatus."
                // paths.
                if (valueContainingPropertyName.StartsWith("DefaultStatus."))
                {
                    joinTableAlias = string.Format("{0}__{1}", "PROBLEM_STATUSES", DefaultStatusIdentifier);
                    if (joins.TrueForAll(
                        delegate(string value)
                        {
                            return !value.Contains(joinTableAlias);
                        }))
                    {
                        joins.Add(
                            string.Format(
                                " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                                innerJoin ? "INNER" : "LEFT OUTER",
                                "PROBLEM_STATUSES", joinTableAlias, tableAlias, DefaultStatusIdentifier, Identifier
                                )
                            );
                    }
                }

                // Incident closure status works like the problem-status branch: one join from
                // ID_INCIDENT_CLOSURE_STATUS to INCIDENT_STATUSES.ID, with no recursion from here.
                if (valueContainingPropertyName.StartsWith("IncidentClosureStatus."))
                {
                    joinTableAlias = string.Format("{0}__{1}", "INCIDENT_STATUSES", IncidentClosureStatusIdentifier);
                    if (joins.TrueForAll(
                        delegate(string value)
                        {
                            return !value.Contains(joinTableAlias);
                        }))
                    {
                        joins.Add(
                            string.Format(
                                " {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                                innerJoin ? "INNER" : "LEFT OUTER",
                                "INCIDENT_STATUSES", joinTableAlias, tableAlias, IncidentClosureStatusIdentifier, Identifier
                                )
                            );
                    }
                }
            }

            #endregion AddJoinsForPropertyName Method

            #region ResolvePropertyName Method

            /// <summary>
            /// Callback for EntityQuery where and sort resolution. It turns a property name,
            /// optionally followed by more text such as a sort direction, into a column qualified
            /// by table or alias. Paths into related entities are delegated to their providers
            /// using the same alias strings that AddJoinsForPropertyName creates. Any other input
            /// throws.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                if (string.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                // The qualifier prepended to resolved column names, for example "CONFIG_PROBLEM."
                // or a join alias when this is reached recursively.
                string queryFriendlyPropertyName = tableAlias + ".";

                // Navigation paths are checked before plain names. The remainder is resolved by
                // the related provider against the "REPS__ID_DEFAULT_ASSIGNEE"-style alias, which
                // only exists in the SQL if the matching join was also added.
                if (valueContainingPropertyName.StartsWith("DefaultAssignee."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultAssignee.", string.Empty);

                    // Returns immediately, so the plain-property checks below never see navigation
                    // paths.
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", DefaultAssigneeIdentifier));
                }

                if (valueContainingPropertyName.StartsWith("DefaultMapping."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", string.Empty);

                    return UrgencyImpactMappingProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "URGENCY_IMPACT_MAPPING", DefaultMappingIdentifier));
                }

                // Delegates "DefaultStatus.X" to the problem-status definitions using alias
                // PROBLEM_STATUSES__ID_DEFAULT_STATUS.
                if (valueContainingPropertyName.StartsWith("DefaultStatus."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultStatus.", string.Empty);

                    return ProblemStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PROBLEM_STATUSES", DefaultStatusIdentifier));
                }

                // Delegates "IncidentClosureStatus.X" to the incident-status definitions using
                // alias INCIDENT_STATUSES__ID_INCIDENT_CLOSURE_STATUS.
                if (valueContainingPropertyName.StartsWith("IncidentClosureStatus."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("IncidentClosureStatus.", string.Empty);

                    return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_STATUSES", IncidentClosureStatusIdentifier));
                }

                // A name matches when it is exact or followed by a space, so "Identifier DESC"
                // works as a sort expression. Requiring the space stops a longer name that merely
                // begins with the same text from matching.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Example: "Identifier DESC" with no alias becomes "CONFIG_PROBLEM.ID DESC".
                    // Replace swaps the property name in place and keeps whatever follows it.
                    return valueContainingPropertyName.Replace("Identifier", queryFriendlyPropertyName + Identifier);
                }

                // Each block below follows the same exact-or-followed-by-space rule and maps one
                // property to its column constant.
                if (valueContainingPropertyName.Equals("CloseIncidentOnProblemClose") || valueContainingPropertyName.StartsWith("CloseIncidentOnProblemClose "))
                {
                    return valueContainingPropertyName.Replace("CloseIncidentOnProblemClose", queryFriendlyPropertyName + CloseIncidentOnProblemClose);
                }

                if (valueContainingPropertyName.Equals("UseCustomFields") || valueContainingPropertyName.StartsWith("UseCustomFields "))
                {
                    return valueContainingPropertyName.Replace("UseCustomFields", queryFriendlyPropertyName + UseCustomFields);
                }

                if (valueContainingPropertyName.Equals("CustomFieldsTabName") || valueContainingPropertyName.StartsWith("CustomFieldsTabName "))
                {
                    return valueContainingPropertyName.Replace("CustomFieldsTabName", queryFriendlyPropertyName + CustomFieldsTabName);
                }

                if (valueContainingPropertyName.Equals("SetAssigneeAsAuthor") || valueContainingPropertyName.StartsWith("SetAssigneeAsAuthor "))
                {
                    return valueContainingPropertyName.Replace("SetAssigneeAsAuthor", queryFriendlyPropertyName + SetAssigneeAsAuthor);
                }

                if (valueContainingPropertyName.Equals("DisplayAssetsTab") || valueContainingPropertyName.StartsWith("DisplayAssetsTab "))
                {
                    return valueContainingPropertyName.Replace("DisplayAssetsTab", queryFriendlyPropertyName + DisplayAssetsTab);
                }

                if (valueContainingPropertyName.Equals("DisplayScansTab") || valueContainingPropertyName.StartsWith("DisplayScansTab "))
                {
                    return valueContainingPropertyName.Replace("DisplayScansTab", queryFriendlyPropertyName + DisplayScansTab);
                }

                if (valueContainingPropertyName.Equals("DisplayConfigurationItemsTab") || valueContainingPropertyName.StartsWith("DisplayConfigurationItemsTab "))
                {
                    return valueContainingPropertyName.Replace("DisplayConfigurationItemsTab", queryFriendlyPropertyName + DisplayConfigurationItemsTab);
                }

                // Example: "NotifyOnCreate ASC" under alias X becomes "X.NOTIFY_ON_CREATE ASC".
                if (valueContainingPropertyName.Equals("NotifyOnCreate") || valueContainingPropertyName.StartsWith("NotifyOnCreate "))
                {
                    return valueContainingPropertyName.Replace("NotifyOnCreate", queryFriendlyPropertyName + NotifyOnCreate);
                }

                if (valueContainingPropertyName.Equals("NotifyOnWorkHistoryAdd") || valueContainingPropertyName.StartsWith("NotifyOnWorkHistoryAdd "))
                {
                    return valueContainingPropertyName.Replace("NotifyOnWorkHistoryAdd", queryFriendlyPropertyName + NotifyOnWorkHistoryAdd);
                }

                if (valueContainingPropertyName.Equals("NotifyOnReassignment") || valueContainingPropertyName.StartsWith("NotifyOnReassignment "))
                {
                    return valueContainingPropertyName.Replace("NotifyOnReassignment", queryFriendlyPropertyName + NotifyOnReassignment);
                }

                if (valueContainingPropertyName.Equals("NotifyOnWorkaroundFound") || valueContainingPropertyName.StartsWith("NotifyOnWorkaroundFound "))
                {
                    return valueContainingPropertyName.Replace("NotifyOnWorkaroundFound", queryFriendlyPropertyName + NotifyOnWorkaroundFound);
                }

                if (valueContainingPropertyName.Equals("NotifyOnClosed") || valueContainingPropertyName.StartsWith("NotifyOnClosed "))
                {
                    return valueContainingPropertyName.Replace("NotifyOnClosed", queryFriendlyPropertyName + NotifyOnClosed);
                }

                if (valueContainingPropertyName.Equals("NotifyOnPublishedToEud") || valueContainingPropertyName.StartsWith("NotifyOnPublishedToEud "))
                {
                    return valueContainingPropertyName.Replace("NotifyOnPublishedToEud", queryFriendlyPropertyName + NotifyOnPublishedToEud);
                }

                // Raised for any property this table cannot resolve, including the foreign-key
                // identifier names, which are reachable only through navigation paths.
                throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            #endregion ResolvePropertyName Method
        }

        #endregion Data Definitions Base

        #region Get By Identifier

        /// <summary>
        /// Gets an instance of the <see cref="ProblemConfiguration"/> class using the primary key that was supplied.
        /// </summary>
        /// <param name="identifier">An <see cref="System.Int32"/> that represents the primary key of the <see cref="ProblemConfiguration"/> to return.</param>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded.</param>
        /// <returns>An instance of the <see cref="ProblemConfiguration"/> class.</returns>
        internal virtual ProblemConfiguration Get(int identifier, ProblemConfigurationLoadSpan loadSpan)
        {
            // Both checks run before any database work, so invalid arguments fail without a query.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // Creates a fresh entity that carries only the key and the load span. Load then fills
            // in the selected columns from the row.
            ProblemConfiguration problemConfiguration = new ProblemConfiguration(identifier, loadSpan);
            // This path throws EntryNotFoundException when no row has the key, rather than
            // returning null.
            return Load(problemConfiguration);
        }

        #endregion Get By Identifier

        #region Fill Methods

        /// <summary>
        /// Populates the supplied <see cref="Entities.Generated.ProblemConfigurationBase"/> instance with all property values.
        /// This method will overwrite any existing property values in the supplied <see cref="Entities.Generated.ProblemConfigurationBase"/>.
        /// </summary>
        /// <param name="problemConfiguration">The <see cref="Entities.Generated.ProblemConfigurationBase"/> to populate.</param>
        internal virtual void Fill(Entities.Generated.ProblemConfigurationBase problemConfiguration)
        {
            // we are not going to create a new instance of problemConfiguration because that would break the reference link with any objects that rely on this instance.
            Load(problemConfiguration);
        }

        #endregion Fill Methods

        #region Insert Method

        /// <summary>
        /// Creates a new entry in the underlying data source using the specified <see cref="ProblemConfiguration"/>.
        /// </summary>
        /// <param name="problemConfiguration">The <see cref="ProblemConfiguration"/> to create.</param>
        internal virtual void Insert(ProblemConfiguration problemConfiguration)
        {
            // Public entry point. It allows the one retry that the private overload performs on
            // error 1205.
            Insert(problemConfiguration, true);
        }

        /// <summary>
        /// Creates a new entry in the underlying data source using the specified <see cref="ProblemConfiguration"/>.
        /// </summary>
        /// <param name="problemConfiguration">The <see cref="ProblemConfiguration"/> to create.</param>
        /// <param name="reTryOnSqlException"><b>true</b> to re-try the statement if a SQL connection or SQL deadlock error occurs.</param>
        private void Insert(ProblemConfiguration problemConfiguration, bool reTryOnSqlException)
        {
            // The false third argument differs from the call in Update, so entity validation runs
            // with a different option for an unsaved entity.
            ValidateEntity(problemConfiguration, "problemConfiguration", false);
            ValidateLoadSpan(problemConfiguration.LoadSpan, "problemConfiguration.LoadSpan");

            // Stays 0 unless the output parameter is read after a successful execute.
            int identifier = 0;

            try
            {
                // The statement is built by appending only the dirty columns, with each value
                // bound as a named parameter instead of being inlined.
                StringBuilder statement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

                //We are going to create a statment for the insert where we check each property on the object against the LoadSpan value.
                if (problemConfiguration.LoadSpan.IsDirty)
                {
                    // Column names and parameter placeholders are gathered in two builders in the
                    // same order, so each column lines up with its value.
                    statement.Append(" (");

                    StringBuilder paramStatement = new StringBuilder(" VALUES (");

                    // Each property follows the same pattern: if its load-span state is Dirty,
                    // bind the value, add "[COLUMN]," to the column list and "@Name," to the
                    // values list. Columns that are not dirty are left out and take their database
                    // defaults.
                    if (problemConfiguration.LoadSpan.CloseIncidentOnProblemClose.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@CloseIncidentOnProblemClose", DataDefinitionsBase.CloseIncidentOnProblemCloseColumn, problemConfiguration.CloseIncidentOnProblemClose);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.CloseIncidentOnProblemClose);
                        paramStatement.Append("@CloseIncidentOnProblemClose,");
                    }

                    if (problemConfiguration.LoadSpan.UseCustomFields.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@UseCustomFields", DataDefinitionsBase.UseCustomFieldsColumn, problemConfiguration.UseCustomFields);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.UseCustomFields);
                        paramStatement.Append("@UseCustomFields,");
                    }

                    // A null tab name is bound as DBNull.Value so that the column receives SQL
                    // NULL.
                    if (problemConfiguration.LoadSpan.CustomFieldsTabName.State == LoadSpanState.Dirty)
                    {
                        if (problemConfiguration.CustomFieldsTabName == null)
                        {
                            DataAccessService.AddParameter("@CustomFieldsTabName", DataDefinitionsBase.CustomFieldsTabNameColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CustomFieldsTabName", DataDefinitionsBase.CustomFieldsTabNameColumn, problemConfiguration.CustomFieldsTabName);
                        }

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.CustomFieldsTabName);
                        paramStatement.Append("@CustomFieldsTabName,");
                    }

                    if (problemConfiguration.LoadSpan.SetAssigneeAsAuthor.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@SetAssigneeAsAuthor", DataDefinitionsBase.SetAssigneeAsAuthorColumn, problemConfiguration.SetAssigneeAsAuthor);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.SetAssigneeAsAuthor);
                        paramStatement.Append("@SetAssigneeAsAuthor,");
                    }

                    if (problemConfiguration.LoadSpan.DisplayAssetsTab.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@DisplayAssetsTab", DataDefinitionsBase.DisplayAssetsTabColumn, problemConfiguration.DisplayAssetsTab);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.DisplayAssetsTab);
                        paramStatement.Append("@DisplayAssetsTab,");
                    }

                    if (problemConfiguration.LoadSpan.DisplayScansTab.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@DisplayScansTab", DataDefinitionsBase.DisplayScansTabColumn, problemConfiguration.DisplayScansTab);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.DisplayScansTab);
                        paramStatement.Append("@DisplayScansTab,");
                    }

                    if (problemConfiguration.LoadSpan.DisplayConfigurationItemsTab.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@DisplayConfigurationItemsTab", DataDefinitionsBase.DisplayConfigurationItemsTabColumn, problemConfiguration.DisplayConfigurationItemsTab);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.DisplayConfigurationItemsTab);
                        paramStatement.Append("@DisplayConfigurationItemsTab,");
                    }

                    if (problemConfiguration.LoadSpan.NotifyOnCreate.State == LoadSpanState.Dirty)
                    {
                        // The enum is cast to int to match the Int32 column type.
                        DataAccessService.AddParameter("@NotifyOnCreate", DataDefinitionsBase.NotifyOnCreateColumn, (int)problemConfiguration.NotifyOnCreate);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.NotifyOnCreate);
                        paramStatement.Append("@NotifyOnCreate,");
                    }

                    if (problemConfiguration.LoadSpan.NotifyOnWorkHistoryAdd.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@NotifyOnWorkHistoryAdd", DataDefinitionsBase.NotifyOnWorkHistoryAddColumn, (int)problemConfiguration.NotifyOnWorkHistoryAdd);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.NotifyOnWorkHistoryAdd);
                        paramStatement.Append("@NotifyOnWorkHistoryAdd,");
                    }

                    if (problemConfiguration.LoadSpan.NotifyOnReassignment.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@NotifyOnReassignment", DataDefinitionsBase.NotifyOnReassignmentColumn, (int)problemConfiguration.NotifyOnReassignment);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.NotifyOnReassignment);
                        paramStatement.Append("@NotifyOnReassignment,");
                    }

                    if (problemConfiguration.LoadSpan.NotifyOnWorkaroundFound.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@NotifyOnWorkaroundFound", DataDefinitionsBase.NotifyOnWorkaroundFoundColumn, (int)problemConfiguration.NotifyOnWorkaroundFound);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.NotifyOnWorkaroundFound);
                        paramStatement.Append("@NotifyOnWorkaroundFound,");
                    }

                    if (problemConfiguration.LoadSpan.NotifyOnClosed.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@NotifyOnClosed", DataDefinitionsBase.NotifyOnClosedColumn, (int)problemConfiguration.NotifyOnClosed);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.NotifyOnClosed);
                        paramStatement.Append("@NotifyOnClosed,");
                    }

                    if (problemConfiguration.LoadSpan.NotifyOnPublishedToEud.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@NotifyOnPublishedToEud", DataDefinitionsBase.NotifyOnPublishedToEudColumn, (int)problemConfiguration.NotifyOnPublishedToEud);

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.NotifyOnPublishedToEud);
                        paramStatement.Append("@NotifyOnPublishedToEud,");
                    }

                    // Related entities are stored by their Identifier in the foreign-key column.
                    if (problemConfiguration.LoadSpan.DefaultAssignee.State == LoadSpanState.Dirty)
                    {
                        // A missing related entity, or one still marked IsNew, has no database key
                        // yet, so NULL is written instead of an identifier.
                        if (problemConfiguration.DefaultAssignee == null || problemConfiguration.DefaultAssignee.IsNew)
                        {
                            DataAccessService.AddParameter("@DefaultAssigneeIdentifier", DataDefinitionsBase.DefaultAssigneeIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@DefaultAssigneeIdentifier", DataDefinitionsBase.DefaultAssigneeIdentifierColumn, problemConfiguration.DefaultAssignee.Identifier);
                        }

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.DefaultAssigneeIdentifier);
                        paramStatement.Append("@DefaultAssigneeIdentifier,");
                    }

                    if (problemConfiguration.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
                    {
                        if (problemConfiguration.DefaultMapping == null || problemConfiguration.DefaultMapping.IsNew)
                        {
                            DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, problemConfiguration.DefaultMapping.Identifier);
                        }

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.DefaultMappingIdentifier);
                        paramStatement.Append("@DefaultMappingIdentifier,");
                    }

                    if (problemConfiguration.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
                    {
                        if (problemConfiguration.DefaultStatus == null || problemConfiguration.DefaultStatus.IsNew)
                        {
                            DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, problemConfiguration.DefaultStatus.Identifier);
                        }

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.DefaultStatusIdentifier);
                        paramStatement.Append("@DefaultStatusIdentifier,");
                    }

                    if (problemConfiguration.LoadSpan.IncidentClosureStatus.State == LoadSpanState.Dirty)
                    {
                        if (problemConfiguration.IncidentClosureStatus == null || problemConfiguration.IncidentClosureStatus.IsNew)
                        {
                            DataAccessService.AddParameter("@IncidentClosureStatusIdentifier", DataDefinitionsBase.IncidentClosureStatusIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@IncidentClosureStatusIdentifier", DataDefinitionsBase.IncidentClosureStatusIdentifierColumn, problemConfiguration.IncidentClosureStatus.Identifier);
                        }

                        statement.AppendFormat("[{0}],", DataDefinitionsBase.IncidentClosureStatusIdentifier);
                        paramStatement.Append("@IncidentClosureStatusIdentifier,");
                    }

                    // Removes the trailing comma left by the last appended column and placeholder.
                    // Example: "([USE_CUSTOM_FIELDS],[NOTIFY_ON_CREATE]," becomes
                    // "([USE_CUSTOM_FIELDS],[NOTIFY_ON_CREATE]".
                    statement.Remove((statement.Length - 1), 1);
                    paramStatement.Remove((paramStatement.Length - 1), 1);

                    paramStatement.Append(")");

                    statement.Append(")");
                    // Result for the example: "INSERT INTO CONFIG_PROBLEM
                    // ([USE_CUSTOM_FIELDS],[NOTIFY_ON_CREATE]) VALUES
                    // (@UseCustomFields,@NotifyOnCreate)".
                    statement.Append(paramStatement.ToString());
                }
                else
                {
                    // When nothing is dirty, the row is created entirely from column defaults,
                    // giving "INSERT INTO CONFIG_PROBLEM DEFAULT VALUES".
                    statement.Append(" DEFAULT VALUES");
                }

                // Output parameter that receives the new key. It is declared as Int32 with size 4.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                // SCOPE_IDENTITY returns the identity value generated in the same batch, so this
                // captures the key of the row just inserted.
                statement.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, statement.ToString());
                // Copies the output value into the local, which is then applied after the finally
                // block has cleared the parameters.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException exception)
            {
                // Only SqlException number 1205 triggers a retry, and only on the first attempt;
                // the retry passes false, so a second failure is rethrown. Any other SqlException
                // number is rethrown at once.
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
                    // Clears the parameters from the failed attempt before the recursive call
                    // re-adds them under the same names.
                    DataAccessService.ClearParameters();
                    Insert(problemConfiguration, false);
                    // The retry has already set the identifier. Returning here stops the outer
                    // call from reaching SetIdentifier with its local value, which is still 0.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after the retry, so no parameters from this
                // command are left on the shared service for the next one.
                DataAccessService.ClearParameters();
            }

            // Gives the entity its database key. This is reached only when the first attempt
            // succeeded.
            problemConfiguration.SetIdentifier(identifier);
        }

        #endregion Insert Method

        #region Update Method

        /// <summary>
        /// Updates an entry in the underlying data source using the specified <see cref="ProblemConfiguration"/>.
        /// </summary>
        /// <param name="problemConfiguration">The <see cref="ProblemConfiguration"/> to update.</param>
        internal virtual void Update(ProblemConfiguration problemConfiguration)
        {
            // Public entry point that allows one retry on error 1205.
            Update(problemConfiguration, true);
        }

        /// <summary>
        /// Updates an entry in the underlying data source using the specified <see cref="ProblemConfiguration"/>.
        /// </summary>
        /// <param name="problemConfiguration">The <see cref="ProblemConfiguration"/> to update.</param>
        /// <param name="reTryOnSqlException"><b>true</b> to re-try the statement if a SQL connection or SQL deadlock error occurs.</param>
        private void Update(ProblemConfiguration problemConfiguration, bool reTryOnSqlException)
        {
            ValidateEntity(problemConfiguration, "problemConfiguration");
            ValidateLoadSpan(problemConfiguration.LoadSpan, "problemConfiguration.LoadSpan");

            // When no base property is dirty, no UPDATE is sent and no parameters are added.
            if (!problemConfiguration.LoadSpan.IsBaseDirty)
            {
                return;
            }

            // Produces, for example, "UPDATE CONFIG_PROBLEM SET [DISPLAY_SCANS_TAB] =
            // @DisplayScansTab,[ID_DEFAULT_STATUS] = @DefaultStatusIdentifier WHERE ID =
            // @identifier".
            StringBuilder statement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

            try
            {
                // Same per-property rule as Insert: only Dirty properties become SET assignments,
                // so columns that were not changed are left untouched in the row.
                if (problemConfiguration.LoadSpan.CloseIncidentOnProblemClose.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@CloseIncidentOnProblemClose", DataDefinitionsBase.CloseIncidentOnProblemCloseColumn, problemConfiguration.CloseIncidentOnProblemClose);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CloseIncidentOnProblemClose, " = @CloseIncidentOnProblemClose,");
                }

                if (problemConfiguration.LoadSpan.UseCustomFields.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@UseCustomFields", DataDefinitionsBase.UseCustomFieldsColumn, problemConfiguration.UseCustomFields);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UseCustomFields, " = @UseCustomFields,");
                }

                if (problemConfiguration.LoadSpan.CustomFieldsTabName.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@CustomFieldsTabName", DataDefinitionsBase.CustomFieldsTabNameColumn, problemConfiguration.CustomFieldsTabName);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomFieldsTabName, " = @CustomFieldsTabName,");
                }

                if (problemConfiguration.LoadSpan.SetAssigneeAsAuthor.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@SetAssigneeAsAuthor", DataDefinitionsBase.SetAssigneeAsAuthorColumn, problemConfiguration.SetAssigneeAsAuthor);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SetAssigneeAsAuthor, " = @SetAssigneeAsAuthor,");
                }

                if (problemConfiguration.LoadSpan.DisplayAssetsTab.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@DisplayAssetsTab", DataDefinitionsBase.DisplayAssetsTabColumn, problemConfiguration.DisplayAssetsTab);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DisplayAssetsTab, " = @DisplayAssetsTab,");
                }

                if (problemConfiguration.LoadSpan.DisplayScansTab.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@DisplayScansTab", DataDefinitionsBase.DisplayScansTabColumn, problemConfiguration.DisplayScansTab);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DisplayScansTab, " = @DisplayScansTab,");
                }

                if (problemConfiguration.LoadSpan.DisplayConfigurationItemsTab.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@DisplayConfigurationItemsTab", DataDefinitionsBase.DisplayConfigurationItemsTabColumn, problemConfiguration.DisplayConfigurationItemsTab);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DisplayConfigurationItemsTab, " = @DisplayConfigurationItemsTab,");
                }

                if (problemConfiguration.LoadSpan.NotifyOnCreate.State == LoadSpanState.Dirty)
                {
                    // Enum values are written as their int value.
                    DataAccessService.AddParameter("@NotifyOnCreate", DataDefinitionsBase.NotifyOnCreateColumn, (int)problemConfiguration.NotifyOnCreate);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotifyOnCreate, " = @NotifyOnCreate,");
                }

                if (problemConfiguration.LoadSpan.NotifyOnWorkHistoryAdd.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@NotifyOnWorkHistoryAdd", DataDefinitionsBase.NotifyOnWorkHistoryAddColumn, (int)problemConfiguration.NotifyOnWorkHistoryAdd);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotifyOnWorkHistoryAdd, " = @NotifyOnWorkHistoryAdd,");
                }

                if (problemConfiguration.LoadSpan.NotifyOnReassignment.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@NotifyOnReassignment", DataDefinitionsBase.NotifyOnReassignmentColumn, (int)problemConfiguration.NotifyOnReassignment);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotifyOnReassignment, " = @NotifyOnReassignment,");
                }

                if (problemConfiguration.LoadSpan.NotifyOnWorkaroundFound.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@NotifyOnWorkaroundFound", DataDefinitionsBase.NotifyOnWorkaroundFoundColumn, (int)problemConfiguration.NotifyOnWorkaroundFound);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotifyOnWorkaroundFound, " = @NotifyOnWorkaroundFound,");
                }

                if (problemConfiguration.LoadSpan.NotifyOnClosed.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@NotifyOnClosed", DataDefinitionsBase.NotifyOnClosedColumn, (int)problemConfiguration.NotifyOnClosed);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotifyOnClosed, " = @NotifyOnClosed,");
                }

                if (problemConfiguration.LoadSpan.NotifyOnPublishedToEud.State == LoadSpanState.Dirty)
                {
                    DataAccessService.AddParameter("@NotifyOnPublishedToEud", DataDefinitionsBase.NotifyOnPublishedToEudColumn, (int)problemConfiguration.NotifyOnPublishedToEud);

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotifyOnPublishedToEud, " = @NotifyOnPublishedToEud,");
                }

                if (problemConfiguration.LoadSpan.DefaultAssignee.State == LoadSpanState.Dirty)
                {
                    // A null or unsaved related entity clears the foreign key to NULL.
                    if (problemConfiguration.DefaultAssignee == null || problemConfiguration.DefaultAssignee.IsNew)
                    {
                        DataAccessService.AddParameter("@DefaultAssigneeIdentifier", DataDefinitionsBase.DefaultAssigneeIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@DefaultAssigneeIdentifier", DataDefinitionsBase.DefaultAssigneeIdentifierColumn, problemConfiguration.DefaultAssignee.Identifier);
                    }

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultAssigneeIdentifier, " = @DefaultAssigneeIdentifier,");
                }

                if (problemConfiguration.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
                {
                    if (problemConfiguration.DefaultMapping == null || problemConfiguration.DefaultMapping.IsNew)
                    {
                        DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, problemConfiguration.DefaultMapping.Identifier);
                    }

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultMappingIdentifier, " = @DefaultMappingIdentifier,");
                }

                if (problemConfiguration.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
                {
                    if (problemConfiguration.DefaultStatus == null || problemConfiguration.DefaultStatus.IsNew)
                    {
                        DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, problemConfiguration.DefaultStatus.Identifier);
                    }

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultStatusIdentifier, " = @DefaultStatusIdentifier,");
                }

                if (problemConfiguration.LoadSpan.IncidentClosureStatus.State == LoadSpanState.Dirty)
                {
                    if (problemConfiguration.IncidentClosureStatus == null || problemConfiguration.IncidentClosureStatus.IsNew)
                    {
                        DataAccessService.AddParameter("@IncidentClosureStatusIdentifier", DataDefinitionsBase.IncidentClosureStatusIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@IncidentClosureStatusIdentifier", DataDefinitionsBase.IncidentClosureStatusIdentifierColumn, problemConfiguration.IncidentClosureStatus.Identifier);
                    }

                    statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentClosureStatusIdentifier, " = @IncidentClosureStatusIdentifier,");
                }

                // Removes the comma after the last assignment. IsBaseDirty has already guaranteed
                // that at least one assignment was appended before this trim.
                statement.Remove((statement.Length - 1), 1);

                // Only the row whose key matches the entity is updated.
                statement.Append(" WHERE ID = @identifier");
                // The key parameter is added last, after all value parameters.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemConfiguration.Identifier);

                DataAccessService.Execute(CommandType.Text, statement.ToString());
            }
            catch (SqlException exception)
            {
                // Single retry on error 1205, after clearing the parameters from the failed
                // attempt; other errors, or a failure on the retry, are rethrown.
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    Update(problemConfiguration, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Clears the parameters on every exit path, including after the nested retry call
                // has returned.
                DataAccessService.ClearParameters();
            }
        }

        #endregion Update Method

        #region Load Methods

        /// <summary>
        /// Loads a single instance of <see cref="ProblemConfiguration"/> using the supplied <see cref="Entities.Generated.ProblemConfigurationBase"/>.
        /// </summary>
        /// <param name="problemConfiguration">The <see cref="Entities.Generated.ProblemConfigurationBase"/> to update.</param>
        /// <returns>An instance of <see cref="ProblemConfiguration"/>.</returns>
        protected ProblemConfiguration Load(Entities.Generated.ProblemConfigurationBase problemConfiguration)
        {
            // Reloads by key into an existing instance, used by Get and Fill. It throws when the
            // key has no row.
            ValidateEntity(problemConfiguration, "problemConfiguration");

            EntityQuery entityQuery = new EntityQuery();
            // Builds the filter "CONFIG_PROBLEM.ID = @identifier" as a custom where condition and
            // binds the value separately below.
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // The parameter has to be registered before the reader is opened, because the
                // query built by the inner Load refers to @identifier.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemConfiguration.Identifier);

                return Load(problemConfiguration, entityQuery);
            }
            finally
            {
                // Clears @identifier after the read, whether it succeeded or threw.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads a single instance of <see cref="ProblemConfiguration"/> using the supplied <see cref="Entities.Generated.ProblemConfigurationBase"/> and <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="problemConfiguration">The <see cref="Entities.Generated.ProblemConfigurationBase"/> to update.</param>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <returns>An instance of <see cref="ProblemConfiguration"/>.</returns>
        protected ProblemConfiguration Load(Entities.Generated.ProblemConfigurationBase problemConfiguration, EntityQuery entityQuery)
        {
            // Allows one retry on error 1205.
            return Load(problemConfiguration, entityQuery, true);
        }

        /// <summary>
        /// Loads a single instance of <see cref="ProblemConfiguration"/> using the supplied <see cref="Entities.Generated.ProblemConfigurationBase"/> and <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="problemConfiguration">The <see cref="Entities.Generated.ProblemConfigurationBase"/> to update.</param>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <returns>An instance of <see cref="ProblemConfiguration"/>.</returns>
        /// <param name="reTryOnSqlException"><b>true</b> to re-try the statement if a SQL connection or SQL deadlock error occurs.</param>
        private ProblemConfiguration Load(Entities.Generated.ProblemConfigurationBase problemConfiguration, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(problemConfiguration, "problemConfiguration");

            IDataReader reader = null;

            try
            {
                // The reader uses the entity's own load span, so only the columns it asks for are
                // selected.
                reader = GetReader(problemConfiguration.LoadSpan, entityQuery);

                if ((reader != null) && reader.Read())
                {
                    // The instance is cast to ProblemConfiguration, so a ProblemConfigurationBase
                    // of any other concrete type causes an InvalidCastException here. Only the
                    // first row is read.
                    return LoadFromReader((ProblemConfiguration)problemConfiguration, reader);
                }
                else
                {
                    // No matching row is an error on this path. The missing key is attached to the
                    // exception's AdditionalInformation.
                    EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    exception.AdditionalInformation.Add("Identifier", problemConfiguration.Identifier.ToString());
                    throw exception;
                }
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);

                    // The reader is closed before the retry opens a new one.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // This retry does not clear parameters first, so @identifier, added by the
                    // calling overload, is still registered when the query runs again.
                    return Load(problemConfiguration, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every exit, after the entity has been filled or the
                // exception built.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Loads a single instance of <see cref="ProblemConfiguration"/> using the supplied <see cref="ProblemConfigurationLoadSpan"/> and <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded.</param>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <returns>An instance of <see cref="ProblemConfiguration"/>.</returns>
        protected ProblemConfiguration Load(ProblemConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Allows one retry on error 1205.
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Loads a single instance of <see cref="ProblemConfiguration"/> using the supplied <see cref="ProblemConfigurationLoadSpan"/> and <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded.</param>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <param name="reTryOnSqlException"><b>true</b> to re-try the statement if a SQL connection or SQL deadlock error occurs.</param>
        /// <returns>An instance of <see cref="ProblemConfiguration"/>.</returns>
        private ProblemConfiguration Load(ProblemConfigurationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Loads the first row matching the query into a new entity instead of filling an
            // existing one.
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if ((reader != null) && reader.Read())
                {
                    // Reads the key from the ID column, using 0 when it is NULL, then builds the
                    // entity and fills it from the same row.
                    return LoadFromReader(new ProblemConfiguration(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
                }
                else
                {
                    // Unlike the entity-based overload, an empty result returns null here.
                    return null;
                }
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return Load(loadSpan, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        #endregion Load Methods

        #region LoadCollection Method

        /// <summary>
        /// Gets a collection of <see cref="ProblemConfiguration"/> objects.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded for each <see cref="ProblemConfiguration"/> contained in the collection.</param>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <returns>A collection of <see cref="ProblemConfiguration"/> objects.</returns>
        protected virtual ProblemConfigurationCollection LoadCollection(ProblemConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Takes the command timeout from the query when there is one. With no query it falls
            // back to 30.
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return LoadCollection(loadSpan, entityQuery, 30);
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="ProblemConfiguration"/> objects.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded for each <see cref="ProblemConfiguration"/> contained in the collection.</param>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <param name="commandTimeout">The time to allow the command to execute before raising a timeout error. A value of 0 indicates no limit; avoid this setting because an attempt to execute a command will wait indefinitely.</param>
        /// <returns>A collection of <see cref="ProblemConfiguration"/> objects.</returns>
        protected virtual ProblemConfigurationCollection LoadCollection(ProblemConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Allows one retry on error 1205.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets a collection of <see cref="ProblemConfiguration"/> objects.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded for each <see cref="ProblemConfiguration"/> contained in the collection.</param>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <param name="commandTimeout">The time to allow the command to execute before raising a timeout error. A value of 0 indicates no limit; avoid this setting because an attempt to execute a command will wait indefinitely.</param>
        /// <param name="reTryOnSqlException"><b>true</b> to re-try the statement if a SQL connection or SQL deadlock error occurs.</param>
        /// <returns>A collection of <see cref="ProblemConfiguration"/> objects.</returns>
        private ProblemConfigurationCollection LoadCollection(ProblemConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // Rows are materialised into a new collection in reader order. An empty result returns
            // an empty collection, not null.
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // Created before the try, but the retry builds its own collection, so rows added
            // before a failure are discarded with this one.
            ProblemConfigurationCollection problemConfigurations = new ProblemConfigurationCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if ((reader != null) && reader.Read())
                {
                    // IsLoading is raised before the first Add and lowered after the last. It is
                    // only touched when at least one row exists.
                    problemConfigurations.IsLoading = true;

                    ProblemConfiguration problemConfiguration = null;

                    do
                    {
                        // Each row becomes a new entity carrying the shared load span, keyed by
                        // its ID column with 0 used for NULL.
                        problemConfiguration = new ProblemConfiguration(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                        problemConfigurations.Add(LoadFromReader(problemConfiguration, reader));
                    }
                    while (reader.Read());

                    problemConfigurations.IsLoading = false;
                }

                // The loop has consumed every row, so the collection holds one entity per returned
                // row.
                return problemConfigurations;
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Retries with the same query and timeout.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        #endregion LoadCollection Method

        #region GetCollectionCount Method

        /// <summary>
        /// Gets the number of rows in the DataSource that match the criteria in the supplied <see cref="ProblemConfiguration"/> and <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <returns>An integer of the number of rows in the DataSource that match the criteria of the supplied entity instance and query parameter.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            // Uses the query's SqlTimeout when a query is given, otherwise 30.
            if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }
            else
            {
                return GetCollectionCount(entityQuery, 30);
            }
        }

        /// <summary>
        /// Gets the number of rows in the DataSource that match the criteria in the supplied <see cref="ProblemConfiguration"/> and <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <param name="commandTimeout">The time to allow the command to execute before raising a timeout error. A value of 0 indicates no limit; avoid this setting because an attempt to execute a command will wait indefinitely.</param>
        /// <returns>An integer of the number of rows in the DataSource that match the criteria of the supplied entity instance and query parameter.</returns>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            // Allows one retry on error 1205.
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Gets the number of rows in the DataSource that match the criteria in the supplied <see cref="ProblemConfiguration"/> and <see cref="EntityQuery"/>.
        /// </summary>
        /// <param name="entityQuery">A <see cref="EntityQuery"/> that contains additional query information that will impact the results of the returned data.</param>
        /// <param name="commandTimeout">The time to allow the command to execute before raising a timeout error. A value of 0 indicates no limit; avoid this setting because an attempt to execute a command will wait indefinitely.</param>
        /// <param name="reTryOnSqlException"><b>true</b> to re-try the statement if a SQL connection or SQL deadlock error occurs.</param>
        /// <returns>An integer of the number of rows in the DataSource that match the criteria of the supplied entity instance and query parameter.</returns>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder selectStatement = new StringBuilder();
            // Counts keys in the base table. Example with no query: "SELECT
            // COUNT(CONFIG_PROBLEM.ID) FROM CONFIG_PROBLEM".
            selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                // Applies the same joins and where clause as the select path, so the count matches
                // the filtered rows; paging and sort order are not applied.
                selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            try
            {
                // COUNT returns an int, so the scalar result is unboxed directly.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
            }
            catch (SqlException exception)
            {
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
                    // Retries after a log entry. This catch block clears no parameters.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

        #endregion GetCollectionCount Method

        #region Reader Methods

        /// <summary>
        /// Gets a SQL safe <see cref="IDataReader"/> that can be used as a Database Cursor using the supplied <see cref="ProblemConfigurationLoadSpan"/>.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded.</param>
        /// <returns>A SQL safe <see cref="IDataReader"/> that can be used as a Database Cursor.</returns>
        protected IDataReader GetReader(ProblemConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Fixed 30 timeout. The Load overloads call this one, so a query's SqlTimeout is not
            // used for single-row loads.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Gets a SQL safe <see cref="IDataReader"/> that can be used as a Database Cursor using the supplied <see cref="ProblemConfigurationLoadSpan"/> and <paramref name="commandTimeout"/>.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded.</param>
        /// <param name="commandTimeout">The time to allow the command to execute before raising a timeout error. A value of 0 indicates no limit; avoid this setting because an attempt to execute a command will wait indefinitely.</param>
        /// <returns>A SQL safe <see cref="IDataReader"/> that can be used as a Database Cursor.</returns>
        protected IDataReader GetReader(ProblemConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            // The whole statement is rebuilt from the load span and query on every call.
            string statement = GetSelectStatement(loadSpan, entityQuery);

            // The reader comes back through an out parameter and is passed to the caller unread.
            // Callers are responsible for closing it.
            DataAccessService.Execute(CommandType.Text, statement, out reader, commandTimeout);
            return reader;
        }

        #endregion Reader Methods

        #region LoadFromReader Method

        /// <summary>
        /// Loads a <see cref="ProblemConfiguration"/> with the specified <see cref="IDataReader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="IDataReader"/> to load.</param>
        /// <param name="problemConfiguration">The <see cref="ProblemConfiguration"/> to load with values.</param>
        protected ProblemConfiguration LoadFromReader(ProblemConfiguration problemConfiguration, IDataReader reader)
        {
            // Copies the selected columns of the current reader row into the entity and returns
            // the same instance.
            ValidateEntity(problemConfiguration, "problemConfiguration");

            // When the load span does not ask for properties, the entity is returned with only
            // what it already held.
            if (problemConfiguration.LoadSpan.LoadProperties)
            {
                //We want to make sure that the LoadSpan datails are not disrupted during the Load process, so we will turn off the LoadingSpan property during the Load method
                problemConfiguration.SetLoadingStatus(true);

                // The Load-and-not-Dirty test matches GetColumnsToSelect exactly, so every column
                // read here is in the result set. Dirty properties keep their unsaved in-memory
                // values instead of being overwritten by the stored ones.
                if (problemConfiguration.LoadSpan.CloseIncidentOnProblemClose.Load && problemConfiguration.LoadSpan.CloseIncidentOnProblemClose.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.CloseIncidentOnProblemClose = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CloseIncidentOnProblemClose, false);
                }

                if (problemConfiguration.LoadSpan.UseCustomFields.Load && problemConfiguration.LoadSpan.UseCustomFields.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.UseCustomFields = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UseCustomFields, false);
                }

                if (problemConfiguration.LoadSpan.CustomFieldsTabName.Load && problemConfiguration.LoadSpan.CustomFieldsTabName.State != LoadSpanState.Dirty)
                {
                    // A NULL tab name is loaded as an empty string, not null.
                    problemConfiguration.CustomFieldsTabName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomFieldsTabName, string.Empty);
                }

                if (problemConfiguration.LoadSpan.SetAssigneeAsAuthor.Load && problemConfiguration.LoadSpan.SetAssigneeAsAuthor.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.SetAssigneeAsAuthor = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SetAssigneeAsAuthor, false);
                }

                if (problemConfiguration.LoadSpan.DisplayAssetsTab.Load && problemConfiguration.LoadSpan.DisplayAssetsTab.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.DisplayAssetsTab = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DisplayAssetsTab, false);
                }

                if (problemConfiguration.LoadSpan.DisplayScansTab.Load && problemConfiguration.LoadSpan.DisplayScansTab.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.DisplayScansTab = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DisplayScansTab, false);
                }

                if (problemConfiguration.LoadSpan.DisplayConfigurationItemsTab.Load && problemConfiguration.LoadSpan.DisplayConfigurationItemsTab.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.DisplayConfigurationItemsTab = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DisplayConfigurationItemsTab, false);
                }

                if (problemConfiguration.LoadSpan.NotifyOnCreate.Load && problemConfiguration.LoadSpan.NotifyOnCreate.State != LoadSpanState.Dirty)
                {
                    // A NULL notification column becomes 0 before the cast to
                    // IncidentNotificationRecipient.
                    problemConfiguration.NotifyOnCreate = (IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NotifyOnCreate, 0));
                }

                if (problemConfiguration.LoadSpan.NotifyOnWorkHistoryAdd.Load && problemConfiguration.LoadSpan.NotifyOnWorkHistoryAdd.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.NotifyOnWorkHistoryAdd = (IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NotifyOnWorkHistoryAdd, 0));
                }

                if (problemConfiguration.LoadSpan.NotifyOnReassignment.Load && problemConfiguration.LoadSpan.NotifyOnReassignment.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.NotifyOnReassignment = (IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NotifyOnReassignment, 0));
                }

                if (problemConfiguration.LoadSpan.NotifyOnWorkaroundFound.Load && problemConfiguration.LoadSpan.NotifyOnWorkaroundFound.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.NotifyOnWorkaroundFound = (IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NotifyOnWorkaroundFound, 0));
                }

                if (problemConfiguration.LoadSpan.NotifyOnClosed.Load && problemConfiguration.LoadSpan.NotifyOnClosed.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.NotifyOnClosed = (IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NotifyOnClosed, 0));
                }

                if (problemConfiguration.LoadSpan.NotifyOnPublishedToEud.Load && problemConfiguration.LoadSpan.NotifyOnPublishedToEud.State != LoadSpanState.Dirty)
                {
                    problemConfiguration.NotifyOnPublishedToEud = (IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NotifyOnPublishedToEud, 0));
                }

                // Reused for each of the four foreign keys below.
                int relatedEntityId = 0;

                if (problemConfiguration.LoadSpan.DefaultAssignee.Load && problemConfiguration.LoadSpan.DefaultAssignee.State != LoadSpanState.Dirty)
                {
                    // A NULL foreign key reads as 0.
                    relatedEntityId = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultAssigneeIdentifier, 0);
                    // Only positive identifiers are treated as a reference to an existing row.
                    if (relatedEntityId > 0)
                    {
                        // When the stored key equals the current related object's Identifier, that
                        // object is kept, so any properties already loaded on it are not lost. For
                        // example, stored 7 and current 7 leaves it alone, while stored 9 and
                        // current 7 replaces it with a stub keyed 9.
                        if (relatedEntityId != problemConfiguration.DefaultAssignee.Identifier )
                        {
                            problemConfiguration.DefaultAssignee = new SupportRepresentative(relatedEntityId);
                        }
                    }
                    else
                    {
                        // A NULL or non-positive key gives an empty representative instead of
                        // null. Insert and Update treat that object as IsNew and write NULL back.
                        problemConfiguration.DefaultAssignee = new SupportRepresentative();
                    }
                }

                if (problemConfiguration.LoadSpan.DefaultMapping.Load && problemConfiguration.LoadSpan.DefaultMapping.State != LoadSpanState.Dirty)
                {
                    relatedEntityId = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultMappingIdentifier, 0);
                    if (relatedEntityId > 0)
                    {
                        if (relatedEntityId != problemConfiguration.DefaultMapping.Identifier )
                        {
                            problemConfiguration.DefaultMapping = new UrgencyImpactMapping(relatedEntityId);
                        }
                    }
                    else
                    {
                        problemConfiguration.DefaultMapping = new UrgencyImpactMapping();
                    }
                }

                if (problemConfiguration.LoadSpan.DefaultStatus.Load && problemConfiguration.LoadSpan.DefaultStatus.State != LoadSpanState.Dirty)
                {
                    relatedEntityId = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultStatusIdentifier, 0);
                    if (relatedEntityId > 0)
                    {
                        if (relatedEntityId != problemConfiguration.DefaultStatus.Identifier )
                        {
                            problemConfiguration.DefaultStatus = new ProblemStatus(relatedEntityId);
                        }
                    }
                    else
                    {
                        problemConfiguration.DefaultStatus = new ProblemStatus();
                    }
                }

                // Same replace-or-keep rule for the closure status: a positive differing key
                // creates a stub, a matching key keeps the object, and 0 creates an empty one.
                if (problemConfiguration.LoadSpan.IncidentClosureStatus.Load && problemConfiguration.LoadSpan.IncidentClosureStatus.State != LoadSpanState.Dirty)
                {
                    relatedEntityId = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentClosureStatusIdentifier, 0);
                    if (relatedEntityId > 0)
                    {
                        if (relatedEntityId != problemConfiguration.IncidentClosureStatus.Identifier )
                        {
                            problemConfiguration.IncidentClosureStatus = new IncidentStatus(relatedEntityId);
                        }
                    }
                    else
                    {
                        problemConfiguration.IncidentClosureStatus = new IncidentStatus();
                    }
                }

                // Clears the loading status that was set before the property assignments.
                problemConfiguration.SetLoadingStatus(false);
            }

            // The same instance that was passed in is returned, which lets callers chain this call
            // or add it to a collection.
            return problemConfiguration;
        }

        #endregion LoadFromReader Method

        #region SelectStatement Methods

        /// <summary>
        /// Gets a Transact-SQL select statement that can be used to retrieve the specified properties from the database.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded.</param>
        /// <returns>A Transact-SQL select statement that can be used to retrieve the specified properties from the database.</returns>
        protected string GetSelectStatement(ProblemConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Builds the full SELECT text. A paged query is wrapped in an outer query that filters
            // on ROW_NUMBER.
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder selectStatement = new StringBuilder("SELECT ");

            // The column list is kept so it can be reused in the outer SELECT when paging.
            string columns = GetColumnsToSelect(loadSpan);

            selectStatement.Append(columns);

            // For paging, a row number is added, ordered by the resolved sort expression, or by
            // the key when no sort is given.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // Falling back to the key ordering keeps page boundaries deterministic.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    selectStatement.Append(entityQuery.GetResolvedSortExpression(ProblemConfigurationProviderBase.DataDefinitionsBase.ResolvePropertyName));
                }

                selectStatement.Append(") as RowNum");
            }

            // The trailing space separates the table name from the first JOIN or WHERE text.
            selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                // Join and where text come from the query, resolved through this table's
                // callbacks. The callbacks add the related-table joins and qualify the column
                // names.
                selectStatement.Append(entityQuery.GetJoinStatement(ProblemConfigurationProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
                selectStatement.Append(entityQuery.GetResolvedWhereClause(ProblemConfigurationProviderBase.DataDefinitionsBase.ResolvePropertyName));
            }

            // An inner ORDER BY is only emitted without paging; when paging, order is set by the
            // row number and the outer ORDER BY RowNum.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(ProblemConfigurationProviderBase.DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Prepends the outer SELECT over the same columns. Because the derived table is
                // aliased CONFIG_PROBLEM, names like "CONFIG_PROBLEM.ID" still resolve.
                selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columns));
                // StartRowIndex is zero-based and RowNum is one-based. Example: StartRowIndex 20
                // and MaximumRows 10 give "RowNum BETWEEN 21 AND 30".
                selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return selectStatement.ToString();
        }

        /// <summary>
        /// Gets a string of the columns that will be returned in the query with the specified <see cref="ProblemConfigurationLoadSpan"/> value.
        /// </summary>
        /// <param name="loadSpan">A <see cref="ProblemConfigurationLoadSpan"/> enumeration value that indicates which properties should be loaded.</param>
        /// <returns>A string of the columns that will be returned in the query with the specified <see cref="ProblemConfigurationLoadSpan"/> value.</returns>
        protected string GetColumnsToSelect(ProblemConfigurationLoadSpan loadSpan)
        {
            // Builds the comma-separated column list, each column qualified by the table name.
            StringBuilder selectStatement = new StringBuilder();

            // The key is always selected first, because every load path reads ID.
            selectStatement.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Each column is included only if its property is to be loaded and is not Dirty. This
            // must stay identical to the test in LoadFromReader.
            if (loadSpan.CloseIncidentOnProblemClose.Load && loadSpan.CloseIncidentOnProblemClose.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CloseIncidentOnProblemClose);
            }

            if (loadSpan.UseCustomFields.Load && loadSpan.UseCustomFields.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UseCustomFields);
            }

            if (loadSpan.CustomFieldsTabName.Load && loadSpan.CustomFieldsTabName.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomFieldsTabName);
            }

            if (loadSpan.SetAssigneeAsAuthor.Load && loadSpan.SetAssigneeAsAuthor.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SetAssigneeAsAuthor);
            }

            if (loadSpan.DisplayAssetsTab.Load && loadSpan.DisplayAssetsTab.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DisplayAssetsTab);
            }

            if (loadSpan.DisplayScansTab.Load && loadSpan.DisplayScansTab.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DisplayScansTab);
            }

            if (loadSpan.DisplayConfigurationItemsTab.Load && loadSpan.DisplayConfigurationItemsTab.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DisplayConfigurationItemsTab);
            }

            if (loadSpan.NotifyOnCreate.Load && loadSpan.NotifyOnCreate.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotifyOnCreate);
            }

            if (loadSpan.NotifyOnWorkHistoryAdd.Load && loadSpan.NotifyOnWorkHistoryAdd.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotifyOnWorkHistoryAdd);
            }

            if (loadSpan.NotifyOnReassignment.Load && loadSpan.NotifyOnReassignment.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotifyOnReassignment);
            }

            if (loadSpan.NotifyOnWorkaroundFound.Load && loadSpan.NotifyOnWorkaroundFound.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotifyOnWorkaroundFound);
            }

            if (loadSpan.NotifyOnClosed.Load && loadSpan.NotifyOnClosed.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotifyOnClosed);
            }

            if (loadSpan.NotifyOnPublishedToEud.Load && loadSpan.NotifyOnPublishedToEud.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotifyOnPublishedToEud);
            }

            // Related entities are selected only as their foreign-key column. LoadFromReader turns
            // that key into a stub entity, so no joined columns are needed.
            if (loadSpan.DefaultAssignee.Load && loadSpan.DefaultAssignee.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultAssigneeIdentifier);
            }

            if (loadSpan.DefaultMapping.Load && loadSpan.DefaultMapping.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultMappingIdentifier);
            }

            if (loadSpan.DefaultStatus.Load && loadSpan.DefaultStatus.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultStatusIdentifier);
            }

            if (loadSpan.IncidentClosureStatus.Load && loadSpan.IncidentClosureStatus.State != LoadSpanState.Dirty)
            {
                selectStatement.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentClosureStatusIdentifier);
            }

            return selectStatement.ToString();
        }

        #endregion SelectStatement Methods
    }
}
