<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Purchasing.Purchasing" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Purchasing" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomNumberConfig.ascx" TagPrefix="uc" TagName="CustomNumberConfig" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:ScriptManagerProxy ID="uxScriptManagerProxy" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage1" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Custom Number" PageViewID="uxPageViewCustomNumber" /><telerik:RadTab Text="Notifications" PageViewID="uxPageViewNotifications" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage1" runat="server">
<telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Basics" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_Basics" runat="server">
<asp:Label ID="uxLabelEnableCustomNumber" runat="server" Text="Enable Custom Number:" />
<asp:RadioButtonList ID="uxRBLEnableCustomPurchaseNumber" runat="server" />
<asp:Label ID="uxLabel_UseCustFields" runat="server" Text="Use Custom Fields:" />
<asp:RadioButtonList ID="uxRadioButtonList_UseCustFields" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_UseCustFields_SelectedIndexChanged"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_CustomFieldTabName" runat="server" Text="Custom Field Tab Name:" />
<asp:TextBox ID="uxTextBox_CustomFieldTabName" runat="server" />
<asp:Label ID="uxLabel_IncludeCustWorkHistory" runat="server" Text="Include Customer Work History:" />
<asp:RadioButtonList ID="uxRadioButtonList_IncludeCustWorkHistory" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_IncludeCustWorkHistory_SelectedIndexChanged"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_IncludeWorkHistoryNotes" runat="server" Text="Include Work History Notes:" />
<asp:RadioButtonList ID="uxRadioButtonList_IncludeWorkHistoryNotes" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">Disabled</asp:ListItem><asp:ListItem Value="1">Automatically</asp:ListItem><asp:ListItem Value="2">With Review</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_DefaultStatus" runat="server" Text="Default Status:" />
<asp:DropDownList ID="uxDropDownList_DefaultStatus" runat="server" />
<asp:Label ID="uxLabel_DefaultClosedStatus" runat="server" Text="Default Closed Status:" />
<asp:DropDownList ID="uxDropDownList_DefaultClosedStatus" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ApprovalCycle" runat="server" Visible="false">
<asp:Label ID="uxLabel_ApprovalCycle" runat="server" Text="Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_ApprovalCycle" runat="server" />
</asp:PlaceHolder>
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
<asp:DropDownList ID="uxDropDownList_Events" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Events_SelectedIndexChanged"><asp:ListItem Value="0">Submit</asp:ListItem><asp:ListItem Value="1">Items Marked Received</asp:ListItem><asp:ListItem Value="2">Purchase Status Change</asp:ListItem><asp:ListItem Value="3">All Items Marked Received</asp:ListItem><asp:ListItem Value="4">Work History Added</asp:ListItem></asp:DropDownList>
<asp:CheckBoxList ID="uxCheckBoxList_Submit" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_ItemsMarkedReceived" runat="server" Visible="false"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_PurchaseStatusChange" runat="server" Visible="false"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_AllItemsMarkedReceived" runat="server" Visible="false"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
<asp:CheckBoxList ID="uxCheckBoxList_WorkHistoryAdded" runat="server" Visible="false"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="uxPanel_ViewAll" runat="server" Visible="false">
<asp:Label ID="Label8" runat="server" Text="Submit:" />
<asp:CheckBoxList ID="uxCheckBoxList_Submit1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
<asp:Label ID="Label11" runat="server" Text="Purchase Status Change:" />
<asp:CheckBoxList ID="uxCheckBoxList_PurchaseStatusChange1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
<asp:Label ID="Label13" runat="server" Text="All Items Marked Received:" />
<asp:CheckBoxList ID="uxCheckBoxList_AllItemsMarkedReceived1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
<asp:Label ID="Label10" runat="server" Text="Items Marked Received:" />
<asp:CheckBoxList ID="uxCheckBoxList_ItemsMarkedReceived1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_WorkHistoryAdded" runat="server" Text="Work History Added:" />
<asp:CheckBoxList ID="uxCheckBoxList_WorkHistoryAdded1" runat="server"><asp:ListItem Value="1" Text="Author" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /><asp:ListItem Value="4096" Text="Others To Notify" /></asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="uxPanel_SelectionSummary" runat="server" Visible="false">
<asp:Label ID="uxLabel_SubmitSummary" runat="server" Text="Submit:" />
<asp:Label ID="uxLabel_SubmitSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ItemsMarkedReceivedSummary" runat="server" Text="Items Marked Received:" />
<asp:Label ID="uxLabel_ItemsMarkedReceivedSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_PurchaseStatusChangeSummary" runat="server" Text="Purchase Status Change:" />
<asp:Label ID="uxLabel_PurchaseStatusChangeSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_AllItemsMarkedReceivedSummary" runat="server" Text="All Items Marked Received:" />
<asp:Label ID="uxLabel_AllItemsMarkedReceivedSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_WorkHistoryAddedSummary" runat="server" Text="Work History Added:" />
<asp:Label ID="uxLabel_WorkHistoryAddedSelectionSummary" runat="server" />
</asp:Panel>
</telerik:RadPageView>
</telerik:RadMultiPage>
<asp:UpdatePanel ID="updatePanel_Buttons" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" OnClick="uxButton_Save_Click" Text="Save" />
</asp:Panel>
</asp:Content>
