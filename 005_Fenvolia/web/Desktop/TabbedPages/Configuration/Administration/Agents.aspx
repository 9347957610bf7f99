<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Administration.Agents" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Agents" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/ConfigurationItemSelect.ascx" TagPrefix="uc" TagName="ConfigurationItemSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<fw:FenvoliaDialog ID="uxDialog_AssetTypeMapping" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_AssetTypeMapping" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_GridViewWrapper" runat="server"></div>
<fw:FenvoliaGridView ID="uxGridView_AssetTypeCITemplateMapping" DataSourceID="uxObjectDataSource_AssetTypeCITemplateMapping" runat="server" />
<asp:HiddenField ID="uxHiddenField_CurrentAssetType" runat="server" />
<asp:Button ID="uxButton_CloseAssetTypeMappingDialog" runat="server" Text="Close Asset Type Mapping Dialog" />
<asp:ObjectDataSource ID="uxObjectDataSource_AssetTypeCITemplateMapping" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.Administration.Agents" SelectMethod="uxObjectDataSource_AssetTypeCITemplateMapping_Select" runat="server" OnSelecting="uxObjectDataSource_AssetTypeCITemplateMapping_Selecting" />
<fw:FenvoliaDialog ID="uxDialog_ConfigurationItemTemplateSelect" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_ConfigurationItemTemplateSelect" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:ConfigurationItemSelect ID="uxConfigurationItemSelect_AssetTypeMappingSelection" runat="server" OnItemSelected="uxConfigurationItemSelect_AssetTypeMappingSelection_ItemSelected" />
<asp:Button ID="uxButton_CancelConfigurationItemTemplateSelection" runat="server" Text="Cancel Configuration Item Template Selection" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<asp:UpdateProgress ID="UpdateProgress2" runat="server"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="uxUpdatePanel_Multipage" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadToolTip ID="uxRadToolTip_DefaultAssetTemplateMoreInfo" runat="server" />
<telerik:RadToolTip ID="uxRadToolTip_CICustomerGroupSyncMoreInfo" runat="server" />
<telerik:RadToolTip ID="uxRadToolTip_CIRepGroupSyncMoreInfo" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="PageViewGlobal" runat="server"></telerik:RadPageView><telerik:RadPageView ID="PageViewIncidentChange" runat="server"></telerik:RadPageView><telerik:RadPageView ID="PageViewAsset" runat="server"></telerik:RadPageView><telerik:RadPageView ID="RadPageViewConfigurationItem" runat="server"></telerik:RadPageView><telerik:RadPageView ID="PageViewArchive" runat="server"></telerik:RadPageView><telerik:RadPageView ID="PageViewDirectoryIntegration" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:Panel ID="uxPanel_NotificationAgent" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:DropDownList ID="uxDropDownList_NotifyInterval" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunNotificationAgent" runat="server" Text="Fenvolia Button Run Notification Agent" />
<asp:Panel ID="Panel4" runat="server" />
<asp:Label ID="uxLabel_AlertAgentInterval" runat="server" />
<asp:DropDownList ID="uxDropDownList_AlertAgentInterval" runat="server"><asp:ListItem Value="1440">1440</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_AlertAgentStartTime" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunAlertAgent" runat="server" Text="Fenvolia Button Run Alert Agent" />
<asp:Panel ID="Panel6" runat="server" />
<asp:Label ID="uxLabel_DBMaintenance" runat="server" />
<asp:DropDownList ID="uxDropDownList_DBMaintenance" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunDBMaintenanceAgent" runat="server" Text="Fenvolia Button Run DBMaintenance Agent" />
<asp:Panel ID="uxPanel_SurveyAgent" runat="server" />
<asp:Label ID="uxLabel_SurveyAgentInterval" runat="server" />
<asp:DropDownList ID="uxDropDownList_SurveyAgentInterval" runat="server"><asp:ListItem Value="1440">1440</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_SurveyAgentStartTime" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunSurveyAgent" runat="server" Text="Fenvolia Button Run Survey Agent" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:DropDownList ID="uxDropDownList_SLAInterval" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunSLAAgent" runat="server" Text="Fenvolia Button Run SLAAgent" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Label ID="uxLabel_Scheduling" runat="server" />
<asp:DropDownList ID="uxDropDownList_Scheduling" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunTicketSchedulingAgent" runat="server" Text="Fenvolia Button Run Ticket Scheduling Agent" />
<asp:Panel ID="uxPanel_ChangeScheduleAgent" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:DropDownList ID="uxDropDownList_ChangeScheduling" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunChangeSchedulingAgent" runat="server" Text="Fenvolia Button Run Change Scheduling Agent" />
<asp:Panel ID="Panel3" runat="server" />
<asp:Label ID="uxLabel_EmailProcessingInterval" runat="server" />
<asp:DropDownList ID="uxDropDownList_EmailProcessingInterval" runat="server" />
<cs:FenvoliaButton ID="FenvoliaButton_RunEmailProcessingAgent" runat="server" Text="Fenvolia Button Run Email Processing Agent" />
<asp:Panel ID="uxPanel_FollowupReminderAgent" runat="server" />
<asp:Label ID="Label8" runat="server" />
<uc:ToggleButton ID="uxToggleButton_FollowupReminderEnabled" runat="server" />
<asp:Label ID="uxLabel_FollowupReminder" runat="server" />
<asp:DropDownList ID="uxDropDownList_FollowupReminder" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunFollowUpAgent" runat="server" Text="Fenvolia Button Run Follow Up Agent" />
<asp:Panel ID="uxPanel_ApprovalReminderAgent" runat="server" />
<asp:Label ID="uxLavel_ApprovalReminderAgentEnable" runat="server" />
<uc:ToggleButton ID="uxToggleButton_ApprovalReminderAgentEanbled" runat="server" />
<div id="uxDiv_ApprovalReminderAgentInterval" runat="server"></div>
<asp:Label ID="Label10" runat="server" />
<asp:DropDownList ID="uxDropDownList_ApprovalReminderAgentInterval" runat="server"><asp:ListItem Value="1440">1440</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_ApprovalReminderAgentStartTime" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_ApprovalReminderAgentRunNow" runat="server" Text="Fenvolia Button Approval Reminder Agent Run Now" />
<asp:Panel ID="uxPanel_ServiceContractAgent" runat="server" />
<asp:Label ID="uxLabel_ServiceContractAgentInterval" runat="server" />
<asp:DropDownList ID="uxDropDownList_ServiceContractAgentInterval" runat="server"><asp:ListItem Value="1440">1440</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_ServiceContractAgentStartTime" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunServiceContractAgent" runat="server" Text="Fenvolia Button Run Service Contract Agent" />
<asp:Label ID="uxLabel_AssetRemindersEnabled" runat="server" />
<uc:ToggleButton ID="uxToggleButton_AssetRemidersAgent" runat="server" />
<asp:Label ID="uxLabel_AssetReminders" runat="server" />
<asp:DropDownList ID="uxDropDownList_AssetReminders" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunAssetReminderAgent" runat="server" Text="Fenvolia Button Run Asset Reminder Agent" />
<asp:Panel ID="uxPanel_AssetItemInventoryAgent" runat="server" />
<asp:Label ID="uxLabel_AssetItemInventoryEnabled" runat="server" />
<uc:ToggleButton ID="uxToggleButton_AssetItemInventoryAgent" runat="server" />
<asp:Label ID="uxLabel_AssetItemInventory" runat="server" />
<asp:DropDownList ID="uxDropDownList_AssetItemInventory" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunAssetItemInventoryAgent" runat="server" Text="Fenvolia Button Run Asset Item Inventory Agent" />
<asp:Label ID="uxLabel_AssetInvetoryScanAgentEnabled" runat="server" />
<uc:ToggleButton ID="uxToggleButton_AssetInventoryScanAgent" runat="server" />
<asp:Label ID="Label3" runat="server" />
<uc:ToggleButton ID="uxToggleButton_AssetAutoCreateAgent" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunAssetInventoryScanAgent" runat="server" Text="Fenvolia Button Run Asset Inventory Scan Agent" />
<asp:Label ID="uxLabelPopulateSerialNumber" runat="server" />
<uc:ToggleButton ID="uxToggleButton_PopulateSerialNumber" runat="server" />
<asp:Label ID="uxLabelAutoAssetCreateTemplate" runat="server" />
<div id="uxDiv_DefaultAssetTemplateMoreInfo" runat="server"></div>
<asp:Image ID="uxImage_DefaultAssetTemplateMoreInfo" runat="server" />
<asp:Label ID="uxLabel_EnableLicenseManagementAgent" runat="server" />
<uc:ToggleButton ID="uxToggleButton_LicenseManagementAgent" runat="server" />
<asp:Label ID="uxLabel_TimeToRunLicenseManagementAgent" runat="server" />
<asp:DropDownList ID="uxDropDownList_TimeToRunLicenseManagementAgent" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunLicenseManagementAgent" runat="server" Text="Fenvolia Button Run License Management Agent" />
<asp:Panel ID="uxPanel_ConfigurationItemSettings" runat="server" />
<asp:Label ID="uxLabel_EnableCIReminderAgent" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CIReminderAgent" runat="server" />
<asp:Label ID="uxLabel" runat="server" />
<asp:DropDownList ID="uxDropDownList_CIReminderAgentTimeToRun" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCIReminderAgent" runat="server" Text="Fenvolia Button Run CIReminder Agent" />
<asp:Panel ID="uxPanel_CIAutoCreateAgent" runat="server" />
<asp:Label ID="Label13" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CIAutoCreateAgent" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:DropDownList ID="uxDropDown_ConfigurationItemAutoCreateOptions" runat="server"><asp:ListItem Value="1440">1440</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDown_ConfigurationItemAutoCreateStartTime" runat="server" />
<asp:Panel ID="uxPanel_CIAutoCreateAsset" runat="server" />
<asp:Label ID="Label17" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CIAutoCreateAssets" runat="server" />
<asp:LinkButton ID="uxLinkButton_CIAutoCreateSelectAssetTemplate" runat="server" Text="CIAuto Create Select Asset Template" />
<asp:Label ID="uxLabel_CIAutoCreateAsset" runat="server" />
<asp:HiddenField ID="uxHiddenField_CIAutoCreateAssetIdentifier" runat="server" />
<asp:LinkButton ID="uxLinkButton_CIAutoCreateAssetTypeMapping" runat="server" Text="CIAuto Create Asset Type Mapping" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCIAutoCreateFromAssets" runat="server" Text="Fenvolia Button Run CIAuto Create From Assets" />
<asp:Panel ID="uxPanel_CIAutoCreateCustomers" runat="server" />
<asp:Label ID="Label18" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CIAutoCreateCustomers" runat="server" />
<asp:LinkButton ID="uxLinkButton_CIAutoCreateSelectCustomerTemplate" runat="server" Text="CIAuto Create Select Customer Template" />
<asp:Label ID="uxLabel_CIAutoCreateCustomer" runat="server" />
<asp:HiddenField ID="uxHiddenField_CIAutoCreateCustomerIdentifier" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCIAutoCreateFromCustomers" runat="server" Text="Fenvolia Button Run CIAuto Create From Customers" />
<asp:Panel ID="uxPanel_CIAutoCreateCustomerGroups" runat="server" />
<asp:Label ID="Label5" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CIAutoCreateCustomerGroups" runat="server" />
<asp:LinkButton ID="uxLinkButton_CIAutoCreateSelectCustomerGroupTemplate" runat="server" Text="CIAuto Create Select Customer Group Template" />
<asp:Label ID="uxLabel_CIAutoCreateCustomerGroup" runat="server" />
<asp:DropDownList ID="uxDropDownList_CIAutoCreateCustomerGroupRelationshipType" runat="server" />
<asp:HiddenField ID="uxHiddenField_CIAutoCreateCustomerGroupIdentifier" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCIAutoCreateFromCustomerGroups" runat="server" Text="Fenvolia Button Run CIAuto Create From Customer Groups" />
<asp:Panel ID="uxPanel_CIAutoCreateCompanies" runat="server" />
<asp:Label ID="Label19" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CIAutoCreateCompanies" runat="server" />
<asp:LinkButton ID="uxLinkButton_CIAutoCreateSelectCompanyTemplate" runat="server" Text="CIAuto Create Select Company Template" />
<asp:Label ID="uxLabel_CIAutoCreateCompany" runat="server" />
<asp:HiddenField ID="uxHiddenField_CIAutoCreateCompanyIdentifier" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCIAutoCreateFromCompanies" runat="server" Text="Fenvolia Button Run CIAuto Create From Companies" />
<asp:Panel ID="uxPanel_CIAutoCreateReps" runat="server" />
<asp:Label ID="Label20" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CIAutoCreateReps" runat="server" />
<asp:LinkButton ID="uxLinkButton_CIAutoCreateSelectRepTemplate" runat="server" Text="CIAuto Create Select Rep Template" />
<asp:Label ID="uxLabel_CIAutoCreateRep" runat="server" />
<asp:HiddenField ID="uxHiddenField_CIAutoCreateRepIdentifier" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCIAutoCreateFromReps" runat="server" Text="Fenvolia Button Run CIAuto Create From Reps" />
<asp:Panel ID="uxPanel_CIAutoCreateRepGroups" runat="server" />
<asp:Label ID="Label7" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CIAutoCreateRepGroups" runat="server" />
<asp:LinkButton ID="uxLinkButton_CIAutoCreateSelectRepGroupTemplate" runat="server" Text="CIAuto Create Select Rep Group Template" />
<asp:Label ID="uxLabel_CIAutoCreateRepGroup" runat="server" />
<asp:DropDownList ID="uxDropDownList_CIAutoCreateRepGroupRelationshipType" runat="server" />
<asp:HiddenField ID="uxHiddenField_CIAutoCreateRepGroupIdentifier" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCIAutoCreateFromRepGroups" runat="server" Text="Fenvolia Button Run CIAuto Create From Rep Groups" />
<asp:Panel ID="uxPanel_CIGroupSyncAgent" runat="server" />
<asp:Label ID="Label6" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CIGroupSyncAgent" runat="server" />
<asp:Label ID="Label15" runat="server" />
<asp:DropDownList ID="uxDropDownList_CIGroupSyncOptions" runat="server"><asp:ListItem Value="1440">1440</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_CIGroupSyncStartTime" runat="server" />
<asp:Panel ID="uxPanel_CISyncCustomerGroups" runat="server" />
<asp:Label ID="Label9" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CISyncCustomerGroups" runat="server" />
<asp:LinkButton ID="uxLinkButton_CISyncSelectCustomerTemplate" runat="server" Text="CISync Select Customer Template" />
<asp:Label ID="uxLabel_CiSyncCustomerTemplate" runat="server" />
<asp:DropDownList ID="uxDropDownList_CISyncCustomerGroupsRelationshipType" runat="server" />
<div id="uxDiv_CICustomerSyncMoreInfo" runat="server"></div>
<asp:Image ID="uxImage_CICustomerSyncMoreInfo" runat="server" />
<asp:HiddenField ID="uxHiddenField_CISyncCustomerGroupsTemplateIdentifier" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCISyncCustomerGroups" runat="server" OnClick="uxFenvoliaButton_RunCISyncCustomerGroups_Click" Text="Fenvolia Button Run CISync Customer Groups" />
<asp:Panel ID="uxPanel_CISyncRepGroups" runat="server" />
<asp:Label ID="Label12" runat="server" />
<uc:ToggleButton ID="uxToggleButton_CISyncRepGroups" runat="server" />
<asp:LinkButton ID="uxLinkButton_CISyncSelectRepTemplate" runat="server" Text="CISync Select Rep Template" />
<asp:Label ID="uxLabel_CiSyncRepTemplate" runat="server" />
<asp:DropDownList ID="uxDropDownList_CISyncRepGroupsRelationshipType" runat="server" />
<div id="uxDiv_CIRepSyncMoreInfo" runat="server"></div>
<asp:Image ID="uxImage_CIRepSyncMoreInfo" runat="server" />
<asp:HiddenField ID="uxHiddenField_CISyncRepGroupsTemplateIdentifier" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCISyncRepGroups" runat="server" OnClick="uxFenvoliaButton_RunCISyncRepGroups_Click" Text="Fenvolia Button Run CISync Rep Groups" />
<asp:PlaceHolder ID="uxPlaceHolder_SelectConfigurationItem" runat="server" />
<uc:ConfigurationItemSelect ID="uxConfigurationItemSelect" runat="server" OnItemSelected="uxConfigurationItemSelect_ItemSelected" />
<asp:Button ID="uxButton_CancelCISelection" runat="server" OnClick="uxButton_CancelCISelection_Click" Text="Cancel CISelection" />
<uc:ToggleButton ID="uxToggleButton_ArchiveAgent" runat="server" />
<asp:Label ID="uxLabel_ArchiveAgentTime" runat="server" />
<asp:DropDownList ID="uxDropDownList_ArchiveAgentTime" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunArchiveAgent" runat="server" Text="Fenvolia Button Run Archive Agent" />
<input type="text" id="uxTextBox_NumberOfDaysElapsed" runat="server" />
<asp:Label ID="uxLabel_StatusesToArchive" runat="server" />
<asp:ListBox ID="uxListBox_StatusesToArchive" runat="server" />
<asp:Panel ID="uxPanel_DirectoryIntegrationNAB" runat="server" />
<asp:Label ID="uxLabel_NABSync" runat="server" />
<asp:DropDownList ID="uxDropDownList_NabSyncInterval" runat="server"><asp:ListItem Value="1440">1440</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_NabSyncStartTime" runat="server" />
<cs:FenvoliaButton ID="uxLinkButton_RunDominoAgent" runat="server" OnClick="uxLinkButton_RunDominoAgent_Click" Text="Run Domino Agent" />
<asp:Panel ID="uxPanel_DirectoryIntegrationCRM" runat="server" />
<asp:Label ID="uxLabel_CRMSync" runat="server" />
<asp:DropDownList ID="uxDropDownList_CRMSyncInterval" runat="server"><asp:ListItem Value="1440">1440</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_CRMSyncStartTime" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunCRMAgent" runat="server" Text="Fenvolia Button Run CRMAgent" />
<asp:Panel ID="uxPanel_DirectoryIntegrationRDB" runat="server" />
<asp:Label ID="uxLabel_RDBSync" runat="server" />
<asp:DropDownList ID="uxDropDownList_RDBSyncInterval" runat="server"><asp:ListItem Value="1440">1440</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_RDBSyncStartTime" runat="server" />
<cs:FenvoliaButton ID="uxFenvoliaButton_RunRDBSyncAgent" runat="server" Text="Fenvolia Button Run RDBSync Agent" />
<asp:UpdatePanel ID="uxUpdatePanel_SaveButton" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_SaveButton" runat="server" />
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<asp:HiddenField ID="uxHiddenField_InitialArchiveEnabledValue" runat="server" />
<asp:HiddenField ID="uxHiddenField_NumberOfDaysElapsed" runat="server" />
<asp:HiddenField ID="uxHiddenField_StatusesToArchive" runat="server" />
<asp:HiddenField ID="uxHiddenField_AutoAssetCreateTemplateID" runat="server" />
<asp:HiddenField ID="uxHiddenField_AutoAssetCreateTemplateName" runat="server" />
</asp:Content>
