/*
 * Reads and writes the application's configuration tables through the das object inherited from
 * DataProxyService. The bulk settings pages go through stored procedures, while single columns,
 * link tables and lock flags use SQL text built here. Methods that add parameters to das clear
 * them once their command has run, so the next command does not start with stale parameters.
 * IsValidEnvironment runs a T-SQL script that folds missing databases and version mismatches into
 * one bit-flag value. Save(GlobalConfigData) runs two dirty-field UPDATE builders inside one
 * transaction and fails when neither has anything to write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;

using Fenvolia.cAsset.Facade.Config;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// All database work goes through the inherited das field. The partial GlobalConfigData save
	/// also uses TransactionManager to group its statements.
	/// </summary>
	public class ConfigProxyService : DataProxyService
	{
		#region public methods

		/// <summary>
		/// Runs the GET_CONFIG_OPTIONS procedure with the "CONFIG" argument passed through to das.
		/// It returns the DataSet that das hands back through the out parameter without touching
		/// it.
		/// </summary>
		public DataSet GetConfigOptions()
		{
			DataSet ds = null;

			das.Execute(CommandType.StoredProcedure, "GET_CONFIG_OPTIONS", "CONFIG", out ds);

			return ds;
		}

		/// <summary>
		/// Checks if the correct cSupport databases exist and are at the right revision level.
		/// </summary>
		/// <returns>Validates if this environment is ok to continue launching c.Support.
		/// Returned value is a combination of ApplicationStateError bitwise flags of the states this
		/// installation is in.
		/// </returns>
		public ApplicationStateError IsValidEnvironment()
		{
			// The script adds a distinct power-of-two flag for each missing database: 1, 2, 4, 8
			// and 16 for the five names in order, and 32 for the optional reporting database
			// injected at {0}. If any flag is set it selects @error and returns before the version
			// checks, because GET_DB_VERSION cannot be called in a missing database. Only the
			// first four databases are version-checked, adding 64, 128, 256 and 512 on a mismatch.
			// For example, with the fourth and fifth databases missing it returns 8 + 16 = 24, and
			// no version bits are set.
			string sqlString =
				@"
declare @DBVersion nvarchar(32)
declare @error int
set @error = 0

USE master
IF NOT EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cAsset')
      begin
            set @error = @error + 1
      end
IF NOT EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSupport')
      begin
            set @error = @error + 2
      end
IF NOT EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSupport_Archive')
      begin
            set @error = @error + 4
      end
IF NOT EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSurvey')
      begin
            set @error = @error + 8
      end
IF NOT EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSupport_Workflow')
      begin
            set @error = @error + 16
      end
{0}
if(@error > 0)
      begin
            select @error
            return
      end

EXEC [cAsset].[dbo].[GET_DB_VERSION] @DBVersion OUTPUT
if(@DBVersion != @currentVersion)
      begin
            set @error = @error + 64
      end

EXEC [cSupport].[dbo].[GET_DB_VERSION] @DBVersion OUTPUT
if(@DBVersion != @currentVersion)
      begin
            set @error = @error + 128
      end

EXEC [cSupport_Archive].[dbo].[GET_DB_VERSION] @DBVersion OUTPUT
if(@DBVersion != @currentVersion)
      begin
            set @error = @error + 256
      end

EXEC [cSurvey].[dbo].[GET_DB_VERSION] @DBVersion OUTPUT
if(@DBVersion != @currentVersion)
      begin
            set @error = @error + 512
      end

select @error
";
			// The reporting database is only required when SQL Server reporting is switched on
			// globally. Otherwise the {0} slot becomes an empty string and flag 32 can never be
			// set.
			bool sqlReportingEnabled = SysConfig.Global.SqlServerReportingEnabled;
			// The whole script passes through String.Format, so any literal brace added to it
			// later must be doubled or Format will throw a FormatException.
			sqlString =
				String.Format(sqlString, (sqlReportingEnabled?
				@"IF NOT EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'cSupportReporting')
      begin
            set @error = @error + 32
      end":String.Empty));
			// @currentVersion is the executing assembly's version as a four-part string from
			// Version.ToString(). Each database's GET_DB_VERSION output is compared against it as
			// text, so the stored version must match that exact formatting.
			das.AddParameter("@currentVersion", ParameterDirection.Input, ParameterType.UnicodeString, 20, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
			try
			{
				// The script ends with a single "select @error", so the scalar is an int that is
				// cast to the flag enum. A value of 0 means every database exists and all four
				// versions matched.
				return (ApplicationStateError)(int)das.ExecuteScalar(CommandType.Text, sqlString);
			}
			catch(Exception ex)
			{
				// Any failure, whether from connecting, the script or the cast, is rethrown as a
				// FenvoliaException with the DatabaseError code and the original exception as the
				// inner exception.
				throw new FenvoliaException("An unknown error occurred while checking the current application state of c.Support. ", ExceptionCodes.DatabaseError, ex);
			}
			finally
			{
				// Runs on success and on failure, so @currentVersion never lingers on das for the
				// next command.
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the serialized scan sets stored in CONFIG_ASSET and rebuilds them into a
		/// collection. A caller always gets a collection back, never null.
		/// </summary>
		public ScanSetCollection GetScanSetCollection()
		{
			ScanSetCollection ssc = new ScanSetCollection();

			string columns = string.Format("{0}",("SCAN_SETS"));
			string sqlString = string.Format("SELECT {0} FROM {1}", columns, ("CONFIG_ASSET"));

			IDataReader reader = null;

			das.Execute(CommandType.Text, sqlString, out reader);
			try
			{
				// Only the first row is read. If there is no row, or SCAN_SETS is NULL, the method
				// returns the freshly created empty collection.
				if(reader.Read() && !reader.IsDBNull(0))
				{
					// The column holds binary data, so the value is cast straight to a byte array.
					// A zero-length array is also treated as "no scan sets" and skips Deserialize.
					byte[] scanSets = (byte[])reader[0];
					if(scanSets != null && scanSets.Length > 0)
					{
						ssc.Deserialize(scanSets);
					}
				}
			}
			finally
			{
				// The reader is closed in finally so the connection's reader is released even if
				// Deserialize throws.
				if(reader != null)
				{
					reader.Close();
				}
			}
			return ssc;
		}

		/// <summary>
		/// Method used for the helper service that syncs the incidents
		/// </summary>
		public IncidentStatusCollection GetIncidentStatusesToArchive()
		{
			// The span is created with false and then only Label is switched on. Each status
			// loaded below therefore carries just its label along with its identity.
			IncidentStatusLoadSpan loadSpan = new IncidentStatusLoadSpan(false);
			loadSpan.Label.Load = true;

			IncidentStatusCollection statuses = new IncidentStatusCollection();
			IDataReader reader = null;
			// Reads the status ids that SaveAgentConfigSettings writes. This table is rewritten
			// wholesale there, with a DELETE followed by one INSERT per status.
			string sqlString = "SELECT ID_STATUS FROM CONFIG_ARCHIVE_INCIDENT_STATUSES";
			try
			{
				das.Execute(CommandType.Text, sqlString, out reader);

				while(reader.Read())
				{
					// Each row triggers its own IncidentStatusService.Get call with the same span.
					// An empty table yields an empty collection, and the order follows the
					// reader's row order.
					statuses.Add(IncidentStatusService.Get((int)reader["ID_STATUS"], loadSpan));
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}

			return statuses;
		}

		/// <summary>
		/// Method used for the helper service that syncs config items
		/// </summary>
		public Dictionary<AssetType, ConfigurationItem> GetAssetTypeCITemplateMappings()
		{
			// Each side of the mapping is loaded with a minimal span: the asset type with only
			// Type loaded, and the configuration item with only Name loaded.
			AssetTypeLoadSpan assetTypeLoadSpan = new AssetTypeLoadSpan(false);
			assetTypeLoadSpan.Type.Load = true;
			ConfigurationItemLoadSpan configurationItemLoadSpan = new ConfigurationItemLoadSpan(false);
			configurationItemLoadSpan.Name.Load = true;

			Dictionary<AssetType, ConfigurationItem> mappings = new Dictionary<AssetType, ConfigurationItem>();
			IDataReader reader = null;
			// These are the rows written by the second batch in SaveAgentConfigSettings.
			string sqlString = "SELECT ID_ASSET_TYPE , ID_CONFIGURATION_ITEM FROM CONFIG_AGENT_ASSET_TYPE_CI_TEMPLATE_MAPPING";
			try
			{
				das.Execute(CommandType.Text, sqlString, out reader);

				while(reader.Read())
				{
					// Dictionary.Add throws ArgumentException if two rows produce keys the
					// dictionary treats as equal. How AssetType compares decides whether duplicate
					// ID_ASSET_TYPE rows collide. The reader is still closed by the finally block
					// in that case.
					mappings.Add(AssetTypeService.Get((int)reader["ID_ASSET_TYPE"], assetTypeLoadSpan),
						ConfigurationItemService.Get((int)reader["ID_CONFIGURATION_ITEM"], configurationItemLoadSpan));
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
			return mappings;
		}

		#region save methods
		/// <summary>
		/// Sends every global setting to SAVE_GLOBAL_CONFIG in one call. Unlike
		/// Save(GlobalConfigData), it writes all fields whether or not they changed.
		/// </summary>
		public void SaveGlobalConfigSettings(GlobalConfigData globalData)
		{
			// Save all global configuration values

			#region in incident configuration
			das.AddParameter("@techURL", ParameterDirection.Input, ParameterType.String, 255, globalData.TechURL.Value);
			// Properties read through .Value are wrapper objects that also carry a dirty flag,
			// which UpdateConfigGlobal uses. Here only their current value is sent.
			das.AddParameter("@mobileURL", ParameterDirection.Input, ParameterType.String, 255, globalData.MobileURL.Value);
			das.AddParameter("@endUserURL", ParameterDirection.Input, ParameterType.String, 255, globalData.EndUserURL.Value);
			das.AddParameter("@surveyEndUserURL", ParameterDirection.Input, ParameterType.String, 255, globalData.SurveyEndUserURL);
			das.AddParameter("@emailReplyTo", ParameterDirection.Input, ParameterType.String, 125, globalData.EmailReplyTo.Value);
			das.AddParameter("@categoriesEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalData.CategoriesEnabled.Value);
			das.AddParameter("@categorizationDepth", ParameterDirection.Input, ParameterType.Int, 4, globalData.CategorizationDepth);
			das.AddParameter("@assetEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalData.AssetEnabled);
			das.AddParameter("@permissionsEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalData.PermissionsEnabled);
			das.AddParameter("@mobileEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalData.MobileEnabled.Value);
			das.AddParameter("@EUDEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalData.EUDEnabled.Value);
			das.AddParameter("@outboundMailServer", ParameterDirection.Input, ParameterType.UnicodeString, 50, globalData.OutboundMailServer.Value);
			das.AddParameter("@outboundMailUserName", ParameterDirection.Input, ParameterType.UnicodeString, 50, globalData.OutboundMailUserName.Value);
			das.AddParameter("@outboundMailUseSMTPAuthentication", ParameterDirection.Input, ParameterType.Bool, 1, globalData.OutboundMailUseSMTPAuthentication.Value);
			// The encryption type is an enum, so it is cast to int for the Int parameter.
			das.AddParameter("@outboundMailConnectionEncryptionType", ParameterDirection.Input, ParameterType.Int, 4, (int)globalData.OutboundMailConnectionEncryptionType.Value);
			das.AddParameter("@outboundMailPortNumber", ParameterDirection.Input, ParameterType.Int, 4, globalData.OutboundMailPortNumber.Value);
			das.AddParameter("@loginTimeOut", ParameterDirection.Input, ParameterType.Int, 4, globalData.LoginTimeOut);
			das.AddParameter("@surveyEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalData.SurveyEnabled);
			das.AddParameter("@surveyQuestionEditEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalData.SurveyQuestionEditEnabled);
			das.AddParameter("@othersToNotifyEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalData.OthersToNotifyEnabled);
			das.AddParameter("@allowImageUploads", ParameterDirection.Input, ParameterType.Bool, 1, globalData.AllowImageUploads);
			das.AddParameter("@approvalsEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalData.ApprovalsEnabled.Value);
			das.AddParameter("@useProblemManagement", ParameterDirection.Input, ParameterType.Bool, 1, globalData.UseProblemManagement.Value);
			das.AddParameter("@useChangeManagement", ParameterDirection.Input, ParameterType.Bool, 1, globalData.UseChangeManagement.Value);
			das.AddParameter("@usePurchasing", ParameterDirection.Input, ParameterType.Bool, 1, globalData.UsePurchasing.Value);
			das.AddParameter("@useSilverlightCharts", ParameterDirection.Input, ParameterType.Bool, 1, globalData.UseSilverlightCharts.Value);
			das.AddParameter("@useServiceContracts", ParameterDirection.Input, ParameterType.Bool, 1, globalData.UseServiceContracts.Value);
			das.AddParameter("@useCMDB", ParameterDirection.Input, ParameterType.Bool, 1, globalData.UseCMDB.Value);
			das.AddParameter("@useServiceCatalogs", ParameterDirection.Input, ParameterType.Bool, 1, globalData.UseServiceCatalogs.Value);
			das.AddParameter("@useMultiLevelCompanies", ParameterDirection.Input, ParameterType.Bool, 1, globalData.UseMultiLevelCompanies.Value);

			// Parameter names must match the procedure's declared parameters. Adding a setting
			// means adding it both here and in SAVE_GLOBAL_CONFIG.
			das.Execute(CommandType.StoredProcedure, "SAVE_GLOBAL_CONFIG");
			das.ClearParameters();
			#endregion
		}

		/// <summary>
		/// Saves the agent scheduling settings through SAVE_AGENT_CONFIG, then rewrites two link
		/// tables using the configuration id the procedure returns. Start-time parameters are
		/// five-character strings.
		/// </summary>
		public void SaveAgentConfigSettings(AgentConfigData agentData)
		{
			das.AddParameter("@dbMaint", ParameterDirection.Input, ParameterType.Bool, 1, agentData.DbMaintenanceEnabled);
			das.AddParameter("@dbMaintStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.DbMaintenanceStartTime);
			das.AddParameter("@notifyInterval", ParameterDirection.Input, ParameterType.Int, 4, agentData.NotifyThreshold);
			das.AddParameter("@slaInterval", ParameterDirection.Input, ParameterType.Int, 255, agentData.SlaThreshold);
			das.AddParameter("@emailProcessInterval", ParameterDirection.Input, ParameterType.Int, 4, agentData.EmailProcessingThreshold);

			das.AddParameter("@surveyAgentThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.SurveyThreshold);
			das.AddParameter("@surveyAgentStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.SurveyStartTime);
			das.AddParameter("@alertAgentThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.AlertThreshold);
			das.AddParameter("@alertAgentStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.AlertStartTime);
			
			das.AddParameter("@serviceContractAgentThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.ServiceContractThreshold);
			das.AddParameter("@serviceContractAgentStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.ServiceContractStartTime);

			das.AddParameter("@assetRemindersEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.AssetRemindersEnabled);
			das.AddParameter("@assetReminderStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.AssetRemindersStartTime);

			das.AddParameter("@assetItemInventoryAgentEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.AssetItemInventoryAgentEnabled);
			das.AddParameter("@assetItemInventoryAgentStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.AssetItemInventoryAgentStartTime);

			das.AddParameter("@licenseManagementEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.LicenseManagementEnabled);
			das.AddParameter("@licenseManagementStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.LicenseManagementStartTime);

			das.AddParameter("@followupRemindersEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.IncidentFollowupRemindersEnabled);
			das.AddParameter("@followupReminderStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.IncidentFollowupRemindersStartTime);

			das.AddParameter("@autoAssetCreateAgentEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.AutoAssetCreateAgentEnabled);
			das.AddParameter("@autoAssetCreateTemplateID", ParameterDirection.Input, ParameterType.Int, 4, agentData.AutoAssetCreateTemplateID);

			das.AddParameter("@assetInvetoryScanAgentEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.AssetInvetoryScanAgentEnabled);

			das.AddParameter("@nabSyncThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.NabSyncThreshold);
			das.AddParameter("@nabSyncStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.NabSyncStartTime);

			das.AddParameter("@crmSyncThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.CRMSyncThreshold);
			das.AddParameter("@crmSyncStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.CRMSyncStartTime);

			das.AddParameter("@rdbSyncThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.RDBSyncThreshold);
			das.AddParameter("@rdbSyncStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.RDBSyncStartTime);

			das.AddParameter("@incidentArchiverEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.IncidentArchiverEnabled);
			das.AddParameter("@elapsedDaysForArchivingIncidents", ParameterDirection.Input, ParameterType.Int, 4, agentData.ElapsedDaysForArchivingIncidents);
			das.AddParameter("@archiveIncidentAgentStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.archiveIncidentAgentStartTime);

			das.AddParameter("@schedulingThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.SchedulingThreshold);
			das.AddParameter("@changeSchedulingThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.ChangeSchedulingThreshold);

			das.AddParameter("@autoAssetCreatePopulateSerialNumber", ParameterDirection.Input, ParameterType.Bool, 1, agentData.AutoAssetCreatePopulateSerialNumber);

			das.AddParameter("@configurationItemRemindersEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.ConfigurationItemRemindersEnabled);
			das.AddParameter("@configurationItemReminderStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.ConfigurationItemRemindersStartTime);

			das.AddParameter("@configurationItemAutoCreateEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.ConfigruationItemAutoCreateAgentEnabled);
			das.AddParameter("@configurationItemAutoCreateThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemAutoCreateThreshold);
			das.AddParameter("@configurationItemAutoCreateStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.ConfigurationItemAutoCreateStartTime);

			// Each optional template or relationship reference follows the same rule. An object
			// still marked IsNew has no stored identifier yet, so DBNull is sent and the column is
			// stored as NULL instead of an id.
			if(agentData.ConfigurationItemAutoCreateAssetTemplate.IsNew)
			{
				das.AddParameter("@configurationItemAutoCreateAssetTemplateId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemAutoCreateAssetTemplateId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemAutoCreateAssetTemplate.Identifier);
			}

			if (agentData.ConfigurationItemAutoCreateCustomerTemplate.IsNew)
			{
				das.AddParameter("@configurationItemAutoCreateCustomerTemplateId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemAutoCreateCustomerTemplateId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemAutoCreateCustomerTemplate.Identifier);
			}

			if (agentData.ConfigurationItemAutoCreateCustomerGroupTemplate.IsNew)
			{
				das.AddParameter("@configurationItemAutoCreateCustomerGroupTemplateId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemAutoCreateCustomerGroupTemplateId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemAutoCreateCustomerGroupTemplate.Identifier);
			}

			if (agentData.ConfigurationItemAutoCreateCustomerGroupRelationship.IsNew)
			{
				das.AddParameter("@configurationItemAutoCreateCustomerGroupRelationshipId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemAutoCreateCustomerGroupRelationshipId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemAutoCreateCustomerGroupRelationship.Identifier);
			}

			// The IsParent flags are plain booleans and are always sent, even when the matching
			// relationship was sent as NULL.
			das.AddParameter("@configurationItemAutoCreateCustomerGroupRelationshipIsParent", ParameterDirection.Input, ParameterType.Bool, 1, agentData.ConfigurationItemAutoCreateCustomerGroupRelationshipIsParent);

			if (agentData.ConfigurationItemAutoCreateCompanyTemplate.IsNew)
			{
				das.AddParameter("@configurationItemAutoCreateCompanyTemplateId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemAutoCreateCompanyTemplateId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemAutoCreateCompanyTemplate.Identifier);
			}


			if (agentData.ConfigurationItemAutoCreateRepTemplate.IsNew)
			{
				das.AddParameter("@configurationItemAutoCreateRepTemplateId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemAutoCreateRepTemplateId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemAutoCreateRepTemplate.Identifier);
			}

			if (agentData.ConfigurationItemAutoCreateRepGroupTemplate.IsNew)
			{
				das.AddParameter("@configurationItemAutoCreateRepGroupTemplateId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemAutoCreateRepGroupTemplateId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemAutoCreateRepGroupTemplate.Identifier);
			}

			if (agentData.ConfigurationItemAutoCreateRepGroupRelationship.IsNew)
			{
				das.AddParameter("@configurationItemAutoCreateRepGroupRelationshipId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemAutoCreateRepGroupRelationshipId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemAutoCreateRepGroupRelationship.Identifier);
			}

			das.AddParameter("@configurationItemAutoCreateRepGroupRelationshipIsParent", ParameterDirection.Input, ParameterType.Bool, 1, agentData.ConfigurationItemAutoCreateRepGroupRelationshipIsParent);


			das.AddParameter("@configurationItemGroupSyncEnabled", ParameterDirection.Input, ParameterType.Bool, 1, agentData.ConfigruationItemGroupSyncAgentEnabled);
			das.AddParameter("@configurationItemGroupSyncThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemGroupSyncThreshold);
			das.AddParameter("@configurationItemGroupSyncStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.ConfigurationItemGroupSyncStartTime);

			if (agentData.ConfigurationItemGroupSyncCustomerTemplate.IsNew)
			{
				das.AddParameter("@configurationItemGroupSyncCustomerTemplateId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemGroupSyncCustomerTemplateId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemGroupSyncCustomerTemplate.Identifier);
			}

			if (agentData.ConfigurationItemGroupSyncCustomerRelationship.IsNew)
			{
				das.AddParameter("@configurationItemGroupSyncCustomerRelationshipId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemGroupSyncCustomerRelationshipId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemGroupSyncCustomerRelationship.Identifier);
			}

			das.AddParameter("@configurationItemGroupSyncCustomerRelationshipIsParent", ParameterDirection.Input, ParameterType.Bool, 1, agentData.ConfigurationItemGroupSyncCustomerRelationshipIsParent);

			if (agentData.ConfigurationItemGroupSyncRepTemplate.IsNew)
			{
				das.AddParameter("@configurationItemGroupSyncRepTemplateId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemGroupSyncRepTemplateId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemGroupSyncRepTemplate.Identifier);
			}

			if (agentData.ConfigurationItemGroupSyncRepRelationship.IsNew)
			{
				das.AddParameter("@configurationItemGroupSyncRepRelationshipId", ParameterDirection.Input, ParameterType.Int, 4, DBNull.Value);
			}
			else
			{
				das.AddParameter("@configurationItemGroupSyncRepRelationshipId", ParameterDirection.Input, ParameterType.Int, 4, agentData.ConfigurationItemGroupSyncRepRelationship.Identifier);
			}

			das.AddParameter("@configurationItemGroupSyncRepRelationshipIsParent", ParameterDirection.Input, ParameterType.Bool, 1, agentData.ConfigurationItemGroupSyncRepRelationshipIsParent);
            
			
			das.AddParameter("@approvalReminderAgentThreshold", ParameterDirection.Input, ParameterType.Int, 4, agentData.ApprovalReminderThreshold);
			das.AddParameter("@approvalReminderAgentStartTime", ParameterDirection.Input, ParameterType.String, 5, agentData.ApprovalReminderStartTime);
			das.AddParameter("@approvalReminderAgentEnabled",ParameterDirection.Input, ParameterType.Bool,1, agentData.ApprovalReminderAgentEnabled);
			
			
			// return parameter for id
			das.AddParameter("@configurationId", ParameterDirection.Output, ParameterType.Int, 4);

			// The output parameter @configurationId must be added before Execute so the procedure
			// can fill it.
			das.Execute(CommandType.StoredProcedure, "SAVE_AGENT_CONFIG");

			Int32 configID;
			// The id is read before ClearParameters, because clearing would discard the output
			// parameter along with its value.
			das.GetParameterValue("@configurationId", out configID);
			// Parameters are cleared before the text batches below, so those batches run with no
			// parameters attached.
			das.ClearParameters();

			// The first batch starts with an unconditional DELETE of the whole table, followed by
			// one INSERT per status. An empty IncidentStatusesToArchive collection leaves the
			// table empty.
			StringBuilder builder = new StringBuilder();
			// We need to save the incident statuses to archive
			builder.Append(String.Format("DELETE FROM {0}",("CONFIG_ARCHIVE_INCIDENT_STATUSES")));
			builder.Append(System.Environment.NewLine);
			// Placeholder order matters: {1} and {3} are the column names, {2} is a quoted value
			// and {4} is unquoted. For example, status 7 with configID 1 becomes "INSERT INTO
			// CONFIG_ARCHIVE_INCIDENT_STATUSES (ID_STATUS, ID_CONFIG) VALUES ('7', 1)".
			string configureArchiveForm = "INSERT INTO {0} ({1}, {3}) VALUES ('{2}', {4})";
			foreach(IncidentStatus s in agentData.IncidentStatusesToArchive)
			{
				builder.Append(String.Format(configureArchiveForm, ("CONFIG_ARCHIVE_INCIDENT_STATUSES"), ("ID_STATUS"), s.Identifier.ToString(), ("ID_CONFIG"), configID));
				builder.Append(System.Environment.NewLine);
			}
			das.Execute(CommandType.Text, builder.ToString());

			// The same DELETE-then-INSERT pattern reuses configureArchiveForm for the mapping
			// table. Asset type 3 mapped to item 12 becomes "VALUES ('3', 12)", with the asset
			// type id in the quoted slot.
			builder = new StringBuilder();
			// We need to save the asset type to CI template mappings
			builder.Append(String.Format("DELETE FROM {0}", ("CONFIG_AGENT_ASSET_TYPE_CI_TEMPLATE_MAPPING")));
			builder.Append(System.Environment.NewLine);
			foreach(KeyValuePair<AssetType, ConfigurationItem> s in agentData.AssetTypeCITemplateMappings)
			{
				builder.Append(String.Format(configureArchiveForm, ("CONFIG_AGENT_ASSET_TYPE_CI_TEMPLATE_MAPPING"), ("ID_ASSET_TYPE"), s.Key.Identifier, ("ID_CONFIGURATION_ITEM"), s.Value.Identifier));
				builder.Append(System.Environment.NewLine);
			}
			das.Execute(CommandType.Text, builder.ToString());
		}

 		/// <summary>
 		/// Updates FORCE_CUST_FIELDS_DATE_PICKER with a literal 1 or 0. The statement has no WHERE
 		/// clause, so every row of CONFIG_GLOBAL is updated.
 		/// </summary>
 		public void SaveCustomFieldsConfigSettings(bool forceDatePicker)
		{
			string sqlString = 
				("UPDATE CONFIG_GLOBAL SET FORCE_CUST_FIELDS_DATE_PICKER = " + (forceDatePicker?"1":"0"));
			das.Execute(CommandType.Text, sqlString);
		}

		/// <summary>
		/// The byte array goes to SAVE_SCAN_SETS with size 0. GetScanSetCollection later reads the
		/// same bytes back from CONFIG_ASSET.
		/// </summary>
		public void SaveScanSets(byte[] scanSets)
		{
			das.AddParameter("@scanSets", ParameterDirection.Input, ParameterType.ByteArray, 0, scanSets);
			das.Execute(CommandType.StoredProcedure, "SAVE_SCAN_SETS");
			das.ClearParameters();
		}

		public void SaveInventoryScanLogDaysToAutoPurge(int numberOfDays)
		{
			das.AddParameter("@maxAge", ParameterDirection.Input, ParameterType.Int, 1, numberOfDays);
			das.Execute(CommandType.StoredProcedure, "SAVE_ASSET_INVENTORY_SCAN_LOG_MAX_AGE");
			das.ClearParameters();
		}

		/// <summary>
		/// Same shape as the scan-log method above, but it targets the procedure for the database
		/// event log age limit.
		/// </summary>
		public void SaveDatabaseEventLogDaysToAutoPurge(int numberOfDays)
		{
			das.AddParameter("@maxAge", ParameterDirection.Input, ParameterType.Int, 1, numberOfDays);
			das.Execute(CommandType.StoredProcedure, "SAVE_DATABASE_EVENT_LOG_MAX_AGE");
			das.ClearParameters();
		}

		/// <summary>
		/// Sends all incident settings to SAVE_INCIDENT_CONFIG. A few parameters are added only
		/// under conditions, and those are left for the procedure to handle when absent.
		/// </summary>
		public void SaveIncidentConfigSettings(IncidentConfigData incidentData)
		{
			// Save all configuration values

			#region in incident configuration
			das.AddParameter("@allowCustomerPrompt", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.AllowCustomerPrompt);
			das.AddParameter("@autoAssetPrompt", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.AutoAssetPrompt);
			// Enum-typed settings such as the default owner type are cast to int.
			das.AddParameter("@defaultOwnerType", ParameterDirection.Input, ParameterType.Int, 4, (int)incidentData.DefaultOwnerType);
			das.AddParameter("@defaultOwnerID", ParameterDirection.Input, ParameterType.Int, 4, incidentData.DefaultOwnerID);
            // @defaultOwnerGroupID is only added when the id is positive. For zero or a negative
            // id the parameter is omitted from the call altogether rather than sent as NULL.
            if (incidentData.DefaultOwnerGroupID > 0)
            { 
                das.AddParameter("@defaultOwnerGroupID", ParameterDirection.Input, ParameterType.Int, 4, incidentData.DefaultOwnerGroupID);
            }
			das.AddParameter("@defaultIncidentStatusID", ParameterDirection.Input, ParameterType.Int, 4, incidentData.DefaultIncidentStatus.Identifier);
			das.AddParameter("@defaultPriority", ParameterDirection.Input, ParameterType.Int, 4, incidentData.DefaultPriority);
			das.AddParameter("@SLAWinnerIsCustomer", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.SLAWinnerIsCustomer);
			das.AddParameter("@useCustomFields", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.UseCustomFields);
			das.AddParameter("@customFieldsTabName", ParameterDirection.Input, ParameterType.UnicodeString, 50, incidentData.CustomFieldsTabName);
			das.AddParameter("@inheritCustomFieldValuesOnHierarchies", ParameterDirection.Input, ParameterType.UnicodeString, 50, incidentData.InheritCustomFieldValuesOnHierarchies);
			das.AddParameter("@useCustWorkHistory", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.UseCustWorkHistory);
			das.AddParameter("@customerWorkHistoryUpdateMethod", ParameterDirection.Input, ParameterType.Int, 4, (int)incidentData.CustomerWorkHistoryUpdateMethod);
			das.AddParameter("@saveRoutingCommentsToWorkHistory", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.SaveRoutingCommentsToWorkHistory);
			das.AddParameter("@autoPlaceCallScriptsInHistory", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.AutoPlaceCallScriptsInHistory);
			das.AddParameter("@acknowledgementEnabled", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.AcknowledgementEnabled);
			das.AddParameter("@followupEnabled", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.UseFollowupField);
			das.AddParameter("@followupDays", ParameterDirection.Input, ParameterType.Int, 4, incidentData.DaysForFollowup);
			das.AddParameter("@followupMessage", ParameterDirection.Input, ParameterType.UnicodeString, 255, incidentData.FollowupMessage);
			das.AddParameter("@useGroupBasedRouting", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.UseGroupBasedRouting);
			das.AddParameter("@groupBasedRoutingMethod", ParameterDirection.Input, ParameterType.Int, 4, (int)incidentData.GroupBasedRoutingMethod);
			das.AddParameter("@useLocationBasedRouting", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.UseLocationBasedRouting);
			das.AddParameter("@locationBasedRoutingMethod", ParameterDirection.Input, ParameterType.Int, 4, (int)incidentData.LocationBasedRoutingMethod);
			das.AddParameter("@useNameBasedRouting", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.UseNameBasedRouting);
			das.AddParameter("@nameBasedRoutingMethod", ParameterDirection.Input, ParameterType.Int, 4, (int)incidentData.NameBasedRoutingMethod);
			das.AddParameter("@useSkillBasedRouting", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.UseSkillBasedRouting);
			das.AddParameter("@skillBasedRoutingMethod", ParameterDirection.Input, ParameterType.Int, 4, (int)incidentData.SkillBasedRoutingMethod);
			das.AddParameter("@useLocationBySkillBasedRouting", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.UseLocationBySkillBasedRouting);
			das.AddParameter("@locationBySkillBasedRoutingMethod", ParameterDirection.Input, ParameterType.Int, 4, (int)incidentData.LocationBySkillBasedRoutingMethod);
			das.AddParameter("@routeCommentsForSameAssigneeEnabled", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.RouteCommentsForSameAssigneeEnabled);
			// EmerWeight is a string. When it is empty, all five weight parameters are left off
			// together; otherwise all five are sent as Int.
			if (incidentData.EmerWeight != "")
			{
				das.AddParameter("@emerWeight", ParameterDirection.Input, ParameterType.Int, 4, incidentData.EmerWeight);
				das.AddParameter("@highWeight", ParameterDirection.Input, ParameterType.Int, 4, incidentData.HighWeight);
				das.AddParameter("@medWeight", ParameterDirection.Input, ParameterType.Int, 4, incidentData.MedWeight);
				das.AddParameter("@LowWeight", ParameterDirection.Input, ParameterType.Int, 4, incidentData.LowWeight);
				das.AddParameter("@suspendWeight", ParameterDirection.Input, ParameterType.Int, 4, incidentData.SuspendWeight);
			}
			das.AddParameter("@skillLevel1Label", ParameterDirection.Input, ParameterType.UnicodeString, 50, incidentData.SkillLevel1Label);
			das.AddParameter("@skillLevel2Label", ParameterDirection.Input, ParameterType.UnicodeString, 50, incidentData.SkillLevel2Label);
			das.AddParameter("@skillLevel3Label", ParameterDirection.Input, ParameterType.UnicodeString, 50, incidentData.SkillLevel3Label);
			das.AddParameter("@skillLevel4Label", ParameterDirection.Input, ParameterType.UnicodeString, 50, incidentData.SkillLevel4Label);
			// Close ticket configuration
			das.AddParameter("@ticketCloseKBPromptEnabled", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.DisplayTicketCloseKBPrompt);

			// Open ticket configuration
			das.AddParameter("@openTicketCustPromptEnabled", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.DisplayOpenTicketCustPrompt);

			// Rep history configuration
			das.AddParameter("@repHistoryTimeRequired", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.RepHistoryTimeRequired);
			das.AddParameter("@repHistoryDialogEnabled", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.RepHistoryDialogEnabled);

			// Can add work history on closed incident config
			das.AddParameter("@addWorkHistoryOnClosedIncident", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.AllowAddWorkHistoryOnClosedIncidents);

			// Mapping configuration.
			das.AddParameter("@mappingEnabled", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.UseMapping);
			// DefaultMapping must be non-null here because its Identifier is read unconditionally.
			das.AddParameter("@defaultMappingId", ParameterDirection.Input, ParameterType.Int, 4, incidentData.DefaultMapping.Identifier);

			// Incident display configuration.
			das.AddParameter("@shortDescriptionEnabled", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.ShortDescriptionEnabled);
			das.AddParameter("@shortDescriptionRequired", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.ShortDescriptionRequired);
			das.AddParameter("@displayAssetsTab", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.DisplayAssetsTab);
            das.AddParameter("@displayScansTab", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.DisplayScansTab);
            das.AddParameter("@displayConfigurationItemsTab", ParameterDirection.Input, ParameterType.Bool, 1, incidentData.DisplayConfigurationItemsTab);

			// Clearing after Execute keeps the conditionally added parameters from carrying over
			// into the next call on das.
			das.Execute(CommandType.StoredProcedure, "SAVE_INCIDENT_CONFIG");
			das.ClearParameters();
			#endregion
		}

		/// <summary>
		/// Points the incident configuration at a new default urgency/impact mapping. For mapping 5
		/// the text is "UPDATE CONFIG_INCIDENT SET ID_DEFAULT_MAPPING = 5 WHERE ID_CONFIG = (SELECT
		/// TOP 1 ID FROM CONFIG)".
		/// </summary>
		public void UpdateIncidentDefaultMapping(UrgencyImpactMapping mapping)
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("UPDATE {0} SET {1} = {2} WHERE {3} = (SELECT TOP 1 {4} FROM {5})",
				("CONFIG_INCIDENT"), ("ID_DEFAULT_MAPPING"), mapping.Identifier.ToString(),
				("ID_CONFIG"), ("ID"), ("CONFIG"));

			das.Execute(CommandType.Text, builder.ToString());
		}

		/// <summary>
		/// Sends the knowledge settings to SAVE_KNOWLEDGE_CONFIG. The search-options enum is cast
		/// to int before being passed.
		/// </summary>
		public void SaveKnowledgeConfigSettings(KnowledgeConfigData knowledgeConfig)
		{
			das.AddParameter("@useApproval", ParameterDirection.Input, ParameterType.Bool, 1, knowledgeConfig.UseApproval);
			das.AddParameter("@useRightAnswers", ParameterDirection.Input, ParameterType.Bool, 1, knowledgeConfig.UseRightAnswers);
			das.AddParameter("@rightAnswersSearchOptions", ParameterDirection.Input, ParameterType.Long, 2, (int)knowledgeConfig.RightAnswersSearchOptions);
			das.AddParameter("@useFeedback", ParameterDirection.Input, ParameterType.Bool, 1, knowledgeConfig.UseFeedback);
			das.AddParameter("@useUsefulness", ParameterDirection.Input, ParameterType.Bool, 1, knowledgeConfig.useUsefulness);
			das.AddParameter("@textUsefulnessQuestion", ParameterDirection.Input, ParameterType.String, 100, knowledgeConfig.usefulnessQuestion);
			das.AddParameter("@useCommentsTextbox", ParameterDirection.Input, ParameterType.Bool, 1, knowledgeConfig.showCommentsTextbox);
			das.AddParameter("@labelCommentsTextbox", ParameterDirection.Input, ParameterType.String, 50, knowledgeConfig.labelCommentsTextBox);
			das.AddParameter("@useCustomFields", ParameterDirection.Input, ParameterType.Bool, 1, knowledgeConfig.useCustomFields);
			das.AddParameter("@customFieldTabName", ParameterDirection.Input, ParameterType.String, 50, knowledgeConfig.customFieldTabName);
			das.Execute(CommandType.StoredProcedure, "SAVE_KNOWLEDGE_CONFIG");
			das.ClearParameters();
		}

		/// <summary>
		/// Sends the settings for the three directory sync sources to SAVE_DIR_SYNC_CONFIG in one
		/// call. Passwords for these sources are not included; they are written separately through
		/// SaveConfigPassword.
		/// </summary>
		public void SaveDirectorySyncConfigSettings(DirectorySyncConfigData syncData)
		{
			// NAB Sync
			das.AddParameter("@NABenabled", ParameterDirection.Input, ParameterType.Bool, 1, syncData.NabEnabled);
			das.AddParameter("@NABsearchRoot", ParameterDirection.Input, ParameterType.String, 255, syncData.NabSearchRoot);
			das.AddParameter("@NABusername", ParameterDirection.Input, ParameterType.UnicodeString, 50, syncData.NabUsername);

			// CRM Sync
			das.AddParameter("@CRMenabled", ParameterDirection.Input, ParameterType.Bool, 1, syncData.CrmEnabled);
			das.AddParameter("@CRMserver", ParameterDirection.Input, ParameterType.String, 50, syncData.CrmServer);
			das.AddParameter("@CRMdatabase", ParameterDirection.Input, ParameterType.String, 50, syncData.CrmDatabase);
			das.AddParameter("@CRMSqlUsername", ParameterDirection.Input, ParameterType.UnicodeString, 50, syncData.CrmSqlUsername);
			das.AddParameter("@CRMContractsEnabled", ParameterDirection.Input, ParameterType.Bool, 1, syncData.CrmContractsEnabled);
			das.AddParameter("@CRMUrl", ParameterDirection.Input, ParameterType.String, 255, syncData.CrmUrl);
			das.AddParameter("@CRMUsername", ParameterDirection.Input, ParameterType.UnicodeString, 50, syncData.CrmUserName);

			// RDB Sync
			das.AddParameter("@RDBenabled", ParameterDirection.Input, ParameterType.Bool, 1, syncData.RdbEnabled);
			das.AddParameter("@RDBconnectionString", ParameterDirection.Input, ParameterType.String, 255, syncData.RdbConnectionString);
			das.AddParameter("@RDBquery", ParameterDirection.Input, ParameterType.String, 255, syncData.RdbQuery);
			// The RDB column data object is serialized to bytes here and stored as a binary
			// parameter of size 0.
			das.AddParameter("@RDBcolumData", ParameterDirection.Input, ParameterType.ByteArray, 0, syncData.RdbColumData.Serialize());
			das.AddParameter("@RDBEudAccessEnabled", ParameterDirection.Input, ParameterType.Bool, 1, syncData.RdbEnableEUDAccess);
			das.Execute(CommandType.StoredProcedure, "SAVE_DIR_SYNC_CONFIG");
			das.ClearParameters();
		}

		/// <summary>
		/// Reads SYNC_LOCK from CONFIG_DIRECTORY. The scalar is unboxed straight to bool, so an
		/// empty table or a NULL value makes the cast throw instead of returning false.
		/// </summary>
		public bool GetSyncLockState()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("SELECT {0} FROM {1}",
				("SYNC_LOCK"), ("CONFIG_DIRECTORY"));
			return (bool)das.ExecuteScalar(CommandType.Text, builder.ToString());
		}

		public void SetSyncLockState(bool locked)
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("UPDATE {0} SET {1} = @locked",
				("CONFIG_DIRECTORY"), ("SYNC_LOCK"));
			das.AddParameter("@locked", ParameterDirection.Input, ParameterType.Bool, 1, locked);

			das.Execute(CommandType.Text, builder.ToString());
			das.ClearParameters();
		}

		/// <summary>
		/// Passing 0 as the id means the UPDATE gets no WHERE clause and applies to every row of
		/// the chosen table.
		/// </summary>
		public bool SaveConfigPassword(PasswordType type, string password)
		{
			return SaveConfigPassword(type, password, 0);
		}

		/// <summary>
		/// Updates the password in this configuration
		/// </summary>
		/// <param name="type">The cSupport password to modify</param>
		/// <param name="password">The new password</param>
		/// <returns>True if password saved successfully</returns>
		public bool SaveConfigPassword(PasswordType type, string password, int id)
		{
			// Both names start empty, so a PasswordType not listed in the switch produces invalid
			// SQL. That makes Execute fail, and the method returns false.
			string columnName = String.Empty;
			string tableName = String.Empty;

			// The password is stored as Base64 of its UTF-8 bytes, for example "abc" becomes
			// "YWJj". This conversion sits outside the try, so a null password throws here instead
			// of returning false.
			password = Convert.ToBase64String(Encoding.UTF8.GetBytes(password));
			// create the sql string
			switch(type)
			{
				#region cases
				case PasswordType.POP3ServerPassword:
					columnName = "PASSWORD";
					tableName = "EMAIL_SERVER_ACCOUNTS";
					break;

				case PasswordType.SMTPServerPassword:
					columnName = "OUTBOUND_MAIL_PASSWORD";
					tableName = "CONFIG_GLOBAL";
					break;

				case PasswordType.ADSyncPassword:
					columnName = "PASSWORD";
					tableName = "CONFIG_AD_DEFINITIONS";
					break;

				case PasswordType.LdapSyncPassword:
					columnName = "PASSWORD";
					tableName = "CONFIG_LDAP_DEFINITIONS";
					break;

				case PasswordType.NABSyncPassword:
					columnName = "NAB_PASSWORD";
					tableName = "CONFIG_DIRECTORY";
					break;
				case PasswordType.CRMSqlPassword:
					columnName = "CRM_SQL_PASSWORD";
					tableName = "CONFIG_DIRECTORY";
					break;
				#endregion
			}

			// Execute whatever statement got built....
			try
			{
				string sqlString = 
					"UPDATE " + tableName +  " SET " + columnName + " = @password";
				// A non-zero id restricts the update to the row whose ID column equals it; the
				// column is ID for every type.
				if(id != 0)
				{
					sqlString += String.Format(" WHERE {0} = {1}",
						(type == PasswordType.ADSyncPassword ? "ID" : "ID"), id.ToString());
				}

				// The parameter size is the length of the Base64 text, which is four characters
				// for every three input bytes, rounded up.
				das.AddParameter("@password", ParameterDirection.Input, ParameterType.String, password.Length, password);
				das.Execute(CommandType.Text, sqlString);
				return true;
			}
			catch
			{
				// Any failure is reported only as false, and the exception itself is discarded.
				return false;
			}
			finally
			{
				// Parameters are cleared in finally, so @password is removed on both the true and
				// false paths.
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Sends the asset import settings to SAVE_ASSET_IMPORT. The mapped-columns value travels
		/// as an Xml parameter.
		/// </summary>
		public void SaveAssetImportConfigSettings(AssetImportConfigData assetImportData)
		{
			das.AddParameter("@connectionString", ParameterDirection.Input, ParameterType.UnicodeString, 255, assetImportData.ImportConnectionString);
			das.AddParameter("@query", ParameterDirection.Input, ParameterType.UnicodeString, 255, assetImportData.ImportQuery);
			das.AddParameter("@duplicates", ParameterDirection.Input, ParameterType.Long, 2, assetImportData.ImportDuplicates);
			das.AddParameter("@name", ParameterDirection.Input, ParameterType.UnicodeString, 50, assetImportData.ImportNameColumn);
			das.AddParameter("@mapType", ParameterDirection.Input, ParameterType.Bool, 1, assetImportData.ImportMapType);
			das.AddParameter("@type", ParameterDirection.Input, ParameterType.UnicodeString, 50, assetImportData.ImportTypeColumn);
			das.AddParameter("@defaultType", ParameterDirection.Input, ParameterType.Int, 4, assetImportData.ImportDefaultType);
			das.AddParameter("@mapOwner", ParameterDirection.Input, ParameterType.Bool, 1, assetImportData.ImportMapOwner);
			das.AddParameter("@fName", ParameterDirection.Input, ParameterType.UnicodeString, 50, assetImportData.ImportFirstNameColumn);
			das.AddParameter("@lName", ParameterDirection.Input, ParameterType.UnicodeString, 50, assetImportData.ImportLastNameColumn);
			das.AddParameter("@email", ParameterDirection.Input, ParameterType.UnicodeString, 50, assetImportData.ImportEmailColumn);
			das.AddParameter("@createOwner", ParameterDirection.Input, ParameterType.Bool, 1, assetImportData.ImportCreateOwner);
			das.AddParameter("@defaultOwner", ParameterDirection.Input, ParameterType.Int, 4, assetImportData.ImportDefaultOwner);
			das.AddParameter("@mappedColumns", ParameterDirection.Input, ParameterType.Xml, 0, assetImportData.ImportMappedColumns);
			das.AddParameter("@syncFields", ParameterDirection.Input, ParameterType.Int, 4, assetImportData.ImportSynchronizationFields);
			das.AddParameter("@enabled", ParameterDirection.Input, ParameterType.Bool, 1, assetImportData.ImportEnabled);

			das.Execute(CommandType.StoredProcedure, "SAVE_ASSET_IMPORT");
			das.ClearParameters();
		}

		internal void Save(WizardConfigurationData wizardConfigurationData)
		{
			StringBuilder builder = new StringBuilder();

            builder.AppendFormat("UPDATE {0} SET ",("CONFIG_WIZARD"));
            das.AddParameter("@CurrentStepIndex", ParameterDirection.Input, ParameterType.Int, 4, wizardConfigurationData.CurrentStepIndex);
            builder.AppendFormat("{0} = @CurrentStepIndex, ", ("CURRENT_STEP_INDEX"));
			das.AddParameter("@Completed", ParameterDirection.Input, ParameterType.Bool, 1, wizardConfigurationData.Completed);
            builder.AppendFormat("{0} = @Completed, ", ("COMPLETED"));

			// Removes the last two characters, the ", " left after the final assignment.
			builder.Remove(builder.Length - 2, 2);
            builder.AppendFormat(" WHERE {0} = (SELECT TOP 1 {1} FROM {2})",
                ("ID_CONFIG"), ("ID"), ("CONFIG"));

			das.Execute(CommandType.Text, builder.ToString());
			das.ClearParameters();
		}

		/// <summary>
		/// Writes only the changed GlobalConfigData fields across two tables as one unit. If either
		/// UPDATE fails, or if there was nothing to write, the open transaction is rolled back and
		/// the exception is rethrown.
		/// </summary>
		internal void Save(GlobalConfigData globalConfigData)
		{
			try
			{
				TransactionManager.BeginTransaction();

				// UpdateConfigGlobal runs first. It only adds parameters when it also executes and
				// clears them, so none of its parameters reach the UpdateConfigIncident statement.
				bool globalConfigUpdated = this.UpdateConfigGlobal(globalConfigData);
				bool incidentConfigUpdated = this.UpdateConfigIncident(globalConfigData);

				if(!globalConfigUpdated && !incidentConfigUpdated)
				{
					// When no field is dirty, neither builder has executed anything. The throw
					// sends control to the rollback below, and the caller sees an
					// ApplicationException.
					throw new ApplicationException("At least one field of the GlobalConfigData object must set prior to saving it.");
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch
			{
				// The InTransaction check guards the rollback in case BeginTransaction itself was
				// the call that failed.
				if(TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback();
				}
				throw;
			}
		}
		#endregion
		#endregion

		#region private methods
		/// <summary>
		/// Writes only the dirty category and approval flags to CONFIG_INCIDENT and reports whether
		/// it wrote anything. Save uses that result to decide whether the call was empty.
		/// </summary>
		private bool UpdateConfigIncident(GlobalConfigData globalConfigData)
		{
			bool anyUpdates = false;
			StringBuilder builder = new StringBuilder();

			builder.AppendFormat("UPDATE {0} SET ",("CONFIG_INCIDENT"));
			if (globalConfigData.CategoriesEnabled.IsDirty)
			{
				das.AddParameter("@CategoryEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalConfigData.CategoriesEnabled.Value);
				 builder.AppendFormat("{0} = @CategoryEnabled, ", ("CATEGORY_ENABLED"));
				anyUpdates = true;
			}

			if (globalConfigData.ApprovalsEnabled.IsDirty)
			{
				das.AddParameter("@ApprovalsEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalConfigData.ApprovalsEnabled.Value);
				 builder.AppendFormat("{0} = @ApprovalsEnabled, ", ("APPROVALS_ENABLED"));
				anyUpdates = true;
			}

			// With at least one dirty field this trims the trailing ", ". With none, it trims the
			// end of "SET " instead and leaves invalid text, which is harmless only because the
			// statement runs solely when anyUpdates is true.
			builder.Remove(builder.Length - 2, 2);
            builder.AppendFormat(" WHERE {0} = (SELECT TOP 1 {1} FROM {2})",
                ("ID_CONFIG"), ("ID"), ("CONFIG"));

			// Parameters are added only inside the dirty branches, so the else path has nothing to
			// clear.
			if(anyUpdates)
			{
				das.Execute(CommandType.Text, builder.ToString());
				das.ClearParameters();
			}

			return anyUpdates;
		}

		private bool UpdateConfigGlobal(GlobalConfigData globalConfigData)
		{
			bool anyUpdates = false;
			StringBuilder builder = new StringBuilder();

			builder.AppendFormat("UPDATE {0} SET ",("CONFIG_GLOBAL"));

			if (globalConfigData.TechURL.IsDirty)
			{
				das.AddParameter("@TechUrl", ParameterDirection.Input, ParameterType.String, 255, globalConfigData.TechURL.Value);
				builder.AppendFormat("{0} = @TechUrl, ", ("TECH_CLIENT_URL"));
				anyUpdates = true;
			}

			if (globalConfigData.EmailReplyTo.IsDirty)
			{
				das.AddParameter("@EmailReplyTo", ParameterDirection.Input, ParameterType.UnicodeString, 125, globalConfigData.EmailReplyTo.Value);
				builder.AppendFormat("{0} = @EmailReplyTo, ", ("EMAIL_REPLY_TO_ADDRESS"));
				anyUpdates = true;
			}

			if (globalConfigData.OutboundMailServer.IsDirty)
			{
				das.AddParameter("@OutboundMailServer", ParameterDirection.Input, ParameterType.UnicodeString, 50, globalConfigData.OutboundMailServer.Value);
				builder.AppendFormat("{0} = @OutboundMailServer, ", ("OUTBOUND_MAIL_SERVER"));
				anyUpdates = true;
			}

			if (globalConfigData.OutboundMailUserName.IsDirty)
			{
				das.AddParameter("@OutboundMailUserName", ParameterDirection.Input, ParameterType.UnicodeString, 50, globalConfigData.OutboundMailUserName.Value);
				 builder.AppendFormat("{0} = @OutboundMailUserName, ", ("OUTBOUND_MAIL_USER_NAME"));
				anyUpdates = true;
			}

			if (globalConfigData.OutboundMailPassword.IsDirty)
			{
				das.AddParameter("@OutboundMailPassword", ParameterDirection.Input, ParameterType.UnicodeString, 50, globalConfigData.OutboundMailPassword.Value);
				builder.AppendFormat("{0} = @OutboundMailPassword, ", ("OUTBOUND_MAIL_PASSWORD"));
				anyUpdates = true;
			}

			if (globalConfigData.OutboundMailUseSMTPAuthentication.IsDirty)
			{
				das.AddParameter("@OutboundMailUseSMTPAuthentication", ParameterDirection.Input, ParameterType.Bool, 1, globalConfigData.OutboundMailUseSMTPAuthentication.Value);
				builder.AppendFormat("{0} = @OutboundMailUseSMTPAuthentication, ", ("OUTBOUND_MAIL_USE_SMTP_AUTHENTICATION"));
				anyUpdates = true;
			}

			if (globalConfigData.OutboundMailConnectionEncryptionType.IsDirty)
			{
				das.AddParameter("@OutboundMailConnectionEncryptionType", ParameterDirection.Input, ParameterType.Int, 4, (int)globalConfigData.OutboundMailConnectionEncryptionType.Value);
				builder.AppendFormat("{0} = @OutboundMailConnectionEncryptionType, ", ("OUTBOUND_MAIL_CONNECTION_ENCRYPTION_TYPE"));
				anyUpdates = true;
			}

			if (globalConfigData.OutboundMailPortNumber.IsDirty)
			{
				das.AddParameter("@OutboundMailPortNumber", ParameterDirection.Input, ParameterType.UnicodeString, 50, globalConfigData.OutboundMailPortNumber.Value);
				builder.AppendFormat("{0} = @OutboundMailPortNumber, ", ("OUTBOUND_MAIL_PORT_NUMBER"));
				anyUpdates = true;
			}

			if (globalConfigData.MobileEnabled.IsDirty)
			{
				das.AddParameter("@mobileEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalConfigData.MobileEnabled.Value);
				builder.AppendFormat("{0} = @mobileEnabled, ", ("USE_MOBILE"));
				anyUpdates = true;
			}

			if (globalConfigData.MobileURL.IsDirty)
			{
				das.AddParameter("@mobileURL", ParameterDirection.Input, ParameterType.String, 255, globalConfigData.MobileURL.Value);
				builder.AppendFormat("{0} = @mobileURL, ", ("MOBILE_CLIENT_URL"));
				anyUpdates = true;
			}

			if (globalConfigData.EUDEnabled.IsDirty)
			{
				das.AddParameter("@EudEnabled", ParameterDirection.Input, ParameterType.Bool, 1, globalConfigData.EUDEnabled.Value);
				builder.AppendFormat("{0} = @EudEnabled, ", ("USE_EUD"));
				anyUpdates = true;
			}

			if (globalConfigData.EndUserURL.IsDirty)
			{
				das.AddParameter("@EndUserURL", ParameterDirection.Input, ParameterType.String, 255, globalConfigData.EndUserURL.Value);
				builder.AppendFormat("{0} = @EndUserURL, ", ("USER_CLIENT_URL"));
				anyUpdates = true;
			}

			// The same trailing-comma trim applies here. The text is only valid SQL when
			// anyUpdates is true, which is the only case in which it is run.
			builder.Remove(builder.Length - 2, 2);
            builder.AppendFormat(" WHERE {0} = (SELECT TOP 1 {1} FROM {2})",
			    ("ID_CONFIG"), ("ID"), ("CONFIG"));

			if(anyUpdates)
			{
				das.Execute(CommandType.Text, builder.ToString());
				das.ClearParameters();
			}

			return anyUpdates;
		}

		/// <summary>
		/// Fills the given object from the first CONFIG_WIZARD row and returns that same instance.
		/// If there is no row, the object comes back unchanged.
		/// </summary>
		internal WizardConfigurationData Get(WizardConfigurationData wizardConfigurationData)
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("SELECT {0}, {1} FROM {2}",
				("CURRENT_STEP_INDEX"), ("COMPLETED"), ("CONFIG_WIZARD"));

			IDataReader reader = null;
			try
			{
				das.Execute(CommandType.Text, builder.ToString(), out reader);
				if(reader != null && reader.Read())
				{
					// Each field's current value is passed to GetValueFromReader along with the
					// column name, and the result is assigned back to the same property.
					wizardConfigurationData.CurrentStepIndex = DataAccessHelper.GetValueFromReader(reader, "CURRENT_STEP_INDEX", wizardConfigurationData.CurrentStepIndex);
					wizardConfigurationData.Completed = DataAccessHelper.GetValueFromReader(reader, "COMPLETED", wizardConfigurationData.Completed);
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
				// Closes the reader and clears das parameters on every exit path, even though this
				// method adds none itself.
				das.ClearParameters();
			}

			return wizardConfigurationData;
		}
		#endregion
	}
}
