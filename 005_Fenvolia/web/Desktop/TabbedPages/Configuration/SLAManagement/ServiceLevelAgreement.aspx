<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement.ServiceLevelAgreementPage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Service Level Agreement Page" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip_Main" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Basics" PageViewID="uxPageViewBasics" /><telerik:RadTab Text="Incident Notifications" PageViewID="uxPageViewIncidentNotifications" /><telerik:RadTab Text="Incident Auto-Reassignment" PageViewID="uxPageViewIncidentAutoReassignment" style="display:none" /><telerik:RadTab Text="Incident Increment Priority" PageViewID="uxPageViewIncidentIncrementPriority" style="display:none" /><telerik:RadTab Text="Incident Closure" PageViewID="uxPageViewIncidentClosure" /><telerik:RadTab Text="Incident Acknowledgment" PageViewID="uxPageViewIncidentAcknowledgment" /><telerik:RadTab Text="Incident Approvals" PageViewID="uxPageViewIncidentApprovals" style="display:none" /><telerik:RadTab Text="Change Notifications" PageViewID="uxPageViewChangeNotifications" /><telerik:RadTab Text="Change Auto-Reassignment" PageViewID="uxPageViewChangeAutoReassignment" style="display:none" /><telerik:RadTab Text="Change Increment Priority" PageViewID="uxPageViewChangeIncrementPriority" style="display:none" /><telerik:RadTab Text="Change Approvals" PageViewID="uxPageViewChangeApprovals" style="display:none" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewBasics" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewChangeNotifications" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewChangeAutoReassignment" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:Label ID="lblName" runat="server" Text="Name:" />
<asp:TextBox ID="txtName" runat="server" />
<asp:CheckBox ID="cbIsDefault" runat="server" Text="Is Default" />
<asp:CheckBox ID="cbIsChangeDefault" runat="server" Text="Is Change Default" />
<asp:Label ID="Label1" runat="server" Text="Require Approvals:" />
<asp:CheckBox ID="uxCheckBox_IncidentRequireApprovals" runat="server" Text="Incident Require Approvals" />
<asp:CheckBox ID="uxCheckBox_ChangeRequireApprovals" runat="server" Text="Change Require Approvals" />
<asp:Label ID="lblEscalationType" runat="server" Text="Escalation Type:" />
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="0">None</asp:ListItem><asp:ListItem Value="1">Reassignment</asp:ListItem><asp:ListItem Value="2">Increment Priority</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblAutoReassignRoutingType" runat="server" Text="Auto Reassign Routing Type:" />
<asp:RadioButtonList ID="rbAutoReassignRoutingType" runat="server"><asp:ListItem Value="1">Skills Based</asp:ListItem><asp:ListItem Value="2">Group Based</asp:ListItem><asp:ListItem Value="3" Selected="True">Location By Skill Based</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblDaysEnabled" runat="server" Text="Days Enabled:" />
<input type="checkbox" id="chkSunEnabled" runat="server" value="1" />Sunday
<telerik:RadTimePicker ID="uxdp_SundayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_SundayEndTime" runat="server" />
<telerik:RadTimeView ID="uxrc_SharedTimeView" runat="server" />
<input type="checkbox" id="chkMonEnabled" runat="server" value="2" />Monday
<telerik:RadTimePicker ID="uxdp_MondayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_MondayEndTime" runat="server" />
<input type="checkbox" id="chkTueEnabled" runat="server" value="4" />Tuesday
<telerik:RadTimePicker ID="uxdp_TuesdayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_TuesdayEndTime" runat="server" />
<input type="checkbox" id="chkWedEnabled" runat="server" value="8" />Wednesday
<telerik:RadTimePicker ID="uxdp_WednesdayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_WednesdayEndTime" runat="server" />
<input type="checkbox" id="chkThuEnabled" runat="server" value="16" />Thursday
<telerik:RadTimePicker ID="uxdp_ThursdayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_ThursdayEndTime" runat="server" />
<input type="checkbox" id="chkFriEnabled" runat="server" value="32" />Friday
<telerik:RadTimePicker ID="uxdp_FridayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_FridayEndTime" runat="server" />
<input type="checkbox" id="chkSatEnabled" runat="server" value="64" />Saturday
<telerik:RadTimePicker ID="uxdp_SaturdayStartTime" runat="server" />
<telerik:RadTimePicker ID="uxdp_SaturdayEndTime" runat="server" />
<asp:Label ID="lblBlockedDates" runat="server" Text="Blocked Dates:" />
<asp:ListBox ID="lstBlockDates" runat="server" />
<asp:UpdatePanel ID="uxPanel_Calendar" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadCalendar ID="BlockedDatesCalendar" runat="server" />
<asp:UpdatePanel ID="UpdatePanel_Notifications" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_ViewSingle" runat="server" OnClick="uxLinkButton_ViewSingle_Click" Text="View Single" />
<asp:LinkButton ID="uxLinkButton_ViewAll" runat="server" OnClick="uxLinkButton_ViewAll_Click" Text="View All" />
<asp:LinkButton ID="uxLinkButton_ViewSummary" runat="server" Text="View Summary" />
<asp:Panel ID="uxPanel_ViewSingle" runat="server" />
<asp:Label ID="uxLabel_Events" runat="server" Text="Events:" />
<asp:DropDownList ID="uxDropDownList_Events" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_Creation" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_CustomerCreation" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_AddWorkHistory" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_Reassignment" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_Resolve" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ScheduledImpDateWarning" runat="server" />
<asp:Label ID="uxLabel_ScheduledImpDateWarningInterval" runat="server" Text="Scheduled Implementation Date Warning Interval:" />
<asp:TextBox ID="uxTextBox_ScheduledImpDateWarningInterval" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledImpDateWarning" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledImpDate" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ReviewDateWarning" runat="server" />
<asp:Label ID="uxLabel_ReviewDateWarningInterval" runat="server" Text="Review Date Warning Interval:" />
<asp:TextBox ID="uxTextBox_ReviewDateWarningInterval" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ReviewDateWarning" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ReviewDate" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_DueDateWarning" runat="server" />
<asp:Label ID="uxLabel_DueDateWarningInterval" runat="server" Text="Due Date Warning Interval:" />
<asp:TextBox ID="uxTextBox_DueDateWarningInterval" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_DueDateWarning" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_DueDate" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ResultsRecorded" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledChangeOpening" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledChangeOpeningWarning" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledChangeGenerated" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_AddCustomerWorkHistory" runat="server" />
<asp:Panel ID="uxPanel_ViewAll" runat="server" />
<asp:Label ID="uxLabel_InitialChangeSave" runat="server" Text="Initial Change Save:" />
<asp:CheckBoxList ID="uxCheckBoxList_Creation1" runat="server" />
<asp:Label ID="uxLabel_ChangeCustomerCreation" runat="server" Text="Change Customer Creation:" />
<asp:CheckBoxList ID="uxCheckBoxList_CustomerCreation1" runat="server" />
<asp:Label ID="uxLabel_ChangeWorkHistoryAdded" runat="server" Text="Change Work History Added:" />
<asp:CheckBoxList ID="uxCheckBoxList_AddWorkHistory1" runat="server" />
<asp:Label ID="uxLabel_ChangeCustomerWorkHistoryAdded" runat="server" Text="Change Customer Work History Added:" />
<asp:CheckBoxList ID="uxCheckBoxList_AddCustomerWorkHistory1" runat="server" />
<asp:Label ID="uxLabel_ChangeRoute" runat="server" Text="Change Route:" />
<asp:CheckBoxList ID="uxCheckBoxList_Reassignment1" runat="server" />
<asp:Label ID="uxLabel_ChangeClosure" runat="server" Text="Change Closure:" />
<asp:CheckBoxList ID="uxCheckBoxList_Resolve1" runat="server" />
<asp:Label ID="uxLabel_ResultsRecordedViewAll" runat="server" Text="Results Recorded:" />
<asp:CheckBoxList ID="uxCheckBoxList_ResultsRecorded1" runat="server" />
<asp:Label ID="uxLabel_ScheduledImpDateWarningViewAll" runat="server" Text="Scheduled Implementation Date Warning" />
<asp:Label ID="uxLabel_ScheduledImpDateWarningInterval1" runat="server" Text="Scheduled Implementation Date Warning Interval:" />
<asp:TextBox ID="uxTextBox_ScheduledImpDateWarningInterval1" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledImpDateWarning1" runat="server" />
<asp:Label ID="uxLabel_ScheduledImpDateViewAll" runat="server" Text="Scheduled Implementation Date:" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledImpDate1" runat="server" />
<asp:Label ID="uxLabel_ReviewDateWarningViewAll" runat="server" Text="Review Date Warning" />
<asp:Label ID="uxLabel_ReviewDateWarningInterval1" runat="server" Text="Review Date Warning Interval:" />
<asp:TextBox ID="uxTextBox_ReviewDateWarningInterval1" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ReviewDateWarning1" runat="server" />
<asp:Label ID="uxLabel_ReviewDateViewAll" runat="server" Text="Review Date:" />
<asp:CheckBoxList ID="uxCheckBoxList_ReviewDate1" runat="server" />
<asp:Label ID="uxLabel_DueDateWarningViewAll" runat="server" Text="Due Date Warning" />
<asp:Label ID="uxLabel_DueDateWarningInterval1" runat="server" Text="Due Date Warning Interval:" />
<asp:TextBox ID="uxTextBox_DueDateWarningInterval1" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_DueDateWarning1" runat="server" />
<asp:Label ID="uxLabel_DueDateViewAll" runat="server" Text="Due Date:" />
<asp:CheckBoxList ID="uxCheckBoxList_DueDate1" runat="server" />
<asp:Label ID="Label12" runat="server" Text="Scheduled Change Opening:" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledChangeOpening1" runat="server" />
<asp:Label ID="Label13" runat="server" Text="Scheduled Change Opening Warning:" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledChangeOpeningWarning1" runat="server" />
<asp:Label ID="Label15" runat="server" Text="Scheduled Change Generated:" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledChangeGenerated1" runat="server" />
<asp:Panel ID="uxPanel_SelectionSummary" runat="server" />
<asp:Label ID="uxLabel_CreationSummary" runat="server" Text="Creation:" />
<asp:Label ID="uxLabel_CreationSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_CustomerCreationSummary" runat="server" Text="Customer Creation:" />
<asp:Label ID="uxLabel_CustomerCreationSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_AddWorkHistorySummary" runat="server" Text="Add Work History:" />
<asp:Label ID="uxLabel_AddWorkHistorySelectionSummary" runat="server" />
<asp:Label ID="uxLabel_AddCustomerWorkHistorySummary" runat="server" Text="Add Customer Work History:" />
<asp:Label ID="uxLabel_AddCustomerWorkHistorySelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ReassignmentSummary" runat="server" Text="Reassignment:" />
<asp:Label ID="uxLabel_ReassignmentSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ClosedSummary" runat="server" Text="Closed:" />
<asp:Label ID="uxLabel_ClosedSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ScheduledImpDateWarningSummary" runat="server" Text="Scheduled Implementation Date Warning:" />
<asp:Label ID="uxLabel_ScheduledImpDateWarningSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ScheduledImpDateSummary" runat="server" Text="Scheduled Implementation Date:" />
<asp:Label ID="uxLabel_ScheduledImpDateSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ReviewDateWarningSummary" runat="server" Text="Review Date Warning:" />
<asp:Label ID="uxLabel_ReviewDateWarningSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ReviewDateSummary" runat="server" Text="Review Date:" />
<asp:Label ID="uxLabel_ReviewDateSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_DueDateWarningSummary" runat="server" Text="Due Date Warning:" />
<asp:Label ID="uxLabel_DueDateWarningSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_DueDateSummary" runat="server" Text="Due Date:" />
<asp:Label ID="uxLabel_DueDateSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ResultsRecordedSummary" runat="server" Text="Results Recorded:" />
<asp:Label ID="uxLabel_ResultsRecordedSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ScheduledChangeOpeningSummary" runat="server" Text="Scheduled Change Opening:" />
<asp:Label ID="uxLabel_ScheduledChangeOpeningSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ScheduledChangeOpeningWarningSummary" runat="server" Text="Scheduled Change Opening Warning:" />
<asp:Label ID="uxLabel_ScheduledChangeOpeningWarningSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_ScheduledChangeGeneratedSummary" runat="server" Text="Scheduled Change Generated:" />
<asp:Label ID="uxLabel_ScheduledChangeGeneratedSelectionSummary" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip_ChangeAutoReassignment" runat="server" MultiPageID="uxRadMultiPage_ChangeAutoReassignment" SelectedIndex="0"><Tabs><telerik:RadTab Text="Level 1" PageViewID="uxPageView_ChangeAutoReassign1" /><telerik:RadTab Text="Level 2" PageViewID="uxPageView_ChangeAutoReassign2" /><telerik:RadTab Text="Level 3" PageViewID="uxPageView_ChangeAutoReassign3" /><telerik:RadTab Text="Level 4" PageViewID="uxPageView_ChangeAutoReassign4" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage_ChangeAutoReassignment" runat="server"><telerik:RadPageView ID="uxPageView_ChangeAutoReassign1" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_ChangeAutoReassign2" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_ChangeAutoReassign3" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_ChangeAutoReassign4" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewChangeIncrementPriority" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:Label ID="lblImplementChangeReassign1SLA" runat="server" Text="Implement Change Reassign 1 SLA:" />
<asp:RadioButtonList ID="rbImplementChangeReassign1SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangeReassign1TimeLimit" runat="server" Text="Change Reassign 1 Time Limit:" />
<telerik:RadNumericTextBox ID="txtChangeReassign1TimeLimit" runat="server" />
<asp:Label ID="lblChangeReassign1Notify" runat="server" Text="Change Reassign 1 Notify:" />
<asp:ListBox ID="lbChangeReassign1Notify" runat="server" />
<asp:Label ID="lblEnableChangeReassign1Warning" runat="server" Text="Enable Change Reassign 1 Warning:" />
<asp:RadioButtonList ID="rbEnableChangeReassign1Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangeReassign1WarningInterval" runat="server" Text="Change Reassign 1 Warning Interval:" />
<telerik:RadNumericTextBox ID="txtChangeReassign1WarningInterval" runat="server" />
<asp:Label ID="lblChangeReassign1WarningNotify" runat="server" Text="Change Reassign 1 Warning Notify:" />
<asp:ListBox ID="lbChangeReassign1WarningNotify" runat="server" />
<asp:Label ID="lblImplementChangeReassign2SLA" runat="server" Text="Implement Change Reassign 2 SLA:" />
<asp:RadioButtonList ID="rbImplementChangeReassign2SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangeReassign2TimeLimit" runat="server" Text="Change Reassign 2 Time Limit:" />
<telerik:RadNumericTextBox ID="txtChangeReassign2TimeLimit" runat="server" />
<asp:Label ID="lblChangeReassign2Notify" runat="server" Text="Change Reassign 2 Notify:" />
<asp:ListBox ID="lbChangeReassign2Notify" runat="server" />
<asp:Label ID="lblEnableChangeReassign2Warning" runat="server" Text="Enable Change Reassign 2 Warning:" />
<asp:RadioButtonList ID="rbEnableChangeReassign2Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangeReassign2WarningInterval" runat="server" Text="Change Reassign 2 Warning Interval:" />
<telerik:RadNumericTextBox ID="txtChangeReassign2WarningInterval" runat="server" />
<asp:Label ID="lblChangeReassign2WarningNotify" runat="server" Text="Change Reassign 2 Warning Notify:" />
<asp:ListBox ID="lbChangeReassign2WarningNotify" runat="server" />
<asp:Label ID="lblImplementChangeReassign3SLA" runat="server" Text="Implement Change Reassign 3 SLA:" />
<asp:RadioButtonList ID="rbImplementChangeReassign3SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangeReassign3TimeLimit" runat="server" Text="Change Reassign 3 Time Limit:" />
<telerik:RadNumericTextBox ID="txtChangeReassign3TimeLimit" runat="server" />
<asp:Label ID="lblChangeReassign3Notify" runat="server" Text="Change Reassign 3 Notify:" />
<asp:ListBox ID="lbChangeReassign3Notify" runat="server" />
<asp:Label ID="lblEnableChangeReassign3Warning" runat="server" Text="Enable Change Reassign 3 Warning:" />
<asp:RadioButtonList ID="rbEnableChangeReassign3Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangeReassign3WarningInterval" runat="server" Text="Change Reassign 3 Warning Interval:" />
<telerik:RadNumericTextBox ID="txtChangeReassign3WarningInterval" runat="server" />
<asp:Label ID="lblChangeReassign3WarningNotify" runat="server" Text="Change Reassign 3 Warning Notify:" />
<asp:ListBox ID="lbChangeReassign3WarningNotify" runat="server" />
<asp:Label ID="lblImplementChangeReassign4SLA" runat="server" Text="Implement Change Reassign 4 SLA:" />
<asp:RadioButtonList ID="rbImplementChangeReassign4SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangeReassign4TimeLimit" runat="server" Text="Change Reassign 4 Time Limit:" />
<telerik:RadNumericTextBox ID="txtChangeReassign4TimeLimit" runat="server" />
<asp:Label ID="lblChangeReassign4Notify" runat="server" Text="Change Reassign 4 Notify:" />
<asp:ListBox ID="lbChangeReassign4Notify" runat="server" />
<asp:Label ID="lblEnableChangeReassign4Warning" runat="server" Text="Enable Change Reassign 4 Warning:" />
<asp:RadioButtonList ID="rbEnableChangeReassign4Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangeReassign4WarningInterval" runat="server" Text="Change Reassign 4 Warning Interval:" />
<telerik:RadNumericTextBox ID="txtChangeReassign4WarningInterval" runat="server" />
<asp:Label ID="lblChangeReassign4WarningNotify" runat="server" Text="Change Reassign 4 Warning Notify:" />
<asp:ListBox ID="lbChangeReassign4WarningNotify" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip_ChangeIncrementPriority" runat="server" MultiPageID="uxRadMultiPage_ChangeIncrementPriority" SelectedIndex="0"><Tabs><telerik:RadTab Text="Low" PageViewID="uxPageView_ChangePriorityLow" /><telerik:RadTab Text="Medium" PageViewID="uxPageView_ChangePriorityMedium" /><telerik:RadTab Text="High" PageViewID="uxPageView_ChangePriorityHigh" /><telerik:RadTab Text="Emergency" PageViewID="uxPageView_ChangePriorityEmergency" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage_ChangeIncrementPriority" runat="server"><telerik:RadPageView ID="uxPageView_ChangePriorityLow" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_ChangePriorityMedium" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_ChangePriorityHigh" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_ChangePriorityEmergency" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewIncidentNotifications" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewIncidentAutoReassignment" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:Label ID="lblImplementChangePriority1SLA" runat="server" Text="Implement Change Low Priority SLA:" />
<asp:RadioButtonList ID="rbImplementChangePriority1SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangePriority1TimeLimit" runat="server" Text="Change Low Priority Time Limit:" />
<telerik:RadNumericTextBox ID="txtChangePriority1TimeLimit" runat="server" />
<asp:Label ID="lblChangePriority1Notify" runat="server" Text="Change Low Priority Notify:" />
<asp:ListBox ID="lbChangePriority1Notify" runat="server" />
<asp:Label ID="lblEnableChangePriority1Warning" runat="server" Text="Enable Change Low Priority Warning:" />
<asp:RadioButtonList ID="rbEnableChangePriority1Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangePriority1WarningInterval" runat="server" Text="Change Low Priority Warning Interval:" />
<telerik:RadNumericTextBox ID="txtChangePriority1WarningInterval" runat="server" />
<asp:Label ID="lblChangePriority1WarningNotify" runat="server" Text="Change Low Priority Warning Notify:" />
<asp:ListBox ID="lbChangePriority1WarningNotify" runat="server" />
<asp:Label ID="lblImplementChangePriority2SLA" runat="server" Text="Implement Change Medium Priority SLA:" />
<asp:RadioButtonList ID="rbImplementChangePriority2SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangePriority2TimeLimit" runat="server" Text="Change Medium Priority Time Limit:" />
<telerik:RadNumericTextBox ID="txtChangePriority2TimeLimit" runat="server" />
<asp:Label ID="lblChangePriority2Notify" runat="server" Text="Change Medium Priority Notify:" />
<asp:ListBox ID="lbChangePriority2Notify" runat="server" />
<asp:Label ID="lblEnableChangePriority2Warning" runat="server" Text="Enable Change Medium Priority Warning:" />
<asp:RadioButtonList ID="rbEnableChangePriority2Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangePriority2WarningInterval" runat="server" Text="Change Medium Priority Warning Interval:" />
<telerik:RadNumericTextBox ID="txtChangePriority2WarningInterval" runat="server" />
<asp:Label ID="lblChangePriority2WarningNotify" runat="server" Text="Change Medium Priority Warning Notify:" />
<asp:ListBox ID="lbChangePriority2WarningNotify" runat="server" />
<asp:Label ID="lblImplementChangePriority3SLA" runat="server" Text="Implement Change High Priority SLA:" />
<asp:RadioButtonList ID="rbImplementChangePriority3SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangePriority3TimeLimit" runat="server" Text="Change High Priority Time Limit:" />
<telerik:RadNumericTextBox ID="txtChangePriority3TimeLimit" runat="server" />
<asp:Label ID="lblChangePriority3Notify" runat="server" Text="Change High Priority Notify:" />
<asp:ListBox ID="lbChangePriority3Notify" runat="server" />
<asp:Label ID="lblEnableChangePriority3Warning" runat="server" Text="Enable Change High Priority Warning:" />
<asp:RadioButtonList ID="rbEnableChangePriority3Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangePriority3WarningInterval" runat="server" Text="Change High Priority Warning Interval:" />
<telerik:RadNumericTextBox ID="txtChangePriority3WarningInterval" runat="server" />
<asp:Label ID="lblChangePriority3WarningNotify" runat="server" Text="Change High Priority Warning Notify:" />
<asp:ListBox ID="lbChangePriority3WarningNotify" runat="server" />
<asp:Label ID="lblChangeMaxStamps" runat="server" Text="Change Max Stamps:" />
<asp:TextBox ID="txtChangeMaxStamps" runat="server" />
<asp:Label ID="lblImplementChangePriority4SLA" runat="server" Text="Implement Change Emergency Priority SLA:" />
<asp:RadioButtonList ID="rbImplementChangePriority4SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangePriority4TimeLimit" runat="server" Text="Change Emergency Priority Time Limit:" />
<telerik:RadNumericTextBox ID="txtChangePriority4TimeLimit" runat="server" />
<asp:Label ID="lblChangePriority4Notify" runat="server" Text="Change Emergency Priority Notify:" />
<asp:ListBox ID="lbChangePriority4Notify" runat="server" />
<asp:Label ID="lblEnableChangePriority4Warning" runat="server" Text="Enable Change Emergency Priority Warning:" />
<asp:RadioButtonList ID="rbEnableChangePriority4Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblChangePriority4WarningInterval" runat="server" Text="Change Emergency Priority Warning Interval:" />
<telerik:RadNumericTextBox ID="txtChangePriority4WarningInterval" runat="server" />
<asp:Label ID="lblChangePriority4WarningNotify" runat="server" Text="Change Emergency Priority Warning Notify:" />
<asp:ListBox ID="lbChangePriority4WarningNotify" runat="server" />
<asp:UpdatePanel ID="UpdatePanel_IncidentNotifications" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_IncidentViewSingle" runat="server" Text="Incident View Single" />
<asp:LinkButton ID="uxLinkButton_IncidentViewAll" runat="server" Text="Incident View All" />
<asp:LinkButton ID="uxLinkButton_IncidentViewSummary" runat="server" Text="Incident View Summary" />
<asp:Panel ID="uxPanel_IncidentViewSingle" runat="server" />
<asp:Label ID="Label8" runat="server" Text="Events:" />
<asp:DropDownList ID="uxDropDownList_IncidentEvents" runat="server"><asp:ListItem Value="5">Work History Save</asp:ListItem></asp:DropDownList>
<asp:CheckBoxList ID="uxCheckBoxList_IncidentCreation" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentCustomerCreation" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentEmailCreation" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentReopen" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentRoute" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentWorkHistorySave" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledTicketOpening" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledTicketOpeningWarning" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledTicketGenerated" runat="server" />
<asp:Panel ID="uxPanel_IncidentViewAll" runat="server" />
<asp:Label ID="Label9" runat="server" Text="Incident Creation:" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentCreation1" runat="server" />
<asp:Label ID="uxLabel_CustomerCreation" runat="server" Text="Customer Creation:" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentCustomerCreation1" runat="server" />
<asp:Label ID="Label10" runat="server" Text="Incident Email Creation:" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentEmailCreation1" runat="server" />
<asp:Label ID="Label11" runat="server" Text="Incident Reopen:" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentReopen1" runat="server" />
<asp:Label ID="Label14" runat="server" Text="Incident Route:" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentRoute1" runat="server" />
<asp:Label ID="uxLabel_WorkHistorySave" runat="server" Text="Work History Save:" />
<asp:CheckBoxList ID="uxCheckBoxList_IncidentWorkHistorySave1" runat="server" />
<asp:Label ID="uxLabel_ScheduledTicketOpening" runat="server" Text="Scheduled Ticket Opening:" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledTicketOpening1" runat="server" />
<asp:Label ID="uxLabel_ScheduledTicketOpeningWarning" runat="server" Text="Scheduled Ticket Opening Warning:" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledTicketOpeningWarning1" runat="server" />
<asp:Label ID="uxLabel_ScheduledTicketGenerated" runat="server" Text="Scheduled Ticket Generated:" />
<asp:CheckBoxList ID="uxCheckBoxList_ScheduledTicketGenerated1" runat="server" />
<asp:Panel ID="uxPanel_IncidentSelectionSummary" runat="server" />
<asp:Label ID="uxLabel_IncidentCreationSummary" runat="server" Text="Incident Creation:" />
<asp:Label ID="uxLabel_IncidentCreationSelectionSummary" runat="server" Text="No recipients selected." />
<asp:Label ID="uxLabel_IncidentCustomerCreationSummary" runat="server" Text="Incident Customer Creation:" />
<asp:Label ID="uxLabel_IncidentCustomerCreationSelectionSummary" runat="server" Text="No recipients selected." />
<asp:Label ID="uxLabel_IncidentEmailCreationSummary" runat="server" Text="Incident Email Creation:" />
<asp:Label ID="uxLabel_IncidentEmailCreationSelectionSummary" runat="server" Text="No recipients selected." />
<asp:Label ID="uxLabel_IncidentReopenSummary" runat="server" Text="Incident Reopen:" />
<asp:Label ID="uxLabel_IncidentReopenSelectionSummary" runat="server" Text="No recipients selected." />
<asp:Label ID="uxLabel_IncidentRouteSummary" runat="server" Text="Incident Route:" />
<asp:Label ID="uxLabel_IncidentRouteSelectionSummary" runat="server" Text="No recipients selected." />
<asp:PlaceHolder ID="uxPlaceHolder_CustomerWorkHistorySummary" runat="server">
<asp:Label ID="uxLabel_IncidentWorkHistorySaveSummary" runat="server" Text="Incident Work History Save:" />
<asp:Label ID="uxLabel_IncidentWorkHistorySaveSelectionSummary" runat="server" Text="No recipients selected." />
</asp:PlaceHolder>
<asp:Label ID="uxLabel_ScheduledTicketOpeningSummary" runat="server" Text="Scheduled Ticket Opening:" />
<asp:Label ID="uxLabel_ScheduledTicketOpeningSelectionSummary" runat="server" Text="No recipients selected." />
<asp:Label ID="uxLabel_ScheduledTicketOpeningWarningSummary" runat="server" Text="Scheduled Ticket Opening Warning:" />
<asp:Label ID="uxLabel_ScheduledTicketOpeningWarningSelectionSummary" runat="server" Text="No recipients selected." />
<asp:Label ID="uxLabel_ScheduledTicketGeneratedSummary" runat="server" Text="Scheduled Ticket Generated:" />
<asp:Label ID="uxLabel_ScheduledTicketGeneratedSelectionSummary" runat="server" Text="No recipients selected." />
<telerik:RadTabStrip ID="uxRadTabStrip_AutoReassignment" runat="server" MultiPageID="uxRadMultiPage_AutoReassignment" SelectedIndex="0"><Tabs><telerik:RadTab Text="Level 1" PageViewID="uxPageView_AutoReassign1" /><telerik:RadTab Text="Level 2" PageViewID="uxPageView_AutoReassign2" /><telerik:RadTab Text="Level 3" PageViewID="uxPageView_AutoReassign3" /><telerik:RadTab Text="Level 4" PageViewID="uxPageView_AutoReassign4" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage_AutoReassignment" runat="server"><telerik:RadPageView ID="uxPageView_AutoReassign1" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_AutoReassign2" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_AutoReassign3" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_AutoReassign4" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewIncidentIncrementPriority" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:Label ID="lblImplementReassign1SLA" runat="server" Text="Implement Reassign 1 SLA:" />
<asp:RadioButtonList ID="rbImplementReassign1SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblReassign1TimeLimit" runat="server" Text="Reassign 1 Time Limit:" />
<telerik:RadNumericTextBox ID="txtReassign1TimeLimit" runat="server" />
<asp:Label ID="lblReassign1Notify" runat="server" Text="Reassign 1 Notify:" />
<asp:ListBox ID="lbReassign1Notify" runat="server" />
<asp:Label ID="lblEnableReassign1Warning" runat="server" Text="Enable Reassign 1 Warning:" />
<asp:RadioButtonList ID="rbEnableReassign1Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblReassign1WarningInterval" runat="server" Text="Reassign 1 Warning Interval:" />
<telerik:RadNumericTextBox ID="txtReassign1WarningInterval" runat="server" />
<asp:Label ID="lblReassign1WarningNotify" runat="server" Text="Reassign 1 Warning Notify:" />
<asp:ListBox ID="lbReassign1WarningNotify" runat="server" />
<asp:Label ID="lblImplementReassign2SLA" runat="server" Text="Implement Reassign 2 SLA:" />
<asp:RadioButtonList ID="rbImplementReassign2SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblReassign2TimeLimit" runat="server" Text="Reassign 2 Time Limit:" />
<telerik:RadNumericTextBox ID="txtReassign2TimeLimit" runat="server" />
<asp:Label ID="lblReassign2Notify" runat="server" Text="Reassign 2 Notify:" />
<asp:ListBox ID="lbReassign2Notify" runat="server" />
<asp:Label ID="lblEnableReassign2Warning" runat="server" Text="Enable Reassign 2 Warning:" />
<asp:RadioButtonList ID="rbEnableReassign2Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblReassign2WarningInterval" runat="server" Text="Reassign 2 Warning Interval:" />
<telerik:RadNumericTextBox ID="txtReassign2WarningInterval" runat="server" />
<asp:Label ID="lblReassign2WarningNotify" runat="server" Text="Reassign 2 Warning Notify:" />
<asp:ListBox ID="lbReassign2WarningNotify" runat="server" />
<asp:Label ID="lblImplementReassign3SLA" runat="server" Text="Implement Reassign 3 SLA:" />
<asp:RadioButtonList ID="rbImplementReassign3SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblReassign3TimeLimit" runat="server" Text="Reassign 3 Time Limit:" />
<telerik:RadNumericTextBox ID="txtReassign3TimeLimit" runat="server" />
<asp:Label ID="lblReassign3Notify" runat="server" Text="Reassign 3 Notify:" />
<asp:ListBox ID="lbReassign3Notify" runat="server" />
<asp:Label ID="lblEnableReassign3Warning" runat="server" Text="Enable Reassign 3 Warning:" />
<asp:RadioButtonList ID="rbEnableReassign3Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblReassign3WarningInterval" runat="server" Text="Reassign 3 Warning Interval:" />
<telerik:RadNumericTextBox ID="txtReassign3WarningInterval" runat="server" />
<asp:Label ID="lblReassign3WarningNotify" runat="server" Text="Reassign 3 Warning Notify:" />
<asp:ListBox ID="lbReassign3WarningNotify" runat="server" />
<asp:Label ID="lblImplementReassign4SLA" runat="server" Text="Implement Reassign 4 SLA:" />
<asp:RadioButtonList ID="rbImplementReassign4SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblReassign4TimeLimit" runat="server" Text="Reassign 4 Time Limit:" />
<telerik:RadNumericTextBox ID="txtReassign4TimeLimit" runat="server" />
<asp:Label ID="lblReassign4Notify" runat="server" Text="Reassign 4 Notify:" />
<asp:ListBox ID="lbReassign4Notify" runat="server" />
<asp:Label ID="lblEnableReassign4Warning" runat="server" Text="Enable Reassign 4 Warning:" />
<asp:RadioButtonList ID="rbEnableReassign4Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblReassign4WarningInterval" runat="server" Text="Reassign 4 Warning Interval:" />
<telerik:RadNumericTextBox ID="txtReassign4WarningInterval" runat="server" />
<asp:Label ID="lblReassign4WarningNotify" runat="server" Text="Reassign 4 Warning Notify:" />
<asp:ListBox ID="lbReassign4WarningNotify" runat="server" />
<telerik:RadTabStrip ID="uxRadTabStrip_IncrementPriority" runat="server" MultiPageID="uxRadMultiPage_IncrementPriority" SelectedIndex="0"><Tabs><telerik:RadTab Text="Low" PageViewID="uxPageView_PriorityLow" /><telerik:RadTab Text="Medium" PageViewID="uxPageView_PriorityMedium" /><telerik:RadTab Text="High" PageViewID="uxPageView_PriorityHigh" /><telerik:RadTab Text="Emergency" PageViewID="uxPageView_PriorityEmergency" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage_IncrementPriority" runat="server"><telerik:RadPageView ID="uxPageView_PriorityLow" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_PriorityMedium" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_PriorityHigh" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageView_PriorityEmergency" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewIncidentClosure" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewIncidentAcknowledgment" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewChangeApprovals" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewIncidentApprovals" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<asp:Label ID="lblImplementPriority1SLA" runat="server" Text="Implement Low Priority SLA:" />
<asp:RadioButtonList ID="rbImplementPriority1SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblPriority1TimeLimit" runat="server" Text="Low Priority Time Limit:" />
<telerik:RadNumericTextBox ID="txtPriority1TimeLimit" runat="server" />
<asp:Label ID="lblPriority1Notify" runat="server" Text="Low Priority Notify:" />
<asp:ListBox ID="lbPriority1Notify" runat="server" />
<asp:Label ID="lblEnablePriority1Warning" runat="server" Text="Enable Low Priority Warning:" />
<asp:RadioButtonList ID="rbEnablePriority1Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblPriority1WarningInterval" runat="server" Text="Low Priority Warning Interval:" />
<telerik:RadNumericTextBox ID="txtPriority1WarningInterval" runat="server" />
<asp:Label ID="lblPriority1WarningNotify" runat="server" Text="Low Priority Warning Notify:" />
<asp:ListBox ID="lbPriority1WarningNotify" runat="server" />
<asp:Label ID="lblImplementPriority2SLA" runat="server" Text="Implement Medium Priority SLA:" />
<asp:RadioButtonList ID="rbImplementPriority2SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblPriority2TimeLimit" runat="server" Text="Medium Priority Time Limit:" />
<telerik:RadNumericTextBox ID="txtPriority2TimeLimit" runat="server" />
<asp:Label ID="lblPriority2Notify" runat="server" Text="Medium Priority Notify:" />
<asp:ListBox ID="lbPriority2Notify" runat="server" />
<asp:Label ID="lblEnablePriority2Warning" runat="server" Text="Enable Medium Priority Warning:" />
<asp:RadioButtonList ID="rbEnablePriority2Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblPriority2WarningInterval" runat="server" Text="Medium Priority Warning Interval:" />
<telerik:RadNumericTextBox ID="txtPriority2WarningInterval" runat="server" />
<asp:Label ID="lblPriority2WarningNotify" runat="server" Text="Medium Priority Warning Notify:" />
<asp:ListBox ID="lbPriority2WarningNotify" runat="server" />
<asp:Label ID="lblImplementPriority3SLA" runat="server" Text="Implement High Priority SLA:" />
<asp:RadioButtonList ID="rbImplementPriority3SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblPriority3TimeLimit" runat="server" Text="High Priority Time Limit:" />
<telerik:RadNumericTextBox ID="txtPriority3TimeLimit" runat="server" />
<asp:Label ID="lblPriority3Notify" runat="server" Text="High Priority Notify:" />
<asp:ListBox ID="lbPriority3Notify" runat="server" />
<asp:Label ID="lblEnablePriority3Warning" runat="server" Text="Enable High Priority Warning:" />
<asp:RadioButtonList ID="rbEnablePriority3Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblPriority3WarningInterval" runat="server" Text="High Priority Warning Interval:" />
<telerik:RadNumericTextBox ID="txtPriority3WarningInterval" runat="server" />
<asp:Label ID="lblPriority3WarningNotify" runat="server" Text="High Priority Warning Notify:" />
<asp:ListBox ID="lbPriority3WarningNotify" runat="server" />
<asp:Label ID="lblMaxStamps" runat="server" Text="Max Stamps:" />
<asp:TextBox ID="txtMaxStamps" runat="server" />
<asp:Label ID="lblImplementPriority4SLA" runat="server" Text="Implement Emergency Priority SLA:" />
<asp:RadioButtonList ID="rbImplementPriority4SLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblPriority4TimeLimit" runat="server" Text="Emergency Priority Time Limit:" />
<telerik:RadNumericTextBox ID="txtPriority4TimeLimit" runat="server" />
<asp:Label ID="lblPriority4Notify" runat="server" Text="Emergency Priority Notify:" />
<asp:ListBox ID="lbPriority4Notify" runat="server" />
<asp:Label ID="lblEnablePriority4Warning" runat="server" Text="Enable Emergency Priority Warning:" />
<asp:RadioButtonList ID="rbEnablePriority4Warning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblPriority4WarningInterval" runat="server" Text="Emergency Priority Warning Interval:" />
<telerik:RadNumericTextBox ID="txtPriority4WarningInterval" runat="server" />
<asp:Label ID="lblPriority4WarningNotify" runat="server" Text="Emergency Priority Warning Notify:" />
<asp:ListBox ID="lbPriority4WarningNotify" runat="server" />
<asp:Label ID="lblIncidentCloseNotify" runat="server" Text="Incident Close Notify:" />
<asp:ListBox ID="lbIncidentClosedNotify" runat="server" />
<asp:Label ID="lblIncludeResInCustCloseEmail" runat="server" Text="Include Resolution In Customer Close Email:" />
<asp:RadioButtonList ID="rbIncludeResInCustCloseEmail" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0" Selected="True">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblImplementCloseSLA" runat="server" Text="Implement Close SLA:" />
<asp:RadioButtonList ID="rbImplementCloseSLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblCloseTimeLimit" runat="server" Text="Close Time Limit:" />
<telerik:RadNumericTextBox ID="txtCloseTimeLimit" runat="server" />
<asp:Label ID="lblCloseNotify" runat="server" Text="Close Notify:" />
<asp:ListBox ID="lbCloseNotify" runat="server" />
<asp:Label ID="lblEnableCloseWarning" runat="server" Text="Enable Close Warning:" />
<asp:RadioButtonList ID="rbEnableCloseWarning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblCloseWarningInterval" runat="server" Text="Close Warning Interval:" />
<telerik:RadNumericTextBox ID="txtCloseWarningInterval" runat="server" />
<asp:Label ID="lblCloseWarningNotify" runat="server" Text="Close Warning Notify:" />
<asp:ListBox ID="lbCloseWarningNotify" runat="server" />
<asp:Label ID="lblIncidentAcknowledgmentNotify" runat="server" Text="Incident Acknowledgment Notify:" />
<asp:ListBox ID="lbIncidentAcknowledgmentNotify" runat="server" />
<asp:Label ID="lblImplementAcknowledgmentSLA" runat="server" Text="Implement Acknowledgment SLA:" />
<asp:RadioButtonList ID="rbImplementAcknowledgmentSLA" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblAcknowledgmentTimeLimit" runat="server" Text="Acknowledgment Time Limit:" />
<telerik:RadNumericTextBox ID="txtAcknowledgmentTimeLimit" runat="server" />
<asp:Label ID="lblAcknowledgmentNotify" runat="server" Text="Acknowledgment Notify:" />
<asp:ListBox ID="lbAcknowledgmentNotify" runat="server" />
<asp:Label ID="lblEnableAcknowledgmentWarning" runat="server" Text="Enable Acknowledgment Warning:" />
<asp:RadioButtonList ID="rbEnableAcknowledgmentWarning" runat="server"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblAcknowledgmentWarningInterval" runat="server" Text="Acknowledgment Warning Interval:" />
<telerik:RadNumericTextBox ID="txtAcknowledgmentWarningInterval" runat="server" />
<asp:Label ID="lblAcknowledgmentWarningNotify" runat="server" Text="Acknowledgment Warning Notify:" />
<asp:ListBox ID="lbAcknowledgmentWarningNotify" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_ChangeApprovals" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_InitialChangeApprovalCycle" runat="server" Text="Initial Change Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_FirstChangeApprovalCycleToRun" runat="server" />
<asp:Panel ID="uxPanel_AssociatedChangeApprovalCycles" runat="server" />
<asp:Label ID="uxLabel_FirstChangeAssociatedApprovalCycle" runat="server" Text="First Change Associated Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_FirstConfiguredChangeApprovalCycleToRun" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_FirstConfiguredChangeApprovalCycleToRun_SelectedIndexChanged"><asp:ListItem Value="0">None</asp:ListItem><asp:ListItem Value="1">Cycle associated with customer</asp:ListItem><asp:ListItem Value="2">Cycle associated with company</asp:ListItem></asp:DropDownList>
<asp:Label ID="uxLabel_SecondChangeAssociatedApprovalCylce" runat="server" Text="Second Change Associated Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_SecondConfiguredChangeApprovalCycleToRun" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_SecondConfiguredChangeApprovalCycleToRun_SelectedIndexChanged" />
<table><tr id="uxTableRow_ThirdConfiguredChangeApprovalCycleToRun" runat="server"><td></td></tr></table>
<asp:Label ID="uxLabel_ThirdChangeAssociatedApprovalCylce" runat="server" Text="Third Change Associated Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_ThirdConfiguredChangeApprovalCycleToRun" runat="server" />
<asp:Label ID="uxLabel_ChangeApprovalCycleIfNoneRequired" runat="server" Text="Change Approval Cycle If None Required:" />
<asp:DropDownList ID="uxDropDownList_ChangeApprovalCycleToRunIfNoneConfigured" runat="server" />
<asp:Label ID="uxLabel_FinalChangeApprovalCycle" runat="server" Text="Final Change Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_LastChangeApprovalCycleToRun" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="Label2" runat="server" Text="Initial Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_FirstApprovalCycleToRun" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Label ID="Label3" runat="server" Text="First Associated Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_FirstConfiguredApprovalCycleToRun" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_FirstConfiguredApprovalCycleToRun_SelectedIndexChanged"><asp:ListItem Value="0">None</asp:ListItem><asp:ListItem Value="1">Cycle associated with customer</asp:ListItem><asp:ListItem Value="2">Cycle associated with company</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label4" runat="server" Text="Second Associated Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_SecondConfiguredApprovalCycleToRun" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_SecondConfiguredApprovalCycleToRun_SelectedIndexChanged" />
<table><tr id="uxTableRow_ThirdConfiguredApprovalCycleToRun" runat="server"><td></td></tr></table>
<asp:Label ID="Label5" runat="server" Text="Third Associated Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_ThirdConfiguredApprovalCycleToRun" runat="server" />
<asp:Label ID="Label6" runat="server" Text="Approval Cycle If None Required:" />
<asp:DropDownList ID="uxDropDownList_ApprovalCycleToRunIfNoneConfigured" runat="server" />
<asp:Label ID="Label7" runat="server" Text="Final Approval Cycle:" />
<asp:DropDownList ID="uxDropDownList_LastApprovalCycleToRun" runat="server" />
<asp:ObjectDataSource ID="uxObjectDataSource_ApprovalCycles" runat="server" />
<input type="submit" id="btnSubmit" runat="server" value="Submit" OnServerClick="Submit_OnClick" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtBlockedDates" runat="server" />
<input type="hidden" id="txtOrigBlockedDates" runat="server" />
</asp:Content>
