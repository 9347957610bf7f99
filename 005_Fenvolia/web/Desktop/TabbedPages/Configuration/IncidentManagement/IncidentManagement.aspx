<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement.IncidentManagement" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Incident Management" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/DefaultMappingSelect.ascx" TagPrefix="uc" TagName="DefaultMappingSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomNumberConfig.ascx" TagPrefix="uc" TagName="CustomNumberConfig" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:DefaultMappingSelect ID="uxMappingSelect_DefaultMapping" runat="server" Visible="false" OnSelectedMappingChanged="uxMappingSelect_DefaultMapping_SelectedMappingChanged" />
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Ticket Fields" PageViewID="uxPageViewTicketFields" /><telerik:RadTab Text="Custom Number" PageViewID="PageViewCustomNumber" /><telerik:RadTab Text="Routing" PageViewID="uxPageViewRouting" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server">
<telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Mapping" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_Basics" runat="server">
<asp:Label ID="lblLookupCustOnCreate" runat="server" Text="Lookup Customer On Create:" />
<asp:RadioButtonList ID="rbLookupCustOnCreate" runat="server" />
<asp:Label ID="lblDisplayOpenTicketCustPrompt" runat="server" Text="Display Open Ticket Customer Prompt:" />
<asp:RadioButtonList ID="rbDisplayOpenTicketCustPrompt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<table><tr id="uxTr_AutoAssetPrompt" runat="server"><td>
<asp:Label ID="lblAutoAssetPrompt" runat="server" Text="Auto Asset Prompt:" />
<asp:RadioButtonList ID="rbAutoAssetPrompt" runat="server" />
</td></tr></table>
<asp:Label ID="lblDefaultOwner" runat="server" Text="Default Owner:" />
<asp:RadioButton ID="rdoOwnerAuthor" runat="server" GroupName="Owner" Text="Author" />
<asp:RadioButton ID="rdoOwnerOther" runat="server" GroupName="Owner" Text="Other" />
<asp:Label ID="lblOwner" runat="server" Text="Owner:" />
<asp:Label ID="lblDefaultOwnerValue" runat="server" />
<asp:Label ID="lblDefaultIncidentStatus" runat="server" Text="Default Incident Status:" />
<asp:UpdatePanel ID="uxUpdatePanel_DefaultStatus" runat="server"><ContentTemplate>
<cs:IncidentStatusDropDownList ID="ddlDefaultIncidentStatus" runat="server" />
</ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_EnableMapping" runat="server" Text="Enable Mapping:" />
<asp:RadioButtonList ID="uxRadioButtonList_EnableMapping" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_EnableMapping_SelectedIndexChanged"><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<table><tr id="uxTableRow_DefaultMapping" runat="server"><td>
<asp:LinkButton ID="uxLinkButton_DefaultMapping" runat="server" OnClick="uxLinkButton_DefaultMapping_Click" Text="Default Mapping" />
<asp:Label ID="uxLabel_DefaultMappingImpact" runat="server" Text="Impact:" />
<asp:Label ID="uxLabel_DefaultMappingImpactName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingUrgency" runat="server" Text="Urgency:" />
<asp:Label ID="uxLabel_DefaultMappingUrgencyName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingPriority" runat="server" Text="Priority:" />
<asp:Label ID="uxLabel_DefaultMappingPriorityName" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_DefaultPriority" runat="server"><td>
<asp:Label ID="lblDefaultPriority" runat="server" Text="Default Priority:" />
<asp:DropDownList ID="ddlDefaultPriority" runat="server"><asp:ListItem Value="0">Low</asp:ListItem><asp:ListItem Value="1">Medium</asp:ListItem><asp:ListItem Value="2">High</asp:ListItem><asp:ListItem Value="3">Emergency</asp:ListItem></asp:DropDownList>
</td></tr></table>
<table><tr id="trSLAWinner" runat="server"><td>
<asp:Label ID="lblSLAWinner" runat="server" Text="SLA Winner:" />
<asp:RadioButtonList ID="rbSLAWinner" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Customer</asp:ListItem><asp:ListItem Value="0">Category</asp:ListItem></asp:RadioButtonList>
</td></tr></table>
<asp:Label ID="lblDisplayTicketCloseKBPrompt" runat="server" />
<asp:RadioButtonList ID="rbDisplayTicketCloseKBPrompt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="Label1" runat="server" />
<asp:RadioButtonList ID="rbDisplayWorkHistoryPrompt" runat="server" />
<asp:Label ID="uxLabel_EnableAcknowledgement" runat="server" Text="Enable Acknowledgement:" />
<asp:RadioButtonList ID="uxRadioButtonList_EnableAcknowledgement" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
</asp:PlaceHolder>
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewTicketFields" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_TicketFields" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabelEnableCustomNumber" runat="server" Text="Enable Custom Number:" />
<asp:RadioButtonList ID="uxRBLEnableCustomIncidentNumber" runat="server" />
<asp:Label ID="lblUseCustomFields" runat="server" Text="Use Custom Fields:" />
<asp:RadioButtonList ID="rbUseCustomFields" runat="server" />
<asp:Label ID="lblCustomFieldTabName" runat="server" Text="Custom Field Tab Name:" />
<asp:TextBox ID="txtCustomFieldsTabName" runat="server" />
<asp:Label ID="uxLabelInheritCustomFields" runat="server" Text="Inherit Custom Fields:" />
<asp:RadioButtonList ID="uxRadioButtonListInheritCustomFields" runat="server" />
<asp:Label ID="lblWorkHistoryTimeRequired" runat="server" />
<asp:RadioButtonList ID="rbWorkHistoryTimeRequired" runat="server" />
<asp:Label ID="lblAllowWorkHistoryAddOnClosedIncidents" runat="server" Text="Allow Work History Add On Closed Incidents:" />
<asp:RadioButtonList ID="rbAllowWorkHistoryAddOnClosedIncidents" runat="server" />
<asp:Label ID="lblIncludeCustWorkHistory" runat="server" Text="Include Customer Work History:" />
<asp:RadioButtonList ID="rbIncludeCustWorkHistory" runat="server" />
<asp:Label ID="lblCustomerStatusWH" runat="server" Text="Customer Status Work History:" />
<asp:RadioButtonList ID="rbCustomerStatusWH" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">Disabled</asp:ListItem><asp:ListItem Value="1">Automatically</asp:ListItem><asp:ListItem Value="2">With Review</asp:ListItem></asp:RadioButtonList>
<table><tr id="trAddCallScriptsToHist" runat="server"><td>
<asp:Label ID="lblCallScriptsWH" runat="server" Text="Call Scripts Work History:" />
<asp:RadioButton ID="rdoCallScriptsWHYes" runat="server" GroupName="CallScriptsWH" Text="Yes" />
<asp:RadioButton ID="rdoCallScriptsWHNo" runat="server" GroupName="CallScriptsWH" Text="No" />
</td></tr></table>
<asp:Label ID="lblFollowup" runat="server" Text="Followup:" />
<asp:RadioButton ID="rdoFollowupYes" runat="server" GroupName="Followup" Text="Yes" />
<asp:RadioButton ID="rdoFollowupNo" runat="server" GroupName="Followup" Text="No" />
<asp:Label ID="lblFollowupDays" runat="server" Text="Followup Days:" />
<asp:TextBox ID="txtFollowupDays" runat="server" />
<asp:Label ID="lblFollowupMsg" runat="server" Text="Followup Message:" />
<asp:TextBox ID="txtFollowupMsg" runat="server" />
<asp:ImageButton ID="uxImageButton_txtFollowupMsgSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_txtFollowupMsg');" />
<telerik:RadSpell ID="uxRadSpell_txtFollowupMsg" runat="server" ControlToCheck="txtFollowupMsg" ButtonType="None" />
<asp:Label ID="uxLabel_ShortDescriptionEnabled" runat="server" Text="Short Description Enabled:" />
<asp:RadioButtonList ID="uxRadioButtonList_ShortDescriptionEnabled" runat="server"><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<table><tr id="uxTableRow_ShortDescriptionRequired" runat="server"><td>
<asp:Label ID="uxLabel_ShortDescriptionRequired" runat="server" Text="Short Description Required:" />
<asp:RadioButtonList ID="uxRadioButtonList_ShortDescriptionRequired" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
</td></tr></table>
<table><tr id="uxtr_DisplayAssetsTab" runat="server"><td>
<asp:Label ID="uxLabel_DisplayAssetsTab" runat="server" Text="Display Assets Tab:" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayAssetsTab" runat="server" />
</td></tr></table>
<table><tr id="uxtr_DisplayScansTab" runat="server"><td>
<asp:Label ID="uxLabel_DisplayScansTab" runat="server" Text="Display Scans Tab:" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayScansTab" runat="server" />
</td></tr></table>
<table><tr id="uxtr_DisplayConfigurationItemsTab" runat="server"><td>
<asp:Label ID="uxLabel_DisplayConfigurationItemsTab" runat="server" Text="Display Configuration Items Tab:" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayConfigurationItemsTab" runat="server" />
</td></tr></table>
</telerik:RadPageView>
<telerik:RadPageView ID="PageViewCustomNumber" runat="server">
<asp:UpdatePanel ID="uxUpdatePanelCustomNumber" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomNumberConfig ID="uxCustomNumberConfig" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewRouting" runat="server">
<asp:Label ID="lblUseGroupBasedRouting" runat="server" Text="Use Group Based Routing:" />
<asp:RadioButtonList ID="rbUseGroupBasedRouting" runat="server" />
<asp:Label ID="lblGroupBasedRoutingMethod" runat="server" Text="Group Based Routing Method:" />
<asp:RadioButtonList ID="rbGroupBasedRoutingMethod" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Standard</asp:ListItem><asp:ListItem Value="2">Load Balanced</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblUseLocBasedRouting" runat="server" Text="Use Location Based Routing:" />
<asp:RadioButtonList ID="rbUseLocBasedRouting" runat="server" />
<asp:Label ID="lblLocBasedRoutingMethod" runat="server" Text="Location Based Routing Method:" />
<asp:RadioButtonList ID="rbLocBasedRoutingMethod" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Standard</asp:ListItem><asp:ListItem Value="2">Load Balanced</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblUseNameBasedRouting" runat="server" Text="Use Name Based Routing:" />
<asp:RadioButtonList ID="rbUseNameBasedRouting" runat="server" />
<asp:Label ID="lblNameBasedRoutingMethod" runat="server" Text="Name Based Routing Method:" />
<asp:RadioButtonList ID="rbNameBasedRoutingMethod" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Standard</asp:ListItem><asp:ListItem Value="2">Load Balanced</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="pnlSBRSettings" runat="server">
<asp:Label ID="lblUseSkillBasedRouting" runat="server" Text="Use Skill Based Routing:" />
<asp:RadioButtonList ID="rbUseSkillBasedRouting" runat="server" />
<asp:Label ID="lblSkillBasedRoutingMethod" runat="server" Text="Skill Based Routing Method:" />
<asp:RadioButtonList ID="rbSkillBasedRoutingMethod" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Standard</asp:ListItem><asp:ListItem Value="2">Load Balanced</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblUseLocationBySkillBasedRouting" runat="server" Text="Use Location By Skill Based Routing:" />
<asp:RadioButtonList ID="rbUseLocationBySkillBasedRouting" runat="server" />
<asp:Label ID="lblLocationBySkillBasedRoutingMethod" runat="server" Text="Location By Skill Based Routing Method:" />
<asp:RadioButtonList ID="rbLocationBySkillBasedRoutingMethod" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" Selected="True">Standard</asp:ListItem><asp:ListItem Value="2">Load Balanced</asp:ListItem></asp:RadioButtonList>
</asp:Panel>
<cs:Section ID="idSkillBasedRoutingLevels" runat="server" TitleText="Skill Based Routing Levels" />
<asp:Label ID="lblSBRLevel1" runat="server" Text="Skill Based Routing Level 1:" />
<asp:TextBox ID="txtSBRLevel1" runat="server" />
<asp:Label ID="lblSBRLevel2" runat="server" Text="Skill Based Routing Level 2:" />
<asp:TextBox ID="txtSBRLevel2" runat="server" />
<asp:Label ID="lblSBRLevel3" runat="server" Text="Skill Based Routing Level 3:" />
<asp:TextBox ID="txtSBRLevel3" runat="server" />
<asp:Label ID="lblSBRLevel4" runat="server" Text="Skill Based Routing Level 4:" />
<asp:TextBox ID="txtSBRLevel4" runat="server" />
<cs:Section ID="idLoadBalancedWeights" runat="server" TitleText="Load Balanced Weights" />
<asp:Label ID="lblEmerWeight" runat="server" Text="Emergency Weight:" />
<asp:TextBox ID="txtEmerWeight" runat="server" />
<asp:Label ID="lblHighWeight" runat="server" Text="High Weight:" />
<asp:TextBox ID="txtHighWeight" runat="server" />
<asp:Label ID="lblMedWeight" runat="server" Text="Medium Weight:" />
<asp:TextBox ID="txtMedWeight" runat="server" />
<asp:Label ID="lblLowWeight" runat="server" Text="Low Weight:" />
<asp:TextBox ID="txtLowWeight" runat="server" />
<asp:Label ID="lblSuspendWeight" runat="server" Text="Suspend Weight:" />
<asp:TextBox ID="txtSuspendWeight" runat="server" />
<asp:Label ID="Label2" runat="server" Text="Save Routing Comments To Work History:" />
<asp:RadioButtonList ID="rbSaveRoutingCommentsToWorkHistory" runat="server" />
<asp:Label ID="Label3" runat="server" Text="Route Comments To The Same Assignee:" />
<asp:RadioButtonList ID="rbRouteCommentsToTheSameAssignee" runat="server" />
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:UpdatePanel ID="updatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<input type="submit" id="Submit1" runat="server" value="Submit" OnServerClick="Submit_OnClick" />
</asp:Panel>
<asp:Panel ID="uxPanel_MappingsButtons" runat="server" Visible="false">
<asp:Button ID="uxButton_MappingCancel" runat="server" OnClick="uxButton_MappingCancel_Click" Text="Cancel" />
</asp:Panel>
<input type="hidden" id="txtDefaultOwnerDisplay" runat="server" />
<input type="hidden" id="txtDefaultOwnerID" runat="server" />
<input type="hidden" id="originalSlaWinner" runat="server" />
<input type="hidden" id="txtDefaultOwnerGroupID" runat="server" />
</asp:Content>
