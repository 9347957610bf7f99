/*
 * Reads and writes ServiceContract entities against the SERVICE_CONTRACTS table using
 * parameterized SQL text built at run time. DataDefinitionsBase supplies the column names and
 * parameter metadata. It also turns property paths into aliased columns and JOIN clauses, which
 * the select and count builders hand to EntityQuery as delegates. Insert and Update write only
 * fields whose load span entry is Dirty, while selects read only requested fields that are not
 * Dirty, so unsaved edits on an entity survive a reload. Parameters build up on the shared
 * DataAccessService, and each method that adds them clears them in a finally block. Insert,
 * Update, Load, LoadCollection and GetCollectionCount retry once on SQL Server error 1205.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.LoadSpans.Generated;
	using Fenvolia.cSupport.Entities.Collections;

	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;

	/// <summary>
	/// Provides Read, Write, Delete capabilities to the ServiceContracts
	/// </summary>
	internal abstract class ServiceContractProviderBase: ProviderBase
	{
		#region Table and Column Definitions

		/// <summary>
		/// Holds the SERVICE_CONTRACTS table name, one string constant per column, and a ColumnInfo
		/// per column carrying the parameter type and, for some columns, a size used when values
		/// are bound. Its two static methods are the hooks that EntityQuery calls through
		/// delegates: one turns property paths into column references, and the other adds the joins
		/// those references need. For nested paths they call the same-shaped methods of the related
		/// providers.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Table name used in FROM clauses, as the default alias for column references and as
			/// the alias of the derived table in paged queries, so changing it changes every
			/// generated statement.
			/// </summary>
			public const string Table = "SERVICE_CONTRACTS";
			/// <summary>
			/// Primary key column. Every select lists it first, and the default paging order and
			/// the load-by-identifier condition use it. Several statements spell the column as the
			/// literal "ID", including the update WHERE clause and every read that builds an
			/// entity, so renaming it means changing those literals as well.
			/// </summary>
			public const string Identifier = "ID";
			public const string Guid = "GUID";
			public const string Number = "NUMBER";
			public const string CustomNumber = "CUSTOM_NUMBER";
			public const string EnableAutomatedReminder = "ENABLE_AUTOMATED_REMINDER";
			public const string Comments = "COMMENTS";
			public const string UsedCount = "USED_COUNT";
			public const string DurationCount = "DURATION_COUNT";
			public const string DurationStart = "DURATION_DT_START";
			public const string DurationEnd = "DURATION_DT_END";
			public const string ContractID = "CONTRACT_ID";
			public const string Name = "NAME";
			public const string SundayStartTime = "SUN_TIME_START";
			public const string SundayEndTime = "SUN_TIME_END";
			public const string MondayStartTime = "MON_TIME_START";
			public const string MondayEndTime = "MON_TIME_END";
			public const string TuesdayStartTime = "TUE_TIME_START";
			public const string TuesdayEndTime = "TUE_TIME_END";
			public const string WednesdayStartTime = "WED_TIME_START";
			public const string WednesdayEndTime = "WED_TIME_END";
			public const string ThursdayStartTime = "THU_TIME_START";
			public const string ThursdayEndTime = "THU_TIME_END";
			public const string FridayStartTime = "FRI_TIME_START";
			public const string FridayEndTime = "FRI_TIME_END";
			public const string SaturdayStartTime = "SAT_TIME_START";
			public const string SaturdayEndTime = "SAT_TIME_END";
			/// <summary>
			/// On write, a DateTime.MinValue in any of these three date columns is sent as NULL; on
			/// read, DateTime.MinValue is passed as the default for each of them.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";
			public const string ModifiedDate = "DT_MODIFIED";
			public const string ExpiredDate = "DT_EXPIRED";
			public const string ReminderValueOne = "REMINDER_VALUE_ONE";
			public const string ReminderValueTwo = "REMINDER_VALUE_TWO";
			public const string ReminderOneSent = "REMINDER_ONE_SENT";
			public const string ReminderTwoSent = "REMINDER_TWO_SENT";
			/// <summary>
			/// The property is DaysOpen but the column is DAYS_ENABLED; the value is stored as the
			/// integer form of the WeekDays enum.
			/// </summary>
			public const string DaysOpen = "DAYS_ENABLED";
			/// <summary>
			/// Stored as the integer form of the ServiceContractType enum.
			/// </summary>
			public const string ContractType = "SERVICE_CONTRACT_TYPE";
			/// <summary>
			/// These five notification columns each hold the integer form of an
			/// IncidentNotificationRecipient value.
			/// </summary>
			public const string WhoToNotifyOnInitialSave = "NOTIFY_ON_INITIAL_SAVE";
			public const string WhoToNotifyOnDurationChange = "NOTIFY_ON_DURATION_CHANGE";
			public const string WhoToNotifyOnContractDecremented = "NOTIFY_ON_CONTRACT_DECREMENTED";
			public const string WhoToNotifyOnStatusChange = "NOTIFY_ON_STATUS_CHANGE";
			public const string WhoToNotifyOnAutomatedReminder = "NOTIFY_ON_AUTOMATED_REMINDER";
			public const string DurationCountType = "DURATION_COUNT_TYPE";
			/// <summary>
			/// Foreign key columns behind the Status, Author, ModifiedBy and Template navigation
			/// properties; the entity carries objects, but only their identifiers are written and
			/// selected by this provider.
			/// </summary>
			public const string StatusIdentifier = "ID_STATUS";
			public const string AuthorIdentifier = "ID_AUTHOR";
			public const string ModifiedByIdentifier = "ID_MODIFIED_BY";
			public const string TemplateIdentifier = "ID_TEMPLATE";

			/// <summary>
			/// Parameter metadata handed to AddParameter when values are bound; the first argument
			/// repeats the matching name constant above. Int32 columns carry a size of 4, except ID
			/// and the enum and foreign key columns, which give none.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			/// <summary>
			/// A GUID is 16 bytes; Insert and Update send Guid.Empty as NULL rather than as a
			/// value.
			/// </summary>
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16);
			public static readonly ColumnInfo NumberColumn = new ColumnInfo("NUMBER", ParameterType.String, 10);
			public static readonly ColumnInfo CustomNumberColumn = new ColumnInfo("CUSTOM_NUMBER", ParameterType.String, 15);
			public static readonly ColumnInfo EnableAutomatedReminderColumn = new ColumnInfo("ENABLE_AUTOMATED_REMINDER", ParameterType.Boolean, 1);
			/// <summary>
			/// COMMENTS is bound as StringFixedLength with no size given, unlike the sized string
			/// columns around it.
			/// </summary>
			public static readonly ColumnInfo CommentsColumn = new ColumnInfo("COMMENTS", ParameterType.StringFixedLength);
			public static readonly ColumnInfo UsedCountColumn = new ColumnInfo("USED_COUNT", ParameterType.Int32, 4);
			public static readonly ColumnInfo DurationCountColumn = new ColumnInfo("DURATION_COUNT", ParameterType.Int32, 4);
			public static readonly ColumnInfo DurationStartColumn = new ColumnInfo("DURATION_DT_START", ParameterType.DateTime, 8);
			public static readonly ColumnInfo DurationEndColumn = new ColumnInfo("DURATION_DT_END", ParameterType.DateTime, 8);
			/// <summary>
			/// ContractID and Name are both bound as fixed-length ANSI strings of 50.
			/// </summary>
			public static readonly ColumnInfo ContractIDColumn = new ColumnInfo("CONTRACT_ID", ParameterType.AnsiStringFixedLength, 50);
			public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.AnsiStringFixedLength, 50);
			public static readonly ColumnInfo SundayStartTimeColumn = new ColumnInfo("SUN_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo SundayEndTimeColumn = new ColumnInfo("SUN_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo MondayStartTimeColumn = new ColumnInfo("MON_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo MondayEndTimeColumn = new ColumnInfo("MON_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo TuesdayStartTimeColumn = new ColumnInfo("TUE_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo TuesdayEndTimeColumn = new ColumnInfo("TUE_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo WednesdayStartTimeColumn = new ColumnInfo("WED_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo WednesdayEndTimeColumn = new ColumnInfo("WED_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo ThursdayStartTimeColumn = new ColumnInfo("THU_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo ThursdayEndTimeColumn = new ColumnInfo("THU_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo FridayStartTimeColumn = new ColumnInfo("FRI_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo FridayEndTimeColumn = new ColumnInfo("FRI_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo SaturdayStartTimeColumn = new ColumnInfo("SAT_TIME_START", ParameterType.Int32, 4);
			public static readonly ColumnInfo SaturdayEndTimeColumn = new ColumnInfo("SAT_TIME_END", ParameterType.Int32, 4);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo ModifiedDateColumn = new ColumnInfo("DT_MODIFIED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo ExpiredDateColumn = new ColumnInfo("DT_EXPIRED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo ReminderValueOneColumn = new ColumnInfo("REMINDER_VALUE_ONE", ParameterType.Int32, 4);
			public static readonly ColumnInfo ReminderValueTwoColumn = new ColumnInfo("REMINDER_VALUE_TWO", ParameterType.Int32, 4);
			public static readonly ColumnInfo ReminderOneSentColumn = new ColumnInfo("REMINDER_ONE_SENT", ParameterType.Boolean, 1);
			public static readonly ColumnInfo ReminderTwoSentColumn = new ColumnInfo("REMINDER_TWO_SENT", ParameterType.Boolean, 1);
			public static readonly ColumnInfo DaysOpenColumn = new ColumnInfo("DAYS_ENABLED", ParameterType.Int32);
			public static readonly ColumnInfo ContractTypeColumn = new ColumnInfo("SERVICE_CONTRACT_TYPE", ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnInitialSaveColumn = new ColumnInfo("NOTIFY_ON_INITIAL_SAVE", ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnDurationChangeColumn = new ColumnInfo("NOTIFY_ON_DURATION_CHANGE", ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnContractDecrementedColumn = new ColumnInfo("NOTIFY_ON_CONTRACT_DECREMENTED", ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnStatusChangeColumn = new ColumnInfo("NOTIFY_ON_STATUS_CHANGE", ParameterType.Int32);
			public static readonly ColumnInfo WhoToNotifyOnAutomatedReminderColumn = new ColumnInfo("NOTIFY_ON_AUTOMATED_REMINDER", ParameterType.Int32);
			public static readonly ColumnInfo DurationCountTypeColumn = new ColumnInfo("DURATION_COUNT_TYPE", ParameterType.Int32);
			public static readonly ColumnInfo StatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo("ID_AUTHOR", ParameterType.Int32);
			public static readonly ColumnInfo ModifiedByIdentifierColumn = new ColumnInfo("ID_MODIFIED_BY", ParameterType.Int32);
			public static readonly ColumnInfo TemplateIdentifierColumn = new ColumnInfo("ID_TEMPLATE", ParameterType.Int32);

			/// <summary>
			/// Turns a property path from a sort or filter expression into a column reference
			/// qualified by tableAlias. A bare name, or a name followed by a space and more text
			/// such as "Number DESC", becomes "SERVICE_CONTRACTS.NUMBER DESC". A path starting with
			/// Status., Author., ModifiedBy. or Template. loses that prefix and is resolved by the
			/// related provider against the join alias that AddJoinsForPropertyName creates. Any
			/// other input throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, which is what top-level
				// queries use; a caller resolving a path through a join passes that join's alias
				// instead.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = ServiceContractProviderBase.DataDefinitionsBase.Table;
				}

				string fieldTableName = tableAlias + ".";

				// Navigation paths are tested before plain names. For "Status.<property>" the
				// prefix is removed and the remainder is resolved by the status provider with
				// alias SERVICE_CONTRACT_STATUSES__ID_STATUS. That is the same alias
				// AddJoinsForPropertyName gives this join, so the column reference and the JOIN
				// agree.
				if (valueContainingPropertyName.StartsWith("Status."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Status.", string.Empty);
					return ServiceContractStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "SERVICE_CONTRACT_STATUSES", ServiceContractProviderBase.DataDefinitionsBase.StatusIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("Author."))
				{
					// Author and ModifiedBy both point at REPS. The alias includes the foreign key
					// column (REPS__ID_AUTHOR here, REPS__ID_MODIFIED_BY below), so both can be
					// joined in one query without a name clash.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", ServiceContractProviderBase.DataDefinitionsBase.AuthorIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", ServiceContractProviderBase.DataDefinitionsBase.ModifiedByIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("Template."))
				{
					// Template paths resolve against the alias
					// SERVICE_CONTRACT_TEMPLATES__ID_TEMPLATE, matching the join added for them.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.", string.Empty);
					return ServiceContractTemplateProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "SERVICE_CONTRACT_TEMPLATES", ServiceContractProviderBase.DataDefinitionsBase.TemplateIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", fieldTableName + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", fieldTableName + Guid);
				}
				else if (valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
				{
					// "CustomNumber" never lands here even though it ends in Number, because it
					// neither equals "Number" nor starts with "Number ".
					return valueContainingPropertyName.Replace("Number", fieldTableName + Number);
				}
				else if (valueContainingPropertyName.Equals("CustomNumber") || valueContainingPropertyName.StartsWith("CustomNumber "))
				{
					return valueContainingPropertyName.Replace("CustomNumber", fieldTableName + CustomNumber);
				}
				else if (valueContainingPropertyName.Equals("EnableAutomatedReminder") || valueContainingPropertyName.StartsWith("EnableAutomatedReminder "))
				{
					return valueContainingPropertyName.Replace("EnableAutomatedReminder", fieldTableName + EnableAutomatedReminder);
				}
				else if (valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
				{
					return valueContainingPropertyName.Replace("Comments", fieldTableName + Comments);
				}
				else if (valueContainingPropertyName.Equals("UsedCount") || valueContainingPropertyName.StartsWith("UsedCount "))
				{
					return valueContainingPropertyName.Replace("UsedCount", fieldTableName + UsedCount);
				}
				else if (valueContainingPropertyName.Equals("DurationCount") || valueContainingPropertyName.StartsWith("DurationCount "))
				{
					return valueContainingPropertyName.Replace("DurationCount", fieldTableName + DurationCount);
				}
				else if (valueContainingPropertyName.Equals("DurationStart") || valueContainingPropertyName.StartsWith("DurationStart "))
				{
					return valueContainingPropertyName.Replace("DurationStart", fieldTableName + DurationStart);
				}
				else if (valueContainingPropertyName.Equals("DurationEnd") || valueContainingPropertyName.StartsWith("DurationEnd "))
				{
					return valueContainingPropertyName.Replace("DurationEnd", fieldTableName + DurationEnd);
				}
				else if (valueContainingPropertyName.Equals("ContractID") || valueContainingPropertyName.StartsWith("ContractID "))
				{
					return valueContainingPropertyName.Replace("ContractID", fieldTableName + ContractID);
				}
				else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					// With alias X, "Name ASC" resolves to "X.NAME ASC".
					return valueContainingPropertyName.Replace("Name", fieldTableName + Name);
				}
				else if (valueContainingPropertyName.Equals("SundayStartTime") || valueContainingPropertyName.StartsWith("SundayStartTime "))
				{
					return valueContainingPropertyName.Replace("SundayStartTime", fieldTableName + SundayStartTime);
				}
				else if (valueContainingPropertyName.Equals("SundayEndTime") || valueContainingPropertyName.StartsWith("SundayEndTime "))
				{
					return valueContainingPropertyName.Replace("SundayEndTime", fieldTableName + SundayEndTime);
				}
				else if (valueContainingPropertyName.Equals("MondayStartTime") || valueContainingPropertyName.StartsWith("MondayStartTime "))
				{
					return valueContainingPropertyName.Replace("MondayStartTime", fieldTableName + MondayStartTime);
				}
				else if (valueContainingPropertyName.Equals("MondayEndTime") || valueContainingPropertyName.StartsWith("MondayEndTime "))
				{
					return valueContainingPropertyName.Replace("MondayEndTime", fieldTableName + MondayEndTime);
				}
				else if (valueContainingPropertyName.Equals("TuesdayStartTime") || valueContainingPropertyName.StartsWith("TuesdayStartTime "))
				{
					return valueContainingPropertyName.Replace("TuesdayStartTime", fieldTableName + TuesdayStartTime);
				}
				else if (valueContainingPropertyName.Equals("TuesdayEndTime") || valueContainingPropertyName.StartsWith("TuesdayEndTime "))
				{
					return valueContainingPropertyName.Replace("TuesdayEndTime", fieldTableName + TuesdayEndTime);
				}
				else if (valueContainingPropertyName.Equals("WednesdayStartTime") || valueContainingPropertyName.StartsWith("WednesdayStartTime "))
				{
					return valueContainingPropertyName.Replace("WednesdayStartTime", fieldTableName + WednesdayStartTime);
				}
				else if (valueContainingPropertyName.Equals("WednesdayEndTime") || valueContainingPropertyName.StartsWith("WednesdayEndTime "))
				{
					return valueContainingPropertyName.Replace("WednesdayEndTime", fieldTableName + WednesdayEndTime);
				}
				else if (valueContainingPropertyName.Equals("ThursdayStartTime") || valueContainingPropertyName.StartsWith("ThursdayStartTime "))
				{
					return valueContainingPropertyName.Replace("ThursdayStartTime", fieldTableName + ThursdayStartTime);
				}
				else if (valueContainingPropertyName.Equals("ThursdayEndTime") || valueContainingPropertyName.StartsWith("ThursdayEndTime "))
				{
					return valueContainingPropertyName.Replace("ThursdayEndTime", fieldTableName + ThursdayEndTime);
				}
				else if (valueContainingPropertyName.Equals("FridayStartTime") || valueContainingPropertyName.StartsWith("FridayStartTime "))
				{
					return valueContainingPropertyName.Replace("FridayStartTime", fieldTableName + FridayStartTime);
				}
				else if (valueContainingPropertyName.Equals("FridayEndTime") || valueContainingPropertyName.StartsWith("FridayEndTime "))
				{
					return valueContainingPropertyName.Replace("FridayEndTime", fieldTableName + FridayEndTime);
				}
				else if (valueContainingPropertyName.Equals("SaturdayStartTime") || valueContainingPropertyName.StartsWith("SaturdayStartTime "))
				{
					return valueContainingPropertyName.Replace("SaturdayStartTime", fieldTableName + SaturdayStartTime);
				}
				else if (valueContainingPropertyName.Equals("SaturdayEndTime") || valueContainingPropertyName.StartsWith("SaturdayEndTime "))
				{
					return valueContainingPropertyName.Replace("SaturdayEndTime", fieldTableName + SaturdayEndTime);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", fieldTableName + CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("ModifiedDate") || valueContainingPropertyName.StartsWith("ModifiedDate "))
				{
					return valueContainingPropertyName.Replace("ModifiedDate", fieldTableName + ModifiedDate);
				}
				else if (valueContainingPropertyName.Equals("ExpiredDate") || valueContainingPropertyName.StartsWith("ExpiredDate "))
				{
					return valueContainingPropertyName.Replace("ExpiredDate", fieldTableName + ExpiredDate);
				}
				else if (valueContainingPropertyName.Equals("ReminderValueOne") || valueContainingPropertyName.StartsWith("ReminderValueOne "))
				{
					return valueContainingPropertyName.Replace("ReminderValueOne", fieldTableName + ReminderValueOne);
				}
				else if (valueContainingPropertyName.Equals("ReminderValueTwo") || valueContainingPropertyName.StartsWith("ReminderValueTwo "))
				{
					return valueContainingPropertyName.Replace("ReminderValueTwo", fieldTableName + ReminderValueTwo);
				}
				else if (valueContainingPropertyName.Equals("ReminderOneSent") || valueContainingPropertyName.StartsWith("ReminderOneSent "))
				{
					return valueContainingPropertyName.Replace("ReminderOneSent", fieldTableName + ReminderOneSent);
				}
				else if (valueContainingPropertyName.Equals("ReminderTwoSent") || valueContainingPropertyName.StartsWith("ReminderTwoSent "))
				{
					return valueContainingPropertyName.Replace("ReminderTwoSent", fieldTableName + ReminderTwoSent);
				}
				else if (valueContainingPropertyName.Equals("DaysOpen") || valueContainingPropertyName.StartsWith("DaysOpen "))
				{
					// A sort or filter on DaysOpen is written against the DAYS_ENABLED column.
					return valueContainingPropertyName.Replace("DaysOpen", fieldTableName + DaysOpen);
				}
				else if (valueContainingPropertyName.Equals("ContractType") || valueContainingPropertyName.StartsWith("ContractType "))
				{
					return valueContainingPropertyName.Replace("ContractType", fieldTableName + ContractType);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnInitialSave") || valueContainingPropertyName.StartsWith("WhoToNotifyOnInitialSave "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnInitialSave", fieldTableName + WhoToNotifyOnInitialSave);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnDurationChange") || valueContainingPropertyName.StartsWith("WhoToNotifyOnDurationChange "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnDurationChange", fieldTableName + WhoToNotifyOnDurationChange);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnContractDecremented") || valueContainingPropertyName.StartsWith("WhoToNotifyOnContractDecremented "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnContractDecremented", fieldTableName + WhoToNotifyOnContractDecremented);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnStatusChange") || valueContainingPropertyName.StartsWith("WhoToNotifyOnStatusChange "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnStatusChange", fieldTableName + WhoToNotifyOnStatusChange);
				}
				else if (valueContainingPropertyName.Equals("WhoToNotifyOnAutomatedReminder") || valueContainingPropertyName.StartsWith("WhoToNotifyOnAutomatedReminder "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnAutomatedReminder", fieldTableName + WhoToNotifyOnAutomatedReminder);
				}
				else if (valueContainingPropertyName.Equals("DurationCountType") || valueContainingPropertyName.StartsWith("DurationCountType "))
				{
					return valueContainingPropertyName.Replace("DurationCountType", fieldTableName + DurationCountType);
				}

				// Reached when no branch matched. This includes the bare navigation names
				// "Status", "Author", "ModifiedBy" and "Template" without a dotted suffix. It also
				// includes any name that differs only in letter case, since every comparison above
				// is case-sensitive.
				throw new NotSupportedException(
					string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds to joins the JOIN clause that each navigation prefix in the path needs. A join
			/// whose alias already appears in the list is skipped, so repeated calls for the same
			/// navigation produce one join. innerJoin picks INNER or LEFT OUTER for every clause
			/// added, including those added by nested providers. Names without a navigation prefix
			/// add nothing and raise no error, unlike ResolvePropertyName.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// As in ResolvePropertyName, an empty alias means this table is the base of the
				// join condition.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = ServiceContractProviderBase.DataDefinitionsBase.Table;
				}

				if (valueContainingPropertyName.StartsWith("Status."))
				{
					// The alias is built as table__foreignKeyColumn, here
					// SERVICE_CONTRACT_STATUSES__ID_STATUS. It must equal the alias
					// ResolvePropertyName uses, or the resolved column would name an alias the
					// FROM clause never defines.
					string tableAliasToJoin = string.Format("{0}__{1}", "SERVICE_CONTRACT_STATUSES", ServiceContractProviderBase.DataDefinitionsBase.StatusIdentifier);
					// TrueForAll with Contains searches the full text of each existing clause for
					// the alias, so a join already present, from this call or an earlier one
					// sharing the list, is not added twice.
					if (joins.TrueForAll(value => !value.Contains(tableAliasToJoin)))
					{
						// With tableAlias SERVICE_CONTRACTS and innerJoin false, this adds " LEFT
						// OUTER JOIN SERVICE_CONTRACT_STATUSES AS
						// SERVICE_CONTRACT_STATUSES__ID_STATUS ON SERVICE_CONTRACTS.ID_STATUS =
						// SERVICE_CONTRACT_STATUSES__ID_STATUS.ID"; the leading space separates it
						// from any text before it.
						joins.Add(
							string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
								innerJoin ? "INNER" : "LEFT OUTER",
								"SERVICE_CONTRACT_STATUSES",
								tableAliasToJoin,
								tableAlias,
								ServiceContractProviderBase.DataDefinitionsBase.StatusIdentifier,
								ServiceContractProviderBase.DataDefinitionsBase.Identifier));
					}
				}

				// Author paths join REPS as REPS__ID_AUTHOR on ID_AUTHOR; as a LEFT OUTER join,
				// contracts with no author stay in the result.
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					string tableAliasToJoin = string.Format("{0}__{1}", "REPS", ServiceContractProviderBase.DataDefinitionsBase.AuthorIdentifier);
					if (joins.TrueForAll(value => !value.Contains(tableAliasToJoin)))
					{
						joins.Add(
							string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
								innerJoin ? "INNER" : "LEFT OUTER",
								"REPS",
								tableAliasToJoin,
								tableAlias,
								ServiceContractProviderBase.DataDefinitionsBase.AuthorIdentifier,
								ServiceContractProviderBase.DataDefinitionsBase.Identifier));
					}

					// After its own join, the prefix is removed and the rest of the path is handed
					// to the representative provider with the new alias as its base. A deeper path
					// can then add the joins it needs relative to REPS__ID_AUTHOR.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, tableAliasToJoin);
				}

				if (valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					// ModifiedBy uses its own alias REPS__ID_MODIFIED_BY, so it and Author can
					// both join REPS in one statement.
					string tableAliasToJoin = string.Format("{0}__{1}", "REPS", ServiceContractProviderBase.DataDefinitionsBase.ModifiedByIdentifier);
					if (joins.TrueForAll(value => !value.Contains(tableAliasToJoin)))
					{
						joins.Add(
							string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
								innerJoin ? "INNER" : "LEFT OUTER",
								"REPS",
								tableAliasToJoin,
								tableAlias,
								ServiceContractProviderBase.DataDefinitionsBase.ModifiedByIdentifier,
								ServiceContractProviderBase.DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, tableAliasToJoin);
				}

				// Template paths join SERVICE_CONTRACT_TEMPLATES on ID_TEMPLATE and then recurse
				// into the template provider with that alias.
				if (valueContainingPropertyName.StartsWith("Template."))
				{
					string tableAliasToJoin = string.Format("{0}__{1}", "SERVICE_CONTRACT_TEMPLATES", ServiceContractProviderBase.DataDefinitionsBase.TemplateIdentifier);
					if (joins.TrueForAll(value => !value.Contains(tableAliasToJoin)))
					{
						joins.Add(
							string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
								innerJoin ? "INNER" : "LEFT OUTER",
								"SERVICE_CONTRACT_TEMPLATES",
								tableAliasToJoin,
								tableAlias,
								ServiceContractProviderBase.DataDefinitionsBase.TemplateIdentifier,
								ServiceContractProviderBase.DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.", string.Empty);
					ServiceContractTemplateProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, tableAliasToJoin);
				}
			}
		}

		#endregion

		#region Get Methods

		/// <summary>
		/// Gets an existing ServiceContract entity by it's identifier (foreign key).
		/// </summary>
		/// <param name="identifier">The identifier (primary key) of the ServiceContract entity to retrieve.</param>
		/// <param name="loadSpan">Defines how to load this particular entity.</param>
		/// <returns>An instance of a ServiceContract entity.</returns>
		internal virtual ServiceContract Get(int identifier, ServiceContractLoadSpan loadSpan)
		{
			// Arguments are checked before any SQL is built or any parameter is added to the
			// shared data access service.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity is a stub holding only the identifier and load span. Load fills it in
			// place and throws EntryNotFoundException when no row has that ID.
			ServiceContract entity = new ServiceContract(identifier, loadSpan);
			return this.Load(entity);
		}

		/// <summary>
		/// Fills a "stub" ServiceContract entity instance with data.
		/// </summary>
		/// <param name="serviceContract">A pointer to the entity that needs to be filled with data.</param>
		internal virtual void Fill(ServiceContractBase serviceContract)
		{
			// Load writes the row into the object passed in, so the returned reference is this
			// same instance and can be ignored. The argument must be a ServiceContract at run
			// time, because the load path casts it to that type before filling.
			this.Load(serviceContract);
		}
		#endregion

		#region Data Manipulation Methods

		#region Insert Method

		/// <summary>
		/// Inserts a ServiceContract into the data store.
		/// </summary>
		/// <param name="serviceContract">The entity to insert.</param>
		internal virtual void Insert(ServiceContract serviceContract)
		{
			// Passing true allows one retry if SQL Server reports error 1205.
			this.Insert(serviceContract, true);
		}

		/// <summary>
		/// Inserts a ServiceContract into the data store.
		/// </summary>
		/// <param name="serviceContract">The entity to insert.</param>
		/// <param name="reTryOnSqlException">Indication whether or not to retry on SQL deadlock or connection error.</param>
		private void Insert(ServiceContract serviceContract, bool reTryOnSqlException)
		{
			this.ValidateEntity(serviceContract, "serviceContract", false);
			this.ValidateLoadSpan(serviceContract.LoadSpan, "serviceContract.LoadSpan");

			// Stays 0 until the output parameter is read. The retry path returns before
			// SetIdentifier, so this 0 is never assigned to the entity.
			int identifier = 0;

			try
			{
				// Statement text is assembled here while matching parameters are added to
				// DataAccessService one by one. Placeholder names in the text and names given to
				// AddParameter must agree, since the command runs with whatever parameters are on
				// the service.
				StringBuilder sql = new StringBuilder("INSERT INTO SERVICE_CONTRACTS");
				// Only fields whose load span entry is Dirty become columns. Column names and
				// value placeholders go into two builders in the same order, so the nth column
				// pairs with the nth placeholder.
				if (serviceContract.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					StringBuilder sqlValues = new StringBuilder(" VALUES (");

					// Guid.Empty is sent as NULL; any other Guid is sent as it is.
					if (serviceContract.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						if (serviceContract.Guid == System.Guid.Empty) { this.DataAccessService.AddParameter("@Guid", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.GuidColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@Guid", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.GuidColumn, serviceContract.Guid); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.Guid);
						sqlValues.Append("@Guid,");
					}

					if (serviceContract.LoadSpan.Number.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull.Value; an empty string is sent as an
						// empty string. The same rule applies to CustomNumber, Comments,
						// ContractID and Name below.
						if (serviceContract.Number == null) { this.DataAccessService.AddParameter("@Number", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.NumberColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@Number", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.NumberColumn, serviceContract.Number); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.Number);
						sqlValues.Append("@Number,");
					}

					if (serviceContract.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
					{
						if (serviceContract.CustomNumber == null) { this.DataAccessService.AddParameter("@CustomNumber", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CustomNumberColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@CustomNumber", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CustomNumberColumn, serviceContract.CustomNumber); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CustomNumber);
						sqlValues.Append("@CustomNumber,");
					}

					if (serviceContract.LoadSpan.EnableAutomatedReminder.State == LoadSpanState.Dirty)
					{
						// Booleans and plain integers are bound as they stand, with no NULL
						// substitution, so false and 0 are stored as values.
						this.DataAccessService.AddParameter("@EnableAutomatedReminder", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.EnableAutomatedReminderColumn, serviceContract.EnableAutomatedReminder);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.EnableAutomatedReminder);
						sqlValues.Append("@EnableAutomatedReminder,");
					}

					if (serviceContract.LoadSpan.Comments.State == LoadSpanState.Dirty)
					{
						if (serviceContract.Comments == null) { this.DataAccessService.AddParameter("@Comments", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CommentsColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@Comments", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CommentsColumn, serviceContract.Comments); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.Comments);
						sqlValues.Append("@Comments,");
					}

					if (serviceContract.LoadSpan.UsedCount.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@UsedCount", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.UsedCountColumn, serviceContract.UsedCount);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.UsedCount);
						sqlValues.Append("@UsedCount,");
					}

					if (serviceContract.LoadSpan.DurationCount.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@DurationCount", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationCountColumn, serviceContract.DurationCount);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationCount);
						sqlValues.Append("@DurationCount,");
					}

					if (serviceContract.LoadSpan.DurationStart.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is sent as NULL; LoadFromReader passes
						// DateTime.MinValue as the default for the same column.
						if (serviceContract.DurationStart == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@DurationStart", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationStartColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@DurationStart", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationStartColumn, serviceContract.DurationStart); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationStart);
						sqlValues.Append("@DurationStart,");
					}

					if (serviceContract.LoadSpan.DurationEnd.State == LoadSpanState.Dirty)
					{
						if (serviceContract.DurationEnd == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@DurationEnd", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationEndColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@DurationEnd", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationEndColumn, serviceContract.DurationEnd); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationEnd);
						sqlValues.Append("@DurationEnd,");
					}

					if (serviceContract.LoadSpan.ContractID.State == LoadSpanState.Dirty)
					{
						if (serviceContract.ContractID == null) { this.DataAccessService.AddParameter("@ContractID", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ContractIDColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@ContractID", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ContractIDColumn, serviceContract.ContractID); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ContractID);
						sqlValues.Append("@ContractID,");
					}

					if (serviceContract.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						if (serviceContract.Name == null) { this.DataAccessService.AddParameter("@Name", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.NameColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@Name", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.NameColumn, serviceContract.Name); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.Name);
						sqlValues.Append("@Name,");
					}

					if (serviceContract.LoadSpan.SundayStartTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@SundayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SundayStartTimeColumn, serviceContract.SundayStartTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SundayStartTime);
						sqlValues.Append("@SundayStartTime,");
					}

					if (serviceContract.LoadSpan.SundayEndTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@SundayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SundayEndTimeColumn, serviceContract.SundayEndTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SundayEndTime);
						sqlValues.Append("@SundayEndTime,");
					}

					if (serviceContract.LoadSpan.MondayStartTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@MondayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.MondayStartTimeColumn, serviceContract.MondayStartTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.MondayStartTime);
						sqlValues.Append("@MondayStartTime,");
					}

					if (serviceContract.LoadSpan.MondayEndTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@MondayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.MondayEndTimeColumn, serviceContract.MondayEndTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.MondayEndTime);
						sqlValues.Append("@MondayEndTime,");
					}

					if (serviceContract.LoadSpan.TuesdayStartTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@TuesdayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TuesdayStartTimeColumn, serviceContract.TuesdayStartTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TuesdayStartTime);
						sqlValues.Append("@TuesdayStartTime,");
					}

					if (serviceContract.LoadSpan.TuesdayEndTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@TuesdayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TuesdayEndTimeColumn, serviceContract.TuesdayEndTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TuesdayEndTime);
						sqlValues.Append("@TuesdayEndTime,");
					}

					if (serviceContract.LoadSpan.WednesdayStartTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@WednesdayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WednesdayStartTimeColumn, serviceContract.WednesdayStartTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WednesdayStartTime);
						sqlValues.Append("@WednesdayStartTime,");
					}

					if (serviceContract.LoadSpan.WednesdayEndTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@WednesdayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WednesdayEndTimeColumn, serviceContract.WednesdayEndTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WednesdayEndTime);
						sqlValues.Append("@WednesdayEndTime,");
					}

					if (serviceContract.LoadSpan.ThursdayStartTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@ThursdayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ThursdayStartTimeColumn, serviceContract.ThursdayStartTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ThursdayStartTime);
						sqlValues.Append("@ThursdayStartTime,");
					}

					if (serviceContract.LoadSpan.ThursdayEndTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@ThursdayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ThursdayEndTimeColumn, serviceContract.ThursdayEndTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ThursdayEndTime);
						sqlValues.Append("@ThursdayEndTime,");
					}

					if (serviceContract.LoadSpan.FridayStartTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@FridayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.FridayStartTimeColumn, serviceContract.FridayStartTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.FridayStartTime);
						sqlValues.Append("@FridayStartTime,");
					}

					if (serviceContract.LoadSpan.FridayEndTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@FridayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.FridayEndTimeColumn, serviceContract.FridayEndTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.FridayEndTime);
						sqlValues.Append("@FridayEndTime,");
					}

					if (serviceContract.LoadSpan.SaturdayStartTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@SaturdayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SaturdayStartTimeColumn, serviceContract.SaturdayStartTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SaturdayStartTime);
						sqlValues.Append("@SaturdayStartTime,");
					}

					if (serviceContract.LoadSpan.SaturdayEndTime.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@SaturdayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SaturdayEndTimeColumn, serviceContract.SaturdayEndTime);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SaturdayEndTime);
						sqlValues.Append("@SaturdayEndTime,");
					}

					if (serviceContract.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						if (serviceContract.CreatedDate == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@CreatedDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@CreatedDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CreatedDateColumn, serviceContract.CreatedDate); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CreatedDate);
						sqlValues.Append("@CreatedDate,");
					}

					if (serviceContract.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
					{
						if (serviceContract.ModifiedDate == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@ModifiedDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedDateColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@ModifiedDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedDateColumn, serviceContract.ModifiedDate); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedDate);
						sqlValues.Append("@ModifiedDate,");
					}

					if (serviceContract.LoadSpan.ExpiredDate.State == LoadSpanState.Dirty)
					{
						if (serviceContract.ExpiredDate == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@ExpiredDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ExpiredDateColumn, System.DBNull.Value); }
						else { this.DataAccessService.AddParameter("@ExpiredDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ExpiredDateColumn, serviceContract.ExpiredDate); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ExpiredDate);
						sqlValues.Append("@ExpiredDate,");
					}

					if (serviceContract.LoadSpan.ReminderValueOne.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@ReminderValueOne", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderValueOneColumn, serviceContract.ReminderValueOne);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderValueOne);
						sqlValues.Append("@ReminderValueOne,");
					}

					if (serviceContract.LoadSpan.ReminderValueTwo.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@ReminderValueTwo", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderValueTwoColumn, serviceContract.ReminderValueTwo);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderValueTwo);
						sqlValues.Append("@ReminderValueTwo,");
					}

					if (serviceContract.LoadSpan.ReminderOneSent.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@ReminderOneSent", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderOneSentColumn, serviceContract.ReminderOneSent);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderOneSent);
						sqlValues.Append("@ReminderOneSent,");
					}

					if (serviceContract.LoadSpan.ReminderTwoSent.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@ReminderTwoSent", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderTwoSentColumn, serviceContract.ReminderTwoSent);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderTwoSent);
						sqlValues.Append("@ReminderTwoSent,");
					}

					if (serviceContract.LoadSpan.DaysOpen.State == LoadSpanState.Dirty)
					{
						// Enum properties are cast to int to match their Int32 ColumnInfo;
						// LoadFromReader casts the stored integer back to WeekDays.
						this.DataAccessService.AddParameter("@DaysOpen", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DaysOpenColumn, (int)serviceContract.DaysOpen);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DaysOpen);
						sqlValues.Append("@DaysOpen,");
					}

					if (serviceContract.LoadSpan.ContractType.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@ContractType", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ContractTypeColumn, (int)serviceContract.ContractType);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ContractType);
						sqlValues.Append("@ContractType,");
					}

					if (serviceContract.LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@WhoToNotifyOnInitialSave", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn, (int)serviceContract.WhoToNotifyOnInitialSave);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnInitialSave);
						sqlValues.Append("@WhoToNotifyOnInitialSave,");
					}

					if (serviceContract.LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@WhoToNotifyOnDurationChange", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn, (int)serviceContract.WhoToNotifyOnDurationChange);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnDurationChange);
						sqlValues.Append("@WhoToNotifyOnDurationChange,");
					}

					if (serviceContract.LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@WhoToNotifyOnContractDecremented", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn, (int)serviceContract.WhoToNotifyOnContractDecremented);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnContractDecremented);
						sqlValues.Append("@WhoToNotifyOnContractDecremented,");
					}

					if (serviceContract.LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@WhoToNotifyOnStatusChange", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn, (int)serviceContract.WhoToNotifyOnStatusChange);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnStatusChange);
						sqlValues.Append("@WhoToNotifyOnStatusChange,");
					}

					if (serviceContract.LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@WhoToNotifyOnAutomatedReminder", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn, (int)serviceContract.WhoToNotifyOnAutomatedReminder);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnAutomatedReminder);
						sqlValues.Append("@WhoToNotifyOnAutomatedReminder,");
					}

					if (serviceContract.LoadSpan.DurationCountType.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@DurationCountType", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationCountTypeColumn, (int)serviceContract.DurationCountType);
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationCountType);
						sqlValues.Append("@DurationCountType,");
					}

					// For a foreign key, a null related entity or one whose IsNew is true writes
					// NULL; otherwise its Identifier is written.
					if (serviceContract.LoadSpan.Status.State == LoadSpanState.Dirty)
					{
						if (serviceContract.Status == null || serviceContract.Status.IsNew) 
						{ this.DataAccessService.AddParameter("@StatusIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.StatusIdentifierColumn, System.DBNull.Value); }
						else
						{ this.DataAccessService.AddParameter("@StatusIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.StatusIdentifierColumn, serviceContract.Status.Identifier); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.StatusIdentifier);
						sqlValues.Append("@StatusIdentifier,");
					}

					if (serviceContract.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						if (serviceContract.Author == null || serviceContract.Author.IsNew) 
						{ this.DataAccessService.AddParameter("@AuthorIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.AuthorIdentifierColumn, System.DBNull.Value); }
						else
						{ this.DataAccessService.AddParameter("@AuthorIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.AuthorIdentifierColumn, serviceContract.Author.Identifier); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.AuthorIdentifier);
						sqlValues.Append("@AuthorIdentifier,");
					}

					if (serviceContract.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
					{
						if (serviceContract.ModifiedBy == null || serviceContract.ModifiedBy.IsNew) 
						{ this.DataAccessService.AddParameter("@ModifiedByIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedByIdentifierColumn, System.DBNull.Value); }
						else
						{ this.DataAccessService.AddParameter("@ModifiedByIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedByIdentifierColumn, serviceContract.ModifiedBy.Identifier); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedByIdentifier);
						sqlValues.Append("@ModifiedByIdentifier,");
					}

					if (serviceContract.LoadSpan.Template.State == LoadSpanState.Dirty)
					{
						if (serviceContract.Template == null || serviceContract.Template.IsNew) 
						{ this.DataAccessService.AddParameter("@TemplateIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TemplateIdentifierColumn, System.DBNull.Value); }
						else
						{ this.DataAccessService.AddParameter("@TemplateIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TemplateIdentifierColumn, serviceContract.Template.Identifier); }
						sql.AppendFormat("[{0}],", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TemplateIdentifier);
						sqlValues.Append("@TemplateIdentifier,");
					}

					// Both builders end in a trailing comma. Removing one character from each and
					// closing the parentheses gives, with only Number and Name dirty, "INSERT INTO
					// SERVICE_CONTRACTS ([NUMBER],[NAME]) VALUES (@Number,@Name)".
					sql.Remove((sql.Length - 1), 1);
					sqlValues.Remove((sqlValues.Length - 1), 1);
					sqlValues.Append(")");
					sql.Append(")");
					sql.Append(sqlValues.ToString());
				}
				else
				{
					// With no dirty fields, DEFAULT VALUES inserts a row using only column
					// defaults, and no value parameters are added.
					sql.Append(" DEFAULT VALUES");
				}

				// @identifier is an Int32 output parameter with size 4, filled by the batch rather
				// than by the caller.
				this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// Appended to the same batch as the INSERT. SCOPE_IDENTITY() returns the identity
				// value generated in the current scope, so values produced by triggers on the
				// table are not picked up.
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				this.DataAccessService.Execute(CommandType.Text, sql.ToString());

				// The output value is read here, inside the try, because the finally block below
				// clears the parameter list.
				this.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException exception)
			{
				// If a deadlock or connection error occurred, then try one more time.
				if (reTryOnSqlException && (exception.Number == 1205))
				{
					// Only SQL Server error 1205, raised when a statement is chosen as deadlock
					// victim, is retried, and only when reTryOnSqlException is true. The nested
					// call passes false, so at most one retry happens and a second failure
					// propagates.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					// Parameters from the failed attempt are cleared first, because the nested
					// call adds the same parameter names again.
					this.DataAccessService.ClearParameters();
					this.Insert(serviceContract, false);
					// The nested call has already set the new identifier on the entity. Returning
					// here keeps the outer call from then calling SetIdentifier with its own value
					// of 0.
					return;
				}
				else
				{
					// Any other SqlException, or a 1205 when retries are disabled, is rethrown
					// unchanged; exceptions of other types are not caught at all.
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after the retry, so the parameter list is empty
				// for the next command in every case.
				this.DataAccessService.ClearParameters();
			}

			// Reached only after the first attempt succeeded; the value comes from the output
			// parameter read inside the try.
			serviceContract.SetIdentifier(identifier);
		}

		#endregion

		#region Update Methods

		/// <summary>
		/// Updates a ServiceContract into the data store.
		/// </summary>
		/// <param name="serviceContract">The entity to update.</param>
		internal virtual void Update(ServiceContract serviceContract)
		{
			// Passing true allows one retry on SQL Server error 1205.
			this.Update(serviceContract, true);
		}

		/// <summary>
		/// Updates a ServiceContract into the data store.
		/// </summary>
		/// <param name="serviceContract">The entity to update.</param>
		/// <param name="reTryOnSqlException">Indication whether or not to retry on SQL deadlock or connection error.</param>
		private void Update(ServiceContract serviceContract, bool reTryOnSqlException)
		{
			this.ValidateEntity(serviceContract, "serviceContract");
			this.ValidateLoadSpan(serviceContract.LoadSpan, "serviceContract.LoadSpan");

			// When the load span reports IsBaseDirty as false, the method returns before any
			// parameter is added or statement sent.
			if (!serviceContract.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Each dirty field appends "[COLUMN] = @Param," to this builder, and adds the matching
			// parameter.
			StringBuilder sql = new StringBuilder("UPDATE SERVICE_CONTRACTS SET ");

			try
			{
				if (serviceContract.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					// As in Insert, Guid.Empty here and DateTime.MinValue in the date fields below
					// are sent as NULL.
					if (serviceContract.Guid == System.Guid.Empty) { this.DataAccessService.AddParameter("@Guid", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.GuidColumn, System.DBNull.Value); }
					else { this.DataAccessService.AddParameter("@Guid", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.GuidColumn, serviceContract.Guid); }
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.Guid, " = @Guid,");
				}

				if (serviceContract.LoadSpan.Number.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Number", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.NumberColumn, serviceContract.Number);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.Number, " = @Number,");
				}

				if (serviceContract.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@CustomNumber", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CustomNumberColumn, serviceContract.CustomNumber);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CustomNumber, " = @CustomNumber,");
				}

				if (serviceContract.LoadSpan.EnableAutomatedReminder.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@EnableAutomatedReminder", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.EnableAutomatedReminderColumn, serviceContract.EnableAutomatedReminder);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.EnableAutomatedReminder, " = @EnableAutomatedReminder,");
				}

				if (serviceContract.LoadSpan.Comments.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Comments", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CommentsColumn, serviceContract.Comments);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.Comments, " = @Comments,");
				}

				if (serviceContract.LoadSpan.UsedCount.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@UsedCount", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.UsedCountColumn, serviceContract.UsedCount);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.UsedCount, " = @UsedCount,");
				}

				if (serviceContract.LoadSpan.DurationCount.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@DurationCount", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationCountColumn, serviceContract.DurationCount);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationCount, " = @DurationCount,");
				}

				if (serviceContract.LoadSpan.DurationStart.State == LoadSpanState.Dirty)
				{
					if (serviceContract.DurationStart == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@DurationStart", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationStartColumn, System.DBNull.Value); }
					else { this.DataAccessService.AddParameter("@DurationStart", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationStartColumn, serviceContract.DurationStart); }
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationStart, " = @DurationStart,");
				}

				if (serviceContract.LoadSpan.DurationEnd.State == LoadSpanState.Dirty)
				{
					if (serviceContract.DurationEnd == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@DurationEnd", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationEndColumn, System.DBNull.Value); }
					else { this.DataAccessService.AddParameter("@DurationEnd", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationEndColumn, serviceContract.DurationEnd); }
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationEnd, " = @DurationEnd,");
				}

				if (serviceContract.LoadSpan.ContractID.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ContractID", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ContractIDColumn, serviceContract.ContractID);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ContractID, " = @ContractID,");
				}

				if (serviceContract.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Name", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.NameColumn, serviceContract.Name);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.Name, " = @Name,");
				}

				if (serviceContract.LoadSpan.SundayStartTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@SundayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SundayStartTimeColumn, serviceContract.SundayStartTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SundayStartTime, " = @SundayStartTime,");
				}

				if (serviceContract.LoadSpan.SundayEndTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@SundayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SundayEndTimeColumn, serviceContract.SundayEndTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SundayEndTime, " = @SundayEndTime,");
				}

				if (serviceContract.LoadSpan.MondayStartTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@MondayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.MondayStartTimeColumn, serviceContract.MondayStartTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.MondayStartTime, " = @MondayStartTime,");
				}

				if (serviceContract.LoadSpan.MondayEndTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@MondayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.MondayEndTimeColumn, serviceContract.MondayEndTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.MondayEndTime, " = @MondayEndTime,");
				}

				if (serviceContract.LoadSpan.TuesdayStartTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@TuesdayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TuesdayStartTimeColumn, serviceContract.TuesdayStartTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TuesdayStartTime, " = @TuesdayStartTime,");
				}

				if (serviceContract.LoadSpan.TuesdayEndTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@TuesdayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TuesdayEndTimeColumn, serviceContract.TuesdayEndTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TuesdayEndTime, " = @TuesdayEndTime,");
				}

				if (serviceContract.LoadSpan.WednesdayStartTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@WednesdayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WednesdayStartTimeColumn, serviceContract.WednesdayStartTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WednesdayStartTime, " = @WednesdayStartTime,");
				}

				if (serviceContract.LoadSpan.WednesdayEndTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@WednesdayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WednesdayEndTimeColumn, serviceContract.WednesdayEndTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WednesdayEndTime, " = @WednesdayEndTime,");
				}

				if (serviceContract.LoadSpan.ThursdayStartTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ThursdayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ThursdayStartTimeColumn, serviceContract.ThursdayStartTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ThursdayStartTime, " = @ThursdayStartTime,");
				}

				if (serviceContract.LoadSpan.ThursdayEndTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ThursdayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ThursdayEndTimeColumn, serviceContract.ThursdayEndTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ThursdayEndTime, " = @ThursdayEndTime,");
				}

				if (serviceContract.LoadSpan.FridayStartTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@FridayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.FridayStartTimeColumn, serviceContract.FridayStartTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.FridayStartTime, " = @FridayStartTime,");
				}

				if (serviceContract.LoadSpan.FridayEndTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@FridayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.FridayEndTimeColumn, serviceContract.FridayEndTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.FridayEndTime, " = @FridayEndTime,");
				}

				if (serviceContract.LoadSpan.SaturdayStartTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@SaturdayStartTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SaturdayStartTimeColumn, serviceContract.SaturdayStartTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SaturdayStartTime, " = @SaturdayStartTime,");
				}

				if (serviceContract.LoadSpan.SaturdayEndTime.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@SaturdayEndTime", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SaturdayEndTimeColumn, serviceContract.SaturdayEndTime);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.SaturdayEndTime, " = @SaturdayEndTime,");
				}

				if (serviceContract.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (serviceContract.CreatedDate == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@CreatedDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value); }
					else { this.DataAccessService.AddParameter("@CreatedDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CreatedDateColumn, serviceContract.CreatedDate); }
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}

				if (serviceContract.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
				{
					if (serviceContract.ModifiedDate == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@ModifiedDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedDateColumn, System.DBNull.Value); }
					else { this.DataAccessService.AddParameter("@ModifiedDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedDateColumn, serviceContract.ModifiedDate); }
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedDate, " = @ModifiedDate,");
				}

				if (serviceContract.LoadSpan.ExpiredDate.State == LoadSpanState.Dirty)
				{
					if (serviceContract.ExpiredDate == System.DateTime.MinValue) { this.DataAccessService.AddParameter("@ExpiredDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ExpiredDateColumn, System.DBNull.Value); }
					else { this.DataAccessService.AddParameter("@ExpiredDate", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ExpiredDateColumn, serviceContract.ExpiredDate); }
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ExpiredDate, " = @ExpiredDate,");
				}

				if (serviceContract.LoadSpan.ReminderValueOne.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ReminderValueOne", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderValueOneColumn, serviceContract.ReminderValueOne);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderValueOne, " = @ReminderValueOne,");
				}

				if (serviceContract.LoadSpan.ReminderValueTwo.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ReminderValueTwo", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderValueTwoColumn, serviceContract.ReminderValueTwo);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderValueTwo, " = @ReminderValueTwo,");
				}

				if (serviceContract.LoadSpan.ReminderOneSent.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ReminderOneSent", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderOneSentColumn, serviceContract.ReminderOneSent);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderOneSent, " = @ReminderOneSent,");
				}

				if (serviceContract.LoadSpan.ReminderTwoSent.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ReminderTwoSent", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderTwoSentColumn, serviceContract.ReminderTwoSent);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ReminderTwoSent, " = @ReminderTwoSent,");
				}

				// Enum properties are cast to int here, as in Insert.
				if (serviceContract.LoadSpan.DaysOpen.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@DaysOpen", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DaysOpenColumn, (int)serviceContract.DaysOpen);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DaysOpen, " = @DaysOpen,");
				}

				if (serviceContract.LoadSpan.ContractType.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ContractType", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ContractTypeColumn, (int)serviceContract.ContractType);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ContractType, " = @ContractType,");
				}

				if (serviceContract.LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@WhoToNotifyOnInitialSave", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn, (int)serviceContract.WhoToNotifyOnInitialSave);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnInitialSave, " = @WhoToNotifyOnInitialSave,");
				}

				if (serviceContract.LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@WhoToNotifyOnDurationChange", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn, (int)serviceContract.WhoToNotifyOnDurationChange);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnDurationChange, " = @WhoToNotifyOnDurationChange,");
				}

				if (serviceContract.LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@WhoToNotifyOnContractDecremented", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn, (int)serviceContract.WhoToNotifyOnContractDecremented);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnContractDecremented, " = @WhoToNotifyOnContractDecremented,");
				}

				if (serviceContract.LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@WhoToNotifyOnStatusChange", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn, (int)serviceContract.WhoToNotifyOnStatusChange);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnStatusChange, " = @WhoToNotifyOnStatusChange,");
				}

				if (serviceContract.LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@WhoToNotifyOnAutomatedReminder", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn, (int)serviceContract.WhoToNotifyOnAutomatedReminder);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.WhoToNotifyOnAutomatedReminder, " = @WhoToNotifyOnAutomatedReminder,");
				}

				if (serviceContract.LoadSpan.DurationCountType.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@DurationCountType", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationCountTypeColumn, (int)serviceContract.DurationCountType);
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.DurationCountType, " = @DurationCountType,");
				}

				if (serviceContract.LoadSpan.Status.State == LoadSpanState.Dirty)
				{
					// Status is read without a null check, so when its entry is Dirty the property
					// must hold an entity. A new one (IsNew) writes NULL; any other writes its
					// Identifier.
					if (serviceContract.Status.IsNew) 
					{
						this.DataAccessService.AddParameter("@StatusIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.StatusIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@StatusIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.StatusIdentifierColumn, serviceContract.Status.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.StatusIdentifier, " = @StatusIdentifier,");
				}

				if (serviceContract.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
					// Author, ModifiedBy and Template follow the same rule as Status: IsNew writes
					// NULL, otherwise the Identifier is written.
					if (serviceContract.Author.IsNew) 
					{
						this.DataAccessService.AddParameter("@AuthorIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.AuthorIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@AuthorIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.AuthorIdentifierColumn, serviceContract.Author.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier,");
				}

				if (serviceContract.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
				{
					if (serviceContract.ModifiedBy.IsNew) 
					{
						this.DataAccessService.AddParameter("@ModifiedByIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedByIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@ModifiedByIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedByIdentifierColumn, serviceContract.ModifiedBy.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.ModifiedByIdentifier, " = @ModifiedByIdentifier,");
				}

				if (serviceContract.LoadSpan.Template.State == LoadSpanState.Dirty)
				{
					if (serviceContract.Template.IsNew) 
					{
						this.DataAccessService.AddParameter("@TemplateIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TemplateIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@TemplateIdentifier", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TemplateIdentifierColumn, serviceContract.Template.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", Providers.Generated.ServiceContractProviderBase.DataDefinitionsBase.TemplateIdentifier, " = @TemplateIdentifier,");
				}

				// Drops the last comma and limits the update to this entity's row. With Name and
				// UsedCount dirty, the text is "UPDATE SERVICE_CONTRACTS SET [NAME] =
				// @Name,[USED_COUNT] = @UsedCount WHERE ID = @identifier".
				sql.Remove((sql.Length - 1), 1);
				sql.Append(" WHERE ID = @identifier");

				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContract.Identifier);

				// The count of affected rows is not inspected, so an identifier that matches no
				// row raises no error here.
				this.DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException exception)
			{
				// If a deadlock or connection error occurred, then try one more time.
				if (reTryOnSqlException && (exception.Number == 1205))
				{
					// Same single retry as Insert on error 1205; the nested call rebuilds both the
					// statement and its parameters from the entity.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					this.DataAccessService.ClearParameters();
					// No return is needed after the nested call, since no step follows the try;
					// the finally block still clears the parameters.
					this.Update(serviceContract, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears the parameter list whether the update succeeded, was retried or threw.
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion

		#endregion

		#region Data Load Methods

		protected ServiceContract Load(ServiceContractBase serviceContract)
		{
			this.ValidateEntity(serviceContract, "serviceContract");

			EntityQuery entityQuery = new EntityQuery();
			// The column is qualified as SERVICE_CONTRACTS.ID so the condition stays unambiguous
			// when joins bring in other tables that have an ID column.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				this.DataAccessService.AddParameter("@identifier", ServiceContractProviderBase.DataDefinitionsBase.IdentifierColumn, serviceContract.Identifier);
				return Load(serviceContract, entityQuery);
			}
			finally
			{
				// Cleared in finally, so a failed or empty read does not leave @identifier behind
				// for the next command.
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads by an arbitrary query with one retry allowed. Any parameters the query text refers
		/// to must already be on DataAccessService, since nothing here adds them.
		/// </summary>
		protected ServiceContract Load(ServiceContractBase serviceContract, EntityQuery entityQuery)
		{
			return this.Load(serviceContract, entityQuery, true);
		}

		/// <summary>
		/// Reads the first row the query returns into the given entity. An empty result throws
		/// EntryNotFoundException carrying the entity's Identifier. Neither catch block catches it,
		/// since it is not a SqlException.
		/// </summary>
		private ServiceContract Load(ServiceContractBase serviceContract, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(serviceContract, "serviceContract");

			IDataReader reader = null;

			try
			{
				// The reader is built from the entity's own load span, the same one LoadFromReader
				// consults, so the columns read are the ones selected.
				reader = this.GetReader(serviceContract.LoadSpan, entityQuery);

				// Only the first row is used; any further rows are ignored and the reader is
				// closed in finally.
				if (reader != null && reader.Read())
				{
					// The cast needs the object to be a ServiceContract at run time; any other
					// ServiceContractBase instance would throw InvalidCastException.
					return this.LoadFromReader((ServiceContract)serviceContract, reader);
				}

				EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				exception.AdditionalInformation.Add("Identifier", serviceContract.Identifier.ToString());
				throw exception;
			}
			catch (SqlException exception)
			{
				// If a deadlock or connection error occurred, then try one more time.
				if (reTryOnSqlException && (exception.Number == 1205))
				{
					// The open reader is closed before the retry opens a new one. This path clears
					// no parameters and leaves that cleanup to the caller.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					return this.Load(serviceContract, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit, including the return from inside the try and
				// the thrown EntryNotFoundException; on the retry path it may already have been
				// closed in the catch.
				if (reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Unlike the entity overload, this one builds the entity from the row itself and returns
		/// null, not an exception, when the query finds nothing.
		/// </summary>
		protected ServiceContract Load(ServiceContractLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		private ServiceContract Load(ServiceContractLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The entity is created from the row's ID column, with 0 as the default, then
					// filled from the same row using the given load span.
					return this.LoadFromReader(new ServiceContract(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}

				return null;
			}
			catch (SqlException exception)
			{
				// If a deadlock or connection error occurred, then try one more time.
				if (reTryOnSqlException && (exception.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
            {
				if (reader != null) { reader.Close(); }
			}
		}

		#endregion

		#region Data Collection Methods

		#region LoadCollection

		/// <summary>
		/// Uses the query's SqlTimeout when a query is given and 30 otherwise. A null query selects
		/// every row, since no join, filter or sort is added.
		/// </summary>
		protected virtual ServiceContractCollection LoadCollection(ServiceContractLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual ServiceContractCollection LoadCollection(ServiceContractLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
            return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

        /// <summary>
        /// Reads every row the query returns into a new collection. An empty result gives an empty
        /// collection, never null.
        /// </summary>
        private ServiceContractCollection LoadCollection(ServiceContractLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ServiceContractCollection entityCollection = new ServiceContractCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is raised while rows are added and lowered after the last one; it
					// is touched only when at least one row exists.
					entityCollection.IsLoading = true;

					ServiceContract entity;

					// A do/while loop is used because the first Read has already moved to row one.
					// Each row yields a new entity built from its ID and filled by LoadFromReader.
					do
					{
						entity = new ServiceContract(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						entityCollection.Add(this.LoadFromReader(entity, reader));
					} while (reader.Read());

					entityCollection.IsLoading = false;
				}

                return entityCollection;
            }
            catch (SqlException exception)
            {
                // If a deadlock or connection error occurred, then try one more time.
                if (reTryOnSqlException && (exception.Number == 1205))
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
                    // The nested call creates its own collection, so rows added before the failure
                    // are dropped along with this one.
                    return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		#endregion

		#region GetCollectionCount

		/// <summary>
		/// Counts the rows a query would select, using the same joins and WHERE clause as the
		/// select path but ignoring sort and paging settings. A null query counts every row, with a
		/// timeout of 30.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
            return this.GetCollectionCount(entityQuery, commandTimeout, true);
        }

        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder sql = new StringBuilder();
            // Starts as "SELECT COUNT(SERVICE_CONTRACTS.ID) FROM SERVICE_CONTRACTS"; with no query
            // this is the whole statement.
            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				// Joins are appended before the WHERE clause, which may refer to joined aliases
				// such as REPS__ID_AUTHOR. Both come from the same delegates the select uses, so
				// the count covers the same rows as an unpaged select.
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ServiceContractProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

            try
            {
                // SQL Server's COUNT returns int, so the boxed scalar unboxes as int. The timeout
                // passed in is applied to this command.
                return (int)this.DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
            }
            catch (SqlException exception)
            {
                // If a deadlock or connection error occurred, then try one more time.
                if (reTryOnSqlException && (exception.Number == 1205))
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
                    // There is no reader or parameter to release, so the retry simply runs the
                    // count again with retries disabled.
                    return this.GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

        #endregion

        #endregion

        #region EntityQuery Methods
		/// <summary>
		/// Convenience overload that uses a command timeout of 30.
		/// </summary>
		protected IDataReader GetReader(ServiceContractLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the SELECT for the load span and query and executes it. The open reader goes back
		/// to the caller, who must close it; every caller in this class does so in a finally block.
		/// </summary>
		protected IDataReader GetReader(ServiceContractLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string sql = this.GetSelectStatement(loadSpan, entityQuery);

			this.DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);
			
			return reader;
		}

		/// <summary>
		/// Copies values from the reader's current row into the entity. A property is read only
		/// when its load span entry asks for loading and is not Dirty, the same test
		/// GetColumnsToSelect uses to choose columns. So a property is read exactly when its column
		/// was selected, and unsaved edits are not overwritten by stored values.
		/// </summary>
		protected ServiceContract LoadFromReader(ServiceContract serviceContract, IDataReader reader)
		{
			this.ValidateEntity(serviceContract, "serviceContract");

			// When LoadProperties is false nothing is read, and the entity is returned holding
			// only what it already had.
			if (serviceContract.LoadSpan.LoadProperties)
			{
				// This call and the matching SetLoadingStatus(false) at the end bracket all
				// property assignments in this method.
				serviceContract.SetLoadingStatus(true);

				// The third argument is the default for each column: Guid.Empty for the GUID,
				// empty strings for text, 0 for numbers, false for booleans and DateTime.MinValue
				// for dates.
				if (serviceContract.LoadSpan.Guid.Load && serviceContract.LoadSpan.Guid.State != LoadSpanState.Dirty)
                {
					serviceContract.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", System.Guid.Empty);
                }
				
				if (serviceContract.LoadSpan.Number.Load && serviceContract.LoadSpan.Number.State != LoadSpanState.Dirty)
                {
					serviceContract.Number = DataAccessHelper.GetValueFromReader(reader, "NUMBER", string.Empty);
                }
				
				if (serviceContract.LoadSpan.CustomNumber.Load && serviceContract.LoadSpan.CustomNumber.State != LoadSpanState.Dirty)
                {
					serviceContract.CustomNumber = DataAccessHelper.GetValueFromReader(reader, "CUSTOM_NUMBER", string.Empty);
                }
				
				if (serviceContract.LoadSpan.EnableAutomatedReminder.Load && serviceContract.LoadSpan.EnableAutomatedReminder.State != LoadSpanState.Dirty)
                {
					serviceContract.EnableAutomatedReminder = DataAccessHelper.GetValueFromReader(reader, "ENABLE_AUTOMATED_REMINDER", false);
                }
				
				if (serviceContract.LoadSpan.Comments.Load && serviceContract.LoadSpan.Comments.State != LoadSpanState.Dirty)
                {
					serviceContract.Comments = DataAccessHelper.GetValueFromReader(reader, "COMMENTS", string.Empty);
                }
				
				if (serviceContract.LoadSpan.UsedCount.Load && serviceContract.LoadSpan.UsedCount.State != LoadSpanState.Dirty)
                {
					serviceContract.UsedCount = DataAccessHelper.GetValueFromReader(reader, "USED_COUNT", 0);
                }
				
				if (serviceContract.LoadSpan.DurationCount.Load && serviceContract.LoadSpan.DurationCount.State != LoadSpanState.Dirty)
                {
					serviceContract.DurationCount = DataAccessHelper.GetValueFromReader(reader, "DURATION_COUNT", 0);
                }
				
				if (serviceContract.LoadSpan.DurationStart.Load && serviceContract.LoadSpan.DurationStart.State != LoadSpanState.Dirty)
                {
					serviceContract.DurationStart = DataAccessHelper.GetValueFromReader(reader, "DURATION_DT_START", System.DateTime.MinValue);
                }
				
				if (serviceContract.LoadSpan.DurationEnd.Load && serviceContract.LoadSpan.DurationEnd.State != LoadSpanState.Dirty)
                {
					serviceContract.DurationEnd = DataAccessHelper.GetValueFromReader(reader, "DURATION_DT_END", System.DateTime.MinValue);
                }
				
				if (serviceContract.LoadSpan.ContractID.Load && serviceContract.LoadSpan.ContractID.State != LoadSpanState.Dirty)
                {
					serviceContract.ContractID = DataAccessHelper.GetValueFromReader(reader, "CONTRACT_ID", string.Empty);
                }
				
				if (serviceContract.LoadSpan.Name.Load && serviceContract.LoadSpan.Name.State != LoadSpanState.Dirty)
                {
					serviceContract.Name = DataAccessHelper.GetValueFromReader(reader, "NAME", string.Empty);
                }
				
				if (serviceContract.LoadSpan.SundayStartTime.Load && serviceContract.LoadSpan.SundayStartTime.State != LoadSpanState.Dirty)
                {
					serviceContract.SundayStartTime = DataAccessHelper.GetValueFromReader(reader, "SUN_TIME_START", 0);
                }
				
				if (serviceContract.LoadSpan.SundayEndTime.Load && serviceContract.LoadSpan.SundayEndTime.State != LoadSpanState.Dirty)
                {
					serviceContract.SundayEndTime = DataAccessHelper.GetValueFromReader(reader, "SUN_TIME_END", 0);
                }
				
				if (serviceContract.LoadSpan.MondayStartTime.Load && serviceContract.LoadSpan.MondayStartTime.State != LoadSpanState.Dirty)
                {
					serviceContract.MondayStartTime = DataAccessHelper.GetValueFromReader(reader, "MON_TIME_START", 0);
                }
				
				if (serviceContract.LoadSpan.MondayEndTime.Load && serviceContract.LoadSpan.MondayEndTime.State != LoadSpanState.Dirty)
                {
					serviceContract.MondayEndTime = DataAccessHelper.GetValueFromReader(reader, "MON_TIME_END", 0);
                }
				
				if (serviceContract.LoadSpan.TuesdayStartTime.Load && serviceContract.LoadSpan.TuesdayStartTime.State != LoadSpanState.Dirty)
                {
					serviceContract.TuesdayStartTime = DataAccessHelper.GetValueFromReader(reader, "TUE_TIME_START", 0);
                }
				
				if (serviceContract.LoadSpan.TuesdayEndTime.Load && serviceContract.LoadSpan.TuesdayEndTime.State != LoadSpanState.Dirty)
                {
					serviceContract.TuesdayEndTime = DataAccessHelper.GetValueFromReader(reader, "TUE_TIME_END", 0);
                }
				
				if (serviceContract.LoadSpan.WednesdayStartTime.Load && serviceContract.LoadSpan.WednesdayStartTime.State != LoadSpanState.Dirty)
                {
					serviceContract.WednesdayStartTime = DataAccessHelper.GetValueFromReader(reader, "WED_TIME_START", 0);
                }
				
				if (serviceContract.LoadSpan.WednesdayEndTime.Load && serviceContract.LoadSpan.WednesdayEndTime.State != LoadSpanState.Dirty)
                {
					serviceContract.WednesdayEndTime = DataAccessHelper.GetValueFromReader(reader, "WED_TIME_END", 0);
                }
				
				if (serviceContract.LoadSpan.ThursdayStartTime.Load && serviceContract.LoadSpan.ThursdayStartTime.State != LoadSpanState.Dirty)
                {
					serviceContract.ThursdayStartTime = DataAccessHelper.GetValueFromReader(reader, "THU_TIME_START", 0);
                }
				
				if (serviceContract.LoadSpan.ThursdayEndTime.Load && serviceContract.LoadSpan.ThursdayEndTime.State != LoadSpanState.Dirty)
                {
					serviceContract.ThursdayEndTime = DataAccessHelper.GetValueFromReader(reader, "THU_TIME_END", 0);
                }
				
				if (serviceContract.LoadSpan.FridayStartTime.Load && serviceContract.LoadSpan.FridayStartTime.State != LoadSpanState.Dirty)
                {
					serviceContract.FridayStartTime = DataAccessHelper.GetValueFromReader(reader, "FRI_TIME_START", 0);
                }
				
				if (serviceContract.LoadSpan.FridayEndTime.Load && serviceContract.LoadSpan.FridayEndTime.State != LoadSpanState.Dirty)
                {
					serviceContract.FridayEndTime = DataAccessHelper.GetValueFromReader(reader, "FRI_TIME_END", 0);
                }
				
				if (serviceContract.LoadSpan.SaturdayStartTime.Load && serviceContract.LoadSpan.SaturdayStartTime.State != LoadSpanState.Dirty)
                {
					serviceContract.SaturdayStartTime = DataAccessHelper.GetValueFromReader(reader, "SAT_TIME_START", 0);
                }
				
				if (serviceContract.LoadSpan.SaturdayEndTime.Load && serviceContract.LoadSpan.SaturdayEndTime.State != LoadSpanState.Dirty)
                {
					serviceContract.SaturdayEndTime = DataAccessHelper.GetValueFromReader(reader, "SAT_TIME_END", 0);
                }
				
				if (serviceContract.LoadSpan.CreatedDate.Load && serviceContract.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
                {
					serviceContract.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", System.DateTime.MinValue);
                }
				
				if (serviceContract.LoadSpan.ModifiedDate.Load && serviceContract.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
                {
					serviceContract.ModifiedDate = DataAccessHelper.GetValueFromReader(reader, "DT_MODIFIED", System.DateTime.MinValue);
                }
				
				if (serviceContract.LoadSpan.ExpiredDate.Load && serviceContract.LoadSpan.ExpiredDate.State != LoadSpanState.Dirty)
                {
					serviceContract.ExpiredDate = DataAccessHelper.GetValueFromReader(reader, "DT_EXPIRED", System.DateTime.MinValue);
                }
				
				if (serviceContract.LoadSpan.ReminderValueOne.Load && serviceContract.LoadSpan.ReminderValueOne.State != LoadSpanState.Dirty)
                {
					serviceContract.ReminderValueOne = DataAccessHelper.GetValueFromReader(reader, "REMINDER_VALUE_ONE", 0);
                }
				
				if (serviceContract.LoadSpan.ReminderValueTwo.Load && serviceContract.LoadSpan.ReminderValueTwo.State != LoadSpanState.Dirty)
                {
					serviceContract.ReminderValueTwo = DataAccessHelper.GetValueFromReader(reader, "REMINDER_VALUE_TWO", 0);
                }
				
				if (serviceContract.LoadSpan.ReminderOneSent.Load && serviceContract.LoadSpan.ReminderOneSent.State != LoadSpanState.Dirty)
                {
					serviceContract.ReminderOneSent = DataAccessHelper.GetValueFromReader(reader, "REMINDER_ONE_SENT", false);
                }
				
				if (serviceContract.LoadSpan.ReminderTwoSent.Load && serviceContract.LoadSpan.ReminderTwoSent.State != LoadSpanState.Dirty)
                {
					serviceContract.ReminderTwoSent = DataAccessHelper.GetValueFromReader(reader, "REMINDER_TWO_SENT", false);
                }
				
				if (serviceContract.LoadSpan.DaysOpen.Load && serviceContract.LoadSpan.DaysOpen.State != LoadSpanState.Dirty)
                {
					// The stored integer is cast back to the WeekDays enum, with 0 as the default.
					serviceContract.DaysOpen = (Fenvolia.cSupport.Entities.WeekDays)(DataAccessHelper.GetValueFromReader(reader, "DAYS_ENABLED", 0));
                }
				
				if (serviceContract.LoadSpan.ContractType.Load && serviceContract.LoadSpan.ContractType.State != LoadSpanState.Dirty)
                {
					// The contract type passes -1 as its default, where the other enum columns
					// pass 0.
					serviceContract.ContractType = (Fenvolia.cSupport.Entities.ServiceContractType)(DataAccessHelper.GetValueFromReader(reader, "SERVICE_CONTRACT_TYPE", -1));
                }
				
				if (serviceContract.LoadSpan.WhoToNotifyOnInitialSave.Load && serviceContract.LoadSpan.WhoToNotifyOnInitialSave.State != LoadSpanState.Dirty)
                {
					serviceContract.WhoToNotifyOnInitialSave = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_INITIAL_SAVE", 0));
                }
				
				if (serviceContract.LoadSpan.WhoToNotifyOnDurationChange.Load && serviceContract.LoadSpan.WhoToNotifyOnDurationChange.State != LoadSpanState.Dirty)
                {
					serviceContract.WhoToNotifyOnDurationChange = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_DURATION_CHANGE", 0));
                }
				
				if (serviceContract.LoadSpan.WhoToNotifyOnContractDecremented.Load && serviceContract.LoadSpan.WhoToNotifyOnContractDecremented.State != LoadSpanState.Dirty)
                {
					serviceContract.WhoToNotifyOnContractDecremented = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_CONTRACT_DECREMENTED", 0));
                }
				
				if (serviceContract.LoadSpan.WhoToNotifyOnStatusChange.Load && serviceContract.LoadSpan.WhoToNotifyOnStatusChange.State != LoadSpanState.Dirty)
                {
					serviceContract.WhoToNotifyOnStatusChange = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_STATUS_CHANGE", 0));
                }
				
				if (serviceContract.LoadSpan.WhoToNotifyOnAutomatedReminder.Load && serviceContract.LoadSpan.WhoToNotifyOnAutomatedReminder.State != LoadSpanState.Dirty)
                {
					serviceContract.WhoToNotifyOnAutomatedReminder = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)(DataAccessHelper.GetValueFromReader(reader, "NOTIFY_ON_AUTOMATED_REMINDER", 0));
                }
				
				if (serviceContract.LoadSpan.DurationCountType.Load && serviceContract.LoadSpan.DurationCountType.State != LoadSpanState.Dirty)
                {
					serviceContract.DurationCountType = (Fenvolia.cSupport.Entities.DurationCountType)(DataAccessHelper.GetValueFromReader(reader, "DURATION_COUNT_TYPE", 0));
                }
				
				// Shared by the four navigation blocks below; each block assigns it before testing
				// it, so a value from one block never carries into the next.
				int navigationPropertyIdentifierValue = 0;

				// Worked cases: ID_STATUS 7 with Status.Identifier already 7 keeps the current
				// object and whatever it holds. A value of 7 against 3 replaces it with a new stub
				// ServiceContractStatus(7). A value of 0 or below replaces it with a new empty
				// ServiceContractStatus. Status must not be null when the column is positive,
				// since its Identifier is compared.
				if (serviceContract.LoadSpan.Status.Load && serviceContract.LoadSpan.Status.State != LoadSpanState.Dirty)
				{
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_STATUS", 0);
					if (navigationPropertyIdentifierValue > 0)
					{
						if (navigationPropertyIdentifierValue != serviceContract.Status.Identifier) { serviceContract.Status = new ServiceContractStatus(navigationPropertyIdentifierValue); }
					}
					else
					{
						serviceContract.Status = new ServiceContractStatus();
					}
				}
				
				// Author, ModifiedBy and Template follow the same rule, using
				// SupportRepresentative and ServiceContractTemplate stubs.
				if (serviceContract.LoadSpan.Author.Load && serviceContract.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_AUTHOR", 0);
					if (navigationPropertyIdentifierValue > 0)
					{
						if (navigationPropertyIdentifierValue != serviceContract.Author.Identifier) { serviceContract.Author = new SupportRepresentative(navigationPropertyIdentifierValue); }
					}
					else
					{
						serviceContract.Author = new SupportRepresentative();
					}
				}
				
				if (serviceContract.LoadSpan.ModifiedBy.Load && serviceContract.LoadSpan.ModifiedBy.State != LoadSpanState.Dirty)
				{
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_MODIFIED_BY", 0);
					if (navigationPropertyIdentifierValue > 0)
					{
						if (navigationPropertyIdentifierValue != serviceContract.ModifiedBy.Identifier) { serviceContract.ModifiedBy = new SupportRepresentative(navigationPropertyIdentifierValue); }
					}
					else
					{
						serviceContract.ModifiedBy = new SupportRepresentative();
					}
				}
				
				if (serviceContract.LoadSpan.Template.Load && serviceContract.LoadSpan.Template.State != LoadSpanState.Dirty)
				{
					navigationPropertyIdentifierValue = DataAccessHelper.GetValueFromReader(reader, "ID_TEMPLATE", 0);
					if (navigationPropertyIdentifierValue > 0)
					{
						if (navigationPropertyIdentifierValue != serviceContract.Template.Identifier) { serviceContract.Template = new ServiceContractTemplate(navigationPropertyIdentifierValue); }
					}
					else
					{
						serviceContract.Template = new ServiceContractTemplate();
					}
				}
				
				// Ends the loading state set at the top, after every requested property has been
				// assigned.
				serviceContract.SetLoadingStatus(false);
			}

			// Returns the same instance it was given, filled in place.
			return serviceContract;
		}

		/// <summary>
		/// Builds the complete SELECT text. Without paging, it is the column list, FROM, joins,
		/// WHERE and an optional ORDER BY. With paging, that query gains a ROW_NUMBER column and is
		/// wrapped in an outer query that keeps only the requested range of rows.
		/// </summary>
		protected string GetSelectStatement(ServiceContractLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");

			// Kept in a variable because the paging wrapper selects the same column list again
			// from the derived table.
			string columns = this.GetColumnsToSelect(loadSpan);
			sql.Append(columns);

			// RowNum numbers rows in the requested sort order; without a sort expression they are
			// numbered by SERVICE_CONTRACTS.ID, so paging always has a defined order.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				}
				sql.Append(") as RowNum");
			}

			// The trailing space separates the table name from the join text that follows.
			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				// Joins come before the WHERE clause, as SQL requires. Both builders receive the
				// static methods of DataDefinitionsBase as delegates, which is how property paths
				// in the query become aliased columns with matching JOINs.
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(ServiceContractProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// ORDER BY is added only to unpaged queries. When paging, the order comes from
			// ROW_NUMBER and the outer ORDER BY RowNum, and SQL Server rejects ORDER BY inside a
			// derived table that has no TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the query as a derived table aliased SERVICE_CONTRACTS, so the outer
				// column list, written as SERVICE_CONTRACTS.<column>, resolves against the inner
				// result.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// StartRowIndex is zero-based and BETWEEN is inclusive: StartRowIndex 20 with
				// MaximumRows 10 gives "WHERE RowNum BETWEEN 21 AND 30 ORDER BY RowNum", which is
				// rows 21 to 30.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// Lists the columns to select: SERVICE_CONTRACTS.ID first, then each column whose load
		/// span entry requests loading and is not Dirty, e.g. "SERVICE_CONTRACTS.ID,
		/// SERVICE_CONTRACTS.[NUMBER], SERVICE_CONTRACTS.[NAME]". These tests must stay in step
		/// with LoadFromReader, which reads the columns by name.
		/// </summary>
		protected string GetColumnsToSelect(ServiceContractLoadSpan loadSpan)
		{
			StringBuilder sql = new StringBuilder();

			// ID has no load span entry and is always selected, because every loader builds its
			// entity from it.
			sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
            {
				// Column names are bracketed and qualified with the table name, so they stay
				// unambiguous when joins add other tables.
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
            }
			
			if (loadSpan.Number.Load && loadSpan.Number.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Number);
            }
			
			if (loadSpan.CustomNumber.Load && loadSpan.CustomNumber.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomNumber);
            }
			
			if (loadSpan.EnableAutomatedReminder.Load && loadSpan.EnableAutomatedReminder.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EnableAutomatedReminder);
            }
			
			if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
            }
			
			if (loadSpan.UsedCount.Load && loadSpan.UsedCount.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UsedCount);
            }
			
			if (loadSpan.DurationCount.Load && loadSpan.DurationCount.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DurationCount);
            }
			
			if (loadSpan.DurationStart.Load && loadSpan.DurationStart.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DurationStart);
            }
			
			if (loadSpan.DurationEnd.Load && loadSpan.DurationEnd.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DurationEnd);
            }
			
			if (loadSpan.ContractID.Load && loadSpan.ContractID.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ContractID);
            }
			
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
            }
			
			if (loadSpan.SundayStartTime.Load && loadSpan.SundayStartTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SundayStartTime);
            }
			
			if (loadSpan.SundayEndTime.Load && loadSpan.SundayEndTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SundayEndTime);
            }
			
			if (loadSpan.MondayStartTime.Load && loadSpan.MondayStartTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MondayStartTime);
            }
			
			if (loadSpan.MondayEndTime.Load && loadSpan.MondayEndTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MondayEndTime);
            }
			
			if (loadSpan.TuesdayStartTime.Load && loadSpan.TuesdayStartTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TuesdayStartTime);
            }
			
			if (loadSpan.TuesdayEndTime.Load && loadSpan.TuesdayEndTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TuesdayEndTime);
            }
			
			if (loadSpan.WednesdayStartTime.Load && loadSpan.WednesdayStartTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WednesdayStartTime);
            }
			
			if (loadSpan.WednesdayEndTime.Load && loadSpan.WednesdayEndTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WednesdayEndTime);
            }
			
			if (loadSpan.ThursdayStartTime.Load && loadSpan.ThursdayStartTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThursdayStartTime);
            }
			
			if (loadSpan.ThursdayEndTime.Load && loadSpan.ThursdayEndTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThursdayEndTime);
            }
			
			if (loadSpan.FridayStartTime.Load && loadSpan.FridayStartTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FridayStartTime);
            }
			
			if (loadSpan.FridayEndTime.Load && loadSpan.FridayEndTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FridayEndTime);
            }
			
			if (loadSpan.SaturdayStartTime.Load && loadSpan.SaturdayStartTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SaturdayStartTime);
            }
			
			if (loadSpan.SaturdayEndTime.Load && loadSpan.SaturdayEndTime.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SaturdayEndTime);
            }
			
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
            }
			
			if (loadSpan.ModifiedDate.Load && loadSpan.ModifiedDate.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedDate);
            }
			
			if (loadSpan.ExpiredDate.Load && loadSpan.ExpiredDate.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ExpiredDate);
            }
			
			if (loadSpan.ReminderValueOne.Load && loadSpan.ReminderValueOne.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReminderValueOne);
            }
			
			if (loadSpan.ReminderValueTwo.Load && loadSpan.ReminderValueTwo.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReminderValueTwo);
            }
			
			if (loadSpan.ReminderOneSent.Load && loadSpan.ReminderOneSent.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReminderOneSent);
            }
			
			if (loadSpan.ReminderTwoSent.Load && loadSpan.ReminderTwoSent.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReminderTwoSent);
            }
			
			if (loadSpan.DaysOpen.Load && loadSpan.DaysOpen.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DaysOpen);
            }
			
			if (loadSpan.ContractType.Load && loadSpan.ContractType.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ContractType);
            }
			
			if (loadSpan.WhoToNotifyOnInitialSave.Load && loadSpan.WhoToNotifyOnInitialSave.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnInitialSave);
            }
			
			if (loadSpan.WhoToNotifyOnDurationChange.Load && loadSpan.WhoToNotifyOnDurationChange.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnDurationChange);
            }
			
			if (loadSpan.WhoToNotifyOnContractDecremented.Load && loadSpan.WhoToNotifyOnContractDecremented.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnContractDecremented);
            }
			
			if (loadSpan.WhoToNotifyOnStatusChange.Load && loadSpan.WhoToNotifyOnStatusChange.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnStatusChange);
            }
			
			if (loadSpan.WhoToNotifyOnAutomatedReminder.Load && loadSpan.WhoToNotifyOnAutomatedReminder.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnAutomatedReminder);
            }
			
			if (loadSpan.DurationCountType.Load && loadSpan.DurationCountType.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DurationCountType);
            }
			
			// For navigation properties only the foreign key column is selected. The related row
			// is not read; LoadFromReader turns the key into a stub entity.
			if (loadSpan.Status.Load && loadSpan.Status.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StatusIdentifier);
            }
			
			if (loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorIdentifier);
            }
			
			if (loadSpan.ModifiedBy.Load && loadSpan.ModifiedBy.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedByIdentifier);
            }
			
			if (loadSpan.Template.Load && loadSpan.Template.State != LoadSpanState.Dirty)
            {
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TemplateIdentifier);
            }

			return sql.ToString();
		}

		#endregion

		#region General Methods

		internal virtual ServiceContract GetDuplicateEntity(ServiceContract serviceContract, ServiceContractLoadSpan loadSpan)
        {
			this.ValidateEntity(serviceContract, "serviceContract", false);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			StringBuilder criteria = new StringBuilder();
			// The finished criteria read "ID != @identifier  AND LOWER([NUMBER]) =
			// LOWER(@Number)", with both parameters added inside the try.
			criteria.Append(DataDefinitionsBase.Identifier);
			criteria.Append(" != @identifier ");

			try
			{
				this.DataAccessService.AddParameter("@identifier", ServiceContractProviderBase.DataDefinitionsBase.IdentifierColumn, serviceContract.Identifier);
				this.DataAccessService.AddParameter("@Number", ServiceContractProviderBase.DataDefinitionsBase.NumberColumn, serviceContract.Number);
				// LOWER on both sides makes the match case-insensitive whatever the column
				// collation, so "SC-100" and "sc-100" count as duplicates.
				criteria.Append(" AND LOWER(");
				criteria.AppendFormat("[{0}]", DataDefinitionsBase.Number);
				criteria.Append(") = LOWER(@Number)");

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = criteria.ToString();

				// Uses the GetReader overload with a timeout of 30; unlike the load methods, this
				// method has no retry on error 1205.
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Only the first match is returned; the entity is built from the row's ID and
					// filled from the same row.
					ServiceContract entity = new ServiceContract(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return this.LoadFromReader(entity, reader);
				}

				// Null means no other contract has this Number.
				return null;
			}
			finally
			{
				// Parameters are cleared and the reader is closed on every exit, including when a
				// match is returned from inside the try.
				this.DataAccessService.ClearParameters();
				if (reader != null) { reader.Close(); }
			}
		}

		#endregion
	}
}
