/*
 * Turns a query's DataSet into a collection of EndUserDesktop configuration objects, building one
 * entity per row of the main EUD table. Most settings are copied straight from that row's columns.
 * Lists such as statuses, locations and groups come from up to eight further tables, whose meaning
 * depends on their position and whose rows are matched to the entity by ID_CONFIG_EUD. For every
 * entity the method also calls several entity services: one lookup per matching child row, a home
 * page component query, and custom-number configurations fetched by ID 1 that narrow the
 * alternate-number settings read from the row. The enabled flag comes from the global SysConfig
 * rather than from the data.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Recordset information for ConfigEUD.
	/// </summary>
	public partial class ConfigEUDProxyService : DataProxyService
	{

		#region LoadFromDataSet

		/// <summary>
		/// Loads an EndUserDesktopCollection from a datasrecordSet.
		/// </summary>
		private EndUserDesktopCollection LoadFromDataSet( DataSet dsResults )
		{
			// The collection is created before any checks, so an empty DataSet or an EUD table
			// with no rows gives back an empty collection rather than null. Entities are added in
			// the row order of the EUD table.
			EndUserDesktopCollection collection = new EndUserDesktopCollection();
			// Declared outside the loop but reassigned on every row, so each row gets its own new
			// EndUserDesktop and no state carries over between entities.
			EndUserDesktop entity = null;

			// Tables.Count > 0 is evaluated first, so a DataSet with no tables skips the EUD_TABLE
			// indexer entirely because && short-circuits.
			if( dsResults.Tables.Count > 0 && dsResults.Tables[ EUD_TABLE ].Rows.Count > 0 )
			{
				foreach( DataRow dr in dsResults.Tables[ EUD_TABLE ].Rows )
				{
					// The third argument to GetValueFromDataRow is the fallback handed to the
					// helper. Here it is 0, and that value becomes the entity's identifier, which
					// the child-table filters below match against ID_CONFIG_EUD.
					int idConfigEud = DataAccessHelper.GetValueFromDataRow( dr, "ID", 0 ).ToInt();

					entity = new EndUserDesktop( idConfigEud );
					entity.Features.URL = DataAccessHelper.GetValueFromDataRow( dr, EUD_URL, string.Empty ).ToString();
					// Comes from the global system configuration rather than the row, so every
					// entity in the collection gets the same Enabled value regardless of its data.
					entity.Enabled = SysConfig.Global.EUDEnabled;
					entity.Features.EnableBanner = DataAccessHelper.GetValueFromDataRow( dr, BANNER_ENABLED, false ).ToBool();
					entity.Features.BannerUrl = DataAccessHelper.GetValueFromDataRow( dr, BANNER_URL, string.Empty ).ToString();
					// The integer is cast straight to EudAuthenticationType with no range check,
					// so a stored number outside the enum's defined members still produces an enum
					// value with that number.
					entity.Features.AuthenticationMethod = (EudAuthenticationType)DataAccessHelper.GetValueFromDataRow( dr, AUTHENTICATION_METHOD, 0 ).ToInt();
					entity.Features.Theme = DataAccessHelper.GetValueFromDataRow( dr, THEME, string.Empty ).ToString();
					// ShowRegisterLink reads the CREATE_CUSTOMER_ENABLED column, which is the same
					// column Incident.AllowCustomerCreation reads further down, so one stored
					// value drives both properties.
					entity.Features.ShowRegisterLink = DataAccessHelper.GetValueFromDataRow( dr, CREATE_CUSTOMER_ENABLED, false ).ToBool();
					entity.Features.HomePageTitle = DataAccessHelper.GetValueFromDataRow( dr, HOME_PAGE_TITLE, string.Empty ).ToString();
					entity.Features.HomePageContent = DataAccessHelper.GetValueFromDataRow( dr, HOME_PAGE_CONTENT, string.Empty ).ToString();
					entity.Features.ShowForgotPasswordLink = DataAccessHelper.GetValueFromDataRow( dr, SHOW_FORGOT_PASSWORD_LINK, false ).ToBool();
					entity.Features.ForgotLoginTemplateID = DataAccessHelper.GetValueFromDataRow( dr, FORGOT_LOGIN_TEMPLATE_ID, 0 ).ToInt();
					// Unlike the zero and false fallbacks around it, this passes 72 as the
					// fallback for the expiration setting.
					entity.Features.ForgotPasswordEmailExpiration = DataAccessHelper.GetValueFromDataRow( dr, FORGOT_PASSWORD_EMAIL_EXPIRATION, 72 ).ToInt();
					// The Incident block reads mostly display flags with false as the fallback.
					// The exceptions are attachments, which passes true, and the default owner,
					// status, mapping and routing IDs, which pass 0.
					entity.Incident.DisplayCategories = DataAccessHelper.GetValueFromDataRow( dr, CATEGORY_ENABLED, false ).ToBool();
					entity.Incident.DisplayResolution = DataAccessHelper.GetValueFromDataRow( dr, RES_ENABLED, false ).ToBool();
					entity.Incident.DisplayCustomerWorkHistory = DataAccessHelper.GetValueFromDataRow( dr, WH_ENABLED, false ).ToBool();
					entity.Incident.DisplayCustomFields = DataAccessHelper.GetValueFromDataRow( dr, CUSTOM_ENABLED, false ).ToBool();
					entity.Incident.DisplayStatus = DataAccessHelper.GetValueFromDataRow( dr, STATUS_ENABLED, false ).ToBool();
					entity.Incident.DisplayImpact = DataAccessHelper.GetValueFromDataRow( dr, INCIDENT_SHOW_IMPACT, false ).ToBool();
					entity.Incident.DisplayUrgency = DataAccessHelper.GetValueFromDataRow( dr, INCIDENT_SHOW_URGENCY, false ).ToBool();
					entity.Incident.DisplayPriority = DataAccessHelper.GetValueFromDataRow( dr, PRIORITY_ENABLED, false ).ToBool();
					entity.Incident.DisplayDateClosed = DataAccessHelper.GetValueFromDataRow( dr, DATE_ENABLED, false ).ToBool();
					entity.Incident.EnableAssetDisplay = DataAccessHelper.GetValueFromDataRow( dr, ASSET_ENABLED, false ).ToBool();
					// Attachments is one of the few flags whose fallback is true; the Change
					// attachments flag below does the same, while the Purchase one passes false.
					entity.Incident.EnableAttachments = DataAccessHelper.GetValueFromDataRow( dr, ATTACHMENTS_ENABLED, true ).ToBool();
					entity.Incident.EnableConfigurationItemDisplay = DataAccessHelper.GetValueFromDataRow( dr, CONFIGURATION_ITEM_ENABLED, false ).ToBool();
					entity.Incident.EnableConfigurationItemSubmit = DataAccessHelper.GetValueFromDataRow( dr, ENABLE_CONFIGURATION_ITEM_SUBMIT, false ).ToBool();
					entity.Incident.EnableAssetSubmit = DataAccessHelper.GetValueFromDataRow( dr, ASSET_SUBMIT_ENABLED, false ).ToBool();
					entity.Incident.AllowCustomerCreation = DataAccessHelper.GetValueFromDataRow( dr, CREATE_CUSTOMER_ENABLED, false ).ToBool();
					entity.Incident.AllowEmailToAssignee = DataAccessHelper.GetValueFromDataRow( dr, OWNER_EMAIL_ENABLED, false ).ToBool();
					entity.Incident.SubmitMessage = DataAccessHelper.GetValueFromDataRow( dr, SUBMIT_MESSAGE, string.Empty ).ToString();
					entity.Incident.DefaultOwner = DataAccessHelper.GetValueFromDataRow( dr, ID_DEFAULT_OWNER, 0 ).ToInt();
					entity.Incident.DefaultOwnerGroup = DataAccessHelper.GetValueFromDataRow( dr, ID_DEFAULT_OWNER_GROUP, 0 ).ToInt();
					entity.Incident.DefaultIncidentStatus = DataAccessHelper.GetValueFromDataRow( dr, ID_DEFAULT_INCIDENT_STATUS, 0 ).ToInt();
					entity.Incident.DefaultIncidentMappingID = DataAccessHelper.GetValueFromDataRow( dr, ID_DEFAULT_INCIDENT_MAPPING, 0 ).ToInt();
					entity.Incident.LoadBalancedRouteLocation = DataAccessHelper.GetValueFromDataRow( dr, ID_LOAD_BALANCED_ROUTE_LOCATION, 0 ).ToInt();
					entity.Incident.LoadBalancedRouteGroup = DataAccessHelper.GetValueFromDataRow( dr, ID_LOAD_BALANCED_ROUTE_GROUP, 0 ).ToInt();
					// Uses Convert.ToInt32 on the raw helper result instead of the ToInt extension
					// used elsewhere, then casts the integer to IncidentRouteMethod.
					entity.Incident.RouteMethod = (IncidentRouteMethod)Convert.ToInt32( DataAccessHelper.GetValueFromDataRow( dr, ROUTE_METHOD, 0 ) );
					// The category level falls back to 1, not 0; the Change routing level below
					// uses the same fallback.
					entity.Incident.LoadBalancedRouteCategoryLevel = Convert.ToInt32( DataAccessHelper.GetValueFromDataRow( dr, ROUTE_SKILL_LEVEL, 1 ) );
					entity.Incident.EnableLocationOverride = DataAccessHelper.GetValueFromDataRow( dr, LOCATION_OVERRIDE_ENABLED, false ).ToBool();
					// The navigator is stored as a string and rebuilt by EudNavigator.Deserialize,
					// which receives the empty string fallback when that is what the helper
					// returns.
					entity.Navigator = EudNavigator.Deserialize( DataAccessHelper.GetValueFromDataRow( dr, NAVIGATOR, string.Empty ).ToString() );
					entity.Features.DefaultAuthenticationPageTitle = DataAccessHelper.GetValueFromDataRow( dr, DEFAULT_AUTHENTICATION_TITLE, string.Empty ).ToString();
					entity.Features.DefaultForgotPasswordPageTitle = DataAccessHelper.GetValueFromDataRow( dr, DEFAULT_FORGOT_PASSWORD_TITLE, string.Empty ).ToString();
					entity.Features.DefaultRegisterPageTitle = DataAccessHelper.GetValueFromDataRow( dr, DEFAULT_REGISTER_TITLE, string.Empty ).ToString();
					entity.Features.DisableConfigurationSessionCache = DataAccessHelper.GetValueFromDataRow( dr, DISABLE_CONFIG_SESSION_CHACHE, false ).ToBool();
					
					// Default incident priority falls back to 1, unlike the other default IDs in
					// this block, which fall back to 0.
					entity.Incident.DefaultIncidentPriority = DataAccessHelper.GetValueFromDataRow( dr, DEFAULT_INCIDENT_PRIORITY, 1 ).ToInt();
					entity.Incident.DisplayApprovalHistory = DataAccessHelper.GetValueFromDataRow( dr, APPROVAL_HISTORY_ENABLED, false ).ToBool();
					entity.Incident.DisplayApprovalNotification = DataAccessHelper.GetValueFromDataRow( dr, APPROVAL_NOTIFICATION_ENABLED, false ).ToBool();
					entity.Incident.DisplayGenericCustomerAuditHistory = DataAccessHelper.GetValueFromDataRow( dr, GENERIC_CUSTOMER_AUDIT_HISTORY_ENABLED, false ).ToBool();

					
					// Problem settings are display flags only, each with false as the fallback.
					entity.Problem.AllowCreateIncident = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_ALLOW_CREATE_INC, false ).ToBool();
					entity.Problem.DisplayAssets = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_ASSETS, false ).ToBool();
					entity.Problem.DisplayCategory = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_CATEGORY, false ).ToBool();
					entity.Problem.DisplayCustomFields = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_CUSTOM_FIELDS, false ).ToBool();
					entity.Problem.DisplayImpact = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_IMPACT, false ).ToBool();
					entity.Problem.DisplayLongDescription = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_LONG_DESC, false ).ToBool();
					entity.Problem.DisplayPriority = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_PRIORITY, false ).ToBool();
					entity.Problem.DisplayRootCause = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_ROOT_CAUSE, false ).ToBool();
					entity.Problem.DisplayStatus = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_STATUS, false ).ToBool();
					entity.Problem.DisplayUrgency = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_URGENCY, false ).ToBool();
					entity.Problem.DisplayWorkaround = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_WORKAROUND, false ).ToBool();
					entity.Problem.DisplayResolution = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_RESOLUTION, false ).ToBool();
					entity.Problem.DisplayConfigurationItems = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_SHOW_CONFIGURATION_ITEMS, false ).ToBool();

					// The Change block mirrors the Incident one, with display flags, default
					// owner, status, type and mapping IDs, and load-balanced routing fields.
					entity.Change.EnableAssetSelection = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_ASSET_ENABLED, false ).ToBool();
					entity.Change.EnableAttachmentSelection = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_ATTACHMENTS_ENABLED, true ).ToBool();
					entity.Change.EnableConfigurationItemSelection = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_CONFIGURATION_ITEM_SUBMIT_ENABLED, false ).ToBool();
					entity.Change.SubmitMessage = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SUBMIT_MESSAGE, string.Empty ).ToString();
					entity.Change.DisplayPriority = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_PRIORITY, false ).ToBool();
					entity.Change.DisplayUrgency = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_URGENCY, false ).ToBool();
					entity.Change.DisplayCategory = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_CATEGORY, false ).ToBool();
					entity.Change.DisplayStatus = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_STATUS, false ).ToBool();
					entity.Change.DisplayResults = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_RESULTS, false ).ToBool();
					entity.Change.DisplayReason = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_REASON, false ).ToBool();
					entity.Change.DisplayCustomFields = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_CUSTOM_FIELDS, false ).ToBool();
					entity.Change.DisplayImpact = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_IMPACT, false ).ToBool();
					entity.Change.DisplayAssets = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_ASSETS, false ).ToBool();
					entity.Change.DisplayConfigurationItems = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_CONFIGURATION_ITEMS, false ).ToBool();
					entity.Change.DisplayApprovalHistory = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_APPROVAL_HISTORY, false ).ToBool();
					entity.Change.DisplayApprovalAlertBar = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_APPROVAL_ALERT_BAR, false ).ToBool();
					entity.Change.DisplayScheduledImpDate = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_SCHEDULED_IMP_DATE, false ).ToBool();
					entity.Change.DisplayDateClosed = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_DT_CLOSED, false ).ToBool();
					entity.Change.DisplayType = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_TYPE, false ).ToBool();
					entity.Change.UpdateEnabled = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_UPDATE_ENABLED, false ).ToBool();
					entity.Change.DisplayAuditHistory = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_AUDIT_HISTORY, false ).ToBool();
					entity.Change.DisplayCorrespondenceHistory = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_CORRESPONDENCE_HISTORY, false ).ToBool();
					entity.Change.DisplayCustomerWorkHistory = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_CUSTOMER_WORK_HISTORY, false ).ToBool();
					entity.Change.DisplayGenericCustomerAuditHistory = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_GENERIC_CUSTOMER_WORK_HISTORY, false ).ToBool();
					entity.Change.DisplaySlaHistory = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_SLA_HISTORY, false ).ToBool();
					entity.Change.DefaultMappingId = DataAccessHelper.GetValueFromDataRow( dr, ID_DEFAULT_CHANGE_MAPPING, 0 ).ToInt();
					entity.Change.DefaultOwnerGroup = DataAccessHelper.GetValueFromDataRow( dr, ID_CHANGE_DEFAULT_OWNER_GROUP, 0 ).ToInt();
					entity.Change.DefaultOwnerId = DataAccessHelper.GetValueFromDataRow( dr, ID_CHANGE_DEFAULT_OWNER, 0 ).ToInt();
					entity.Change.DefaultStatusId = DataAccessHelper.GetValueFromDataRow( dr, ID_DEFAULT_CHANGE_STATUS, 0 ).ToInt();
					entity.Change.DefaultChangeTypeId = DataAccessHelper.GetValueFromDataRow( dr, ID_DEFAULT_CHANGE_TYPE, 0 ).ToInt();
					entity.Change.EnableLocationOverride = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_LOCATION_OVERRIDE_ENABLED, false ).ToBool();
					entity.Change.LoadBalancedRouteCategoryLevel = Convert.ToInt32( DataAccessHelper.GetValueFromDataRow( dr, CHANGE_ROUTE_SKILL_LEVEL, 1 ) );
					entity.Change.LoadBalancedRouteGroup = DataAccessHelper.GetValueFromDataRow( dr, ID_CHANGE_LOAD_BALANCED_ROUTE_GROUP, 0 ).ToInt();
					entity.Change.LoadBalancedRouteLocation = DataAccessHelper.GetValueFromDataRow( dr, ID_CHANGE_LOAD_BALANCED_ROUTE_LOCATION, 0 ).ToInt();
					// Change routing reuses the IncidentRouteMethod enum, so both record types
					// share one set of route method values.
					entity.Change.RouteMethod = (IncidentRouteMethod)Convert.ToInt32( DataAccessHelper.GetValueFromDataRow( dr, CHANGE_ROUTE_METHOD, 0 ) );

					// The Purchase block reads display flags, a default status ID and a
					// history-types bitmask, which the four history flags below are derived from.
					entity.Purchase.DisplayStatus = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_STATUS, false ).ToBool();
					entity.Purchase.DisplayDateClosed = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_DT_CLOSED, false ).ToBool();
					entity.Purchase.DisplayRequestedBy = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_REQUESTED_BY, false ).ToBool();
					entity.Purchase.DisplayFor = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_FOR, false ).ToBool();
					entity.Purchase.DisplayBillTo = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_BILL_TO, false ).ToBool();
					entity.Purchase.DisplayApprovalAlertBar = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_APPROVAL_ALERT_BAR, false ).ToBool();
					entity.Purchase.DisplayAssets = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_ASSETS, false ).ToBool();
					entity.Purchase.DisplayComments = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_COMMENTS, false ).ToBool();
					entity.Purchase.DisplayCostCenter = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_COST_CENTER, false ).ToBool();
					entity.Purchase.DisplayJobFunction = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_JOB_FUNCTION, false ).ToBool();
					entity.Purchase.DisplayCustomFields = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_CUSTOM_FIELDS, false ).ToBool();
					entity.Purchase.DisplayLineItems = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SHOW_LINE_ITEMS, false ).ToBool();
					// The column value is converted to an int and cast to the HistoryTypes flags
					// enum. The four Display*History properties below are computed from this
					// value, so this assignment has to run before them.
					entity.Purchase.HistoryTypesToDisplay = (Fenvolia.cSupport.Enums.HistoryTypes)DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_HISTORY_TYPES_TO_DISPLAY, false ).ToInt();
					entity.Purchase.DefaultPurchaseStatus = DataAccessHelper.GetValueFromDataRow( dr, ID_DEFAULT_PURCHASE_STATUS, 0 ).ToInt();
					entity.Purchase.EnableAssetSelection = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_ASSET_ENABLED, false ).ToBool();
					entity.Purchase.EnableAttachmentSelection = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_ATTACHMENTS_ENABLED, false ).ToBool();
					entity.Purchase.RequesterSubmitter = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_REQUESTOR_SUBMITTER, false ).ToBool();
					entity.Purchase.SubmitMessage = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_SUBMIT_MESSAGE, string.Empty ).ToString();
					// Each history flag is true when its bit is set in the mask. For example, a
					// mask holding the Approval and Audit bits gives true for approval and audit
					// history and false for correspondence and work history.
					entity.Purchase.DisplayApprovalHistory = ( entity.Purchase.HistoryTypesToDisplay & Fenvolia.cSupport.Enums.HistoryTypes.Approval ) > 0;
					entity.Purchase.DisplayAuditHistory = ( entity.Purchase.HistoryTypesToDisplay & Fenvolia.cSupport.Enums.HistoryTypes.Audit ) > 0;
					entity.Purchase.DisplayCorrespondenceHistory = ( entity.Purchase.HistoryTypesToDisplay & Fenvolia.cSupport.Enums.HistoryTypes.Correspondence ) > 0;
					entity.Purchase.DisplayCustomerWorkHistory = ( entity.Purchase.HistoryTypesToDisplay & Fenvolia.cSupport.Enums.HistoryTypes.WorkHistory ) > 0;

					// Receipt-confirmation flags for incident and change updates are read
					// separately, each with false as the fallback.
					entity.Incident.EnableUpdateReceiptConfirmation = DataAccessHelper.GetValueFromDataRow( dr, INCIDENT_UPDATE_REC_CONF, false ).ToBool();
					entity.Change.EnableUpdateReceiptConfirmation = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_UPDATE_REC_CONF, false ).ToBool();

					entity.Incident.DisplayShortDescription = DataAccessHelper.GetValueFromDataRow( dr, INCIDENT_SHOW_SHORT_DESCRIPTION, false ).ToBool();
					// This is only the row's value; once the incident custom-number configuration
					// is loaded further down, it is overwritten and stays true only if that
					// configuration is enabled.
					entity.Incident.DisplayAlternateNumber = DataAccessHelper.GetValueFromDataRow( dr, INCIDENT_SHOW_ALT_NUMBER, false ).ToBool();
					entity.Incident.DisplayAssignee = DataAccessHelper.GetValueFromDataRow( dr, INCIDENT_SHOW_ASSIGNEE, false ).ToBool();
					entity.Change.DisplayAssignee = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_ASSIGNEE, false ).ToBool();
					entity.Incident.DisplayServiceContract = DataAccessHelper.GetValueFromDataRow( dr, INCIDENT_SHOW_SERVICE_CONTRACT, false ).ToBool();
					entity.Change.DisplayServiceContract = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_SHOW_SERVICE_CONTRACT, false ).ToBool();

					// Cast to EudNavigationLayout with no range check, in the same way as the
					// authentication method above.
					entity.Features.NavigationLayout = (EudNavigationLayout)DataAccessHelper.GetValueFromDataRow( dr, NAVIGATION_LAYOUT, 0 ).ToInt();
					entity.Features.HomePageComponentLayout = DataAccessHelper.GetValueFromDataRow( dr, HOME_PAGE_COMPONENT_LAYOUT, string.Empty ).ToString();
					entity.Features.EnableHomePageComponentReposition = DataAccessHelper.GetValueFromDataRow( dr, ENABLE_HOME_PAGE_COMPONENT_REPOSITION, false ).ToBool();

					entity.Features.EnableIncidentPrioritySelect = DataAccessHelper.GetValueFromDataRow( dr, ENABLE_INCIDENT_PRIORITY_SELECT, false ).ToBool();
					entity.Features.EnableChangePrioritySelect = DataAccessHelper.GetValueFromDataRow( dr, ENABLE_CHANGE_PRIORITY_SELECT, false ).ToBool();

					// Service contract settings cover display flags, whether contracts are used
					// with incidents and changes, a no-contract message, and courtesy tickets.
					entity.ServiceContract.DisplayAuditHistory = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_SHOW_AUDIT_HISTORY, false ).ToBool();
					entity.ServiceContract.DisplayCorrespondenceHistory = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_SHOW_CORRESPONDENCE_HISTORY, false ).ToBool();
					entity.ServiceContract.UseWithIncident = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_USE_WITH_INCIDENT, false ).ToBool();
					entity.ServiceContract.UseWithChange = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_USE_WITH_CHANGE, false ).ToBool();
					entity.ServiceContract.DisplayCustomFields = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_SHOW_CUSTOM_FIELDS, false ).ToBool();
					entity.ServiceContract.DisplayType = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_SHOW_TYPE, false ).ToBool();
					entity.ServiceContract.DisplayDuration = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_SHOW_DURATION, false ).ToBool();
					entity.ServiceContract.DisplayComments = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_SHOW_COMMENTS, false ).ToBool();
					entity.ServiceContract.NoContractMessage = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_NO_CONTRACT_MESSAGE, string.Empty ).ToString();
					entity.ServiceContract.AllowCourtesyTickets = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_ALLOW_COURTESY_TICKETS, false ).ToBool();

					// Alternate-number display flags for four record types. For Change and
					// Purchase these values are later ANDed with their custom-number
					// configuration; for Problem and Service Contract they are kept as read.
					entity.Change.DisplayAltNumber = DataAccessHelper.GetValueFromDataRow( dr, CHANGE_DISPLAY_ALT_NUMBER, false ).ToBool();
					entity.Problem.DisplayAltNumber = DataAccessHelper.GetValueFromDataRow( dr, PROBLEM_DISPLAY_ALT_NUMBER, false ).ToBool();
					entity.Purchase.DisplayAltNumber = DataAccessHelper.GetValueFromDataRow( dr, PURCHASE_DISPLAY_ALT_NUMBER, false ).ToBool();
					entity.ServiceContract.DisplayAltNumber = DataAccessHelper.GetValueFromDataRow( dr, SERVICE_CONTRACT_DISPLAY_ALT_NUMBER, false ).ToBool();

					entity.KnowledgeBase.DisplayCustomFields = DataAccessHelper.GetValueFromDataRow( dr, KNOWLEDGE_BASE_SHOW_CUSTOM_FIELDS, false ).ToBool();

					// load the incident statuses
					if( dsResults.Tables.Count > 1 && dsResults.Tables[ 1 ].Rows.Count > 0 )
					{
						// DataTable.Select filters the status table on ID_CONFIG_EUD equal to this
						// entity's identifier. The integer is concatenated into the filter text,
						// so an entity with identifier 12 uses the expression "ID_CONFIG_EUD =
						// 12".
						DataRow[] statusID = dsResults.Tables[ 1 ].Select( "ID_CONFIG_EUD = " + entity.Identifier );
						foreach( DataRow status in statusID )
						{
							// Each matching row triggers its own IncidentStatusService.Get call.
							// The (int) cast unboxes the column value, so the column must hold a
							// boxed int; a DBNull or a value of another numeric type throws
							// InvalidCastException.
							entity.Incident.IncidentStatusesToDisplay.Add( IncidentStatusService.Get( (int)status[ "ID_STATUS" ], new IncidentStatusLoadSpan( true ) ) );
						}
					}

					// load the RepLocations
					if( dsResults.Tables.Count > 2 && dsResults.Tables[ 2 ].Rows.Count > 0 )
					{
						// Table 2 holds the incident rep locations. Each matching row is resolved
						// through LocationService, the same service that table 7 uses for change
						// locations.
						DataRow[] statusID = dsResults.Tables[ 2 ].Select( "ID_CONFIG_EUD = " + entity.Identifier );
						foreach( DataRow status in statusID )
						{
							entity.Incident.RepLocationsToDisplay.Add( LocationService.Get( (int)status[ "ID_LOCATION" ], new LocationLoadSpan( true ) ) );
						}
					}

					// load the accessible groups
					if( dsResults.Tables.Count > 3 && dsResults.Tables[ 3 ].Rows.Count > 0 )
					{
						// Table 3 holds group permissions. The group ID column is named by the
						// EUD_GROUP_PERMISSIONS_ID_GROUP constant rather than a literal, and each
						// matched group is loaded and added to the groups with access.
						DataRow[] eudGrpPerm = dsResults.Tables[ 3 ].Select( "ID_CONFIG_EUD = " + entity.Identifier );
						foreach( DataRow grpPerm in eudGrpPerm )
						{
							entity.Features.GroupsWithAccessToEUD.Add( GroupService.Get( (int)grpPerm[ EUD_GROUP_PERMISSIONS_ID_GROUP ], new GroupLoadSpan( true ) ) );
						}
					}

					// load the home page components
					EntityQuery eudPortalComponentQuery = new EntityQuery();
					// Home page components are not read from the DataSet. This query runs for
					// every entity whether or not any child tables exist, filtering on EudID equal
					// to the entity's identifier.
					eudPortalComponentQuery.SearchFilters.Add( new EntityQuery.SearchFilterCriteria( "EudID", EntityQuery.SearchFilterCondition.Is, entity.Identifier ) );
					// The result replaces HomePageComponents as a whole rather than adding to an
					// existing list.
					entity.Features.HomePageComponents = EudPortalComponentCollectionService.Get( eudPortalComponentQuery, new EudPortalComponentLoadSpan( true ) );

					// load the ProblemStatuses to display on the portal
					if( dsResults.Tables.Count > 4 && dsResults.Tables[ 4 ].Rows.Count > 0 )
					{
						DataRow[] statusID = dsResults.Tables[ 4 ].Select( "ID_CONFIG_EUD = " + entity.Identifier );
						foreach( DataRow status in statusID )
						{
							entity.Problem.ProblemStatusesToDisplay.Add( ProblemStatusService.Get( (int)status[ "ID_STATUS" ], new ProblemStatusLoadSpan( true ) ) );
						}
					}

					// load the ChangeStatuses to display on the portal
					if( dsResults.Tables.Count > 5 && dsResults.Tables[ 5 ].Rows.Count > 0 )
					{
						DataRow[] statusID = dsResults.Tables[ 5 ].Select( "ID_CONFIG_EUD = " + entity.Identifier );
						foreach( DataRow status in statusID )
						{
							entity.Change.StatusesToDisplay.Add( ChangeStatusService.Get( (int)status[ "ID_STATUS" ], new ChangeStatusLoadSpan( true ) ) );
						}
					}

					// load the PurchaseStatuses to display on the portal
					if( dsResults.Tables.Count > 6 && dsResults.Tables[ 6 ].Rows.Count > 0 )
					{
						DataRow[] statusID = dsResults.Tables[ 6 ].Select( "ID_CONFIG_EUD = " + entity.Identifier );
						foreach( DataRow status in statusID )
						{
							entity.Purchase.StatusesToDisplay.Add( PurchaseStatusService.Get( (int)status[ "ID_STATUS" ], new PurchaseStatusLoadSpan( true ) ) );
						}
					}

					// load the change locations
					if( dsResults.Tables.Count > 7 && dsResults.Tables[ 7 ].Rows.Count > 0 )
					{
						DataRow[] statusID = dsResults.Tables[ 7 ].Select( "ID_CONFIG_EUD = " + entity.Identifier );
						foreach( DataRow status in statusID )
						{
							entity.Change.RepLocationsToDisplay.Add( LocationService.Get( (int)status[ "ID_LOCATION" ], new LocationLoadSpan( true ) ) );
						}
					}

					// load the service contract statuses to display on the portal
					if( dsResults.Tables.Count > 8 && dsResults.Tables[ 8 ].Rows.Count > 0 )
					{
						DataRow[] statusID = dsResults.Tables[ 8 ].Select( "ID_CONFIG_EUD = " + entity.Identifier );
						foreach( DataRow status in statusID )
						{
							entity.ServiceContract.StatusesToDisplay.Add( ServiceContractStatusService.Get( (int)status[ "ID_STATUS" ], new ServiceContractStatusLoadSpan( true ) ) );
						}
					}

					//load Incident customnumber entity into the Incident domain object
					IncidentCustomNumberConfig incidentCustomNumberConfig = IncidentCustomNumberConfigService.Get( 1, new IncidentCustomNumberConfigLoadSpan( true ) );
					entity.Incident.RequireAlternateNumber = incidentCustomNumberConfig.Enable && !incidentCustomNumberConfig.AutoGenerate && incidentCustomNumberConfig.RequireOnSave ? true : false;
					// The row's display flag survives only if custom numbering is enabled. A row
					// value of true with Enable false becomes false.
					entity.Incident.DisplayAlternateNumber = entity.Incident.DisplayAlternateNumber && incidentCustomNumberConfig.Enable ? true : false;
					// Reads the DisplayAlternateNumber value already narrowed on the line above,
					// so that line must run first. Submission needs numbering enabled, no
					// auto-generation and a visible field.
					entity.Incident.SubmitAlternateNumber = incidentCustomNumberConfig.Enable && !incidentCustomNumberConfig.AutoGenerate && entity.Incident.DisplayAlternateNumber ? true : false;
					// The label is copied as is, whether or not custom numbering is enabled.
					entity.Incident.AltNumberLabel = incidentCustomNumberConfig.CustomLabel;

					//load ServiceContract customnumber entity into the ServiceContract domain object
					ServiceContractCustomNumberConfig serviceContractCustomNumberConfig = ServiceContractCustomNumberConfigService.Get( 1, new ServiceContractCustomNumberConfigLoadSpan( true ) );
					// For service contracts only the label is taken; DisplayAltNumber keeps the
					// row's value without being checked against this configuration.
					entity.ServiceContract.AltNumberLabel = serviceContractCustomNumberConfig.CustomLabel;

					//load Problem customnumber entity into the Problem domain object
					ProblemCustomNumberConfig problemCustomNumberConfig = ProblemCustomNumberConfigService.Get( 1, new ProblemCustomNumberConfigLoadSpan( true ) );
					// Problems likewise take only the label from their configuration, and their
					// display flag stays as read from the row.
					entity.Problem.AltNumberLabel = problemCustomNumberConfig.CustomLabel;

					//load Change customnumber entity into the Change domain object
					ChangeCustomNumberConfig changeCustomNumberConfig = ChangeCustomNumberConfigService.Get( 1, new ChangeCustomNumberConfigLoadSpan( true ) );
					// Change applies the same three-step derivation as Incident: require, then
					// narrow display, then submit, which reads the narrowed display flag.
					entity.Change.RequireAlternateNumber = changeCustomNumberConfig.Enable && !changeCustomNumberConfig.AutoGenerate && changeCustomNumberConfig.RequireOnSave ? true : false;
					// Narrows the DisplayAltNumber read from CHANGE_DISPLAY_ALT_NUMBER above, and
					// the submit line below depends on the narrowed value.
					entity.Change.DisplayAltNumber = entity.Change.DisplayAltNumber && changeCustomNumberConfig.Enable ? true : false;
					entity.Change.SubmitAlternateNumber = changeCustomNumberConfig.Enable && !changeCustomNumberConfig.AutoGenerate && entity.Change.DisplayAltNumber ? true : false;
					entity.Change.AltNumberLabel = changeCustomNumberConfig.CustomLabel;

					//load Purchase customnumber entity into the Purchase domain object
					PurchaseCustomNumberConfig purchaseCustomNumberConfig = PurchaseCustomNumberConfigService.Get( 1, new PurchaseCustomNumberConfigLoadSpan( true ) );
					// Purchase applies the same rules as Incident and Change, using its own
					// custom-number configuration.
					entity.Purchase.RequireAlternateNumber = purchaseCustomNumberConfig.Enable && !purchaseCustomNumberConfig.AutoGenerate && purchaseCustomNumberConfig.RequireOnSave ? true : false;
					entity.Purchase.DisplayAltNumber = entity.Purchase.DisplayAltNumber && purchaseCustomNumberConfig.Enable ? true : false;
					entity.Purchase.SubmitAlternateNumber = purchaseCustomNumberConfig.Enable && !purchaseCustomNumberConfig.AutoGenerate && entity.Purchase.DisplayAltNumber ? true : false;
					entity.Purchase.AltNumberLabel = purchaseCustomNumberConfig.CustomLabel;

					// The entity is added only after all child lists and custom-number adjustments
					// are done, so an exception from any service call above leaves this row out
					// and ends the method.
					collection.Add( entity );
				}
			}
			return collection;
		}

		#endregion

	}
}
