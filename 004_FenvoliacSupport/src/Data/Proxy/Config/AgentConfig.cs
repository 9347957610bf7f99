/*
 * Holds the settings for the background agents as read-only properties over internal fields. These
 * cover SLA, notification, email processing, sync, archiving, reminders, scheduling, and
 * configuration item auto-create and group sync. The fields are internal, so only code in the same
 * assembly can assign them; outside callers can only read. Most properties return their stored
 * field directly: four agent thresholds start at 30, database maintenance starts enabled, and
 * everything else stays zero, false or null until assigned. The incident statuses to archive and
 * the asset type to configuration item mappings differ, being fetched through a new
 * ConfigProxyService on every read with nothing cached.
 */
using System;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
	/// <summary>
	/// Exposes agent configuration.
	/// </summary>
    public class AgentConfig
    {
        #region Configurable Members

        /// <summary>
        /// Gets the threshold of the SLA agent.
        /// </summary>
        /// <value>The threshold of the SLA agent.</value>
        public long SlaThreshold
        {
            // Backed by a long field with no initializer, so it reads 0 until the field is
            // assigned.
            get { return this.slaThreshold; }
        }

        /// <summary>
        /// Gets the threshold of the notification agent.
        /// </summary>
        /// <value>The threshold of the notification agent.</value>
        public long NotifyThreshold
        {
            // Like the SLA threshold, this reads 0 until the field is assigned.
            get { return this.notifyThreshold; }
        }

        /// <summary>
        /// Gets the notify expiration.
        /// </summary>
        /// <value>The notify expiration.</value>
        public long NotifyExpirationThreshold
        {
            // The backing field is declared int and is widened implicitly to long on return, so
            // the value can never exceed int range even though the property type is long.
            get { return this.notifyExpirationThreshold; }
        }

        /// <summary>
        /// Gets the threshold of the email processing agent.
        /// </summary>
        /// <value>The threshold of the email processing agent.</value>
        public long EmailProcessingThreshold
        {
            // Reads 0 until assigned, like the other long thresholds above.
            get { return this.emailProcessingThreshold; }
        }

        /// <summary>
        /// Starts at 30 from the field initializer, unlike the long thresholds above, which start
        /// at 0.
        /// </summary>
        public int ApprovalReminderAgentThreshold
        {
            get { return this.approvalReminderAgentThreshold; }
        }

        /// <summary>
        /// Null until assigned; the string is returned exactly as stored, with no parsing or
        /// validation here, so any caller that needs a time value must parse it itself.
        /// </summary>
        public string ApprovalReminderAgentStartTime
        {
            get { return this.approvalReminderAgentStartTime; }
        }

        /// <summary>
        /// False unless assigned, so the approval reminder agent reads as disabled by default.
        /// </summary>
        public bool ApprovalReminderAgentEnabled
        {
            get { return this.approvalReminderAgentEnabled; }
        }

        /// <summary>
        /// Gets the threshold of the survey agent.
        /// </summary>
        /// <value>The threshold of the survey agent.</value>
        public int SurveyAgentThreshold
        {
            // Starts at 30 from the field initializer.
            get { return this.surveyAgentThreshold; }
        }

        /// <summary>
        /// Null until assigned and returned unparsed, like the other start time strings in this
        /// class.
        /// </summary>
        public string SurveyAgentStartTime
        {
            get { return this.surveyAgentStartTime; }
        }

        /// <summary>
        /// Gets the threshold of the alert agent.
        /// </summary>
        /// <value>The threshold of the alert agent.</value>
        public int AlertAgentThreshold
        {
            // Starts at 30 from the field initializer.
            get { return this.alertAgentThreshold; }
        }

        /// <summary>
        /// Null until assigned and returned unparsed.
        /// </summary>
        public string AlertAgentStartTime
        {
            get { return this.alertAgentStartTime; }
        }

        /// <summary>
        /// Gets the threshold of the service contract agent.
        /// </summary>
        /// <value>The threshold of the service contract agent.</value>
        public int ServiceContractAgentThreshold
        {
            // Starts at 30, the same initial value as the survey, alert and approval reminder
            // thresholds.
            get { return this.serviceContractAgentThreshold; }
        }

        /// <summary>
        /// Null until assigned and returned unparsed.
        /// </summary>
        public string ServiceContractAgentStartTime
        {
            get { return this.serviceContractAgentStartTime; }
        }

        /// <summary>
        /// The only flag in this class that starts true, so database maintenance reads as enabled
        /// even when no value was ever assigned.
        /// </summary>
        public bool DbMaintenanceEnabled
        {
            get { return this.dbMaintenanceEnabled; }
        }

        /// <summary>
        /// Gets the time that the agent is to start.
        /// </summary>
        public string DbMaintenanceStartTime
        {
            // Null until assigned, even though maintenance itself defaults to enabled; callers
            // reading both should expect an enabled flag with no start time.
            get { return this.dbMaintenanceStartTime; }
        }

        /// <summary>
        /// False until assigned.
        /// </summary>
        public bool AssetRemindersEnabled
        {
            get { return this.assetRemindersEnabled; }
        }

        /// <summary>
        /// Null until assigned and returned unparsed.
        /// </summary>
        public string AssetReminderStartTime
        {
          get { return this.assetReminderStartTime; }
        }

        /// <summary>
        /// Gets whether the asset item inventory agent is enabled.
        /// </summary>
        public bool AssetItemInventoryAgentEnabled
        {
            // False until assigned.
            get { return this.assetItemInventoryAgentEnabled; }
        }

        /// <summary>
        /// Gets the time that the asset item inventory agent is to start.
        /// </summary>
        public string AssetItemInventoryAgentStartTime
        {
            get { return this.assetItemInventoryAgentStartTime; }
        }

        /// <summary>
        /// False until assigned.
        /// </summary>
        public bool LicenseManagementEnabled
        {
            get { return this.licenseManagementEnabled; }
        }

        /// <summary>
        /// Null until assigned and returned unparsed.
        /// </summary>
        public string LicenseManagementStartTime
        {
          get { return this.licenseManagementStartTime; }
        }

        /// <summary>
        /// False until assigned.
        /// </summary>
        public bool IncidentFollowupRemindersEnabled
        {
            get { return this.incidentFollowupRemindersEnabled; }
        }

        /// <summary>
        /// Null until assigned and returned unparsed.
        /// </summary>
        public string IncidentFollowupReminderStartTime
        {
            get { return this.incidentFollowupReminderStartTime; }
        }

        /// <summary>
        /// False until assigned; read it together with the template ID and serial number flag
        /// below.
        /// </summary>
        public bool AutoAssetCreateEnabled
        {
            get { return this.autoAssetCreateEnabled; }
        }

        /// <summary>
        /// Reads 0 when no template ID has been assigned.
        /// </summary>
        public int AutoAssetCreateTemplateID
        {
            get { return this.autoAssetCreateTemplateID; }
        }

        /// <summary>
        /// False until assigned.
        /// </summary>
        public bool AutoAssetCreatePopulateSerialNumber
        {
            get { return this.autoAssetCreatePopulateSerialNumber; }
        }

        /// <summary>
        /// Gets the threshold of the NAB sync agent.
        /// </summary>
        /// <value>The threshold of the NAB sync agent.</value>
        public long NABSyncThreshold
        {
            // Long field with no initializer, so it reads 0 until assigned.
            get { return this.nabSyncThreshold; }
        }

        public string NABSyncStartTime
        {
            get { return this.nabSyncStartTime; }
        }

        /// <summary>
        /// Gets the threshold of the CRM sync agent.
        /// </summary>
        /// <value>The threshold of the CRM sync agent.</value>
        public long CRMSyncThreshold
        {
            // Long field with no initializer, so it reads 0 until assigned.
            get { return this.crmSyncThreshold; }
        }

        public string CRMSyncStartTime
        {
            get { return this.crmSyncStartTime; }
        }

        /// <summary>
        /// Gets the threshold of the RDB sync agent.
        /// </summary>
        /// <value>The threshold of the RDB sync agent.</value>
        public long RDBSyncThreshold
        {
            // Long field with no initializer, so it reads 0 until assigned.
            get { return this.rdbSyncThreshold; }
        }

        public string RDBSyncStartTime
        {
            get { return this.rdbSyncStartTime; }
        }

        /// <summary>
        /// False until assigned; the start time, elapsed days and statuses to archive below belong
        /// to the same feature.
        /// </summary>
        public bool IncidentArchivingEnabled
        {
            get { return this.incidentArchivingEnabled; }
        }

        /// <summary>
        /// False until assigned; it has no start time or threshold of its own in this class.
        /// </summary>
        public bool AssetInventoryScannerEnabled
        {
            get { return this.assetInventoryScannerEnabled; }
        }

        /// <summary>
        /// Gets the time that the archive incident agent is to start.
        /// </summary>
        public string ArchiveIncidentStartTime
        {
            get { return this.archiveIncidentStartTime; }
        }

        /// <summary>
        /// Gets the elapsed days for archiving incidents.
        /// </summary>
        public int ElapsedDaysForArchivingIncidents
        {
            // Reads 0 until assigned.
            get { return this.elapsedDaysForArchivingIncidents; }
        }

        /// <summary>
        /// Gets the incident statuses to archive.
        /// </summary>
        /// <value>The incident statuses to archive.</value>
        public IncidentStatusCollection IncidentStatusesToArchive
        {
            get
            {
                // Each read constructs a new ConfigProxyService and disposes it when the using
                // block exits, after the return value has been obtained. Nothing is cached, so two
                // reads make two service calls; read once into a local when the collection is
                // needed repeatedly.
                using (ConfigProxyService svc = new ConfigProxyService())
                {
                    return svc.GetIncidentStatusesToArchive();
                }
            }
        }

        /// <summary>
        /// Gets all Asset Configuration Item Type Associations
        /// </summary>
        /// <value>All asset configuration item type associations</value>
        public Dictionary<AssetType, ConfigurationItem> AssetTypeCITemplateMappings
        {
            get
            {
                // Same pattern as the statuses above: a fresh service per read, disposed after the
                // call, with no caching of the dictionary.
                using (ConfigProxyService svc = new ConfigProxyService())
                {
                    return svc.GetAssetTypeCITemplateMappings();
                }
            }
        }

        /// <summary>
        /// Backed by an int field and widened to long on return, so values are limited to int
        /// range.
        /// </summary>
        public long SchedulingThreshold
        {
            get { return this.schedulingThreshold; }
        }

        /// <summary>
        /// Also backed by an int field, declared last among the fields, and widened to long on
        /// return.
        /// </summary>
        public long ChangeSchedulingThreshold
        {
            get { return this.changeSchedulingThreshold; }
        }

        /// <summary>
        /// False until assigned.
        /// </summary>
        public bool ConfigurationItemRemindersEnabled
        {
            get { return this.configurationItemRemindersEnabled; }
        }

        public string ConfigurationItemReminderStartTime
        {
            get { return this.configurationItemReminderStartTime; }
        }

        /// <summary>
        /// The property name says AutoCreates while the field is
        /// configurationItemAutoCreateEnabled; both refer to the same flag.
        /// </summary>
        public bool ConfigurationItemAutoCreatesEnabled
        {
            get { return this.configurationItemAutoCreateEnabled; }
        }

        /// <summary>
        /// Reads 0 until assigned, unlike the agent thresholds that start at 30.
        /// </summary>
        public int ConfigurationItemAutoCreateThreshold
        {
            get { return this.configurationItemAutoCreateThreshold; }
        }

        public string ConfigurationItemAutoCreateStartTime
        {
            get { return this.configurationItemAutoCreateStartTime; }
        }

        /// <summary>
        /// Returns null when no template has been assigned; the same holds for every
        /// ConfigurationItem and ConfigurationItemRelationship property below.
        /// </summary>
        public ConfigurationItem ConfigurationItemAutoCreateAssetTemplate
        {
            get { return this.configurationItemAutoCreateAssetTemplate; }
        }

        public ConfigurationItem ConfigurationItemAutoCreateCompanyTemplate
        {
            get { return this.configurationItemAutoCreateCompanyTemplate; }
        }

        public ConfigurationItem ConfigurationItemAutoCreateCustomerTemplate
        {
            get { return this.configurationItemAutoCreateCustomerTemplate; }
        }

        public ConfigurationItem ConfigurationItemAutoCreateCustomerGroupTemplate
        {
            get { return this.configurationItemAutoCreateCustomerGroupTemplate; }
        }

        /// <summary>
        /// Read together with the IsParent flag that follows; until assigned, the relationship is
        /// null and the flag is false.
        /// </summary>
        public ConfigurationItemRelationship ConfigurationItemAutoCreateCustomerGroupRelationship
        {
            get { return this.configurationItemAutoCreateCustomerGroupRelationship; }
        }

        public bool ConfigurationItemAutoCreateCustomerGroupRelationshipIsParent
        {
            get { return this.configurationItemAutoCreateCustomerGroupRelationshipIsParent; }
        }

        public ConfigurationItem ConfigurationItemAutoCreateRepTemplate
        {
            get { return this.configurationItemAutoCreateRepTemplate; }
        }

        public ConfigurationItem ConfigurationItemAutoCreateRepGroupTemplate
        {
            get { return this.configurationItemAutoCreateRepGroupTemplate; }
        }

        /// <summary>
        /// Read together with the IsParent flag that follows; both stay null and false until
        /// assigned.
        /// </summary>
        public ConfigurationItemRelationship ConfigurationItemAutoCreateRepGroupRelationship
        {
            get { return this.configurationItemAutoCreateRepGroupRelationship; }
        }

        public bool ConfigurationItemAutoCreateRepGroupRelationshipIsParent
        {
            get { return this.configurationItemAutoCreateRepGroupRelationshipIsParent; }
        }

        /// <summary>
        /// False until assigned; the threshold, start time, templates and relationships below
        /// configure the same group sync.
        /// </summary>
        public bool ConfigurationItemGroupSyncEnabled
        {
            get { return this.configurationItemGroupSyncEnabled; }
        }

        /// <summary>
        /// Reads 0 until assigned.
        /// </summary>
        public int ConfigurationItemGroupSyncThreshold
        {
            get { return this.configurationItemGroupSyncThreshold; }
        }

        public string ConfigurationItemGroupSyncStartTime
        {
            get { return this.configurationItemGroupSyncStartTime; }
        }

        public ConfigurationItem ConfigurationItemGroupSyncCustomerTemplate
        {
            get { return this.configurationItemGroupSyncCustomerTemplate; }
        }

        /// <summary>
        /// Paired with the IsParent flag that follows, like the auto-create relationships.
        /// </summary>
        public ConfigurationItemRelationship ConfigurationItemGroupSyncCustomerRelationship
        {
            get { return this.configurationItemGroupSyncCustomerRelationship; }
        }

        public bool ConfigurationItemGroupSyncCustomerRelationshipIsParent
        {
            get { return this.configurationItemGroupSyncCustomerRelationshipIsParent; }
        }

        public ConfigurationItem ConfigurationItemGroupSyncRepTemplate
        {
            get { return this.configurationItemGroupSyncRepTemplate; }
        }

        /// <summary>
        /// Paired with the IsParent flag that follows.
        /// </summary>
        public ConfigurationItemRelationship ConfigurationItemGroupSyncRepRelationship
        {
            get { return this.configurationItemGroupSyncRepRelationship; }
        }

        public bool ConfigurationItemGroupSyncRepRelationshipIsParent
        {
            get { return this.configurationItemGroupSyncRepRelationshipIsParent; }
        }
        #endregion

        #region Members

        /// <summary>
        /// The fields are internal and there are no setters, so assignment happens only from code
        /// in this assembly.
        /// </summary>
        internal long slaThreshold;
        internal long notifyThreshold;
        /// <summary>
        /// Declared int although NotifyExpirationThreshold exposes long.
        /// </summary>
        internal int notifyExpirationThreshold;
        internal long emailProcessingThreshold;

        /// <summary>
        /// The value 30 is shared as the starting value by the survey, alert, service contract and
        /// approval reminder thresholds.
        /// </summary>
        internal int surveyAgentThreshold = 30;
        internal string surveyAgentStartTime;

        internal int alertAgentThreshold = 30;
        internal string alertAgentStartTime;

        internal int serviceContractAgentThreshold = 30;
        internal string serviceContractAgentStartTime;

        internal int approvalReminderAgentThreshold = 30;
        internal string approvalReminderAgentStartTime;
        internal bool approvalReminderAgentEnabled;

        /// <summary>
        /// Starts true, unlike every other flag here.
        /// </summary>
        internal bool dbMaintenanceEnabled = true;
        internal string dbMaintenanceStartTime;

        internal bool incidentArchivingEnabled;
        internal string incidentFollowupReminderStartTime;
        internal string archiveIncidentStartTime;

        internal string assetReminderStartTime;
        internal bool assetRemindersEnabled;

        internal string assetItemInventoryAgentStartTime;
        internal bool assetItemInventoryAgentEnabled;

        internal string licenseManagementStartTime;
        internal bool licenseManagementEnabled;

        internal bool incidentFollowupRemindersEnabled;

        internal bool assetInventoryScannerEnabled;

        internal long nabSyncThreshold;
        internal string nabSyncStartTime;

        internal long crmSyncThreshold;
        internal string crmSyncStartTime;

        internal long rdbSyncThreshold;
        internal string rdbSyncStartTime;

        internal int elapsedDaysForArchivingIncidents;

        internal bool autoAssetCreateEnabled;
        internal int autoAssetCreateTemplateID;
        /// <summary>
        /// An int field, although SchedulingThreshold returns long.
        /// </summary>
        internal int schedulingThreshold;

        /// <summary>
        /// Whether the auto created asset should have the incident's serial number.
        /// </summary>
        internal bool autoAssetCreatePopulateSerialNumber;

        internal string configurationItemReminderStartTime;
        internal bool configurationItemRemindersEnabled;

        internal bool configurationItemAutoCreateEnabled;
        internal int configurationItemAutoCreateThreshold;
        internal string configurationItemAutoCreateStartTime;
        /// <summary>
        /// The template and relationship fields have no initializer, so they hold null until
        /// assigned.
        /// </summary>
        internal ConfigurationItem configurationItemAutoCreateAssetTemplate;
        internal ConfigurationItem configurationItemAutoCreateCustomerTemplate;
        internal ConfigurationItem configurationItemAutoCreateCustomerGroupTemplate;
        internal ConfigurationItemRelationship configurationItemAutoCreateCustomerGroupRelationship;
        internal bool configurationItemAutoCreateCustomerGroupRelationshipIsParent;
        internal ConfigurationItem configurationItemAutoCreateCompanyTemplate;
        internal ConfigurationItem configurationItemAutoCreateRepTemplate;
        internal ConfigurationItem configurationItemAutoCreateRepGroupTemplate;
        internal ConfigurationItemRelationship configurationItemAutoCreateRepGroupRelationship;
        internal bool configurationItemAutoCreateRepGroupRelationshipIsParent;

        internal bool configurationItemGroupSyncEnabled;
        internal int configurationItemGroupSyncThreshold;
        internal string configurationItemGroupSyncStartTime;
        internal ConfigurationItem configurationItemGroupSyncCustomerTemplate;
        internal ConfigurationItemRelationship configurationItemGroupSyncCustomerRelationship;
        internal bool configurationItemGroupSyncCustomerRelationshipIsParent;
        internal ConfigurationItem configurationItemGroupSyncRepTemplate;
        internal ConfigurationItemRelationship configurationItemGroupSyncRepRelationship;
        internal bool configurationItemGroupSyncRepRelationshipIsParent;

        /// <summary>
        /// An int field, although ChangeSchedulingThreshold returns long.
        /// </summary>
        internal int changeSchedulingThreshold;
        #endregion
    }
}
