/*
 * Reads and writes rows of the CONFIGURATION_ITEM_TYPES table for ConfigurationItemType entities,
 * building SQL text at run time and binding values as named parameters on the inherited
 * DataAccessService. Each entity's LoadSpan decides which columns take part: Insert and Update
 * send only columns whose state is Dirty, while GetColumnsToSelect and LoadFromReader fetch only
 * columns marked to load that are not Dirty. The nested DataDefinitionsBase class maps property
 * names to qualified column names and join clauses, and EntityQuery uses these to resolve WHERE
 * and sort text for GetSelectStatement and GetCollectionCount. Parameters live on the shared
 * DataAccessService, so every method that adds them clears them in a finally block. Most
 * operations log a SQL error 1205 and run the statement once more before giving up.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	///	This class is the base class for the ConfigurationItemTypeProvider.
	/// </summary>
	internal abstract class ConfigurationItemTypeProviderBase : ProviderBase
	{

	
		#region DataDefinitions
	
		/// <summary>
		/// This class contains the constants which define the column names of the 
		/// table CONFIGURATION_ITEM_TYPES.
		/// </summary>
		internal class DataDefinitionsBase 
		{
		
		
			#region MetaDataConstants
			
			/// <summary>
			/// Column name constants for CONFIGURATION_ITEM_TYPES; the resolver, the join builder
			/// and every SQL builder below splice these into statement text, so each value must
			/// match the real column name exactly. Table also serves as the default alias in
			/// ResolvePropertyName and as the derived-table alias in paged queries.
			/// </summary>
			public const string Table = "CONFIGURATION_ITEM_TYPES";
			
			public const string Identifier = "ID";
			
			public const string Name = "NAME";
			
			public const string WarrantyExpirationDays = "WARRANTY_EXPIRATION_DAYS";
			
			public const string WarrantyOtherEmail = "WARRANTY_OTHER_EMAIL";
			
			public const string WarrantyDefaultInterval = "WARRANTY_DEFAULT_INTERVAL";
			
			public const string MaintenanceExpirationDays = "MAINTENANCE_EXPIRATION_DAYS";
			
			public const string MaintenanceOtherEmail = "MAINTENANCE_OTHER_EMAIL";
			
			public const string MaintenanceDefaultInterval = "MAINTENANCE_DEFAULT_INTERVAL";
			
			public const string LeaseExpirationDays = "LEASE_EXPIRATION_DAYS";
			
			public const string LeaseOtherEmail = "LEASE_OTHER_EMAIL";
			
			public const string LeaseDefaultInterval = "LEASE_DEFAULT_INTERVAL";
			
			public const string PendingDeletion = "PENDING_DELETION";
			
			public const string CustomFieldCollectionIdentifier = "ID_CUSTOM_FIELD_COLLECTION";
			
			public const string AssociatedItemEnabled = "ASSOCIATED_ITEM_ENABLED";
			
			public const string AssociatedItemRequired = "ASSOCIATED_ITEM_REQUIRED";
			
			public const string RequireWorkHistoryOnSave = "REQUIRE_WORK_HISTORY_ON_SAVE";
			
			public const string NotifyOnInitialSave = "NOTIFY_ON_INITIAL_SAVE";
			
			public const string NotifyOnStatusChange = "NOTIFY_ON_STATUS_CHANGE";
			
			public const string NotifyOnWorkHistoryAdded = "NOTIFY_ON_WORK_HISTORY_ADDED";
			
			public const string OptionalFields = "OPTIONAL_FIELDS";
			
			/// <summary>
			/// The constant name and its value differ here: the property
			/// AvailableAssociatedItemTypes is stored in the column ASSOCIATED_ITEM_TYPES.
			/// </summary>
			public const string AvailableAssociatedItemTypes = "ASSOCIATED_ITEM_TYPES";
			
			public const string WarrantyWhoToNotify = "WARRANTY_WHO_TO_NOTIFY";
			
			public const string MaintenanceWhoToNotify = "MAINTENANCE_WHO_TO_NOTIFY";
			
			public const string LeaseWhoToNotify = "LEASE_WHO_TO_NOTIFY";
			
			/// <summary>
			/// ID_DEFAULT_STATUS is the foreign key used both in the CMDB_STATUSES join condition
			/// and in the join alias built from this constant.
			/// </summary>
			public const string DefaultStatusIdentifier = "ID_DEFAULT_STATUS";
			
			/// <summary>
			/// ID_IMAGE is the foreign key that AddJoinsForPropertyName matches against
			/// CONFIGURATION_ITEM_TYPE_IMAGES.ID, and its value forms part of that join's alias.
			/// </summary>
			public const string DefaultRelationshipImageIdentifier = "ID_IMAGE";
			#endregion
			
			#region ColumnInfo

			/// <summary>
			/// Each ColumnInfo pairs a column name with its parameter type and, for most columns, a
			/// size; AddParameter receives these so a given column is always bound with the same
			/// type. The identifier column is declared without a size.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			/// Name and the three OtherEmail columns are bound as AnsiString with a size of 50.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.AnsiString, 50);

			public static readonly ColumnInfo WarrantyExpirationDaysColumn = new ColumnInfo("WARRANTY_EXPIRATION_DAYS", ParameterType.Int32, 4);

			public static readonly ColumnInfo WarrantyOtherEmailColumn = new ColumnInfo("WARRANTY_OTHER_EMAIL", ParameterType.AnsiString, 50);

			public static readonly ColumnInfo WarrantyDefaultIntervalColumn = new ColumnInfo("WARRANTY_DEFAULT_INTERVAL", ParameterType.Int32, 4);

			public static readonly ColumnInfo MaintenanceExpirationDaysColumn = new ColumnInfo("MAINTENANCE_EXPIRATION_DAYS", ParameterType.Int32, 4);

			public static readonly ColumnInfo MaintenanceOtherEmailColumn = new ColumnInfo("MAINTENANCE_OTHER_EMAIL", ParameterType.AnsiString, 50);

			public static readonly ColumnInfo MaintenanceDefaultIntervalColumn = new ColumnInfo("MAINTENANCE_DEFAULT_INTERVAL", ParameterType.Int32, 4);

			public static readonly ColumnInfo LeaseExpirationDaysColumn = new ColumnInfo("LEASE_EXPIRATION_DAYS", ParameterType.Int32, 4);

			public static readonly ColumnInfo LeaseOtherEmailColumn = new ColumnInfo("LEASE_OTHER_EMAIL", ParameterType.AnsiString, 50);

			public static readonly ColumnInfo LeaseDefaultIntervalColumn = new ColumnInfo("LEASE_DEFAULT_INTERVAL", ParameterType.Int32, 4);

			/// <summary>
			/// The Boolean columns are declared with a size of 1.
			/// </summary>
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);

			public static readonly ColumnInfo CustomFieldCollectionIdentifierColumn = new ColumnInfo("ID_CUSTOM_FIELD_COLLECTION", ParameterType.Int32, 4);

			public static readonly ColumnInfo AssociatedItemEnabledColumn = new ColumnInfo("ASSOCIATED_ITEM_ENABLED", ParameterType.Boolean, 1);

			public static readonly ColumnInfo AssociatedItemRequiredColumn = new ColumnInfo("ASSOCIATED_ITEM_REQUIRED", ParameterType.Boolean, 1);

			public static readonly ColumnInfo RequireWorkHistoryOnSaveColumn = new ColumnInfo("REQUIRE_WORK_HISTORY_ON_SAVE", ParameterType.Boolean, 1);

			/// <summary>
			/// The notify, optional-field, associated-type and who-to-notify columns store enum
			/// values as Int32; Insert and Update cast the enum to int, and LoadFromReader casts
			/// the int back to the enum type.
			/// </summary>
			public static readonly ColumnInfo NotifyOnInitialSaveColumn = new ColumnInfo("NOTIFY_ON_INITIAL_SAVE", ParameterType.Int32);

			public static readonly ColumnInfo NotifyOnStatusChangeColumn = new ColumnInfo("NOTIFY_ON_STATUS_CHANGE", ParameterType.Int32);

			public static readonly ColumnInfo NotifyOnWorkHistoryAddedColumn = new ColumnInfo("NOTIFY_ON_WORK_HISTORY_ADDED", ParameterType.Int32);

			public static readonly ColumnInfo OptionalFieldsColumn = new ColumnInfo("OPTIONAL_FIELDS", ParameterType.Int32);

			public static readonly ColumnInfo AvailableAssociatedItemTypesColumn = new ColumnInfo("ASSOCIATED_ITEM_TYPES", ParameterType.Int32);

			public static readonly ColumnInfo WarrantyWhoToNotifyColumn = new ColumnInfo("WARRANTY_WHO_TO_NOTIFY", ParameterType.Int32);

			public static readonly ColumnInfo MaintenanceWhoToNotifyColumn = new ColumnInfo("MAINTENANCE_WHO_TO_NOTIFY", ParameterType.Int32);

			public static readonly ColumnInfo LeaseWhoToNotifyColumn = new ColumnInfo("LEASE_WHO_TO_NOTIFY", ParameterType.Int32);

			public static readonly ColumnInfo DefaultStatusIdentifierColumn = new ColumnInfo("ID_DEFAULT_STATUS", ParameterType.Int32);

			public static readonly ColumnInfo DefaultRelationshipImageIdentifierColumn = new ColumnInfo("ID_IMAGE", ParameterType.Int32);

			#endregion
			
			#region Methods
			/// <summary>
			/// Turns text that starts with an entity property name, optionally followed by a space
			/// and more text, into the same text using the qualified column name. Example with no
			/// alias: "Name DESC" becomes "CONFIGURATION_ITEM_TYPES.NAME DESC". Text starting with
			/// DefaultStatus. or DefaultRelationshipImage. is handed on to the related provider's
			/// resolver together with the alias of the matching join. Any other input throws
			/// NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, which matches the FROM
				// clause written by GetSelectStatement and GetCollectionCount.
				if (string.IsNullOrEmpty(tableAlias)) tableAlias = Table;
				// The prefix includes the dot, so the result has the form "alias.COLUMN".
				string prefix = tableAlias + ".";

				//check for a nested entity
				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					// Replace removes every occurrence of the prefix; for "DefaultStatus.Name
					// DESC" the status resolver receives "Name DESC".
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultStatus.", string.Empty);
					// The alias CMDB_STATUSES__ID_DEFAULT_STATUS is the same string
					// AddJoinsForPropertyName gives the joined status table, so the resolved
					// column refers to that join; changing one without the other leaves the column
					// pointing at an alias that is never declared.
					return ConfigurationItemStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CMDB_STATUSES", DefaultStatusIdentifier));
				}

				//check for a nested entity
				if (valueContainingPropertyName.StartsWith("DefaultRelationshipImage."))
				{
					// As above, the relation prefix is removed before the remaining text is
					// resolved by the image provider.
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultRelationshipImage.", string.Empty);
					// The alias CONFIGURATION_ITEM_TYPE_IMAGES__ID_IMAGE must stay identical to
					// the one built for the image join in AddJoinsForPropertyName.
					return ConfigurationItemTypeImageProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CONFIGURATION_ITEM_TYPE_IMAGES", DefaultRelationshipImageIdentifier));
				}


				// Each test accepts the bare name or the name followed by a space, so "Identifier
				// ASC" matches while "IdentifierX" does not. Replace then swaps the property name
				// for the qualified column: "Identifier ASC" becomes "CONFIGURATION_ITEM_TYPES.ID
				// ASC".
				if (valueContainingPropertyName.Equals("Identifier")
					|| valueContainingPropertyName.StartsWith("Identifier "))
				{return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);}

				if (valueContainingPropertyName.Equals("Name")
					|| valueContainingPropertyName.StartsWith("Name "))
				{return valueContainingPropertyName.Replace("Name", prefix + Name);}

				// The tests run in order and the first match returns. Because each one needs the
				// exact name or the name plus a space, a shorter name never captures a longer one
				// that begins with the same letters.
				if (valueContainingPropertyName.Equals("WarrantyExpirationDays")
					|| valueContainingPropertyName.StartsWith("WarrantyExpirationDays "))
				{return valueContainingPropertyName.Replace("WarrantyExpirationDays", prefix + WarrantyExpirationDays);}

				if (valueContainingPropertyName.Equals("WarrantyOtherEmail")
					|| valueContainingPropertyName.StartsWith("WarrantyOtherEmail "))
				{return valueContainingPropertyName.Replace("WarrantyOtherEmail", prefix + WarrantyOtherEmail);}

				if (valueContainingPropertyName.Equals("WarrantyDefaultInterval")
					|| valueContainingPropertyName.StartsWith("WarrantyDefaultInterval "))
				{return valueContainingPropertyName.Replace("WarrantyDefaultInterval", prefix + WarrantyDefaultInterval);}

				if (valueContainingPropertyName.Equals("MaintenanceExpirationDays")
					|| valueContainingPropertyName.StartsWith("MaintenanceExpirationDays "))
				{return valueContainingPropertyName.Replace("MaintenanceExpirationDays", prefix + MaintenanceExpirationDays);}

				if (valueContainingPropertyName.Equals("MaintenanceOtherEmail")
					|| valueContainingPropertyName.StartsWith("MaintenanceOtherEmail "))
				{return valueContainingPropertyName.Replace("MaintenanceOtherEmail", prefix + MaintenanceOtherEmail);}

				if (valueContainingPropertyName.Equals("MaintenanceDefaultInterval")
					|| valueContainingPropertyName.StartsWith("MaintenanceDefaultInterval "))
				{return valueContainingPropertyName.Replace("MaintenanceDefaultInterval", prefix + MaintenanceDefaultInterval);}

				if (valueContainingPropertyName.Equals("LeaseExpirationDays")
					|| valueContainingPropertyName.StartsWith("LeaseExpirationDays "))
				{return valueContainingPropertyName.Replace("LeaseExpirationDays", prefix + LeaseExpirationDays);}

				if (valueContainingPropertyName.Equals("LeaseOtherEmail")
					|| valueContainingPropertyName.StartsWith("LeaseOtherEmail "))
				{return valueContainingPropertyName.Replace("LeaseOtherEmail", prefix + LeaseOtherEmail);}

				if (valueContainingPropertyName.Equals("LeaseDefaultInterval")
					|| valueContainingPropertyName.StartsWith("LeaseDefaultInterval "))
				{return valueContainingPropertyName.Replace("LeaseDefaultInterval", prefix + LeaseDefaultInterval);}

				// PendingDeletion is resolvable, so callers can filter or sort on it through an
				// EntityQuery.
				if (valueContainingPropertyName.Equals("PendingDeletion")
					|| valueContainingPropertyName.StartsWith("PendingDeletion "))
				{return valueContainingPropertyName.Replace("PendingDeletion", prefix + PendingDeletion);}

				// This property maps to ID_CUSTOM_FIELD_COLLECTION; a plain "Identifier" test
				// earlier does not catch it because that test needs the text to start with
				// "Identifier".
				if (valueContainingPropertyName.Equals("CustomFieldCollectionIdentifier")
					|| valueContainingPropertyName.StartsWith("CustomFieldCollectionIdentifier "))
				{return valueContainingPropertyName.Replace("CustomFieldCollectionIdentifier", prefix + CustomFieldCollectionIdentifier);}

				if (valueContainingPropertyName.Equals("AssociatedItemEnabled")
					|| valueContainingPropertyName.StartsWith("AssociatedItemEnabled "))
				{return valueContainingPropertyName.Replace("AssociatedItemEnabled", prefix + AssociatedItemEnabled);}

				if (valueContainingPropertyName.Equals("AssociatedItemRequired")
					|| valueContainingPropertyName.StartsWith("AssociatedItemRequired "))
				{return valueContainingPropertyName.Replace("AssociatedItemRequired", prefix + AssociatedItemRequired);}

				if (valueContainingPropertyName.Equals("RequireWorkHistoryOnSave")
					|| valueContainingPropertyName.StartsWith("RequireWorkHistoryOnSave "))
				{return valueContainingPropertyName.Replace("RequireWorkHistoryOnSave", prefix + RequireWorkHistoryOnSave);}

				if (valueContainingPropertyName.Equals("NotifyOnInitialSave")
					|| valueContainingPropertyName.StartsWith("NotifyOnInitialSave "))
				{return valueContainingPropertyName.Replace("NotifyOnInitialSave", prefix + NotifyOnInitialSave);}

				if (valueContainingPropertyName.Equals("NotifyOnStatusChange")
					|| valueContainingPropertyName.StartsWith("NotifyOnStatusChange "))
				{return valueContainingPropertyName.Replace("NotifyOnStatusChange", prefix + NotifyOnStatusChange);}

				if (valueContainingPropertyName.Equals("NotifyOnWorkHistoryAdded")
					|| valueContainingPropertyName.StartsWith("NotifyOnWorkHistoryAdded "))
				{return valueContainingPropertyName.Replace("NotifyOnWorkHistoryAdded", prefix + NotifyOnWorkHistoryAdded);}

				if (valueContainingPropertyName.Equals("OptionalFields")
					|| valueContainingPropertyName.StartsWith("OptionalFields "))
				{return valueContainingPropertyName.Replace("OptionalFields", prefix + OptionalFields);}

				if (valueContainingPropertyName.Equals("AvailableAssociatedItemTypes")
					|| valueContainingPropertyName.StartsWith("AvailableAssociatedItemTypes "))
				{return valueContainingPropertyName.Replace("AvailableAssociatedItemTypes", prefix + AvailableAssociatedItemTypes);}

				if (valueContainingPropertyName.Equals("WarrantyWhoToNotify")
					|| valueContainingPropertyName.StartsWith("WarrantyWhoToNotify "))
				{return valueContainingPropertyName.Replace("WarrantyWhoToNotify", prefix + WarrantyWhoToNotify);}

				if (valueContainingPropertyName.Equals("MaintenanceWhoToNotify")
					|| valueContainingPropertyName.StartsWith("MaintenanceWhoToNotify "))
				{return valueContainingPropertyName.Replace("MaintenanceWhoToNotify", prefix + MaintenanceWhoToNotify);}

				if (valueContainingPropertyName.Equals("LeaseWhoToNotify")
					|| valueContainingPropertyName.StartsWith("LeaseWhoToNotify "))
				{return valueContainingPropertyName.Replace("LeaseWhoToNotify", prefix + LeaseWhoToNotify);}

				// Reached for any name not listed above, including a relation name with no dotted
				// property after it, such as a bare DefaultStatus.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds at most one join clause to the shared joins list when the text refers to a
			/// property of a related entity; other text adds nothing. innerJoin chooses INNER or
			/// LEFT OUTER, and the LEFT OUTER form keeps item types whose foreign key is NULL. The
			/// join condition uses the given alias, or the table name when the alias is empty.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// Same default as ResolvePropertyName, so the join condition and the resolved
				// columns use the same alias for the base table.
				if (string.IsNullOrEmpty(tableAlias)) tableAlias = Table;

				// The two prefixes cannot both match the same text, so one call adds at most one
				// clause.
				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					// Built the same way as the alias in ResolvePropertyName; both must produce
					// CMDB_STATUSES__ID_DEFAULT_STATUS.
					string alias = string.Format("{0}__{1}", "CMDB_STATUSES", DefaultStatusIdentifier);
					// The join is skipped when any existing entry already contains the alias, so
					// several DefaultStatus.* terms in one query produce a single clause. Example
					// with no alias and innerJoin false: " LEFT OUTER JOIN CMDB_STATUSES AS
					// CMDB_STATUSES__ID_DEFAULT_STATUS ON
					// CONFIGURATION_ITEM_TYPES.ID_DEFAULT_STATUS =
					// CMDB_STATUSES__ID_DEFAULT_STATUS.ID".
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(alias); }))
						joins.Add(string.Format(" {0} JOIN CMDB_STATUSES AS {1} ON {2}.ID_DEFAULT_STATUS = {1}.ID", innerJoin ? "INNER" : "LEFT OUTER", alias, tableAlias));
				}
				if (valueContainingPropertyName.StartsWith("DefaultRelationshipImage."))
				{
					// Built the same way as the image alias in ResolvePropertyName.
					string alias = string.Format("{0}__{1}", "CONFIGURATION_ITEM_TYPE_IMAGES", DefaultRelationshipImageIdentifier);
					// The duplicate check works as for the status join; the image table is joined
					// on ID_IMAGE.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(alias); }))
						joins.Add(string.Format(" {0} JOIN CONFIGURATION_ITEM_TYPE_IMAGES AS {1} ON {2}.ID_IMAGE = {1}.ID", innerJoin ? "INNER" : "LEFT OUTER", alias, tableAlias));
				}
			}
			
			#endregion
		}
		
		#endregion
	
		#region Get


		/// <summary>
		/// Validates the identifier and the load span, creates an entity carrying both, and fills
		/// it through Load, which throws EntryNotFoundException when no row has that ID.
		/// </summary>
		internal virtual ConfigurationItemType Get(int identifier, ConfigurationItemTypeLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity's load span controls which columns the SELECT fetches and which
			// properties LoadFromReader sets.
			ConfigurationItemType configurationItemType = new ConfigurationItemType(identifier, loadSpan);

			return Load(configurationItemType);
		}

		/// <summary>
		/// Fills an existing entity in place. The value Load returns is ignored because it is the
		/// same object that was passed in.
		/// </summary>
		internal virtual void Fill(Entities.Generated.ConfigurationItemTypeBase configurationItemType)
		{
			Load(configurationItemType);
		}

		#endregion
		
		#region Insert

		/// <summary>
		/// Public entry point; passing true allows one retry after a deadlock.
		/// </summary>
		internal virtual void Insert(ConfigurationItemType configurationItemType)
		{
			Insert(configurationItemType, true);
		}

		/// <summary>
		/// Builds an INSERT listing only the Dirty columns, runs it, reads the new identity through
		/// an output parameter and stores it on the entity with SetIdentifier. The flag limits the
		/// deadlock retry to one extra attempt.
		/// </summary>
		private void Insert(ConfigurationItemType configurationItemType, bool reTryOnSqlException)
		{
			//Validation.
			ValidateEntity(configurationItemType, "configurationItemType", false);
			ValidateLoadSpan(configurationItemType.LoadSpan, "configurationItemType.LoadSpan");

			//Declare the return value.
			int identifier = 0;

			//Setup
			try
			{
				#region Build SQL

				// Example with only Name dirty: "INSERT INTO CONFIGURATION_ITEM_TYPES ([NAME])
				// VALUES (@Name) SET @identifier = SCOPE_IDENTITY()".
				StringBuilder sql = new StringBuilder("INSERT INTO CONFIGURATION_ITEM_TYPES");
				// When nothing is dirty, the else branch inserts a row built entirely from column
				// defaults.
				if (configurationItemType.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					// The column list and the VALUES list are built side by side in the same
					// order, so the nth column pairs with the nth parameter.
					StringBuilder values = new StringBuilder(" VALUES (");
					
					if (configurationItemType.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						// A null string is bound as DBNull.Value, so the column receives SQL NULL.
						if (configurationItemType.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, configurationItemType.Name);
						}
						// Column names are bracketed in the statement text.
						sql.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						values.Append("@Name,");
					}
					
					if (configurationItemType.LoadSpan.WarrantyExpirationDays.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WarrantyExpirationDays", DataDefinitionsBase.WarrantyExpirationDaysColumn, configurationItemType.WarrantyExpirationDays);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.WarrantyExpirationDays);
						values.Append("@WarrantyExpirationDays,");
					}
					
					if (configurationItemType.LoadSpan.WarrantyOtherEmail.State == LoadSpanState.Dirty)
					{
						if (configurationItemType.WarrantyOtherEmail == null)
						{
							DataAccessService.AddParameter("@WarrantyOtherEmail", DataDefinitionsBase.WarrantyOtherEmailColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@WarrantyOtherEmail", DataDefinitionsBase.WarrantyOtherEmailColumn, configurationItemType.WarrantyOtherEmail);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.WarrantyOtherEmail);
						values.Append("@WarrantyOtherEmail,");
					}
					
					if (configurationItemType.LoadSpan.WarrantyDefaultInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WarrantyDefaultInterval", DataDefinitionsBase.WarrantyDefaultIntervalColumn, configurationItemType.WarrantyDefaultInterval);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.WarrantyDefaultInterval);
						values.Append("@WarrantyDefaultInterval,");
					}
					
					if (configurationItemType.LoadSpan.MaintenanceExpirationDays.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MaintenanceExpirationDays", DataDefinitionsBase.MaintenanceExpirationDaysColumn, configurationItemType.MaintenanceExpirationDays);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.MaintenanceExpirationDays);
						values.Append("@MaintenanceExpirationDays,");
					}
					
					if (configurationItemType.LoadSpan.MaintenanceOtherEmail.State == LoadSpanState.Dirty)
					{
						if (configurationItemType.MaintenanceOtherEmail == null)
						{
							DataAccessService.AddParameter("@MaintenanceOtherEmail", DataDefinitionsBase.MaintenanceOtherEmailColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@MaintenanceOtherEmail", DataDefinitionsBase.MaintenanceOtherEmailColumn, configurationItemType.MaintenanceOtherEmail);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.MaintenanceOtherEmail);
						values.Append("@MaintenanceOtherEmail,");
					}
					
					if (configurationItemType.LoadSpan.MaintenanceDefaultInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MaintenanceDefaultInterval", DataDefinitionsBase.MaintenanceDefaultIntervalColumn, configurationItemType.MaintenanceDefaultInterval);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.MaintenanceDefaultInterval);
						values.Append("@MaintenanceDefaultInterval,");
					}
					
					if (configurationItemType.LoadSpan.LeaseExpirationDays.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LeaseExpirationDays", DataDefinitionsBase.LeaseExpirationDaysColumn, configurationItemType.LeaseExpirationDays);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.LeaseExpirationDays);
						values.Append("@LeaseExpirationDays,");
					}
					
					if (configurationItemType.LoadSpan.LeaseOtherEmail.State == LoadSpanState.Dirty)
					{
						if (configurationItemType.LeaseOtherEmail == null)
						{
							DataAccessService.AddParameter("@LeaseOtherEmail", DataDefinitionsBase.LeaseOtherEmailColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LeaseOtherEmail", DataDefinitionsBase.LeaseOtherEmailColumn, configurationItemType.LeaseOtherEmail);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.LeaseOtherEmail);
						values.Append("@LeaseOtherEmail,");
					}
					
					if (configurationItemType.LoadSpan.LeaseDefaultInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LeaseDefaultInterval", DataDefinitionsBase.LeaseDefaultIntervalColumn, configurationItemType.LeaseDefaultInterval);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.LeaseDefaultInterval);
						values.Append("@LeaseDefaultInterval,");
					}
					
					if (configurationItemType.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						// Value-typed properties such as this bool are bound directly, with no
						// null case.
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, configurationItemType.PendingDeletion);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						values.Append("@PendingDeletion,");
					}
					
					if (configurationItemType.LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CustomFieldCollectionIdentifier", DataDefinitionsBase.CustomFieldCollectionIdentifierColumn, configurationItemType.CustomFieldCollectionIdentifier);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CustomFieldCollectionIdentifier);
						values.Append("@CustomFieldCollectionIdentifier,");
					}
					
					if (configurationItemType.LoadSpan.AssociatedItemEnabled.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AssociatedItemEnabled", DataDefinitionsBase.AssociatedItemEnabledColumn, configurationItemType.AssociatedItemEnabled);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedItemEnabled);
						values.Append("@AssociatedItemEnabled,");
					}
					
					if (configurationItemType.LoadSpan.AssociatedItemRequired.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AssociatedItemRequired", DataDefinitionsBase.AssociatedItemRequiredColumn, configurationItemType.AssociatedItemRequired);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedItemRequired);
						values.Append("@AssociatedItemRequired,");
					}
					
					if (configurationItemType.LoadSpan.RequireWorkHistoryOnSave.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RequireWorkHistoryOnSave", DataDefinitionsBase.RequireWorkHistoryOnSaveColumn, configurationItemType.RequireWorkHistoryOnSave);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.RequireWorkHistoryOnSave);
						values.Append("@RequireWorkHistoryOnSave,");
					}
					
					if (configurationItemType.LoadSpan.NotifyOnInitialSave.State == LoadSpanState.Dirty)
					{
						// The enum property is cast to int to match the Int32 ColumnInfo;
						// LoadFromReader reverses the cast.
						DataAccessService.AddParameter("@NotifyOnInitialSave", DataDefinitionsBase.NotifyOnInitialSaveColumn, (int)configurationItemType.NotifyOnInitialSave);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.NotifyOnInitialSave);
						values.Append("@NotifyOnInitialSave,");
					}
					
					if (configurationItemType.LoadSpan.NotifyOnStatusChange.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@NotifyOnStatusChange", DataDefinitionsBase.NotifyOnStatusChangeColumn, (int)configurationItemType.NotifyOnStatusChange);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.NotifyOnStatusChange);
						values.Append("@NotifyOnStatusChange,");
					}
					
					if (configurationItemType.LoadSpan.NotifyOnWorkHistoryAdded.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@NotifyOnWorkHistoryAdded", DataDefinitionsBase.NotifyOnWorkHistoryAddedColumn, (int)configurationItemType.NotifyOnWorkHistoryAdded);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.NotifyOnWorkHistoryAdded);
						values.Append("@NotifyOnWorkHistoryAdded,");
					}
					
					if (configurationItemType.LoadSpan.OptionalFields.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@OptionalFields", DataDefinitionsBase.OptionalFieldsColumn, (int)configurationItemType.OptionalFields);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.OptionalFields);
						values.Append("@OptionalFields,");
					}
					
					if (configurationItemType.LoadSpan.AvailableAssociatedItemTypes.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AvailableAssociatedItemTypes", DataDefinitionsBase.AvailableAssociatedItemTypesColumn, (int)configurationItemType.AvailableAssociatedItemTypes);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.AvailableAssociatedItemTypes);
						values.Append("@AvailableAssociatedItemTypes,");
					}
					
					if (configurationItemType.LoadSpan.WarrantyWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WarrantyWhoToNotify", DataDefinitionsBase.WarrantyWhoToNotifyColumn, (int)configurationItemType.WarrantyWhoToNotify);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.WarrantyWhoToNotify);
						values.Append("@WarrantyWhoToNotify,");
					}
					
					if (configurationItemType.LoadSpan.MaintenanceWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MaintenanceWhoToNotify", DataDefinitionsBase.MaintenanceWhoToNotifyColumn, (int)configurationItemType.MaintenanceWhoToNotify);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.MaintenanceWhoToNotify);
						values.Append("@MaintenanceWhoToNotify,");
					}
					
					if (configurationItemType.LoadSpan.LeaseWhoToNotify.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LeaseWhoToNotify", DataDefinitionsBase.LeaseWhoToNotifyColumn, (int)configurationItemType.LeaseWhoToNotify);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.LeaseWhoToNotify);
						values.Append("@LeaseWhoToNotify,");
					}
					
					if (configurationItemType.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
					{
						// A missing or IsNew related status is written as NULL; otherwise its
						// Identifier goes into ID_DEFAULT_STATUS.
						if (configurationItemType.DefaultStatus == null || configurationItemType.DefaultStatus.IsNew)
						{
							DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, configurationItemType.DefaultStatus.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.DefaultStatusIdentifier);
						values.Append("@DefaultStatusIdentifier,");
					}
					
					if (configurationItemType.LoadSpan.DefaultRelationshipImage.State == LoadSpanState.Dirty)
					{
						// The related image follows the same rule: NULL when missing or IsNew, its
						// Identifier otherwise.
						if (configurationItemType.DefaultRelationshipImage == null || configurationItemType.DefaultRelationshipImage.IsNew)
						{
							DataAccessService.AddParameter("@DefaultRelationshipImageIdentifier", DataDefinitionsBase.DefaultRelationshipImageIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DefaultRelationshipImageIdentifier", DataDefinitionsBase.DefaultRelationshipImageIdentifierColumn, configurationItemType.DefaultRelationshipImage.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.DefaultRelationshipImageIdentifier);
						values.Append("@DefaultRelationshipImageIdentifier,");
					}
					

					// Every appended column and value ends with a comma, so the last character of
					// each builder is removed before the closing parentheses are added.
					sql.Remove(sql.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					
					values.Append(")");
					sql.Append(")");
					// The VALUES list is appended after the closing parenthesis of the column
					// list.
					sql.Append(values.ToString());
				}
				else
				{
					// This statement inserts a row using only the defaults defined on the table.
					sql.Append(" DEFAULT VALUES");
				}

				// @identifier is registered as an Int32 output parameter of size 4, read back
				// after execution.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY() returns the last identity generated in the current scope, so an
				// identity produced by a trigger on another table is not returned.
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				#endregion

				//Execute
				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());

				//Get the new identifier.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlEx)
			{
				// 1205 is the SQL Server error number for a transaction chosen as a deadlock
				// victim. Only that error, and only on the first attempt, leads to a retry; any
				// other error is rethrown.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					// The error is logged together with the message built from the exception
					// before the second attempt.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					// The parameters of the failed attempt are removed first, so the second call
					// can add the same names again.
					DataAccessService.ClearParameters();
					// The second call passes false, so a second deadlock is rethrown instead of
					// recursing again.
					Insert(configurationItemType, false);
					// Returning here skips the SetIdentifier below, because the inner call already
					// set the identifier while the local variable here still holds 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				//Cleanup
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful execution; identifier holds the value read from the
			// output parameter.
			configurationItemType.SetIdentifier(identifier);
		}

		#endregion

		#region Update

		/// <summary>
		/// Public entry point; passing true allows one retry after a deadlock.
		/// </summary>
		internal virtual void Update(ConfigurationItemType configurationItemType)
		{
			Update(configurationItemType, true);
		}

		/// <summary>
		/// Builds an UPDATE that sets only the Dirty columns of the row whose ID equals the
		/// entity's Identifier, and retries once on a deadlock.
		/// </summary>
		private void Update(ConfigurationItemType configurationItemType, bool reTryOnSqlException)
		{
			//Validation.
			ValidateEntity(configurationItemType, "configurationItemType");
			ValidateLoadSpan(configurationItemType.LoadSpan, "configurationItemType.LoadSpan");

			//Check if we are dirty.
			if (!configurationItemType.LoadSpan.IsBaseDirty) return;

			// Reached only when IsBaseDirty is true; otherwise the method has already returned
			// without running any statement.
			StringBuilder sql = new StringBuilder("UPDATE CONFIGURATION_ITEM_TYPES SET ");

			try
			{
				#region Build SQL
			
				// Each dirty column appends "[COLUMN] = @Param,". Example with Name and
				// PendingDeletion dirty: "UPDATE CONFIGURATION_ITEM_TYPES SET [NAME] =
				// @Name,[PENDING_DELETION] = @PendingDeletion" once the trailing comma is removed,
				// followed by the WHERE clause.
				if (configurationItemType.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, configurationItemType.Name);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}

				if (configurationItemType.LoadSpan.WarrantyExpirationDays.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WarrantyExpirationDays", DataDefinitionsBase.WarrantyExpirationDaysColumn, configurationItemType.WarrantyExpirationDays);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarrantyExpirationDays, " = @WarrantyExpirationDays,");
				}

				if (configurationItemType.LoadSpan.WarrantyOtherEmail.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WarrantyOtherEmail", DataDefinitionsBase.WarrantyOtherEmailColumn, configurationItemType.WarrantyOtherEmail);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarrantyOtherEmail, " = @WarrantyOtherEmail,");
				}

				if (configurationItemType.LoadSpan.WarrantyDefaultInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WarrantyDefaultInterval", DataDefinitionsBase.WarrantyDefaultIntervalColumn, configurationItemType.WarrantyDefaultInterval);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarrantyDefaultInterval, " = @WarrantyDefaultInterval,");
				}

				if (configurationItemType.LoadSpan.MaintenanceExpirationDays.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MaintenanceExpirationDays", DataDefinitionsBase.MaintenanceExpirationDaysColumn, configurationItemType.MaintenanceExpirationDays);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaintenanceExpirationDays, " = @MaintenanceExpirationDays,");
				}

				if (configurationItemType.LoadSpan.MaintenanceOtherEmail.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MaintenanceOtherEmail", DataDefinitionsBase.MaintenanceOtherEmailColumn, configurationItemType.MaintenanceOtherEmail);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaintenanceOtherEmail, " = @MaintenanceOtherEmail,");
				}

				if (configurationItemType.LoadSpan.MaintenanceDefaultInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MaintenanceDefaultInterval", DataDefinitionsBase.MaintenanceDefaultIntervalColumn, configurationItemType.MaintenanceDefaultInterval);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaintenanceDefaultInterval, " = @MaintenanceDefaultInterval,");
				}

				if (configurationItemType.LoadSpan.LeaseExpirationDays.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LeaseExpirationDays", DataDefinitionsBase.LeaseExpirationDaysColumn, configurationItemType.LeaseExpirationDays);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.LeaseExpirationDays, " = @LeaseExpirationDays,");
				}

				if (configurationItemType.LoadSpan.LeaseOtherEmail.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LeaseOtherEmail", DataDefinitionsBase.LeaseOtherEmailColumn, configurationItemType.LeaseOtherEmail);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.LeaseOtherEmail, " = @LeaseOtherEmail,");
				}

				if (configurationItemType.LoadSpan.LeaseDefaultInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LeaseDefaultInterval", DataDefinitionsBase.LeaseDefaultIntervalColumn, configurationItemType.LeaseDefaultInterval);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.LeaseDefaultInterval, " = @LeaseDefaultInterval,");
				}

				if (configurationItemType.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, configurationItemType.PendingDeletion);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				if (configurationItemType.LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomFieldCollectionIdentifier", DataDefinitionsBase.CustomFieldCollectionIdentifierColumn, configurationItemType.CustomFieldCollectionIdentifier);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomFieldCollectionIdentifier, " = @CustomFieldCollectionIdentifier,");
				}

				if (configurationItemType.LoadSpan.AssociatedItemEnabled.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AssociatedItemEnabled", DataDefinitionsBase.AssociatedItemEnabledColumn, configurationItemType.AssociatedItemEnabled);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedItemEnabled, " = @AssociatedItemEnabled,");
				}

				if (configurationItemType.LoadSpan.AssociatedItemRequired.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AssociatedItemRequired", DataDefinitionsBase.AssociatedItemRequiredColumn, configurationItemType.AssociatedItemRequired);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedItemRequired, " = @AssociatedItemRequired,");
				}

				if (configurationItemType.LoadSpan.RequireWorkHistoryOnSave.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RequireWorkHistoryOnSave", DataDefinitionsBase.RequireWorkHistoryOnSaveColumn, configurationItemType.RequireWorkHistoryOnSave);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RequireWorkHistoryOnSave, " = @RequireWorkHistoryOnSave,");
				}

				if (configurationItemType.LoadSpan.NotifyOnInitialSave.State == LoadSpanState.Dirty)
				{
					// The enum property is cast to int to match the Int32 column, as in Insert.
					DataAccessService.AddParameter("@NotifyOnInitialSave", DataDefinitionsBase.NotifyOnInitialSaveColumn, (int)configurationItemType.NotifyOnInitialSave);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotifyOnInitialSave, " = @NotifyOnInitialSave,");
				}

				if (configurationItemType.LoadSpan.NotifyOnStatusChange.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NotifyOnStatusChange", DataDefinitionsBase.NotifyOnStatusChangeColumn, (int)configurationItemType.NotifyOnStatusChange);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotifyOnStatusChange, " = @NotifyOnStatusChange,");
				}

				if (configurationItemType.LoadSpan.NotifyOnWorkHistoryAdded.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NotifyOnWorkHistoryAdded", DataDefinitionsBase.NotifyOnWorkHistoryAddedColumn, (int)configurationItemType.NotifyOnWorkHistoryAdded);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotifyOnWorkHistoryAdded, " = @NotifyOnWorkHistoryAdded,");
				}

				if (configurationItemType.LoadSpan.OptionalFields.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OptionalFields", DataDefinitionsBase.OptionalFieldsColumn, (int)configurationItemType.OptionalFields);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.OptionalFields, " = @OptionalFields,");
				}

				if (configurationItemType.LoadSpan.AvailableAssociatedItemTypes.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AvailableAssociatedItemTypes", DataDefinitionsBase.AvailableAssociatedItemTypesColumn, (int)configurationItemType.AvailableAssociatedItemTypes);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableAssociatedItemTypes, " = @AvailableAssociatedItemTypes,");
				}

				if (configurationItemType.LoadSpan.WarrantyWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WarrantyWhoToNotify", DataDefinitionsBase.WarrantyWhoToNotifyColumn, (int)configurationItemType.WarrantyWhoToNotify);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarrantyWhoToNotify, " = @WarrantyWhoToNotify,");
				}

				if (configurationItemType.LoadSpan.MaintenanceWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MaintenanceWhoToNotify", DataDefinitionsBase.MaintenanceWhoToNotifyColumn, (int)configurationItemType.MaintenanceWhoToNotify);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaintenanceWhoToNotify, " = @MaintenanceWhoToNotify,");
				}

				if (configurationItemType.LoadSpan.LeaseWhoToNotify.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LeaseWhoToNotify", DataDefinitionsBase.LeaseWhoToNotifyColumn, (int)configurationItemType.LeaseWhoToNotify);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.LeaseWhoToNotify, " = @LeaseWhoToNotify,");
				}

				if (configurationItemType.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
				{
					// An IsNew related status writes NULL to ID_DEFAULT_STATUS; otherwise its
					// Identifier is written.
					if (configurationItemType.DefaultStatus.IsNew)
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, configurationItemType.DefaultStatus.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultStatusIdentifier, " = @DefaultStatusIdentifier,");
				}

				if (configurationItemType.LoadSpan.DefaultRelationshipImage.State == LoadSpanState.Dirty)
				{
					// The related image follows the same rule as the status: NULL when IsNew, its
					// Identifier otherwise.
					if (configurationItemType.DefaultRelationshipImage.IsNew)
					{
						DataAccessService.AddParameter("@DefaultRelationshipImageIdentifier", DataDefinitionsBase.DefaultRelationshipImageIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultRelationshipImageIdentifier", DataDefinitionsBase.DefaultRelationshipImageIdentifierColumn, configurationItemType.DefaultRelationshipImage.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultRelationshipImageIdentifier, " = @DefaultRelationshipImageIdentifier,");
				}

				// Removes the comma left by the last SET item.
				sql.Remove(sql.Length - 1, 1);

				#endregion

				// The row is chosen by the entity's own Identifier.
				sql.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemType.Identifier);

				//Execute.
				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					DataAccessService.ClearParameters();
					// The second attempt passes false, so a further deadlock is rethrown; the
					// finally below still clears parameters after it returns.
					Update(configurationItemType, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success and on failure, so no parameter is left on the shared
				// DataAccessService for the next command.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
	
		#region Load

		/// <summary>
		/// Populates the entity object.
		/// </summary>
		protected ConfigurationItemType Load(Entities.Generated.ConfigurationItemTypeBase configurationItemType)
		{
			// Fills the entity from the row whose ID equals the entity's Identifier, using the
			// entity's own load span for the column list.
			ValidateEntity(configurationItemType, "configurationItemType");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is qualified with the table name: "CONFIGURATION_ITEM_TYPES.ID =
			// @identifier".
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			//Execute.
			try
			{
				// The parameter is added before the inner Load runs GetReader, because the
				// statement text only names @identifier.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemType.Identifier);
				return Load(configurationItemType, entityQuery);
			}
			finally
			{
				// Cleared only after the inner Load finishes, including any retry it makes; that
				// is why the retry there does not add @identifier again.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Populates the entity object using the supplied entity query which should contain a custom WHERE clause.
		/// </summary>
        protected ConfigurationItemType Load(Entities.Generated.ConfigurationItemTypeBase configurationItemType, EntityQuery entityQuery)
		{
			// Allows one retry after a deadlock.
			return Load(configurationItemType, entityQuery, true);
		}

		/// <summary>
		/// Populates the entity object using the supplied entity query which should contain a custom WHERE clause and optional re-try logic for SQL deadlocks.
		/// </summary>
        private ConfigurationItemType Load(Entities.Generated.ConfigurationItemTypeBase configurationItemType, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Reads the first row of the query into the given entity; when no row is returned it
			// throws EntryNotFoundException carrying the identifier.
			ValidateEntity(configurationItemType, "configurationItemType");

			//Execute.
			IDataReader reader = null;
			try
			{
				// The entity's load span decides the columns, and the query supplies joins, WHERE
				// text and sorting.
				reader = GetReader(configurationItemType.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Only the first row is used. The entity is cast to ConfigurationItemType, and
					// LoadFromReader fills and returns that same object.
					return LoadFromReader((ConfigurationItemType)configurationItemType, reader);
				}

				//If we reach this point no row was found so we throw an EntryNotFoundException.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				// The identifier is attached to the exception's additional information for
				// diagnostics.
				entryNotFoundException.AdditionalInformation.Add("Identifier", configurationItemType.Identifier.ToString());
				// This exception is not a SqlException, so it passes the catch unchanged while the
				// finally still closes the reader.
				throw entryNotFoundException;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					// The reader of the failed attempt is closed before the retry opens a new one.
					if (reader != null) reader.Close();
					// The retry passes false, so a second deadlock is rethrown.
					return Load(configurationItemType, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every path, whether a row was found, none was found, or an
				// error occurred.
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Creates an entity instance from the first record found using the supplied entity query which should contain a custom WHERE clause.
		/// </summary>
		protected ConfigurationItemType Load(ConfigurationItemTypeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Allows one retry after a deadlock.
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Creates an entity instance from the first record found using the supplied entity query which should contain a custom WHERE clause and optional re-try logic for SQL deadlocks.
		/// </summary>
		private ConfigurationItemType Load(ConfigurationItemTypeLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Builds a new entity from the first row the query returns, or returns null when there
			// is none.
			ValidateLoadSpan(loadSpan, "loadSpan");

			//Execute.
			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The new entity's identifier is read from the ID column with 0 as the
					// fallback; GetColumnsToSelect always selects ID, so the column is present.
					return LoadFromReader(new ConfigurationItemType(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				// No matching row yields null here, unlike the entity-filling Load, which throws.
				return null;
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					if (reader != null) reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
		#endregion

		#region LoadCollection

		/// <summary>
		/// Creates a collection of entity instances from the records found using the supplied entity query which should contain a custom WHERE clause.
		/// </summary>
		protected virtual ConfigurationItemTypeCollection LoadCollection(ConfigurationItemTypeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query gets a 30-second timeout; otherwise the query's SqlTimeout is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				// A null query is passed on; GetSelectStatement then adds no joins, WHERE or ORDER
				// BY, so every row of the table is loaded.
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Creates a collection of entity instances from the records found using the supplied entity query which should contain a custom WHERE clause and custom sql timeout.
		/// </summary>
		protected virtual ConfigurationItemTypeCollection LoadCollection(ConfigurationItemTypeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Allows one retry after a deadlock.
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Creates a collection of entity instances from the records found using the supplied entity query which should contain a custom WHERE clause and an optional re-try if a SQL deadlock or connection error occurs.
		/// </summary>
		private ConfigurationItemTypeCollection LoadCollection(ConfigurationItemTypeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// Builds one entity per row returned by the query, in reader order, each filled by
			// LoadFromReader.
			ValidateLoadSpan(loadSpan, "loadSpan");
							
			//Execute.
			IDataReader reader = null;
			// The collection is created before reading, so an empty result returns an empty
			// collection and never null.
			ConfigurationItemTypeCollection configurationItemTypeCollection = new ConfigurationItemTypeCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is true while rows are added and is set back to false after the
					// last row.
					configurationItemTypeCollection.IsLoading = true;
					ConfigurationItemType configurationItemType = null;
					do
					{
						// Every entity receives the same loadSpan instance, with its identifier
						// taken from the ID column of the current row.
						configurationItemType = new ConfigurationItemType(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						configurationItemTypeCollection.Add(LoadFromReader(configurationItemType, reader));
					} while (reader.Read());
					configurationItemTypeCollection.IsLoading = false;
				}
				return configurationItemTypeCollection;
			}
			catch (SqlException sqlEx)
			{
				// On a deadlock in the first attempt, the reader is closed and the whole
				// collection is reloaded from scratch with retry disabled.
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					if (reader != null) reader.Close();
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Gets the number of entities which would be returned by the supplied query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			// A null query gets a 30-second timeout; otherwise the query's SqlTimeout is used.
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}
		}

		/// <summary>
		/// Gets the number of entities which would be returned by the supplied query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			// Allows one retry after a deadlock.
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Gets the number of entities which would be returned by the supplied query.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			//Build the query
			StringBuilder sql = new StringBuilder();
			// Counts the ID column of the base table; joins and WHERE text from the query are
			// appended after the FROM.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			string originalWhereCondition = null;
			// When rows pending deletion are to be left out, the filter goes into the query's
			// custom condition, or straight into the SQL when there is no query.
			if (!includePendingDeletion)
			{
				if (entityQuery != null)
				{
					// The pending-deletion condition is added to the caller's own query object
					// while the statement is built, and the original condition is put back after.
					originalWhereCondition = entityQuery.CustomWhereCondition;
					// "!= 1" is false for NULL as well, so a row whose PENDING_DELETION is NULL is
					// not counted either.
					string pendingDeletionCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
					// An existing condition is wrapped in parentheses so an OR inside it cannot
					// bind to the added test. Example: "NAME LIKE @x" becomes "(NAME LIKE @x) AND
					// CONFIGURATION_ITEM_TYPES.PENDING_DELETION != 1 ".
					entityQuery.CustomWhereCondition = string.IsNullOrEmpty(originalWhereCondition) ? pendingDeletionCondition : string.Format("({0}) AND{1}", originalWhereCondition, pendingDeletionCondition);
				}
				else
				{
					// With no query object there are no joins, so the WHERE clause can follow the
					// FROM directly.
					sql.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}
				
			if (entityQuery != null)
			{
				try
				{
					// The resolver methods are passed as delegates; joins are appended before the
					// WHERE clause they may refer to.
					sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
					sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
				}
				finally
				{
					// Restores the caller's condition even when resolving the joins or the WHERE
					// clause throws.
					if (!includePendingDeletion) entityQuery.CustomWhereCondition = originalWhereCondition;
				}
			}

			try
			{
				// COUNT returns an int in SQL Server, and the scalar is unboxed to int here.
				return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlEx)
			{
				if (reTryOnSqlException && sqlEx.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlEx)), LogEntryLevel.Error);
					// The count binds no parameters, so nothing needs clearing before the second
					// attempt, which passes false.
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion

		#region Reader

		protected IDataReader GetReader(ConfigurationItemTypeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without an explicit timeout, the 30-second default applies.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the SELECT for the load span and query and executes it with the given timeout,
		/// returning the reader still open; every caller closes it in a finally block. Any
		/// parameters named in the query's condition must already be on DataAccessService.
		/// </summary>
		protected IDataReader GetReader(ConfigurationItemTypeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			//Execute
			IDataReader selectReader = null;
			// The load span and query are validated again by GetSelectStatement while the
			// statement is built.
			string sql = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sql, out selectReader, commandTimeout);
			return selectReader;
		}

		#endregion

		#region LoadFromReader

		/// <summary>
		/// Copies the reader's current row into the entity for each property that is marked to load
		/// and is not Dirty, then returns the same entity. When LoadProperties is false the entity
		/// is returned unchanged.
		/// </summary>
		protected ConfigurationItemType LoadFromReader(ConfigurationItemType configurationItemType, IDataReader reader)
		{
			ValidateEntity(configurationItemType, "configurationItemType");
			if (configurationItemType.LoadSpan.LoadProperties)
			{
				// The loading status is switched on for the assignments below and switched off
				// again at the end of the block.
				configurationItemType.SetLoadingStatus(true);
				
				// The Dirty test keeps unsaved edits on the entity from being overwritten by
				// database values. It matches the test in GetColumnsToSelect, which leaves the
				// same columns out of the SELECT; the two tests must stay identical so that every
				// column read here was selected.
				if (configurationItemType.LoadSpan.Name.Load && configurationItemType.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					// string.Empty is the fallback value given to the reader helper for this
					// column.
					configurationItemType.Name = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.Name, string.Empty);
				}

				if (configurationItemType.LoadSpan.WarrantyExpirationDays.Load && configurationItemType.LoadSpan.WarrantyExpirationDays.State != LoadSpanState.Dirty)
				{
					// 0 is the fallback value given to the reader helper for this integer column.
					configurationItemType.WarrantyExpirationDays = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.WarrantyExpirationDays, 0);
				}

				if (configurationItemType.LoadSpan.WarrantyOtherEmail.Load && configurationItemType.LoadSpan.WarrantyOtherEmail.State != LoadSpanState.Dirty)
				{
					configurationItemType.WarrantyOtherEmail = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.WarrantyOtherEmail, string.Empty);
				}

				if (configurationItemType.LoadSpan.WarrantyDefaultInterval.Load && configurationItemType.LoadSpan.WarrantyDefaultInterval.State != LoadSpanState.Dirty)
				{
					configurationItemType.WarrantyDefaultInterval = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.WarrantyDefaultInterval, 0);
				}

				if (configurationItemType.LoadSpan.MaintenanceExpirationDays.Load && configurationItemType.LoadSpan.MaintenanceExpirationDays.State != LoadSpanState.Dirty)
				{
					configurationItemType.MaintenanceExpirationDays = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.MaintenanceExpirationDays, 0);
				}

				if (configurationItemType.LoadSpan.MaintenanceOtherEmail.Load && configurationItemType.LoadSpan.MaintenanceOtherEmail.State != LoadSpanState.Dirty)
				{
					configurationItemType.MaintenanceOtherEmail = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.MaintenanceOtherEmail, string.Empty);
				}

				if (configurationItemType.LoadSpan.MaintenanceDefaultInterval.Load && configurationItemType.LoadSpan.MaintenanceDefaultInterval.State != LoadSpanState.Dirty)
				{
					configurationItemType.MaintenanceDefaultInterval = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.MaintenanceDefaultInterval, 0);
				}

				if (configurationItemType.LoadSpan.LeaseExpirationDays.Load && configurationItemType.LoadSpan.LeaseExpirationDays.State != LoadSpanState.Dirty)
				{
					configurationItemType.LeaseExpirationDays = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.LeaseExpirationDays, 0);
				}

				if (configurationItemType.LoadSpan.LeaseOtherEmail.Load && configurationItemType.LoadSpan.LeaseOtherEmail.State != LoadSpanState.Dirty)
				{
					configurationItemType.LeaseOtherEmail = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.LeaseOtherEmail, string.Empty);
				}

				if (configurationItemType.LoadSpan.LeaseDefaultInterval.Load && configurationItemType.LoadSpan.LeaseDefaultInterval.State != LoadSpanState.Dirty)
				{
					configurationItemType.LeaseDefaultInterval = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.LeaseDefaultInterval, 0);
				}

				if (configurationItemType.LoadSpan.PendingDeletion.Load && configurationItemType.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					// false is the fallback value given to the reader helper for this flag.
					configurationItemType.PendingDeletion = DataAccessHelper.GetValueFromReader<bool>(reader, DataDefinitionsBase.PendingDeletion, false);
				}

				if (configurationItemType.LoadSpan.CustomFieldCollectionIdentifier.Load && configurationItemType.LoadSpan.CustomFieldCollectionIdentifier.State != LoadSpanState.Dirty)
				{
					configurationItemType.CustomFieldCollectionIdentifier = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.CustomFieldCollectionIdentifier, 0);
				}

				if (configurationItemType.LoadSpan.AssociatedItemEnabled.Load && configurationItemType.LoadSpan.AssociatedItemEnabled.State != LoadSpanState.Dirty)
				{
					configurationItemType.AssociatedItemEnabled = DataAccessHelper.GetValueFromReader<bool>(reader, DataDefinitionsBase.AssociatedItemEnabled, false);
				}

				if (configurationItemType.LoadSpan.AssociatedItemRequired.Load && configurationItemType.LoadSpan.AssociatedItemRequired.State != LoadSpanState.Dirty)
				{
					configurationItemType.AssociatedItemRequired = DataAccessHelper.GetValueFromReader<bool>(reader, DataDefinitionsBase.AssociatedItemRequired, false);
				}

				if (configurationItemType.LoadSpan.RequireWorkHistoryOnSave.Load && configurationItemType.LoadSpan.RequireWorkHistoryOnSave.State != LoadSpanState.Dirty)
				{
					configurationItemType.RequireWorkHistoryOnSave = DataAccessHelper.GetValueFromReader<bool>(reader, DataDefinitionsBase.RequireWorkHistoryOnSave, false);
				}

				if (configurationItemType.LoadSpan.NotifyOnInitialSave.Load && configurationItemType.LoadSpan.NotifyOnInitialSave.State != LoadSpanState.Dirty)
				{
					// The stored int is cast to the enum type; a cast like this keeps a value that
					// matches no named member as it is.
					configurationItemType.NotifyOnInitialSave = (ConfigurationItemRecipient)DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.NotifyOnInitialSave, 0);
				}

				if (configurationItemType.LoadSpan.NotifyOnStatusChange.Load && configurationItemType.LoadSpan.NotifyOnStatusChange.State != LoadSpanState.Dirty)
				{
					configurationItemType.NotifyOnStatusChange = (ConfigurationItemRecipient)DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.NotifyOnStatusChange, 0);
				}

				if (configurationItemType.LoadSpan.NotifyOnWorkHistoryAdded.Load && configurationItemType.LoadSpan.NotifyOnWorkHistoryAdded.State != LoadSpanState.Dirty)
				{
					configurationItemType.NotifyOnWorkHistoryAdded = (ConfigurationItemRecipient)DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.NotifyOnWorkHistoryAdded, 0);
				}

				if (configurationItemType.LoadSpan.OptionalFields.Load && configurationItemType.LoadSpan.OptionalFields.State != LoadSpanState.Dirty)
				{
					configurationItemType.OptionalFields = (ConfigurationItemTypeOptionalFields)DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.OptionalFields, 0);
				}

				if (configurationItemType.LoadSpan.AvailableAssociatedItemTypes.Load && configurationItemType.LoadSpan.AvailableAssociatedItemTypes.State != LoadSpanState.Dirty)
				{
					configurationItemType.AvailableAssociatedItemTypes = (ConfigurationItemAssociatedItemTypes)DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.AvailableAssociatedItemTypes, 0);
				}

				if (configurationItemType.LoadSpan.WarrantyWhoToNotify.Load && configurationItemType.LoadSpan.WarrantyWhoToNotify.State != LoadSpanState.Dirty)
				{
					configurationItemType.WarrantyWhoToNotify = (ConfigurationItemMaintenanceWarrantyRecipient)DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.WarrantyWhoToNotify, 0);
				}

				if (configurationItemType.LoadSpan.MaintenanceWhoToNotify.Load && configurationItemType.LoadSpan.MaintenanceWhoToNotify.State != LoadSpanState.Dirty)
				{
					configurationItemType.MaintenanceWhoToNotify = (ConfigurationItemMaintenanceWarrantyRecipient)DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.MaintenanceWhoToNotify, 0);
				}

				if (configurationItemType.LoadSpan.LeaseWhoToNotify.Load && configurationItemType.LoadSpan.LeaseWhoToNotify.State != LoadSpanState.Dirty)
				{
					configurationItemType.LeaseWhoToNotify = (ConfigurationItemMaintenanceWarrantyRecipient)DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.LeaseWhoToNotify, 0);
				}

				// The same local holds the foreign key of each related entity in turn.
				int relatedIdentifier = 0;
				if (configurationItemType.LoadSpan.DefaultStatus.Load && configurationItemType.LoadSpan.DefaultStatus.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.DefaultStatusIdentifier, 0);
					// A positive value means a status is referenced; 0, the fallback, means none.
					if (relatedIdentifier > 0)
					{
						// When the key equals the current related entity's Identifier, the
						// existing instance and whatever it already holds are kept; otherwise it
						// is replaced by a new entity carrying only the identifier.
						if (relatedIdentifier != configurationItemType.DefaultStatus.Identifier)
						{
							configurationItemType.DefaultStatus = new ConfigurationItemStatus(relatedIdentifier);
						}
					}
					else
					{
						// With no reference, DefaultStatus is given a new parameterless
						// ConfigurationItemStatus instead of null.
						configurationItemType.DefaultStatus = new ConfigurationItemStatus();
					}
				}

				// The related image follows the same rules as the status above.
				if (configurationItemType.LoadSpan.DefaultRelationshipImage.Load && configurationItemType.LoadSpan.DefaultRelationshipImage.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.DefaultRelationshipImageIdentifier, 0);
					if (relatedIdentifier > 0)
					{
						if (relatedIdentifier != configurationItemType.DefaultRelationshipImage.Identifier)
						{
							configurationItemType.DefaultRelationshipImage = new ConfigurationItemTypeImage(relatedIdentifier);
						}
					}
					else
					{
						configurationItemType.DefaultRelationshipImage = new ConfigurationItemTypeImage();
					}
				}

				// Ends the loading status set at the start of the block.
				configurationItemType.SetLoadingStatus(false);
			}

			// The same instance that was passed in is returned.
			return configurationItemType;
		}

		#endregion

		#region GetSelectStatement

		/// <summary>
		/// Builds the SELECT for a load span and optional query. Example without paging, sorted by
		/// Name: "SELECT CONFIGURATION_ITEM_TYPES.ID, CONFIGURATION_ITEM_TYPES.[NAME] FROM
		/// CONFIGURATION_ITEM_TYPES  ORDER BY CONFIGURATION_ITEM_TYPES.NAME". With paging the same
		/// inner query gains a RowNum column and is wrapped in an outer SELECT.
		/// </summary>
		protected string GetSelectStatement(ConfigurationItemTypeLoadSpan loadSpan, EntityQuery entityQuery)
		{

			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");
			// The column list is kept in a variable because the paged form repeats it in the outer
			// SELECT.
			string columnNames = GetColumnsToSelect(loadSpan);
			sql.Append(columnNames);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// ROW_NUMBER numbers the rows in the requested sort order, starting at 1.
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					// Without a sort expression the rows are numbered in ID order, so pages stay
					// stable.
					sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				sql.Append(") as RowNum");
			}

			// The FROM uses the table name without an alias, which matches the default alias used
			// by ResolvePropertyName.
			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				// Joins are appended before the WHERE clause so resolved nested columns refer to
				// aliases already declared.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only when not paging; paged results are ordered by RowNum in the
			// outer query instead.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query becomes a derived table aliased with the base table's name, so
				// the outer column list "CONFIGURATION_ITEM_TYPES.ID, ..." still resolves.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columnNames));
				// StartRowIndex is zero-based while RowNum starts at 1. Example: StartRowIndex 20
				// and MaximumRows 10 give "RowNum BETWEEN 21 AND 30". The bounds are written as
				// literals formatted from integers.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// Returns the comma-separated, table-qualified column list for a load span; the load span
		/// is not validated here.
		/// </summary>
		protected string GetColumnsToSelect(ConfigurationItemTypeLoadSpan loadSpan)
		{
			StringBuilder sql = new StringBuilder();
			// ID is always selected first, so each later column is written with a leading ", " and
			// no trailing comma needs trimming. It also provides the ID that the loaders read to
			// build new entities.
			sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			// A column is selected only when marked to load and not Dirty, the same test
			// LoadFromReader uses before reading it.
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}

			if (loadSpan.WarrantyExpirationDays.Load && loadSpan.WarrantyExpirationDays.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WarrantyExpirationDays);
			}

			if (loadSpan.WarrantyOtherEmail.Load && loadSpan.WarrantyOtherEmail.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WarrantyOtherEmail);
			}

			if (loadSpan.WarrantyDefaultInterval.Load && loadSpan.WarrantyDefaultInterval.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WarrantyDefaultInterval);
			}

			if (loadSpan.MaintenanceExpirationDays.Load && loadSpan.MaintenanceExpirationDays.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MaintenanceExpirationDays);
			}

			if (loadSpan.MaintenanceOtherEmail.Load && loadSpan.MaintenanceOtherEmail.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MaintenanceOtherEmail);
			}

			if (loadSpan.MaintenanceDefaultInterval.Load && loadSpan.MaintenanceDefaultInterval.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MaintenanceDefaultInterval);
			}

			if (loadSpan.LeaseExpirationDays.Load && loadSpan.LeaseExpirationDays.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LeaseExpirationDays);
			}

			if (loadSpan.LeaseOtherEmail.Load && loadSpan.LeaseOtherEmail.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LeaseOtherEmail);
			}

			if (loadSpan.LeaseDefaultInterval.Load && loadSpan.LeaseDefaultInterval.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LeaseDefaultInterval);
			}

			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			if (loadSpan.CustomFieldCollectionIdentifier.Load && loadSpan.CustomFieldCollectionIdentifier.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomFieldCollectionIdentifier);
			}

			if (loadSpan.AssociatedItemEnabled.Load && loadSpan.AssociatedItemEnabled.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedItemEnabled);
			}

			if (loadSpan.AssociatedItemRequired.Load && loadSpan.AssociatedItemRequired.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedItemRequired);
			}

			if (loadSpan.RequireWorkHistoryOnSave.Load && loadSpan.RequireWorkHistoryOnSave.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RequireWorkHistoryOnSave);
			}

			if (loadSpan.NotifyOnInitialSave.Load && loadSpan.NotifyOnInitialSave.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotifyOnInitialSave);
			}

			if (loadSpan.NotifyOnStatusChange.Load && loadSpan.NotifyOnStatusChange.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotifyOnStatusChange);
			}

			if (loadSpan.NotifyOnWorkHistoryAdded.Load && loadSpan.NotifyOnWorkHistoryAdded.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotifyOnWorkHistoryAdded);
			}

			if (loadSpan.OptionalFields.Load && loadSpan.OptionalFields.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OptionalFields);
			}

			if (loadSpan.AvailableAssociatedItemTypes.Load && loadSpan.AvailableAssociatedItemTypes.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableAssociatedItemTypes);
			}

			if (loadSpan.WarrantyWhoToNotify.Load && loadSpan.WarrantyWhoToNotify.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WarrantyWhoToNotify);
			}

			if (loadSpan.MaintenanceWhoToNotify.Load && loadSpan.MaintenanceWhoToNotify.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MaintenanceWhoToNotify);
			}

			if (loadSpan.LeaseWhoToNotify.Load && loadSpan.LeaseWhoToNotify.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LeaseWhoToNotify);
			}

			// A related entity contributes only its foreign-key column; the related table itself
			// is not joined here.
			if (loadSpan.DefaultStatus.Load && loadSpan.DefaultStatus.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultStatusIdentifier);
			}

			if (loadSpan.DefaultRelationshipImage.Load && loadSpan.DefaultRelationshipImage.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultRelationshipImageIdentifier);
			}

			return sql.ToString();
		}

		#endregion
		#region GetDuplicateEntity

		/// <summary>
		/// Looks for another row whose name matches the entity's name ignoring case, that is not
		/// pending deletion and has a different ID. Returns the first such row loaded with the
		/// given load span, or null when there is none.
		/// </summary>
		internal virtual ConfigurationItemType GetDuplicateEntity(ConfigurationItemType configurationItemType, ConfigurationItemTypeLoadSpan loadSpan)
		{
			//Validation.
			ValidateEntity(configurationItemType, "configurationItemType", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			//Execute the query.
			IDataReader reader = null;

			// The finished condition reads "ID != @identifier  AND LOWER([NAME]) = LOWER(@Name)
			// AND PENDING_DELETION != 1". The columns are unqualified, which works because this
			// query adds no joins.
			StringBuilder where = new StringBuilder();
			where.Append(DataDefinitionsBase.Identifier);
			where.Append(" != @identifier ");
			
			try
			{
				// Both parameters are added before GetReader runs, since the condition only names
				// them.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemType.Identifier);
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, configurationItemType.Name);
				where.Append(" AND LOWER(");
				where.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				where.Append(") = LOWER(@Name)");

				where.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = where.ToString();

				// Unlike the Load methods, this read has no deadlock retry; any SqlException
				// propagates.
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Only the first matching row is used, with its identifier taken from the ID
					// column.
					ConfigurationItemType returnVal = new ConfigurationItemType(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(returnVal, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Parameters are cleared and the reader is closed on every path, including when no
				// duplicate is found.
				DataAccessService.ClearParameters();
				if (reader != null) reader.Close();
			}
		}

		#endregion

		/// <summary>
		/// Initializes an instance of ConfigurationItemTypeProviderBase.
		/// </summary>
		protected ConfigurationItemTypeProviderBase()
		{
		}

	}
}
