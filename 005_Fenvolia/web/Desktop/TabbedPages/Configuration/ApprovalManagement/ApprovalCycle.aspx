<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ApprovalManagement.ApprovalCyclePage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Approval Cycle Page" %>
<%@ Register Src="~/Common/userControls/CustomerAndRepSelect.ascx" TagPrefix="uc" TagName="CustomerAndRepSelect" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:ValidationSummary ID="uxValidationSummary" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Notifications" PageViewID="uxPageViewNotifications" /><telerik:RadTab Text="Approvers" PageViewID="uxPageViewApprovers" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewBasics" runat="server">
<asp:Label ID="uxLabel_Name" runat="server" Text="Name:" />
<asp:TextBox ID="uxTextBox_Name" runat="server" />
<asp:RequiredFieldValidator ID="uxRequiredFieldValidator_Name" runat="server" ControlToValidate="uxTextBox_Name" Display="Dynamic" ErrorMessage="*" />
<asp:Label ID="uxLabel_Description" runat="server" Text="Description:" />
<asp:TextBox ID="uxTextBox_Description" runat="server" />
<asp:Label ID="Label1" runat="server" Text="Ad Hoc:" />
<asp:RadioButtonList ID="uxRadioButtonList_AdHoc" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_ApprovalType" runat="server" Text="Approval Type:" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:RadioButtonList ID="uxRadioButtonList_ApprovalType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_ApprovalType_SelectedIndexChanged"><asp:ListItem Value="1" Selected="True">One approver at a time, in order</asp:ListItem><asp:ListItem Value="0">All approvers at once</asp:ListItem></asp:RadioButtonList>
<asp:UpdatePanel ID="uxUpdatePanel_ConcurrentCounts" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_ConcurrentCounts" runat="server" Enabled="false">
<asp:Literal ID="Literal1" runat="server" />
<asp:Label ID="uxLabel_FinalApprovalCount" runat="server" Text="Final Approval Count:" />
<asp:TextBox ID="uxTextBox_FinalApprovalCount" runat="server" />
<ajax:FilteredTextBoxExtender ID="uxFilteredTextBoxExtender_FinalApprovalCount" runat="server" TargetControlID="uxLabel_FinalApprovalCount" />
<asp:Label ID="uxLabel_FinalDeclineCount" runat="server" Text="Final Decline Count:" />
<asp:TextBox ID="uxTextBox_FinalDeclineCount" runat="server" />
<ajax:FilteredTextBoxExtender ID="uxFilteredTextBoxExtender_FinalDeclineCount" runat="server" TargetControlID="uxLabel_FinalDeclineCount" />
<asp:Literal ID="Literal2" runat="server" />
</asp:Panel>
<asp:Literal ID="uxLiteral_ChangeApprovalText" runat="server" />
<asp:Literal ID="uxLiteral_PurchasingApprovalText" runat="server" />
<asp:Label ID="uxLabel_InitalStatus" runat="server" Text="Initial Status:" />
<cs:IncidentStatusDropDownList ID="uxDropDownList_InitalStatus" runat="server" />
<asp:Label ID="uxLabel_FinalApprovalStatus" runat="server" Text="Final Approval Status:" />
<cs:IncidentStatusDropDownList ID="uxDropDownList_FinalApprovalStatus" runat="server" />
<asp:Label ID="uxLabel_FinalDeclineStatus" runat="server" Text="Final Decline Status:" />
<cs:IncidentStatusDropDownList ID="uxDropDownList_FinalDeclineStatus" runat="server" />
<asp:Label ID="uxLabel_CanceledStatus" runat="server" Text="Canceled Status:" />
<cs:IncidentStatusDropDownList ID="uxDropDownList_CanceledStatus" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ChangeApprovalOptions" runat="server">
<asp:Label ID="Label2" runat="server" Text="Change Initial Status:" />
<cs:ChangeStatusDropDownList ID="uxDropDownList_ChangeInitalStatus" runat="server" />
<asp:Label ID="Label3" runat="server" Text="Change Final Approval Status:" />
<cs:ChangeStatusDropDownList ID="uxDropDownList_ChangeFinalApprovalStatus" runat="server" />
<asp:Label ID="Label4" runat="server" Text="Change Final Decline Status:" />
<cs:ChangeStatusDropDownList ID="uxDropDownList_ChangeFinalDeclineStatus" runat="server" />
<asp:Label ID="Label5" runat="server" Text="Change Canceled Status:" />
<cs:ChangeStatusDropDownList ID="uxDropDownList_ChangeCanceledStatus" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_PurchasingApprovalOptions" runat="server">
<asp:Label ID="uxLabel_PurchasingInitialStatus" runat="server" Text="Purchasing Initial Status:" />
<cs:PurchaseStatusDropDownList ID="uxDropDownList_PurchasingInitalStatus" runat="server" />
<asp:Label ID="uxLabel_PurchasingFinalApprovalStatus" runat="server" Text="Purchasing Final Approval Status:" />
<cs:PurchaseStatusDropDownList ID="uxDropDownList_PurchasingFinalApprovalStatus" runat="server" />
<asp:Label ID="uxLabel_PurchasingFinalDeclineStatus" runat="server" Text="Purchasing Final Decline Status:" />
<cs:PurchaseStatusDropDownList ID="uxDropDownList_PurchasingFinalDeclineStatus" runat="server" />
<asp:Label ID="uxLabel_PurchasingCancellationStatus" runat="server" Text="Purchasing Cancellation Status:" />
<cs:PurchaseStatusDropDownList ID="uxDropDownList_PurchasingCanceledStatus" runat="server" />
</asp:PlaceHolder>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewNotifications" runat="server">
<asp:LinkButton ID="uxLinkButton_ViewSingle" runat="server" Text="View Single" />
<asp:LinkButton ID="uxLinkButton_ViewAll" runat="server" Text="View All" />
<asp:LinkButton ID="uxLinkButton_ViewSummary" runat="server" Text="View Summary" />
<asp:Panel ID="uxPanel_ViewSingle" runat="server">
<asp:Label ID="uxLabel_EventSelection" runat="server" Text="Event Selection:" />
<asp:DropDownList ID="uxDropDownList_Events" runat="server" />
<asp:Label ID="uxLabel_InitiatedNotification" runat="server" Text="Initiated Notification:" />
<asp:CheckBoxList ID="uxCheckBoxList_Initiated" runat="server"><asp:ListItem Value="2" Text="Customer" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="2048" Text="Customer &amp; CC Others To Notify" /><asp:ListItem Value="1024" Text="Assignee &amp; CC Others To Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /></asp:CheckBoxList>
<div id="uxDivRequestedNotifications" runat="server">
<asp:Label ID="uxLabel_RequestNotification" runat="server" Text="Request Notification:" />
<asp:CheckBoxList ID="uxCheckBoxList_Requested" runat="server"><asp:ListItem Value="16384" Text="Support Representative Approver (via Email)" /><asp:ListItem Value="32768" Text="Support Representative Approver (via Page)" /><asp:ListItem Value="65536" Text="Customer Approver" /><asp:ListItem Value="2" Text="Customer" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="2048" Text="Customer &amp; CC Others To Notify" /><asp:ListItem Value="1024" Text="Assignee &amp; CC Others To Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /></asp:CheckBoxList>
<asp:Panel ID="uxPanelReminderOptions" runat="server">
<asp:Label ID="uxLabelEnableReminders" runat="server" Text="Enable Reminders:" />
<uc:ToggleButton ID="uxToggleButtonEnableReminders" runat="server" />
<div id="uxDivReminderSettings" runat="server">
<asp:Label ID="uxLabelMaxRemindersAllowed" runat="server" Text="Max Reminders Allowed:" />
<asp:TextBox ID="uxTextBoxMaxRemindersAllowed" runat="server" />
<asp:Label ID="uxLabelReminderTimeIntervalBefore" runat="server" Text="Reminder Time Interval:" />
<asp:TextBox ID="uxTextBoxReminderTimeInterval" runat="server" />
<asp:Label ID="uxLabelReminderTimeIntervalAfter" runat="server" Text="Hours" />
</div>
</asp:Panel>
</div>
<asp:Label ID="uxLabel_RequestApprovedNotification" runat="server" Text="Request Approved Notification:" />
<asp:CheckBoxList ID="uxCheckBoxList_Approved" runat="server"><asp:ListItem Value="2" Text="Customer" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="2048" Text="Customer &amp; CC Others To Notify" /><asp:ListItem Value="1024" Text="Assignee &amp; CC Others To Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_RequestDeclinedNotification" runat="server" Text="Request Declined Notification:" />
<asp:CheckBoxList ID="uxCheckBoxList_Declined" runat="server"><asp:ListItem Value="2" Text="Customer" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="2048" Text="Customer &amp; CC Others To Notify" /><asp:ListItem Value="1024" Text="Assignee &amp; CC Others To Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_FinalApprovalNotification" runat="server" Text="Final Approval Notification:" />
<asp:CheckBoxList ID="uxCheckBoxList_FinalApproval" runat="server"><asp:ListItem Value="2" Text="Customer" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="2048" Text="Customer &amp; CC Others To Notify" /><asp:ListItem Value="1024" Text="Assignee &amp; CC Others To Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_FinalDeclineNotification" runat="server" Text="Final Decline Notification:" />
<asp:CheckBoxList ID="uxCheckBoxList_FinalDecline" runat="server"><asp:ListItem Value="2" Text="Customer" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="2048" Text="Customer &amp; CC Others To Notify" /><asp:ListItem Value="1024" Text="Assignee &amp; CC Others To Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_CommentsAddedNotification" runat="server" Text="Comments Added Notification:" />
<asp:CheckBoxList ID="uxCheckBoxList_CommentsAdded" runat="server"><asp:ListItem Value="2" Text="Customer" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="2048" Text="Customer &amp; CC Others To Notify" /><asp:ListItem Value="1024" Text="Assignee &amp; CC Others To Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /></asp:CheckBoxList>
<asp:Label ID="uxLabel_CanceledNotification" runat="server" Text="Canceled Notification:" />
<asp:CheckBoxList ID="uxCheckBoxList_Cancelled" runat="server"><asp:ListItem Value="2" Text="Customer" /><asp:ListItem Value="4" Text="Assignee (via email)" /><asp:ListItem Value="2048" Text="Customer &amp; CC Others To Notify" /><asp:ListItem Value="1024" Text="Assignee &amp; CC Others To Notify" /><asp:ListItem Value="4096" Text="Others To Notify" /><asp:ListItem Value="2097152" Text="Requested By" /><asp:ListItem Value="4194304" Text="Recipient" /><asp:ListItem Value="8388608" Text="Bill To" /><asp:ListItem Value="16777216" Text="Vendor" /></asp:CheckBoxList>
</asp:Panel>
<asp:Panel ID="uxPanel_SelectionSummary" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewApprovers" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Approvers" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_ApproversGrid" runat="server">
<asp:LinkButton ID="uxLinkButton_ShowAddApprovers" runat="server" OnClick="uxLinkButton_ShowAddApprovers_Click" Text="Show Add Approvers" />
<asp:LinkButton ID="uxLinkButton_RemoveApprovers" runat="server" OnClick="uxLinkButton_RemoveApprovers_Click" Text="Remove Approvers" />
<asp:Panel ID="Panel1" runat="server">
<fw:FenvoliaGridView ID="uxGridView_Approvers" runat="server" DataSourceID="uxObjectDataSource_Approvers" RowSelectorDataKeyName="EntityGuid" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" OnRowCreated="uxGridView_Approvers_RowCreated" OnRowUpdating="uxGridView_Approvers_RowUpdating">
<Columns>
<asp:TemplateField HeaderText="Order" SortExpression="Sequence"><ItemTemplate><asp:DropDownList ID="uxDropDownList_Order" runat="server" DataSource='<%# System.Linq.Enumerable.Range(1, ((System.Collections.ICollection)uxObjectDataSource_Approvers.Select()).Count) %>' SelectedValue='<%# Bind("Sequence") %>' AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Order_SelectedIndexChanged" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Approver" SortExpression="EntityDisplayName"><ItemTemplate><asp:Label ID="uxLabel_NameItemTemplate" runat="server" Text='<%# Eval("EntityDisplayName") %>' /><asp:LinkButton ID="uxLinkButton_NameItemTemplate_SelectCommand" runat="server" CommandName="Select" Text='<%# Eval("EntityDisplayName") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Approvers" runat="server" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ApprovalManagement.ApprovalCyclePage" SelectMethod="Select" UpdateMethod="Update" SortParameterName="sortExpression" OnSelecting="uxObjectDataSource_Approvers_Selecting" />
</asp:Panel>
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_AddApprovers" runat="server" Visible="false">
<uc:CustomerAndRepSelect ID="uxSelectApprovers" runat="server" MultipleSelect="true" SearchSettingsCookieName="ApproverSearchSettings" />
</asp:PlaceHolder>
</telerik:RadPageView></telerik:RadMultiPage>
<asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_StandardButtons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" Text="Save" OnClick="uxButton_Save_OnClick" />
<asp:PlaceHolder ID="uxPlaceHolder_DeleteButton" runat="server">
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
<ajax:ConfirmButtonExtender ID="uxConfirmButtonExtender_Delete" runat="server" TargetControlID="uxButton_Delete" />
</asp:PlaceHolder>
<asp:Button ID="uxButton_Cancel" runat="server" CausesValidation="false" OnClick="uxButton_Cancel_Click" Text="Cancel" />
</asp:Panel>
<asp:Panel ID="uxPanel_AddApproverButtons" runat="server" Visible="false">
<asp:Button ID="uxButton_AddApporvers" runat="server" OnClick="uxButton_AddApporvers_Click" Text="Add Approvers" />
<asp:Button ID="uxButton_CancelAddApprovers" runat="server" OnClick="uxButton_CancelAddApporvers_Click" Text="Cancel Add Approvers" />
</asp:Panel>
<asp:HiddenField ID="uxHiddenField_IsDisabledEudOk" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsEudAccesGrantOk" runat="server" />
<asp:Button ID="uxButton_TabAction" runat="server" OnClick="uxButton_TabAction_Click" Text="Tab Action" style="display:none" />
<script type="text/javascript">
// The approvers' grid (Panel1) fills the window down to the page's buttons and scrolls its rows;
// ApprovalCyclePage.aspx.cs runs this when the grid is shown again or rebound (approvers added or
// removed, the add view closed).
function adjustApproversSize() {
	var grid = document.querySelector('[id$="_Panel1"]'), buttons = document.querySelector('[id$="_uxPanel_StandardButtons"]');
	if (!grid) { return; }
	var height = window.innerHeight - grid.getBoundingClientRect().top - (buttons ? buttons.offsetHeight : 0) - 20;
	grid.style.height = Math.max(height, 100) + 'px';
	grid.style.overflow = 'auto';
}
</script>
</asp:Content>
