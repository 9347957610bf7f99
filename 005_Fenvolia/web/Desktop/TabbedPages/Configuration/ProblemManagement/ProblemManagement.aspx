<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.ProblemManagement.ProblemManagement" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Problem Management" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/DefaultMappingSelect.ascx" TagPrefix="uc" TagName="DefaultMappingSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomNumberConfig.ascx" TagPrefix="uc" TagName="CustomNumberConfig" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:DefaultMappingSelect ID="uxMappingSelect_DefaultMapping" runat="server" Visible="false" OnSelectedMappingChanged="uxMappingSelect_DefaultMapping_SelectedMappingChanged" />
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Custom Number" PageViewID="uxPageViewCustomNumber" /><telerik:RadTab Text="Notifications" PageViewID="uxPageViewNotifications" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server">
<telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Basics" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_Basics" runat="server">
<asp:Label ID="uxLabel_CloseIncidents" runat="server" Text="Close Incidents:" />
<asp:RadioButtonList ID="uxRadioButtonList_CloseIncidents" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_IncidentStatus" runat="server" Text="Incident Status:" />
<asp:DropDownList ID="uxDropDownList_IncidentClosedStatus" runat="server" />
<asp:Label ID="uxLabelEnableCustomNumber" runat="server" Text="Enable Custom Number:" />
<asp:RadioButtonList ID="uxRBLEnableCustomProblemNumber" runat="server" />
<asp:Label ID="uxLabel_UseCustFields" runat="server" Text="Use Custom Fields:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseCustFields" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_UseCustFields_SelectedIndexChanged"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_CustomFieldTabName" runat="server" Text="Custom Field Tab Name:" />
<asp:TextBox ID="uxTextBox_CustomFieldTabName" runat="server" />
<asp:Label ID="uxLabel_DefaultAssigneeOption" runat="server" Text="Default Assignee Option:" />
<asp:RadioButtonList ID="uxRadioButtonList_DefaultAssignee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_DefaultAssignee_SelectedIndexChanged"><asp:ListItem Value="0">None</asp:ListItem><asp:ListItem Value="1">Author</asp:ListItem><asp:ListItem Value="2">Support Representative</asp:ListItem></asp:RadioButtonList>
<asp:PlaceHolder ID="uxPlaceHolder_DefaultAssignee" runat="server" Visible="false">
<asp:LinkButton ID="uxLinkButton_DefaultAssignee" runat="server" Text="Default Assignee" />
<asp:Label ID="uxLabel_DefaultAssignee" runat="server" />
</asp:PlaceHolder>
<asp:Label ID="uxLabel_DefaultStatus" runat="server" Text="Default Status:" />
<asp:DropDownList ID="uxDropDownList_DefaultStatus" runat="server" />
<asp:LinkButton ID="uxLinkButton_DefaultMapping" runat="server" OnClick="uxLinkButton_DefaultMapping_Click" Text="Default Mapping" />
<asp:Label ID="uxLabel_DefaultMappingImpact" runat="server" Text="Impact:" />
<asp:Label ID="uxLabel_DefaultMappingImpactName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingUrgency" runat="server" Text="Urgency:" />
<asp:Label ID="uxLabel_DefaultMappingUrgencyName" runat="server" />
<asp:Label ID="uxLabel_DefaultMappingPriority" runat="server" Text="Priority:" />
<asp:Label ID="uxLabel_DefaultMappingPriorityName" runat="server" />
<div id="uxdiv_DisplayAssetsTab" runat="server">
<asp:Label ID="uxLabel_DisplayAssetsTab" runat="server" Text="Display Assets Tab:" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayAssetsTab" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
</div>
<div id="uxdiv_DisplayScansTab" runat="server">
<asp:Label ID="uxLabel_DisplayScansTab" runat="server" Text="Display Scans Tab:" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayScansTab" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
</div>
<div id="uxdiv_DisplayConfigurationItemsTab" runat="server">
<asp:Label ID="uxLabel_DisplayConfigurationItemsTab" runat="server" Text="Display Configuration Items Tab:" />
<asp:RadioButtonList ID="uxRadioButtonList_DisplayConfigurationItemsTab" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
</div>
</asp:PlaceHolder>
<asp:HiddenField ID="uxHiddenField_DefaultAssignee" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewCustomNumber" runat="server">
<asp:UpdatePanel ID="uxUpdatePanelCustomNumber" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomNumberConfig ID="uxCustomNumberConfig" runat="server" />
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewNotifications" runat="server">
<asp:UpdatePanel ID="UpdatePanel_Notifications" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_ViewSingle" runat="server" OnClick="uxLinkButton_ViewSingle_Click" Text="View Single" />
<asp:LinkButton ID="uxLinkButton_ViewAll" runat="server" OnClick="uxLinkButton_ViewAll_Click" Text="View All" />
<asp:LinkButton ID="uxLinkButton_ViewSummary" runat="server" OnClick="uxLinkButton_ViewSummary_Click" Text="View Summary" />
<asp:Panel ID="uxPanel_ViewSingle" runat="server">
<asp:Label ID="Label7" runat="server" Text="Events:" />
<asp:DropDownList ID="uxDropDownList_Events" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Events_SelectedIndexChanged"><asp:ListItem Value="0">Creation</asp:ListItem><asp:ListItem Value="1">Work History Added</asp:ListItem><asp:ListItem Value="2">Reassignment</asp:ListItem><asp:ListItem Value="3">Workaround</asp:ListItem><asp:ListItem Value="4">Published to End User Desktop</asp:ListItem><asp:ListItem Value="5">Resolve</asp:ListItem></asp:DropDownList>
<asp:CheckBoxList ID="uxCheckBoxList_Creation" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_AddWorkHistory" runat="server" Visible="false"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_Reassignment" runat="server" Visible="false"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_Workaround" runat="server" Visible="false"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_PublishedToEud" runat="server" Visible="false"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_Resolve" runat="server" Visible="false"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="uxPanel_ViewAll" runat="server" Visible="false">
<asp:Label ID="Label8" runat="server" Text="Creation:" />
<asp:CheckBoxList ID="uxCheckBoxList_Creation1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:Label ID="Label9" runat="server" Text="Work History Added:" />
<asp:CheckBoxList ID="uxCheckBoxList_AddWorkHistory1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:Label ID="Label10" runat="server" Text="Reassignment:" />
<asp:CheckBoxList ID="uxCheckBoxList_Reassignment1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:Label ID="Label11" runat="server" Text="Workaround:" />
<asp:CheckBoxList ID="uxCheckBoxList_Workaround1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:Label ID="Label12" runat="server" Text="Published To End User Desktop:" />
<asp:CheckBoxList ID="uxCheckBoxList_PublishedToEud1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
<asp:Label ID="Label13" runat="server" Text="Resolve:" />
<asp:CheckBoxList ID="uxCheckBoxList_Resolve1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="8" Text="Assignee (via pager)" /><asp:ListItem Value="16" Text="Assignee's First Rep to Notify" /><asp:ListItem Value="32" Text="Assignee's Second Rep to Notify" /><asp:ListItem Value="64" Text="Previous Assignee (via email)" /><asp:ListItem Value="128" Text="Previous Assignee (via pager)" /><asp:ListItem Value="256" Text="Previous Assignee's First Rep to Notify" /><asp:ListItem Value="512" Text="Previous Assignee's Second Rep to Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="262144" Text="Associated Incidents' Customers" /><asp:ListItem Value="524288" Text="Associated Assets' Owners" /></asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="uxPanel_SelectionSummary" runat="server" Visible="false">
<asp:Label ID="uxLabel_CreationSummary" runat="server" Text="Creation:" />
<asp:Label ID="uxLabel_CreationSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_AddWorkHistorySummary" runat="server" Text="Work History Added:" />
<asp:Label ID="uxLabel_AddWorkHistorySelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ReassignmentSummary" runat="server" Text="Reassignment:" />
<asp:Label ID="uxLabel_ReassignmentSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_WorkaroundSummary" runat="server" Text="Workaround:" />
<asp:Label ID="uxLabel_WorkaroundSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_PublishedToEudSummary" runat="server" Text="Published To End User Desktop:" />
<asp:Label ID="uxLabel_KnownIssueSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ClosedSummary" runat="server" Text="Closed:" />
<asp:Label ID="uxLabel_ClosedSelectionSummary" runat="server" />
</asp:Panel>
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:UpdatePanel ID="updatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
</asp:Panel>
<asp:Panel ID="uxPanel_MappingsButtons" runat="server" Visible="false">
<asp:Button ID="uxButton_MappingCancel" runat="server" OnClick="uxButton_MappingCancel_Click" Text="Cancel" />
</asp:Panel>
</asp:Content>
