/*
 * Maps AssetType entities to rows of the ASSET_TYPES table and back, building SQL text at run time
 * from each entity's load span. Reads flow from GetSelectStatement and GetColumnsToSelect into
 * GetReader, and LoadFromReader then copies each row into an entity. Get, Fill, the Load
 * overloads, LoadCollection, GetCollectionCount and GetDuplicateEntity are the entry points for
 * reading. Insert and Update write only the properties whose load-span state is Dirty, and Insert
 * stores the new identity value back on the entity. Every method shares the DataAccessService
 * parameter collection, so each one adds its parameters just before executing and clears them
 * afterwards. Insert, Update, the Load overloads, LoadCollection and GetCollectionCount retry
 * once, with a logged warning, when SQL Server reports error 1205.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Text;
	using System.Data.SqlClient;
	using Fenvolia.Data.Access;

	using Fenvolia;
	using Fenvolia.Data;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;
	using Fenvolia.cSupport;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;

	#endregion
	/// <summary>
	///	This abstract class provides the base for the AssetTypeProvider class.
	/// </summary>
	internal abstract class AssetTypeProviderBase : ProviderBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetTypeProviderBase"/> class.
		/// </summary>
		protected AssetTypeProviderBase()
		{
		}

		#endregion

		#region Methods

		#region DataDefinitions

		/// <summary>
		///	This class holds some constants to make database access easier
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region DataMap Constants

			/// <summary>
			///	The table name
			/// </summary>
			public const string Table = "ASSET_TYPES";

			/// <summary>
			///	The <see cref="AssetType.Identifier " /> property's associated column
			/// </summary>
			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			///	The <see cref="AssetType.Type " /> property's associated column
			/// </summary>
			public const string Type = "TYPE";
			/// <summary>
			/// TYPE is a fixed-length ANSI column of 50. It is also the column GetDuplicateEntity
			/// compares, ignoring case, to find another row with the same name.
			/// </summary>
			public static readonly ColumnInfo TypeColumn = new ColumnInfo("TYPE", ParameterType.AnsiStringFixedLength, 50);

			/// <summary>
			///	The <see cref="AssetType.IsPcAsset " /> property's associated column
			/// </summary>
			public const string IsPcAsset = "IS_PC_ASSET";
			/// <summary>
			/// Boolean columns such as this one are declared with size 1 and are bound straight
			/// from the entity's bool property in both Insert and Update.
			/// </summary>
			public static readonly ColumnInfo IsPcAssetColumn = new ColumnInfo("IS_PC_ASSET", ParameterType.Boolean, 1);

			/// <summary>
			///	The <see cref="AssetType.ScanID " /> property's associated column
			/// </summary>
			public const string ScanID = "SCAN_ID";
			public static readonly ColumnInfo ScanIDColumn = new ColumnInfo("SCAN_ID", ParameterType.AnsiStringFixedLength, 50);

			/// <summary>
			///	The <see cref="AssetType.ScanPassword " /> property's associated column
			/// </summary>
			public const string ScanPassword = "SCAN_PASSWORD";
			public static readonly ColumnInfo ScanPasswordColumn = new ColumnInfo("SCAN_PASSWORD", ParameterType.AnsiStringFixedLength, 50);

			/// <summary>
			///	The <see cref="AssetType.SnmpCommunityString " /> property's associated column
			/// </summary>
			public const string SnmpCommunityString = "SNMP_COMMUNITY";
			public static readonly ColumnInfo SnmpCommunityStringColumn = new ColumnInfo("SNMP_COMMUNITY", ParameterType.AnsiStringFixedLength, 64);

			/// <summary>
			///	The <see cref="AssetType.OptionalFields " /> property's associated column
			/// </summary>
			public const string OptionalFields = "OPTIONAL_FIELDS";
			/// <summary>
			/// Int32 columns carry size 4, the byte width of the type. LowUnitThreshold and the
			/// three who-to-notify columns further down are declared without a size.
			/// </summary>
			public static readonly ColumnInfo OptionalFieldsColumn = new ColumnInfo("OPTIONAL_FIELDS", ParameterType.Int32, 4);

			/// <summary>
			///	The <see cref="AssetType.CustomFieldCollectionID " /> property's associated column
			/// </summary>
			public const string CustomFieldCollectionID = "CUSTOM_FIELD_COLLECTION_ID";
			public static readonly ColumnInfo CustomFieldCollectionIDColumn = new ColumnInfo("CUSTOM_FIELD_COLLECTION_ID", ParameterType.Int32, 4);

			/// <summary>
			///	The <see cref="AssetType.WarrantyOtherEmail " /> property's associated column
			/// </summary>
			public const string WarrantyOtherEmail = "WARRANTY_OTHER_EMAIL";
			public static readonly ColumnInfo WarrantyOtherEmailColumn = new ColumnInfo("WARRANTY_OTHER_EMAIL", ParameterType.AnsiStringFixedLength, 50);

			/// <summary>
			///	The <see cref="AssetType.MaintenanceOtherEmail " /> property's associated column
			/// </summary>
			public const string MaintenanceOtherEmail = "MAINT_OTHER_EMAIL";
			public static readonly ColumnInfo MaintenanceOtherEmailColumn = new ColumnInfo("MAINT_OTHER_EMAIL", ParameterType.AnsiStringFixedLength, 50);

			/// <summary>
			///	The <see cref="AssetType.DefaultWarrantyInterval " /> property's associated column
			/// </summary>
			public const string DefaultWarrantyInterval = "DEF_WARRANTY_INTERVAL";
			public static readonly ColumnInfo DefaultWarrantyIntervalColumn = new ColumnInfo("DEF_WARRANTY_INTERVAL", ParameterType.Int32, 4);

			/// <summary>
			///	The <see cref="AssetType.DefaultMaintenanceInterval " /> property's associated column
			/// </summary>
			public const string DefaultMaintenanceInterval = "DEF_MAINT_INTERVAL";
			public static readonly ColumnInfo DefaultMaintenanceIntervalColumn = new ColumnInfo("DEF_MAINT_INTERVAL", ParameterType.Int32, 4);

			/// <summary>
			///	The <see cref="AssetType.WarrantyExpirationDays " /> property's associated column
			/// </summary>
			public const string WarrantyExpirationDays = "WARRANTY_EXIPRY_THRESH";
			public static readonly ColumnInfo WarrantyExpirationDaysColumn = new ColumnInfo("WARRANTY_EXIPRY_THRESH", ParameterType.Int32, 4);

			/// <summary>
			///	The <see cref="AssetType.MaintenanceExpirationDays " /> property's associated column
			/// </summary>
			public const string MaintenanceExpirationDays = "MAINT_EXPIRY_THRESH";
			public static readonly ColumnInfo MaintenanceExpirationDaysColumn = new ColumnInfo("MAINT_EXPIRY_THRESH", ParameterType.Int32, 4);

			/// <summary>
			///	The <see cref="AssetType.TrackWarranty " /> property's associated column
			/// </summary>
			public const string TrackWarranty = "TRACK_WARRANTY";
			public static readonly ColumnInfo TrackWarrantyColumn = new ColumnInfo("TRACK_WARRANTY", ParameterType.Boolean, 1);

			/// <summary>
			///	The <see cref="AssetType.TrackMaintenance " /> property's associated column
			/// </summary>
			public const string TrackMaintenance = "TRACK_MAINT";
			public static readonly ColumnInfo TrackMaintenanceColumn = new ColumnInfo("TRACK_MAINT", ParameterType.Boolean, 1);

			/// <summary>
			///	The <see cref="AssetType.PendingDeletion " /> property's associated column
			/// </summary>
			public const string PendingDeletion = "PENDING_DELETION";
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);

			/// <summary>
			///	The <see cref="AssetType.IsInventoryType " /> property's associated column
			/// </summary>
			public const string IsInventoryType = "IS_INVENTORY_TYPE";
			public static readonly ColumnInfo IsInventoryTypeColumn = new ColumnInfo("IS_INVENTORY_TYPE", ParameterType.Boolean, 1);

			/// <summary>
			///	The <see cref="AssetType.LowUnitOtherEmail " /> property's associated column
			/// </summary>
			public const string LowUnitOtherEmail = "LOW_UNIT_OTHER_EMAIL";
			public static readonly ColumnInfo LowUnitOtherEmailColumn = new ColumnInfo("LOW_UNIT_OTHER_EMAIL", ParameterType.AnsiStringFixedLength, 50);

			/// <summary>
			///	The <see cref="AssetType.LowUnitThreshold " /> property's associated column
			/// </summary>
			public const string LowUnitThreshold = "LOW_UNIT_THRESHOLD";
			/// <summary>
			/// This is the only Decimal column. LoadFromReader reads it with a 0.0M default, which
			/// matches the decimal property type.
			/// </summary>
			public static readonly ColumnInfo LowUnitThresholdColumn = new ColumnInfo("LOW_UNIT_THRESHOLD", ParameterType.Decimal);

			/// <summary>
			///	The <see cref="AssetType.MaintenanceWhoToNotify " /> property's associated column
			/// </summary>
			public const string MaintenanceWhoToNotify = "MAINT_WHO_TO_NOTIFY";
			/// <summary>
			/// The three who-to-notify columns store an enum as Int32. Insert and Update cast the
			/// property to int, and LoadFromReader casts the stored int back to
			/// AssetNotificationRecipient, so the enum's numeric values are what the table holds.
			/// </summary>
			public static readonly ColumnInfo MaintenanceWhoToNotifyColumn = new ColumnInfo("MAINT_WHO_TO_NOTIFY", ParameterType.Int32);

			/// <summary>
			///	The <see cref="AssetType.WarrantyWhoToNotify " /> property's associated column
			/// </summary>
			public const string WarrantyWhoToNotify = "WARRANTY_WHO_TO_NOTIFY";
			public static readonly ColumnInfo WarrantyWhoToNotifyColumn = new ColumnInfo("WARRANTY_WHO_TO_NOTIFY", ParameterType.Int32);

			/// <summary>
			///	The <see cref="AssetType.LowUnitWhoToNotify " /> property's associated column
			/// </summary>
			public const string LowUnitWhoToNotify = "LOW_UNIT_WHO_TO_NOTIFY";
			public static readonly ColumnInfo LowUnitWhoToNotifyColumn = new ColumnInfo("LOW_UNIT_WHO_TO_NOTIFY", ParameterType.Int32);

			#endregion
			#region ResolvePropertyName Method

			/// <summary>
			///	This method will resolve the passed in property name to a fully qualified property name.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value that states what property name to resolve.</param>
			/// <param name="tableAlias">The table alias to use if diffrent from the underlying table name.</param>
			/// <returns>A fully qualified property name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name. The result is the text
				// EntityQuery splices into WHERE and ORDER BY clauses through the delegate that
				// GetSelectStatement and GetCollectionCount build around this method.
				if ( string.IsNullOrEmpty(tableAlias) ) { tableAlias = Table; }

				// The prefix is built once and shared by every branch, for example "ASSET_TYPES."
				// or, with alias "t", "t.".
				string fullPropertyNaming = tableAlias + ".";

				// A branch matches when the value is exactly the property name, or the name
				// followed by a space, such as a sort direction. With no alias, "Type DESC"
				// becomes "ASSET_TYPES.TYPE DESC". Requiring the space keeps "TypeX" from matching
				// "Type". The first matching branch wins, and the value must start with the name,
				// so leading blanks fall through to the exception. A null value throws
				// NullReferenceException at Equals.
				if ( valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ") )
				{
					// Replace swaps every occurrence of the property name in the value for the
					// qualified column name, not only the leading one.
					return valueContainingPropertyName.Replace("Identifier", fullPropertyNaming + Identifier);
				}
				else if ( valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type ") )
				{
					return valueContainingPropertyName.Replace("Type", fullPropertyNaming + Type);
				}
				else if ( valueContainingPropertyName.Equals("IsPcAsset") || valueContainingPropertyName.StartsWith("IsPcAsset ") )
				{
					return valueContainingPropertyName.Replace("IsPcAsset", fullPropertyNaming + IsPcAsset);
				}
				else if ( valueContainingPropertyName.Equals("ScanID") || valueContainingPropertyName.StartsWith("ScanID ") )
				{
					return valueContainingPropertyName.Replace("ScanID", fullPropertyNaming + ScanID);
				}
				else if ( valueContainingPropertyName.Equals("ScanPassword") || valueContainingPropertyName.StartsWith("ScanPassword ") )
				{
					return valueContainingPropertyName.Replace("ScanPassword", fullPropertyNaming + ScanPassword);
				}
				else if ( valueContainingPropertyName.Equals("SnmpCommunityString") || valueContainingPropertyName.StartsWith("SnmpCommunityString ") )
				{
					// Property and column names differ here, SnmpCommunityString versus
					// SNMP_COMMUNITY, so sort and filter text must pass through this method to
					// reach the right column.
					return valueContainingPropertyName.Replace("SnmpCommunityString", fullPropertyNaming + SnmpCommunityString);
				}
				else if ( valueContainingPropertyName.Equals("OptionalFields") || valueContainingPropertyName.StartsWith("OptionalFields ") )
				{
					return valueContainingPropertyName.Replace("OptionalFields", fullPropertyNaming + OptionalFields);
				}
				else if ( valueContainingPropertyName.Equals("CustomFieldCollectionID") || valueContainingPropertyName.StartsWith("CustomFieldCollectionID ") )
				{
					return valueContainingPropertyName.Replace("CustomFieldCollectionID", fullPropertyNaming + CustomFieldCollectionID);
				}
				else if ( valueContainingPropertyName.Equals("WarrantyOtherEmail") || valueContainingPropertyName.StartsWith("WarrantyOtherEmail ") )
				{
					return valueContainingPropertyName.Replace("WarrantyOtherEmail", fullPropertyNaming + WarrantyOtherEmail);
				}
				else if ( valueContainingPropertyName.Equals("MaintenanceOtherEmail") || valueContainingPropertyName.StartsWith("MaintenanceOtherEmail ") )
				{
					return valueContainingPropertyName.Replace("MaintenanceOtherEmail", fullPropertyNaming + MaintenanceOtherEmail);
				}
				else if ( valueContainingPropertyName.Equals("DefaultWarrantyInterval") || valueContainingPropertyName.StartsWith("DefaultWarrantyInterval ") )
				{
					return valueContainingPropertyName.Replace("DefaultWarrantyInterval", fullPropertyNaming + DefaultWarrantyInterval);
				}
				else if ( valueContainingPropertyName.Equals("DefaultMaintenanceInterval") || valueContainingPropertyName.StartsWith("DefaultMaintenanceInterval ") )
				{
					return valueContainingPropertyName.Replace("DefaultMaintenanceInterval", fullPropertyNaming + DefaultMaintenanceInterval);
				}
				else if ( valueContainingPropertyName.Equals("WarrantyExpirationDays") || valueContainingPropertyName.StartsWith("WarrantyExpirationDays ") )
				{
					return valueContainingPropertyName.Replace("WarrantyExpirationDays", fullPropertyNaming + WarrantyExpirationDays);
				}
				else if ( valueContainingPropertyName.Equals("MaintenanceExpirationDays") || valueContainingPropertyName.StartsWith("MaintenanceExpirationDays ") )
				{
					return valueContainingPropertyName.Replace("MaintenanceExpirationDays", fullPropertyNaming + MaintenanceExpirationDays);
				}
				else if ( valueContainingPropertyName.Equals("TrackWarranty") || valueContainingPropertyName.StartsWith("TrackWarranty ") )
				{
					return valueContainingPropertyName.Replace("TrackWarranty", fullPropertyNaming + TrackWarranty);
				}
				else if ( valueContainingPropertyName.Equals("TrackMaintenance") || valueContainingPropertyName.StartsWith("TrackMaintenance ") )
				{
					return valueContainingPropertyName.Replace("TrackMaintenance", fullPropertyNaming + TrackMaintenance);
				}
				else if ( valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion ") )
				{
					return valueContainingPropertyName.Replace("PendingDeletion", fullPropertyNaming + PendingDeletion);
				}
				else if ( valueContainingPropertyName.Equals("IsInventoryType") || valueContainingPropertyName.StartsWith("IsInventoryType ") )
				{
					return valueContainingPropertyName.Replace("IsInventoryType", fullPropertyNaming + IsInventoryType);
				}
				else if ( valueContainingPropertyName.Equals("LowUnitOtherEmail") || valueContainingPropertyName.StartsWith("LowUnitOtherEmail ") )
				{
					return valueContainingPropertyName.Replace("LowUnitOtherEmail", fullPropertyNaming + LowUnitOtherEmail);
				}
				else if ( valueContainingPropertyName.Equals("LowUnitThreshold") || valueContainingPropertyName.StartsWith("LowUnitThreshold ") )
				{
					return valueContainingPropertyName.Replace("LowUnitThreshold", fullPropertyNaming + LowUnitThreshold);
				}
				else if ( valueContainingPropertyName.Equals("MaintenanceWhoToNotify") || valueContainingPropertyName.StartsWith("MaintenanceWhoToNotify ") )
				{
					return valueContainingPropertyName.Replace("MaintenanceWhoToNotify", fullPropertyNaming + MaintenanceWhoToNotify);
				}
				else if ( valueContainingPropertyName.Equals("WarrantyWhoToNotify") || valueContainingPropertyName.StartsWith("WarrantyWhoToNotify ") )
				{
					return valueContainingPropertyName.Replace("WarrantyWhoToNotify", fullPropertyNaming + WarrantyWhoToNotify);
				}
				else if ( valueContainingPropertyName.Equals("LowUnitWhoToNotify") || valueContainingPropertyName.StartsWith("LowUnitWhoToNotify ") )
				{
					return valueContainingPropertyName.Replace("LowUnitWhoToNotify", fullPropertyNaming + LowUnitWhoToNotify);
				}
				else
				{
					// Any value whose leading word is not one of the listed property names, such
					// as "Name DESC", ends here. Text naming an unknown property therefore raises
					// NotSupportedException instead of reaching the SQL statement unresolved.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			#endregion
		}

		#endregion
		#region AssetType

		/// <summary>
		///	This method will get a AssetType by its primary key(s) and return it as an entity of type <see cref="AssetType "/>
		/// </summary>
		/// <param name="loadSpan">A bitwise flag of properties to load.</param>
		/// <param name="identifier">Identifier</param>
		/// <returns>A <see cref="AssetType "/> instance.</returns>
		internal virtual AssetType Get
		(
			int identifier,
			Entities.LoadSpans.AssetTypeLoadSpan loadSpan
		)
		{
			// Both arguments are checked by base-provider helpers before any database work starts.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A new entity holding only the key and the requested span is created and then filled
			// in place. Load throws EntryNotFoundException when no row has that ID, so this method
			// never returns null for an absent key.
			AssetType assetType = new AssetType(identifier, loadSpan);
			return Load(assetType);
		}

		/// <summary>
		///	This method Refills a AssetType instance by its key from the data store.
		/// </summary>
		/// <param name="assetType">The AssetType instance to refill.</param>
		internal virtual void Fill(Entities.Generated.AssetTypeBase assetType)
		{
			// Loads by the entity's current Identifier and load span into the same instance. The
			// returned reference is ignored because it is the object passed in. An absent row
			// surfaces as EntryNotFoundException.
			this.Load(assetType);
		}

		/// <summary>
		/// This method will insert the instance of AssetType into the data source.
		/// </summary>
		/// <param name="assetType">The AssetType to insert.</param>
		internal virtual void Insert(AssetType assetType)
		{
			// The public entry point allows one retry on a deadlock. The private overload passes
			// false on its second attempt, so the retry cannot repeat.
			Insert(assetType, true);
		}

		/// <summary>
		/// This method will insert the instance of AssetType into the data source.
		/// </summary>
		/// <param name="assetType">The AssetType to insert.</param>
		/// <param name="reTryOnSqlException">True to retry on sql exception (deadlock); otherwise, false.</param>
		private void Insert(AssetType assetType, bool reTryOnSqlException)
		{
			#region Parameter Validation

			// The entity and its load span are validated before any parameter is added to the
			// shared collection.
			ValidateEntity(assetType, "assetType", false);
			ValidateLoadSpan(assetType.LoadSpan, "assetType.LoadSpan");

			#endregion

			// Stays 0 unless the output parameter is read back after a successful execute.
			int identifier = 0;

			try
			{
				// The statement text and the matching parameters in the shared DataAccessService
				// collection are built side by side. The parameters must stay in place until
				// Execute runs.
				StringBuilder sqlStatement = new StringBuilder("INSERT INTO ASSET_TYPES");

				// Only properties whose load-span state is Dirty become columns; every other
				// column is left to the table's defaults. With only Type and IsPcAsset dirty, the
				// text becomes INSERT INTO ASSET_TYPES ([TYPE],[IS_PC_ASSET]) VALUES
				// (@Type,@IsPcAsset), followed by the identity clause added further down.
				if (assetType.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");
					// The column list and the VALUES list are built in step, so the nth column
					// always pairs with the nth parameter.
					StringBuilder parameters = new StringBuilder(" VALUES (");

					if ( assetType.LoadSpan.Type.State == LoadSpanState.Dirty )
					{
						// A null string is bound as DBNull.Value so the column receives SQL NULL.
						// The same pattern repeats for every string column in this method.
						if (assetType.Type == null)
						{
							DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, DBNull.Value);
						} 
						else 
						{    

							DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, assetType.Type);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Type);
						parameters.Append("@Type,");
					}

					if ( assetType.LoadSpan.IsPcAsset.State == LoadSpanState.Dirty )
					{
						// Value-type properties such as bools, ints and the decimal are bound
						// directly, with no null check.
						DataAccessService.AddParameter("@IsPcAsset", DataDefinitionsBase.IsPcAssetColumn, assetType.IsPcAsset);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsPcAsset);
						parameters.Append("@IsPcAsset,");
					}

					if ( assetType.LoadSpan.ScanID.State == LoadSpanState.Dirty )
					{
						if (assetType.ScanID == null)
						{
							DataAccessService.AddParameter("@ScanID", DataDefinitionsBase.ScanIDColumn, DBNull.Value);
						} 
						else 
						{    

							DataAccessService.AddParameter("@ScanID", DataDefinitionsBase.ScanIDColumn, assetType.ScanID);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.ScanID);
						parameters.Append("@ScanID,");
					}

					if ( assetType.LoadSpan.ScanPassword.State == LoadSpanState.Dirty )
					{
						if (assetType.ScanPassword == null)
						{
							DataAccessService.AddParameter("@ScanPassword", DataDefinitionsBase.ScanPasswordColumn, DBNull.Value);
						} 
						else 
						{    

							DataAccessService.AddParameter("@ScanPassword", DataDefinitionsBase.ScanPasswordColumn, assetType.ScanPassword);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.ScanPassword);
						parameters.Append("@ScanPassword,");
					}

					if ( assetType.LoadSpan.SnmpCommunityString.State == LoadSpanState.Dirty )
					{
						if (assetType.SnmpCommunityString == null)
						{
							DataAccessService.AddParameter("@SnmpCommunityString", DataDefinitionsBase.SnmpCommunityStringColumn, DBNull.Value);
						} 
						else 
						{    

							DataAccessService.AddParameter("@SnmpCommunityString", DataDefinitionsBase.SnmpCommunityStringColumn, assetType.SnmpCommunityString);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.SnmpCommunityString);
						parameters.Append("@SnmpCommunityString,");
					}

					if ( assetType.LoadSpan.OptionalFields.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@OptionalFields", DataDefinitionsBase.OptionalFieldsColumn, assetType.OptionalFields);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.OptionalFields);
						parameters.Append("@OptionalFields,");
					}

					if ( assetType.LoadSpan.CustomFieldCollectionID.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@CustomFieldCollectionID", DataDefinitionsBase.CustomFieldCollectionIDColumn, assetType.CustomFieldCollectionID);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.CustomFieldCollectionID);
						parameters.Append("@CustomFieldCollectionID,");
					}

					if ( assetType.LoadSpan.WarrantyOtherEmail.State == LoadSpanState.Dirty )
					{
						if (assetType.WarrantyOtherEmail == null)
						{
							DataAccessService.AddParameter("@WarrantyOtherEmail", DataDefinitionsBase.WarrantyOtherEmailColumn, DBNull.Value);
						} 
						else 
						{    

							DataAccessService.AddParameter("@WarrantyOtherEmail", DataDefinitionsBase.WarrantyOtherEmailColumn, assetType.WarrantyOtherEmail);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.WarrantyOtherEmail);
						parameters.Append("@WarrantyOtherEmail,");
					}

					if ( assetType.LoadSpan.MaintenanceOtherEmail.State == LoadSpanState.Dirty )
					{
						if (assetType.MaintenanceOtherEmail == null)
						{
							DataAccessService.AddParameter("@MaintenanceOtherEmail", DataDefinitionsBase.MaintenanceOtherEmailColumn, DBNull.Value);
						} 
						else 
						{    

							DataAccessService.AddParameter("@MaintenanceOtherEmail", DataDefinitionsBase.MaintenanceOtherEmailColumn, assetType.MaintenanceOtherEmail);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.MaintenanceOtherEmail);
						parameters.Append("@MaintenanceOtherEmail,");
					}

					if ( assetType.LoadSpan.DefaultWarrantyInterval.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@DefaultWarrantyInterval", DataDefinitionsBase.DefaultWarrantyIntervalColumn, assetType.DefaultWarrantyInterval);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.DefaultWarrantyInterval);
						parameters.Append("@DefaultWarrantyInterval,");
					}

					if ( assetType.LoadSpan.DefaultMaintenanceInterval.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@DefaultMaintenanceInterval", DataDefinitionsBase.DefaultMaintenanceIntervalColumn, assetType.DefaultMaintenanceInterval);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.DefaultMaintenanceInterval);
						parameters.Append("@DefaultMaintenanceInterval,");
					}

					if ( assetType.LoadSpan.WarrantyExpirationDays.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@WarrantyExpirationDays", DataDefinitionsBase.WarrantyExpirationDaysColumn, assetType.WarrantyExpirationDays);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.WarrantyExpirationDays);
						parameters.Append("@WarrantyExpirationDays,");
					}

					if ( assetType.LoadSpan.MaintenanceExpirationDays.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@MaintenanceExpirationDays", DataDefinitionsBase.MaintenanceExpirationDaysColumn, assetType.MaintenanceExpirationDays);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.MaintenanceExpirationDays);
						parameters.Append("@MaintenanceExpirationDays,");
					}

					if ( assetType.LoadSpan.TrackWarranty.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@TrackWarranty", DataDefinitionsBase.TrackWarrantyColumn, assetType.TrackWarranty);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.TrackWarranty);
						parameters.Append("@TrackWarranty,");
					}

					if ( assetType.LoadSpan.TrackMaintenance.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@TrackMaintenance", DataDefinitionsBase.TrackMaintenanceColumn, assetType.TrackMaintenance);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.TrackMaintenance);
						parameters.Append("@TrackMaintenance,");
					}

					if ( assetType.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, assetType.PendingDeletion);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						parameters.Append("@PendingDeletion,");
					}

					if ( assetType.LoadSpan.IsInventoryType.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@IsInventoryType", DataDefinitionsBase.IsInventoryTypeColumn, assetType.IsInventoryType);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsInventoryType);
						parameters.Append("@IsInventoryType,");
					}

					if ( assetType.LoadSpan.LowUnitOtherEmail.State == LoadSpanState.Dirty )
					{
						if (assetType.LowUnitOtherEmail == null)
						{
							DataAccessService.AddParameter("@LowUnitOtherEmail", DataDefinitionsBase.LowUnitOtherEmailColumn, DBNull.Value);
						} 
						else 
						{    

							DataAccessService.AddParameter("@LowUnitOtherEmail", DataDefinitionsBase.LowUnitOtherEmailColumn, assetType.LowUnitOtherEmail);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.LowUnitOtherEmail);
						parameters.Append("@LowUnitOtherEmail,");
					}

					if ( assetType.LoadSpan.LowUnitThreshold.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@LowUnitThreshold", DataDefinitionsBase.LowUnitThresholdColumn, assetType.LowUnitThreshold);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.LowUnitThreshold);
						parameters.Append("@LowUnitThreshold,");
					}

					if ( assetType.LoadSpan.MaintenanceWhoToNotify.State == LoadSpanState.Dirty )
					{
						// The enum is bound as its underlying int.
						DataAccessService.AddParameter("@MaintenanceWhoToNotify", DataDefinitionsBase.MaintenanceWhoToNotifyColumn, (int)assetType.MaintenanceWhoToNotify);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.MaintenanceWhoToNotify);
						parameters.Append("@MaintenanceWhoToNotify,");
					}

					if ( assetType.LoadSpan.WarrantyWhoToNotify.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@WarrantyWhoToNotify", DataDefinitionsBase.WarrantyWhoToNotifyColumn, (int)assetType.WarrantyWhoToNotify);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.WarrantyWhoToNotify);
						parameters.Append("@WarrantyWhoToNotify,");
					}

					if ( assetType.LoadSpan.LowUnitWhoToNotify.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@LowUnitWhoToNotify", DataDefinitionsBase.LowUnitWhoToNotifyColumn, (int)assetType.LowUnitWhoToNotify);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.LowUnitWhoToNotify);
						parameters.Append("@LowUnitWhoToNotify,");
					}

					// Each column and each parameter was appended with a trailing comma. These two
					// removals drop the last comma before the lists are closed.
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					parameters.Remove(parameters.Length - 1, 1);

					parameters.Append(")");
					sqlStatement.Append(")");
					// The parameter list is appended after both closing parentheses, so the
					// statement reads (columns) VALUES (parameters).
					sqlStatement.Append(parameters.ToString());
				}
				else
				{
					// With nothing dirty, the row is created from column defaults alone.
					sqlStatement.Append(" DEFAULT VALUES");
				}

				// This Int32 output parameter of size 4 receives the new row's key.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// This runs in the same batch as the INSERT. SCOPE_IDENTITY returns the identity
				// value generated in this scope, so an identity generated by a trigger is not
				// picked up.
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());

				// The output value is read after Execute. The parameters are still present at this
				// point because the finally block runs only afterwards.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch ( SqlException sqlException )
			{
				// 1205 is the SQL Server error number for a transaction chosen as deadlock victim.
				// Only that number triggers a retry, and only on the first attempt. Any other
				// SqlException, and a second 1205, is rethrown unchanged.
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish($"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

					// Clear the parameters because the collection still contains values
					// from the last insert and this will cause an exception.
					DataAccessService.ClearParameters();

					// The retry rebuilds the statement, re-adds every parameter and calls
					// SetIdentifier itself on success.
					this.Insert(assetType, false);
					// Returning here skips the SetIdentifier at the end of the method, which would
					// otherwise overwrite the key the retry just stored with 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// This runs on success, on rethrow and after a retry, leaving the shared
				// collection empty for the next caller.
				DataAccessService.ClearParameters();
			}

			// This sits outside the try, so the key is stored only when both the INSERT and the
			// output read completed. A rethrown exception leaves the identifier unset.
			assetType.SetIdentifier(identifier);
		}

		/// <summary>
		/// This method will Update the instance of AssetType in the data source.
		/// </summary>
		/// <param name="assetType">The AssetType to Update.</param>
		internal virtual void Update(AssetType assetType)
		{
			// Same one-retry scheme as Insert.
			Update(assetType, true);
		}

		/// <summary>
		/// This method will Update the instance of AssetType in the data source.
		/// </summary>
		/// <param name="assetType">The AssetType to Update.</param>
		/// <param name="reTryOnSqlException">True to retry on sql exception (deadlock); otherwise, false.</param>
		private void Update(AssetType assetType, bool reTryOnSqlException)
		{
			#region Parameter Validation

			ValidateEntity(assetType, "assetType");
			ValidateLoadSpan(assetType.LoadSpan, "assetType.LoadSpan");

			#endregion

			// When no base property is dirty, the method returns without touching the database or
			// the parameter collection.
			if ( !assetType.LoadSpan.IsBaseDirty ) { return; }

			// Each dirty property adds a "[COLUMN] = @Param," fragment. With Type and
			// TrackWarranty dirty, the final text is UPDATE ASSET_TYPES SET [TYPE] =
			// @Type,[TRACK_WARRANTY] = @TrackWarranty WHERE ID = @identifier.
			StringBuilder sqlStatement = new StringBuilder("UPDATE ASSET_TYPES SET ");

			try
			{
				if ( assetType.LoadSpan.Type.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, assetType.Type);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
				}

				if ( assetType.LoadSpan.IsPcAsset.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@IsPcAsset", DataDefinitionsBase.IsPcAssetColumn, assetType.IsPcAsset);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsPcAsset, " = @IsPcAsset,");
				}

				if ( assetType.LoadSpan.ScanID.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@ScanID", DataDefinitionsBase.ScanIDColumn, assetType.ScanID);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScanID, " = @ScanID,");
				}

				if ( assetType.LoadSpan.ScanPassword.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@ScanPassword", DataDefinitionsBase.ScanPasswordColumn, assetType.ScanPassword);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScanPassword, " = @ScanPassword,");
				}

				if ( assetType.LoadSpan.SnmpCommunityString.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@SnmpCommunityString", DataDefinitionsBase.SnmpCommunityStringColumn, assetType.SnmpCommunityString);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SnmpCommunityString, " = @SnmpCommunityString,");
				}

				if ( assetType.LoadSpan.OptionalFields.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@OptionalFields", DataDefinitionsBase.OptionalFieldsColumn, assetType.OptionalFields);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OptionalFields, " = @OptionalFields,");
				}

				if ( assetType.LoadSpan.CustomFieldCollectionID.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@CustomFieldCollectionID", DataDefinitionsBase.CustomFieldCollectionIDColumn, assetType.CustomFieldCollectionID);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomFieldCollectionID, " = @CustomFieldCollectionID,");
				}

				if ( assetType.LoadSpan.WarrantyOtherEmail.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@WarrantyOtherEmail", DataDefinitionsBase.WarrantyOtherEmailColumn, assetType.WarrantyOtherEmail);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarrantyOtherEmail, " = @WarrantyOtherEmail,");
				}

				if ( assetType.LoadSpan.MaintenanceOtherEmail.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@MaintenanceOtherEmail", DataDefinitionsBase.MaintenanceOtherEmailColumn, assetType.MaintenanceOtherEmail);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaintenanceOtherEmail, " = @MaintenanceOtherEmail,");
				}

				if ( assetType.LoadSpan.DefaultWarrantyInterval.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@DefaultWarrantyInterval", DataDefinitionsBase.DefaultWarrantyIntervalColumn, assetType.DefaultWarrantyInterval);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultWarrantyInterval, " = @DefaultWarrantyInterval,");
				}

				if ( assetType.LoadSpan.DefaultMaintenanceInterval.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@DefaultMaintenanceInterval", DataDefinitionsBase.DefaultMaintenanceIntervalColumn, assetType.DefaultMaintenanceInterval);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultMaintenanceInterval, " = @DefaultMaintenanceInterval,");
				}

				if ( assetType.LoadSpan.WarrantyExpirationDays.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@WarrantyExpirationDays", DataDefinitionsBase.WarrantyExpirationDaysColumn, assetType.WarrantyExpirationDays);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarrantyExpirationDays, " = @WarrantyExpirationDays,");
				}

				if ( assetType.LoadSpan.MaintenanceExpirationDays.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@MaintenanceExpirationDays", DataDefinitionsBase.MaintenanceExpirationDaysColumn, assetType.MaintenanceExpirationDays);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaintenanceExpirationDays, " = @MaintenanceExpirationDays,");
				}

				if ( assetType.LoadSpan.TrackWarranty.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@TrackWarranty", DataDefinitionsBase.TrackWarrantyColumn, assetType.TrackWarranty);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.TrackWarranty, " = @TrackWarranty,");
				}

				if ( assetType.LoadSpan.TrackMaintenance.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@TrackMaintenance", DataDefinitionsBase.TrackMaintenanceColumn, assetType.TrackMaintenance);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.TrackMaintenance, " = @TrackMaintenance,");
				}

				if ( assetType.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, assetType.PendingDeletion);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				if ( assetType.LoadSpan.IsInventoryType.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@IsInventoryType", DataDefinitionsBase.IsInventoryTypeColumn, assetType.IsInventoryType);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsInventoryType, " = @IsInventoryType,");
				}

				if ( assetType.LoadSpan.LowUnitOtherEmail.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@LowUnitOtherEmail", DataDefinitionsBase.LowUnitOtherEmailColumn, assetType.LowUnitOtherEmail);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LowUnitOtherEmail, " = @LowUnitOtherEmail,");
				}

				if ( assetType.LoadSpan.LowUnitThreshold.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@LowUnitThreshold", DataDefinitionsBase.LowUnitThresholdColumn, assetType.LowUnitThreshold);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LowUnitThreshold, " = @LowUnitThreshold,");
				}

				if ( assetType.LoadSpan.MaintenanceWhoToNotify.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@MaintenanceWhoToNotify", DataDefinitionsBase.MaintenanceWhoToNotifyColumn, (int)assetType.MaintenanceWhoToNotify);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaintenanceWhoToNotify, " = @MaintenanceWhoToNotify,");
				}

				if ( assetType.LoadSpan.WarrantyWhoToNotify.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@WarrantyWhoToNotify", DataDefinitionsBase.WarrantyWhoToNotifyColumn, (int)assetType.WarrantyWhoToNotify);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarrantyWhoToNotify, " = @WarrantyWhoToNotify,");
				}

				if ( assetType.LoadSpan.LowUnitWhoToNotify.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@LowUnitWhoToNotify", DataDefinitionsBase.LowUnitWhoToNotifyColumn, (int)assetType.LowUnitWhoToNotify);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LowUnitWhoToNotify, " = @LowUnitWhoToNotify,");
				}

				// Drops the trailing comma of the last SET fragment before the WHERE clause is
				// appended.
				sqlStatement.Remove(sqlStatement.Length - 1, 1);
				sqlStatement.Append(" WHERE ID = @identifier");

				// The key is bound after the SET parameters and is used only in the WHERE clause.
				// Only rows whose ID equals the entity's Identifier are updated.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetType.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			catch ( SqlException sqlException )
			{
				// Same rule as Insert: one retry, on 1205 only. No return follows the retry
				// because nothing after the try block runs except the finally clean-up.
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish($"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

					// Clear the parameters because the collection still contains values
					// from the last update and this will cause an exception.
					DataAccessService.ClearParameters();

					this.Update(assetType, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

		}
	    
		/// <summary>
		///	This method will load an entity's property values from the sub classes table
		/// </summary>
		/// <param name="assetType">The AssetType instance to populate.</param>
		/// <returns>The populated <see cref="AssetType "/> instance.</returns>
		protected AssetType Load(Entities.Generated.AssetTypeBase assetType)
		{
			#region Parameter Validation

			ValidateEntity(assetType, "assetType");

			#endregion

			// The key filter is written as a custom WHERE condition qualified with the table name.
			// Its value comes from the @identifier parameter added below.
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = $"{DataDefinitionsBase.Table}.{DataDefinitionsBase.Identifier} = @identifier";

			try
			{
				
				// The parameter is added to the shared collection before GetReader executes. The
				// private Load overload does not clear parameters on retry, so this binding is
				// still in place if the select runs a second time.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetType.Identifier);

				return Load(assetType, entityQuery);
			}
			finally
			{
				// Clears the binding whether the read succeeds or throws, so later statements do
				// not inherit @identifier.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///	This method will load an entity's property values from the database
		/// </summary>
		/// <param name="assetType">The AssetType instance to populate.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <returns>The populated <see cref="AssetType "/> instance.</returns>
		protected AssetType Load(Entities.Generated.AssetTypeBase assetType, EntityQuery entityQuery)
		{
			// Defaults to allowing one deadlock retry.
			return Load(assetType, entityQuery, true);
		}

		/// <summary>
		///	This method will load an entity's property values from the database
		/// </summary>
		/// <param name="assetType">The AssetType instance to populate.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <param name="reTryOnSqlException">True to retry on sql exception (deadlock); otherwise, false.</param>
		/// <returns>The populated <see cref="AssetType "/> instance.</returns>
		private AssetType Load(Entities.Generated.AssetTypeBase assetType, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			#region Parameter Validation

			ValidateEntity(assetType, "assetType");

			#endregion

			IDataReader reader = null;

			try
			{
				// Uses the entity's own load span, so the column list depends on which properties
				// it requests and which are already dirty.
				reader = this.GetReader(assetType.LoadSpan, entityQuery);

				// Only the first row is read; any further rows are ignored. A null reader and an
				// empty result both lead to the exception below.
				if ( reader != null && reader.Read() )
				{
					// The cast to AssetType throws InvalidCastException if the instance is some
					// other subclass of AssetTypeBase.
					return LoadFromReader((AssetType)assetType, reader);
				}
				else
				{
					// The load-span overload returns null when no row matches, but this overload
					// treats that case as an error and attaches the key under "Identifier".
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", assetType.Identifier.ToString());

					throw entryNotFoundException;
				}
			}
			catch ( SqlException sqlException )
			{
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish($"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

					// Make sure that the reader is closed before we try again.
					if ( reader != null ) { reader.Close(); }

					// The reader from the failed attempt is closed just before this call, so it is
					// released before the retry opens its own. Passing false means a second 1205
					// is rethrown.
					return this.Load(assetType, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every path. On the retry path, this is the reader from the
				// failed attempt, which was already closed in the catch.
				if ( reader != null ) { reader.Close(); }
			}
		}

		/// <summary>
		///	This method will load an entity's property values from the database
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <returns>The populated <see cref="AssetType "/> instance.</returns>
		protected AssetType Load
		(
			Entities.LoadSpans.AssetTypeLoadSpan loadSpan,
			EntityQuery entityQuery
		)
		{
			// Defaults to allowing one deadlock retry.
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		///	This method will load an entity's property values from the database
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <param name="reTryOnSqlException">True to retry on sql exception (deadlock); otherwise, false.</param>
		/// <returns>The populated <see cref="AssetType "/> instance.</returns>
		private AssetType Load
		(
			Entities.LoadSpans.AssetTypeLoadSpan loadSpan,
			EntityQuery entityQuery,
			bool reTryOnSqlException
		)
		{
			#region Parameter Validation

			ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				// Returns the first row only, or null when the query matches nothing. This is the
				// finder-style counterpart of the entity overload, which throws instead.
				if ( reader != null && reader.Read() )
				{
					// The key is read from the ID column, which GetColumnsToSelect always
					// includes; 0 is the fallback given to the helper.
					return LoadFromReader(new AssetType(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch ( SqlException sqlException )
			{
				if ( reTryOnSqlException  && sqlException.Number == 1205)
				{
					LoggingManager.Publish($"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

					// Make sure that the reader is closed before we try again.
					if ( reader != null ) { reader.Close(); }
					
					// Retries with false, so a second deadlock is rethrown.
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if ( reader != null ) { reader.Close(); }
			}
		}

		/// <summary>
		///	This method will get a collection of AssetType instances.
		/// </summary>
		/// <param name="loadSpan">A AssetTypeLoadSpan that specify what properties to load.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <returns>A <see cref="Entities.Collections.AssetTypeCollection"/> instance.</returns>
		protected virtual Entities.Collections.AssetTypeCollection LoadCollection
		(
			Entities.LoadSpans.AssetTypeLoadSpan loadSpan,
			EntityQuery entityQuery
		)
		{
			// A supplied query brings its own SqlTimeout. With no query, the timeout is 30, the
			// same value the two-argument GetReader uses.
			if (null != entityQuery)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		///	This method will get a collection of AssetType instances.
		/// </summary>
		/// <param name="loadSpan">A AssetTypeLoadSpan that specify what properties to load.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <param name="commandTimeout">Command timeout.</param>
		/// <returns>A <see cref="Entities.Collections.AssetTypeCollection"/> instance.</returns>
		protected virtual Entities.Collections.AssetTypeCollection LoadCollection
		(
			Entities.LoadSpans.AssetTypeLoadSpan loadSpan,
			EntityQuery entityQuery,
			int commandTimeout
		)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		///	This method will get a collection of AssetType instances.
		/// </summary>
		/// <param name="loadSpan">A AssetTypeLoadSpan that specify what properties to load.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <param name="commandTimeout">Command timeout.</param>
		/// <param name="reTryOnSqlException">True to retry on sql exception (deadlock); otherwise, false.</param>
		/// <returns>A <see cref="Entities.Collections.AssetTypeCollection"/> instance.</returns>
		private Entities.Collections.AssetTypeCollection LoadCollection
		(
			Entities.LoadSpans.AssetTypeLoadSpan loadSpan,
			EntityQuery entityQuery,
			int commandTimeout,
			bool reTryOnSqlException
		)
		{
			#region Parameter Validation

			ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

			IDataReader reader = null;
			// The collection is created before the try, so an empty result returns an empty
			// collection rather than null.
			Entities.Collections.AssetTypeCollection assetTypeCollection = new Entities.Collections.AssetTypeCollection();
			
			try
			{
				// Unlike the Load overloads, this call passes the chosen commandTimeout through to
				// the reader.
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// The first Read happens here, so the do-while below can process that row before
				// advancing.
				if ( reader != null && reader.Read() )
				{
					// IsLoading is true only while rows are being added. It is not touched at all
					// when the reader has no rows.
					assetTypeCollection.IsLoading = true;

					Entities.AssetType assetType = null;

					do
					{
						// Each row gets a new entity keyed by its ID column, filled by
						// LoadFromReader and added in reader order. The collection therefore keeps
						// the ORDER BY or RowNum order of the query.
						assetType = new Entities.AssetType(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						assetTypeCollection.Add(this.LoadFromReader(assetType, reader));
					}
					while ( reader.Read() );

					assetTypeCollection.IsLoading = false;
				}

				return assetTypeCollection;
			}
			catch ( SqlException sqlException )
			{
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish($"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{Environment.NewLine}{ExceptionManager.BuildMessage(sqlException)}", LogEntryLevel.Warning);

					// Make sure that the reader is closed before we try again.
					if ( reader != null ) { reader.Close(); }

					// The retry builds a fresh collection with the same timeout. Rows added before
					// the deadlock stay in the collection that is dropped.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if ( reader != null ) { reader.Close(); }
			}
		}

		/// <summary>
		///	This method will get the record count of AssetType instances.
		/// </summary>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <param name="includePendingDeletion">Value indicating whether to include items that are marked for deletion.</param>
		/// <returns>The count of <see cref="Entities.AssetType"/> instances.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			// Timeout choice is the same as in LoadCollection: the query's SqlTimeout, or 30 when
			// no query is given.
			if ( null != entityQuery )
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);

			return GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		/// <summary>
		///	This method will get the record count of AssetType instances.
		/// </summary>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <param name="includePendingDeletion">Value indicating whether to include items that are marked for deletion.</param>
		/// <param name="commandTimeout">Command timeout.</param>
		/// <returns>The count of <see cref="Entities.AssetType"/> instances.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		///	This method will get the record count of AssetType instances.
		/// </summary>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <param name="includePendingDeletion">Value indicating whether to include items that are marked for deletion.</param>
		/// <param name="commandTimeout">Command timeout.</param>
		/// <param name="reTryOnSqlException">True to retry on sql exception (deadlock); otherwise, false.</param>
		/// <returns>The count of <see cref="Entities.AssetType"/> instances.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			// Counts the key column, as in SELECT COUNT(ASSET_TYPES.ID) FROM ASSET_TYPES. The
			// joins and WHERE text from the query follow.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// When pending deletions are excluded and a query exists, the filter goes into the
			// query's own CustomWhereCondition, so GetResolvedWhereClause emits it together with
			// the caller's conditions. The caller's EntityQuery object keeps this extra text after
			// the call returns.
			if ( !includePendingDeletion )
			{
				if ( entityQuery != null ) 
				{ 
                    // An empty condition gets a leading space and an existing one gets " AND ".
                    // With "ASSET_TYPES.ID > 5", the result is "ASSET_TYPES.ID > 5 AND
                    // ASSET_TYPES.PENDING_DELETION != 1 ".
                    entityQuery.CustomWhereCondition += $"{(string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ")}{DataDefinitionsBase.Table}.{DataDefinitionsBase.PendingDeletion} != 1 ";
				}
				else
				{
                    // The interpolated string doubles its braces, so it yields the literal
                    // {0}.{1}, which AppendFormat then fills. The result is " WHERE
                    // ASSET_TYPES.PENDING_DELETION != 1 ".
                    selectStatement.AppendFormat($" WHERE {{0}}.{{1}} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}

			if ( entityQuery != null )
			{
				// Joins come before the WHERE clause. GetJoinStatement receives null here, as it
				// does in GetSelectStatement.
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

            // The ExecuteScalar result is unboxed straight to int, which requires the COUNT result
            // to arrive as an int.
            try
		    {
		        //  Return an integer
		        return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
		    }
		    catch (SqlException sqlException)
		    {
		        // Retries once on 1205 with the same query object; any other SqlException is
		        // rethrown.
		        if ( reTryOnSqlException && sqlException.Number == 1205 )
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
                    return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
                }

                throw;
		    }
		}

		/// <summary>
		///	This method run a reader over the database with the load span and filter provided.
		/// </summary>
		/// <param name="loadSpan">A load span that specify what properties to load.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <returns>An <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader
		(
			Entities.LoadSpans.AssetTypeLoadSpan loadSpan,
			EntityQuery entityQuery
		)
		{
			// Always uses a timeout of 30, even when the query carries its own SqlTimeout. Only
			// the three-argument overload applies a caller's timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		///	This method run a reader over the database with the load span and filter provided.
		/// </summary>
		/// <param name="loadSpan">A load span that specify what properties to load.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <param name="commandTimeout">Command timeout.</param>
		/// <returns>An <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader
		(
			Entities.LoadSpans.AssetTypeLoadSpan loadSpan,
			EntityQuery entityQuery,
			int commandTimeout
		)
		{
			#region Parameter Validation

			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion

			IDataReader reader = null;

			// The full statement, including paging and sorting, is built from the span and the
			// query before execution.
			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);

			// The reader comes back through the out parameter. Closing it is left to the caller,
			// which the Load and LoadCollection methods do in their finally blocks.
			this.DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		///	This method populates an entity from a reader.
		/// </summary>
		/// <param name="assetType">A AssetType instance that does not contain any data.</param>
		/// <param name="reader">An IDataReader instance.</param>
		/// <returns>A populated AssetType instance.</returns>
		protected AssetType LoadFromReader(AssetType assetType, IDataReader reader)
		{
			#region Parameter Validation

			ValidateEntity(assetType, "assetType");

			#endregion

			// When the span's LoadProperties is false, the entity is returned untouched, holding
			// only what its constructor set.
			if ( assetType.LoadSpan.LoadProperties )
			{
				// The loading status brackets the assignments below and is reset at the end of
				// this block.
				assetType.SetLoadingStatus(true);

				// A property is copied only if the span requested it and the entity does not hold
				// an unsaved Dirty value. GetColumnsToSelect uses the same test, so every column
				// read here was selected. Values already edited on the entity are never
				// overwritten by the database row.
				if ( assetType.LoadSpan.Type.Load && assetType.LoadSpan.Type.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.Type = DataAccessHelper.GetValueFromReader(reader, "TYPE", string.Empty); }

				if ( assetType.LoadSpan.IsPcAsset.Load && assetType.LoadSpan.IsPcAsset.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.IsPcAsset = DataAccessHelper.GetValueFromReader(reader, "IS_PC_ASSET", false); }

				if ( assetType.LoadSpan.ScanID.Load && assetType.LoadSpan.ScanID.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.ScanID = DataAccessHelper.GetValueFromReader(reader, "SCAN_ID", string.Empty); }

				if ( assetType.LoadSpan.ScanPassword.Load && assetType.LoadSpan.ScanPassword.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.ScanPassword = DataAccessHelper.GetValueFromReader(reader, "SCAN_PASSWORD", string.Empty); }

				if ( assetType.LoadSpan.SnmpCommunityString.Load && assetType.LoadSpan.SnmpCommunityString.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.SnmpCommunityString = DataAccessHelper.GetValueFromReader(reader, "SNMP_COMMUNITY", string.Empty); }

				if ( assetType.LoadSpan.OptionalFields.Load && assetType.LoadSpan.OptionalFields.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.OptionalFields = DataAccessHelper.GetValueFromReader(reader, "OPTIONAL_FIELDS", 0); }

				if ( assetType.LoadSpan.CustomFieldCollectionID.Load && assetType.LoadSpan.CustomFieldCollectionID.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.CustomFieldCollectionID = DataAccessHelper.GetValueFromReader(reader, "CUSTOM_FIELD_COLLECTION_ID", 0); }

				if ( assetType.LoadSpan.WarrantyOtherEmail.Load && assetType.LoadSpan.WarrantyOtherEmail.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.WarrantyOtherEmail = DataAccessHelper.GetValueFromReader(reader, "WARRANTY_OTHER_EMAIL", string.Empty); }

				if ( assetType.LoadSpan.MaintenanceOtherEmail.Load && assetType.LoadSpan.MaintenanceOtherEmail.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.MaintenanceOtherEmail = DataAccessHelper.GetValueFromReader(reader, "MAINT_OTHER_EMAIL", string.Empty); }

				if ( assetType.LoadSpan.DefaultWarrantyInterval.Load && assetType.LoadSpan.DefaultWarrantyInterval.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.DefaultWarrantyInterval = DataAccessHelper.GetValueFromReader(reader, "DEF_WARRANTY_INTERVAL", 0); }

				if ( assetType.LoadSpan.DefaultMaintenanceInterval.Load && assetType.LoadSpan.DefaultMaintenanceInterval.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.DefaultMaintenanceInterval = DataAccessHelper.GetValueFromReader(reader, "DEF_MAINT_INTERVAL", 0); }

				if ( assetType.LoadSpan.WarrantyExpirationDays.Load && assetType.LoadSpan.WarrantyExpirationDays.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.WarrantyExpirationDays = DataAccessHelper.GetValueFromReader(reader, "WARRANTY_EXIPRY_THRESH", 0); }

				if ( assetType.LoadSpan.MaintenanceExpirationDays.Load && assetType.LoadSpan.MaintenanceExpirationDays.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.MaintenanceExpirationDays = DataAccessHelper.GetValueFromReader(reader, "MAINT_EXPIRY_THRESH", 0); }

				if ( assetType.LoadSpan.TrackWarranty.Load && assetType.LoadSpan.TrackWarranty.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.TrackWarranty = DataAccessHelper.GetValueFromReader(reader, "TRACK_WARRANTY", false); }

				if ( assetType.LoadSpan.TrackMaintenance.Load && assetType.LoadSpan.TrackMaintenance.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.TrackMaintenance = DataAccessHelper.GetValueFromReader(reader, "TRACK_MAINT", false); }

				if ( assetType.LoadSpan.PendingDeletion.Load && assetType.LoadSpan.PendingDeletion.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, "PENDING_DELETION", false); }

				if ( assetType.LoadSpan.IsInventoryType.Load && assetType.LoadSpan.IsInventoryType.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.IsInventoryType = DataAccessHelper.GetValueFromReader(reader, "IS_INVENTORY_TYPE", false); }

				if ( assetType.LoadSpan.LowUnitOtherEmail.Load && assetType.LoadSpan.LowUnitOtherEmail.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.LowUnitOtherEmail = DataAccessHelper.GetValueFromReader(reader, "LOW_UNIT_OTHER_EMAIL", string.Empty); }

				if ( assetType.LoadSpan.LowUnitThreshold.Load && assetType.LoadSpan.LowUnitThreshold.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.LowUnitThreshold = DataAccessHelper.GetValueFromReader(reader, "LOW_UNIT_THRESHOLD", 0.0M); }

				// The stored int is cast to AssetNotificationRecipient without a range check, so
				// an int with no matching enum member still becomes an enum value.
				if ( assetType.LoadSpan.MaintenanceWhoToNotify.Load && assetType.LoadSpan.MaintenanceWhoToNotify.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.MaintenanceWhoToNotify = (Entities.AssetNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "MAINT_WHO_TO_NOTIFY", 0); }

				if ( assetType.LoadSpan.WarrantyWhoToNotify.Load && assetType.LoadSpan.WarrantyWhoToNotify.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.WarrantyWhoToNotify = (Entities.AssetNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "WARRANTY_WHO_TO_NOTIFY", 0); }

				if ( assetType.LoadSpan.LowUnitWhoToNotify.Load && assetType.LoadSpan.LowUnitWhoToNotify.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
                { assetType.LowUnitWhoToNotify = (Entities.AssetNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, "LOW_UNIT_WHO_TO_NOTIFY", 0); }

                // Ends the loading state once every requested column has been copied.
                assetType.SetLoadingStatus(false);
			}

			return assetType;
		}
		#endregion

		#region SQL

		/// <summary>
		///	This method returns a SQL select statement that will be use in the database call.
		/// </summary>
		/// <param name="loadSpan">A load span that specify what properties to load.</param>
		/// <param name="entityQuery">EntityQuery to use.</param>
		/// <returns>A SQL select statement.</returns>
		protected string GetSelectStatement
		(
			Entities.LoadSpans.AssetTypeLoadSpan loadSpan,
			EntityQuery entityQuery
		)
		{
			#region Parameter Validation

			ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

			// The column list is kept in a variable because the paging branch reuses it for the
			// outer SELECT.
			StringBuilder sqlStatement = new StringBuilder("SELECT ");

			// Lets generate the sql statement based on the load span
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columnsToSelect);

			// Paging queries require an extra select statement to be created and the RowNumber calculated for the query
			if ( entityQuery != null && entityQuery.EnablePaging )
			{
				// With paging on, each row also gets a RowNum from ROW_NUMBER over the query's
				// resolved sort expression. With no sort, ASSET_TYPES.ID is used, so page
				// boundaries follow the sort order.
				sqlStatement.Append($", ROW_NUMBER() OVER(ORDER BY ");

				if ( string.IsNullOrEmpty(entityQuery.SortExpression) )
				{
					sqlStatement.Append($"{DataDefinitionsBase.Table}.{DataDefinitionsBase.Identifier}");
				}
				else
				{
					// A custom sort expression passes through ResolvePropertyName, so "Type DESC"
					// becomes ASSET_TYPES.TYPE DESC inside OVER(...).
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				sqlStatement.Append(") as RowNum");
			}

			// The FROM clause follows the column list, and the RowNum column when paging is on.
			sqlStatement.AppendFormat($" FROM {DataDefinitionsBase.Table} ");

			// Any where criteria?
			if ( entityQuery != null )
			{
				// Joins
				sqlStatement.Append(entityQuery.GetJoinStatement(null));

				// Where
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// A plain ORDER BY is added only when paging is off. With paging, ordering is carried
			// by the OVER clause and the outer ORDER BY RowNum.
			if ( entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging) 
            { sqlStatement.AppendFormat($" ORDER BY {                    entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName))}"); }

			// Paging query needs to have another select like to limit the row numbers to those associated with the start and maximum rows
			if ( entityQuery != null && entityQuery.EnablePaging )
			{
				// The statement built so far becomes a derived table. Aliasing it as ASSET_TYPES
				// keeps the table-qualified column names in columnsToSelect valid in the outer
				// SELECT.
				sqlStatement.Insert(0, $"SELECT {columnsToSelect} FROM (");
				// StartRowIndex is zero-based and RowNum starts at 1, hence the +1. StartRowIndex
				// 20 with MaximumRows 10 gives RowNum BETWEEN 21 AND 30, which is the 21st to 30th
				// rows in sort order.
				sqlStatement.AppendFormat($") as {DataDefinitionsBase.Table} WHERE RowNum BETWEEN {(entityQuery.StartRowIndex + 1)} AND {(entityQuery.StartRowIndex + entityQuery.MaximumRows)} ORDER BY RowNum");
			}

			return sqlStatement.ToString();
		}

		/// <summary>
		///	This method returns a columns to select based on a load span.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>A string of column names to select.</returns>
		protected string GetColumnsToSelect(Entities.LoadSpans.AssetTypeLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			
			// ID is always selected first, unbracketed, whatever the span says, because every
			// loader reads the key from the ID column.
			columnsToSelect.AppendFormat($"{DataDefinitionsBase.Table}.{DataDefinitionsBase.Identifier}");

			// Other columns are added only when the span loads them and they are not Dirty,
			// mirroring LoadFromReader. With only Type and IsPcAsset requested, the result is
			// ASSET_TYPES.ID, ASSET_TYPES.[TYPE], ASSET_TYPES.[IS_PC_ASSET].
			if ( loadSpan.Type.Load && loadSpan.Type.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.Type}]"); }

			if ( loadSpan.IsPcAsset.Load && loadSpan.IsPcAsset.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.IsPcAsset}]"); }

			if ( loadSpan.ScanID.Load && loadSpan.ScanID.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.ScanID}]"); }

			if ( loadSpan.ScanPassword.Load && loadSpan.ScanPassword.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.ScanPassword}]"); }

			if ( loadSpan.SnmpCommunityString.Load && loadSpan.SnmpCommunityString.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.SnmpCommunityString}]"); }

			if ( loadSpan.OptionalFields.Load && loadSpan.OptionalFields.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.OptionalFields}]"); }

			if ( loadSpan.CustomFieldCollectionID.Load && loadSpan.CustomFieldCollectionID.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.CustomFieldCollectionID}]"); }

			if ( loadSpan.WarrantyOtherEmail.Load && loadSpan.WarrantyOtherEmail.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.WarrantyOtherEmail}]"); }

			if ( loadSpan.MaintenanceOtherEmail.Load && loadSpan.MaintenanceOtherEmail.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.MaintenanceOtherEmail}]"); }

			if ( loadSpan.DefaultWarrantyInterval.Load && loadSpan.DefaultWarrantyInterval.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.DefaultWarrantyInterval}]"); }

			if ( loadSpan.DefaultMaintenanceInterval.Load && loadSpan.DefaultMaintenanceInterval.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.DefaultMaintenanceInterval}]"); }

			if ( loadSpan.WarrantyExpirationDays.Load && loadSpan.WarrantyExpirationDays.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.WarrantyExpirationDays}]"); }

			if ( loadSpan.MaintenanceExpirationDays.Load && loadSpan.MaintenanceExpirationDays.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.MaintenanceExpirationDays}]"); }

			if ( loadSpan.TrackWarranty.Load && loadSpan.TrackWarranty.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.TrackWarranty}]"); }

			if ( loadSpan.TrackMaintenance.Load && loadSpan.TrackMaintenance.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.TrackMaintenance}]"); }

			if ( loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.PendingDeletion}]"); }

			if ( loadSpan.IsInventoryType.Load && loadSpan.IsInventoryType.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.IsInventoryType}]"); }

			if ( loadSpan.LowUnitOtherEmail.Load && loadSpan.LowUnitOtherEmail.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.LowUnitOtherEmail}]"); }

			if ( loadSpan.LowUnitThreshold.Load && loadSpan.LowUnitThreshold.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.LowUnitThreshold}]"); }

			if ( loadSpan.MaintenanceWhoToNotify.Load && loadSpan.MaintenanceWhoToNotify.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.MaintenanceWhoToNotify}]"); }

			if ( loadSpan.WarrantyWhoToNotify.Load && loadSpan.WarrantyWhoToNotify.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.WarrantyWhoToNotify}]"); }

			if ( loadSpan.LowUnitWhoToNotify.Load && loadSpan.LowUnitWhoToNotify.State != Entities.LoadSpans.LoadSpanState.Dirty ) 
            { columnsToSelect.AppendFormat($", {DataDefinitionsBase.Table}.[{DataDefinitionsBase.LowUnitWhoToNotify}]"); }

			return columnsToSelect.ToString();
		}

		#endregion

		#region Custom Methods

        /// <summary>
        /// This method returns  a duplicate entity from the database based on a name
        /// </summary>
        /// <param name="assetType">Type of the asset.</param>
        /// <param name="loadSpan">The load span.</param>
        /// <returns>An entity with the duplicate name</returns>
        internal virtual Entities.AssetType GetDuplicateEntity(Entities.AssetType assetType, Entities.LoadSpans.AssetTypeLoadSpan loadSpan)
        {
            #region Parameter Validation

			// Looks for another row with the same Type, ignoring case, that is not pending
			// deletion. It returns that row, or null when there is none.
			ValidateEntity(assetType, "assetType", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

            IDataReader reader = null;

            StringBuilder additionalWhereClause = new StringBuilder();
            // The finished condition is unqualified: ID != @identifier AND LOWER([TYPE]) =
            // LOWER(@Type) AND PENDING_DELETION != 1. This excludes the entity's own row and rows
            // marked for deletion.
            additionalWhereClause.AppendFormat("{0}", DataDefinitionsBase.Identifier);
            additionalWhereClause.Append(" != @identifier ");
            

            try
            {
                // Both parameters are bound to the shared collection before the select runs and
                // are cleared in the finally block.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetType.Identifier);

                DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, assetType.Type);
                // LOWER on both sides makes the comparison ignore case, so "Laptop" and "LAPTOP"
                // count as duplicates.
                additionalWhereClause.AppendFormat(" AND LOWER(");
                additionalWhereClause.AppendFormat("[{0}]", DataDefinitionsBase.Type);
                additionalWhereClause.Append(") = LOWER(@Type)");


                additionalWhereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

                EntityQuery entityQuery = new EntityQuery();

                entityQuery.CustomWhereCondition = additionalWhereClause.ToString();

                // Uses the two-argument GetReader, so the timeout is 30. This method has no
                // deadlock retry, so any SqlException propagates.
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // Only the first matching row is returned, even when several rows share the
                    // name.
                    Entities.AssetType entity = new Entities.AssetType(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
                    return LoadFromReader(entity, reader);
                }

                return null;

            }
            finally
            {
                // Parameters are cleared and the reader closed whether a match was found, none was
                // found, or the select threw.
                DataAccessService.ClearParameters();

                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

		#endregion

		#endregion
	}
}
