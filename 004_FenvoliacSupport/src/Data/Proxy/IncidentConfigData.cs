/*
 * Holds incident workflow settings as public fields with no behaviour: defaults for new incidents,
 * custom field and work history options, prompts, tabs to show and routing options. Each routing
 * style is a Use flag paired with a Config.RoutingMethod, and the priority weights and skill level
 * labels are plain strings.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class IncidentConfigData
    {
        #region Workflow

        /// <summary>
        /// No field has an initializer, so a new instance has every flag false, every ID and count
        /// zero and every string null until values are loaded.
        /// </summary>
        public bool AllowCustomerPrompt;
        public Config.OwnerType DefaultOwnerType;
        public int DefaultOwnerID;
        public int DefaultOwnerGroupID;
        public IncidentStatus DefaultIncidentStatus;
        public int DefaultPriority;
        public bool SLAWinnerIsCustomer;
        public bool UseCustomFields;
        public string CustomFieldsTabName;
        public bool InheritCustomFieldValuesOnHierarchies;
        public bool UseCustWorkHistory;
        public Config.CustWHPostMethod CustomerWorkHistoryUpdateMethod;
        public bool AutoPlaceCallScriptsInHistory;
        public bool UseFollowupField;
        /// <summary>
        /// A day count with no range check here; how it combines with UseFollowupField is left to
        /// the code that reads it.
        /// </summary>
        public int DaysForFollowup;
        public string FollowupMessage;
        public bool UseGroupBasedRouting;
        public Config.RoutingMethod GroupBasedRoutingMethod;
        public bool UseLocationBasedRouting;
        public Config.RoutingMethod LocationBasedRoutingMethod;
        public bool UseNameBasedRouting;
        public Config.RoutingMethod NameBasedRoutingMethod;
        public bool UseSkillBasedRouting;
        public Config.RoutingMethod SkillBasedRoutingMethod;
        public bool UseLocationBySkillBasedRouting;
        public Config.RoutingMethod LocationBySkillBasedRoutingMethod;

        /// <summary>
        /// The weights are strings and nothing here parses them, so a caller treating them as
        /// numbers must handle text that does not parse.
        /// </summary>
        public string EmerWeight;
        public string HighWeight;
        public string MedWeight;
        public string LowWeight;
        public string SuspendWeight;
        public string SkillLevel1Label;
        public string SkillLevel2Label;
        public string SkillLevel3Label;
        public string SkillLevel4Label;
        public bool DisplayTicketCloseKBPrompt;
        public bool DisplayOpenTicketCustPrompt;
        public bool RepHistoryTimeRequired;
        public bool RepHistoryDialogEnabled;
        public bool RouteCommentsForSameAssigneeEnabled;
        public bool AllowAddWorkHistoryOnClosedIncidents;
        public bool SaveRoutingCommentsToWorkHistory;
        public bool AcknowledgementEnabled;
        public UrgencyImpactMapping DefaultMapping;
        public bool UseMapping;
        public bool ShortDescriptionEnabled;
        public bool ShortDescriptionRequired;
        public bool DisplayAssetsTab;
        public bool DisplayScansTab;
        public bool DisplayConfigurationItemsTab;
        #endregion
        public bool AutoAssetPrompt;
        #region Tabs
        #endregion
    }
}
