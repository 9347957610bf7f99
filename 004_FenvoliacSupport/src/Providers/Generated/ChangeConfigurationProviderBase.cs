/*
 * Reads and writes change-configuration records in the CONFIG_CHANGE table by building SQL text at
 * run time. DataDefinitionsBase holds the column names and types and turns property paths such as
 * "DefaultSla.Name" into qualified columns and join clauses. Reads go through GetSelectStatement
 * and GetReader, and LoadFromReader then copies each row into an entity as its load span directs;
 * Insert and Update write only the fields the load span marks dirty. Values are bound as
 * parameters held on DataAccessService, and the methods that add them clear them in a finally
 * block. The read, count and write methods retry once on SQL Server deadlock error 1205.
 */
namespace Fenvolia.cSupport.Providers
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Collections.Generic;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.LoadSpans.Generated;
	using Fenvolia.LoggingManagement;

	namespace Generated
	{
		/// <summary>
		/// This is the abstract Data Acccess base class for <see cref="ChangeConfiguration"/> objects.
		/// </summary>
		internal abstract class ChangeConfigurationProviderBase : ProviderBase
		{
			#region DataDefinitionsBase
			/// <summary>
			/// Static column metadata for CONFIG_CHANGE plus the two callbacks that EntityQuery
			/// uses to translate property names into SQL: ResolvePropertyName for where and sort
			/// text, AddJoinsForPropertyName for the joins those names need.
			/// </summary>
			internal class DataDefinitionsBase
			{
				#region Constants
				/// <summary>
				/// Table name used both as the default alias and as the qualifier in every
				/// generated column reference, e.g. "CONFIG_CHANGE.ID".
				/// </summary>
				public const string Table = "CONFIG_CHANGE";
				/// <summary>
				/// Primary key column; it is also used as the key column on the far side of every
				/// relationship join built in AddJoinsForPropertyName.
				/// </summary>
				public const string Identifier = "ID";
				public const string IncludeCustomerWorkHistory = "INCLUDE_CUSTOMER_WORK_HISTORY";
				public const string CloseIncidentOnChangeClose = "CLOSE_INC_ON_CHANGE_CLOSE";
				public const string CloseProblemOnChangeClose = "CLOSE_PROB_ON_CHANGE_CLOSE";
				public const string UseCustomFields = "USE_CUSTOM_FIELDS";
				public const string CustomFieldsTabName = "CUSTOM_FIELD_TAB_NAME";
				public const string InheritCustomFieldValuesOnHierarchies = "INHERIT_CUSTOM_FIELD_VALUES_ON_HIERARCHIES";
				public const string CustomerSLASettingsWin = "SLA_WINNER_IS_CUSTOMER";
				public const string DefaultScheduledImplementationInterval = "SCHEDULE_IMP_DAYS";
				public const string DefaultReviewInterval = "REVIEW_DAYS";
				public const string DefaultDueInterval = "DUE_DAYS";
				public const string SetAssigneeAsAuthor = "SET_ASSIGNEE_SAME_AS_AUTHOR";
				public const string DisplayAssetsTab = "DISPLAY_ASSETS_TAB";
				public const string DisplayScansTab = "DISPLAY_SCANS_TAB";
				public const string DisplayConfigurationItemsTab = "DISPLAY_CONFIGURATION_ITEMS_TAB";
				public const string IncludeWorkHistoryNotes = "INCLUDE_WORK_HISTORY_NOTES";
				/// <summary>
				/// The seven ID_* constants are foreign-key columns; each is appended to the
				/// related table's name with "__" to form a join alias that cannot collide with the
				/// plain table name.
				/// </summary>
				public const string DefaultAssigneeIdentifier = "ID_DEFAULT_ASSIGNEE";
				public const string DefaultMappingIdentifier = "ID_DEFAULT_MAPPING";
				public const string DefaultStatusIdentifier = "ID_DEFAULT_STATUS";
				public const string IncidentClosureStatusIdentifier = "ID_INCIDENT_CLOSURE_STATUS";
				public const string ProblemClosureStatusIdentifier = "ID_PROBLEM_CLOSURE_STATUS";
				public const string DefaultChangeTypeIdentifier = "ID_DEFAULT_CHANGE_TYPE";
				public const string DefaultSlaIdentifier = "ID_DEFAULT_SLA";
				/// <summary>
				/// ColumnInfo pairs a column name with its parameter type; these are passed to
				/// DataAccessService.AddParameter so each bound value carries the matching type.
				/// </summary>
				public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
				public static readonly ColumnInfo IncludeCustomerWorkHistoryColumn = new ColumnInfo(IncludeCustomerWorkHistory, ParameterType.Boolean);
				public static readonly ColumnInfo CloseIncidentOnChangeCloseColumn = new ColumnInfo(CloseIncidentOnChangeClose, ParameterType.Boolean);
				public static readonly ColumnInfo CloseProblemOnChangeCloseColumn = new ColumnInfo(CloseProblemOnChangeClose, ParameterType.Boolean);
				/// <summary>
				/// Some Boolean and Int32 columns carry a third constructor argument (1 or 4) and
				/// others do not; the values are passed on as given.
				/// </summary>
				public static readonly ColumnInfo UseCustomFieldsColumn = new ColumnInfo(UseCustomFields, ParameterType.Boolean, 1);
				/// <summary>
				/// The only String column; it carries 50 as its third constructor argument.
				/// </summary>
				public static readonly ColumnInfo CustomFieldsTabNameColumn = new ColumnInfo(CustomFieldsTabName, ParameterType.String, 50);
				public static readonly ColumnInfo InheritCustomFieldValuesOnHierarchiesColumn = new ColumnInfo(InheritCustomFieldValuesOnHierarchies, ParameterType.Boolean, 1);
				public static readonly ColumnInfo CustomerSLASettingsWinColumn = new ColumnInfo(CustomerSLASettingsWin, ParameterType.Boolean);
				/// <summary>
				/// The three interval columns are Int32 and are read back with 0 as the default
				/// value when the reader supplies none.
				/// </summary>
				public static readonly ColumnInfo DefaultScheduledImplementationIntervalColumn = new ColumnInfo(DefaultScheduledImplementationInterval, ParameterType.Int32, 4);
				public static readonly ColumnInfo DefaultReviewIntervalColumn = new ColumnInfo(DefaultReviewInterval, ParameterType.Int32, 4);
				public static readonly ColumnInfo DefaultDueIntervalColumn = new ColumnInfo(DefaultDueInterval, ParameterType.Int32, 4);
				public static readonly ColumnInfo SetAssigneeAsAuthorColumn = new ColumnInfo(SetAssigneeAsAuthor, ParameterType.Boolean);
				public static readonly ColumnInfo DisplayAssetsTabColumn = new ColumnInfo(DisplayAssetsTab, ParameterType.Boolean, 1);
				public static readonly ColumnInfo DisplayScansTabColumn = new ColumnInfo(DisplayScansTab, ParameterType.Boolean, 1);
				public static readonly ColumnInfo DisplayConfigurationItemsTabColumn = new ColumnInfo(DisplayConfigurationItemsTab, ParameterType.Boolean, 1);
				/// <summary>
				/// Stored as Int32, but the entity property is the CustomerWorkHistoryPostMethod
				/// enum, so Insert and Update cast it to int and LoadFromReader casts it back.
				/// </summary>
				public static readonly ColumnInfo IncludeWorkHistoryNotesColumn = new ColumnInfo(IncludeWorkHistoryNotes, ParameterType.Int32);
				public static readonly ColumnInfo DefaultAssigneeIdentifierColumn = new ColumnInfo(DefaultAssigneeIdentifier, ParameterType.Int32);
				public static readonly ColumnInfo DefaultMappingIdentifierColumn = new ColumnInfo(DefaultMappingIdentifier, ParameterType.Int32);
				public static readonly ColumnInfo DefaultStatusIdentifierColumn = new ColumnInfo(DefaultStatusIdentifier, ParameterType.Int32);
				public static readonly ColumnInfo IncidentClosureStatusIdentifierColumn = new ColumnInfo(IncidentClosureStatusIdentifier, ParameterType.Int32);
				public static readonly ColumnInfo ProblemClosureStatusIdentifierColumn = new ColumnInfo(ProblemClosureStatusIdentifier, ParameterType.Int32);
				public static readonly ColumnInfo DefaultChangeTypeIdentifierColumn = new ColumnInfo(DefaultChangeTypeIdentifier, ParameterType.Int32);
				public static readonly ColumnInfo DefaultSlaIdentifierColumn = new ColumnInfo(DefaultSlaIdentifier, ParameterType.Int32);
				#endregion
				
				#region Methods (ResolvePropertyName, AddJoinsFor)
				/// <summary>
				/// Rewrites a property-based expression into column SQL. Relationship paths are
				/// handed to the related provider's resolver under a join alias; plain property
				/// names are replaced by "alias.COLUMN". The input must not be null, since
				/// StartsWith is called on it directly, and a name matching no branch throws
				/// NotSupportedException.
				/// </summary>
				public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
				{
					// A null or empty alias means the columns belong to the root table, so they
					// are qualified with "CONFIG_CHANGE".
					if (string.IsNullOrEmpty(tableAlias))
					{
						tableAlias = Table;
					}

					// Built once and reused by every property branch below, e.g. "CONFIG_CHANGE."
					// or, when called from another provider with an alias, "<alias>.".
					string prefix = tableAlias + ".";
					
					// Relationships
					if (valueContainingPropertyName.StartsWith("DefaultAssignee."))
					{
						// Replace removes every occurrence of "DefaultAssignee.", not only the
						// leading one; the rest of the path is resolved by the support
						// representative definitions.
						valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultAssignee.", string.Empty);
						// The alias passed on must equal the one AddJoinsForPropertyName gives
						// this join, "<related table>__ID_DEFAULT_ASSIGNEE", or the resolved
						// column would name an alias that no join declares.
						return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, SupportRepresentativeProviderBase.DataDefinitionsBase.Table + "__" + DefaultAssigneeIdentifier);
					}

					// Relationship branches are tested before property branches, so a dotted path
					// is always delegated even if its tail matches a local property name.
					if (valueContainingPropertyName.StartsWith("DefaultMapping."))
					{
						valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", string.Empty);
						return UrgencyImpactMappingProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, UrgencyImpactMappingProviderBase.DataDefinitionsBase.Table + "__" + DefaultMappingIdentifier);
					}

					if (valueContainingPropertyName.StartsWith("DefaultStatus."))
					{
						valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultStatus.", string.Empty);
						return ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, ChangeStatusProviderBase.DataDefinitionsBase.Table + "__" + DefaultStatusIdentifier);
					}

					if (valueContainingPropertyName.StartsWith("IncidentClosureStatus."))
					{
						valueContainingPropertyName = valueContainingPropertyName.Replace("IncidentClosureStatus.", string.Empty);
						return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, IncidentStatusProviderBase.DataDefinitionsBase.Table + "__" + IncidentClosureStatusIdentifier);
					}

					if (valueContainingPropertyName.StartsWith("ProblemClosureStatus."))
					{
						valueContainingPropertyName = valueContainingPropertyName.Replace("ProblemClosureStatus.", string.Empty);
						return ProblemStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, ProblemStatusProviderBase.DataDefinitionsBase.Table + "__" + ProblemClosureStatusIdentifier);
					}

					if (valueContainingPropertyName.StartsWith("DefaultChangeType."))
					{
						valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultChangeType.", string.Empty);
						return CustomChangeTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, CustomChangeTypeProviderBase.DataDefinitionsBase.Table + "__" + DefaultChangeTypeIdentifier);
					}

					if (valueContainingPropertyName.StartsWith("DefaultSla."))
					{
						valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultSla.", string.Empty);
						return ServiceLevelAgreementProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table + "__" + DefaultSlaIdentifier);
					}

					// Properties
					if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					{
						// Matches the bare name or the name followed by a space, so a sort suffix
						// survives: "Identifier DESC" with no alias becomes "CONFIG_CHANGE.ID
						// DESC". A longer word such as "IdentifierX" matches neither test.
						return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
					}

					if (valueContainingPropertyName.Equals("IncludeCustomerWorkHistory") || valueContainingPropertyName.StartsWith("IncludeCustomerWorkHistory "))
					{
						// Same pattern as Identifier: "IncludeCustomerWorkHistory ASC" becomes
						// "CONFIG_CHANGE.INCLUDE_CUSTOMER_WORK_HISTORY ASC".
						return valueContainingPropertyName.Replace("IncludeCustomerWorkHistory", prefix + IncludeCustomerWorkHistory);
					}

					if (valueContainingPropertyName.Equals("CloseIncidentOnChangeClose") || valueContainingPropertyName.StartsWith("CloseIncidentOnChangeClose "))
					{
						return valueContainingPropertyName.Replace("CloseIncidentOnChangeClose", prefix + CloseIncidentOnChangeClose);
					}

					if (valueContainingPropertyName.Equals("CloseProblemOnChangeClose") || valueContainingPropertyName.StartsWith("CloseProblemOnChangeClose "))
					{
						return valueContainingPropertyName.Replace("CloseProblemOnChangeClose", prefix + CloseProblemOnChangeClose);
					}

					if (valueContainingPropertyName.Equals("UseCustomFields") || valueContainingPropertyName.StartsWith("UseCustomFields "))
					{
						return valueContainingPropertyName.Replace("UseCustomFields", prefix + UseCustomFields);
					}

					if (valueContainingPropertyName.Equals("CustomFieldsTabName") || valueContainingPropertyName.StartsWith("CustomFieldsTabName "))
					{
						return valueContainingPropertyName.Replace("CustomFieldsTabName", prefix + CustomFieldsTabName);
					}

					if (valueContainingPropertyName.Equals("InheritCustomFieldValuesOnHierarchies") || valueContainingPropertyName.StartsWith("InheritCustomFieldValuesOnHierarchies "))
					{
						return valueContainingPropertyName.Replace("InheritCustomFieldValuesOnHierarchies", prefix + InheritCustomFieldValuesOnHierarchies);
					}

					if (valueContainingPropertyName.Equals("CustomerSLASettingsWin") || valueContainingPropertyName.StartsWith("CustomerSLASettingsWin "))
					{
						return valueContainingPropertyName.Replace("CustomerSLASettingsWin", prefix + CustomerSLASettingsWin);
					}

					if (valueContainingPropertyName.Equals("DefaultScheduledImplementationInterval") || valueContainingPropertyName.StartsWith("DefaultScheduledImplementationInterval "))
					{
						// Example with an alias from a parent provider:
						// ("DefaultScheduledImplementationInterval DESC", "X__ID") yields
						// "X__ID.SCHEDULE_IMP_DAYS DESC".
						return valueContainingPropertyName.Replace("DefaultScheduledImplementationInterval", prefix + DefaultScheduledImplementationInterval);
					}

					if (valueContainingPropertyName.Equals("DefaultReviewInterval") || valueContainingPropertyName.StartsWith("DefaultReviewInterval "))
					{
						return valueContainingPropertyName.Replace("DefaultReviewInterval", prefix + DefaultReviewInterval);
					}

					if (valueContainingPropertyName.Equals("DefaultDueInterval") || valueContainingPropertyName.StartsWith("DefaultDueInterval "))
					{
						return valueContainingPropertyName.Replace("DefaultDueInterval", prefix + DefaultDueInterval);
					}

					if (valueContainingPropertyName.Equals("SetAssigneeAsAuthor") || valueContainingPropertyName.StartsWith("SetAssigneeAsAuthor "))
					{
						return valueContainingPropertyName.Replace("SetAssigneeAsAuthor", prefix + SetAssigneeAsAuthor);
					}

					if (valueContainingPropertyName.Equals("DisplayAssetsTab") || valueContainingPropertyName.StartsWith("DisplayAssetsTab "))
					{
						return valueContainingPropertyName.Replace("DisplayAssetsTab", prefix + DisplayAssetsTab);
					}

					if (valueContainingPropertyName.Equals("DisplayScansTab") || valueContainingPropertyName.StartsWith("DisplayScansTab "))
					{
						return valueContainingPropertyName.Replace("DisplayScansTab", prefix + DisplayScansTab);
					}

					if (valueContainingPropertyName.Equals("DisplayConfigurationItemsTab") || valueContainingPropertyName.StartsWith("DisplayConfigurationItemsTab "))
					{
						return valueContainingPropertyName.Replace("DisplayConfigurationItemsTab", prefix + DisplayConfigurationItemsTab);
					}

					if (valueContainingPropertyName.Equals("IncludeWorkHistoryNotes") || valueContainingPropertyName.StartsWith("IncludeWorkHistoryNotes "))
					{
						// The column holds the integer form of the enum, so a comparison written
						// against this property has to use the integer value.
						return valueContainingPropertyName.Replace("IncludeWorkHistoryNotes", prefix + IncludeWorkHistoryNotes);
					}

					// Reached for any text not covered above, including the foreign-key properties
					// themselves, which have no branch of their own.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}

				/// <summary>
				/// Adds to joins the clauses needed to reach the related table named by a dotted
				/// path; plain property names add nothing. The list is shared across calls and
				/// filled in place, and innerJoin chooses INNER or LEFT OUTER for each clause
				/// added.
				/// </summary>
				public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
				{
					// A missing alias means this table is the root of the query, so the ON clause
					// refers to CONFIG_CHANGE itself.
					if (string.IsNullOrEmpty(tableAlias))
						tableAlias = Table;

					// Holds the alias of the join being added; the anonymous delegates below read
					// this variable, so each one sees the alias set just before it.
					string joinTableAlias = null;

					// Relationships
					if (valueContainingPropertyName.StartsWith("DefaultAssignee."))
					{
						// Must match the alias ResolvePropertyName uses for the same path, so the
						// resolved columns point at this join.
						joinTableAlias = SupportRepresentativeProviderBase.DataDefinitionsBase.Table + "__" + DefaultAssigneeIdentifier;
						// Skips adding a join whose alias already appears in any existing clause,
						// so "DefaultAssignee.Name" and "DefaultAssignee.Email" in one query
						// produce a single join.
						if (joins.TrueForAll(delegate (string value) { return (!value.Contains(joinTableAlias)); }))
						{
							// With no alias and innerJoin false this yields " LEFT OUTER JOIN
							// <related table> AS <related table>__ID_DEFAULT_ASSIGNEE ON
							// CONFIG_CHANGE.ID_DEFAULT_ASSIGNEE = <related
							// table>__ID_DEFAULT_ASSIGNEE.ID".
							joins.Add
							(
								string.Format
								(
									" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
									innerJoin ? "INNER" : "LEFT OUTER",
									SupportRepresentativeProviderBase.DataDefinitionsBase.Table,
									joinTableAlias,
									tableAlias,
									DefaultAssigneeIdentifier,
									Identifier
								)
							);
						}

						// The stripped name is tested by the later branches of this method too,
						// because the same variable is reassigned here.
						valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultAssignee.", string.Empty);
						// Passes the remaining path and the new alias on, so a deeper path adds
						// that provider's joins after this one.
						SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
					}

					if (valueContainingPropertyName.StartsWith("DefaultMapping."))
					{
						// Same join shape as above, keyed on ID_DEFAULT_MAPPING.
						joinTableAlias = UrgencyImpactMappingProviderBase.DataDefinitionsBase.Table + "__" + DefaultMappingIdentifier;
						if (joins.TrueForAll(delegate (string value) { return (!value.Contains(joinTableAlias)); }))
						{
							joins.Add
							(
								string.Format
								(
									" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
									innerJoin ? "INNER" : "LEFT OUTER",
									UrgencyImpactMappingProviderBase.DataDefinitionsBase.Table,
									joinTableAlias,
									tableAlias,
									DefaultMappingIdentifier,
									Identifier
								)
							);
						}

						valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", string.Empty);
						UrgencyImpactMappingProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
					}

					if (valueContainingPropertyName.StartsWith("DefaultStatus."))
					{
						// This branch and the three that follow add the join for their first path
						// segment and do not pass the rest of the path on.
						joinTableAlias = ChangeStatusProviderBase.DataDefinitionsBase.Table + "__" + DefaultStatusIdentifier;
						if (joins.TrueForAll(delegate (string value) { return (!value.Contains(joinTableAlias)); }))
						{
							joins.Add
							(
								string.Format
								(
									" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
									innerJoin ? "INNER" : "LEFT OUTER",
									ChangeStatusProviderBase.DataDefinitionsBase.Table,
									joinTableAlias,
									tableAlias,
									DefaultStatusIdentifier,
									Identifier
								)
							);
						}

					}

					if (valueContainingPropertyName.StartsWith("IncidentClosureStatus."))
					{
						joinTableAlias = IncidentStatusProviderBase.DataDefinitionsBase.Table + "__" + IncidentClosureStatusIdentifier;
						if (joins.TrueForAll(delegate (string value) { return (!value.Contains(joinTableAlias)); }))
						{
							joins.Add
							(
								string.Format
								(
									" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
									innerJoin ? "INNER" : "LEFT OUTER",
									IncidentStatusProviderBase.DataDefinitionsBase.Table,
									joinTableAlias,
									tableAlias,
									IncidentClosureStatusIdentifier,
									Identifier
								)
							);
						}

					}

					if (valueContainingPropertyName.StartsWith("ProblemClosureStatus."))
					{
						joinTableAlias = ProblemStatusProviderBase.DataDefinitionsBase.Table + "__" + ProblemClosureStatusIdentifier;
						if (joins.TrueForAll(delegate (string value) { return (!value.Contains(joinTableAlias)); }))
						{
							joins.Add
							(
								string.Format
								(
									" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
									innerJoin ? "INNER" : "LEFT OUTER",
									ProblemStatusProviderBase.DataDefinitionsBase.Table,
									joinTableAlias,
									tableAlias,
									ProblemClosureStatusIdentifier,
									Identifier
								)
							);
						}

					}

					if (valueContainingPropertyName.StartsWith("DefaultChangeType."))
					{
						joinTableAlias = CustomChangeTypeProviderBase.DataDefinitionsBase.Table + "__" + DefaultChangeTypeIdentifier;
						if (joins.TrueForAll(delegate (string value) { return (!value.Contains(joinTableAlias)); }))
						{
							joins.Add
							(
								string.Format
								(
									" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
									innerJoin ? "INNER" : "LEFT OUTER",
									CustomChangeTypeProviderBase.DataDefinitionsBase.Table,
									joinTableAlias,
									tableAlias,
									DefaultChangeTypeIdentifier,
									Identifier
								)
							);
						}

					}

					if (valueContainingPropertyName.StartsWith("DefaultSla."))
					{
						// Same join shape, keyed on ID_DEFAULT_SLA.
						joinTableAlias = ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table + "__" + DefaultSlaIdentifier;
						if (joins.TrueForAll(delegate (string value) { return (!value.Contains(joinTableAlias)); }))
						{
							joins.Add
							(
								string.Format
								(
									" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
									innerJoin ? "INNER" : "LEFT OUTER",
									ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table,
									joinTableAlias,
									tableAlias,
									DefaultSlaIdentifier,
									Identifier
								)
							);
						}

						valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultSla.", string.Empty);
						// As with DefaultAssignee and DefaultMapping, the remaining path is passed
						// on with the new alias for deeper joins.
						ServiceLevelAgreementProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
					}
				}
				#endregion
			} 
			#endregion

			#region Public Methods
			#region Get
			/// <summary>
			/// Gets a <see cref="ChangeConfiguration"/> object from the database.
			/// </summary>
			/// <param name="identifier">
			/// An <see cref="int"/>
			/// containing the identifier of the configuration.
			/// </param>
			/// <param name="loadSpan">
			/// A <see cref="ChangeConfigurationLoadSpan"/> that spans at least the property being set.
			/// </param>
			/// <returns>A <see cref="ChangeConfiguration"/> object containing the supplied identifier.</returns>
			/// <exception cref="ArgumentException">If <paramref name="identifier"/> or <paramref name="loadSpan"/> is null.</exception>
			/// <exception cref="EntryNotFoundException">If the configuration id does not correspond to a record in the system.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			internal virtual ChangeConfiguration Get(int identifier, ChangeConfigurationLoadSpan loadSpan)
			{
				// Rejects the identifier before any query is built; which values fail is decided
				// by the base class.
				this.ValidateIdentifier(identifier);
				this.ValidateLoadSpan(loadSpan, "loadSpan");

				// Creates a shell holding only the key and load span; Load then fills it from the
				// row whose ID matches.
				ChangeConfiguration entity = new ChangeConfiguration(identifier, loadSpan);

				// Returns the same object Load filled, or throws EntryNotFoundException when no
				// row has this identifier.
				return this.Load(entity);
			}

			/// <summary>
			/// Fills the supplied <paramref name="changeConfiguration"/>.
			/// </summary>
			/// <param name="changeConfiguration">
			/// A <see cref="ChangeConfigurationBase"/> that needs
			/// to be filled (loaded).
			/// </param>
			/// <exception cref="ArgumentException">If <paramref name="changeConfiguration"/> is null.</exception>
			/// <exception cref="EntryNotFoundException">If the configuration id does not correspond to a record in the system.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			internal virtual void Fill(ChangeConfigurationBase changeConfiguration)
			{
				// Fills the caller's object in place; the returned reference is the same instance,
				// so it is not needed here.
				this.Load(changeConfiguration);
			}
			#endregion Get

			#region Insert
			/// <summary>
			/// Inserts a <see cref="ChangeConfiguration"/> object into the database.
			/// </summary>
			/// <param name="changeConfiguration">A <see cref="ChangeConfiguration"/> object containing the information to be inserted into the database.</param>
			/// <exception cref="ArgumentException">If <paramref name="changeConfiguration"/> is null.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			internal virtual void Insert(ChangeConfiguration changeConfiguration)
			{
				// Public entry always allows one retry; the private overload passes false on its
				// second attempt so the retry cannot recurse further.
				this.Insert(changeConfiguration, true);
			}

			/// <summary>
			/// Inserts a <see cref="ChangeConfiguration"/> object into the database.
			/// </summary>
			private void Insert(ChangeConfiguration changeConfiguration, bool reTryOnSqlException)
			{
				// The entity and its load span are both required, because the load span decides
				// which columns go into the statement.
				this.ValidateEntity(changeConfiguration, "changeConfiguration", false);
				this.ValidateLoadSpan(changeConfiguration.LoadSpan, "changeConfiguration.LoadSpan");

				// Stays 0 unless the output parameter is read back after a successful execute.
				int identifierResult = 0;
				// The outer try only supplies the finally, so parameters are cleared on success,
				// on a rethrown error and after a retry.
				try
				{
					try
					{
						// The statement is built as text; only column names come from constants,
						// and every value travels as a parameter.
						StringBuilder insertStatement = new StringBuilder("INSERT INTO ");
						insertStatement.Append(ChangeConfigurationProviderBase.DataDefinitionsBase.Table);

						// When nothing is dirty the row is created from column defaults through
						// DEFAULT VALUES instead of an empty column list.
						if (changeConfiguration.LoadSpan.IsDirty)
						{
							// Columns and values are collected in two builders so each dirty field
							// adds its name and its parameter at the same position.
							StringBuilder columns = new StringBuilder(" (");
							StringBuilder values = new StringBuilder(" VALUES (");

							// Each field is written only when its load-span state is Dirty; fields
							// that were never set are left to the database default.
							if (changeConfiguration.LoadSpan.IncludeCustomerWorkHistory.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@IncludeCustomerWorkHistory", ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeCustomerWorkHistoryColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeCustomerWorkHistory, changeConfiguration.IncludeCustomerWorkHistory);

							if (changeConfiguration.LoadSpan.CloseIncidentOnChangeClose.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@CloseIncidentOnChangeClose", ChangeConfigurationProviderBase.DataDefinitionsBase.CloseIncidentOnChangeCloseColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.CloseIncidentOnChangeClose, changeConfiguration.CloseIncidentOnChangeClose);

							if (changeConfiguration.LoadSpan.CloseProblemOnChangeClose.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@CloseProblemOnChangeClose", ChangeConfigurationProviderBase.DataDefinitionsBase.CloseProblemOnChangeCloseColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.CloseProblemOnChangeClose, changeConfiguration.CloseProblemOnChangeClose);

							if (changeConfiguration.LoadSpan.UseCustomFields.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@UseCustomFields", ChangeConfigurationProviderBase.DataDefinitionsBase.UseCustomFieldsColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.UseCustomFields, changeConfiguration.UseCustomFields);

							// A null tab name is sent as DBNull so the column is stored as NULL
							// rather than failing to bind.
							if (changeConfiguration.LoadSpan.CustomFieldsTabName.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@CustomFieldsTabName", ChangeConfigurationProviderBase.DataDefinitionsBase.CustomFieldsTabNameColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.CustomFieldsTabName,
									changeConfiguration.CustomFieldsTabName == null ? (object)DBNull.Value : changeConfiguration.CustomFieldsTabName);

							if (changeConfiguration.LoadSpan.InheritCustomFieldValuesOnHierarchies.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@InheritCustomFieldValuesOnHierarchies", ChangeConfigurationProviderBase.DataDefinitionsBase.InheritCustomFieldValuesOnHierarchiesColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.InheritCustomFieldValuesOnHierarchies, changeConfiguration.InheritCustomFieldValuesOnHierarchies);

							if (changeConfiguration.LoadSpan.CustomerSLASettingsWin.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@CustomerSLASettingsWin", ChangeConfigurationProviderBase.DataDefinitionsBase.CustomerSLASettingsWinColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.CustomerSLASettingsWin, changeConfiguration.CustomerSLASettingsWin);

							if (changeConfiguration.LoadSpan.DefaultScheduledImplementationInterval.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DefaultScheduledImplementationInterval", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultScheduledImplementationIntervalColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultScheduledImplementationInterval, changeConfiguration.DefaultScheduledImplementationInterval);

							if (changeConfiguration.LoadSpan.DefaultReviewInterval.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DefaultReviewInterval", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultReviewIntervalColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultReviewInterval, changeConfiguration.DefaultReviewInterval);

							if (changeConfiguration.LoadSpan.DefaultDueInterval.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DefaultDueInterval", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultDueIntervalColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultDueInterval, changeConfiguration.DefaultDueInterval);

							if (changeConfiguration.LoadSpan.SetAssigneeAsAuthor.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@SetAssigneeAsAuthor", ChangeConfigurationProviderBase.DataDefinitionsBase.SetAssigneeAsAuthorColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.SetAssigneeAsAuthor, changeConfiguration.SetAssigneeAsAuthor);

							if (changeConfiguration.LoadSpan.DisplayAssetsTab.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DisplayAssetsTab", ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayAssetsTabColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayAssetsTab, changeConfiguration.DisplayAssetsTab);

							if (changeConfiguration.LoadSpan.DisplayScansTab.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DisplayScansTab", ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayScansTabColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayScansTab, changeConfiguration.DisplayScansTab);

							if (changeConfiguration.LoadSpan.DisplayConfigurationItemsTab.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DisplayConfigurationItemsTab", ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayConfigurationItemsTabColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayConfigurationItemsTab, changeConfiguration.DisplayConfigurationItemsTab);

							// The enum is converted to int to match the Int32 column type.
							if (changeConfiguration.LoadSpan.IncludeWorkHistoryNotes.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@IncludeWorkHistoryNotes", ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeWorkHistoryNotesColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeWorkHistoryNotes, (int)changeConfiguration.IncludeWorkHistoryNotes);

							// A missing relationship, or one that has not been saved yet (IsNew),
							// is stored as NULL because it has no identifier to point at.
							if (changeConfiguration.LoadSpan.DefaultAssignee.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DefaultAssigneeIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultAssigneeIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultAssigneeIdentifier,
									(changeConfiguration.DefaultAssignee == null || changeConfiguration.DefaultAssignee.IsNew) ? (object)DBNull.Value : changeConfiguration.DefaultAssignee.Identifier);

							if (changeConfiguration.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DefaultMappingIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultMappingIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultMappingIdentifier,
									(changeConfiguration.DefaultMapping == null || changeConfiguration.DefaultMapping.IsNew) ? (object)DBNull.Value : changeConfiguration.DefaultMapping.Identifier);

							if (changeConfiguration.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DefaultStatusIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultStatusIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultStatusIdentifier,
									(changeConfiguration.DefaultStatus == null || changeConfiguration.DefaultStatus.IsNew) ? (object)DBNull.Value : changeConfiguration.DefaultStatus.Identifier);

							if (changeConfiguration.LoadSpan.IncidentClosureStatus.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@IncidentClosureStatusIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.IncidentClosureStatusIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.IncidentClosureStatusIdentifier,
									(changeConfiguration.IncidentClosureStatus == null || changeConfiguration.IncidentClosureStatus.IsNew) ? (object)DBNull.Value : changeConfiguration.IncidentClosureStatus.Identifier);

							if (changeConfiguration.LoadSpan.ProblemClosureStatus.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@ProblemClosureStatusIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.ProblemClosureStatusIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.ProblemClosureStatusIdentifier,
									(changeConfiguration.ProblemClosureStatus == null || changeConfiguration.ProblemClosureStatus.IsNew) ? (object)DBNull.Value : changeConfiguration.ProblemClosureStatus.Identifier);

							if (changeConfiguration.LoadSpan.DefaultChangeType.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DefaultChangeTypeIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultChangeTypeIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultChangeTypeIdentifier,
									(changeConfiguration.DefaultChangeType == null || changeConfiguration.DefaultChangeType.IsNew) ? (object)DBNull.Value : changeConfiguration.DefaultChangeType.Identifier);

							if (changeConfiguration.LoadSpan.DefaultSla.State == LoadSpanState.Dirty)
								this.AddInsertValue(columns, values, "@DefaultSlaIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultSlaIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultSlaIdentifier,
									(changeConfiguration.DefaultSla == null || changeConfiguration.DefaultSla.IsNew) ? (object)DBNull.Value : changeConfiguration.DefaultSla.Identifier);

							// Each AddInsertValue leaves a trailing comma. With two dirty fields
							// columns holds " ([INCLUDE_CUSTOMER_WORK_HISTORY],[DEFAULT_SLA],"
							// before this line and "
							// ([INCLUDE_CUSTOMER_WORK_HISTORY],[ID_DEFAULT_SLA])" after the append
							// below; values becomes " VALUES
							// (@IncludeCustomerWorkHistory,@DefaultSlaIdentifier)".
							columns.Remove(columns.Length - 1, 1);
							values.Remove(values.Length - 1, 1);
							values.Append(")");
							columns.Append(")");
							insertStatement.Append(columns.ToString());
							insertStatement.Append(values.ToString());
						}
						else
						{
							// Produces "INSERT INTO CONFIG_CHANGE DEFAULT VALUES".
							insertStatement.Append(" DEFAULT VALUES");
						}

						// Output parameter that receives the new key; it is added on both the
						// column-list and DEFAULT VALUES paths.
						DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
						// SCOPE_IDENTITY returns the identity created by this statement's scope,
						// and the whole text runs as one batch so it refers to the row just
						// inserted.
						insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

						// Runs the batch with all parameters added above, including the output
						// one.
						DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
						// Reads the key back only after a successful execute; a failure skips this
						// and leaves identifierResult at 0.
						DataAccessService.GetParameterValue("@identifier", out identifierResult);
					}
					catch (SqlException sex)
					{
						// Only deadlock victims (error 1205) are retried, and only when this call
						// still may retry; every other SqlException, and a second deadlock, is
						// rethrown.
						if (reTryOnSqlException && sex.Number == 1205)
						{
							// Error: 1205 = Transaction (Process ID %d) was deadlocked
							LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine
								+ ExceptionManager.BuildMessage(sex), LogEntryLevel.Debug);
							// The retry adds the same parameter names again, so the current set is
							// cleared first to avoid duplicates.
							DataAccessService.ClearParameters();

							// The nested call validates, rebuilds the statement and sets the
							// identifier itself.
							this.Insert(changeConfiguration, false);
							// Returning here skips the SetIdentifier below, which would otherwise
							// overwrite the key set by the nested call with 0; the finally still
							// runs.
							return;
						}
						else
						{
							// Rethrows with the original stack; the finally still clears the
							// parameters.
							throw;
						}
					}
				}
				finally
				{
					// Leaves DataAccessService with no parameters for the next command, whether
					// the insert succeeded, failed or retried.
					DataAccessService.ClearParameters();
				}

				// Only reached after a successful first attempt; the entity takes the key
				// generated by the database.
				changeConfiguration.SetIdentifier(identifierResult);
			}

			/// <summary>
			/// Adds a parameter for <paramref name="columnName"/> to the insert statement being built.
			/// </summary>
			private void AddInsertValue(StringBuilder columns, StringBuilder values, string parameterName, ColumnInfo column, string columnName, object value)
			{
				// Adds the typed parameter and appends the bracketed column and its parameter
				// name, each followed by a comma that Insert trims after the last field.
				DataAccessService.AddParameter(parameterName, column, value);
				// Column names are bracketed so they are read as identifiers.
				columns.AppendFormat("[{0}],", columnName);
				values.Append(parameterName);
				values.Append(",");
			}
			#endregion Insert

			#region Update
			/// <summary>
			/// Updates a <see cref="ChangeConfiguration"/> in the database.
			/// </summary>
			/// <param name="changeConfiguration">A <see cref="ChangeConfiguration"/> object containing the information to be updated to the database.</param>
			/// <exception cref="ArgumentException">If <paramref name="changeConfiguration"/> is null.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			internal virtual void Update(ChangeConfiguration changeConfiguration)
			{
				// Public entry allows one retry; the nested call passes false.
				this.Update(changeConfiguration, true);
			}

			/// <summary>
			/// Updates a <see cref="ChangeConfiguration"/> in the database.
			/// </summary>
			private void Update(ChangeConfiguration changeConfiguration, bool reTryOnSqlException)
			{
				// Unlike Insert, the entity is validated without a third argument, matching Delete
				// and Load.
				this.ValidateEntity(changeConfiguration, "changeConfiguration");
				this.ValidateLoadSpan(changeConfiguration.LoadSpan, "changeConfiguration.LoadSpan");

				// Nothing is sent when no base field has changed, so the call does nothing rather
				// than issue an UPDATE.
				if (!changeConfiguration.LoadSpan.IsBaseDirty)
					return;

				// Each dirty field appends "[COLUMN] = @Param," to this text.
				StringBuilder updateStatement = new StringBuilder("UPDATE " + ChangeConfigurationProviderBase.DataDefinitionsBase.Table + " SET ");
				try
				{
					try
					{
						// Only dirty fields are written, so columns changed by others since this
						// entity was loaded are not overwritten unless this entity changed them
						// too.
						if (changeConfiguration.LoadSpan.IncludeCustomerWorkHistory.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@IncludeCustomerWorkHistory", ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeCustomerWorkHistoryColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeCustomerWorkHistory, changeConfiguration.IncludeCustomerWorkHistory);

						if (changeConfiguration.LoadSpan.CloseIncidentOnChangeClose.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@CloseIncidentOnChangeClose", ChangeConfigurationProviderBase.DataDefinitionsBase.CloseIncidentOnChangeCloseColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.CloseIncidentOnChangeClose, changeConfiguration.CloseIncidentOnChangeClose);

						if (changeConfiguration.LoadSpan.CloseProblemOnChangeClose.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@CloseProblemOnChangeClose", ChangeConfigurationProviderBase.DataDefinitionsBase.CloseProblemOnChangeCloseColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.CloseProblemOnChangeClose, changeConfiguration.CloseProblemOnChangeClose);

						if (changeConfiguration.LoadSpan.UseCustomFields.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@UseCustomFields", ChangeConfigurationProviderBase.DataDefinitionsBase.UseCustomFieldsColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.UseCustomFields, changeConfiguration.UseCustomFields);

						if (changeConfiguration.LoadSpan.CustomFieldsTabName.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@CustomFieldsTabName", ChangeConfigurationProviderBase.DataDefinitionsBase.CustomFieldsTabNameColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.CustomFieldsTabName, changeConfiguration.CustomFieldsTabName);

						if (changeConfiguration.LoadSpan.InheritCustomFieldValuesOnHierarchies.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@InheritCustomFieldValuesOnHierarchies", ChangeConfigurationProviderBase.DataDefinitionsBase.InheritCustomFieldValuesOnHierarchiesColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.InheritCustomFieldValuesOnHierarchies, changeConfiguration.InheritCustomFieldValuesOnHierarchies);

						if (changeConfiguration.LoadSpan.CustomerSLASettingsWin.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@CustomerSLASettingsWin", ChangeConfigurationProviderBase.DataDefinitionsBase.CustomerSLASettingsWinColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.CustomerSLASettingsWin, changeConfiguration.CustomerSLASettingsWin);

						if (changeConfiguration.LoadSpan.DefaultScheduledImplementationInterval.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DefaultScheduledImplementationInterval", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultScheduledImplementationIntervalColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultScheduledImplementationInterval, changeConfiguration.DefaultScheduledImplementationInterval);

						if (changeConfiguration.LoadSpan.DefaultReviewInterval.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DefaultReviewInterval", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultReviewIntervalColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultReviewInterval, changeConfiguration.DefaultReviewInterval);

						if (changeConfiguration.LoadSpan.DefaultDueInterval.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DefaultDueInterval", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultDueIntervalColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultDueInterval, changeConfiguration.DefaultDueInterval);

						if (changeConfiguration.LoadSpan.SetAssigneeAsAuthor.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@SetAssigneeAsAuthor", ChangeConfigurationProviderBase.DataDefinitionsBase.SetAssigneeAsAuthorColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.SetAssigneeAsAuthor, changeConfiguration.SetAssigneeAsAuthor);

						if (changeConfiguration.LoadSpan.DisplayAssetsTab.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DisplayAssetsTab", ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayAssetsTabColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayAssetsTab, changeConfiguration.DisplayAssetsTab);

						if (changeConfiguration.LoadSpan.DisplayScansTab.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DisplayScansTab", ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayScansTabColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayScansTab, changeConfiguration.DisplayScansTab);

						if (changeConfiguration.LoadSpan.DisplayConfigurationItemsTab.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DisplayConfigurationItemsTab", ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayConfigurationItemsTabColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayConfigurationItemsTab, changeConfiguration.DisplayConfigurationItemsTab);

						// Enum cast to int to match the Int32 column.
						if (changeConfiguration.LoadSpan.IncludeWorkHistoryNotes.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@IncludeWorkHistoryNotes", ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeWorkHistoryNotesColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeWorkHistoryNotes, (int)changeConfiguration.IncludeWorkHistoryNotes);

						// A relationship whose object is new (not yet saved) is stored as NULL;
						// otherwise its Identifier is written to the foreign-key column.
						if (changeConfiguration.LoadSpan.DefaultAssignee.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DefaultAssigneeIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultAssigneeIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultAssigneeIdentifier,
								changeConfiguration.DefaultAssignee.IsNew ? (object)DBNull.Value : changeConfiguration.DefaultAssignee.Identifier);

						if (changeConfiguration.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DefaultMappingIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultMappingIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultMappingIdentifier,
								changeConfiguration.DefaultMapping.IsNew ? (object)DBNull.Value : changeConfiguration.DefaultMapping.Identifier);

						if (changeConfiguration.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DefaultStatusIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultStatusIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultStatusIdentifier,
								changeConfiguration.DefaultStatus.IsNew ? (object)DBNull.Value : changeConfiguration.DefaultStatus.Identifier);

						if (changeConfiguration.LoadSpan.IncidentClosureStatus.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@IncidentClosureStatusIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.IncidentClosureStatusIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.IncidentClosureStatusIdentifier,
								changeConfiguration.IncidentClosureStatus.IsNew ? (object)DBNull.Value : changeConfiguration.IncidentClosureStatus.Identifier);

						if (changeConfiguration.LoadSpan.ProblemClosureStatus.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@ProblemClosureStatusIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.ProblemClosureStatusIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.ProblemClosureStatusIdentifier,
								changeConfiguration.ProblemClosureStatus.IsNew ? (object)DBNull.Value : changeConfiguration.ProblemClosureStatus.Identifier);

						if (changeConfiguration.LoadSpan.DefaultChangeType.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DefaultChangeTypeIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultChangeTypeIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultChangeTypeIdentifier,
								changeConfiguration.DefaultChangeType.IsNew ? (object)DBNull.Value : changeConfiguration.DefaultChangeType.Identifier);

						if (changeConfiguration.LoadSpan.DefaultSla.State == LoadSpanState.Dirty)
							this.AddUpdateValue(updateStatement, "@DefaultSlaIdentifier", ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultSlaIdentifierColumn, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultSlaIdentifier,
								changeConfiguration.DefaultSla.IsNew ? (object)DBNull.Value : changeConfiguration.DefaultSla.Identifier);

						// Removes the trailing comma. With two dirty fields: "UPDATE CONFIG_CHANGE
						// SET [DUE_DAYS] = @DefaultDueInterval,[REVIEW_DAYS] =
						// @DefaultReviewInterval" after the comma is removed.
						updateStatement.Remove(updateStatement.Length - 1, 1);
						// Limits the change to this entity's row; the example above gains " WHERE
						// ID = @identifier".
						updateStatement.AppendFormat(" WHERE {0} = @identifier", ChangeConfigurationProviderBase.DataDefinitionsBase.Identifier);

						// Added after the field parameters and cleared in the finally with them.
						DataAccessService.AddParameter("@identifier", ChangeConfigurationProviderBase.DataDefinitionsBase.IdentifierColumn, changeConfiguration.Identifier);
						// Runs the UPDATE; no row count is checked, so an identifier with no row
						// changes nothing and raises nothing here.
						DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
					}
					catch (SqlException sex)
					{
						// Same retry rule as Insert: one more attempt on deadlock 1205, rethrow
						// otherwise.
						if (reTryOnSqlException && sex.Number == 1205)
						{
							// Error: 1205 = Transaction (Process ID %d) was deadlocked
							LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine
								+ ExceptionManager.BuildMessage(sex), LogEntryLevel.Debug);
							// Cleared first because the nested call adds the same parameter names
							// again.
							DataAccessService.ClearParameters();

							// No return is needed since nothing follows the try; control then
							// passes through the finally.
							this.Update(changeConfiguration, false);
						}
						else
						{
							throw;
						}
					}
				}
				finally
				{
					// Clears parameters on every path, including after the nested retry.
					DataAccessService.ClearParameters();
				}
			}

			/// <summary>
			/// Adds a parameter for <paramref name="columnName"/> to the update statement being built.
			/// </summary>
			private void AddUpdateValue(StringBuilder updateStatement, string parameterName, ColumnInfo column, string columnName, object value)
			{
				// Adds the typed parameter and appends "[COLUMN] = @Param,"; Update trims the last
				// comma.
				DataAccessService.AddParameter(parameterName, column, value);
				updateStatement.AppendFormat("[{0}] = {1},", columnName, parameterName);
			}
			#endregion Update
			#endregion Methods

			#region Protected Methods
			#region Load
			/// <summary>
			/// Loads a <see cref="ChangeConfiguration"/> object from the database using the provided <paramref name="changeConfiguration"/>.
			/// </summary>
			/// <param name="changeConfiguration">The base <see cref="ChangeConfiguration"/> object used to load from the database.</param>
			/// <returns>If successful a 'loaded' <see cref="ChangeConfiguration"/> object.</returns>
			/// <exception cref="ArgumentException">If <paramref name="changeConfiguration"/> is null.</exception>
			/// <exception cref="EntryNotFoundException">If the configuration id does not correspond to a record in the system.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			protected ChangeConfiguration Load(ChangeConfigurationBase changeConfiguration)
			{
				// Loads the row whose ID equals the entity's Identifier; the entity must be
				// present and carries the load span that decides which columns are read.
				this.ValidateEntity(changeConfiguration, "changeConfiguration");

				// A fresh query whose only condition is the key match.
				EntityQuery query = new EntityQuery();
				// Produces "CONFIG_CHANGE.ID = @identifier"; the value is bound as a parameter,
				// not placed in the text.
				query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.Identifier);

				try
				{
					// Added before the reader is built, because the where condition refers to
					// @identifier.
					DataAccessService.AddParameter("@identifier", ChangeConfigurationProviderBase.DataDefinitionsBase.IdentifierColumn, changeConfiguration.Identifier);
					// Delegates to the overload that allows one deadlock retry; the parameter
					// stays in place for that retry, which does not clear parameters.
					return this.Load(changeConfiguration, query);
				}
				finally
				{
					// Removes @identifier whether the load succeeded, found nothing or failed.
					DataAccessService.ClearParameters();
				}
			}

			/// <summary>
			/// Loads a <see cref="ChangeConfiguration"/> object from the database using the provided <paramref name="changeConfiguration"/> and <see cref="EntityQuery"/>.
			/// </summary>
			/// <param name="changeConfiguration">The base <see cref="ChangeConfiguration"/> object used to load from the database.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <returns>If successful a 'loaded' <see cref="ChangeConfiguration"/> object.</returns>
			/// <exception cref="ArgumentException">If <paramref name="changeConfiguration"/> is null.</exception>
			/// <exception cref="EntryNotFoundException">If the configuration id does not correspond to a record in the system.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			protected ChangeConfiguration Load(ChangeConfigurationBase changeConfiguration, EntityQuery entityQuery)
			{
				// Public path always allows a single retry.
				return this.Load(changeConfiguration, entityQuery, true);
			}

			/// <summary>
			/// Loads a <see cref="ChangeConfiguration"/> object from the database using the provided <paramref name="changeConfiguration"/> and <see cref="EntityQuery"/>.
			/// </summary>
			/// <param name="changeConfiguration">The base <see cref="ChangeConfiguration"/> object used to load from the database.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <param name="reTryOnSqlException">If <see langword="true"/> the statement is executed once more after a SQL deadlock.</param>
			/// <returns>If successful a 'loaded' <see cref="ChangeConfiguration"/> object.</returns>
			/// <exception cref="ArgumentException">If <paramref name="changeConfiguration"/> is null.</exception>
			/// <exception cref="EntryNotFoundException">If the configuration id does not correspond to a record in the system.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			private ChangeConfiguration Load(ChangeConfigurationBase changeConfiguration, EntityQuery entityQuery, bool reTryOnSqlException)
			{
				// Entity required; its load span is passed to GetReader and its Identifier appears
				// in the not-found error.
				this.ValidateEntity(changeConfiguration, "changeConfiguration");

				IDataReader reader = null;
				try
				{
					// Executes the select built from the load span and query; the reader is closed
					// in the finally.
					reader = this.GetReader(changeConfiguration.LoadSpan, entityQuery);
					// Only the first row is used; a null reader or an empty result both lead to
					// EntryNotFoundException.
					if (reader != null &&
						reader.Read())
					{
						// Fills the passed entity itself rather than a new one, so Fill sees the
						// data in its own object.
						return this.LoadFromReader((ChangeConfiguration)changeConfiguration, reader);
					}
					else
					{
						// The identifier is attached as additional information so the log shows
						// which key was missing.
						EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
						ex.AdditionalInformation.Add("Identifier",
													changeConfiguration.Identifier.ToString());
						// Not a SqlException, so it passes through the catch below; the finally
						// still closes the reader.
						throw ex;
					}
				}
				catch (SqlException sex)
				{
					// One retry on deadlock 1205 while retries are allowed; a second deadlock or
					// any other SQL error is rethrown.
					if (reTryOnSqlException && sex.Number == 1205)
					{
						// Error: 1205 = Transaction (Process ID %d) was deadlocked
						LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine
							+ ExceptionManager.BuildMessage(sex), LogEntryLevel.Debug);
						// Closed before the nested call opens a new reader.
						if (reader != null)
							reader.Close();

						// The nested call passes false, so at most two attempts are made.
						return this.Load(changeConfiguration, entityQuery, false);
					}
					else
					{
						throw;
					}
				}
				finally
				{
					// Closes the reader on every path, after a successful read or a thrown error.
					if (reader != null)
						reader.Close();
				}
			}

			/// <summary>
			/// Loads the first <see cref="ChangeConfiguration"/> object found using the provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
			/// </summary>
			/// <param name="loadSpan"><see cref="ChangeConfigurationLoadSpan"/> to be loaded into the resultant <see cref="ChangeConfiguration"/> object.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <returns>A 'loaded' <see cref="ChangeConfiguration"/> object, or <see langword="null"/> if no record was found.</returns>
			/// <exception cref="ArgumentException">If <paramref name="loadSpan"/> is null.</exception>
			protected ChangeConfiguration Load(ChangeConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
			{
				// Public path always allows one retry.
				return this.Load(loadSpan, entityQuery, true);
			}

			/// <summary>
			/// Loads the first <see cref="ChangeConfiguration"/> object found using the provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
			/// </summary>
			/// <param name="loadSpan"><see cref="ChangeConfigurationLoadSpan"/> to be loaded into the resultant <see cref="ChangeConfiguration"/> object.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <param name="reTryOnSqlException">If <see langword="true"/> the statement is executed once more after a SQL deadlock.</param>
			/// <returns>A 'loaded' <see cref="ChangeConfiguration"/> object, or <see langword="null"/> if no record was found.</returns>
			/// <exception cref="ArgumentException">If <paramref name="loadSpan"/> is null.</exception>
			private ChangeConfiguration Load(ChangeConfigurationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
			{
				// The load span is required because it decides the columns and is attached to the
				// new entity.
				this.ValidateLoadSpan(loadSpan, "loadSpan");

				IDataReader reader = null;
				try
				{
					// Builds and runs the select; only the first row is used.
					reader = this.GetReader(loadSpan, entityQuery);
					if (reader != null &&
						reader.Read())
					{
						// The key is read from the row, with 0 as the default value, before the
						// remaining columns are copied.
						ChangeConfiguration entity = new ChangeConfiguration(DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan);
						return this.LoadFromReader(entity, reader);
					}

					// Unlike the entity overload, an empty result returns null instead of
					// throwing.
					return null;
				}
				catch (SqlException sex)
				{
					if (reTryOnSqlException && sex.Number == 1205)
					{
						// Error: 1205 = Transaction (Process ID %d) was deadlocked
						LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine
							+ ExceptionManager.BuildMessage(sex), LogEntryLevel.Debug);
						if (reader != null)
							reader.Close();

						// Second and final attempt after a deadlock.
						return this.Load(loadSpan, entityQuery, false);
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
			#endregion Load

			#region LoadCollection
			/// <summary>
			/// Loads a <see cref="ChangeConfigurationCollection"/> object from the database using the provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
			/// </summary>
			/// <param name="loadSpan"><see cref="ChangeConfigurationLoadSpan"/> to be loaded into resultant ChangeConfiguration objects.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <returns>If successful a 'loaded' <see cref="ChangeConfigurationCollection"/> object.</returns>
			/// <exception cref="ArgumentException">If <paramref name="loadSpan"/> is null.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			protected virtual ChangeConfigurationCollection LoadCollection(ChangeConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
			{
				// A null query falls back to a 30-second command timeout; otherwise the query's
				// own SqlTimeout is used.
				if (entityQuery != null)
					return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
				else
					return this.LoadCollection(loadSpan, entityQuery, 30);
			}

			/// <summary>
			/// Loads a <see cref="ChangeConfigurationCollection"/> object from the database using the provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
			/// </summary>
			/// <param name="loadSpan"><see cref="ChangeConfigurationLoadSpan"/> to be loaded into resultant ChangeConfiguration objects.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <param name="commandTimeout">Wait time before terminating the attempt to execute a command and generating an error. Default is 30 seconds.</param>
			/// <returns>If successful a 'loaded' <see cref="ChangeConfigurationCollection"/> object.</returns>
			/// <exception cref="ArgumentException">If <paramref name="loadSpan"/> is null.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			protected virtual ChangeConfigurationCollection LoadCollection(ChangeConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
			{
				// Public path always allows one retry.
				return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
			}

			/// <summary>
			/// Loads a <see cref="ChangeConfigurationCollection"/> object from the database using the provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
			/// </summary>
			/// <param name="loadSpan"><see cref="ChangeConfigurationLoadSpan"/> to be loaded into resultant ChangeConfiguration objects.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <param name="commandTimeout">Wait time before terminating the attempt to execute a command and generating an error. Default is 30 seconds.</param>
			/// <param name="reTryOnSqlException">If <see langword="true"/> the statement is executed once more after a SQL deadlock.</param>
			/// <returns>If successful a 'loaded' <see cref="ChangeConfigurationCollection"/> object.</returns>
			/// <exception cref="ArgumentException">If <paramref name="loadSpan"/> is null.</exception>
			/// <exception cref="ConfigurationMappingException">If there was a problem mapping the configuration settings file.</exception>
			/// <exception cref="FenvoliaException">If an unknown error has occurred.</exception>
			private ChangeConfigurationCollection LoadCollection(ChangeConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
			{
				// Required because every row becomes an entity sharing this load span.
				this.ValidateLoadSpan(loadSpan, "loadSpan");

				IDataReader reader = null;
				// Created before the query, so an empty result returns an empty collection rather
				// than null.
				ChangeConfigurationCollection collection = new ChangeConfigurationCollection();
				try
				{
					reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
					if (reader != null &&
						reader.Read())
					{
						// IsLoading stays true while rows are added and is reset after the last
						// row.
						collection.IsLoading = true;

						ChangeConfiguration entity = null;

						// A do-while because the Read in the if already moved to the first row; a
						// while loop would skip it.
						do
						{
							// Each row gets its own entity built from its key, 0 being the default
							// value.
							entity = new ChangeConfiguration(DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan);

							collection.Add(this.LoadFromReader(entity, reader));
						}
						while (reader.Read());

						collection.IsLoading = false;
					}
					// Returns the collection whether or not any row was read.
					return collection;
				}
				catch (SqlException sex)
				{
					if (reTryOnSqlException && sex.Number == 1205)
					{
						// Error: 1205 = Transaction (Process ID %d) was deadlocked
						LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine
							+ ExceptionManager.BuildMessage(sex), LogEntryLevel.Debug);
						if (reader != null)
							reader.Close();

						// Retries with the same timeout; the new attempt starts from a fresh
						// collection, so rows read before the deadlock are not duplicated.
						return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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

			/// <summary>
			/// Returns the count of change configurations.
			/// </summary>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <returns>The number of matching change configurations.</returns>
			internal int GetCollectionCount(EntityQuery entityQuery)
			{
				// Same timeout rule as LoadCollection: 30 seconds when there is no query.
				if (entityQuery != null)
					return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
				else
					return this.GetCollectionCount(entityQuery, 30);
			}

			/// <summary>
			/// Returns the count of change configurations.
			/// </summary>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <param name="commandTimeout">Wait time before terminating the attempt to execute a command and generating an error. Default is 30 seconds.</param>
			/// <returns>The number of matching change configurations.</returns>
			internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
			{
				// Public path always allows one retry.
				return this.GetCollectionCount(entityQuery, commandTimeout, true);
			}

			/// <summary>
			/// Returns the count of change configurations.
			/// </summary>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <param name="commandTimeout">Wait time before terminating the attempt to execute a command and generating an error. Default is 30 seconds.</param>
			/// <param name="reTryOnSqlException">If <see langword="true"/> the statement is executed once more after a SQL deadlock.</param>
			/// <returns>The number of matching change configurations.</returns>
			private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
			{
				// The count uses the same joins and where clause as a select with this query, but
				// no paging or sort.
				StringBuilder query = new StringBuilder();
				// Produces "SELECT COUNT(CONFIG_CHANGE.ID) FROM CONFIG_CHANGE".
				query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.Identifier);
				if (entityQuery != null)
				{
					// The join callback is added before the where clause because the where text
					// may refer to joined aliases.
					query.Append(entityQuery.GetJoinStatement(ChangeConfigurationProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
					// Property names in the where condition are translated through
					// ResolvePropertyName.
					query.Append(entityQuery.GetResolvedWhereClause(ChangeConfigurationProviderBase.DataDefinitionsBase.ResolvePropertyName));
				}

				try
				{
					// COUNT returns a SQL int, so the scalar is unboxed directly to int.
					return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
				}
				catch (SqlException sex)
				{
					if (reTryOnSqlException && sex.Number == 1205)
					{
						// Error: 1205 = Transaction (Process ID %d) was deadlocked
						LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine
							+ ExceptionManager.BuildMessage(sex), LogEntryLevel.Debug);
						// No parameters are added or cleared here, so the retry runs with whatever
						// parameters the caller has set.
						return this.GetCollectionCount(entityQuery, commandTimeout, false);
					}
					else
					{
						throw;
					}
				}
			}
			#endregion LoadCollection

			#region GetReader
			/// <summary>
			/// Gets an <see cref="IDataReader"/> based on the provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
			/// </summary>
			/// <param name="loadSpan">A <see cref="ChangeConfigurationLoadSpan"/> that indicates what data to load into the <see cref="ChangeConfiguration"/> object.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <returns>The <see cref="IDataReader"/> that will return the results of the select statement using the provided parameters.</returns>
			/// <exception cref="ArgumentNullException">If <paramref name="loadSpan"/> is null.</exception>
			/// <exception cref="DataAccessException">If an unknown problem occurs.</exception>
			protected IDataReader GetReader(ChangeConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
			{
				// Always 30 seconds; this overload does not read entityQuery.SqlTimeout.
				return this.GetReader(loadSpan, entityQuery, 30);
			}

			/// <summary>
			/// Gets an <see cref="IDataReader"/> based on the provided <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
			/// </summary>
			/// <param name="loadSpan">A <see cref="ChangeConfigurationLoadSpan"/> that indicates what data to load into the <see cref="ChangeConfiguration"/> object.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <param name="commandTimeout">Wait time before terminating the attempt to execute a command and generating an error. Default is 30 seconds.</param>
			/// <returns>The <see cref="IDataReader"/> that will return the results of the select statement using the provided parameters.</returns>
			/// <exception cref="ArgumentNullException">If <paramref name="loadSpan"/> is null.</exception>
			/// <exception cref="DataAccessException">If an unknown problem occurs.</exception>
			protected IDataReader GetReader(ChangeConfigurationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
			{
				// Load span required because it determines the select list.
				this.ValidateLoadSpan(loadSpan, "loadSpan");

				IDataReader reader = null;
				// The SQL text is built in full before anything is sent.
				string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

				// The reader is returned open; callers must close it, as every Load and
				// LoadCollection does in its finally.
				DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

				return reader;
			} 
			#endregion GetReader

			#region LoadFromReader
			/// <summary>
			/// Fills <paramref name="changeConfiguration"/> using the data contained in <paramref name="reader"/>.
			/// </summary>
			/// <param name="changeConfiguration">The <see cref="ChangeConfiguration"/> to be filled.</param>
			/// <param name="reader"><see cref="IDataReader"/> containing the data used to fill the collection.</param>
			/// <returns>A <see cref="ChangeConfiguration"/> object filled with the contents from the reader.</returns>
			protected ChangeConfiguration LoadFromReader(ChangeConfiguration changeConfiguration, IDataReader reader)
			{
				// The entity must be present; its load span chooses which columns are read from
				// the current row.
				this.ValidateEntity(changeConfiguration, "changeConfiguration");
				

				// When LoadProperties is false no column is read and the entity is returned as it
				// was.
				if (changeConfiguration.LoadSpan.LoadProperties)
				{
					// Set to true while the properties are assigned and reset to false at the end,
					// bracketing all the assignments below.
					changeConfiguration.SetLoadingStatus(true);

					// Each property is read only when the span asks for it and it is not dirty;
					// these are the same conditions GetColumnsToSelect uses, so a property is read
					// only when its column was selected, and unsaved changes are kept.
					if (
						changeConfiguration.LoadSpan.IncludeCustomerWorkHistory.Load &&
						changeConfiguration.LoadSpan.IncludeCustomerWorkHistory.State != LoadSpanState.Dirty
					)
						changeConfiguration.IncludeCustomerWorkHistory = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeCustomerWorkHistory, false);

					if (
						changeConfiguration.LoadSpan.CloseIncidentOnChangeClose.Load &&
						changeConfiguration.LoadSpan.CloseIncidentOnChangeClose.State != LoadSpanState.Dirty
					)
						changeConfiguration.CloseIncidentOnChangeClose = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.CloseIncidentOnChangeClose, false);

					if (
						changeConfiguration.LoadSpan.CloseProblemOnChangeClose.Load &&
						changeConfiguration.LoadSpan.CloseProblemOnChangeClose.State != LoadSpanState.Dirty
					)
						changeConfiguration.CloseProblemOnChangeClose = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.CloseProblemOnChangeClose, false);

					if (
						changeConfiguration.LoadSpan.UseCustomFields.Load &&
						changeConfiguration.LoadSpan.UseCustomFields.State != LoadSpanState.Dirty
					)
						changeConfiguration.UseCustomFields = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.UseCustomFields, false);

					// A NULL or absent tab name is loaded as an empty string, while Insert writes
					// null as NULL.
					if (
						changeConfiguration.LoadSpan.CustomFieldsTabName.Load &&
						changeConfiguration.LoadSpan.CustomFieldsTabName.State != LoadSpanState.Dirty
					)
						changeConfiguration.CustomFieldsTabName = DataAccessHelper.GetValueFromReader(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.CustomFieldsTabName, string.Empty);

					if (
						changeConfiguration.LoadSpan.InheritCustomFieldValuesOnHierarchies.Load &&
						changeConfiguration.LoadSpan.InheritCustomFieldValuesOnHierarchies.State != LoadSpanState.Dirty
					)
						changeConfiguration.InheritCustomFieldValuesOnHierarchies = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.InheritCustomFieldValuesOnHierarchies, false);

					if (
						changeConfiguration.LoadSpan.CustomerSLASettingsWin.Load &&
						changeConfiguration.LoadSpan.CustomerSLASettingsWin.State != LoadSpanState.Dirty
					)
						changeConfiguration.CustomerSLASettingsWin = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.CustomerSLASettingsWin, false);

					// Interval fields default to 0 when the reader supplies no value.
					if (
						changeConfiguration.LoadSpan.DefaultScheduledImplementationInterval.Load &&
						changeConfiguration.LoadSpan.DefaultScheduledImplementationInterval.State != LoadSpanState.Dirty
					)
						changeConfiguration.DefaultScheduledImplementationInterval = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultScheduledImplementationInterval, 0);

					if (
						changeConfiguration.LoadSpan.DefaultReviewInterval.Load &&
						changeConfiguration.LoadSpan.DefaultReviewInterval.State != LoadSpanState.Dirty
					)
						changeConfiguration.DefaultReviewInterval = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultReviewInterval, 0);

					if (
						changeConfiguration.LoadSpan.DefaultDueInterval.Load &&
						changeConfiguration.LoadSpan.DefaultDueInterval.State != LoadSpanState.Dirty
					)
						changeConfiguration.DefaultDueInterval = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultDueInterval, 0);

					if (
						changeConfiguration.LoadSpan.SetAssigneeAsAuthor.Load &&
						changeConfiguration.LoadSpan.SetAssigneeAsAuthor.State != LoadSpanState.Dirty
					)
						changeConfiguration.SetAssigneeAsAuthor = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.SetAssigneeAsAuthor, false);

					if (
						changeConfiguration.LoadSpan.DisplayAssetsTab.Load &&
						changeConfiguration.LoadSpan.DisplayAssetsTab.State != LoadSpanState.Dirty
					)
						changeConfiguration.DisplayAssetsTab = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayAssetsTab, false);

					if (
						changeConfiguration.LoadSpan.DisplayScansTab.Load &&
						changeConfiguration.LoadSpan.DisplayScansTab.State != LoadSpanState.Dirty
					)
						changeConfiguration.DisplayScansTab = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayScansTab, false);

					if (
						changeConfiguration.LoadSpan.DisplayConfigurationItemsTab.Load &&
						changeConfiguration.LoadSpan.DisplayConfigurationItemsTab.State != LoadSpanState.Dirty
					)
						changeConfiguration.DisplayConfigurationItemsTab = DataAccessHelper.GetValueFromReader<bool>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayConfigurationItemsTab, false);

					// The reader default is -1, cast to CustomerWorkHistoryPostMethod like any
					// stored value.
					if (
						changeConfiguration.LoadSpan.IncludeWorkHistoryNotes.Load &&
						changeConfiguration.LoadSpan.IncludeWorkHistoryNotes.State != LoadSpanState.Dirty
					)
						changeConfiguration.IncludeWorkHistoryNotes = (CustomerWorkHistoryPostMethod)DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeWorkHistoryNotes, -1);

					// One variable reused for every relationship key read below.
					Int32 familyId = 0;

					if (
						changeConfiguration.LoadSpan.DefaultAssignee.Load &&
						changeConfiguration.LoadSpan.DefaultAssignee.State != LoadSpanState.Dirty
					)
					{
						// Key from the foreign-key column, 0 when absent or NULL. If the key is 7
						// and the current DefaultAssignee already has Identifier 7, the existing
						// object is kept with whatever it holds; a different positive key gets a
						// new SupportRepresentative(7); 0 or less gets an empty
						// SupportRepresentative.
						familyId = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultAssigneeIdentifier, 0);
						if (familyId > 0)
						{
							// The current DefaultAssignee is dereferenced here, so it must not be
							// null when this relationship is loaded.
							if (familyId != changeConfiguration.DefaultAssignee.Identifier)
								changeConfiguration.DefaultAssignee = new SupportRepresentative(familyId);
						}
						else
						{
							// A missing key is represented by a new, empty object rather than
							// null.
							changeConfiguration.DefaultAssignee = new SupportRepresentative();
						}
					}

					if (
						changeConfiguration.LoadSpan.DefaultMapping.Load &&
						changeConfiguration.LoadSpan.DefaultMapping.State != LoadSpanState.Dirty
					)
					{
						// Same keep, replace or empty rule as DefaultAssignee, applied to
						// UrgencyImpactMapping.
						familyId = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultMappingIdentifier, 0);
						if (familyId > 0)
						{
							if (familyId != changeConfiguration.DefaultMapping.Identifier)
								changeConfiguration.DefaultMapping = new UrgencyImpactMapping(familyId);
						}
						else
						{
							changeConfiguration.DefaultMapping = new UrgencyImpactMapping();
						}
					}

					if (
						changeConfiguration.LoadSpan.DefaultStatus.Load &&
						changeConfiguration.LoadSpan.DefaultStatus.State != LoadSpanState.Dirty
					)
					{
						familyId = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultStatusIdentifier, 0);
						if (familyId > 0)
						{
							if (familyId != changeConfiguration.DefaultStatus.Identifier)
								changeConfiguration.DefaultStatus = new ChangeStatus(familyId);
						}
						else
						{
							changeConfiguration.DefaultStatus = new ChangeStatus();
						}
					}

					if (
						changeConfiguration.LoadSpan.IncidentClosureStatus.Load &&
						changeConfiguration.LoadSpan.IncidentClosureStatus.State != LoadSpanState.Dirty
					)
					{
						familyId = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.IncidentClosureStatusIdentifier, 0);
						if (familyId > 0)
						{
							if (familyId != changeConfiguration.IncidentClosureStatus.Identifier)
								changeConfiguration.IncidentClosureStatus = new IncidentStatus(familyId);
						}
						else
						{
							changeConfiguration.IncidentClosureStatus = new IncidentStatus();
						}
					}

					if (
						changeConfiguration.LoadSpan.ProblemClosureStatus.Load &&
						changeConfiguration.LoadSpan.ProblemClosureStatus.State != LoadSpanState.Dirty
					)
					{
						familyId = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.ProblemClosureStatusIdentifier, 0);
						if (familyId > 0)
						{
							if (familyId != changeConfiguration.ProblemClosureStatus.Identifier)
								changeConfiguration.ProblemClosureStatus = new ProblemStatus(familyId);
						}
						else
						{
							changeConfiguration.ProblemClosureStatus = new ProblemStatus();
						}
					}

					if (
						changeConfiguration.LoadSpan.DefaultChangeType.Load &&
						changeConfiguration.LoadSpan.DefaultChangeType.State != LoadSpanState.Dirty
					)
					{
						familyId = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultChangeTypeIdentifier, 0);
						if (familyId > 0)
						{
							if (familyId != changeConfiguration.DefaultChangeType.Identifier)
								changeConfiguration.DefaultChangeType = new CustomChangeType(familyId);
						}
						else
						{
							changeConfiguration.DefaultChangeType = new CustomChangeType();
						}
					}

					if (
						changeConfiguration.LoadSpan.DefaultSla.Load &&
						changeConfiguration.LoadSpan.DefaultSla.State != LoadSpanState.Dirty
					)
					{
						familyId = DataAccessHelper.GetValueFromReader<int>(reader, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultSlaIdentifier, 0);
						if (familyId > 0)
						{
							if (familyId != changeConfiguration.DefaultSla.Identifier)
								changeConfiguration.DefaultSla = new ServiceLevelAgreement(familyId);
						}
						else
						{
							changeConfiguration.DefaultSla = new ServiceLevelAgreement();
						}
					}

					// Ends the loading state started above.
					changeConfiguration.SetLoadingStatus(false);
				}
				// Returns the same instance that was passed in.
				return changeConfiguration;
			}
			#endregion LoadFromReader

			#region GetSelectStatement
			/// <summary>
			/// Gets a select tSql statement to be executed against the database.
			/// </summary>
			/// <param name="loadSpan">A <see cref="ChangeConfigurationLoadSpan"/> that indicates what data to load into the <see cref="ChangeConfiguration"/> object.</param>
			/// <param name="entityQuery"><see cref="EntityQuery"/> contains the Where, Order By and Join clauses to be applied to the query.</param>
			/// <returns>A SQL query statement based on the specified <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.</returns>
			/// <exception cref="ArgumentNullException">If <paramref name="loadSpan"/> is null.</exception>
			protected string GetSelectStatement(ChangeConfigurationLoadSpan loadSpan, EntityQuery entityQuery)
			{
				// Load span required because it determines the select list.
				this.ValidateLoadSpan(loadSpan, "loadSpan");

				StringBuilder query = new StringBuilder("SELECT ");
				// Kept in a variable because paging reuses the same list in the outer select.
				string columnsToSelect = this.GetColumnsToSelect(loadSpan);
				query.Append(columnsToSelect);

				// With paging, a row number is computed inside the query and the page is selected
				// in an outer query.
				if (entityQuery != null &&
					entityQuery.EnablePaging)
				{
					query.Append(", ROW_NUMBER() OVER(ORDER BY ");
					// With no sort expression, rows are numbered by primary key so the pages have
					// a fixed order.
					if (string.IsNullOrEmpty(entityQuery.SortExpression))
					{
						query.Append(string.Format("{0}.{1}", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.Identifier));
					}
					else
					{
						// The sort expression is translated into columns, e.g. "DefaultDueInterval
						// DESC" becomes "CONFIG_CHANGE.DUE_DAYS DESC".
						query.Append(entityQuery.GetResolvedSortExpression(ChangeConfigurationProviderBase.DataDefinitionsBase.ResolvePropertyName));
					}

					query.Append(") as RowNum");
				}

				// The table is not aliased, so every column in the select list and where clause is
				// qualified with its plain name.
				query.AppendFormat(" FROM {0} ", ChangeConfigurationProviderBase.DataDefinitionsBase.Table);

				if (entityQuery != null)
				{
					// Joins are added before the where clause so resolved relationship columns
					// have their aliases in scope.
					query.Append(entityQuery.GetJoinStatement(ChangeConfigurationProviderBase.DataDefinitionsBase.AddJoinsForPropertyName));
					query.Append(entityQuery.GetResolvedWhereClause(ChangeConfigurationProviderBase.DataDefinitionsBase.ResolvePropertyName));
				}

				// Without paging the sort becomes a plain ORDER BY; with paging the order is
				// already inside ROW_NUMBER and the outer ORDER BY RowNum.
				if (entityQuery != null &&
					!string.IsNullOrEmpty(entityQuery.SortExpression) &&
					!entityQuery.EnablePaging)
				{
					query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(ChangeConfigurationProviderBase.DataDefinitionsBase.ResolvePropertyName));
				}

				if (entityQuery != null &&
					entityQuery.EnablePaging)
				{
					// Wraps the numbered query as a derived table. Its alias is CONFIG_CHANGE, so
					// the same qualified column list is valid in the outer select.
					query.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
					// Rows are numbered from 1. StartRowIndex 20 with MaximumRows 10 gives "WHERE
					// RowNum BETWEEN 21 AND 30"; StartRowIndex 0 gives 1 to 10.
					query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", ChangeConfigurationProviderBase.DataDefinitionsBase.Table,
																					(entityQuery.StartRowIndex + 1).ToString(),
																					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
				}

				return query.ToString();
			}

			/// <summary>
			/// Gets the resolved columns names to be used in the select statement.
			/// </summary>
			/// <param name="loadSpan">
			/// A <see cref="ChangeConfigurationLoadSpan"/> containing all of the entity 
			/// properties and relationships to load.
			/// </param>
			/// <returns>A comma delimited string containing all of the columns to be selected in the select statement.</returns>
			protected string GetColumnsToSelect(ChangeConfigurationLoadSpan loadSpan)
			{
				// The list always starts with the key, because each loaded entity is built from
				// it.
				StringBuilder columns = new StringBuilder();
				// Produces "CONFIG_CHANGE.ID"; each selected property adds ",
				// CONFIG_CHANGE.[COLUMN]".
				columns.AppendFormat("{0}.{1}", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.Identifier);

				// A property is selected only when the load span asks for it and it is not dirty;
				// LoadFromReader tests the same two conditions, so the two methods have to change
				// together.
				if (
					loadSpan.IncludeCustomerWorkHistory.Load &&
					loadSpan.IncludeCustomerWorkHistory.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeCustomerWorkHistory);

				if (
					loadSpan.CloseIncidentOnChangeClose.Load &&
					loadSpan.CloseIncidentOnChangeClose.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.CloseIncidentOnChangeClose);

				if (
					loadSpan.CloseProblemOnChangeClose.Load &&
					loadSpan.CloseProblemOnChangeClose.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.CloseProblemOnChangeClose);

				if (
					loadSpan.UseCustomFields.Load &&
					loadSpan.UseCustomFields.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.UseCustomFields);

				if (
					loadSpan.CustomFieldsTabName.Load &&
					loadSpan.CustomFieldsTabName.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.CustomFieldsTabName);

				if (
					loadSpan.InheritCustomFieldValuesOnHierarchies.Load &&
					loadSpan.InheritCustomFieldValuesOnHierarchies.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.InheritCustomFieldValuesOnHierarchies);

				if (
					loadSpan.CustomerSLASettingsWin.Load &&
					loadSpan.CustomerSLASettingsWin.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.CustomerSLASettingsWin);

				if (
					loadSpan.DefaultScheduledImplementationInterval.Load &&
					loadSpan.DefaultScheduledImplementationInterval.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultScheduledImplementationInterval);

				if (
					loadSpan.DefaultReviewInterval.Load &&
					loadSpan.DefaultReviewInterval.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultReviewInterval);

				if (
					loadSpan.DefaultDueInterval.Load &&
					loadSpan.DefaultDueInterval.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultDueInterval);

				if (
					loadSpan.SetAssigneeAsAuthor.Load &&
					loadSpan.SetAssigneeAsAuthor.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.SetAssigneeAsAuthor);

				if (
					loadSpan.DisplayAssetsTab.Load &&
					loadSpan.DisplayAssetsTab.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayAssetsTab);

				if (
					loadSpan.DisplayScansTab.Load &&
					loadSpan.DisplayScansTab.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayScansTab);

				if (
					loadSpan.DisplayConfigurationItemsTab.Load &&
					loadSpan.DisplayConfigurationItemsTab.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DisplayConfigurationItemsTab);

				if (
					loadSpan.IncludeWorkHistoryNotes.Load &&
					loadSpan.IncludeWorkHistoryNotes.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.IncludeWorkHistoryNotes);

				// For relationships only the foreign-key column is selected; LoadFromReader turns
				// its value into a related object that holds just the key.
				if (
					loadSpan.DefaultAssignee.Load &&
					loadSpan.DefaultAssignee.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultAssigneeIdentifier);

				if (
					loadSpan.DefaultMapping.Load &&
					loadSpan.DefaultMapping.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultMappingIdentifier);

				if (
					loadSpan.DefaultStatus.Load &&
					loadSpan.DefaultStatus.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultStatusIdentifier);

				if (
					loadSpan.IncidentClosureStatus.Load &&
					loadSpan.IncidentClosureStatus.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.IncidentClosureStatusIdentifier);

				if (
					loadSpan.ProblemClosureStatus.Load &&
					loadSpan.ProblemClosureStatus.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.ProblemClosureStatusIdentifier);

				if (
					loadSpan.DefaultChangeType.Load &&
					loadSpan.DefaultChangeType.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultChangeTypeIdentifier);

				if (
					loadSpan.DefaultSla.Load &&
					loadSpan.DefaultSla.State != LoadSpanState.Dirty
				)
					columns.AppendFormat(", {0}.[{1}]", ChangeConfigurationProviderBase.DataDefinitionsBase.Table, ChangeConfigurationProviderBase.DataDefinitionsBase.DefaultSlaIdentifier);

				// The finished list, e.g. "CONFIG_CHANGE.ID, CONFIG_CHANGE.[DUE_DAYS]" when only
				// DefaultDueInterval is requested.
				return columns.ToString();
			}
			#endregion GetSelectStatement
			#endregion Protected Methods
		}
	}
}
