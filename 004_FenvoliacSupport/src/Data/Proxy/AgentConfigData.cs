/*
 * Holds the scheduling and enablement settings for background agents as public fields, with no
 * behaviour of its own, so whatever fills and reads it decides what each value means. Most agents
 * are described by an enabled flag or a threshold paired with a start time kept as a string. The
 * configuration item section adds template items and relationships, each relationship paired with
 * an IsParent bool.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class AgentConfigData
    {
        #region Settings

        /// <summary>
        /// Every field starts at its type's default (zero, false or null) unless it has an
        /// initializer, so a new instance reads as agents off with zero thresholds except where
        /// noted below.
        /// </summary>
        public int SlaThreshold;
        public int NotifyThreshold;
        public int EmailProcessingThreshold;
        /// <summary>
        /// This is the only flag that defaults to true, so database maintenance counts as enabled
        /// on a new instance until a loaded value replaces it.
        /// </summary>
        public bool DbMaintenanceEnabled = true;
        /// <summary>
        /// Start times are plain strings, and nothing in this class parses or checks their format.
        /// </summary>
        public string DbMaintenanceStartTime;
        /// <summary>
        /// Created empty so callers can add or iterate statuses without a null check, though a
        /// loaded value may still replace the reference.
        /// </summary>
        public IncidentStatusCollection IncidentStatusesToArchive = new IncidentStatusCollection();
        public bool IncidentArchiverEnabled;
        public int ElapsedDaysForArchivingIncidents;
        public bool AssetRemindersEnabled;
        public string AssetRemindersStartTime;
        public bool AssetItemInventoryAgentEnabled;
        public string AssetItemInventoryAgentStartTime;
        public bool LicenseManagementEnabled;
        public string LicenseManagementStartTime;
        public bool IncidentFollowupRemindersEnabled;
        public string IncidentFollowupRemindersStartTime;
        public bool AutoAssetCreateAgentEnabled;
        public int AutoAssetCreateTemplateID;
        public bool AssetInvetoryScanAgentEnabled;
        public int NabSyncThreshold;
        public string NabSyncStartTime;
        public int CRMSyncThreshold;
        public string CRMSyncStartTime;
        public int RDBSyncThreshold;
        public string RDBSyncStartTime;
        public string archiveIncidentAgentStartTime;
        public int SurveyThreshold;
        public string SurveyStartTime;
        public int AlertThreshold;
        public string AlertStartTime;
        public int ServiceContractThreshold;
        public string ServiceContractStartTime;
        public int ApprovalReminderThreshold;
        public string ApprovalReminderStartTime;
        public bool ApprovalReminderAgentEnabled;
        public int SchedulingThreshold;
        public int ChangeSchedulingThreshold;
        public bool AutoAssetCreatePopulateSerialNumber;

        #region Configuration Items
        public bool ConfigurationItemRemindersEnabled;
        public string ConfigurationItemRemindersStartTime;

        public bool ConfigruationItemAutoCreateAgentEnabled;
        public int ConfigurationItemAutoCreateThreshold;
        public string ConfigurationItemAutoCreateStartTime;
        /// <summary>
        /// These template and relationship references have no initializer, so they hold their
        /// type's default until assigned.
        /// </summary>
        public ConfigurationItem ConfigurationItemAutoCreateAssetTemplate;
        public ConfigurationItem ConfigurationItemAutoCreateCustomerTemplate;
        public ConfigurationItem ConfigurationItemAutoCreateCustomerGroupTemplate;
        public ConfigurationItemRelationship ConfigurationItemAutoCreateCustomerGroupRelationship;
        public bool ConfigurationItemAutoCreateCustomerGroupRelationshipIsParent;
        public ConfigurationItem ConfigurationItemAutoCreateCompanyTemplate;
        public ConfigurationItem ConfigurationItemAutoCreateRepTemplate;
        public ConfigurationItem ConfigurationItemAutoCreateRepGroupTemplate;
        public ConfigurationItemRelationship ConfigurationItemAutoCreateRepGroupRelationship;
        public bool ConfigurationItemAutoCreateRepGroupRelationshipIsParent;

        public bool ConfigruationItemGroupSyncAgentEnabled;
        public int ConfigurationItemGroupSyncThreshold;
        public string ConfigurationItemGroupSyncStartTime;
        public ConfigurationItem ConfigurationItemGroupSyncCustomerTemplate;
        public ConfigurationItemRelationship ConfigurationItemGroupSyncCustomerRelationship;
        public bool ConfigurationItemGroupSyncCustomerRelationshipIsParent;
        public ConfigurationItem ConfigurationItemGroupSyncRepTemplate;
        public ConfigurationItemRelationship ConfigurationItemGroupSyncRepRelationship;
        public bool ConfigurationItemGroupSyncRepRelationshipIsParent;
        
        /// <summary>
        /// Unlike IncidentStatusesToArchive, this has no initializer, so it stays null until
        /// assigned and lookups need a null check first.
        /// </summary>
        public Dictionary<AssetType, ConfigurationItem> AssetTypeCITemplateMappings;

        #endregion
        #endregion
    }
}
