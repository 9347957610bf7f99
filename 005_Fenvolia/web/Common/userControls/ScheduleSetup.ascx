<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.userControls.ScheduleSetup" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_ScheduleChange" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<telerik:RadToolTip ID="uxRadToolTip_GenerationTimeMoreInfo" runat="server" />
<telerik:RadToolTip ID="uxRadToolTip_WarningTimeMoreInfo" runat="server" />
<telerik:RadToolTip ID="uxRadToolTip_ClosedStatusMoreInfo" runat="server" />
<asp:Panel ID="uxPanel_Common" runat="server">
<div id="Div3" runat="server">
<asp:Label ID="uxLabel_ScheduledCloseStatus" runat="server" Text="Scheduled Close Status:" />
<cs:ChangeStatusDropDownList ID="uxDropDownList_ScheduledCloseStatus" runat="server" />
<asp:Image ID="uxImage_ClosedStatusMoreInfo" runat="server" /></div></asp:Panel>
<asp:RadioButtonList ID="uxRadioButtonList_Occurrence" runat="server"><asp:ListItem Value="1">One Time</asp:ListItem><asp:ListItem Value="2">Recurring</asp:ListItem></asp:RadioButtonList>
<asp:Panel ID="uxPanel_Single" runat="server">
<asp:Label ID="uxLabelOpenDate" runat="server" Text="Open Date:" />
<telerik:RadDateTimePicker ID="uxRadDatePicker_OpenDate" runat="server" />
<asp:Label ID="uxLabel_ScheduledStatus" runat="server" Text="Scheduled Status:" />
<cs:ChangeStatusDropDownList ID="uxDropDownList_SingleOpenStatus" runat="server" />
<div id="uxDiv_SingleGenerateInterval" runat="server">
<asp:Label ID="uxLabel_SingleGenerateInterval" runat="server" Text="Generate Interval:" />
<asp:TextBox ID="uxTextBox_SingleGenerateInterval" runat="server" /> hours
<asp:Image ID="uxImage_SingleGenerateIntervalMoreInfo" runat="server" /></div>
<div id="uxDiv_SingleWarningInterval" runat="server">
<asp:Label ID="uxLabel_SingleWarningInterval" runat="server" Text="Warning Interval:" />
<asp:TextBox ID="uxTextBox_SingleWarningInterval" runat="server" /> hours
<asp:Image ID="uxImage_SingleWarningIntervalMoreInfo" runat="server" /></div></asp:Panel>
<asp:Panel ID="uxPanel_Recurring" runat="server">
<asp:Panel ID="uxPanel_RangeRecurrence" runat="server">
<asp:Label ID="Label4" runat="server" Text="Start Date:" />
<telerik:RadDateTimePicker ID="uxRadDatePicker_StartDateRecurring" runat="server" />
<asp:Label ID="Label1" runat="server" Text="Scheduled Status:" />
<cs:ChangeStatusDropDownList ID="uxDropDownList_ReccurenceOpenStatus" runat="server" />
<asp:RadioButton ID="uxRadioButton_Range_1" runat="server" GroupName="Range" Text="End by" />
<telerik:RadDateTimePicker ID="uxRadDatePicker_EndByDateRecurring" runat="server" />
<asp:RadioButton ID="uxRadioButton_Range_0" runat="server" GroupName="Range" Text="End after" />
<asp:TextBox ID="uxTextBox_RangeOccurrences" runat="server" /> occurrences
<div id="Div1" runat="server">
<asp:Label ID="Label2" runat="server" Text="Generate Interval:" />
<asp:TextBox ID="uxTextBox_RangeGenerate" runat="server" /> hours
<asp:Image ID="uxImage_ReccurenceGenerateIntervalMoreInfo" runat="server" /></div>
<div id="Div2" runat="server">
<asp:Label ID="Label3" runat="server" Text="Warning Interval:" />
<asp:TextBox ID="uxTextBox_RangeWarning" runat="server" /> hours
<asp:Image ID="uxImage_ReccurenceWarningIntervalMoreInfo" runat="server" /></div></asp:Panel>
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
<asp:Panel ID="uxPanel_RecurrencePattern" runat="server">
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
</asp:Panel></asp:Panel>
</ContentTemplate></asp:UpdatePanel></asp:Panel>
<asp:Panel ID="uxPanel_Buttons" runat="server">
<asp:Button ID="uxButton_Ok" runat="server" OnClick="uxButton_Ok_Click" Text="Ok" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</asp:Panel>
<asp:Panel ID="uxPanel_Close" runat="server" Visible="false">
<asp:Button ID="uxButton_Close" runat="server" Text="Close" />
</asp:Panel>
<telerik:RadCalendar ID="uxrc_SharedCalendar" runat="server" />
<telerik:RadTimeView ID="uxrc_SharedTimeView" runat="server" />
</fw:FenvoliaDialog>
<script type="text/javascript">var dialog_ScheduleChange_ClientID = '<%= uxFenvoliaDialog_ScheduleChange.ClientID %>';</script>
