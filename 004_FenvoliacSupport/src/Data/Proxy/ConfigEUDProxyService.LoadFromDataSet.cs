/*
 * Builds an end-user desktop configuration object from a multi-table DataSet returned for one
 * desktop. The first table supplies a single row of scalar settings spread over the Features,
 * Incident, Problem, Change, Purchase, ServiceContract and KnowledgeBase sections. Later tables,
 * each filtered by the desktop's identifier, supply status, location and group lists, and each
 * entry is fetched one at a time through its own service. Home page components come from a
 * separate entity query. Alternate-number settings are then reconciled against each module's
 * custom-number configuration, so those final steps must run after the row values are in place.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data.Proxy.Collections;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Data.Proxy
{
    public partial class ConfigEUDProxyService : DataProxyService
    {
         /// <summary>
         /// Fills the desktop passed in, or creates one from the first row when null is passed, and
         /// returns it. Callers must use the return value, because a newly created instance is
         /// reachable only that way. Tables are read by position, so the DataSet's table order is
         /// part of the contract with whatever produced it.
         /// </summary>
         private EndUserDesktop LoadFromDataSet(EndUserDesktop endUserDesktop, DataSet dsResults)
        {
            // first table contains the data
            if (dsResults.Tables.Count > 0 && dsResults.Tables[EUD_TABLE].Rows.Count > 0)
            {
                // Only the first row is read; any further rows in this table are ignored.
                DataRow dr = dsResults.Tables[EUD_TABLE].Rows[0];

                // instantiate the object if not instantiated yet
                if (endUserDesktop == null)
                    endUserDesktop = new EndUserDesktop((int) DataAccessHelper.GetValueFromDataRow(dr, "ID", 0));
                // Each read below passes a third argument of the same type as the cast in front of
                // it. Those casts are unboxing casts, so a returned value must be exactly that
                // type: a bool for (bool), an Int32 for (int). A column holding a short or a byte
                // would make an (int) cast throw.
                endUserDesktop.Features.URL = ((string) DataAccessHelper.GetValueFromDataRow(dr, EUD_URL, String.Empty));

                // Enabled is not taken from the row. It copies the system-wide EUDEnabled switch
                // from SysConfig.Global, so it reflects global configuration rather than anything
                // stored for this desktop.
                endUserDesktop.Enabled = SysConfig.Global.EUDEnabled;

                // Features section: banner and content URLs, the authentication method, theme,
                // home page text and the links shown on the sign-in pages.
                endUserDesktop.Features.EnableBanner = (bool) DataAccessHelper.GetValueFromDataRow(dr, BANNER_ENABLED, false);
                endUserDesktop.Features.BannerUrl = (string) DataAccessHelper.GetValueFromDataRow(dr, BANNER_URL, String.Empty);                
                endUserDesktop.Features.ContentURL = (string) DataAccessHelper.GetValueFromDataRow(dr, CONTENT_URL, String.Empty);
                // Casting the returned object straight to the enum is an unboxing conversion. It
                // works only when the boxed value's type is the enum's underlying type, and the
                // same holds for the navigation layout and history types further down.
                endUserDesktop.Features.AuthenticationMethod = (EudAuthenticationType) DataAccessHelper.GetValueFromDataRow(dr, AUTHENTICATION_METHOD, 0);
                endUserDesktop.Features.Theme = (string) DataAccessHelper.GetValueFromDataRow(dr, THEME, String.Empty);
                // The register-link flag and Incident.AllowCustomerCreation further down both read
                // CREATE_CUSTOMER_ENABLED, so after this method they end up equal.
                endUserDesktop.Features.ShowRegisterLink = (bool) DataAccessHelper.GetValueFromDataRow(dr, CREATE_CUSTOMER_ENABLED, false);
                endUserDesktop.Features.HomePageTitle = (string) DataAccessHelper.GetValueFromDataRow(dr, HOME_PAGE_TITLE, String.Empty);
                endUserDesktop.Features.HomePageContent = (string) DataAccessHelper.GetValueFromDataRow(dr, HOME_PAGE_CONTENT, String.Empty);
                endUserDesktop.Features.ShowForgotPasswordLink = (bool) DataAccessHelper.GetValueFromDataRow(dr, SHOW_FORGOT_PASSWORD_LINK, false);
                endUserDesktop.Features.ForgotLoginTemplateID = (int) DataAccessHelper.GetValueFromDataRow(dr, FORGOT_LOGIN_TEMPLATE_ID, 0);
                // Unlike the 0 used for the other integer settings, the third argument here is 72.
                endUserDesktop.Features.ForgotPasswordEmailExpiration = (int) DataAccessHelper.GetValueFromDataRow(dr, FORGOT_PASSWORD_EMAIL_EXPIRATION, 72);
                // Incident section: mostly display and enable switches for the end-user incident
                // screens, followed by default owner, group, status and mapping IDs and routing
                // settings.
                endUserDesktop.Incident.DisplayCategories = (bool) DataAccessHelper.GetValueFromDataRow(dr, CATEGORY_ENABLED, false);
                endUserDesktop.Incident.DisplayResolution = (bool) DataAccessHelper.GetValueFromDataRow(dr, RES_ENABLED, false);
                endUserDesktop.Incident.DisplayCustomerWorkHistory = (bool) DataAccessHelper.GetValueFromDataRow(dr, WH_ENABLED, false);
                endUserDesktop.Incident.DisplayCustomFields = (bool) DataAccessHelper.GetValueFromDataRow(dr, CUSTOM_ENABLED, false);
                endUserDesktop.Incident.DisplayStatus = (bool) DataAccessHelper.GetValueFromDataRow(dr, STATUS_ENABLED, false);
                endUserDesktop.Incident.DisplayImpact = (bool)DataAccessHelper.GetValueFromDataRow(dr, INCIDENT_SHOW_IMPACT, false);
                endUserDesktop.Incident.DisplayUrgency = (bool)DataAccessHelper.GetValueFromDataRow(dr, INCIDENT_SHOW_URGENCY, false);
                endUserDesktop.Incident.DisplayPriority = (bool) DataAccessHelper.GetValueFromDataRow(dr, PRIORITY_ENABLED, false);
                endUserDesktop.Incident.DisplayDateClosed = (bool) DataAccessHelper.GetValueFromDataRow(dr, DATE_ENABLED, false);
                endUserDesktop.Incident.EnableAssetDisplay = (bool) DataAccessHelper.GetValueFromDataRow(dr, ASSET_ENABLED, false);
                endUserDesktop.Incident.EnableAttachments = (bool) DataAccessHelper.GetValueFromDataRow(dr, ATTACHMENTS_ENABLED, false);
                endUserDesktop.Incident.EnableAssetSubmit = (bool) DataAccessHelper.GetValueFromDataRow(dr, ASSET_SUBMIT_ENABLED, false);
                endUserDesktop.Incident.EnableAttachments = (bool) DataAccessHelper.GetValueFromDataRow(dr, ATTACHMENTS_ENABLED, true);
                endUserDesktop.Incident.EnableConfigurationItemDisplay = (bool) DataAccessHelper.GetValueFromDataRow(dr, CONFIGURATION_ITEM_ENABLED, false);
                endUserDesktop.Incident.EnableConfigurationItemSubmit = (bool) DataAccessHelper.GetValueFromDataRow(dr, ENABLE_CONFIGURATION_ITEM_SUBMIT, false);
                endUserDesktop.Incident.AllowCustomerCreation = (bool) DataAccessHelper.GetValueFromDataRow(dr, CREATE_CUSTOMER_ENABLED, false);
                endUserDesktop.Incident.AllowEmailToAssignee = (bool) DataAccessHelper.GetValueFromDataRow(dr, OWNER_EMAIL_ENABLED, false);
                endUserDesktop.Incident.DisplayAuditHistory = (bool) DataAccessHelper.GetValueFromDataRow(dr, AUDIT_HISTORY_ENABLED, false);
                endUserDesktop.Incident.DisplayCorrespondenceHistory = (bool) DataAccessHelper.GetValueFromDataRow(dr, CORRESPONDENCE_HISTORY_ENABLED, false);
                endUserDesktop.Incident.DisplaySLAHistory = (bool) DataAccessHelper.GetValueFromDataRow(dr, SLA_HISTORY_ENABLED, false);
                endUserDesktop.Incident.DisplayGenericCustomerAuditHistory = (bool) DataAccessHelper.GetValueFromDataRow(dr, GENERIC_CUSTOMER_AUDIT_HISTORY_ENABLED, false);
                // Submit messages are free text, and their third argument is String.Empty rather
                // than null.
                endUserDesktop.Incident.SubmitMessage = (string) DataAccessHelper.GetValueFromDataRow(dr, SUBMIT_MESSAGE, String.Empty);
                // The owner, group, status and mapping defaults are bare integer IDs with 0 as the
                // third argument. This method does not check that any matching record exists.
                endUserDesktop.Incident.DefaultOwner = (int) DataAccessHelper.GetValueFromDataRow(dr, ID_DEFAULT_OWNER, 0);
                endUserDesktop.Incident.DefaultOwnerGroup = (int) DataAccessHelper.GetValueFromDataRow(dr, ID_DEFAULT_OWNER_GROUP, 0);
                endUserDesktop.Incident.DefaultIncidentStatus = (int) DataAccessHelper.GetValueFromDataRow(dr, ID_DEFAULT_INCIDENT_STATUS, 0);
                endUserDesktop.Incident.DefaultIncidentMappingID = (int) DataAccessHelper.GetValueFromDataRow(dr, ID_DEFAULT_INCIDENT_MAPPING, 0);
                endUserDesktop.Incident.LoadBalancedRouteLocation = (int) DataAccessHelper.GetValueFromDataRow(dr, ID_LOAD_BALANCED_ROUTE_LOCATION, 0);
                endUserDesktop.Incident.LoadBalancedRouteGroup = (int) DataAccessHelper.GetValueFromDataRow(dr, ID_LOAD_BALANCED_ROUTE_GROUP, 0);
                // Convert.ToInt32 is used here instead of an unboxing cast, so the route method
                // and skill level accept any convertible numeric column type. For example, a
                // stored byte 2 becomes int 2 before the cast to the enum.
                endUserDesktop.Incident.RouteMethod = (IncidentRouteMethod) Convert.ToInt32(DataAccessHelper.GetValueFromDataRow(dr, ROUTE_METHOD, 0));
                // The skill level's third argument is 1, not 0. The same is true of the change
                // route skill level and the default incident priority below.
                endUserDesktop.Incident.LoadBalancedRouteCategoryLevel = Convert.ToInt32(DataAccessHelper.GetValueFromDataRow(dr, ROUTE_SKILL_LEVEL, 1));
                endUserDesktop.Incident.EnableLocationOverride = (bool) DataAccessHelper.GetValueFromDataRow(dr, LOCATION_OVERRIDE_ENABLED, false);
                // The navigator is stored as one serialized string column and rebuilt by
                // EudNavigator.Deserialize. What an empty string yields depends on that method.
                endUserDesktop.Navigator = EudNavigator.Deserialize(((string) DataAccessHelper.GetValueFromDataRow(dr, NAVIGATOR, String.Empty)));
                endUserDesktop.Features.DefaultAuthenticationPageTitle = (string) DataAccessHelper.GetValueFromDataRow(dr, DEFAULT_AUTHENTICATION_TITLE, String.Empty);
                endUserDesktop.Features.DefaultForgotPasswordPageTitle = (string) DataAccessHelper.GetValueFromDataRow(dr, DEFAULT_FORGOT_PASSWORD_TITLE, String.Empty);
                endUserDesktop.Features.DefaultRegisterPageTitle = (string) DataAccessHelper.GetValueFromDataRow(dr, DEFAULT_REGISTER_TITLE, String.Empty);
                endUserDesktop.Features.DisableConfigurationSessionCache = (bool)DataAccessHelper.GetValueFromDataRow(dr, DISABLE_CONFIG_SESSION_CHACHE, false);
                endUserDesktop.Features.EnableGroupPermissions = (bool) DataAccessHelper.GetValueFromDataRow(dr, GROUP_PERMISSIONS_ENABLED, false);
                endUserDesktop.Incident.DefaultIncidentPriority = (int) DataAccessHelper.GetValueFromDataRow(dr, DEFAULT_INCIDENT_PRIORITY, 1);
                endUserDesktop.Incident.DisplayApprovalHistory = (bool) DataAccessHelper.GetValueFromDataRow(dr, APPROVAL_HISTORY_ENABLED, false);
                endUserDesktop.Incident.DisplayApprovalNotification = (bool) DataAccessHelper.GetValueFromDataRow(dr, APPROVAL_NOTIFICATION_ENABLED, false);
                // Problem section, read as plain boolean switches. Of these, only the
                // alternate-number flag has a counterpart further down, and it is kept exactly as
                // read.
                endUserDesktop.Problem.AllowCreateIncident = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_ALLOW_CREATE_INC, false);
                endUserDesktop.Problem.DisplayAssets = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_ASSETS, false);
                endUserDesktop.Problem.DisplayCategory = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_CATEGORY, false);
                endUserDesktop.Problem.DisplayCustomFields = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_CUSTOM_FIELDS, false);
                endUserDesktop.Problem.DisplayImpact = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_IMPACT, false);
                endUserDesktop.Problem.DisplayLongDescription = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_LONG_DESC, false);
                endUserDesktop.Problem.DisplayPriority = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_PRIORITY, false);
                endUserDesktop.Problem.DisplayRootCause = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_ROOT_CAUSE, false);
                endUserDesktop.Problem.DisplayStatus = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_STATUS, false);
                endUserDesktop.Problem.DisplayUrgency = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_URGENCY, false);
                endUserDesktop.Problem.DisplayWorkaround = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_WORKAROUND, false);
                endUserDesktop.Problem.DisplayResolution = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_RESOLUTION, false);
                endUserDesktop.Problem.DisplayConfigurationItems = (bool) DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_SHOW_CONFIGURATION_ITEMS, false);
                // Change section: it mirrors the incident one, with selection and display
                // switches, a submit message, default mapping, owner, status and type IDs, and
                // routing settings.
                endUserDesktop.Change.EnableAssetSelection = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_ASSET_ENABLED, false);
                endUserDesktop.Change.EnableAttachmentSelection = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_ATTACHMENTS_ENABLED, false);
                endUserDesktop.Change.EnableConfigurationItemSelection = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_CONFIGURATION_ITEM_SUBMIT_ENABLED, false);
                endUserDesktop.Change.SubmitMessage = (string)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SUBMIT_MESSAGE, string.Empty);
                endUserDesktop.Change.DisplayPriority = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_PRIORITY, false);
                endUserDesktop.Change.DisplayUrgency = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_URGENCY, false );
                endUserDesktop.Change.DisplayCategory = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_CATEGORY, false);
                endUserDesktop.Change.DisplayStatus = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_STATUS, false);
                endUserDesktop.Change.DisplayResults = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_RESULTS, false);
                endUserDesktop.Change.DisplayReason = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_REASON, false);
                endUserDesktop.Change.DisplayCustomFields = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_CUSTOM_FIELDS, false);
                endUserDesktop.Change.DisplayImpact = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_IMPACT, false);
                endUserDesktop.Change.DisplayAssets = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_ASSETS, false);
                endUserDesktop.Change.DisplayConfigurationItems = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_CONFIGURATION_ITEMS, false);
                endUserDesktop.Change.DisplayApprovalHistory = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_APPROVAL_HISTORY, false);
                endUserDesktop.Change.DisplayApprovalAlertBar = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_APPROVAL_ALERT_BAR, false);
                endUserDesktop.Change.DisplayScheduledImpDate = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_SCHEDULED_IMP_DATE, false);
                endUserDesktop.Change.DisplayDateClosed = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_DT_CLOSED, false);
                endUserDesktop.Change.DisplayType = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_TYPE, false);
                endUserDesktop.Change.UpdateEnabled = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_UPDATE_ENABLED, false);
                endUserDesktop.Change.DisplayAuditHistory = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_AUDIT_HISTORY, false);
                endUserDesktop.Change.DisplayCorrespondenceHistory = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_CORRESPONDENCE_HISTORY, false);
                endUserDesktop.Change.DisplayCustomerWorkHistory = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_CUSTOMER_WORK_HISTORY, false);
                endUserDesktop.Change.DisplayGenericCustomerAuditHistory = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_GENERIC_CUSTOMER_WORK_HISTORY, false);
                endUserDesktop.Change.DisplaySlaHistory = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_SLA_HISTORY, false);
                endUserDesktop.Change.DefaultMappingId = (int)DataAccessHelper.GetValueFromDataRow(dr, ID_DEFAULT_CHANGE_MAPPING, 0);
                endUserDesktop.Change.DefaultOwnerGroup = (int)DataAccessHelper.GetValueFromDataRow(dr, ID_CHANGE_DEFAULT_OWNER_GROUP, 0);
                endUserDesktop.Change.DefaultOwnerId = (int)DataAccessHelper.GetValueFromDataRow(dr, ID_CHANGE_DEFAULT_OWNER, 0);
                endUserDesktop.Change.DefaultStatusId = (int)DataAccessHelper.GetValueFromDataRow(dr, ID_DEFAULT_CHANGE_STATUS, 0);
                endUserDesktop.Change.DefaultChangeTypeId = (int)DataAccessHelper.GetValueFromDataRow(dr, ID_DEFAULT_CHANGE_TYPE, 0);
                endUserDesktop.Change.EnableLocationOverride = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_LOCATION_OVERRIDE_ENABLED, false);
                endUserDesktop.Change.LoadBalancedRouteCategoryLevel = Convert.ToInt32(DataAccessHelper.GetValueFromDataRow(dr, CHANGE_ROUTE_SKILL_LEVEL, 1));
                endUserDesktop.Change.LoadBalancedRouteGroup = (int)DataAccessHelper.GetValueFromDataRow(dr, ID_CHANGE_LOAD_BALANCED_ROUTE_GROUP, 0);
                endUserDesktop.Change.LoadBalancedRouteLocation = (int)DataAccessHelper.GetValueFromDataRow(dr, ID_CHANGE_LOAD_BALANCED_ROUTE_LOCATION, 0);
                // The change route method reuses the IncidentRouteMethod enum, so incident and
                // change routing share one set of values.
                endUserDesktop.Change.RouteMethod = (IncidentRouteMethod)Convert.ToInt32(DataAccessHelper.GetValueFromDataRow(dr, CHANGE_ROUTE_METHOD, 0));
                endUserDesktop.Incident.EnableUpdateReceiptConfirmation = (bool)DataAccessHelper.GetValueFromDataRow(dr, INCIDENT_UPDATE_REC_CONF, false);
                endUserDesktop.Change.EnableUpdateReceiptConfirmation = (bool) DataAccessHelper.GetValueFromDataRow(dr, CHANGE_UPDATE_REC_CONF, false);
                // Purchase section: display switches are read directly, except the four history
                // flags, which are derived from a bit mask below.
                endUserDesktop.Purchase.DisplayStatus = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_STATUS, false);
                endUserDesktop.Purchase.DisplayDateClosed = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_DT_CLOSED, false);
                endUserDesktop.Purchase.DisplayRequestedBy = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_REQUESTED_BY, false);
                endUserDesktop.Purchase.DisplayFor = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_FOR, false);
                endUserDesktop.Purchase.DisplayBillTo = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_BILL_TO, false);
                endUserDesktop.Purchase.DisplayApprovalAlertBar = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_APPROVAL_ALERT_BAR, false);
                endUserDesktop.Purchase.DisplayAssets = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_ASSETS, false);
                endUserDesktop.Purchase.DisplayComments = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_COMMENTS, false);
                endUserDesktop.Purchase.DisplayCostCenter = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_COST_CENTER, false);
                endUserDesktop.Purchase.DisplayJobFunction = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_JOB_FUNCTION, false);
                endUserDesktop.Purchase.DisplayCustomFields = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_CUSTOM_FIELDS, false);
                endUserDesktop.Purchase.DisplayLineItems = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SHOW_LINE_ITEMS, false);
                // Purchase history settings arrive as one integer bit mask rather than as separate
                // columns. The mask is cast to HistoryTypes and then split into individual flags.
                endUserDesktop.Purchase.HistoryTypesToDisplay = (Fenvolia.cSupport.Enums.HistoryTypes)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_HISTORY_TYPES_TO_DISPLAY, 0);
                // Like the incident and change defaults, the default purchase status is a bare
                // integer ID.
                endUserDesktop.Purchase.DefaultPurchaseStatus = (int)DataAccessHelper.GetValueFromDataRow(dr, ID_DEFAULT_PURCHASE_STATUS, 0);
                endUserDesktop.Purchase.EnableAssetSelection = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_ASSET_ENABLED, false);
                endUserDesktop.Purchase.EnableAttachmentSelection = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_ATTACHMENTS_ENABLED, false);
                endUserDesktop.Purchase.RequesterSubmitter = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_REQUESTOR_SUBMITTER, false);
                endUserDesktop.Purchase.SubmitMessage = (string)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_SUBMIT_MESSAGE, string.Empty);
                // Each history flag is set by ANDing the mask with one HistoryTypes member and
                // testing for a nonzero result. For example, a mask combining only
                // DisplayCustomerAuditHistory and DisplayCorrespondenceHistory turns on
                // DisplayAuditHistory and DisplayCorrespondenceHistory and leaves the approval and
                // work history flags false. These lines read the mask back, so they must stay
                // after it is assigned.
                endUserDesktop.Purchase.DisplayApprovalHistory = (((int)endUserDesktop.Purchase.HistoryTypesToDisplay & (int)Fenvolia.cSupport.Enums.HistoryTypes.DisplayCustomerApprovalHistory) > 0);
                endUserDesktop.Purchase.DisplayAuditHistory = (((int)endUserDesktop.Purchase.HistoryTypesToDisplay & (int)Fenvolia.cSupport.Enums.HistoryTypes.DisplayCustomerAuditHistory) > 0);
                endUserDesktop.Purchase.DisplayCorrespondenceHistory = (((int)endUserDesktop.Purchase.HistoryTypesToDisplay & (int)Fenvolia.cSupport.Enums.HistoryTypes.DisplayCorrespondenceHistory) > 0);
                endUserDesktop.Purchase.DisplayCustomerWorkHistory = (((int)endUserDesktop.Purchase.HistoryTypesToDisplay & (int)Fenvolia.cSupport.Enums.HistoryTypes.DisplayCustomerWorkHistory) > 0);
                endUserDesktop.Incident.DisplayShortDescription = (bool) DataAccessHelper.GetValueFromDataRow(dr, INCIDENT_SHOW_SHORT_DESCRIPTION, false );
                // This is only the stored display preference for incidents. It is narrowed later
                // against the incident custom-number configuration.
                endUserDesktop.Incident.DisplayAlternateNumber = (bool) DataAccessHelper.GetValueFromDataRow(dr, INCIDENT_SHOW_ALT_NUMBER, false );
                endUserDesktop.Features.NavigationLayout = (EudNavigationLayout) DataAccessHelper.GetValueFromDataRow(dr, NAVIGATION_LAYOUT, 0 );
                // The component layout is kept here as a raw string. The component list itself is
                // loaded by the entity query further down.
                endUserDesktop.Features.HomePageComponentLayout = (string)DataAccessHelper.GetValueFromDataRow(dr, HOME_PAGE_COMPONENT_LAYOUT, string.Empty);
                endUserDesktop.Purchase.DisplayAuditHistory = (((int)endUserDesktop.Purchase.HistoryTypesToDisplay & (int)Fenvolia.cSupport.Enums.HistoryTypes.DisplayCustomerAuditHistory) > 0);
                endUserDesktop.Features.EnableHomePageComponentReposition = (bool)DataAccessHelper.GetValueFromDataRow(dr, ENABLE_HOME_PAGE_COMPONENT_REPOSITION, false );
                endUserDesktop.Features.EnableIncidentPrioritySelect = (bool)DataAccessHelper.GetValueFromDataRow(dr, ENABLE_INCIDENT_PRIORITY_SELECT, false );
                endUserDesktop.Features.EnableChangePrioritySelect = (bool)DataAccessHelper.GetValueFromDataRow(dr, ENABLE_CHANGE_PRIORITY_SELECT, false);
                // Service contract section: display and usage switches, plus the text shown when
                // no contract applies.
                endUserDesktop.ServiceContract.DisplayAuditHistory = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_SHOW_AUDIT_HISTORY, false);
                endUserDesktop.ServiceContract.DisplayCorrespondenceHistory = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_SHOW_CORRESPONDENCE_HISTORY, false);
                endUserDesktop.ServiceContract.UseWithIncident = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_USE_WITH_INCIDENT, false);
                endUserDesktop.ServiceContract.UseWithChange = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_USE_WITH_CHANGE, false);
                endUserDesktop.ServiceContract.DisplayCustomFields = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_SHOW_CUSTOM_FIELDS, false);
                endUserDesktop.ServiceContract.DisplayType = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_SHOW_TYPE, false);
                endUserDesktop.ServiceContract.DisplayDuration = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_SHOW_DURATION, false);
                endUserDesktop.ServiceContract.DisplayComments = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_SHOW_COMMENTS, false);
                endUserDesktop.ServiceContract.NoContractMessage = (string)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_NO_CONTRACT_MESSAGE, string.Empty);
                endUserDesktop.ServiceContract.AllowCourtesyTickets = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_ALLOW_COURTESY_TICKETS, false);
                endUserDesktop.ServiceContract.DisplayAltNumber = (bool)DataAccessHelper.GetValueFromDataRow(dr, SERVICE_CONTRACT_DISPLAY_ALT_NUMBER, false);
                // Alternate-number display preferences for problem, change and purchase. Change
                // and purchase are later combined with their custom-number configuration;
                // problem's flag is kept as read.
                endUserDesktop.Problem.DisplayAltNumber = (bool)DataAccessHelper.GetValueFromDataRow(dr, PROBLEM_DISPLAY_ALT_NUMBER, false);
                endUserDesktop.Change.DisplayAltNumber = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_DISPLAY_ALT_NUMBER, false);
                endUserDesktop.Purchase.DisplayAltNumber = (bool)DataAccessHelper.GetValueFromDataRow(dr, PURCHASE_DISPLAY_ALT_NUMBER, false);
                endUserDesktop.Incident.DisplayAssignee = (bool)DataAccessHelper.GetValueFromDataRow(dr, INCIDENT_SHOW_ASSIGNEE, false);
                endUserDesktop.Change.DisplayAssignee = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_ASSIGNEE, false);
                endUserDesktop.Incident.DisplayServiceContract = (bool)DataAccessHelper.GetValueFromDataRow(dr, INCIDENT_SHOW_SERVICE_CONTRACT, false);
                endUserDesktop.Change.DisplayServiceContract = (bool)DataAccessHelper.GetValueFromDataRow(dr, CHANGE_SHOW_SERVICE_CONTRACT, false);
                // Only one knowledge base setting is taken from the row.
                endUserDesktop.KnowledgeBase.DisplayCustomFields = (bool)DataAccessHelper.GetValueFromDataRow(dr, KNOWLEDGE_BASE_SHOW_CUSTOM_FIELDS, false);
            }

            // second table contains the incident status'
            if (dsResults.Tables.Count > 1 
                && dsResults.Tables[1].Rows.Count > 0)
            {
                // Select applies a DataTable filter expression, so only rows whose ID_CONFIG_EUD
                // equals this desktop's identifier are used, even if the table holds rows for
                // other desktops. Each matching status ID is then loaded through
                // IncidentStatusService, with one call per row.
                DataRow[] drEUDIncStat = dsResults.Tables[1].Select("ID_CONFIG_EUD = " + endUserDesktop.Identifier);
                for (int i = 0; i < drEUDIncStat.Length; i++)
                {
                    // The (int) cast unboxes ID_STATUS, so that column must hold Int32 values; the
                    // same applies to every ID column read in the lists below.
                    endUserDesktop.Incident.IncidentStatusesToDisplay.Add(IncidentStatusService.Get((int)drEUDIncStat[i]["ID_STATUS"], new IncidentStatusLoadSpan(true)));
                }
            }

            // Third table: RepLocationsToDisplay for incidents, loaded through LocationService one
            // matching row at a time.
            if (dsResults.Tables.Count > 2 
                && dsResults.Tables[2].Rows.Count > 0)
            {
                DataRow[] drEUDIncStat = dsResults.Tables[2].Select("ID_CONFIG_EUD = " + endUserDesktop.Identifier);
                for (int i = 0; i < drEUDIncStat.Length; i++)
                {
                    endUserDesktop.Incident.RepLocationsToDisplay.Add(LocationService.Get((int)drEUDIncStat[i]["ID_LOCATION"], new LocationLoadSpan(true)));
                }
            }

            // Fourth table: groups with access to this desktop. The group ID column name comes
            // from the EUD_GROUP_PERMISSIONS_ID_GROUP constant instead of a string literal.
            if ( dsResults.Tables.Count > 3
                && dsResults.Tables[3].Rows.Count > 0 )
            {
                DataRow[] drEUDIncStat = dsResults.Tables[3].Select("ID_CONFIG_EUD = " + endUserDesktop.Identifier );
                for (int i = 0; i < drEUDIncStat.Length; i++)
                {
                    endUserDesktop.Features.GroupsWithAccessToEUD.Add( GroupService.Get( (int) drEUDIncStat[i][EUD_GROUP_PERMISSIONS_ID_GROUP], new GroupLoadSpan( true ) ) );
                }
            }

            // get portal components
            EntityQuery epcQuery = new EntityQuery();
            // Portal components are not in the DataSet. They are fetched by a separate entity
            // query filtered on EudID equal to this desktop's identifier, and the result replaces
            // the HomePageComponents collection outright instead of being added to it.
            epcQuery.SearchFilters.Add( new EntityQuery.SearchFilterCriteria( "EudID", EntityQuery.SearchFilterCondition.Is, endUserDesktop.Identifier ) );
            endUserDesktop.Features.HomePageComponents = EudPortalComponentCollectionService.Get( epcQuery, new EudPortalComponentLoadSpan( true ) );

            // Fifth table: problem statuses to display, filtered and loaded the same way as the
            // incident statuses.
            if ( dsResults.Tables.Count > 4
                && dsResults.Tables[4].Rows.Count > 0 )
            {
                DataRow[] rows = dsResults.Tables[4].Select("ID_CONFIG_EUD = " + endUserDesktop.Identifier);
                for (int i = 0; i < rows.Length; i++)
                {
                    endUserDesktop.Problem.ProblemStatusesToDisplay.Add(ProblemStatusService.Get((int)rows[i]["ID_STATUS"], new ProblemStatusLoadSpan(true)));
                }
            }

            // Sixth table: change statuses to display.
            if (dsResults.Tables.Count > 5
                      && dsResults.Tables[5].Rows.Count > 0)
            {
                DataRow[] rows = dsResults.Tables[5].Select("ID_CONFIG_EUD = " + endUserDesktop.Identifier);
                for (int i = 0; i < rows.Length; i++)
                {
                    endUserDesktop.Change.StatusesToDisplay.Add(ChangeStatusService.Get( (int)rows[i]["ID_STATUS"], new ChangeStatusLoadSpan( true )));
                }
            }

            // Seventh table: purchase statuses to display.
            if (dsResults.Tables.Count > 6
                      && dsResults.Tables[6].Rows.Count > 0)
            {
                DataRow[] rows = dsResults.Tables[6].Select("ID_CONFIG_EUD = " + endUserDesktop.Identifier);
                for (int i = 0; i < rows.Length; i++)
                {
                    endUserDesktop.Purchase.StatusesToDisplay.Add(PurchaseStatusService.Get((int)rows[i]["ID_STATUS"], new PurchaseStatusLoadSpan(true)));
                }
            }

            // The ninth table (index 8) is read before the eighth. Each block fills its own
            // collection and neither reads the other's, so the two are independent of each other.
            if (dsResults.Tables.Count > 8
                      && dsResults.Tables[8].Rows.Count > 0)
            {
                DataRow[] rows = dsResults.Tables[8].Select("ID_CONFIG_EUD = " + endUserDesktop.Identifier);
                for (int i = 0; i < rows.Length; i++)
                {
                    endUserDesktop.ServiceContract.StatusesToDisplay.Add(ServiceContractStatusService.Get((int)rows[i]["ID_STATUS"], new ServiceContractStatusLoadSpan(true)));
                }
            }

            // Eighth table (index 7): RepLocationsToDisplay for changes, using the same location
            // lookup as the incident list.
            if (dsResults.Tables.Count > 7
                && dsResults.Tables[7].Rows.Count > 0)
            {
                DataRow[] drEUDIncStat = dsResults.Tables[7].Select("ID_CONFIG_EUD = " + endUserDesktop.Identifier);
                for (int i = 0; i < drEUDIncStat.Length; i++)
                {
                    endUserDesktop.Change.RepLocationsToDisplay.Add(LocationService.Get((int)drEUDIncStat[i]["ID_LOCATION"], new LocationLoadSpan(true)));
                }
            }

            // Each module's custom-number configuration is fetched with the identifier 1. It is
            // used to reconcile the alternate-number settings read from the row.
            IncidentCustomNumberConfig incCustomNumCfg = IncidentCustomNumberConfigService.Get( 1, new IncidentCustomNumberConfigLoadSpan( true ) );
            // Requiring an alternate number needs all three: numbering enabled, no
            // auto-generation, and required on save.
            endUserDesktop.Incident.RequireAlternateNumber = incCustomNumCfg.Enable && !incCustomNumCfg.AutoGenerate && incCustomNumCfg.RequireOnSave;
            // The configuration narrows the display flag: a stored true survives only while custom
            // numbering is enabled. This must run before the submit flag, which reads the narrowed
            // value.
            endUserDesktop.Incident.DisplayAlternateNumber = endUserDesktop.Incident.DisplayAlternateNumber && incCustomNumCfg.Enable;
            // Submitting needs numbering enabled, no auto-generation and the narrowed display
            // flag. Example: row display true, Enable true and AutoGenerate true give Display
            // true, Submit false and Require false. With AutoGenerate false and RequireOnSave
            // true, all three become true.
            endUserDesktop.Incident.SubmitAlternateNumber = incCustomNumCfg.Enable && !incCustomNumCfg.AutoGenerate && endUserDesktop.Incident.DisplayAlternateNumber;
            endUserDesktop.Incident.AltNumberLabel = incCustomNumCfg.CustomLabel;

            // For service contracts and problems only the label is taken; their display flags stay
            // as read from the row.
            ServiceContractCustomNumberConfig scCustomNumCfg = ServiceContractCustomNumberConfigService.Get( 1, new ServiceContractCustomNumberConfigLoadSpan( true ) );
            endUserDesktop.ServiceContract.AltNumberLabel = scCustomNumCfg.CustomLabel;

            ProblemCustomNumberConfig probCustomNumCfg = ProblemCustomNumberConfigService.Get(1, new ProblemCustomNumberConfigLoadSpan(true));
            endUserDesktop.Problem.AltNumberLabel = probCustomNumCfg.CustomLabel;

            ChangeCustomNumberConfig changeCustomNumCfg = ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));
            // Change and purchase repeat the incident rules with their own configuration, again
            // narrowing the display flag before computing the submit flag.
            endUserDesktop.Change.RequireAlternateNumber = changeCustomNumCfg.Enable && !changeCustomNumCfg.AutoGenerate && changeCustomNumCfg.RequireOnSave;
            endUserDesktop.Change.DisplayAltNumber = endUserDesktop.Change.DisplayAltNumber && changeCustomNumCfg.Enable;
            endUserDesktop.Change.SubmitAlternateNumber = changeCustomNumCfg.Enable && !changeCustomNumCfg.AutoGenerate && endUserDesktop.Change.DisplayAltNumber;
            endUserDesktop.Change.AltNumberLabel = changeCustomNumCfg.CustomLabel;

            PurchaseCustomNumberConfig purchaseCustomNumCfg = PurchaseCustomNumberConfigService.Get(1, new PurchaseCustomNumberConfigLoadSpan(true));
            endUserDesktop.Purchase.RequireAlternateNumber = purchaseCustomNumCfg.Enable && !purchaseCustomNumCfg.AutoGenerate && purchaseCustomNumCfg.RequireOnSave;
            endUserDesktop.Purchase.DisplayAltNumber = endUserDesktop.Purchase.DisplayAltNumber && purchaseCustomNumCfg.Enable;
            endUserDesktop.Purchase.SubmitAlternateNumber = purchaseCustomNumCfg.Enable && !purchaseCustomNumCfg.AutoGenerate && endUserDesktop.Purchase.DisplayAltNumber;
            endUserDesktop.Purchase.AltNumberLabel = purchaseCustomNumCfg.CustomLabel;
            // The same instance is returned whether it was passed in or created above.
            return endUserDesktop;
        }

    }

}
