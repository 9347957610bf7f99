using System;
using Fenvolia.cSupport.Entities;
using System.Data;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using System.Text;
using Fenvolia.cSupport.Entities.Collections;
using LoadSpans = Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	///  This class is the base provider class for the
	///  <see cref="Fenvolia.cSupport.Providers.ConfigurationItemIntegrationDefinitionProvider"/> class and 
	///  represents the CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS database table.
	/// </summary>
	internal abstract class ConfigurationItemIntegrationDefinitionProviderBase : ProviderBase
	{
		#region database table column definitions
		/// <summary>
		/// Holds the table name, the column names as constants and a ColumnInfo per column giving
		/// its parameter type and, where one is given, a size: LABEL, CONNECTION_STRING, USERNAME
		/// and PASSWORD are 255, the five mapping and owner column-name fields are 50, SQL_QUERY
		/// has no size and the two mapping fields are passed as StringXml. The constants are what
		/// the statement builders and the two static resolvers below read, so renaming a database
		/// column means changing the constant here and the literal column names that
		/// GetColumnsToSelect and GetSelectStatement spell out directly.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			///  This data structure contains the actual names of the table 
			///  and columns in the database.
			/// </summary>

			/// <summary>
			/// CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS
			/// </summary>
			public const string Table = "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS";
			/// <summary>
			/// ID
			/// </summary>
			public const string Identifier = "ID";
			/// <summary>
			/// LABEL
			/// </summary>
			public const string Label = "LABEL";
			/// <summary>
			/// CONNECTION_STRING
			/// </summary>
			public const string ConnectionString = "CONNECTION_STRING";
			/// <summary>
			/// IS_WINDOWS_AUTH
			/// </summary>
			public const string WindowsAuthentication = "IS_WINDOWS_AUTH";
			/// <summary>
			/// SQL_QUERY
			/// </summary>
			public const string SQLQuery = "SQL_QUERY";
			/// <summary>
			/// USERNAME
			/// </summary>
			public const string User = "USERNAME";
			/// <summary>
			/// PASSWORD
			/// </summary>
			public const string Password = "PASSWORD";
			/// <summary>
			/// CONFIGURATION_ITEM_NAME_COLUMN
			/// </summary>
			public const string ConfigurationItemNameColumn = "CONFIGURATION_ITEM_NAME_COLUMN";
			/// <summary>
			/// MAP_CONFIGURATION_ITEM_TYPE
			/// </summary>
			public const string MapConfigurationItemType = "MAP_CONFIGURATION_ITEM_TYPE";
			/// <summary>
			/// CONFIGURATION_ITEM_TYPE_COLUMN
			/// </summary>
			public const string ConfigurationItemTypeColumn = "CONFIGURATION_ITEM_TYPE_COLUMN";
			/// <summary>
			/// CREATE_TYPE
			/// </summary>
			public const string CreateType = "CREATE_TYPE";
			/// <summary>
			/// MAP_CONFIGURATION_ITEM_STATUS
			/// </summary>
			public const string MapConfigurationItemStatus = "MAP_CONFIGURATION_ITEM_STATUS";
			/// <summary>
			/// CONFIGURATION_ITEM_STATUS_COLUMN
			/// </summary>
			public const string ConfigurationItemStatusColumn = "CONFIGURATION_ITEM_STATUS_COLUMN";
			/// <summary>
			/// CREATE_STATUS
			/// </summary>
			public const string CreateStatus = "CREATE_STATUS";
			/// <summary>
			/// MAP_OWNER
			/// </summary>
			public const string MapOwner = "MAP_OWNER";
			/// <summary>
			/// OWNER_FNAME_COLUMN
			/// </summary>
			public const string OwnerFirstNameColumn = "OWNER_FNAME_COLUMN";
			/// <summary>
			/// OWNER_LNAME_COLUMN
			/// </summary>
			public const string OwnerLastNameColumn = "OWNER_LNAME_COLUMN";
			/// <summary>
			/// OWNER_EMAIL_COLUMN
			/// </summary>
			public const string OwnerEmailColumn = "OWNER_EMAIL_COLUMN";
			/// <summary>
			/// CREATE_CUSTOMER_OWNER
			/// </summary>
			public const string CreateCustomerOwner = "CREATE_CUSTOMER_OWNER";
			/// <summary>
			/// MAPPED_COLUMNS
			/// </summary>
			public const string MappedColumns = "MAPPED_COLUMNS";
			/// <summary>
			/// MAPPED_CUSTOM_FIELD_COLUMNS
			/// </summary>
			public const string MappedCustomFieldColumns = "MAPPED_CUSTOM_FIELD_COLUMNS";
			/// <summary>
			/// IS_ACTIVE
			/// </summary>
			public const string Active = "IS_ACTIVE";
			/// <summary>
			/// AGENT_THRESHOLD
			/// </summary>
			public const string AgentThreshold = "AGENT_THRESHOLD";
			/// <summary>
			/// DATE_LAST_RUN
			/// </summary>
			public const string DateTimeLastSync = "DATE_LAST_RUN";
			/// <summary>
			/// OVERRIDE_SCHEDULE
			/// </summary>
			public const string OverrideSchedule = "OVERRIDE_SCHEDULE";
			/// <summary>
			/// PENDING_DELETION
			/// </summary>
			public const string PendingDeletion = "PENDING_DELETION";
			/// <summary>
			/// SYNC_FIELDS
			/// </summary>
			public const string SyncFields = "SYNC_FIELDS";
			/// <summary>
			/// MAP_OWNER_TYPE
			/// </summary>
			public const string MapOwnerType = "MAP_OWNER_TYPE";
			/// <summary>
			/// DEFAULT_CUSTOMER_OWNER
			/// </summary>
			public const string DefaultCustomerOwnerIdentifier = "DEFAULT_CUSTOMER_OWNER";
			/// <summary>
			/// DEFAULT_REP_OWNER
			/// </summary>
			public const string DefaultRepOwnerIdentifier = "DEFAULT_REP_OWNER";
			/// <summary>
			/// DEFAULT_CONFIGURATION_ITEM_TYPE
			/// </summary>
			public const string DefaultConfigurationItemTypeIdentifier = "DEFAULT_CONFIGURATION_ITEM_TYPE";
			/// <summary>
			/// DEFAULT_CONFIGURATION_ITEM_STATUS
			/// </summary>
			public const string DefaultConfigurationItemStatusIdentifier = "DEFAULT_CONFIGURATION_ITEM_STATUS";

			/// <summary>
			/// This data structure contains the column names and types used in data access.
			/// </summary>
			/// <summary>
			/// ID
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			/// <summary>
			/// LABEL
			/// </summary>
			public static readonly ColumnInfo LabelColumn = new ColumnInfo("LABEL", ParameterType.String, 255);
			/// <summary>
			/// CONNECTION_STRING
			/// </summary>
			public static readonly ColumnInfo ConnectionStringColumn = new ColumnInfo("CONNECTION_STRING", ParameterType.String, 255);
			/// <summary>
			/// IS_WINDOWS_AUTH
			/// </summary>
			public static readonly ColumnInfo WindowsAuthenticationColumn = new ColumnInfo("IS_WINDOWS_AUTH", ParameterType.Boolean);
			/// <summary>
			/// SQL_QUERY
			/// </summary>
			public static readonly ColumnInfo SQLQueryColumn = new ColumnInfo("SQL_QUERY", ParameterType.String);
			/// <summary>
			/// USERNAME
			/// </summary>
			public static readonly ColumnInfo UserColumn = new ColumnInfo("USERNAME", ParameterType.String, 255);
			/// <summary>
			/// PASSWORD
			/// </summary>
			public static readonly ColumnInfo PasswordColumn = new ColumnInfo("PASSWORD", ParameterType.String, 255);
			/// <summary>
			/// CONFIGURATION_ITEM_NAME_COLUMN
			/// </summary>
			public static readonly ColumnInfo ConfigurationItemNameColumnColumn = new ColumnInfo("CONFIGURATION_ITEM_NAME_COLUMN", ParameterType.String, 50);
			/// <summary>
			/// MAP_CONFIGURATION_ITEM_TYPE
			/// </summary>
			public static readonly ColumnInfo MapConfigurationItemTypeColumn = new ColumnInfo("MAP_CONFIGURATION_ITEM_TYPE", ParameterType.Boolean);
			/// <summary>
			/// CONFIGURATION_ITEM_TYPE_COLUMN
			/// </summary>
			public static readonly ColumnInfo ConfigurationItemTypeColumnColumn = new ColumnInfo("CONFIGURATION_ITEM_TYPE_COLUMN", ParameterType.String, 50);
			/// <summary>
			/// CREATE_TYPE
			/// </summary>
			public static readonly ColumnInfo CreateTypeColumn = new ColumnInfo("CREATE_TYPE", ParameterType.Boolean);
			/// <summary>
			/// MAP_CONFIGURATION_ITEM_STATUS
			/// </summary>
			public static readonly ColumnInfo MapConfigurationItemStatusColumn = new ColumnInfo("MAP_CONFIGURATION_ITEM_STATUS", ParameterType.Boolean);
			/// <summary>
			/// CONFIGURATION_ITEM_STATUS_COLUMN
			/// </summary>
			public static readonly ColumnInfo ConfigurationItemStatusColumnColumn = new ColumnInfo("CONFIGURATION_ITEM_STATUS_COLUMN", ParameterType.String, 50);
			/// <summary>
			/// CREATE_STATUS
			/// </summary>
			public static readonly ColumnInfo CreateStatusColumn = new ColumnInfo("CREATE_STATUS", ParameterType.Boolean);
			/// <summary>
			/// MAP_OWNER
			/// </summary>
			public static readonly ColumnInfo MapOwnerColumn = new ColumnInfo("MAP_OWNER", ParameterType.Boolean);
			/// <summary>
			/// OWNER_FNAME_COLUMN
			/// </summary>
			public static readonly ColumnInfo OwnerFirstNameColumnColumn = new ColumnInfo("OWNER_FNAME_COLUMN", ParameterType.String, 50);
			/// <summary>
			/// OWNER_LNAME_COLUMN
			/// </summary>
			public static readonly ColumnInfo OwnerLastNameColumnColumn = new ColumnInfo("OWNER_LNAME_COLUMN", ParameterType.String, 50);
			/// <summary>
			/// OWNER_EMAIL_COLUMN
			/// </summary>
			public static readonly ColumnInfo OwnerEmailColumnColumn = new ColumnInfo("OWNER_EMAIL_COLUMN", ParameterType.String, 50);
			/// <summary>
			/// CREATE_CUSTOMER_OWNER
			/// </summary>
			public static readonly ColumnInfo CreateCustomerOwnerColumn = new ColumnInfo("CREATE_CUSTOMER_OWNER", ParameterType.Boolean);
			/// <summary>
			/// MAPPED_COLUMNS
			/// </summary>
			public static readonly ColumnInfo MappedColumnsColumn = new ColumnInfo("MAPPED_COLUMNS", ParameterType.StringXml);
			/// <summary>
			/// MAPPED_CUSTOM_FIELD_COLUMNS
			/// </summary>
			public static readonly ColumnInfo MappedCustomFieldColumnsColumn = new ColumnInfo("MAPPED_CUSTOM_FIELD_COLUMNS", ParameterType.StringXml);
			/// <summary>
			/// IS_ACTIVE
			/// </summary>
			public static readonly ColumnInfo ActiveColumn = new ColumnInfo("IS_ACTIVE", ParameterType.Boolean);
			/// <summary>
			/// AGENT_THRESHOLD
			/// </summary>
			public static readonly ColumnInfo AgentThresholdColumn = new ColumnInfo("AGENT_THRESHOLD", ParameterType.Int32);
			/// <summary>
			/// DATE_LAST_RUN
			/// </summary>
			public static readonly ColumnInfo DateTimeLastSyncColumn = new ColumnInfo("DATE_LAST_RUN", ParameterType.DateTime);
			/// <summary>
			/// OVERRIDE_SCHEDULE
			/// </summary>
			public static readonly ColumnInfo OverrideScheduleColumn = new ColumnInfo("OVERRIDE_SCHEDULE", ParameterType.Boolean);
			/// <summary>
			/// PENDING_DELETION
			/// </summary>
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean);
			/// <summary>
			/// SYNC_FIELDS
			/// </summary>
			public static readonly ColumnInfo SyncFieldsColumn = new ColumnInfo("SYNC_FIELDS", ParameterType.Int32);
			/// <summary>
			/// MAP_OWNER_TYPE
			/// </summary>
			public static readonly ColumnInfo MapOwnerTypeColumn = new ColumnInfo("MAP_OWNER_TYPE", ParameterType.Int32);
			/// <summary>
			/// DEFAULT_CUSTOMER_OWNER
			/// </summary>
			public static readonly ColumnInfo DefaultCustomerOwnerIdentifierColumn = new ColumnInfo("DEFAULT_CUSTOMER_OWNER", ParameterType.Int32);
			/// <summary>
			/// DEFAULT_REP_OWNER
			/// </summary>
			public static readonly ColumnInfo DefaultRepOwnerIdentifierColumn = new ColumnInfo("DEFAULT_REP_OWNER", ParameterType.Int32);
			/// <summary>
			/// DEFAULT_CONFIGURATION_ITEM_TYPE
			/// </summary>
			public static readonly ColumnInfo DefaultConfigurationItemTypeIdentifierColumn = new ColumnInfo("DEFAULT_CONFIGURATION_ITEM_TYPE", ParameterType.Int32);
			/// <summary>
			/// DEFAULT_CONFIGURATION_ITEM_STATUS
			/// </summary>
			public static readonly ColumnInfo DefaultConfigurationItemStatusIdentifierColumn = new ColumnInfo("DEFAULT_CONFIGURATION_ITEM_STATUS", ParameterType.Int32);

			/// <summary>
			/// Turns a property-name expression from an EntityQuery, such as a sort or filter term,
			/// into the qualified column name used in SQL, keeping any text after the name. For
			/// example, "Label DESC" with a null alias becomes
			/// "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS.LABEL DESC". Paths through one of the
			/// four default lookups are handed to the related table's resolver; anything not
			/// matched raises NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias means the query runs against the table under its own name,
				// which is also how GetSelectStatement and GetCollectionCount name it in their
				// FROM clauses.
				if (String.IsNullOrEmpty(tableAlias)) 
					tableAlias = ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.Table;

				// Every column this method returns is qualified with the alias and a dot, so the
				// same name stays unambiguous once AddJoinsForPropertyName has joined other tables
				// into the query.
				string columnPrefix = string.Concat(tableAlias, ".");

				// A dotted prefix means the property lives on a related entity. The prefix is
				// stripped and the rest is resolved by that entity's own resolver, using the same
				// join alias AddJoinsForPropertyName gives the joined table, so that the resolved
				// column and its join refer to one table instance.
				if (valueContainingPropertyName.StartsWith("DefaultCustomerOwner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultCustomerOwner.", string.Empty);
					// The alias has the form "<related table>__DEFAULT_CUSTOMER_OWNER". Because
					// the foreign-key column is part of it, two joins from this table to the same
					// related table through different columns would still get distinct aliases.
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultCustomerOwnerIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("DefaultRepOwner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultRepOwner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultRepOwnerIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("DefaultConfigurationItemType."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultConfigurationItemType.", string.Empty);
					return ConfigurationItemTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", ConfigurationItemTypeProviderBase.DataDefinitionsBase.Table, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultConfigurationItemTypeIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("DefaultConfigurationItemStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultConfigurationItemStatus.", string.Empty);
					return ConfigurationItemStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", ConfigurationItemStatusProviderBase.DataDefinitionsBase.Table, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultConfigurationItemStatusIdentifier));
				}

				// Each name matches only when it is the whole value or is followed by a space, as
				// in "Active ASC". The trailing space is what keeps similar names apart:
				// "MapOwnerType DESC" does not start with "MapOwner " and so falls through to its
				// own branch further down. The four default-lookup properties have no branch here,
				// so the bare names without a dotted path reach the exception below.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", columnPrefix + Identifier);
				else if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
					return valueContainingPropertyName.Replace("Label", columnPrefix + Label);
				else if (valueContainingPropertyName.Equals("ConnectionString") || valueContainingPropertyName.StartsWith("ConnectionString "))
					return valueContainingPropertyName.Replace("ConnectionString", columnPrefix + ConnectionString);
				else if (valueContainingPropertyName.Equals("WindowsAuthentication") || valueContainingPropertyName.StartsWith("WindowsAuthentication "))
					return valueContainingPropertyName.Replace("WindowsAuthentication", columnPrefix + WindowsAuthentication);
				else if (valueContainingPropertyName.Equals("SQLQuery") || valueContainingPropertyName.StartsWith("SQLQuery "))
					return valueContainingPropertyName.Replace("SQLQuery", columnPrefix + SQLQuery);
				else if (valueContainingPropertyName.Equals("User") || valueContainingPropertyName.StartsWith("User "))
					return valueContainingPropertyName.Replace("User", columnPrefix + User);
				else if (valueContainingPropertyName.Equals("Password") || valueContainingPropertyName.StartsWith("Password "))
					return valueContainingPropertyName.Replace("Password", columnPrefix + Password);
				else if (valueContainingPropertyName.Equals("ConfigurationItemNameColumn") || valueContainingPropertyName.StartsWith("ConfigurationItemNameColumn "))
					return valueContainingPropertyName.Replace("ConfigurationItemNameColumn", columnPrefix + ConfigurationItemNameColumn);
				else if (valueContainingPropertyName.Equals("MapConfigurationItemType") || valueContainingPropertyName.StartsWith("MapConfigurationItemType "))
					return valueContainingPropertyName.Replace("MapConfigurationItemType", columnPrefix + MapConfigurationItemType);
				else if (valueContainingPropertyName.Equals("ConfigurationItemTypeColumn") || valueContainingPropertyName.StartsWith("ConfigurationItemTypeColumn "))
					return valueContainingPropertyName.Replace("ConfigurationItemTypeColumn", columnPrefix + ConfigurationItemTypeColumn);
				else if (valueContainingPropertyName.Equals("CreateType") || valueContainingPropertyName.StartsWith("CreateType "))
					return valueContainingPropertyName.Replace("CreateType", columnPrefix + CreateType);
				else if (valueContainingPropertyName.Equals("MapConfigurationItemStatus") || valueContainingPropertyName.StartsWith("MapConfigurationItemStatus "))
					return valueContainingPropertyName.Replace("MapConfigurationItemStatus", columnPrefix + MapConfigurationItemStatus);
				else if (valueContainingPropertyName.Equals("ConfigurationItemStatusColumn") || valueContainingPropertyName.StartsWith("ConfigurationItemStatusColumn "))
					return valueContainingPropertyName.Replace("ConfigurationItemStatusColumn", columnPrefix + ConfigurationItemStatusColumn);
				else if (valueContainingPropertyName.Equals("CreateStatus") || valueContainingPropertyName.StartsWith("CreateStatus "))
					return valueContainingPropertyName.Replace("CreateStatus", columnPrefix + CreateStatus);
				else if (valueContainingPropertyName.Equals("MapOwner") || valueContainingPropertyName.StartsWith("MapOwner "))
					return valueContainingPropertyName.Replace("MapOwner", columnPrefix + MapOwner);
				else if (valueContainingPropertyName.Equals("OwnerFirstNameColumn") || valueContainingPropertyName.StartsWith("OwnerFirstNameColumn "))
					return valueContainingPropertyName.Replace("OwnerFirstNameColumn", columnPrefix + OwnerFirstNameColumn);
				else if (valueContainingPropertyName.Equals("OwnerLastNameColumn") || valueContainingPropertyName.StartsWith("OwnerLastNameColumn "))
					return valueContainingPropertyName.Replace("OwnerLastNameColumn", columnPrefix + OwnerLastNameColumn);
				else if (valueContainingPropertyName.Equals("OwnerEmailColumn") || valueContainingPropertyName.StartsWith("OwnerEmailColumn "))
					return valueContainingPropertyName.Replace("OwnerEmailColumn", columnPrefix + OwnerEmailColumn);
				else if (valueContainingPropertyName.Equals("CreateCustomerOwner") || valueContainingPropertyName.StartsWith("CreateCustomerOwner "))
					return valueContainingPropertyName.Replace("CreateCustomerOwner", columnPrefix + CreateCustomerOwner);
				else if (valueContainingPropertyName.Equals("MappedColumns") || valueContainingPropertyName.StartsWith("MappedColumns "))
					return valueContainingPropertyName.Replace("MappedColumns", columnPrefix + MappedColumns);
				else if (valueContainingPropertyName.Equals("MappedCustomFieldColumns") || valueContainingPropertyName.StartsWith("MappedCustomFieldColumns "))
					return valueContainingPropertyName.Replace("MappedCustomFieldColumns", columnPrefix + MappedCustomFieldColumns);
				else if (valueContainingPropertyName.Equals("Active") || valueContainingPropertyName.StartsWith("Active "))
					return valueContainingPropertyName.Replace("Active", columnPrefix + Active);
				else if (valueContainingPropertyName.Equals("AgentThreshold") || valueContainingPropertyName.StartsWith("AgentThreshold "))
					return valueContainingPropertyName.Replace("AgentThreshold", columnPrefix + AgentThreshold);
				else if (valueContainingPropertyName.Equals("DateTimeLastSync") || valueContainingPropertyName.StartsWith("DateTimeLastSync "))
					return valueContainingPropertyName.Replace("DateTimeLastSync", columnPrefix + DateTimeLastSync);
				else if (valueContainingPropertyName.Equals("OverrideSchedule") || valueContainingPropertyName.StartsWith("OverrideSchedule "))
					return valueContainingPropertyName.Replace("OverrideSchedule", columnPrefix + OverrideSchedule);
				else if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
					return valueContainingPropertyName.Replace("PendingDeletion", columnPrefix + PendingDeletion);
				else if (valueContainingPropertyName.Equals("SyncFields") || valueContainingPropertyName.StartsWith("SyncFields "))
					return valueContainingPropertyName.Replace("SyncFields", columnPrefix + SyncFields);
				else if (valueContainingPropertyName.Equals("MapOwnerType") || valueContainingPropertyName.StartsWith("MapOwnerType "))
					return valueContainingPropertyName.Replace("MapOwnerType", columnPrefix + MapOwnerType);

				// Any value that matched neither a lookup prefix nor one of the column names ends
				// here; the message quotes the value as it stood after any prefix stripping.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds to joins the JOIN clauses needed before ResolvePropertyName's output can be
			/// used, recursing into the related provider for deeper paths. It changes the passed
			/// list and returns nothing; innerJoin picks INNER JOIN over LEFT OUTER JOIN, and
			/// tableAlias names the table the join starts from.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
			{
				// Defaults the alias the same way as ResolvePropertyName so that the ON clause
				// refers to the table under the name the FROM clause gives it.
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.Table;

				if (valueContainingPropertyName.StartsWith("DefaultCustomerOwner."))
				{
					// Built exactly as in ResolvePropertyName; the two must stay identical, or the
					// resolved column would name an alias that no join declares.
					var joinTableAlias = String.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultCustomerOwnerIdentifier);
					// The join is added only if no existing entry already contains the alias, so
					// several sort or filter terms through the same lookup share one join. For a
					// left join this yields " LEFT OUTER JOIN <customer table> AS <customer
					// table>__DEFAULT_CUSTOMER_OWNER ON
					// CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS.DEFAULT_CUSTOMER_OWNER =
					// <customer table>__DEFAULT_CUSTOMER_OWNER.<its identifier column>".
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultCustomerOwnerIdentifier, CustomerProviderBase.DataDefinitionsBase.Identifier));

					// After the join for this step is in place, the remaining path is passed on
					// with the join alias as the new table alias, so joins further along the path
					// chain from the joined table rather than from this one.
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultCustomerOwner.", string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// These checks are separate if statements rather than an else-if chain, so each
				// one tests the value as it stands after any earlier block has stripped its
				// prefix.
				if (valueContainingPropertyName.StartsWith("DefaultRepOwner."))
				{
					// Same pattern as the customer-owner block, keyed on the DEFAULT_REP_OWNER
					// column and the support representative table.
					var joinTableAlias = String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultRepOwnerIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultRepOwnerIdentifier, SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultRepOwner.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("DefaultConfigurationItemType."))
				{
					// Same pattern again for the DEFAULT_CONFIGURATION_ITEM_TYPE column; the alias
					// format matches the one ResolvePropertyName builds for this lookup.
					var joinTableAlias = String.Format("{0}__{1}", ConfigurationItemTypeProviderBase.DataDefinitionsBase.Table, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultConfigurationItemTypeIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), ConfigurationItemTypeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultConfigurationItemTypeIdentifier, ConfigurationItemTypeProviderBase.DataDefinitionsBase.Identifier));

					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultConfigurationItemType.", string.Empty);
					ConfigurationItemTypeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("DefaultConfigurationItemStatus."))
				{
					// Builds the alias for the DEFAULT_CONFIGURATION_ITEM_STATUS join in the same
					// format ResolvePropertyName uses for this lookup.
					var joinTableAlias = String.Format("{0}__{1}", ConfigurationItemStatusProviderBase.DataDefinitionsBase.Table, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultConfigurationItemStatusIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), ConfigurationItemStatusProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultConfigurationItemStatusIdentifier, ConfigurationItemStatusProviderBase.DataDefinitionsBase.Identifier));
				}
			}
		}
		#endregion

		#region public, internal methods
		/// <summary>
		/// Get a <see cref="ConfigurationItemIntegrationDefinition"/>
		/// </summary>
		/// <param name="identifier">The integer value of the identifier.</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan" /> that contains the load settings for this entity instance.</param>
		/// <returns>A <see cref="ConfigurationItemIntegrationDefinition"/></returns>
		internal virtual Fenvolia.cSupport.Entities.ConfigurationItemIntegrationDefinition Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			// Both checks run before any entity is created or any SQL is built, so invalid
			// arguments are reported through these validators rather than from inside the query.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and the caller's load span; Load then
			// fills in whichever fields the span selects. A missing row surfaces as the
			// EntryNotFoundException thrown further down, not as a null return.
			var configurationItemIntegrationDefinition = new ConfigurationItemIntegrationDefinition(identifier, loadSpan);
			return Load(configurationItemIntegrationDefinition);
		}

		/// <summary>
		/// Refreshes an existing entity in place from its row, using its own identifier and load
		/// span. The single-entity Load that this reaches casts the argument to
		/// ConfigurationItemIntegrationDefinition, so the object passed must be that type at run
		/// time.
		/// </summary>
		internal virtual void Fill(Entities.Generated.ConfigurationItemIntegrationDefinitionBase configurationItemIntegrationDefinition)
		{
			Load(configurationItemIntegrationDefinition);
		}

		/// <summary>
		/// Public entry point that allows one retry; the private overload runs with retry turned
		/// off on its second attempt, so a row is inserted at most twice over.
		/// </summary>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition)
		{
			 Insert(configurationItemIntegrationDefinition, reTryOnSqlException: true);
		}

		private void Insert(Fenvolia.cSupport.Entities.ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition, bool reTryOnSqlException)
		{
			// Validation happens outside the try block, so a validation failure neither takes part
			// in the retry logic nor reaches the finally that clears parameters.
			ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition", false);
			ValidateLoadSpan(configurationItemIntegrationDefinition.LoadSpan, "configurationItemIntegrationDefinition.LoadSpan");

			// Stays 0 unless the INSERT runs and the output parameter is read back, which happens
			// only on the path that falls through to SetIdentifier at the end.
			var identifier = 0;
			// The table name is written here as a literal rather than through
			// DataDefinitionsBase.Table, so the two must be kept in step by hand.
			var command = new StringBuilder("INSERT INTO CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS");

			try
			{
				// Only fields the load span marks as Dirty are written; anything not set on the
				// entity is left to the database column defaults. The column list and the VALUES
				// list are built side by side in the same order, so each column lines up with its
				// parameter.
				if (configurationItemIntegrationDefinition.LoadSpan.IsDirty)
				{
					command.Append(" (");
					// Collected separately and appended after the column list is closed, because
					// the column names and their parameter names are produced in the same pass.
					var values = new StringBuilder(" VALUES (");

					// A null string is sent as DBNull so the column stores SQL NULL; the same null
					// check is applied to each of the string fields below.
					if (configurationItemIntegrationDefinition.LoadSpan.Label.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.Label == null)
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, configurationItemIntegrationDefinition.Label);

						command.AppendFormat("[{0}],", DataDefinitionsBase.Label);
						values.Append("@Label,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.ConnectionString.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.ConnectionString == null)
							DataAccessService.AddParameter("@ConnectionString", DataDefinitionsBase.ConnectionStringColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@ConnectionString", DataDefinitionsBase.ConnectionStringColumn, configurationItemIntegrationDefinition.ConnectionString);

						command.AppendFormat("[{0}],", DataDefinitionsBase.ConnectionString);
						values.Append("@ConnectionString,");
					}

					// Boolean fields cannot be null, so their values go to AddParameter without a
					// DBNull check; the same applies to the other flags and to AgentThreshold.
					if (configurationItemIntegrationDefinition.LoadSpan.WindowsAuthentication.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WindowsAuthentication", DataDefinitionsBase.WindowsAuthenticationColumn, configurationItemIntegrationDefinition.WindowsAuthentication);

						command.AppendFormat("[{0}],", DataDefinitionsBase.WindowsAuthentication);
						values.Append("@WindowsAuthentication,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.SQLQuery.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.SQLQuery == null)
							DataAccessService.AddParameter("@SQLQuery", DataDefinitionsBase.SQLQueryColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@SQLQuery", DataDefinitionsBase.SQLQueryColumn, configurationItemIntegrationDefinition.SQLQuery);

						command.AppendFormat("[{0}],", DataDefinitionsBase.SQLQuery);
						values.Append("@SQLQuery,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.User.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.User == null)
							DataAccessService.AddParameter("@User", DataDefinitionsBase.UserColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@User", DataDefinitionsBase.UserColumn, configurationItemIntegrationDefinition.User);

						command.AppendFormat("[{0}],", DataDefinitionsBase.User);
						values.Append("@User,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.Password.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.Password == null)
							DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, configurationItemIntegrationDefinition.Password);

						command.AppendFormat("[{0}],", DataDefinitionsBase.Password);
						values.Append("@Password,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemNameColumn.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.ConfigurationItemNameColumn == null)
							DataAccessService.AddParameter("@ConfigurationItemNameColumn", DataDefinitionsBase.ConfigurationItemNameColumnColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@ConfigurationItemNameColumn", DataDefinitionsBase.ConfigurationItemNameColumnColumn, configurationItemIntegrationDefinition.ConfigurationItemNameColumn);

						command.AppendFormat("[{0}],", DataDefinitionsBase.ConfigurationItemNameColumn);
						values.Append("@ConfigurationItemNameColumn,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.MapConfigurationItemType.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MapConfigurationItemType", DataDefinitionsBase.MapConfigurationItemTypeColumn, configurationItemIntegrationDefinition.MapConfigurationItemType);

						command.AppendFormat("[{0}],", DataDefinitionsBase.MapConfigurationItemType);
						values.Append("@MapConfigurationItemType,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemTypeColumn.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.ConfigurationItemTypeColumn == null)
							DataAccessService.AddParameter("@ConfigurationItemTypeColumn", DataDefinitionsBase.ConfigurationItemTypeColumnColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@ConfigurationItemTypeColumn", DataDefinitionsBase.ConfigurationItemTypeColumnColumn, configurationItemIntegrationDefinition.ConfigurationItemTypeColumn);

						command.AppendFormat("[{0}],", DataDefinitionsBase.ConfigurationItemTypeColumn);
						values.Append("@ConfigurationItemTypeColumn,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.CreateType.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CreateType", DataDefinitionsBase.CreateTypeColumn, configurationItemIntegrationDefinition.CreateType);

						command.AppendFormat("[{0}],", DataDefinitionsBase.CreateType);
						values.Append("@CreateType,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.MapConfigurationItemStatus.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MapConfigurationItemStatus", DataDefinitionsBase.MapConfigurationItemStatusColumn, configurationItemIntegrationDefinition.MapConfigurationItemStatus);

						command.AppendFormat("[{0}],", DataDefinitionsBase.MapConfigurationItemStatus);
						values.Append("@MapConfigurationItemStatus,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemStatusColumn.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.ConfigurationItemStatusColumn == null)
							DataAccessService.AddParameter("@ConfigurationItemStatusColumn", DataDefinitionsBase.ConfigurationItemStatusColumnColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@ConfigurationItemStatusColumn", DataDefinitionsBase.ConfigurationItemStatusColumnColumn, configurationItemIntegrationDefinition.ConfigurationItemStatusColumn);

						command.AppendFormat("[{0}],", DataDefinitionsBase.ConfigurationItemStatusColumn);
						values.Append("@ConfigurationItemStatusColumn,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.CreateStatus.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CreateStatus", DataDefinitionsBase.CreateStatusColumn, configurationItemIntegrationDefinition.CreateStatus);

						command.AppendFormat("[{0}],", DataDefinitionsBase.CreateStatus);
						values.Append("@CreateStatus,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.MapOwner.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MapOwner", DataDefinitionsBase.MapOwnerColumn, configurationItemIntegrationDefinition.MapOwner);

						command.AppendFormat("[{0}],", DataDefinitionsBase.MapOwner);
						values.Append("@MapOwner,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.OwnerFirstNameColumn.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.OwnerFirstNameColumn == null)
							DataAccessService.AddParameter("@OwnerFirstNameColumn", DataDefinitionsBase.OwnerFirstNameColumnColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerFirstNameColumn", DataDefinitionsBase.OwnerFirstNameColumnColumn, configurationItemIntegrationDefinition.OwnerFirstNameColumn);

						command.AppendFormat("[{0}],", DataDefinitionsBase.OwnerFirstNameColumn);
						values.Append("@OwnerFirstNameColumn,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.OwnerLastNameColumn.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.OwnerLastNameColumn == null)
							DataAccessService.AddParameter("@OwnerLastNameColumn", DataDefinitionsBase.OwnerLastNameColumnColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerLastNameColumn", DataDefinitionsBase.OwnerLastNameColumnColumn, configurationItemIntegrationDefinition.OwnerLastNameColumn);

						command.AppendFormat("[{0}],", DataDefinitionsBase.OwnerLastNameColumn);
						values.Append("@OwnerLastNameColumn,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.OwnerEmailColumn.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.OwnerEmailColumn == null)
							DataAccessService.AddParameter("@OwnerEmailColumn", DataDefinitionsBase.OwnerEmailColumnColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerEmailColumn", DataDefinitionsBase.OwnerEmailColumnColumn, configurationItemIntegrationDefinition.OwnerEmailColumn);

						command.AppendFormat("[{0}],", DataDefinitionsBase.OwnerEmailColumn);
						values.Append("@OwnerEmailColumn,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.CreateCustomerOwner.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CreateCustomerOwner", DataDefinitionsBase.CreateCustomerOwnerColumn, configurationItemIntegrationDefinition.CreateCustomerOwner);

						command.AppendFormat("[{0}],", DataDefinitionsBase.CreateCustomerOwner);
						values.Append("@CreateCustomerOwner,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.MappedColumns.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.MappedColumns == null)
							DataAccessService.AddParameter("@MappedColumns", DataDefinitionsBase.MappedColumnsColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@MappedColumns", DataDefinitionsBase.MappedColumnsColumn, configurationItemIntegrationDefinition.MappedColumns);

						command.AppendFormat("[{0}],", DataDefinitionsBase.MappedColumns);
						values.Append("@MappedColumns,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.MappedCustomFieldColumns.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.MappedCustomFieldColumns == null)
							DataAccessService.AddParameter("@MappedCustomFieldColumns", DataDefinitionsBase.MappedCustomFieldColumnsColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@MappedCustomFieldColumns", DataDefinitionsBase.MappedCustomFieldColumnsColumn, configurationItemIntegrationDefinition.MappedCustomFieldColumns);

						command.AppendFormat("[{0}],", DataDefinitionsBase.MappedCustomFieldColumns);
						values.Append("@MappedCustomFieldColumns,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.Active.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Active", DataDefinitionsBase.ActiveColumn, configurationItemIntegrationDefinition.Active);

						command.AppendFormat("[{0}],", DataDefinitionsBase.Active);
						values.Append("@Active,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.AgentThreshold.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AgentThreshold", DataDefinitionsBase.AgentThresholdColumn, configurationItemIntegrationDefinition.AgentThreshold);

						command.AppendFormat("[{0}],", DataDefinitionsBase.AgentThreshold);
						values.Append("@AgentThreshold,");
					}

					// DateTime.MinValue stands for no value: it is written as SQL NULL here, and
					// LoadFromReader turns a NULL back into DateTime.MinValue, so the two
					// directions round-trip.
					if (configurationItemIntegrationDefinition.LoadSpan.DateTimeLastSync.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.DateTimeLastSync == DateTime.MinValue)
							DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, configurationItemIntegrationDefinition.DateTimeLastSync);

						command.AppendFormat("[{0}],", DataDefinitionsBase.DateTimeLastSync);
						values.Append("@DateTimeLastSync,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.OverrideSchedule.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@OverrideSchedule", DataDefinitionsBase.OverrideScheduleColumn, configurationItemIntegrationDefinition.OverrideSchedule);

						command.AppendFormat("[{0}],", DataDefinitionsBase.OverrideSchedule);
						values.Append("@OverrideSchedule,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.PendingDeletion.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, configurationItemIntegrationDefinition.PendingDeletion);

						command.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						values.Append("@PendingDeletion,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.SyncFields.State == LoadSpans.LoadSpanState.Dirty)
					{
						// SyncFields and MapOwnerType are enums stored in INT columns, so they are
						// cast to int here; LoadFromReader casts the stored int back to the enum
						// type.
						DataAccessService.AddParameter("@SyncFields", DataDefinitionsBase.SyncFieldsColumn, (int)configurationItemIntegrationDefinition.SyncFields);

						command.AppendFormat("[{0}],", DataDefinitionsBase.SyncFields);
						values.Append("@SyncFields,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.MapOwnerType.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MapOwnerType", DataDefinitionsBase.MapOwnerTypeColumn, (int)configurationItemIntegrationDefinition.MapOwnerType);

						command.AppendFormat("[{0}],", DataDefinitionsBase.MapOwnerType);
						values.Append("@MapOwnerType,");
					}

					// A related entity that is null or still new has no stored identifier to point
					// at, so the foreign-key column is written as NULL; otherwise the related
					// entity's Identifier is stored. The other three default lookups follow the
					// same rule.
					if (configurationItemIntegrationDefinition.LoadSpan.DefaultCustomerOwner.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.DefaultCustomerOwner == null || configurationItemIntegrationDefinition.DefaultCustomerOwner.IsNew)
							DataAccessService.AddParameter("@DefaultCustomerOwnerIdentifier", DataDefinitionsBase.DefaultCustomerOwnerIdentifierColumn, DBNull.Value);
						else 
							DataAccessService.AddParameter("@DefaultCustomerOwnerIdentifier", DataDefinitionsBase.DefaultCustomerOwnerIdentifierColumn, configurationItemIntegrationDefinition.DefaultCustomerOwner.Identifier);

						command.AppendFormat("[{0}],", DataDefinitionsBase.DefaultCustomerOwnerIdentifier);
						values.Append("@DefaultCustomerOwnerIdentifier,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.DefaultRepOwner.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.DefaultRepOwner == null || configurationItemIntegrationDefinition.DefaultRepOwner.IsNew)
							DataAccessService.AddParameter("@DefaultRepOwnerIdentifier", DataDefinitionsBase.DefaultRepOwnerIdentifierColumn, DBNull.Value);
						else 
							DataAccessService.AddParameter("@DefaultRepOwnerIdentifier", DataDefinitionsBase.DefaultRepOwnerIdentifierColumn, configurationItemIntegrationDefinition.DefaultRepOwner.Identifier);

						command.AppendFormat("[{0}],", DataDefinitionsBase.DefaultRepOwnerIdentifier);
						values.Append("@DefaultRepOwnerIdentifier,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemType.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.DefaultConfigurationItemType == null || configurationItemIntegrationDefinition.DefaultConfigurationItemType.IsNew)
							DataAccessService.AddParameter("@DefaultConfigurationItemTypeIdentifier", DataDefinitionsBase.DefaultConfigurationItemTypeIdentifierColumn, DBNull.Value);
						else 
							DataAccessService.AddParameter("@DefaultConfigurationItemTypeIdentifier", DataDefinitionsBase.DefaultConfigurationItemTypeIdentifierColumn, configurationItemIntegrationDefinition.DefaultConfigurationItemType.Identifier);

						command.AppendFormat("[{0}],", DataDefinitionsBase.DefaultConfigurationItemTypeIdentifier);
						values.Append("@DefaultConfigurationItemTypeIdentifier,");
					}

					if (configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemStatus.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (configurationItemIntegrationDefinition.DefaultConfigurationItemStatus == null || configurationItemIntegrationDefinition.DefaultConfigurationItemStatus.IsNew)
							DataAccessService.AddParameter("@DefaultConfigurationItemStatusIdentifier", DataDefinitionsBase.DefaultConfigurationItemStatusIdentifierColumn, DBNull.Value);
						else 
							DataAccessService.AddParameter("@DefaultConfigurationItemStatusIdentifier", DataDefinitionsBase.DefaultConfigurationItemStatusIdentifierColumn, configurationItemIntegrationDefinition.DefaultConfigurationItemStatus.Identifier);

						command.AppendFormat("[{0}],", DataDefinitionsBase.DefaultConfigurationItemStatusIdentifier);
						values.Append("@DefaultConfigurationItemStatusIdentifier,");
					}

					// Each column and each value was appended with a trailing comma, so one
					// character is dropped from each builder before they are closed. With only
					// Label and Active dirty the result is "INSERT INTO
					// CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS ([LABEL],[IS_ACTIVE]) VALUES
					// (@Label,@Active)".
					command.Remove(command.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					command.Append(")");
					command.Append(values.ToString());
				}
				else
				{
					// When the load span reports nothing dirty, a row is still created, with every
					// column taking its database default.
					command.Append(" DEFAULT VALUES");
				}

				// An Int32 output parameter of size 4 receives the new row's identity from the SET
				// that follows in the same batch.
				DataAccessService.AddParameter(
								"@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);

				// SCOPE_IDENTITY() returns the identity produced by this INSERT in the current
				// scope, so the value read back belongs to the row just written.
				command.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(
						CommandType.Text,
						command.ToString());

				// The output parameter has to be read before the finally block clears the
				// parameter collection.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				// Only exception number 1205, which the log message reports as a deadlock, is
				// retried, and only when reTryOnSqlException is true. The retried call passes
				// false, so a second failure with the same number is rethrown rather than looping.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					
					// Parameters from the failed attempt are cleared first, because the retried
					// call adds the same parameter names again.
					DataAccessService.ClearParameters();
					Insert(configurationItemIntegrationDefinition, reTryOnSqlException: false);
					// The retried call has already set the entity's identifier, so returning here
					// keeps the code after the finally from overwriting it with this frame's
					// identifier, which is still 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so no parameter from this
				// statement is left in the shared DataAccessService for the next call.
				DataAccessService.ClearParameters();
			}

			// Reached only when the INSERT succeeded on this attempt; the identifier read from
			// @identifier is stored on the entity, making the entity refer to the new row.
			configurationItemIntegrationDefinition.SetIdentifier(identifier);
		}

		internal virtual void Update(Fenvolia.cSupport.Entities.ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition)
		{
			// Public entry point that allows one retry; the second attempt runs with retry turned
			// off.
			Update(configurationItemIntegrationDefinition, reTryOnSqlException: true);
		}

		private void Update(Fenvolia.cSupport.Entities.ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition");
			ValidateLoadSpan(configurationItemIntegrationDefinition.LoadSpan, "configurationItemIntegrationDefinition.LoadSpan");

			// When nothing in the base load span is dirty the method returns before building any
			// SQL, so an unchanged entity causes no database round trip.
			if (!((Fenvolia.cSupport.Entities.LoadSpans.Generated.ConfigurationItemIntegrationDefinitionLoadSpanBase)configurationItemIntegrationDefinition.LoadSpan).IsBaseDirty)
				return;

			// As in Insert, each dirty field adds one "[COLUMN] = @Param," pair, so only changed
			// columns are written and the rest of the row is left untouched.
			var command = new StringBuilder("UPDATE CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS SET ");

			try
			{
				if (configurationItemIntegrationDefinition.LoadSpan.Label.State == LoadSpans.LoadSpanState.Dirty)
				{
					// String values are passed to AddParameter as they are here; only
					// DateTimeLastSync and the four related entities are mapped to DBNull in this
					// method.
					DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, configurationItemIntegrationDefinition.Label);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.ConnectionString.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ConnectionString", DataDefinitionsBase.ConnectionStringColumn, configurationItemIntegrationDefinition.ConnectionString);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConnectionString, " = @ConnectionString,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.WindowsAuthentication.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WindowsAuthentication", DataDefinitionsBase.WindowsAuthenticationColumn, configurationItemIntegrationDefinition.WindowsAuthentication);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.WindowsAuthentication, " = @WindowsAuthentication,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.SQLQuery.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SQLQuery", DataDefinitionsBase.SQLQueryColumn, configurationItemIntegrationDefinition.SQLQuery);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.SQLQuery, " = @SQLQuery,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.User.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@User", DataDefinitionsBase.UserColumn, configurationItemIntegrationDefinition.User);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.User, " = @User,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.Password.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, configurationItemIntegrationDefinition.Password);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Password, " = @Password,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemNameColumn.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ConfigurationItemNameColumn", DataDefinitionsBase.ConfigurationItemNameColumnColumn, configurationItemIntegrationDefinition.ConfigurationItemNameColumn);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConfigurationItemNameColumn, " = @ConfigurationItemNameColumn,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.MapConfigurationItemType.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MapConfigurationItemType", DataDefinitionsBase.MapConfigurationItemTypeColumn, configurationItemIntegrationDefinition.MapConfigurationItemType);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.MapConfigurationItemType, " = @MapConfigurationItemType,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemTypeColumn.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ConfigurationItemTypeColumn", DataDefinitionsBase.ConfigurationItemTypeColumnColumn, configurationItemIntegrationDefinition.ConfigurationItemTypeColumn);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConfigurationItemTypeColumn, " = @ConfigurationItemTypeColumn,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.CreateType.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CreateType", DataDefinitionsBase.CreateTypeColumn, configurationItemIntegrationDefinition.CreateType);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreateType, " = @CreateType,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.MapConfigurationItemStatus.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MapConfigurationItemStatus", DataDefinitionsBase.MapConfigurationItemStatusColumn, configurationItemIntegrationDefinition.MapConfigurationItemStatus);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.MapConfigurationItemStatus, " = @MapConfigurationItemStatus,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemStatusColumn.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ConfigurationItemStatusColumn", DataDefinitionsBase.ConfigurationItemStatusColumnColumn, configurationItemIntegrationDefinition.ConfigurationItemStatusColumn);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConfigurationItemStatusColumn, " = @ConfigurationItemStatusColumn,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.CreateStatus.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CreateStatus", DataDefinitionsBase.CreateStatusColumn, configurationItemIntegrationDefinition.CreateStatus);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreateStatus, " = @CreateStatus,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.MapOwner.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MapOwner", DataDefinitionsBase.MapOwnerColumn, configurationItemIntegrationDefinition.MapOwner);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.MapOwner, " = @MapOwner,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.OwnerFirstNameColumn.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OwnerFirstNameColumn", DataDefinitionsBase.OwnerFirstNameColumnColumn, configurationItemIntegrationDefinition.OwnerFirstNameColumn);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerFirstNameColumn, " = @OwnerFirstNameColumn,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.OwnerLastNameColumn.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OwnerLastNameColumn", DataDefinitionsBase.OwnerLastNameColumnColumn, configurationItemIntegrationDefinition.OwnerLastNameColumn);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerLastNameColumn, " = @OwnerLastNameColumn,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.OwnerEmailColumn.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OwnerEmailColumn", DataDefinitionsBase.OwnerEmailColumnColumn, configurationItemIntegrationDefinition.OwnerEmailColumn);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerEmailColumn, " = @OwnerEmailColumn,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.CreateCustomerOwner.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CreateCustomerOwner", DataDefinitionsBase.CreateCustomerOwnerColumn, configurationItemIntegrationDefinition.CreateCustomerOwner);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreateCustomerOwner, " = @CreateCustomerOwner,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.MappedColumns.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MappedColumns", DataDefinitionsBase.MappedColumnsColumn, configurationItemIntegrationDefinition.MappedColumns);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.MappedColumns, " = @MappedColumns,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.MappedCustomFieldColumns.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MappedCustomFieldColumns", DataDefinitionsBase.MappedCustomFieldColumnsColumn, configurationItemIntegrationDefinition.MappedCustomFieldColumns);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.MappedCustomFieldColumns, " = @MappedCustomFieldColumns,");
				}
				
				if (configurationItemIntegrationDefinition.LoadSpan.Active.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Active", DataDefinitionsBase.ActiveColumn, configurationItemIntegrationDefinition.Active);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Active, " = @Active,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.AgentThreshold.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AgentThreshold", DataDefinitionsBase.AgentThresholdColumn, configurationItemIntegrationDefinition.AgentThreshold);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AgentThreshold, " = @AgentThreshold,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.DateTimeLastSync.State == LoadSpans.LoadSpanState.Dirty)
				{
					// DateTime.MinValue is written as SQL NULL, matching the Insert path and the
					// default used when the value is read back.
					if (configurationItemIntegrationDefinition.DateTimeLastSync == DateTime.MinValue)
						DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, configurationItemIntegrationDefinition.DateTimeLastSync);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.DateTimeLastSync, " = @DateTimeLastSync,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.OverrideSchedule.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OverrideSchedule", DataDefinitionsBase.OverrideScheduleColumn, configurationItemIntegrationDefinition.OverrideSchedule);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.OverrideSchedule, " = @OverrideSchedule,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.PendingDeletion.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, configurationItemIntegrationDefinition.PendingDeletion);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.SyncFields.State == LoadSpans.LoadSpanState.Dirty)
				{
					// Enum values are stored as their int value, matching the cast back to the
					// enum in LoadFromReader.
					DataAccessService.AddParameter("@SyncFields", DataDefinitionsBase.SyncFieldsColumn, (int)configurationItemIntegrationDefinition.SyncFields);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.SyncFields, " = @SyncFields,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.MapOwnerType.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MapOwnerType", DataDefinitionsBase.MapOwnerTypeColumn, (int)configurationItemIntegrationDefinition.MapOwnerType);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.MapOwnerType, " = @MapOwnerType,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.DefaultCustomerOwner.State == LoadSpans.LoadSpanState.Dirty)
				{	
					// A related entity that is still new has no stored identifier, so the
					// foreign-key column is cleared to NULL; otherwise it is set to the related
					// entity's Identifier. The other three lookups below use the same rule.
					if (configurationItemIntegrationDefinition.DefaultCustomerOwner.IsNew)
						DataAccessService.AddParameter("@DefaultCustomerOwnerIdentifier", DataDefinitionsBase.DefaultCustomerOwnerIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@DefaultCustomerOwnerIdentifier", DataDefinitionsBase.DefaultCustomerOwnerIdentifierColumn, configurationItemIntegrationDefinition.DefaultCustomerOwner.Identifier);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultCustomerOwnerIdentifier, " = @DefaultCustomerOwnerIdentifier,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.DefaultRepOwner.State == LoadSpans.LoadSpanState.Dirty)
				{	
					if (configurationItemIntegrationDefinition.DefaultRepOwner.IsNew)
						DataAccessService.AddParameter("@DefaultRepOwnerIdentifier", DataDefinitionsBase.DefaultRepOwnerIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@DefaultRepOwnerIdentifier", DataDefinitionsBase.DefaultRepOwnerIdentifierColumn, configurationItemIntegrationDefinition.DefaultRepOwner.Identifier);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultRepOwnerIdentifier, " = @DefaultRepOwnerIdentifier,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemType.State == LoadSpans.LoadSpanState.Dirty)
				{	
					if (configurationItemIntegrationDefinition.DefaultConfigurationItemType.IsNew)
						DataAccessService.AddParameter("@DefaultConfigurationItemTypeIdentifier", DataDefinitionsBase.DefaultConfigurationItemTypeIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@DefaultConfigurationItemTypeIdentifier", DataDefinitionsBase.DefaultConfigurationItemTypeIdentifierColumn, configurationItemIntegrationDefinition.DefaultConfigurationItemType.Identifier);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultConfigurationItemTypeIdentifier, " = @DefaultConfigurationItemTypeIdentifier,");
				}

				if (configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemStatus.State == LoadSpans.LoadSpanState.Dirty)
				{	
					if (configurationItemIntegrationDefinition.DefaultConfigurationItemStatus.IsNew)
						DataAccessService.AddParameter("@DefaultConfigurationItemStatusIdentifier", DataDefinitionsBase.DefaultConfigurationItemStatusIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@DefaultConfigurationItemStatusIdentifier", DataDefinitionsBase.DefaultConfigurationItemStatusIdentifierColumn, configurationItemIntegrationDefinition.DefaultConfigurationItemStatus.Identifier);

					command.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultConfigurationItemStatusIdentifier, " = @DefaultConfigurationItemStatusIdentifier,");
				}

				// The last SET pair's trailing comma is dropped before the WHERE is added. With
				// Label and IsActive dirty the statement reads "UPDATE
				// CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS SET [LABEL] = @Label,[IS_ACTIVE] =
				// @Active WHERE ID = @identifier".
				command.Remove(command.Length - 1, 1);
				command.Append(" WHERE ID = @identifier");

				// The row is matched on the entity's Identifier; this parameter is added after the
				// SET parameters but is used only in the WHERE clause.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemIntegrationDefinition.Identifier);

				DataAccessService.Execute(
					CommandType.Text,
					command.ToString());
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				// Same single-retry rule as Insert. After the retried call returns, control leaves
				// the catch and reaches the finally, which clears the parameters once more.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					
					DataAccessService.ClearParameters();
					Update(configurationItemIntegrationDefinition, reTryOnSqlException: false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears the parameters on every path, including after a retry, so the next
				// statement starts with an empty set.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads one row by the entity's identifier into that same entity, with the WHERE clause
		/// fixed to the ID column.
		/// </summary>
		protected ConfigurationItemIntegrationDefinition Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemIntegrationDefinitionBase configurationItemIntegrationDefinition)
		{
			ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition");

			var entityQuery = new EntityQuery();

			// Produces "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS.ID = @identifier". The column
			// is qualified because GetSelectStatement may add joins from the query, and a bare ID
			// could then be ambiguous.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "ID");

			try
			{
				// The parameter is added here, before the inner Load runs, and stays in place for
				// a retry because that overload does not clear parameters itself.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemIntegrationDefinition.Identifier);
				return Load(configurationItemIntegrationDefinition, entityQuery);
			}
			finally
			{
				// Clearing happens here rather than in the inner Load, so a retry inside it still
				// has @identifier available.
				DataAccessService.ClearParameters();
			}
		}

		protected ConfigurationItemIntegrationDefinition Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemIntegrationDefinitionBase configurationItemIntegrationDefinition, EntityQuery entityQuery)
		{
			// Public overload that lets a caller supply its own EntityQuery while keeping the
			// one-retry behaviour.
			return Load(configurationItemIntegrationDefinition, entityQuery, reTryOnSqlException: true);
		}

		private ConfigurationItemIntegrationDefinition Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemIntegrationDefinitionBase configurationItemIntegrationDefinition, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition");

			IDataReader reader = null;

			try
			{
				// The select uses the entity's own load span, so only the columns that span asks
				// for are read into it.
				reader = GetReader(configurationItemIntegrationDefinition.LoadSpan, entityQuery);
				// Only the first row is used, and it is written into the passed instance. No row,
				// or no reader at all, throws EntryNotFoundException carrying the identifier in
				// AdditionalInformation; this overload never returns null.
				if (reader != null && reader.Read())
					return LoadFromReader((ConfigurationItemIntegrationDefinition)configurationItemIntegrationDefinition, reader);
				else
					throw new EntryNotFoundException("No entry was found for the supplied Identifier.") { AdditionalInformation = { { "Identifier", configurationItemIntegrationDefinition.Identifier.ToString() } } };
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				// Same retry rule as the writes. The retried call receives the same entity and
				// query and passes false, so it cannot retry again.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					
					// The first reader is closed before the retried call opens a new one, so two
					// readers from this method are never open at once.
					if (reader != null)
						reader.Close();

					return Load(configurationItemIntegrationDefinition, entityQuery, reTryOnSqlException: false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// The reader is closed on every exit, including after a successful return from
				// LoadFromReader, since the row has already been copied into the entity by then.
				if (reader != null)
					reader.Close();
			}
		}

		protected ConfigurationItemIntegrationDefinition Load(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Public overload that reads the first row matching the query into a new entity; the
			// private overload below does the work with retry allowed.
			return Load(loadSpan, entityQuery, true);
		}

		private ConfigurationItemIntegrationDefinition Load(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{	
			// The load span is checked before any SQL is built, since GetColumnsToSelect reads its
			// settings.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				// Unlike the entity-based Load, this one builds a new entity from the row's ID (0
				// if the reader gives none) and returns null when no row matches, so callers must
				// check for null.
				if (reader != null && reader.Read())
					return LoadFromReader(new ConfigurationItemIntegrationDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				else
					return null;
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				// Same one-time retry rule; the first reader is closed before the query is run
				// again.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					
					if (reader != null)
						reader.Close();

					return Load(loadSpan, entityQuery, reTryOnSqlException: false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		protected virtual ConfigurationItemIntegrationDefinitionCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With no EntityQuery the command timeout falls back to 30; otherwise the query's
			// SqlTimeout is used.
			return this.LoadCollection(loadSpan, entityQuery, (entityQuery == null ? 30 : entityQuery.SqlTimeout));
		}

		protected virtual ConfigurationItemIntegrationDefinitionCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Public overload taking an explicit timeout; it passes retry as allowed to the
			// private overload.
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, reTryOnSqlException: true);
		}

		private ConfigurationItemIntegrationDefinitionCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// Created before the query runs, so the method returns an empty collection rather than
			// null when no rows match.
			ConfigurationItemIntegrationDefinitionCollection configurationItemIntegrationDefinitionCollection = new ConfigurationItemIntegrationDefinitionCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set only while the rows are being added and is reset once the
					// loop finishes.
					configurationItemIntegrationDefinitionCollection.IsLoading = true;

					ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition = null;

					do
					{
						// Each row gets a new entity built from its ID and the shared load span;
						// the do-while form is used because the first row was already read by the
						// check above.
						configurationItemIntegrationDefinition = new ConfigurationItemIntegrationDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						configurationItemIntegrationDefinitionCollection.Add(LoadFromReader(configurationItemIntegrationDefinition, reader));
					}
					while (reader.Read());

					configurationItemIntegrationDefinitionCollection.IsLoading = false;
				}

				// Returns the filled collection, or the empty one when the first Read found no
				// row.
				return configurationItemIntegrationDefinitionCollection;
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					
					if (reader != null)
						reader.Close();

					// The retried call builds its own new collection, so any entities already
					// added on the failed attempt are not part of the result.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, reTryOnSqlException: false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// Same timeout default as LoadCollection: 30 when no query is given, otherwise the
			// query's SqlTimeout.
			return this.GetCollectionCount(entityQuery, (entityQuery == null ? 30 : entityQuery.SqlTimeout));
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			// Public overload taking an explicit timeout, with one retry allowed.
			return this.GetCollectionCount(entityQuery, commandTimeout, reTryOnSqlException: true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			var sql = new StringBuilder();

			// Counts the ID column, which yields "SELECT
			// COUNT(CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS.ID) FROM
			// CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS" before any joins or filter are added.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "ID");

			if (entityQuery != null)
			{
				// The joins must precede the WHERE clause, and they come from the same resolvers
				// GetSelectStatement uses, so a count matches the rows a load with the same query
				// would return. Paging and sorting are not applied here.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// ExecuteScalar returns an object, which is unboxed to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(ex)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// No reader or parameters are involved here, so the retry simply runs the same
					// SQL again with retry turned off.
					return GetCollectionCount(entityQuery, commandTimeout, reTryOnSqlException: false);
				}
				else
				{
					throw;
				}
			}
		}

		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses a fixed timeout of 30. The Load overloads come through here, so they do not use
			// entityQuery.SqlTimeout the way LoadCollection and GetCollectionCount do.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// The SELECT text depends on both the load span, which picks the columns, and the
			// query, which adds joins, filtering, sorting and paging.
			string sql = GetSelectStatement(loadSpan, entityQuery);

			// The open reader is handed back to the caller, who is responsible for closing it;
			// each caller above does so in a finally block.
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Copies the current reader row into the entity and returns that same instance. Nothing is
		/// read when LoadProperties is false, and the entity comes back with only what it already
		/// held.
		/// </summary>
		protected ConfigurationItemIntegrationDefinition LoadFromReader(ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition, IDataReader reader)
		{
			ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition");
			
			if (configurationItemIntegrationDefinition.LoadSpan.LoadProperties)
			{
				// Loading status is on while the properties are assigned and switched off at the
				// end of this block.
				configurationItemIntegrationDefinition.SetLoadingStatus(true);

				// A field is read only when the span asks for it and it is not Dirty, the same
				// condition under which GetColumnsToSelect selected it; this keeps unsaved changes
				// in memory from being overwritten. A NULL column yields the default given: empty
				// string, false, 0 or DateTime.MinValue.
				if (configurationItemIntegrationDefinition.LoadSpan.Label.Load && configurationItemIntegrationDefinition.LoadSpan.Label.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.Label = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Label, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.ConnectionString.Load && configurationItemIntegrationDefinition.LoadSpan.ConnectionString.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.ConnectionString = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConnectionString, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.WindowsAuthentication.Load && configurationItemIntegrationDefinition.LoadSpan.WindowsAuthentication.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.WindowsAuthentication = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WindowsAuthentication, false);
				
				if (configurationItemIntegrationDefinition.LoadSpan.SQLQuery.Load && configurationItemIntegrationDefinition.LoadSpan.SQLQuery.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.SQLQuery = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SQLQuery, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.User.Load && configurationItemIntegrationDefinition.LoadSpan.User.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.User = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.User, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.Password.Load && configurationItemIntegrationDefinition.LoadSpan.Password.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.Password = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Password, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemNameColumn.Load && configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemNameColumn.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.ConfigurationItemNameColumn = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConfigurationItemNameColumn, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.MapConfigurationItemType.Load && configurationItemIntegrationDefinition.LoadSpan.MapConfigurationItemType.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.MapConfigurationItemType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MapConfigurationItemType, false);
				
				if (configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemTypeColumn.Load && configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemTypeColumn.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.ConfigurationItemTypeColumn = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConfigurationItemTypeColumn, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.CreateType.Load && configurationItemIntegrationDefinition.LoadSpan.CreateType.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.CreateType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreateType, false);
				
				if (configurationItemIntegrationDefinition.LoadSpan.MapConfigurationItemStatus.Load && configurationItemIntegrationDefinition.LoadSpan.MapConfigurationItemStatus.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.MapConfigurationItemStatus = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MapConfigurationItemStatus, false);
				
				if (configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemStatusColumn.Load && configurationItemIntegrationDefinition.LoadSpan.ConfigurationItemStatusColumn.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.ConfigurationItemStatusColumn = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConfigurationItemStatusColumn, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.CreateStatus.Load && configurationItemIntegrationDefinition.LoadSpan.CreateStatus.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.CreateStatus = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreateStatus, false);
				
				if (configurationItemIntegrationDefinition.LoadSpan.MapOwner.Load && configurationItemIntegrationDefinition.LoadSpan.MapOwner.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.MapOwner = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MapOwner, false);
				
				if (configurationItemIntegrationDefinition.LoadSpan.OwnerFirstNameColumn.Load && configurationItemIntegrationDefinition.LoadSpan.OwnerFirstNameColumn.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.OwnerFirstNameColumn = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerFirstNameColumn, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.OwnerLastNameColumn.Load && configurationItemIntegrationDefinition.LoadSpan.OwnerLastNameColumn.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.OwnerLastNameColumn = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerLastNameColumn, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.OwnerEmailColumn.Load && configurationItemIntegrationDefinition.LoadSpan.OwnerEmailColumn.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.OwnerEmailColumn = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerEmailColumn, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.CreateCustomerOwner.Load && configurationItemIntegrationDefinition.LoadSpan.CreateCustomerOwner.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.CreateCustomerOwner = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreateCustomerOwner, false);
				
				if (configurationItemIntegrationDefinition.LoadSpan.MappedColumns.Load && configurationItemIntegrationDefinition.LoadSpan.MappedColumns.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.MappedColumns = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MappedColumns, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.MappedCustomFieldColumns.Load && configurationItemIntegrationDefinition.LoadSpan.MappedCustomFieldColumns.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.MappedCustomFieldColumns = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MappedCustomFieldColumns, string.Empty);
				
				if (configurationItemIntegrationDefinition.LoadSpan.Active.Load && configurationItemIntegrationDefinition.LoadSpan.Active.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.Active = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Active, false);
				
				if (configurationItemIntegrationDefinition.LoadSpan.AgentThreshold.Load && configurationItemIntegrationDefinition.LoadSpan.AgentThreshold.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.AgentThreshold = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AgentThreshold, 0);
				
				if (configurationItemIntegrationDefinition.LoadSpan.DateTimeLastSync.Load && configurationItemIntegrationDefinition.LoadSpan.DateTimeLastSync.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.DateTimeLastSync = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DateTimeLastSync, DateTime.MinValue);
				
				if (configurationItemIntegrationDefinition.LoadSpan.OverrideSchedule.Load && configurationItemIntegrationDefinition.LoadSpan.OverrideSchedule.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.OverrideSchedule = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OverrideSchedule, false);
				
				if (configurationItemIntegrationDefinition.LoadSpan.PendingDeletion.Load && configurationItemIntegrationDefinition.LoadSpan.PendingDeletion.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				
				// The stored int is cast back to the enum; a NULL column becomes the enum value
				// for 0.
				if (configurationItemIntegrationDefinition.LoadSpan.SyncFields.Load && configurationItemIntegrationDefinition.LoadSpan.SyncFields.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.SyncFields = (ConfigurationItemIntegrationFields)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SyncFields, 0);
				
				if (configurationItemIntegrationDefinition.LoadSpan.MapOwnerType.Load && configurationItemIntegrationDefinition.LoadSpan.MapOwnerType.State != LoadSpans.LoadSpanState.Dirty)
					configurationItemIntegrationDefinition.MapOwnerType = (EntityTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MapOwnerType, 0);

				// Reused for each of the four foreign-key columns below; each block overwrites it
				// before reading it.
				int value = 0;
				if (configurationItemIntegrationDefinition.LoadSpan.DefaultCustomerOwner.Load && configurationItemIntegrationDefinition.LoadSpan.DefaultCustomerOwner.State != LoadSpans.LoadSpanState.Dirty)
				{
					value = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultCustomerOwnerIdentifier, 0);

					// A stored identifier above 0 points to a related row. The existing related
					// object is replaced only when the identifier differs, so reloading a row
					// whose owner is unchanged keeps the same instance and whatever it already
					// holds. For example, if 7 is stored and the current owner's Identifier is 7,
					// nothing changes; if it is 9, a new Customer(7) replaces it.
					if (value > 0)
					{
						if (value != configurationItemIntegrationDefinition.DefaultCustomerOwner.Identifier)
						{
							configurationItemIntegrationDefinition.DefaultCustomerOwner = new Customer(value);
						}
					}
					else
					{
						// A NULL or non-positive identifier means no owner is set, so the property
						// gets a new empty Customer rather than null; on a later save such an
						// object counts as new, and the column is written as NULL.
						configurationItemIntegrationDefinition.DefaultCustomerOwner = new Customer();
					}
				}

				// Same replace-only-on-change rule for the support representative lookup.
				if (configurationItemIntegrationDefinition.LoadSpan.DefaultRepOwner.Load && configurationItemIntegrationDefinition.LoadSpan.DefaultRepOwner.State != LoadSpans.LoadSpanState.Dirty)
				{
					value = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultRepOwnerIdentifier, 0);

					if (value > 0)
					{
						if (value != configurationItemIntegrationDefinition.DefaultRepOwner.Identifier)
						{
							configurationItemIntegrationDefinition.DefaultRepOwner = new SupportRepresentative(value);
						}
					}
					else
					{
						configurationItemIntegrationDefinition.DefaultRepOwner = new SupportRepresentative();
					}
				}

				// Same replace-only-on-change rule for the configuration item type lookup.
				if (configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemType.Load && configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemType.State != LoadSpans.LoadSpanState.Dirty)
				{
					value = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultConfigurationItemTypeIdentifier, 0);

					if (value > 0)
					{
						if (value != configurationItemIntegrationDefinition.DefaultConfigurationItemType.Identifier)
						{
							configurationItemIntegrationDefinition.DefaultConfigurationItemType = new ConfigurationItemType(value);
						}
					}
					else
					{
						configurationItemIntegrationDefinition.DefaultConfigurationItemType = new ConfigurationItemType();
					}
				}

				// Same replace-only-on-change rule for the configuration item status lookup.
				if (configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemStatus.Load && configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemStatus.State != LoadSpans.LoadSpanState.Dirty)
				{
					value = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultConfigurationItemStatusIdentifier, 0);

					if (value > 0)
					{
						if (value != configurationItemIntegrationDefinition.DefaultConfigurationItemStatus.Identifier)
						{
							configurationItemIntegrationDefinition.DefaultConfigurationItemStatus = new ConfigurationItemStatus(value);
						}
					}
					else
					{
						configurationItemIntegrationDefinition.DefaultConfigurationItemStatus = new ConfigurationItemStatus();
					}
				}

				// Ends the loading state set at the start of the block, once every selected field
				// has been assigned.
				configurationItemIntegrationDefinition.SetLoadingStatus(false);
			}

			return configurationItemIntegrationDefinition;
		}

		/// <summary>
		/// Builds the full SELECT for a load span and an optional query. Without paging it is
		/// "SELECT cols FROM table joins where ORDER BY sort"; with paging the inner select is
		/// wrapped in an outer one that filters on a computed row number.
		/// </summary>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			var sql = new StringBuilder("SELECT ");

			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			sql.Append(columnsToSelect);

			// For paging, a ROW_NUMBER column is added to the inner select, ordered by the query's
			// sort or, when none is given, by ID, so the numbering is always deterministic.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(String.Format("{0}.{1}", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "ID"));
				}
				else
				{
					// The sort expression goes through ResolvePropertyName, so it must use
					// property names such as "Label DESC" rather than raw column names.
					sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				sql.Append(") as RowNum");
			}

			// The table is named without an alias, which is why ResolvePropertyName and
			// AddJoinsForPropertyName default to the bare table name.
			sql.AppendFormat(" FROM {0} ", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS");

			if (entityQuery != null)
			{
				// The join clauses come before the WHERE clause, as SQL requires.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// When paging, the sort has already been placed inside ROW_NUMBER, and the outer query
			// orders by RowNum instead.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && entityQuery.EnablePaging == false)
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer query selects the same column list, and the derived table is given the
				// table's own name as its alias so that the column names, already prefixed with
				// that name, still resolve outside it.
				sql.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based while RowNum starts at 1. With StartRowIndex 20 and
				// MaximumRows 10 the filter is "RowNum BETWEEN 21 AND 30", the eleventh ten-row
				// page.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			var sqlColumns = new StringBuilder();

			// ID is always selected first, whatever the load span says, because the Load paths
			// read it to build each entity before copying the other fields.
			sqlColumns.AppendFormat("{0}.{1}", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "ID");
			// Each remaining column follows the same rule as LoadFromReader, Load set and state
			// not Dirty, and is qualified with the table name and bracketed. Changing the
			// condition on one side without the other would leave the reader asked for a column
			// that was never selected.
			if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "LABEL");
			}

			if (loadSpan.ConnectionString.Load && loadSpan.ConnectionString.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "CONNECTION_STRING");
			}

			if (loadSpan.WindowsAuthentication.Load && loadSpan.WindowsAuthentication.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "IS_WINDOWS_AUTH");
			}

			if (loadSpan.SQLQuery.Load && loadSpan.SQLQuery.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "SQL_QUERY");
			}

			if (loadSpan.User.Load && loadSpan.User.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "USERNAME");
			}

			if (loadSpan.Password.Load && loadSpan.Password.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "PASSWORD");
			}

			if (loadSpan.ConfigurationItemNameColumn.Load && loadSpan.ConfigurationItemNameColumn.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "CONFIGURATION_ITEM_NAME_COLUMN");
			}

			if (loadSpan.MapConfigurationItemType.Load && loadSpan.MapConfigurationItemType.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "MAP_CONFIGURATION_ITEM_TYPE");
			}

			if (loadSpan.ConfigurationItemTypeColumn.Load && loadSpan.ConfigurationItemTypeColumn.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "CONFIGURATION_ITEM_TYPE_COLUMN");
			}

			if (loadSpan.CreateType.Load && loadSpan.CreateType.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "CREATE_TYPE");
			}

			if (loadSpan.MapConfigurationItemStatus.Load && loadSpan.MapConfigurationItemStatus.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "MAP_CONFIGURATION_ITEM_STATUS");
			}

			if (loadSpan.ConfigurationItemStatusColumn.Load && loadSpan.ConfigurationItemStatusColumn.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "CONFIGURATION_ITEM_STATUS_COLUMN");
			}

			if (loadSpan.CreateStatus.Load && loadSpan.CreateStatus.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "CREATE_STATUS");
			}

			if (loadSpan.MapOwner.Load && loadSpan.MapOwner.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "MAP_OWNER");
			}

			if (loadSpan.OwnerFirstNameColumn.Load && loadSpan.OwnerFirstNameColumn.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "OWNER_FNAME_COLUMN");
			}

			if (loadSpan.OwnerLastNameColumn.Load && loadSpan.OwnerLastNameColumn.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "OWNER_LNAME_COLUMN");
			}

			if (loadSpan.OwnerEmailColumn.Load && loadSpan.OwnerEmailColumn.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "OWNER_EMAIL_COLUMN");
			}

			if (loadSpan.CreateCustomerOwner.Load && loadSpan.CreateCustomerOwner.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "CREATE_CUSTOMER_OWNER");
			}

			if (loadSpan.MappedColumns.Load && loadSpan.MappedColumns.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "MAPPED_COLUMNS");
			}

			if (loadSpan.MappedCustomFieldColumns.Load && loadSpan.MappedCustomFieldColumns.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "MAPPED_CUSTOM_FIELD_COLUMNS");
			}
			
			if (loadSpan.Active.Load && loadSpan.Active.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "IS_ACTIVE");
			}

			if (loadSpan.AgentThreshold.Load && loadSpan.AgentThreshold.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "AGENT_THRESHOLD");
			}

			if (loadSpan.DateTimeLastSync.Load && loadSpan.DateTimeLastSync.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "DATE_LAST_RUN");
			}

			if (loadSpan.OverrideSchedule.Load && loadSpan.OverrideSchedule.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "OVERRIDE_SCHEDULE");
			}

			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "PENDING_DELETION");
			}

			if (loadSpan.SyncFields.Load && loadSpan.SyncFields.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "SYNC_FIELDS");
			}

			if (loadSpan.MapOwnerType.Load && loadSpan.MapOwnerType.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "MAP_OWNER_TYPE");
			}

			if (loadSpan.DefaultCustomerOwner.Load && loadSpan.DefaultCustomerOwner.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "DEFAULT_CUSTOMER_OWNER");
			}

			if (loadSpan.DefaultRepOwner.Load && loadSpan.DefaultRepOwner.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "DEFAULT_REP_OWNER");
			}

			if (loadSpan.DefaultConfigurationItemType.Load && loadSpan.DefaultConfigurationItemType.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "DEFAULT_CONFIGURATION_ITEM_TYPE");
			}

			if (loadSpan.DefaultConfigurationItemStatus.Load && loadSpan.DefaultConfigurationItemStatus.State != LoadSpans.LoadSpanState.Dirty)
			{
				sqlColumns.AppendFormat(", {0}.[{1}]", "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS", "DEFAULT_CONFIGURATION_ITEM_STATUS");
			}

			// For a span that loads only Label and IsActive the result is
			// "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS.ID,
			// CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS.[LABEL],
			// CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS.[IS_ACTIVE]".
			return sqlColumns.ToString();
		}

		/// <summary>
		/// Finds another row whose label equals this entity's label, ignoring case, and returns it
		/// loaded with the given span, or null when there is none.
		/// </summary>
		internal virtual ConfigurationItemIntegrationDefinition GetDuplicateEntity(ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			// Both checks run before any parameter is added, so a validation failure leaves the
			// parameter set untouched.
			ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// Excludes the entity's own row by identifier, so an entity already saved is not
			// reported as a duplicate of itself.
			var whereClause = new StringBuilder();
			whereClause.Append("ID");
			whereClause.Append(" != @identifier ");

			try
			{
				// @identifier means we don't need to worry about [identifier] = null since it won't be null here anyways.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemIntegrationDefinition.Identifier);
				// @Label is compared through LOWER on both sides, so "Import" and "import" count
				// as the same label.
				DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, configurationItemIntegrationDefinition.Label);

				// The final condition is "ID != @identifier  AND LOWER([LABEL]) = LOWER(@Label)",
				// with unqualified column names.
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", "LABEL");
				whereClause.Append(") = LOWER(@Label)");

				var entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();

				// This method has no retry, unlike the Load paths; a SqlException passes straight
				// through after the finally runs.
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Only the first matching row is returned even if several rows share the
					// label; it is built as a new entity from that row's ID.
					var temp = new ConfigurationItemIntegrationDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(temp, reader);
				}
				else
				{
					return null;
				}

			}
			finally
			{
				// Parameters are cleared and the reader closed on every exit, including when a
				// match is returned.
				DataAccessService.ClearParameters();

				if (reader != null)
					reader.Close();
			}

		}

		#endregion
	}
}
