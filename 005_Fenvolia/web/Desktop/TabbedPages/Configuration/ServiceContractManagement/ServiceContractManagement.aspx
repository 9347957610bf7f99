<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ServiceContractManagement.ServiceContractManagement" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Service Contract Management" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomNumberConfig.ascx" TagPrefix="uc" TagName="CustomNumberConfig" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Notifications" PageViewID="uxPageViewNotifications" /><telerik:RadTab Text="Custom Number" PageViewID="uxPageViewCustomNumber" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server">
<telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Basics" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_Basics" runat="server">
<asp:Label ID="uxLabel_UseWithIncidents" runat="server" Text="Use With Incidents:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseWithIncidents" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_UseWithChanges" runat="server" Text="Use With Changes:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseWithChanges" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_AllowCourtesyTickets" runat="server" Text="Allow Courtesy Tickets:" />
<asp:RadioButtonList ID="uxRadioButtonList_AllowCourtesyTickets" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabelEnableCustomNumber" runat="server" Text="Enable Custom Number:" />
<asp:RadioButtonList ID="uxRBLEnableCustomServiceContractNumber" runat="server" />
<asp:Label ID="uxLabel_UseCustFields" runat="server" Text="Use Custom Fields:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseCustFields" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_UseCustFields_SelectedIndexChanged"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_CustomFieldTabName" runat="server" Text="Custom Field Tab Name:" />
<asp:TextBox ID="uxTextBox_CustomFieldTabName" runat="server" />
<asp:Label ID="uxLabel_DefaultCreateStatus" runat="server" Text="Default Create Status:" />
<asp:DropDownList ID="uxDropDownList_DefaultCreateStatus" runat="server" />
<asp:Label ID="uxLabel_DefaultEndStatus" runat="server" Text="Default End Status:" />
<asp:DropDownList ID="uxDropDownList_DefaultEndStatus" runat="server" />
</asp:PlaceHolder>
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewNotifications" runat="server">
<asp:UpdatePanel ID="UpdatePanel_Notifications" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_ViewSingle" runat="server" OnClick="uxLinkButton_ViewSingle_Click" Text="View Single" />
<asp:LinkButton ID="uxLinkButton_ViewAll" runat="server" OnClick="uxLinkButton_ViewAll_Click" Text="View All" />
<asp:LinkButton ID="uxLinkButton_ViewSummary" runat="server" OnClick="uxLinkButton_ViewSummary_Click" Text="View Summary" />
<asp:Panel ID="uxPanel_ViewSingle" runat="server">
<asp:Label ID="Label7" runat="server" Text="Events:" />
<asp:DropDownList ID="uxDropDownList_Events" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Events_SelectedIndexChanged"><asp:ListItem Value="0">Initial Save</asp:ListItem><asp:ListItem Value="1">Duration Change</asp:ListItem><asp:ListItem Value="2">Contract Decremented</asp:ListItem><asp:ListItem Value="3">Status Change</asp:ListItem><asp:ListItem Value="4">Automated Reminder</asp:ListItem></asp:DropDownList>
<asp:CheckBoxList ID="uxCheckBoxList_InitialSave" runat="server"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_DurationChange" runat="server" Visible="false"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_ContractDecremented" runat="server" Visible="false"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_StatusChange" runat="server" Visible="false"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_AutomatedReminder" runat="server" Visible="false"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="uxPanel_ViewAll" runat="server" Visible="false">
<asp:Label ID="Label8" runat="server" Text="Initial Save:" />
<asp:CheckBoxList ID="uxCheckBoxList_InitialSave1" runat="server"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
<asp:Label ID="Label11" runat="server" Text="Duration Change:" />
<asp:CheckBoxList ID="uxCheckBoxList_DurationChange1" runat="server"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
<asp:Label ID="Label13" runat="server" Text="Contract Decremented:" />
<asp:CheckBoxList ID="uxCheckBoxList_ContractDecremented1" runat="server"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
<asp:Label ID="Label10" runat="server" Text="Status Change:" />
<asp:CheckBoxList ID="uxCheckBoxList_StatusChange1" runat="server"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_AutomatedReminder" runat="server" Text="Automated Reminder:" />
<asp:CheckBoxList ID="uxCheckBoxList_AutomatedReminder1" runat="server"><asp:ListItem Value="67108864" Text="Internal Contacts" /><asp:ListItem Value="134217728" Text="External Contacts" /><asp:ListItem Value="33554432" Text="Customer or Company's Primary Contact" /><asp:ListItem Value="1" Text="Incident Author" /></asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="uxPanel_SelectionSummary" runat="server" Visible="false">
<asp:Label ID="uxLabel_InitialSaveSummary" runat="server" Text="Initial Save:" />
<asp:Label ID="uxLabel_InitialSaveSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_DurationChangeSummary" runat="server" Text="Duration Change:" />
<asp:Label ID="uxLabel_DurationChangeSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ContractDecrementedSummary" runat="server" Text="Contract Decremented:" />
<asp:Label ID="uxLabel_ContractDecrementedSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_StatusChangeSummary" runat="server" Text="Status Change:" />
<asp:Label ID="uxLabel_StatusChangeSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_AutomatedReminderSummary" runat="server" Text="Automated Reminder:" />
<asp:Label ID="uxLabel_AutomatedReminderSelectionSummary" runat="server" />
</asp:Panel>
</telerik:RadPageView>
<telerik:RadPageView ID="uxPageViewCustomNumber" runat="server">
<asp:UpdatePanel ID="uxUpdatePanelCustomNumber" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:CustomNumberConfig ID="uxCustomNumberConfig" runat="server" />
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:UpdatePanel ID="updatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
</asp:Panel>
</asp:Content>
