/*
 * Maps InventoryScanDefinition entities to rows of the INVENTORY_SCAN_DEFINITIONS table by
 * building SQL text and sending it through DataAccessService. DataAccessService holds a shared
 * parameter list: AddParameter fills it, and ClearParameters empties it after each statement.
 * Insert and Update write only the columns that the entity's load span marks Dirty. The Load,
 * LoadCollection and GetCollectionCount paths build their SELECT text with GetSelectStatement and
 * GetColumnsToSelect, then copy row values back with LoadFromReader. Each database path catches
 * SqlException; when its number is 1205 it logs a warning and runs once more with the retry flag
 * off. The nested DataDefinitionsBase class holds the table and column names and turns entity
 * property names in sort or filter text into column references and joins.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.SqlClient;
  using System.Text;

  using Fenvolia;
	using Fenvolia.Data.Access;
  using Fenvolia.Exceptions;
  using Fenvolia.LoggingManagement;

  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.Collections;
  using Fenvolia.cSupport.Entities.LoadSpans;

	/// <summary>
	/// Abstract base for the provider. Each internal or protected operation that touches the
	/// database forwards to a private overload with a reTryOnSqlException flag. The flag starts as
	/// true, so a first failure with number 1205 is retried, and the retry, called with false,
	/// rethrows.
	/// </summary>
	internal abstract class InventoryScanDefinitionProviderBase : ProviderBase
	{		
		/// <summary>
		/// Builds a fresh entity for the given identifier and load span and fills it through the
		/// entity-based Load. A missing row therefore surfaces as the EntryNotFoundException thrown
		/// by that loader, never as a null result.
		/// </summary>
		internal virtual InventoryScanDefinition Get(int identifier, InventoryScanDefinitionLoadSpan loadSpan)
		{
      // Both checks run before any entity is created, so bad arguments fail without adding
      // anything to DataAccessService.
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");

      // The load span given here decides which columns are selected and copied into the new
      // entity.
      InventoryScanDefinition inventoryScanDefinition = new InventoryScanDefinition(identifier, loadSpan);
      return this.Load(inventoryScanDefinition);
		}

    /// <summary>
    /// Refreshes an existing entity in place, using its own Identifier and LoadSpan. The returned
    /// entity is discarded because Load writes into the same instance it was given. At run time the
    /// instance must be an InventoryScanDefinition, since the loader casts it to that type before
    /// reading.
    /// </summary>
    internal virtual void Fill(Entities.Generated.InventoryScanDefinitionBase inventoryScanDefinition)
    {
      this.Load(inventoryScanDefinition);
    }
		
		/// <summary>
		/// Inserting entry point; passes true so that one retry is armed for SqlException number
		/// 1205.
		/// </summary>
		internal virtual void Insert(InventoryScanDefinition inventoryScanDefinition)
		{
      this.Insert(inventoryScanDefinition, true);
    }

    /// <summary>
    /// Writes a new row and stores the generated key back on the entity through SetIdentifier. Only
    /// columns whose load-span state is Dirty become part of the statement, so untouched columns
    /// are left out of the INSERT entirely.
    /// </summary>
    private void Insert(InventoryScanDefinition inventoryScanDefinition, bool reTryOnSqlException)
    {
      this.ValidateEntity(inventoryScanDefinition, "inventoryScanDefinition", false);
      this.ValidateLoadSpan(inventoryScanDefinition.LoadSpan, "inventoryScanDefinition.LoadSpan");

      // Stays 0 unless GetParameterValue fills it from the @identifier output parameter after the
      // batch runs.
      int identifier = 0;

      #region Prepare Query

      try
      {
        #region Query Preperation

        // The column list and the VALUES list are built in two builders in the same order, so the
        // nth column always lines up with the nth parameter name. For example, with only Name and
        // IsEnabled dirty the final text is INSERT INTO INVENTORY_SCAN_DEFINITIONS
        // ([NAME],[IS_ENABLED]) VALUES (@Name,@IsEnabled) SET @identifier = SCOPE_IDENTITY().
        StringBuilder sqlCommandText = new StringBuilder("INSERT INTO INVENTORY_SCAN_DEFINITIONS");

        // When the load span reports nothing dirty, the statement becomes INSERT INTO
        // INVENTORY_SCAN_DEFINITIONS DEFAULT VALUES, which still creates a row and still returns
        // its key through the same output parameter.
        if (inventoryScanDefinition.LoadSpan.IsDirty)
        {
          sqlCommandText.Append(" (");
          StringBuilder columnValues = new StringBuilder(" VALUES (");

          if (inventoryScanDefinition.LoadSpan.Name.State == LoadSpanState.Dirty)
          {
            // A null string is sent as DBNull.Value so the column receives SQL NULL. Every
            // nullable string column below follows the same pattern.
            if (inventoryScanDefinition.Name == null)
            {
              DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, inventoryScanDefinition.Name);
            }
            // The column name is wrapped in square brackets, and each entry ends with a comma that
            // is trimmed once every dirty column has been appended.
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.NameColumn.Name);
            columnValues.Append("@Name,");
          }
          if (inventoryScanDefinition.LoadSpan.IsEnabled.State == LoadSpanState.Dirty)
          {
            // Boolean flags have no null form on the entity, so they are bound directly with no
            // DBNull branch.
            DataAccessService.AddParameter("@IsEnabled", DataDefinitionsBase.IsEnabledColumn, inventoryScanDefinition.IsEnabled);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.IsEnabledColumn.Name);
            columnValues.Append("@IsEnabled,");
          }
          if (inventoryScanDefinition.LoadSpan.ScheduledStartTime.State == LoadSpanState.Dirty)
          {
            // DateTime.MinValue is treated as "no date" and written as NULL. LoadFromReader passes
            // the same MinValue as its default when reading this column, so both directions use
            // one sentinel.
            if (inventoryScanDefinition.ScheduledStartTime == DateTime.MinValue)
            {
              DataAccessService.AddParameter("@ScheduledStartTime", DataDefinitionsBase.ScheduledStartTimeColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@ScheduledStartTime", DataDefinitionsBase.ScheduledStartTimeColumn, inventoryScanDefinition.ScheduledStartTime);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ScheduledStartTimeColumn.Name);
            columnValues.Append("@ScheduledStartTime,");
          }
          if (inventoryScanDefinition.LoadSpan.ScheduledDuration.State == LoadSpanState.Dirty)
          {
            // The duration is bound as a plain Int32 value with no null substitution.
            DataAccessService.AddParameter("@ScheduledDuration", DataDefinitionsBase.ScheduledDurationColumn, inventoryScanDefinition.ScheduledDuration);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ScheduledDurationColumn.Name);
            columnValues.Append("@ScheduledDuration,");
          }
          if (inventoryScanDefinition.LoadSpan.ScheduleOnWeekends.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@ScheduleOnWeekends", DataDefinitionsBase.ScheduleOnWeekendsColumn, inventoryScanDefinition.ScheduleOnWeekends);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleOnWeekendsColumn.Name);
            columnValues.Append("@ScheduleOnWeekends,");
          }
          if (inventoryScanDefinition.LoadSpan.EmailAddressesToNotify.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.EmailAddressesToNotify == null)
            {
              DataAccessService.AddParameter("@EmailAddressesToNotify", DataDefinitionsBase.EmailAddressesToNotifyColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@EmailAddressesToNotify", DataDefinitionsBase.EmailAddressesToNotifyColumn, inventoryScanDefinition.EmailAddressesToNotify);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.EmailAddressesToNotifyColumn.Name);
            columnValues.Append("@EmailAddressesToNotify,");
          }
          if (inventoryScanDefinition.LoadSpan.WMIImpersonate.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@WMIImpersonate", DataDefinitionsBase.WMIImpersonateColumn, inventoryScanDefinition.WMIImpersonate);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.WMIImpersonateColumn.Name);
            columnValues.Append("@WMIImpersonate,");
          }
          if (inventoryScanDefinition.LoadSpan.WMIUserName.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.WMIUserName == null)
            {
              DataAccessService.AddParameter("@WMIUserName", DataDefinitionsBase.WMIUserNameColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@WMIUserName", DataDefinitionsBase.WMIUserNameColumn, inventoryScanDefinition.WMIUserName);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.WMIUserNameColumn.Name);
            columnValues.Append("@WMIUserName,");
          }
          if (inventoryScanDefinition.LoadSpan.WMIPassword.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.WMIPassword == null)
            {
              DataAccessService.AddParameter("@WMIPassword", DataDefinitionsBase.WMIPasswordColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@WMIPassword", DataDefinitionsBase.WMIPasswordColumn, inventoryScanDefinition.WMIPassword);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.WMIPasswordColumn.Name);
            columnValues.Append("@WMIPassword,");
          }
          if (inventoryScanDefinition.LoadSpan.SnmpCommunityString.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.SnmpCommunityString == null)
            {
              DataAccessService.AddParameter("@SnmpCommunityString", DataDefinitionsBase.SnmpCommunityStringColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@SnmpCommunityString", DataDefinitionsBase.SnmpCommunityStringColumn, inventoryScanDefinition.SnmpCommunityString);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.SnmpCommunityStringColumn.Name);
            columnValues.Append("@SnmpCommunityString,");
          }
          if (inventoryScanDefinition.LoadSpan.LastRun.State == LoadSpanState.Dirty)
          {
            // LastRun follows the same MinValue-to-NULL rule as ScheduledStartTime above.
            if (inventoryScanDefinition.LastRun == DateTime.MinValue)
            {
              DataAccessService.AddParameter("@LastRun", DataDefinitionsBase.LastRunColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@LastRun", DataDefinitionsBase.LastRunColumn, inventoryScanDefinition.LastRun);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.LastRunColumn.Name);
            columnValues.Append("@LastRun,");
          }
          if (inventoryScanDefinition.LoadSpan.EnableAutoAssetCreate.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@EnableAutoAssetCreate", DataDefinitionsBase.EnableAutoAssetCreateColumn, inventoryScanDefinition.EnableAutoAssetCreate);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.EnableAutoAssetCreateColumn.Name);
            columnValues.Append("@EnableAutoAssetCreate,");
          }
          if (inventoryScanDefinition.LoadSpan.PopulateAssetSerialNumber.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@PopulateAssetSerialNumber", DataDefinitionsBase.PopulateAssetSerialNumberColumn, inventoryScanDefinition.PopulateAssetSerialNumber);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.PopulateAssetSerialNumberColumn.Name);
            columnValues.Append("@PopulateAssetSerialNumber,");
          }
          if (inventoryScanDefinition.LoadSpan.Guid.State == LoadSpanState.Dirty)
          {
            // Guid.Empty is written as NULL, matching the Guid.Empty default that LoadFromReader
            // passes when it reads this column.
            if (inventoryScanDefinition.Guid == Guid.Empty)
            {
              DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, inventoryScanDefinition.Guid);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.GuidColumn.Name);
            columnValues.Append("@Guid,");
          }
          if (inventoryScanDefinition.LoadSpan.IPAdressesIncluded.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.IPAdressesIncluded == null)
            {
              DataAccessService.AddParameter("@IPAdressesIncluded", DataDefinitionsBase.IPAdressesIncludedColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@IPAdressesIncluded", DataDefinitionsBase.IPAdressesIncludedColumn, inventoryScanDefinition.IPAdressesIncluded);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.IPAdressesIncludedColumn.Name);
            columnValues.Append("@IPAdressesIncluded,");
          }
          if (inventoryScanDefinition.LoadSpan.IPAdressesExcluded.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.IPAdressesExcluded == null)
            {
              DataAccessService.AddParameter("@IPAdressesExcluded", DataDefinitionsBase.IPAdressesExcludedColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@IPAdressesExcluded", DataDefinitionsBase.IPAdressesExcludedColumn, inventoryScanDefinition.IPAdressesExcluded);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.IPAdressesExcludedColumn.Name);
            columnValues.Append("@IPAdressesExcluded,");
          }
          if (inventoryScanDefinition.LoadSpan.IPHosts.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.IPHosts == null)
            {
              DataAccessService.AddParameter("@IPHosts", DataDefinitionsBase.IPHostsColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@IPHosts", DataDefinitionsBase.IPHostsColumn, inventoryScanDefinition.IPHosts);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.IPHostsColumn.Name);
            columnValues.Append("@IPHosts,");
          }
          if (inventoryScanDefinition.LoadSpan.ADPath.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.ADPath == null)
            {
              DataAccessService.AddParameter("@ADPath", DataDefinitionsBase.ADPathColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@ADPath", DataDefinitionsBase.ADPathColumn, inventoryScanDefinition.ADPath);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ADPathColumn.Name);
            columnValues.Append("@ADPath,");
          }
          if (inventoryScanDefinition.LoadSpan.ADScanUsingQuery.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@ADScanUsingQuery", DataDefinitionsBase.ADScanUsingQueryColumn, inventoryScanDefinition.ADScanUsingQuery);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ADScanUsingQueryColumn.Name);
            columnValues.Append("@ADScanUsingQuery,");
          }
          if (inventoryScanDefinition.LoadSpan.ADQuery.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.ADQuery == null)
            {
              DataAccessService.AddParameter("@ADQuery", DataDefinitionsBase.ADQueryColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@ADQuery", DataDefinitionsBase.ADQueryColumn, inventoryScanDefinition.ADQuery);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ADQueryColumn.Name);
            columnValues.Append("@ADQuery,");
          }
          if (inventoryScanDefinition.LoadSpan.ADImpersonate.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@ADImpersonate", DataDefinitionsBase.ADImpersonateColumn, inventoryScanDefinition.ADImpersonate);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ADImpersonateColumn.Name);
            columnValues.Append("@ADImpersonate,");
          }
          if (inventoryScanDefinition.LoadSpan.ADUserName.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.ADUserName == null)
            {
              DataAccessService.AddParameter("@ADUserName", DataDefinitionsBase.ADUserNameColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@ADUserName", DataDefinitionsBase.ADUserNameColumn, inventoryScanDefinition.ADUserName);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ADUserNameColumn.Name);
            columnValues.Append("@ADUserName,");
          }
          if (inventoryScanDefinition.LoadSpan.ADPassword.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.ADPassword == null)
            {
              DataAccessService.AddParameter("@ADPassword", DataDefinitionsBase.ADPasswordColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@ADPassword", DataDefinitionsBase.ADPasswordColumn, inventoryScanDefinition.ADPassword);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ADPasswordColumn.Name);
            columnValues.Append("@ADPassword,");
          }
          if (inventoryScanDefinition.LoadSpan.DNSHosts.State == LoadSpanState.Dirty)
          {
            if (inventoryScanDefinition.DNSHosts == null)
            {
              DataAccessService.AddParameter("@DNSHosts", DataDefinitionsBase.DNSHostsColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@DNSHosts", DataDefinitionsBase.DNSHostsColumn, inventoryScanDefinition.DNSHosts);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.DNSHostsColumn.Name);
            columnValues.Append("@DNSHosts,");
          }
          if (inventoryScanDefinition.LoadSpan.OverrideSchedule.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@OverrideSchedule", DataDefinitionsBase.OverrideScheduleColumn, inventoryScanDefinition.OverrideSchedule);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.OverrideScheduleColumn.Name);
            columnValues.Append("@OverrideSchedule,");
          }
          if (inventoryScanDefinition.LoadSpan.AssetTypes.State == LoadSpanState.Dirty)
          {
            // AssetTypes is bound without a cast. The four enum-valued properties that follow are
            // cast to int first, so their underlying numbers are what the Int32 columns store.
            DataAccessService.AddParameter("@AssetTypes", DataDefinitionsBase.AssetTypesColumn, inventoryScanDefinition.AssetTypes);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.AssetTypesColumn.Name);
            columnValues.Append("@AssetTypes,");
          }
          if (inventoryScanDefinition.LoadSpan.ScheduledDaysOfWeekToScan.State == LoadSpanState.Dirty)
          {
            // The enum is stored as its underlying int, and LoadFromReader casts the int back to
            // WeekDays. A value whose int is 3 is written as 3 and read back as (WeekDays)3.
            DataAccessService.AddParameter("@ScheduledDaysOfWeekToScan", DataDefinitionsBase.ScheduledDaysOfWeekToScanColumn, (int)inventoryScanDefinition.ScheduledDaysOfWeekToScan);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ScheduledDaysOfWeekToScanColumn.Name);
            columnValues.Append("@ScheduledDaysOfWeekToScan,");
          }
          if (inventoryScanDefinition.LoadSpan.ScheduledDaysOfMonthToScan.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@ScheduledDaysOfMonthToScan", DataDefinitionsBase.ScheduledDaysOfMonthToScanColumn, (int)inventoryScanDefinition.ScheduledDaysOfMonthToScan);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ScheduledDaysOfMonthToScanColumn.Name);
            columnValues.Append("@ScheduledDaysOfMonthToScan,");
          }
          if (inventoryScanDefinition.LoadSpan.ScheduledFrequency.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@ScheduledFrequency", DataDefinitionsBase.ScheduledFrequencyColumn, (int)inventoryScanDefinition.ScheduledFrequency);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ScheduledFrequencyColumn.Name);
            columnValues.Append("@ScheduledFrequency,");
          }
          if (inventoryScanDefinition.LoadSpan.ScanType.State == LoadSpanState.Dirty)
          {
            DataAccessService.AddParameter("@ScanType", DataDefinitionsBase.ScanTypeColumn, (int)inventoryScanDefinition.ScanType);
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.ScanTypeColumn.Name);
            columnValues.Append("@ScanType,");
          }
          if (inventoryScanDefinition.LoadSpan.Asset.State == LoadSpanState.Dirty)
          {
            // The asset link is stored as the asset's Identifier. A missing asset, or one still
            // marked IsNew, has no stored key yet, so the foreign-key column is written as NULL
            // instead.
            if ((inventoryScanDefinition.Asset == null) || (inventoryScanDefinition.Asset.IsNew))
            {
              DataAccessService.AddParameter("@AssetIdentifier", DataDefinitionsBase.AssetIdentifierColumn, DBNull.Value);
            }
            else
            {
              DataAccessService.AddParameter("@AssetIdentifier", DataDefinitionsBase.AssetIdentifierColumn, inventoryScanDefinition.Asset.Identifier);
            }
            sqlCommandText.AppendFormat("[{0}],", DataDefinitionsBase.AssetIdentifierColumn.Name);
            columnValues.Append("@AssetIdentifier,");
          }
          // Drops the trailing comma from both lists before they are closed with parentheses and
          // joined, giving "(...)" followed by " VALUES (...)".
          sqlCommandText.Remove(sqlCommandText.Length - 1, 1);
          columnValues.Remove(columnValues.Length - 1, 1);
          columnValues.Append(")");
          sqlCommandText.Append(")");
          sqlCommandText.Append(columnValues.ToString());
        }
        else
        {
          sqlCommandText.Append(" DEFAULT VALUES");
        }
        // The output parameter is added after all column parameters. The SET clause that fills it
        // runs in the same batch as the INSERT, so SCOPE_IDENTITY() yields the key generated by
        // this statement in this scope.
        DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
        sqlCommandText.Append(" SET @identifier = SCOPE_IDENTITY()");

        #endregion

        // Runs the whole batch as plain text, with every parameter collected above on
        // DataAccessService.
        DataAccessService.Execute(CommandType.Text, sqlCommandText.ToString());
        // Copies the output value into identifier; on the retry path this happens inside the
        // nested call instead.
        DataAccessService.GetParameterValue("@identifier", out identifier);
      }
      catch (SqlException sqlException)
      {
        // Only error number 1205 on the first attempt is retried. Any other SqlException, or a
        // 1205 on the retry, is rethrown by the bare throw with its stack trace intact.
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
          // Clears the list so the nested Insert starts from an empty parameter list, as the first
          // attempt did, before it adds every column parameter again.
          DataAccessService.ClearParameters();
          this.Insert(inventoryScanDefinition, false);
          // The nested call has already set the identifier, so returning here skips SetIdentifier
          // below. The finally block still runs and clears the parameters once more.
          return;
        }
        else
        {
          throw;
        }
      }
      finally
      {
        // Runs on success, on rethrow and after a retry, so no parameter from this statement stays
        // on DataAccessService for the next one.
        DataAccessService.ClearParameters();
      }

      #endregion

      // Reached only after a successful first attempt, because a rethrow leaves the method and a
      // retry returns early.
      inventoryScanDefinition.SetIdentifier(identifier);
		}

    /// <summary>
    /// Updating entry point; passes true so that one retry is armed for SqlException number 1205.
    /// </summary>
    internal virtual void Update(InventoryScanDefinition inventoryScanDefinition)
    {
      this.Update(inventoryScanDefinition, true);
    }

    /// <summary>
    /// Writes only the Dirty columns of an existing row, matched by ID. Unlike Insert, nothing is
    /// read back from the database.
    /// </summary>
    private void Update(InventoryScanDefinition inventoryScanDefinition, bool reTryOnSqlException)
    {
      this.ValidateEntity(inventoryScanDefinition, "inventoryScanDefinition");      
      this.ValidateLoadSpan(inventoryScanDefinition.LoadSpan, "inventoryScanDefinition.LoadSpan");

      // Casts the load span to its generated base type to read IsBaseDirty. When that is false,
      // the method returns before any SQL text or parameter is produced. The cast throws
      // InvalidCastException if the span is of another type.
      if (!((Fenvolia.cSupport.Entities.LoadSpans.Generated.InventoryScanDefinitionLoadSpanBase)inventoryScanDefinition.LoadSpan).IsBaseDirty)
      {
        return;
      }

      // Each dirty column appends "[COLUMN] = @Param,". For example, dirty Name and LastRun give
      // UPDATE INVENTORY_SCAN_DEFINITIONS SET [NAME] = @Name,[LAST_RUN] = @LastRun WHERE ID =
      // @identifier.
      StringBuilder sqlCommandText = new StringBuilder("UPDATE INVENTORY_SCAN_DEFINITIONS SET ");

      try
      {
        #region Query Preperation

        if (inventoryScanDefinition.LoadSpan.Name.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, inventoryScanDefinition.Name);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.NameColumn.Name, " = @Name,");
        }
        if (inventoryScanDefinition.LoadSpan.IsEnabled.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@IsEnabled", DataDefinitionsBase.IsEnabledColumn, inventoryScanDefinition.IsEnabled);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsEnabledColumn.Name, " = @IsEnabled,");
        }
        if (inventoryScanDefinition.LoadSpan.ScheduledStartTime.State == LoadSpanState.Dirty)
        {
          // A MinValue start time is written as NULL, the same sentinel rule Insert uses.
          if (inventoryScanDefinition.ScheduledStartTime == DateTime.MinValue)
          {
            DataAccessService.AddParameter("@ScheduledStartTime", DataDefinitionsBase.ScheduledStartTimeColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@ScheduledStartTime", DataDefinitionsBase.ScheduledStartTimeColumn, inventoryScanDefinition.ScheduledStartTime);
          }
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduledStartTimeColumn.Name, " = @ScheduledStartTime,");
        }
        if (inventoryScanDefinition.LoadSpan.ScheduledDuration.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ScheduledDuration", DataDefinitionsBase.ScheduledDurationColumn, inventoryScanDefinition.ScheduledDuration);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduledDurationColumn.Name, " = @ScheduledDuration,");
        }
        if (inventoryScanDefinition.LoadSpan.ScheduleOnWeekends.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ScheduleOnWeekends", DataDefinitionsBase.ScheduleOnWeekendsColumn, inventoryScanDefinition.ScheduleOnWeekends);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduleOnWeekendsColumn.Name, " = @ScheduleOnWeekends,");
        }
        if (inventoryScanDefinition.LoadSpan.EmailAddressesToNotify.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@EmailAddressesToNotify", DataDefinitionsBase.EmailAddressesToNotifyColumn, inventoryScanDefinition.EmailAddressesToNotify);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.EmailAddressesToNotifyColumn.Name, " = @EmailAddressesToNotify,");
        }
        if (inventoryScanDefinition.LoadSpan.WMIImpersonate.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@WMIImpersonate", DataDefinitionsBase.WMIImpersonateColumn, inventoryScanDefinition.WMIImpersonate);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.WMIImpersonateColumn.Name, " = @WMIImpersonate,");
        }
        if (inventoryScanDefinition.LoadSpan.WMIUserName.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@WMIUserName", DataDefinitionsBase.WMIUserNameColumn, inventoryScanDefinition.WMIUserName);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.WMIUserNameColumn.Name, " = @WMIUserName,");
        }
        if (inventoryScanDefinition.LoadSpan.WMIPassword.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@WMIPassword", DataDefinitionsBase.WMIPasswordColumn, inventoryScanDefinition.WMIPassword);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.WMIPasswordColumn.Name, " = @WMIPassword,");
        }
        if (inventoryScanDefinition.LoadSpan.SnmpCommunityString.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@SnmpCommunityString", DataDefinitionsBase.SnmpCommunityStringColumn, inventoryScanDefinition.SnmpCommunityString);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.SnmpCommunityStringColumn.Name, " = @SnmpCommunityString,");
        }
        if (inventoryScanDefinition.LoadSpan.LastRun.State == LoadSpanState.Dirty)
        {
          if (inventoryScanDefinition.LastRun == DateTime.MinValue)
          {
            DataAccessService.AddParameter("@LastRun", DataDefinitionsBase.LastRunColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@LastRun", DataDefinitionsBase.LastRunColumn, inventoryScanDefinition.LastRun);
          }
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastRunColumn.Name, " = @LastRun,");
        }
        if (inventoryScanDefinition.LoadSpan.EnableAutoAssetCreate.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@EnableAutoAssetCreate", DataDefinitionsBase.EnableAutoAssetCreateColumn, inventoryScanDefinition.EnableAutoAssetCreate);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.EnableAutoAssetCreateColumn.Name, " = @EnableAutoAssetCreate,");
        }
        if (inventoryScanDefinition.LoadSpan.PopulateAssetSerialNumber.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@PopulateAssetSerialNumber", DataDefinitionsBase.PopulateAssetSerialNumberColumn, inventoryScanDefinition.PopulateAssetSerialNumber);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.PopulateAssetSerialNumberColumn.Name, " = @PopulateAssetSerialNumber,");
        }
        if (inventoryScanDefinition.LoadSpan.Guid.State == LoadSpanState.Dirty)
        {
          // Guid.Empty is written as NULL here too, keeping Update consistent with Insert and with
          // the read default.
          if (inventoryScanDefinition.Guid == Guid.Empty)
          {
            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, inventoryScanDefinition.Guid);
          }
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.GuidColumn.Name, " = @Guid,");
        }
        if (inventoryScanDefinition.LoadSpan.IPAdressesIncluded.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@IPAdressesIncluded", DataDefinitionsBase.IPAdressesIncludedColumn, inventoryScanDefinition.IPAdressesIncluded);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.IPAdressesIncludedColumn.Name, " = @IPAdressesIncluded,");
        }
        if (inventoryScanDefinition.LoadSpan.IPAdressesExcluded.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@IPAdressesExcluded", DataDefinitionsBase.IPAdressesExcludedColumn, inventoryScanDefinition.IPAdressesExcluded);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.IPAdressesExcludedColumn.Name, " = @IPAdressesExcluded,");
        }
        if (inventoryScanDefinition.LoadSpan.IPHosts.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@IPHosts", DataDefinitionsBase.IPHostsColumn, inventoryScanDefinition.IPHosts);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.IPHostsColumn.Name, " = @IPHosts,");
        }
        if (inventoryScanDefinition.LoadSpan.ADPath.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ADPath", DataDefinitionsBase.ADPathColumn, inventoryScanDefinition.ADPath);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ADPathColumn.Name, " = @ADPath,");
        }
        if (inventoryScanDefinition.LoadSpan.ADScanUsingQuery.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ADScanUsingQuery", DataDefinitionsBase.ADScanUsingQueryColumn, inventoryScanDefinition.ADScanUsingQuery);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ADScanUsingQueryColumn.Name, " = @ADScanUsingQuery,");
        }
        if (inventoryScanDefinition.LoadSpan.ADQuery.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ADQuery", DataDefinitionsBase.ADQueryColumn, inventoryScanDefinition.ADQuery);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ADQueryColumn.Name, " = @ADQuery,");
        }
        if (inventoryScanDefinition.LoadSpan.ADImpersonate.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ADImpersonate", DataDefinitionsBase.ADImpersonateColumn, inventoryScanDefinition.ADImpersonate);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ADImpersonateColumn.Name, " = @ADImpersonate,");
        }
        if (inventoryScanDefinition.LoadSpan.ADUserName.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ADUserName", DataDefinitionsBase.ADUserNameColumn, inventoryScanDefinition.ADUserName);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ADUserNameColumn.Name, " = @ADUserName,");
        }
        if (inventoryScanDefinition.LoadSpan.ADPassword.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ADPassword", DataDefinitionsBase.ADPasswordColumn, inventoryScanDefinition.ADPassword);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ADPasswordColumn.Name, " = @ADPassword,");
        }
        if (inventoryScanDefinition.LoadSpan.DNSHosts.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@DNSHosts", DataDefinitionsBase.DNSHostsColumn, inventoryScanDefinition.DNSHosts);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.DNSHostsColumn.Name, " = @DNSHosts,");
        }
        if (inventoryScanDefinition.LoadSpan.OverrideSchedule.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@OverrideSchedule", DataDefinitionsBase.OverrideScheduleColumn, inventoryScanDefinition.OverrideSchedule);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.OverrideScheduleColumn.Name, " = @OverrideSchedule,");
        }
        if (inventoryScanDefinition.LoadSpan.AssetTypes.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@AssetTypes", DataDefinitionsBase.AssetTypesColumn, inventoryScanDefinition.AssetTypes);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssetTypesColumn.Name, " = @AssetTypes,");
        }
        if (inventoryScanDefinition.LoadSpan.ScheduledDaysOfWeekToScan.State == LoadSpanState.Dirty)
        {
          // Enum values are cast to int before binding, mirroring Insert, so the stored number is
          // the enum's underlying value.
          DataAccessService.AddParameter("@ScheduledDaysOfWeekToScan", DataDefinitionsBase.ScheduledDaysOfWeekToScanColumn, (int)inventoryScanDefinition.ScheduledDaysOfWeekToScan);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduledDaysOfWeekToScanColumn.Name, " = @ScheduledDaysOfWeekToScan,");
        }
        if (inventoryScanDefinition.LoadSpan.ScheduledDaysOfMonthToScan.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ScheduledDaysOfMonthToScan", DataDefinitionsBase.ScheduledDaysOfMonthToScanColumn, (int)inventoryScanDefinition.ScheduledDaysOfMonthToScan);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduledDaysOfMonthToScanColumn.Name, " = @ScheduledDaysOfMonthToScan,");
        }
        if (inventoryScanDefinition.LoadSpan.ScheduledFrequency.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ScheduledFrequency", DataDefinitionsBase.ScheduledFrequencyColumn, (int)inventoryScanDefinition.ScheduledFrequency);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduledFrequencyColumn.Name, " = @ScheduledFrequency,");
        }
        if (inventoryScanDefinition.LoadSpan.ScanType.State == LoadSpanState.Dirty)
        {
          DataAccessService.AddParameter("@ScanType", DataDefinitionsBase.ScanTypeColumn, (int)inventoryScanDefinition.ScanType);
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScanTypeColumn.Name, " = @ScanType,");
        }
        if (inventoryScanDefinition.LoadSpan.Asset.State == LoadSpanState.Dirty)
        {
          // The asset link is stored as the referenced asset's Identifier. An asset still marked
          // IsNew has no stored key, so NULL is written instead.
          if (inventoryScanDefinition.Asset.IsNew)
          {
            DataAccessService.AddParameter("@AssetIdentifier", DataDefinitionsBase.AssetIdentifierColumn, DBNull.Value);
          }
          else
          {
            DataAccessService.AddParameter("@AssetIdentifier", DataDefinitionsBase.AssetIdentifierColumn, inventoryScanDefinition.Asset.Identifier);
          }
          sqlCommandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssetIdentifierColumn.Name, " = @AssetIdentifier,");
        }
        // Drops the comma left by the last assignment before the WHERE clause is appended.
        sqlCommandText.Remove(sqlCommandText.Length - 1, 1);
        sqlCommandText.Append(" WHERE ID = @identifier");
        // The row key is bound as @identifier after all SET parameters, and its name matches the
        // WHERE text appended just above.
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, inventoryScanDefinition.Identifier);

        #endregion

        DataAccessService.Execute(CommandType.Text, sqlCommandText.ToString());
      }
      catch (SqlException sqlException)
      {
        // Same single-retry rule as Insert: only number 1205 on the first attempt leads to a
        // second run.
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
          // Clears the list so the nested Update rebuilds its parameters from empty. After the
          // nested call returns, the finally block below clears again.
          DataAccessService.ClearParameters();
          this.Update(inventoryScanDefinition, false);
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

		#region Common Get Methods

    protected InventoryScanDefinition Load(Fenvolia.cSupport.Entities.Generated.InventoryScanDefinitionBase inventoryScanDefinition)
    {
      this.ValidateEntity(inventoryScanDefinition, "inventoryScanDefinition");

      EntityQuery entityQuery = new EntityQuery();
      // The condition is table-qualified, giving INVENTORY_SCAN_DEFINITIONS.ID = @identifier, so
      // it stays unambiguous when the query also adds joins.
      entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      try
      {
        // The parameter must be present before the reader runs, because the select text refers to
        // it. It is cleared in finally once the entity is loaded or an exception leaves.
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, inventoryScanDefinition.Identifier);
        return this.Load(inventoryScanDefinition, entityQuery);
      }
      finally
      {
        DataAccessService.ClearParameters();
      }
    }

		/// <summary>
		/// Query-based load into an existing entity; arms one retry.
		/// </summary>
		protected InventoryScanDefinition Load(Fenvolia.cSupport.Entities.Generated.InventoryScanDefinitionBase inventoryScanDefinition, EntityQuery entityQuery)
		{
      return this.Load(inventoryScanDefinition, entityQuery, true);
		}

    /// <summary>
    /// Fills the given entity from the first row the query returns; any further rows are never
    /// read. When no row comes back, it throws EntryNotFoundException carrying the identifier, so
    /// callers never receive an entity that was silently left unloaded.
    /// </summary>
    private InventoryScanDefinition Load(Fenvolia.cSupport.Entities.Generated.InventoryScanDefinitionBase inventoryScanDefinition, EntityQuery entityQuery, bool reTryOnSqlException)
		{
      // Validates before the reader is opened, so a rejected entity leaves no open reader behind.
      this.ValidateEntity(inventoryScanDefinition, "inventoryScanDefinition");

			IDataReader reader = null;

			try
			{
        // The entity's own load span decides which columns are selected and which properties
        // LoadFromReader then copies.
        reader = this.GetReader(inventoryScanDefinition.LoadSpan, entityQuery);
        if (reader != null && reader.Read())
				{
					// The cast requires the run-time type of the entity to be
					// InventoryScanDefinition, not only its generated base.
					return this.LoadFromReader((InventoryScanDefinition)inventoryScanDefinition, reader);
				}
				else
				{
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					// Adds the looked-up identifier to AdditionalInformation so the failure can be
					// traced to the key that found nothing.
					ex.AdditionalInformation.Add("Identifier", inventoryScanDefinition.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlException)
			{
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
          // Closes the reader before the retry opens a new one. Parameters added by the caller are
          // not cleared here, so @identifier is still bound for the second attempt.
          if (reader != null)
          {
            reader.Close();
          }
          return this.Load(inventoryScanDefinition, entityQuery, false);
        }
        else
        {
          throw;
        }
      }
			finally
			{
				// Closes the reader on every exit path, including after the loaded entity has been
				// returned.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

    /// <summary>
    /// Returns the first matching entity, or null when nothing matches; arms one retry.
    /// </summary>
    protected InventoryScanDefinition Load(InventoryScanDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return this.Load(loadSpan, entityQuery, true);
    }

    /// <summary>
    /// Unlike the entity-based overload, this one creates the entity from the row it reads and
    /// treats an empty result as null instead of an error.
    /// </summary>
    private InventoryScanDefinition Load(InventoryScanDefinitionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
    {
      // The load span is checked up front because it drives both the column list and the new
      // entity.
      this.ValidateLoadSpan(loadSpan, "loadSpan");
      
      IDataReader reader = null;

			try
			{
        reader = this.GetReader(loadSpan, entityQuery);
        if (reader != null && reader.Read())
				{
          // Reads the ID column with 0 as the default and passes it, with the load span, to a new
          // entity. LoadFromReader then fills the remaining selected columns from the same row.
          return this.LoadFromReader(new InventoryScanDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
          // An empty result is a normal outcome here, so callers must check for null.
          return null;
				}
			}
			catch (SqlException sqlException)
			{
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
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
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Chooses the command timeout: the query's own SqlTimeout when a query is given, otherwise
		/// 30.
		/// </summary>
		protected virtual InventoryScanDefinitionCollection LoadCollection(InventoryScanDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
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

    protected virtual InventoryScanDefinitionCollection LoadCollection(InventoryScanDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
    {
      return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
    }

    /// <summary>
    /// Reads every returned row into a new collection. An empty result yields an empty collection,
    /// never null.
    /// </summary>
    private InventoryScanDefinitionCollection LoadCollection(InventoryScanDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
      this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
      InventoryScanDefinitionCollection inventoryScanDefinitionCollection = new InventoryScanDefinitionCollection();

			try
			{
        // This overload forwards the chosen timeout to the reader, unlike the single-entity Load
        // paths, which use the fixed default.
        reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
        if (reader != null && reader.Read())
				{
          // IsLoading is true while rows are added and is set back to false after the last row.
          inventoryScanDefinitionCollection.IsLoading = true;

          InventoryScanDefinition newInventoryScanDefinition = null;
					// Uses a do-while loop because the Read above has already positioned the
					// reader on the first row. Each pass builds an entity from the row's ID and
					// the shared load span, fills it, adds it, and then advances.
					do
					{
            newInventoryScanDefinition = new InventoryScanDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						inventoryScanDefinitionCollection.Add(this.LoadFromReader(newInventoryScanDefinition, reader));
					} while (reader.Read());

          inventoryScanDefinitionCollection.IsLoading = false;
				}

        // With no rows, this returns the collection created above without IsLoading ever being
        // set.
        return inventoryScanDefinitionCollection;
			}
			catch (SqlException sqlException)
			{
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
          if (reader != null)
          {
            reader.Close();
          }
          // The retry builds its own new collection inside the nested call. Entities gathered
          // before the failure stay in this call's collection, which is not returned.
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
				{
					reader.Close();
				}
			}
		}

    /// <summary>
    /// Counts matching rows, using the query's SqlTimeout or 30 when no query is given.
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

    /// <summary>
    /// Builds SELECT COUNT(INVENTORY_SCAN_DEFINITIONS.ID) FROM INVENTORY_SCAN_DEFINITIONS, then
    /// appends the query's joins and resolved WHERE clause. Sort and paging settings play no part.
    /// With a null query, every row in the table is counted.
    /// </summary>
    private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
      StringBuilder sqlCommandText = new StringBuilder();
      sqlCommandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

      if (entityQuery != null)
      {
        // Joins go in before the WHERE clause because a property such as Asset.something resolves
        // to a column on a joined alias, and that alias must already be defined.
        sqlCommandText.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
        sqlCommandText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
      }

		  try
		  {
        // The scalar result is cast straight to int, so the COUNT value must come back as a boxed
        // Int32.
        return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlCommandText.ToString(), commandTimeout);
      }
      catch (SqlException sqlException)
      {
        if (reTryOnSqlException && sqlException.Number == 1205)
        {
          LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
          // Nothing is cleared before retrying, since this method adds no parameters of its own.
          return this.GetCollectionCount(entityQuery, commandTimeout, false);
        }
        else
        {
          throw;
        }
      }
		}

    /// <summary>
    /// Uses a fixed timeout of 30, so the single-entity Load paths that call this overload ignore
    /// any SqlTimeout on the query.
    /// </summary>
    protected IDataReader GetReader(InventoryScanDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
    {
      return this.GetReader(loadSpan, entityQuery, 30);
		}

    /// <summary>
    /// Builds the select text and runs it through DataAccessService, which hands back the open
    /// reader in the out parameter. The caller owns that reader and must close it, as every Load
    /// and LoadCollection overload does in its finally block.
    /// </summary>
    protected IDataReader GetReader(InventoryScanDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      IDataReader reader = null;
      string sqlCommandText = this.GetSelectStatement(loadSpan, entityQuery);
      DataAccessService.Execute(CommandType.Text, sqlCommandText, out reader, commandTimeout);
			return reader;
		}

    /// <summary>
    /// Copies the current row into the entity, but only for properties that the load span asks to
    /// load and that are not Dirty, so unsaved edits held in memory survive a reload. When
    /// LoadProperties is false, the entity is returned unchanged.
    /// </summary>
    protected InventoryScanDefinition LoadFromReader(InventoryScanDefinition inventoryScanDefinition, IDataReader reader)
		{
      this.ValidateEntity(inventoryScanDefinition, "inventoryScanDefinition");

      if (inventoryScanDefinition.LoadSpan.LoadProperties)
			{
        // SetLoadingStatus(true) here and SetLoadingStatus(false) after the last property bracket
        // every write that comes from the row.
        inventoryScanDefinition.SetLoadingStatus(true);
      
        // This guard must match the one GetColumnsToSelect uses for the same property, so that
        // every column read here was also part of the SELECT.
        if (inventoryScanDefinition.LoadSpan.Name.Load && inventoryScanDefinition.LoadSpan.Name.State != LoadSpanState.Dirty)
        {
          // The last argument is the default given to GetValueFromReader: string.Empty for text,
          // false for flags, 0 for numbers, and DateTime.MinValue or Guid.Empty for dates and
          // GUIDs.
          inventoryScanDefinition.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.IsEnabled.Load && inventoryScanDefinition.LoadSpan.IsEnabled.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.IsEnabled = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsEnabled, false);
        }

        if (inventoryScanDefinition.LoadSpan.ScheduledStartTime.Load && inventoryScanDefinition.LoadSpan.ScheduledStartTime.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ScheduledStartTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduledStartTime, DateTime.MinValue);
        }

        if (inventoryScanDefinition.LoadSpan.ScheduledDuration.Load && inventoryScanDefinition.LoadSpan.ScheduledDuration.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ScheduledDuration = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduledDuration, 0);
        }

        if (inventoryScanDefinition.LoadSpan.ScheduleOnWeekends.Load && inventoryScanDefinition.LoadSpan.ScheduleOnWeekends.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ScheduleOnWeekends = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleOnWeekends, false);
        }

        if (inventoryScanDefinition.LoadSpan.EmailAddressesToNotify.Load && inventoryScanDefinition.LoadSpan.EmailAddressesToNotify.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.EmailAddressesToNotify = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EmailAddressesToNotify, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.WMIImpersonate.Load && inventoryScanDefinition.LoadSpan.WMIImpersonate.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.WMIImpersonate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WMIImpersonate, false);
        }

        if (inventoryScanDefinition.LoadSpan.WMIUserName.Load && inventoryScanDefinition.LoadSpan.WMIUserName.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.WMIUserName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WMIUserName, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.WMIPassword.Load && inventoryScanDefinition.LoadSpan.WMIPassword.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.WMIPassword = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WMIPassword, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.SnmpCommunityString.Load && inventoryScanDefinition.LoadSpan.SnmpCommunityString.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.SnmpCommunityString = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SnmpCommunityString, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.LastRun.Load && inventoryScanDefinition.LoadSpan.LastRun.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.LastRun = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastRun, DateTime.MinValue);
        }

        if (inventoryScanDefinition.LoadSpan.EnableAutoAssetCreate.Load && inventoryScanDefinition.LoadSpan.EnableAutoAssetCreate.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.EnableAutoAssetCreate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EnableAutoAssetCreate, false);
        }

        if (inventoryScanDefinition.LoadSpan.PopulateAssetSerialNumber.Load && inventoryScanDefinition.LoadSpan.PopulateAssetSerialNumber.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.PopulateAssetSerialNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PopulateAssetSerialNumber, false);
        }

        if (inventoryScanDefinition.LoadSpan.Guid.Load && inventoryScanDefinition.LoadSpan.Guid.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.IPAdressesIncluded.Load && inventoryScanDefinition.LoadSpan.IPAdressesIncluded.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.IPAdressesIncluded = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IPAdressesIncluded, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.IPAdressesExcluded.Load && inventoryScanDefinition.LoadSpan.IPAdressesExcluded.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.IPAdressesExcluded = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IPAdressesExcluded, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.IPHosts.Load && inventoryScanDefinition.LoadSpan.IPHosts.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.IPHosts = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IPHosts, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.ADPath.Load && inventoryScanDefinition.LoadSpan.ADPath.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ADPath = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ADPath, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.ADScanUsingQuery.Load && inventoryScanDefinition.LoadSpan.ADScanUsingQuery.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ADScanUsingQuery = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ADScanUsingQuery, false);
        }

        if (inventoryScanDefinition.LoadSpan.ADQuery.Load && inventoryScanDefinition.LoadSpan.ADQuery.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ADQuery = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ADQuery, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.ADImpersonate.Load && inventoryScanDefinition.LoadSpan.ADImpersonate.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ADImpersonate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ADImpersonate, false);
        }

        if (inventoryScanDefinition.LoadSpan.ADUserName.Load && inventoryScanDefinition.LoadSpan.ADUserName.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ADUserName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ADUserName, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.ADPassword.Load && inventoryScanDefinition.LoadSpan.ADPassword.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ADPassword = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ADPassword, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.DNSHosts.Load && inventoryScanDefinition.LoadSpan.DNSHosts.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.DNSHosts = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DNSHosts, string.Empty);
        }

        if (inventoryScanDefinition.LoadSpan.OverrideSchedule.Load && inventoryScanDefinition.LoadSpan.OverrideSchedule.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.OverrideSchedule = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OverrideSchedule, false);
        }

        if (inventoryScanDefinition.LoadSpan.AssetTypes.Load && inventoryScanDefinition.LoadSpan.AssetTypes.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.AssetTypes = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssetTypes, 0);
        }

        if (inventoryScanDefinition.LoadSpan.ScheduledDaysOfWeekToScan.Load && inventoryScanDefinition.LoadSpan.ScheduledDaysOfWeekToScan.State != LoadSpanState.Dirty)
        {
          // The stored int is cast back to the enum with 0 as the default. ScheduledFrequency and
          // ScanType below use -1 instead.
          inventoryScanDefinition.ScheduledDaysOfWeekToScan = (WeekDays)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduledDaysOfWeekToScan, 0);
        }

        if (inventoryScanDefinition.LoadSpan.ScheduledDaysOfMonthToScan.Load && inventoryScanDefinition.LoadSpan.ScheduledDaysOfMonthToScan.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ScheduledDaysOfMonthToScan = (InventoryScanDefinitionScheduledMonthlyDaysToScan)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduledDaysOfMonthToScan, 0);
        }

        if (inventoryScanDefinition.LoadSpan.ScheduledFrequency.Load && inventoryScanDefinition.LoadSpan.ScheduledFrequency.State != LoadSpanState.Dirty)
        {
          // With -1 as the default, a row with no value gives the enum value whose int is -1,
          // whether or not the enum names such a member.
          inventoryScanDefinition.ScheduledFrequency = (InventoryScanDefinitionFrequency)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduledFrequency, -1);
        }

        if (inventoryScanDefinition.LoadSpan.ScanType.Load && inventoryScanDefinition.LoadSpan.ScanType.State != LoadSpanState.Dirty)
        {
          inventoryScanDefinition.ScanType = (InventoryScanDefinitionScanType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScanType, -1);
        }

        // The asset foreign key is read as an int, with 0 as the default.
        int assetIdentifier = 0;
        if (inventoryScanDefinition.LoadSpan.Asset.Load && inventoryScanDefinition.LoadSpan.Asset.State != LoadSpanState.Dirty)
        {
          assetIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssetIdentifier, 0);
          // Three cases apply. A positive key that differs from the current Asset.Identifier
          // replaces Asset with new Asset(key). A positive key equal to it keeps the existing
          // Asset instance as it is. Zero or less installs a fresh Asset() with no key. For
          // example, with current asset 7, row key 7 keeps the instance and row key 9 replaces it.
          // The current Asset is read here, so it must not be null.
          if (assetIdentifier > 0)
          {
            if (assetIdentifier != inventoryScanDefinition.Asset.Identifier)
            {
              inventoryScanDefinition.Asset = new Asset(assetIdentifier);
            }
          }
          else
          {
            inventoryScanDefinition.Asset = new Asset();
          }
        }

        // Ends the loading bracket opened before the first property assignment.
        inventoryScanDefinition.SetLoadingStatus(false);
			}

      // Returns the same instance that was passed in, whether or not any property was filled.
      return inventoryScanDefinition;
		}
		
		/// <summary>
		/// Builds the SELECT text for a load span and an optional query. Without paging the shape
		/// is SELECT columns FROM table, then joins, WHERE and ORDER BY. With paging, the inner
		/// select gains a ROW_NUMBER column and is wrapped in an outer select that keeps only one
		/// range of row numbers.
		/// </summary>
		protected string GetSelectStatement(InventoryScanDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      StringBuilder sqlCommandText = new StringBuilder("SELECT ");

      // The column list is computed once because the paging wrapper below reuses the same text in
      // its outer SELECT.
      string columnsToSelect = this.GetColumnsToSelect(loadSpan);
      sqlCommandText.Append(columnsToSelect);

      if (entityQuery != null && entityQuery.EnablePaging)
      {
        sqlCommandText.Append(", ROW_NUMBER() OVER(ORDER BY ");
        if (String.IsNullOrEmpty(entityQuery.SortExpression))
        {
          // With no sort expression the row numbers follow the primary key, so paging still has a
          // fixed order.
          sqlCommandText.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
        }
        else
        {
          sqlCommandText.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
        }
        // The alias RowNum is what the outer paging filter and ordering refer to.
        sqlCommandText.Append(") as RowNum");
      }

      // FROM comes after the optional ROW_NUMBER column, so that column stays part of the select
      // list.
      sqlCommandText.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

      if (entityQuery != null)
      {
        sqlCommandText.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
        sqlCommandText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
      }

      // ORDER BY is only added when paging is off. With paging on, the sort drives ROW_NUMBER
      // instead, and the outer query orders by RowNum.
      if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
      {
        sqlCommandText.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
      }

      if (entityQuery != null && entityQuery.EnablePaging)
      {
        // The derived table is aliased with the table name itself, so table-qualified columns
        // reused in the outer SELECT, such as INVENTORY_SCAN_DEFINITIONS.ID, still resolve.
        sqlCommandText.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
        // StartRowIndex counts from zero while RowNum counts from one. StartRowIndex 20 with
        // MaximumRows 10 gives RowNum BETWEEN 21 AND 30, the 21st to 30th rows, with both bounds
        // included.
        sqlCommandText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
      }
      
      return sqlCommandText.ToString();
    }

    /// <summary>
    /// Always starts with the qualified ID column, which the load paths read to build or identify
    /// each entity. Every other column is added only when the span asks to load it and it is not
    /// Dirty, each qualified and bracketed, for example ", INVENTORY_SCAN_DEFINITIONS.[NAME]".
    /// </summary>
    protected string GetColumnsToSelect(InventoryScanDefinitionLoadSpan loadSpan)
        {
      StringBuilder columnsToSelect = new StringBuilder();
      columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Skipping Dirty properties here matches LoadFromReader, which leaves those properties
            // untouched.
            if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
            }

            if (loadSpan.IsEnabled.Load && loadSpan.IsEnabled.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsEnabled);
            }

            if (loadSpan.ScheduledStartTime.Load && loadSpan.ScheduledStartTime.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduledStartTime);
            }

            if (loadSpan.ScheduledDuration.Load && loadSpan.ScheduledDuration.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduledDuration);
            }

            if (loadSpan.ScheduleOnWeekends.Load && loadSpan.ScheduleOnWeekends.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleOnWeekends);
            }

            if (loadSpan.EmailAddressesToNotify.Load && loadSpan.EmailAddressesToNotify.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EmailAddressesToNotify);
            }

            if (loadSpan.WMIImpersonate.Load && loadSpan.WMIImpersonate.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WMIImpersonate);
            }

            if (loadSpan.WMIUserName.Load && loadSpan.WMIUserName.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WMIUserName);
            }

            if (loadSpan.WMIPassword.Load && loadSpan.WMIPassword.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WMIPassword);
            }

            if (loadSpan.SnmpCommunityString.Load && loadSpan.SnmpCommunityString.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SnmpCommunityString);
            }

            if (loadSpan.LastRun.Load && loadSpan.LastRun.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastRun);
            }

            if (loadSpan.EnableAutoAssetCreate.Load && loadSpan.EnableAutoAssetCreate.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EnableAutoAssetCreate);
            }

            if (loadSpan.PopulateAssetSerialNumber.Load && loadSpan.PopulateAssetSerialNumber.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PopulateAssetSerialNumber);
            }

            if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
            }

            if (loadSpan.IPAdressesIncluded.Load && loadSpan.IPAdressesIncluded.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IPAdressesIncluded);
            }

            if (loadSpan.IPAdressesExcluded.Load && loadSpan.IPAdressesExcluded.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IPAdressesExcluded);
            }

            if (loadSpan.IPHosts.Load && loadSpan.IPHosts.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IPHosts);
            }

            if (loadSpan.ADPath.Load && loadSpan.ADPath.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ADPath);
            }

            if (loadSpan.ADScanUsingQuery.Load && loadSpan.ADScanUsingQuery.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ADScanUsingQuery);
            }

            if (loadSpan.ADQuery.Load && loadSpan.ADQuery.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ADQuery);
            }

            if (loadSpan.ADImpersonate.Load && loadSpan.ADImpersonate.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ADImpersonate);
            }

            if (loadSpan.ADUserName.Load && loadSpan.ADUserName.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ADUserName);
            }

            if (loadSpan.ADPassword.Load && loadSpan.ADPassword.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ADPassword);
            }

            if (loadSpan.DNSHosts.Load && loadSpan.DNSHosts.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DNSHosts);
            }

            if (loadSpan.OverrideSchedule.Load && loadSpan.OverrideSchedule.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OverrideSchedule);
            }

            if (loadSpan.AssetTypes.Load && loadSpan.AssetTypes.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssetTypes);
            }

            if (loadSpan.ScheduledDaysOfWeekToScan.Load && loadSpan.ScheduledDaysOfWeekToScan.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduledDaysOfWeekToScan);
            }

            if (loadSpan.ScheduledDaysOfMonthToScan.Load && loadSpan.ScheduledDaysOfMonthToScan.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduledDaysOfMonthToScan);
            }

            if (loadSpan.ScheduledFrequency.Load && loadSpan.ScheduledFrequency.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduledFrequency);
            }

            if (loadSpan.ScanType.Load && loadSpan.ScanType.State != LoadSpanState.Dirty)
            {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScanType);
                 }

            // The Asset property is selected through its foreign-key column ID_ASSET, and
            // LoadFromReader turns that key into an Asset object.
            if (loadSpan.Asset.Load && loadSpan.Asset.State != LoadSpanState.Dirty)
                 {
        columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssetIdentifier);
            }

      return columnsToSelect.ToString();
		}

		#endregion

    #region Inner Classes

    /// <summary>
    /// Holds the table name, the column-name constants, the ColumnInfo descriptors used when
    /// binding parameters, and the two callbacks EntityQuery uses to resolve property names and add
    /// joins.
    /// </summary>
    internal class DataDefinitionsBase
    {
      public const string Table = "INVENTORY_SCAN_DEFINITIONS";

      #region Column Names

      /// <summary>
      /// Several constants differ from their property names, such as SnmpCommunityString mapping to
      /// SNMP_COMMUNITY and ADImpersonate to AD_IMPERSONATE_AD_AUTHENTICATION. SQL text must
      /// therefore use these constants, not the property names.
      /// </summary>
      public const string Identifier = "ID";
      public const string Name = "NAME";
      public const string IsEnabled = "IS_ENABLED";
      public const string ScheduledStartTime = "SCHEDULED_START_TIME";
      public const string ScheduledDuration = "SCHEDULED_DURATION";
      public const string ScheduleOnWeekends = "SCHEDULE_ON_WEEKENDS";
      public const string EmailAddressesToNotify = "EMAIL_ADDRESSES_TO_NOTIFY";
      public const string WMIImpersonate = "WMI_IMPERSONATE";
      public const string WMIUserName = "WMI_USER_NAME";
      public const string WMIPassword = "WMI_PASSWORD";
      public const string SnmpCommunityString = "SNMP_COMMUNITY";
      public const string LastRun = "LAST_RUN";
      public const string EnableAutoAssetCreate = "ENABLE_AUTO_ASSET_CREATE";
      public const string PopulateAssetSerialNumber = "POPULATE_ASSET_SERIAL_NUMBER";
      public const string Guid = "GUID";
      public const string IPAdressesIncluded = "IP_ADDRESSES_INCLUDED";
      public const string IPAdressesExcluded = "IP_ADDRESSES_EXCLUDED";
      public const string IPHosts = "IP_HOSTS";
      public const string ADPath = "AD_PATH";
      public const string ADScanUsingQuery = "AD_SCAN_USING_QUERY";
      public const string ADQuery = "AD_QUERY";
      public const string ADImpersonate = "AD_IMPERSONATE_AD_AUTHENTICATION";
      public const string ADUserName = "AD_USER_NAME";
      public const string ADPassword = "AD_PASSWORD";
      public const string DNSHosts = "DNS_HOSTS";
      public const string OverrideSchedule = "OVERRIDE_SCHEDULE";
      public const string AssetTypes = "ASSET_TYPES";
      public const string ScheduledDaysOfWeekToScan = "SCHEDULED_DAYS_OF_WEEK_TO_SCAN";
      public const string ScheduledDaysOfMonthToScan = "SCHEDULED_DAYS_OF_MONTH_TO_SCAN";
      public const string ScheduledFrequency = "SCHEDULED_FREQUENCY";
      public const string ScanType = "SCAN_TYPE";
      public const string AssetIdentifier = "ID_ASSET";

      #endregion

      #region Columns

      /// <summary>
      /// Each ColumnInfo pairs a column name with a ParameterType and, for some columns, a size
      /// argument. Insert, Update and Load pass these descriptors to AddParameter when binding
      /// values.
      /// </summary>
      public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
      public static readonly ColumnInfo NameColumn = new ColumnInfo(DataDefinitionsBase.Name, ParameterType.String, 100);
      public static readonly ColumnInfo IsEnabledColumn = new ColumnInfo(DataDefinitionsBase.IsEnabled, ParameterType.Boolean);
      public static readonly ColumnInfo ScheduledStartTimeColumn = new ColumnInfo(DataDefinitionsBase.ScheduledStartTime, ParameterType.DateTime);
      public static readonly ColumnInfo ScheduledDurationColumn = new ColumnInfo(DataDefinitionsBase.ScheduledDuration, ParameterType.Int32);
      public static readonly ColumnInfo ScheduleOnWeekendsColumn = new ColumnInfo(DataDefinitionsBase.ScheduleOnWeekends, ParameterType.Boolean);
      public static readonly ColumnInfo EmailAddressesToNotifyColumn = new ColumnInfo(DataDefinitionsBase.EmailAddressesToNotify, ParameterType.String);
      public static readonly ColumnInfo WMIImpersonateColumn = new ColumnInfo(DataDefinitionsBase.WMIImpersonate, ParameterType.Boolean);
      public static readonly ColumnInfo WMIUserNameColumn = new ColumnInfo(DataDefinitionsBase.WMIUserName, ParameterType.String, 100);
      public static readonly ColumnInfo WMIPasswordColumn = new ColumnInfo(DataDefinitionsBase.WMIPassword, ParameterType.String, 100);
      public static readonly ColumnInfo SnmpCommunityStringColumn = new ColumnInfo(DataDefinitionsBase.SnmpCommunityString, ParameterType.String, 64);
      public static readonly ColumnInfo LastRunColumn = new ColumnInfo(DataDefinitionsBase.LastRun, ParameterType.DateTime);
      public static readonly ColumnInfo EnableAutoAssetCreateColumn = new ColumnInfo(DataDefinitionsBase.EnableAutoAssetCreate, ParameterType.Boolean);
      public static readonly ColumnInfo PopulateAssetSerialNumberColumn = new ColumnInfo(DataDefinitionsBase.PopulateAssetSerialNumber, ParameterType.Boolean);
      /// <summary>
      /// The Guid column is bound as ParameterType.Object with size 16, the byte length of a Guid.
      /// </summary>
      public static readonly ColumnInfo GuidColumn = new ColumnInfo(DataDefinitionsBase.Guid, ParameterType.Object, 16);
      public static readonly ColumnInfo IPAdressesIncludedColumn = new ColumnInfo(DataDefinitionsBase.IPAdressesIncluded, ParameterType.String);
      public static readonly ColumnInfo IPAdressesExcludedColumn = new ColumnInfo(DataDefinitionsBase.IPAdressesExcluded, ParameterType.String);
      public static readonly ColumnInfo IPHostsColumn = new ColumnInfo(DataDefinitionsBase.IPHosts, ParameterType.String);
      public static readonly ColumnInfo ADPathColumn = new ColumnInfo(DataDefinitionsBase.ADPath, ParameterType.String);
      public static readonly ColumnInfo ADScanUsingQueryColumn = new ColumnInfo(DataDefinitionsBase.ADScanUsingQuery, ParameterType.Boolean);
      public static readonly ColumnInfo ADQueryColumn = new ColumnInfo(DataDefinitionsBase.ADQuery, ParameterType.String);
      public static readonly ColumnInfo ADImpersonateColumn = new ColumnInfo(DataDefinitionsBase.ADImpersonate, ParameterType.Boolean);
      public static readonly ColumnInfo ADUserNameColumn = new ColumnInfo(DataDefinitionsBase.ADUserName, ParameterType.String, 100);
      public static readonly ColumnInfo ADPasswordColumn = new ColumnInfo(DataDefinitionsBase.ADPassword, ParameterType.String, 100);
      public static readonly ColumnInfo DNSHostsColumn = new ColumnInfo(DataDefinitionsBase.DNSHosts, ParameterType.String);
      public static readonly ColumnInfo OverrideScheduleColumn = new ColumnInfo(DataDefinitionsBase.OverrideSchedule, ParameterType.Boolean);
      public static readonly ColumnInfo AssetTypesColumn = new ColumnInfo(DataDefinitionsBase.AssetTypes, ParameterType.Int32);
      public static readonly ColumnInfo ScheduledDaysOfWeekToScanColumn = new ColumnInfo(DataDefinitionsBase.ScheduledDaysOfWeekToScan, ParameterType.Int32);
      public static readonly ColumnInfo ScheduledDaysOfMonthToScanColumn = new ColumnInfo(DataDefinitionsBase.ScheduledDaysOfMonthToScan, ParameterType.Int32);
      public static readonly ColumnInfo ScheduledFrequencyColumn = new ColumnInfo(DataDefinitionsBase.ScheduledFrequency, ParameterType.Int32);
      public static readonly ColumnInfo ScanTypeColumn = new ColumnInfo(DataDefinitionsBase.ScanType, ParameterType.Int32);
      public static readonly ColumnInfo AssetIdentifierColumn = new ColumnInfo(DataDefinitionsBase.AssetIdentifier, ParameterType.Int32);
      #endregion

      /// <summary>
      /// Rewrites a property name, optionally followed by a space and more text such as a sort
      /// direction, into a qualified column reference. For example, "Name DESC" with no alias
      /// becomes "INVENTORY_SCAN_DEFINITIONS.NAME DESC", and "LastRun" with alias "T" becomes
      /// "T.LAST_RUN". An unrecognised name throws NotSupportedException.
      /// </summary>
      public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
        if (String.IsNullOrEmpty(tableAlias))
        {
          // An empty or null alias falls back to the table name, matching the qualification
          // GetSelectStatement uses.
          tableAlias = DataDefinitionsBase.Table;
        }
        string tableAliasDot = tableAlias + ".";

        // Names that begin with "Asset." go to the asset provider's resolver, with the prefix
        // removed and the alias ASSET__ID_ASSET, the same alias AddJoinsForPropertyName gives the
        // joined ASSET table. "AssetTypes" has no dot, so it falls through to its own branch
        // below.
        if (valueContainingPropertyName.StartsWith("Asset."))
        {
          valueContainingPropertyName = valueContainingPropertyName.Replace("Asset.", String.Empty);
          return AssetProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "ASSET", AssetIdentifier));
        }
        else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
        {
          // Each branch matches the exact name or the name followed by a space. Replace then swaps
          // every occurrence of that name in the string, not only the first.
          return valueContainingPropertyName.Replace("Identifier", tableAliasDot + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
          // "WMIUserName" and "ADUserName" end in "Name" but neither equals "Name" nor starts with
          // "Name ", so they pass this branch and reach their own.
          return valueContainingPropertyName.Replace("Name", tableAliasDot + Name);
				}
				else if (valueContainingPropertyName.Equals("IsEnabled") || valueContainingPropertyName.StartsWith("IsEnabled "))
				{
          return valueContainingPropertyName.Replace("IsEnabled", tableAliasDot + IsEnabled);
				}
				else if (valueContainingPropertyName.Equals("ScheduledStartTime") || valueContainingPropertyName.StartsWith("ScheduledStartTime "))
				{
          return valueContainingPropertyName.Replace("ScheduledStartTime", tableAliasDot + ScheduledStartTime);
				}
				else if (valueContainingPropertyName.Equals("ScheduledDuration") || valueContainingPropertyName.StartsWith("ScheduledDuration "))
				{
          return valueContainingPropertyName.Replace("ScheduledDuration", tableAliasDot + ScheduledDuration);
				}
				else if (valueContainingPropertyName.Equals("ScheduleOnWeekends") || valueContainingPropertyName.StartsWith("ScheduleOnWeekends "))
				{
          return valueContainingPropertyName.Replace("ScheduleOnWeekends", tableAliasDot + ScheduleOnWeekends);
				}
				else if (valueContainingPropertyName.Equals("EmailAddressesToNotify") || valueContainingPropertyName.StartsWith("EmailAddressesToNotify "))
				{
          return valueContainingPropertyName.Replace("EmailAddressesToNotify", tableAliasDot + EmailAddressesToNotify);
				}
				else if (valueContainingPropertyName.Equals("WMIImpersonate") || valueContainingPropertyName.StartsWith("WMIImpersonate "))
				{
          return valueContainingPropertyName.Replace("WMIImpersonate", tableAliasDot + WMIImpersonate);
				}
				else if (valueContainingPropertyName.Equals("WMIUserName") || valueContainingPropertyName.StartsWith("WMIUserName "))
				{
          return valueContainingPropertyName.Replace("WMIUserName", tableAliasDot + WMIUserName);
				}
				else if (valueContainingPropertyName.Equals("WMIPassword") || valueContainingPropertyName.StartsWith("WMIPassword "))
				{
          return valueContainingPropertyName.Replace("WMIPassword", tableAliasDot + WMIPassword);
				}
				else if (valueContainingPropertyName.Equals("SnmpCommunityString") || valueContainingPropertyName.StartsWith("SnmpCommunityString "))
				{
          return valueContainingPropertyName.Replace("SnmpCommunityString", tableAliasDot + SnmpCommunityString);
				}
				else if (valueContainingPropertyName.Equals("LastRun") || valueContainingPropertyName.StartsWith("LastRun "))
				{
          return valueContainingPropertyName.Replace("LastRun", tableAliasDot + LastRun);
				}
				else if (valueContainingPropertyName.Equals("EnableAutoAssetCreate") || valueContainingPropertyName.StartsWith("EnableAutoAssetCreate "))
				{
          return valueContainingPropertyName.Replace("EnableAutoAssetCreate", tableAliasDot + EnableAutoAssetCreate);
				}
				else if (valueContainingPropertyName.Equals("PopulateAssetSerialNumber") || valueContainingPropertyName.StartsWith("PopulateAssetSerialNumber "))
				{
          return valueContainingPropertyName.Replace("PopulateAssetSerialNumber", tableAliasDot + PopulateAssetSerialNumber);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
          return valueContainingPropertyName.Replace("Guid", tableAliasDot + Guid);
				}
				else if (valueContainingPropertyName.Equals("IPAdressesIncluded") || valueContainingPropertyName.StartsWith("IPAdressesIncluded "))
				{
          return valueContainingPropertyName.Replace("IPAdressesIncluded", tableAliasDot + IPAdressesIncluded);
				}
				else if (valueContainingPropertyName.Equals("IPAdressesExcluded") || valueContainingPropertyName.StartsWith("IPAdressesExcluded "))
				{
          return valueContainingPropertyName.Replace("IPAdressesExcluded", tableAliasDot + IPAdressesExcluded);
				}
				else if (valueContainingPropertyName.Equals("IPHosts") || valueContainingPropertyName.StartsWith("IPHosts "))
				{
          return valueContainingPropertyName.Replace("IPHosts", tableAliasDot + IPHosts);
				}
				else if (valueContainingPropertyName.Equals("ADPath") || valueContainingPropertyName.StartsWith("ADPath "))
				{
          return valueContainingPropertyName.Replace("ADPath", tableAliasDot + ADPath);
				}
				else if (valueContainingPropertyName.Equals("ADScanUsingQuery") || valueContainingPropertyName.StartsWith("ADScanUsingQuery "))
				{
          return valueContainingPropertyName.Replace("ADScanUsingQuery", tableAliasDot + ADScanUsingQuery);
				}
				else if (valueContainingPropertyName.Equals("ADQuery") || valueContainingPropertyName.StartsWith("ADQuery "))
				{
          return valueContainingPropertyName.Replace("ADQuery", tableAliasDot + ADQuery);
				}
				else if (valueContainingPropertyName.Equals("ADImpersonate") || valueContainingPropertyName.StartsWith("ADImpersonate "))
				{
          return valueContainingPropertyName.Replace("ADImpersonate", tableAliasDot + ADImpersonate);
				}
				else if (valueContainingPropertyName.Equals("ADUserName") || valueContainingPropertyName.StartsWith("ADUserName "))
				{
          return valueContainingPropertyName.Replace("ADUserName", tableAliasDot + ADUserName);
				}
				else if (valueContainingPropertyName.Equals("ADPassword") || valueContainingPropertyName.StartsWith("ADPassword "))
				{
          return valueContainingPropertyName.Replace("ADPassword", tableAliasDot + ADPassword);
				}
				else if (valueContainingPropertyName.Equals("DNSHosts") || valueContainingPropertyName.StartsWith("DNSHosts "))
				{
          return valueContainingPropertyName.Replace("DNSHosts", tableAliasDot + DNSHosts);
				}
				else if (valueContainingPropertyName.Equals("OverrideSchedule") || valueContainingPropertyName.StartsWith("OverrideSchedule "))
				{
          return valueContainingPropertyName.Replace("OverrideSchedule", tableAliasDot + OverrideSchedule);
				}
				else if (valueContainingPropertyName.Equals("AssetTypes") || valueContainingPropertyName.StartsWith("AssetTypes "))
				{
          return valueContainingPropertyName.Replace("AssetTypes", tableAliasDot + AssetTypes);
				}
				else if (valueContainingPropertyName.Equals("ScheduledDaysOfWeekToScan") || valueContainingPropertyName.StartsWith("ScheduledDaysOfWeekToScan "))
				{
          return valueContainingPropertyName.Replace("ScheduledDaysOfWeekToScan", tableAliasDot + ScheduledDaysOfWeekToScan);
				}
				else if (valueContainingPropertyName.Equals("ScheduledDaysOfMonthToScan") || valueContainingPropertyName.StartsWith("ScheduledDaysOfMonthToScan "))
				{
          return valueContainingPropertyName.Replace("ScheduledDaysOfMonthToScan", tableAliasDot + ScheduledDaysOfMonthToScan);
				}
				else if (valueContainingPropertyName.Equals("ScheduledFrequency") || valueContainingPropertyName.StartsWith("ScheduledFrequency "))
				{
          return valueContainingPropertyName.Replace("ScheduledFrequency", tableAliasDot + ScheduledFrequency);
				}
				else if (valueContainingPropertyName.Equals("ScanType") || valueContainingPropertyName.StartsWith("ScanType "))
				{
          return valueContainingPropertyName.Replace("ScanType", tableAliasDot + ScanType);
				}

        // Reached only when no branch matched; the message quotes the whole input.
        throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
      }

      /// <summary>
      /// For an "Asset." property, adds the join that property needs to the joins list and then
      /// recurses into the asset provider so deeper paths add their own joins. Any other property
      /// name adds nothing. The alias defaults to the table name when none is given.
      /// </summary>
      public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
        if (String.IsNullOrEmpty(tableAlias))
        {
          tableAlias = DataDefinitionsBase.Table;
        }

        if (valueContainingPropertyName.StartsWith("Asset."))
        {
          // Builds the alias from the fixed name ASSET and the foreign-key column, giving
          // ASSET__ID_ASSET, the same alias ResolvePropertyName uses.
          string joinTableAlias = String.Format("{0}__{1}", "ASSET", AssetIdentifier);

          // Adds the join only when no existing entry already mentions the alias, so several Asset
          // properties in one query produce a single join.
          if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
          {
            // With innerJoin false and no alias given, this produces " LEFT OUTER JOIN ASSET AS
            // ASSET__ID_ASSET ON INVENTORY_SCAN_DEFINITIONS.ID_ASSET = ASSET__ID_ASSET.ID".
            joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
              innerJoin ? "INNER" : "LEFT OUTER",
							"ASSET",
              joinTableAlias,
              tableAlias,
              AssetIdentifier,
              Identifier));
					}

          valueContainingPropertyName = valueContainingPropertyName.Replace("Asset.", String.Empty);
          // The joined alias becomes the parent alias for the asset provider, so any joins it adds
          // hang off ASSET__ID_ASSET.
          AssetProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
        }
			}
		}
    #endregion
	}
}
