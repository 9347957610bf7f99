<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs.ScheduleIncident" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<title>Schedule Incident</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_Common" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_Occurrence" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_Occurrence_SelectedIndexChanged"><asp:ListItem Value="1">One Time</asp:ListItem><asp:ListItem Value="2">Recurring</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="uxLabel_ScheduledStatus" runat="server" Text="Scheduled Status:" />
<cs:IncidentStatusDropDownList ID="uxDropDownList_Status" runat="server" />
<asp:Panel ID="uxPanel_Single" runat="server">
Open Date: <telerik:RadDateTimePicker ID="uxRadDatePicker_OpenDate" runat="server" />
<asp:Label ID="uxLabel_SingleGenerateInterval" runat="server" Text="Generate Interval:" />
<asp:TextBox ID="uxTextBox_SingleGenerateInterval" runat="server" /> hours
<asp:Label ID="uxLabel_SingleWarningInterval" runat="server" Text="Warning Interval:" />
<asp:TextBox ID="uxTextBox_SingleWarningInterval" runat="server" /> hours
</asp:Panel>
<asp:Panel ID="uxPanel_Recurring" runat="server">
<asp:Panel ID="uxPanel_RangeRecurrence" runat="server" />
Start Date: <telerik:RadDateTimePicker ID="uxRadDatePicker_StartDateRecurring" runat="server" />
<asp:Label ID="uxLabel_RangeGenerate" runat="server" Text="Generate Interval:" />
<asp:TextBox ID="uxTextBox_RangeGenerate" runat="server" /> hours
<asp:Label ID="uxLabel_RangeWarning" runat="server" Text="Warning Interval:" />
<asp:TextBox ID="uxTextBox_RangeWarning" runat="server" /> hours
<asp:RadioButton ID="uxRadioButton_Range_0" runat="server" GroupName="Range" Text="End after" />
<asp:TextBox ID="uxTextBox_RangeOccurrences" runat="server" /> occurrences
<asp:RadioButton ID="uxRadioButton_Range_1" runat="server" GroupName="Range" Text="End by" />
<telerik:RadDatePicker ID="uxRadDatePicker_EndByDateRecurring" runat="server" />
<asp:Label ID="uxLabel_ScheduledCloseStatus" runat="server" Text="Scheduled Close Status:" />
<cs:IncidentStatusDropDownList ID="uxDropDownList_ScheduledCloseStatus" runat="server" />
<asp:Panel ID="uxPanel_RecurrencePattern" runat="server" />
<asp:RadioButtonList ID="uxRadioButtonList_Pattern" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uxRadioButtonList_Pattern_SelectedIndexChanged"><asp:ListItem Value="1">Daily</asp:ListItem><asp:ListItem Value="2">Weekly</asp:ListItem><asp:ListItem Value="3">Monthly</asp:ListItem><asp:ListItem Value="4">Yearly</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanel_DailyPattern" runat="server">
<asp:RadioButton ID="uxRadioButton_Daily_0" runat="server" GroupName="Daily" Text="Every" />
<asp:TextBox ID="uxTextBox_Daily" runat="server" /> day(s)
<asp:RadioButton ID="uxRadioButton_Daily_1" runat="server" GroupName="Daily" Text="Every weekday" />
</asp:Panel>
<asp:Panel ID="uxPanel_WeeklyPattern" runat="server">
Every <asp:TextBox ID="uxTextBox_Weekly" runat="server" /> week(s) on:
<asp:CheckBox ID="uxCheckBox_Sunday" runat="server" Text="Sunday" />
<asp:CheckBox ID="uxCheckBox_Monday" runat="server" Text="Monday" />
<asp:CheckBox ID="uxCheckBox_Tuesday" runat="server" Text="Tuesday" />
<asp:CheckBox ID="uxCheckBox_Wednesday" runat="server" Text="Wednesday" />
<asp:CheckBox ID="uxCheckBox_Thursday" runat="server" Text="Thursday" />
<asp:CheckBox ID="uxCheckBox_Friday" runat="server" Text="Friday" />
<asp:CheckBox ID="uxCheckBox_Saturday" runat="server" Text="Saturday" />
</asp:Panel>
<asp:Panel ID="uxPanel_MonthlyPattern" runat="server">
<asp:RadioButton ID="uxRadioButton_Monthly_0" runat="server" GroupName="Monthly" Text="Day" />
<asp:TextBox ID="uxTextBox_MonthlyDay" runat="server" /> of every
<asp:TextBox ID="uxTextBox_MonthlyMonth_0" runat="server" /> month(s)
<asp:RadioButton ID="uxRadioButton_Monthly_1" runat="server" GroupName="Monthly" Text="The" />
<asp:DropDownList ID="uxDropDownList_MonthlyWhen" runat="server"><asp:ListItem Value="1">First</asp:ListItem><asp:ListItem Value="2">Second</asp:ListItem><asp:ListItem Value="3">Third</asp:ListItem><asp:ListItem Value="4">Fourth</asp:ListItem><asp:ListItem Value="5">Last</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_MonthlyDay" runat="server"><asp:ListItem Value="0">Sunday</asp:ListItem><asp:ListItem Value="1">Monday</asp:ListItem><asp:ListItem Value="2">Tuesday</asp:ListItem><asp:ListItem Value="3">Wednesday</asp:ListItem><asp:ListItem Value="4">Thursday</asp:ListItem><asp:ListItem Value="5">Friday</asp:ListItem><asp:ListItem Value="6">Saturday</asp:ListItem></asp:DropDownList> of every
<asp:TextBox ID="uxTextBox_MonthlyMonth_1" runat="server" /> month(s)
</asp:Panel>
<asp:Panel ID="uxPanel_YearlyPattern" runat="server">
<asp:RadioButton ID="uxRadioButton_Yearly_0" runat="server" GroupName="Yearly" Text="Every" />
<asp:DropDownList ID="uxDropDownList_YearlyMonthEvery" runat="server"><asp:ListItem Value="1">January</asp:ListItem><asp:ListItem Value="2">February</asp:ListItem><asp:ListItem Value="3">March</asp:ListItem><asp:ListItem Value="4">April</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">June</asp:ListItem><asp:ListItem Value="7">July</asp:ListItem><asp:ListItem Value="8">August</asp:ListItem><asp:ListItem Value="9">September</asp:ListItem><asp:ListItem Value="10">October</asp:ListItem><asp:ListItem Value="11">November</asp:ListItem><asp:ListItem Value="12">December</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="uxTextBox_YearlyEveryMonthDay" runat="server" />
<asp:RadioButton ID="uxRadioButton_Yearly_1" runat="server" GroupName="Yearly" Text="The" />
<asp:DropDownList ID="uxDropDownList_YearlyWhen" runat="server"><asp:ListItem Value="1">First</asp:ListItem><asp:ListItem Value="2">Second</asp:ListItem><asp:ListItem Value="3">Third</asp:ListItem><asp:ListItem Value="4">Fourth</asp:ListItem><asp:ListItem Value="5">Last</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="uxDropDownList_YearlyDay" runat="server"><asp:ListItem Value="0">Sunday</asp:ListItem><asp:ListItem Value="1">Monday</asp:ListItem><asp:ListItem Value="2">Tuesday</asp:ListItem><asp:ListItem Value="3">Wednesday</asp:ListItem><asp:ListItem Value="4">Thursday</asp:ListItem><asp:ListItem Value="5">Friday</asp:ListItem><asp:ListItem Value="6">Saturday</asp:ListItem></asp:DropDownList> of
<asp:DropDownList ID="uxDropDownList_YearlyMonthThe" runat="server"><asp:ListItem Value="1">January</asp:ListItem><asp:ListItem Value="2">February</asp:ListItem><asp:ListItem Value="3">March</asp:ListItem><asp:ListItem Value="4">April</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">June</asp:ListItem><asp:ListItem Value="7">July</asp:ListItem><asp:ListItem Value="8">August</asp:ListItem><asp:ListItem Value="9">September</asp:ListItem><asp:ListItem Value="10">October</asp:ListItem><asp:ListItem Value="11">November</asp:ListItem><asp:ListItem Value="12">December</asp:ListItem></asp:DropDownList>
</asp:Panel>
</asp:Panel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Ok" runat="server" OnClick="uxButton_Ok_Click" Text="Ok" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</asp:Panel>
<asp:Panel ID="uxPanel_Close" runat="server" Visible="false">
<asp:Button ID="uxButton_Close" runat="server" Text="Close" />
</asp:Panel>
<telerik:RadCalendar ID="uxRadCalendarShared" runat="server" />
<telerik:RadTimeView ID="uxRadTimeViewShared" runat="server" />
</form>
</body>
</html>
