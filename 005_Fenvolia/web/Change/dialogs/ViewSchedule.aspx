<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ChangePages.Dialogs.ViewSchedule" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>View Schedule</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_PreviousAppointment" runat="server" OnClick="uxLinkButton_PreviousAppointment_Click" Text="Previous Appointment" />
<asp:LinkButton ID="uxLinkButton_NextAppointment" runat="server" OnClick="uxLinkButton_NextAppointment_Click" Text="Next Appointment" />
<asp:LinkButton ID="uxLinkButton_Print" runat="server" Text="Print" />
<asp:DropDownList ID="uxDropDownList_SearchField" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_SearchField_SelectedIndexChanged"><asp:ListItem Value="ScheduledImplementationDate">Scheduled Implementation Date</asp:ListItem><asp:ListItem Value="Assignee">Assignee</asp:ListItem></asp:DropDownList>
<asp:Panel ID="uxPanel_SearchDates" runat="server">
<asp:DropDownList ID="uxDropDownList_DateSearchType" runat="server" onchange="HandleDateSearchTypeChange();"><asp:ListItem Value="1">Before</asp:ListItem><asp:ListItem Value="2">After</asp:ListItem><asp:ListItem Value="3">Between</asp:ListItem></asp:DropDownList>
<telerik:RadDatePicker ID="uxDatePicker_StartDate" runat="server" />
<telerik:RadDatePicker ID="uxDatePicker_EndDate" runat="server" />
<asp:Button ID="uxButton_Search" runat="server" OnClick="uxButton_Search_Click" Text="Search" />
<asp:Button ID="uxButton_ShowAll" runat="server" OnClick="uxButton_ShowAll_Click" Text="Show All" />
</asp:Panel>
<asp:Panel ID="uxPanel_SearchReps" runat="server" Visible="false">
<uc:RepSelect ID="uxRepSelect" runat="server" MultipleSelect="true" SearchSettingsCookieName="RepSearchSettings" />
<asp:Button ID="uxButton_SearchRepsOK" runat="server" OnClick="uxButton_Search_Click" Text="Search Reps OK" />
<asp:Button ID="uxButton_SearchRepsCancel" runat="server" OnClick="uxButton_SearchRepsCancel_Click" Text="Search Reps Cancel" />
</asp:Panel>
<telerik:RadScheduler ID="uxScheduler_Changes" runat="server" DataKeyField="Identifier" DataSubjectField="Reason" DataStartField="CalendarStartDate" DataEndField="CalendarEndDate" OnNavigationComplete="uxScheduler_Changes_NavigationComplete" />
<telerik:RadCalendar ID="uxCalendar_SharedCalendar" runat="server" />
</form>
</body>
</html>
