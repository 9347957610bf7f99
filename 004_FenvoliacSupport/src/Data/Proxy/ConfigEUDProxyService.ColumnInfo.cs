using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Data.Proxy
{
    /// <summary>
    /// Provides configEUD record and children record lookup access.
    /// </summary>
    public partial class ConfigEUDProxyService : DataProxyService
    {
        /// <summary>
        /// Gets the identifier column information.
        /// </summary>
        /// <value>The identifier.</value>
        private readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

        /// <summary>
        /// Gets the is EUD enabled column information.
        /// </summary>
        /// <value>The is EUD enabled.</value>
        private readonly ColumnInfo EudEnabledColumn = new ColumnInfo("EUD_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the EUD URL column information.
        /// </summary>
        /// <value>The EUD URL.</value>
        private readonly ColumnInfo EudURLColumn = new ColumnInfo("EUD_URL", ParameterType.VarChar, 255);

        /// <summary>
        /// Gets the banner enabled column information.
        /// </summary>
        /// <value>The banner enabled.</value>
        private readonly ColumnInfo BannerEnabledColumn = new ColumnInfo("BANNER_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the banner URL column information.
        /// </summary>
        /// <value>The banner URL.</value>
        private readonly ColumnInfo BannerURLColumn = new ColumnInfo("BANNER_URL", ParameterType.VarChar, 255);

        /// <summary>
        /// Gets the content URL column information.
        /// </summary>
        /// <value>The content URL.</value>
        private readonly ColumnInfo ContentURLColumn = new ColumnInfo("CONTENT_URL", ParameterType.VarChar, 255);

        /// <summary>
        /// Gets the authentication method column information.
        /// </summary>
        /// <value>The authentication method.</value>
        private readonly ColumnInfo AuthenticationMethodColumn = new ColumnInfo("FORCE_AUTHENTICATION", ParameterType.Int32);

        /// <summary>
        /// Gets the theme column information.
        /// </summary>
        /// <value>The theme.</value>
        private readonly ColumnInfo ThemeColumn = new ColumnInfo("THEME", ParameterType.String, 20);

        /// <summary>
        /// Gets the category enabled column information.
        /// </summary>
        /// <value>The category enabled.</value>
        private readonly ColumnInfo CategoryEnabledColumn = new ColumnInfo("CATEGORY_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the resolution enabled column information.
        /// </summary>
        /// <value>The resolution enabled.</value>
        private readonly ColumnInfo ResEnabledColumn = new ColumnInfo("RES_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the workaround enabled column information.
        /// </summary>
        /// <value>The workaround enabled.</value>
        private readonly ColumnInfo WHEnabledColumn = new ColumnInfo("WH_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the custom enabled column information.
        /// </summary>
        /// <value>The custom enabled.</value>
        private readonly ColumnInfo CustomEnabledColumn = new ColumnInfo("CUSTOM_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the status enabled column information.
        /// </summary>
        /// <value>The status enabled.</value>
        private readonly ColumnInfo StatusEnabledColumn = new ColumnInfo("STATUS_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the priority enabled column information.
        /// </summary>
        /// <value>The priority enabled.</value>
        private readonly ColumnInfo PriorityEnabledColumn = new ColumnInfo("PRIORITY_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the date enabled column information.
        /// </summary>
        /// <value>The date enabled.</value>
        private readonly ColumnInfo DateEnabledColumn = new ColumnInfo("DATE_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the asset enabled column information.
        /// </summary>
        /// <value>The asset enabled.</value>
        private readonly ColumnInfo AssetEnabledColumn = new ColumnInfo("ASSET_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the attachments enabled column information.
        /// </summary>
        /// <value>The attachments enabled.</value>
        private readonly ColumnInfo AttachmentsEnabledColumn = new ColumnInfo("ATTACHMENTS_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the change asset enabled column information.
        /// </summary>
        /// <value>The change asset enabled.</value>
        private readonly ColumnInfo ChangeAssetEnabledColumn = new ColumnInfo("CHANGE_ASSET_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the change attachments enabled column information.
        /// </summary>
        /// <value>The change attachments enabled.</value>
        private readonly ColumnInfo ChangeAttachmentsEnabledColumn = new ColumnInfo("CHANGE_ATTACHMENTS_ENABLED", ParameterType.Boolean);
    
        /// <summary>
        /// Gets the asset submit enabled column information.
        /// </summary>
        /// <value>The asset submit enabled.</value>
        private readonly ColumnInfo AssetSubmitEnabledColumn = new ColumnInfo("ENABLE_ASSET_SUBMIT", ParameterType.Boolean);

        /// <summary>
        /// Gets the default owner column information.
        /// </summary>
        /// <value>The default owner.</value>
        private readonly ColumnInfo DefaultOwnerColumn = new ColumnInfo("ID_DEFAULT_OWNER", ParameterType.Int32);

        /// <summary>
        /// Gets the default owner group column information.
        /// </summary>
        /// <value>The default owner group.</value>
        private readonly ColumnInfo DefaultOwnerGroupColumn = new ColumnInfo("ID_DEFAULT_OWNER_GROUP", ParameterType.Int32);

        /// <summary>
        /// Gets the default incident status column information.
        /// </summary>
        /// <value>The default incident status.</value>
        private readonly ColumnInfo DefaultIncidentStatusColumn = new ColumnInfo("ID_DEFAULT_INCIDENT_STATUS", ParameterType.Int32);

        /// <summary>
        /// Gets the load balanced route location column information.
        /// </summary>
        /// <value>The load balanced route location.</value>
        private readonly ColumnInfo LoadBalancedRouteLocationColumn = new ColumnInfo("ID_LOAD_BALANCED_ROUTE_LOCATION", ParameterType.Int32);

        /// <summary>
        /// Gets the load balanced route group column information.
        /// </summary>
        /// <value>The load balanced route group.</value>
        private readonly ColumnInfo LoadBalancedRouteGroupColumn = new ColumnInfo("ID_LOAD_BALANCED_ROUTE_GROUP", ParameterType.Int32);

        /// <summary>
        /// Gets the submit message column information.
        /// </summary>
        /// <value>The submit message.</value>
        private readonly ColumnInfo SubmitMessageColumn = new ColumnInfo("SUBMIT_MESSAGE", ParameterType.String, 255);

        /// <summary>
        /// Gets the change submit message column information.
        /// </summary>
        /// <value>The submit message.</value>
        private readonly ColumnInfo ChangeSubmitMessageColumn = new ColumnInfo("CHANGE_SUBMIT_MESSAGE", ParameterType.String, 255);

        /// <summary>
        /// Gets the create customer enabled column information.
        /// </summary>
        /// <value>The create customer enabled.</value>
        private readonly ColumnInfo CreateCustomerEnabledColumn = new ColumnInfo("CREATE_CUSTOMER_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the owner email enabled column information.
        /// </summary>
        /// <value>The owner email enabled.</value>
        private readonly ColumnInfo OwnerEmailEnabledColumn = new ColumnInfo("OWNER_EMAIL_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the change update enabled column information.
        /// </summary>
        /// <value>The change update enabled.</value>
        private readonly ColumnInfo ChangeUpdateEnabledColumn = new ColumnInfo("CHANGE_UPDATE_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the home page title column information.
        /// </summary>
        /// <value>The home page title.</value>
        private readonly ColumnInfo HomePageTitleColumn = new ColumnInfo("HOME_PAGE_TITLE", ParameterType.String, 50);
    
        /// <summary>
        /// Gets the home page content column information.
        /// </summary>
        /// <value>The home page content.</value>
        private readonly ColumnInfo HomePageContentColumn = new ColumnInfo("HOME_PAGE_CONTENT", ParameterType.StringLong, 1073741823);

        /// <summary>
        /// Gets the route method column information.
        /// </summary>
        /// <value>The route method.</value>
        private readonly ColumnInfo RouteMethodColumn = new ColumnInfo("ROUTE_METHOD", ParameterType.Int32);

        /// <summary>
        /// Gets the route skill level column information.
        /// </summary>
        /// <value>The route skill level.</value>
        private readonly ColumnInfo RouteSkillLevelColumn = new ColumnInfo("ROUTE_SKILL_LEVEL", ParameterType.Int32);

        /// <summary>
        /// Gets the show forgot password link column information.
        /// </summary>
        /// <value>The show forgot password link.</value>
        private readonly ColumnInfo ShowForgotPasswordLinkColumn = new ColumnInfo("SHOW_FORGOT_PASSWORD_LINK", ParameterType.Boolean);

        /// <summary>
        /// Gets the forgot login template column information.
        /// </summary>
        /// <value>The forgot login template.</value>
        private readonly ColumnInfo ForgotLoginTemplateColumn = new ColumnInfo("FORGOT_LOGIN_TEMPLATE_ID", ParameterType.Int32);

        /// <summary>
        /// Gets the forgot password email expiration column information.
        /// </summary>
        /// <value>The forgot password email expiration.</value>
        private readonly ColumnInfo ForgotPasswordEmailExpirationColumn = new ColumnInfo("FORGOT_PASSWORD_EMAIL_EXPIRATION", ParameterType.Int32);

        /// <summary>
        /// Gets the navigator column information.
        /// </summary>
        /// <value>The navigator.</value>
        private readonly ColumnInfo NavigatorColumn = new ColumnInfo("NAVIGATOR", ParameterType.StringLong);

        /// <summary>
        /// Gets the default authentication page title column information.
        /// </summary>
        /// <value>The default authentication page title.</value>
        private readonly ColumnInfo DefaultAuthenticationPageTitleColumn = new ColumnInfo("DEFAULT_AUTHENTICATION_TITLE", ParameterType.String, 50);

        /// <summary>
        /// Gets the default forgot password page title column information.
        /// </summary>
        /// <value>The default forgot password page title.</value>
        private readonly ColumnInfo DefaultForgotPasswordPageTitleColumn = new ColumnInfo("DEFAULT_FORGOT_PASS_TITLE", ParameterType.String, 50);

        /// <summary>
        /// Gets the default register page title column information.
        /// </summary>
        /// <value>The default register page title.</value>
        private readonly ColumnInfo DefaultRegisterPageTitleColumn = new ColumnInfo("DEFAULT_REGISTER_TITLE", ParameterType.String, 50);

        // Problem Columns

        /// <summary>
        /// Gets the problem allow create incident column information.
        /// </summary>
        /// <value>The problem allow create incident.</value>
        private readonly ColumnInfo ProblemAllowCreateIncidentColumn = new ColumnInfo("PROBLEM_ALLOW_CREATE_INC", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show assets column information.
        /// </summary>
        /// <value>The problem show assets.</value>
        private readonly ColumnInfo ProblemShowAssetsColumn = new ColumnInfo("PROBLEM_SHOW_ASSETS", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show category column information.
        /// </summary>
        /// <value>The problem show category.</value>
        private readonly ColumnInfo ProblemShowCategoryColumn = new ColumnInfo("PROBLEM_SHOW_CATEGORY", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show custom fields column information.
        /// </summary>
        /// <value>The problem show custom fields.</value>
        private readonly ColumnInfo ProblemShowCustomFieldsColumn = new ColumnInfo("PROBLEM_SHOW_CUSTOM_FIELDS", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show impact column information.
        /// </summary>
        /// <value>The problem show impact.</value>
        private readonly ColumnInfo ProblemShowImpactColumn = new ColumnInfo("PROBLEM_SHOW_IMPACT", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show long description column information.
        /// </summary>
        /// <value>The problem show long description.</value>
        private readonly ColumnInfo ProblemShowLongDescriptionColumn = new ColumnInfo("PROBLEM_SHOW_LONG_DESC", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show priority column information.
        /// </summary>
        /// <value>The problem show priority.</value>
        private readonly ColumnInfo ProblemShowPriorityColumn = new ColumnInfo("PROBLEM_SHOW_PRIORITY", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show root cause column information.
        /// </summary>
        /// <value>The problem show root cause.</value>
        private readonly ColumnInfo ProblemShowRootCauseColumn = new ColumnInfo("PROBLEM_SHOW_ROOT_CAUSE", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show status column information.
        /// </summary>
        /// <value>The problem show status.</value>
        private readonly ColumnInfo ProblemShowStatusColumn = new ColumnInfo("PROBLEM_SHOW_STATUS", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show urgency column information.
        /// </summary>
        /// <value>The problem show urgency.</value>
        private readonly ColumnInfo ProblemShowUrgencyColumn = new ColumnInfo("PROBLEM_SHOW_URGENCY", ParameterType.Boolean);

        /// <summary>
        /// Gets the problem show workaround column information.
        /// </summary>
        /// <value>The problem show workaround.</value>
        private readonly ColumnInfo ProblemShowWorkaroundColumn = new ColumnInfo("PROBLEM_SHOW_WORKAROUND", ParameterType.Boolean);
        
        /// <summary>
        /// Gets the problem show resolution column information.
        /// </summary>
        /// <value>The problem resolution.</value>
        private readonly ColumnInfo ProblemShowResolutionColumn = new ColumnInfo("PROBLEM_SHOW_RESOLUTION", ParameterType.Boolean);

        // Change Columns

        /// <summary>
        /// Gets the change priority column information.
        /// </summary>
        /// <value>The change priority.</value>
        private readonly ColumnInfo ChangePriorityColumn = new ColumnInfo("CHANGE_SHOW_PRIORITY", ParameterType.Boolean);

        /// <summary>
        /// Gets the change urgency column information.
        /// </summary>
        /// <value>The change urgency.</value>
        private readonly ColumnInfo ChangeUrgencyColumn = new ColumnInfo("CHANGE_SHOW_URGENCY", ParameterType.Boolean);

        /// <summary>
        /// Gets the change category column information.
        /// </summary>
        /// <value>The change category.</value>
        private readonly ColumnInfo ChangeCategoryColumn = new ColumnInfo("CHANGE_SHOW_CATEGORY", ParameterType.Boolean);

        /// <summary>
        /// Gets the change status column information.
        /// </summary>
        /// <value>The change status.</value>
        private readonly ColumnInfo ChangeStatusColumn = new ColumnInfo("CHANGE_SHOW_STATUS", ParameterType.Boolean);

        /// <summary>
        /// Gets the change results column information.
        /// </summary>
        /// <value>The change results.</value>
        private readonly ColumnInfo ChangeResultsColumn = new ColumnInfo("CHANGE_SHOW_RESULTS", ParameterType.Boolean);

        /// <summary>
        /// Gets the change reason column information.
        /// </summary>
        /// <value>The change reason.</value>
        private readonly ColumnInfo ChangeReasonColumn = new ColumnInfo("CHANGE_SHOW_REASON", ParameterType.Boolean);

        /// <summary>
        /// Gets the change custom fields column information.
        /// </summary>
        /// <value>The change custom fields.</value>
        private readonly ColumnInfo ChangeCustomFieldsColumn = new ColumnInfo("CHANGE_SHOW_CUSTOM_FIELDS", ParameterType.Boolean);
        
        /// <summary>
        /// Gets the change impact column information.
        /// </summary>
        /// <value>The change impact.</value>
        private readonly ColumnInfo ChangeImpactColumn = new ColumnInfo("CHANGE_SHOW_IMPACT", ParameterType.Boolean);

        /// <summary>
        /// Gets the change assets column information.
        /// </summary>
        /// <value>The change assets.</value>
        private readonly ColumnInfo ChangeAssetsColumn = new ColumnInfo("CHANGE_SHOW_ASSETS", ParameterType.Boolean);

        /// <summary>
        /// Gets the change approval history column information.
        /// </summary>
        /// <value>The change approval history.</value>
        private readonly ColumnInfo ChangeApprovalHistoryColumn = new ColumnInfo("CHANGE_SHOW_APPROVAL_HISTORY", ParameterType.Boolean);

        /// <summary>
        /// Gets the change approval alert bar column information.
        /// </summary>
        /// <value>The change approval alert bar.</value>
        private readonly ColumnInfo ChangeApprovalAlertBarColumn = new ColumnInfo("CHANGE_SHOW_APPROVAL_ALERT_BAR", ParameterType.Boolean);

        /// <summary>
        /// Gets the change scheduled implementation date column information.
        /// </summary>
        /// <value>The change scheduled implementation date.</value>
        private readonly ColumnInfo ChangeScheduledImpDateColumn = new ColumnInfo("CHANGE_SHOW_SCHEDULED_IMP_DATE", ParameterType.Boolean);

        /// <summary>
        /// Gets the change date closed column information.
        /// </summary>
        /// <value>The change date closed.</value>
        private readonly ColumnInfo ChangeDateClosedColumn = new ColumnInfo("CHANGE_SHOW_DT_CLOSED", ParameterType.Boolean);

        /// <summary>
        /// Gets the change type column information.
        /// </summary>
        /// <value>The change type.</value>
        private readonly ColumnInfo ChangeTypeColumn = new ColumnInfo("CHANGE_SHOW_TYPE", ParameterType.Boolean);

        /// <summary>
        /// Gets the change audit history column information.
        /// </summary>
        /// <value>The change audit history.</value>
        private readonly ColumnInfo ChangeAuditHistoryColumn = new ColumnInfo("CHANGE_SHOW_AUDIT_HISTORY", ParameterType.Boolean);

        /// <summary>
        /// Gets the change correspondence history column information.
        /// </summary>
        /// <value>The change correspondence history.</value>
        private readonly ColumnInfo ChangeCorrespondenceHistoryColumn = new ColumnInfo("CHANGE_SHOW_CORRESPONDENCE_HISTORY", ParameterType.Boolean);

        /// <summary>
        /// Gets the change customer work history column information.
        /// </summary>
        /// <value>The change customer work history.</value>
        private readonly ColumnInfo ChangeCustomerWorkHistoryColumn = new ColumnInfo("CHANGE_SHOW_CUSTOMER_WORK_HISTORY", ParameterType.Boolean);

        /// <summary>
        /// Gets the change generic customer work history column information.
        /// </summary>
        /// <value>The change generic customer work history.</value>
        private readonly ColumnInfo ChangeGenericCustomerWorkHistoryColumn = new ColumnInfo("CHANGE_SHOW_GENERIC_CUSTOMER_AUDIT_HISTORY", ParameterType.Boolean);

        /// <summary>
        /// Gets the change SLA history column information.
        /// </summary>
        /// <value>The change SLA history.</value>
        private readonly ColumnInfo ChangeSlaHistoryColumn = new ColumnInfo("CHANGE_SHOW_SLA_HISTORY", ParameterType.Boolean);

        /// <summary>
        /// Gets the change default owner column information.
        /// </summary>
        /// <value>The change default owner.</value>
        private readonly ColumnInfo ChangeDefaultOwnerColumn = new ColumnInfo("ID_CHANGE_DEFAULT_OWNER", ParameterType.Int32);

        /// <summary>
        /// Gets the change default owner group column information.
        /// </summary>
        /// <value>The change default owner group.</value>
        private readonly ColumnInfo ChangeDefaultOwnerGroupColumn = new ColumnInfo("ID_CHANGE_DEFAULT_OWNER_GROUP", ParameterType.Int32);

        /// <summary>
        /// Gets the default change status column information.
        /// </summary>
        /// <value>The default change status.</value>
        private readonly ColumnInfo DefaultChangeStatusColumn = new ColumnInfo("ID_DEFAULT_CHANGE_STATUS", ParameterType.Int32);

        /// <summary>
        /// Gets the default change type column information.
        /// </summary>
        /// <value>The default change type.</value>
        private readonly ColumnInfo DefaultChangeTypeColumn = new ColumnInfo("ID_DEFAULT_CHANGE_TYPE", ParameterType.Int32);

        /// <summary>
        /// Gets the change load balanced route location column information.
        /// </summary>
        /// <value>The change load balanced route location.</value>
        private readonly ColumnInfo ChangeLoadBalancedRouteLocationColumn = new ColumnInfo("ID_CHANGE_LOAD_BALANCED_ROUTE_LOCATION", ParameterType.Int32);

        /// <summary>
        /// Gets the change load balanced route group column information.
        /// </summary>
        /// <value>The change load balanced route group.</value>
        private readonly ColumnInfo ChangeLoadBalancedRouteGroupColumn = new ColumnInfo("ID_CHANGE_LOAD_BALANCED_ROUTE_GROUP", ParameterType.Int32);
        
        /// <summary>
        /// Gets the change route method column information.
        /// </summary>
        /// <value>The change route method.</value>
        private readonly ColumnInfo ChangeRouteMethodColumn = new ColumnInfo("CHANGE_ROUTE_METHOD", ParameterType.Int32);

        /// <summary>
        /// Gets the change route skill level column information.
        /// </summary>
        /// <value>The change route skill level.</value>
        private readonly ColumnInfo ChangeRouteSkillLevelColumn = new ColumnInfo("CHANGE_ROUTE_SKILL_LEVEL", ParameterType.Int32);

        // Purchase Columns

        /// <summary>
        /// Gets the purchase show status column information.
        /// </summary>
        /// <value>The purchase show status.</value>
        private readonly ColumnInfo PurchaseShowStatusColumn = new ColumnInfo("PURCHASE_SHOW_STATUS", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show date closed column information.
        /// </summary>
        /// <value>The purchase show date closed.</value>
        private readonly ColumnInfo PurchaseShowDateClosedColumn = new ColumnInfo("PURCHASE_SHOW_DT_CLOSED", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show requested by column information.
        /// </summary>
        /// <value>The purchase show requested by.</value>
        private readonly ColumnInfo PurchaseShowRequestedByColumn = new ColumnInfo("PURCHASE_SHOW_REQUESTED_BY", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show for column information.
        /// </summary>
        private readonly ColumnInfo PurchaseShowForColumn = new ColumnInfo("PURCHASE_SHOW_FOR", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show bill to column information.
        /// </summary>
        private readonly ColumnInfo PurchaseShowBillToColumn = new ColumnInfo("PURCHASE_SHOW_BILL_TO", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show approval alert bar column information.
        /// </summary>
        private readonly ColumnInfo PurchaseShowApprovalAlertBarColumn = new ColumnInfo("PURCHASE_SHOW_APPROVAL_ALERT_BAR", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show assets column information.
        /// </summary>
        private readonly ColumnInfo PurchaseShowAssetsColumn = new ColumnInfo("PURCHASE_SHOW_ASSETS", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show comments column information.
        /// </summary>
        private readonly ColumnInfo PurchaseShowCommentsColumn = new ColumnInfo("PURCHASE_SHOW_COMMENTS", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show cost center column information.
        /// </summary>
        private readonly ColumnInfo PurchaseShowCostCenterColumn = new ColumnInfo("PURCHASE_SHOW_COST_CENTER", ParameterType.Boolean);
        
        /// <summary>
        /// Gets the purchase show job function column information.
        /// </summary>
        private readonly ColumnInfo PurchaseShowJobFunctionColumn = new ColumnInfo("PURCHASE_SHOW_JOB_FUNCTION", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show custom fields column information.
        /// </summary>
        private readonly ColumnInfo PurchaseShowCustomFieldsColumn = new ColumnInfo("PURCHASE_SHOW_CUSTOM_FIELDS", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase show line items column information.
        /// </summary>
        private readonly ColumnInfo PurchaseShowLineItemsColumn = new ColumnInfo("PURCHASE_SHOW_LINE_ITEMS", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase history types to display column information.
        /// </summary>
        private readonly ColumnInfo PurchaseHistoryTypesToDisplayColumn = new ColumnInfo("PURCHASE_HISTORY_TYPES_TO_DISPLAY", ParameterType.Int32);

        /// <summary>
        /// Gets the purchase default status column information.
        /// </summary>
        private readonly ColumnInfo PurchaseDefaultStatusColumn = new ColumnInfo("ID_DEFAULT_PURCHASE_STATUS", ParameterType.Int32);

        /// <summary>
        /// Gets the purchase asset enabled column information.
        /// </summary>
        private readonly ColumnInfo PurchaseAssetEnabledColumn = new ColumnInfo("PURCHASE_ASSET_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase attachments enabled column information.
        /// </summary>
        private readonly ColumnInfo PurchaseAttachmentsEnabledColumn = new ColumnInfo("PURCHASE_ATTACHMENTS_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase requestor submitter column iformation.
        /// </summary>
        /// <value>The purchase requestor submitter.</value>
        private readonly ColumnInfo PurchaseRequestorSubmitterColumn = new ColumnInfo("PURCHASE_REQUESTOR_SUBMITTER", ParameterType.Boolean);

        /// <summary>
        /// Gets the purchase submit message column information.
        /// </summary>
        private readonly ColumnInfo PurchaseSubmitMessageColumn = new ColumnInfo("PURCHASE_SUBMIT_MESSAGE", ParameterType.String, 255);
    
        /// <summary>
        /// Gets the change update receipt confirmation column information.
        /// </summary>
        /// <value>The change update receipt confirmation.</value>
        private readonly ColumnInfo ChangeUpdateReceiptConfirmationColumn = new ColumnInfo("CHANGE_UPDATE_REC_CONF", ParameterType.Boolean);

        /// <summary>
        /// Gets the incident update receipt confirmation column information.
        /// </summary>
        /// <value>The incident update receipt confirmation.</value>
        private readonly ColumnInfo IncidentUpdateReceiptConfirmationColumn = new ColumnInfo("INCIDENT_UPDATE_REC_CONF", ParameterType.Boolean);

        /// <summary>
        /// Gets the incident show short description column information.
        /// </summary>
        private readonly ColumnInfo IncidentShowShortDescriptionColumn = new ColumnInfo("INCIDENT_SHOW_SHORT_DESCRIPTION", ParameterType.Boolean);

        /// <summary>
        /// Gets the alt number column information.
        /// </summary>
        private readonly ColumnInfo IncidentShowAltNumberColumn = new ColumnInfo("INCIDENT_SHOW_ALT_NUMBER", ParameterType.Boolean);

        /// <summary>
        /// Gets the incident show assignee column information. Incident and change each have their
        /// own assignee switch, so each can be set without touching the other. These ColumnInfo
        /// fields are instance fields, not static, so every proxy instance builds its own set.
        /// </summary>
        private readonly ColumnInfo IncidentShowAssigneeColumn = new ColumnInfo("INCIDENT_SHOW_ASSIGNEE", ParameterType.Boolean);
        /// <summary>
        /// Gets the change show assignee column information. It is the change counterpart of
        /// INCIDENT_SHOW_ASSIGNEE.
        /// </summary>
        private readonly ColumnInfo ChangeShowAssigneeColumn = new ColumnInfo("CHANGE_SHOW_ASSIGNEE", ParameterType.Boolean);

        /// <summary>
        /// Gets the incident show service contract column information. It controls display only;
        /// USE_SERVICE_CONTRACT_WITH_INCIDENT is a separate column, and changing one leaves the
        /// other's stored value as it is.
        /// </summary>
        private readonly ColumnInfo IncidentShowServiceContractColumn = new ColumnInfo("INCIDENT_SHOW_SERVICE_CONTRACT", ParameterType.Boolean);
        /// <summary>
        /// Gets the change show service contract column information. It pairs with
        /// USE_SERVICE_CONTRACT_WITH_CHANGE in the same way that the incident display switch pairs
        /// with its use switch.
        /// </summary>
        private readonly ColumnInfo ChangeShowServiceContractColumn = new ColumnInfo("CHANGE_SHOW_SERVICE_CONTRACT", ParameterType.Boolean);


        /// <summary>
        /// Gets the incident statuses status identifier column information.
        /// </summary>
        private readonly ColumnInfo IncidentStatusesStatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);

        /// <summary>
        /// Gets the incident statuses configuration identifier column information.
        /// </summary>
        private readonly ColumnInfo IncidentStatusesConfigIdentifierColumn = new ColumnInfo("ID_CONFIG_EUD", ParameterType.Int32);

        /// <summary>
        /// Gets the problem statuses status identifier column information.
        /// </summary>
        private readonly ColumnInfo ProblemStatusesStatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);

        /// <summary>
        /// Gets the problem statuses configuration identifier column information.
        /// </summary>
        private readonly ColumnInfo ProblemStatusesConfigIdentifierColumn = new ColumnInfo("ID_CONFIG_EUD", ParameterType.Int32);

        /// <summary>
        /// Gets the change statuses status identifier column information.
        /// </summary>
        private readonly ColumnInfo ChangeStatusesStatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);

        /// <summary>
        /// Gets the change statuses configuration identifier column information.
        /// </summary>
        private readonly ColumnInfo ChangeStatusesConfigIdentifierColumn = new ColumnInfo("ID_CONFIG_EUD", ParameterType.Int32);

        /// <summary>
        /// Gets the purchase statuses status identifier column information.
        /// </summary>
        private readonly ColumnInfo PurchaseStatusesStatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);

        /// <summary>
        /// Gets the purchase statuses configuration identifier column information.
        /// </summary>
        private readonly ColumnInfo PurchaseStatusesConfigIdentifierColumn = new ColumnInfo("ID_CONFIG_EUD", ParameterType.Int32);

        /// <summary>
        /// Gets the service contract statuses status identifier column information.
        /// </summary>
        private readonly ColumnInfo ServiceContractStatusesStatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);

        /// <summary>
        /// Gets the service contract statuses configuration identifier column information.
        /// </summary>
        private readonly ColumnInfo ServiceContractStatusesConfigIdentifierColumn = new ColumnInfo("ID_CONFIG_EUD", ParameterType.Int32);

        /// <summary>
        /// Gets the disable config session cache column information.
        /// </summary>
        private readonly ColumnInfo DisableConfigSessionChacheColumn = new ColumnInfo("DISABLE_CONFIG_SESSION_CHACHE", ParameterType.Boolean);
        /// <summary>
        /// Gets the default priority column information. The column name DEFAULT_PRIORITY has no
        /// INCIDENT_ prefix, even though the field name does, so a search for INCIDENT_ columns
        /// will not find it. It is separate from PRIORITY_ENABLED and
        /// ENABLE_INCIDENT_PRIORITY_SELECT, which are Boolean switches and hold no priority value.
        /// </summary>
        private readonly ColumnInfo DefaultIncidentPriority = new ColumnInfo("DEFAULT_PRIORITY", ParameterType.Int32, 1);

        /// <summary>
        /// Gets the navigation layout column information. It is stored as Int32 with no length,
        /// like the other integer settings such as ROUTE_METHOD.
        /// </summary>
        private readonly ColumnInfo NavigationLayoutColumn = new ColumnInfo("NAVIGATION_LAYOUT", ParameterType.Int32);
        /// <summary>
        /// Gets the home page component layout column information. Like NAVIGATOR, this StringLong
        /// column passes no length. HOME_PAGE_CONTENT, the other home page text column, passes
        /// 1073741823, so the two long text columns are not declared the same way.
        /// </summary>
        private readonly ColumnInfo HomePageComponentLayoutColumn = new ColumnInfo("HOME_PAGE_COMPONENT_LAYOUT", ParameterType.StringLong);
        /// <summary>
        /// Gets the enable home page component reposition column information. The column name
        /// starts with ENABLE_, not ending with _ENABLED, so a search for _ENABLED columns will
        /// miss it.
        /// </summary>
        private readonly ColumnInfo EnableHomePageComponentRepositionColumn = new ColumnInfo("ENABLE_HOME_PAGE_COMPONENT_REPOSITION", ParameterType.Boolean);
        /// <summary>
        /// Gets the enable incident priority select column information. This is a Boolean switch.
        /// The priority value itself is held in DEFAULT_PRIORITY.
        /// </summary>
        private readonly ColumnInfo EnableIncidentPrioritySelectColumn = new ColumnInfo("ENABLE_INCIDENT_PRIORITY_SELECT", ParameterType.Boolean);
        /// <summary>
        /// Gets the enable change priority select column information. It is the change counterpart
        /// of ENABLE_INCIDENT_PRIORITY_SELECT and is separate from CHANGE_SHOW_PRIORITY.
        /// </summary>
        private readonly ColumnInfo EnableChangePrioritySelectColumn = new ColumnInfo("ENABLE_CHANGE_PRIORITY_SELECT", ParameterType.Boolean);

        /// <summary>
        /// Gets the service contract show audit history column information. The column name
        /// includes SHOW, but the field name leaves it out. It parallels CHANGE_SHOW_AUDIT_HISTORY.
        /// </summary>
        private readonly ColumnInfo ServiceContractAuditHistoryColumn = new ColumnInfo("SERVICE_CONTRACT_SHOW_AUDIT_HISTORY", ParameterType.Boolean);
        /// <summary>
        /// Gets the service contract show correspondence history column information. The column
        /// name includes SHOW, but the field name leaves it out. It parallels
        /// CHANGE_SHOW_CORRESPONDENCE_HISTORY.
        /// </summary>
        private readonly ColumnInfo ServiceContractCorrespondenceHistoryColumn = new ColumnInfo("SERVICE_CONTRACT_SHOW_CORRESPONDENCE_HISTORY", ParameterType.Boolean);
        /// <summary>
        /// Gets the use service contract with incident column information. This switch is stored
        /// apart from INCIDENT_SHOW_SERVICE_CONTRACT, so using a contract and showing it are two
        /// settings. The word order also differs: the column name starts with USE_, while the field
        /// name starts with ServiceContract.
        /// </summary>
        private readonly ColumnInfo ServiceContractUseWithIncidentColumn = new ColumnInfo("USE_SERVICE_CONTRACT_WITH_INCIDENT", ParameterType.Boolean);
        /// <summary>
        /// Gets the use service contract with change column information. It is the change
        /// counterpart of the incident switch above and is stored on its own, apart from
        /// CHANGE_SHOW_SERVICE_CONTRACT.
        /// </summary>
        private readonly ColumnInfo ServiceContractUseWithChangeColumn = new ColumnInfo("USE_SERVICE_CONTRACT_WITH_CHANGE", ParameterType.Boolean);
        /// <summary>
        /// Gets the service contract show custom fields column information. It matches the custom
        /// fields switches for problem, change, purchase and knowledge base.
        /// </summary>
        private readonly ColumnInfo ServiceContractShowCustomFieldsColumn = new ColumnInfo("SERVICE_CONTRACT_SHOW_CUSTOM_FIELDS", ParameterType.Boolean);
        /// <summary>
        /// Gets the service contract show type column information. It parallels CHANGE_SHOW_TYPE.
        /// </summary>
        private readonly ColumnInfo ServiceContractShowTypeColumn = new ColumnInfo("SERVICE_CONTRACT_SHOW_TYPE", ParameterType.Boolean);
        /// <summary>
        /// Gets the service contract show duration column information.
        /// </summary>
        private readonly ColumnInfo ServiceContractShowDurationColumn = new ColumnInfo("SERVICE_CONTRACT_SHOW_DURATION", ParameterType.Boolean);
        /// <summary>
        /// Gets the service contract show comments column information. It parallels
        /// PURCHASE_SHOW_COMMENTS.
        /// </summary>
        private readonly ColumnInfo ServiceContractShowCommentsColumn = new ColumnInfo("SERVICE_CONTRACT_SHOW_COMMENTS", ParameterType.Boolean);
        /// <summary>
        /// Gets the service contract no contract message column information. Like SUBMIT_MESSAGE,
        /// CHANGE_SUBMIT_MESSAGE and PURCHASE_SUBMIT_MESSAGE, it is a String column with a length
        /// of 255, so message text stored here must fit within 255 characters.
        /// </summary>
        private readonly ColumnInfo ServiceContractNoContractMessageColumn = new ColumnInfo("SERVICE_CONTRACT_NO_CONTRACT_MESSAGE", ParameterType.String, 255);
        /// <summary>
        /// Gets the service contract allow courtesy tickets column information. It is a Boolean
        /// switch stored apart from the use with incident and use with change switches.
        /// </summary>
        private readonly ColumnInfo ServiceContractAllowCourtesyTicketsColumn = new ColumnInfo("SERVICE_CONTRACT_ALLOW_COURTESY_TICKETS", ParameterType.Boolean);
        /// <summary>
        /// Gets the service contract show alt number column information. The field name says
        /// Display, but the column name says SHOW, as the incident column INCIDENT_SHOW_ALT_NUMBER
        /// does. Search by the column string, not the field name, to find every alt number switch.
        /// </summary>
        private readonly ColumnInfo ServiceContractDisplayAltNumberColumn = new ColumnInfo("SERVICE_CONTRACT_SHOW_ALT_NUMBER", ParameterType.Boolean);

        /// <summary>
        /// Gets the change show alt number column information. The field uses Display while the
        /// column uses SHOW.
        /// </summary>
        private readonly ColumnInfo ChangeDisplayAltNumberColumn = new ColumnInfo("CHANGE_SHOW_ALT_NUMBER", ParameterType.Boolean);
        /// <summary>
        /// Gets the problem show alt number column information. The field uses Display while the
        /// column uses SHOW.
        /// </summary>
        private readonly ColumnInfo ProblemDisplayAltNumberColumn = new ColumnInfo("PROBLEM_SHOW_ALT_NUMBER", ParameterType.Boolean);
        /// <summary>
        /// Gets the purchase show alt number column information. The field uses Display while the
        /// column uses SHOW.
        /// </summary>
        private readonly ColumnInfo PurchaseDisplayAltNumberColumn = new ColumnInfo("PURCHASE_SHOW_ALT_NUMBER", ParameterType.Boolean);

        /// <summary>
        /// Gets the configuration item enabled column information.
        /// </summary>
        /// <value>The configuration item enabled.</value>
        private readonly ColumnInfo ConfigurationItemEnabledColumn = new ColumnInfo("CONFIGURATION_ITEM_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the enable configuration item submit column information. It sits beside
        /// CONFIGURATION_ITEM_ENABLED in the same way that ENABLE_ASSET_SUBMIT sits beside
        /// ASSET_ENABLED. The enabled flag and the submit flag are two separate columns.
        /// </summary>
        private readonly ColumnInfo EnableConfigurationItemSubmitColumn = new ColumnInfo("ENABLE_CONFIGURATION_ITEM_SUBMIT", ParameterType.Boolean);
        /// <summary>
        /// Gets the problem show configuration items column information. It is the configuration
        /// item counterpart of PROBLEM_SHOW_ASSETS.
        /// </summary>
        private readonly ColumnInfo ProblemShowConfigurationItemsColumn = new ColumnInfo("PROBLEM_SHOW_CONFIGURATION_ITEMS", ParameterType.Boolean);
        /// <summary>
        /// Gets the change show configuration items column information. It is the configuration
        /// item counterpart of CHANGE_SHOW_ASSETS, and it is separate from the change submit switch
        /// below.
        /// </summary>
        private readonly ColumnInfo ChangeShowConfigurationItemsColumn = new ColumnInfo("CHANGE_SHOW_CONFIGURATION_ITEMS", ParameterType.Boolean);
        /// <summary>
        /// Gets the change configuration item submit enabled column information. This name puts
        /// ENABLED at the end, while the general switch ENABLE_CONFIGURATION_ITEM_SUBMIT puts
        /// ENABLE at the start. The field also says Items, plural, where the column says ITEM. The
        /// column string must match the database exactly.
        /// </summary>
        private readonly ColumnInfo ChangeConfigurationItemsSubmitEnabledColumn = new ColumnInfo("CHANGE_CONFIGURATION_ITEM_SUBMIT_ENABLED", ParameterType.Boolean);

        /// <summary>
        /// Gets the knowledge base show custom fields column information. The column name includes
        /// SHOW, but the field name leaves it out. This is the only knowledge base column in this
        /// set.
        /// </summary>
        private readonly ColumnInfo KnowledgeBaseCustomFieldsColumn = new ColumnInfo("KNOWLEDGE_BASE_SHOW_CUSTOM_FIELDS", ParameterType.Boolean);

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigEUDProxyService"/> class.
        /// </summary>
        public ConfigEUDProxyService()
        {
        }
    }
}
