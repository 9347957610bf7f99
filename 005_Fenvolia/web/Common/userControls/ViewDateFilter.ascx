<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Common.userControls.ViewDateFilter" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<div id="uxPlaceHolderDateOnly" runat="server">
<telerik:RadDatePicker ID="uxRadDatePickerStart" runat="server" />
<div id="uxPlaceHolderDateOnly_2" runat="server">
<telerik:RadDatePicker ID="uxRadDatePickerEnd" runat="server" /></div></div>
<div id="uxPlaceHolderDateTime" runat="server">
<telerik:RadDateTimePicker ID="uxRadDateTimePickerStart" runat="server" />
<div id="uxPlaceHolderDateTime_2" runat="server">
<telerik:RadDateTimePicker ID="uxRadDateTimePickerEnd" runat="server" /></div></div>
<div id="uxPlaceHolderTime" runat="server">
<telerik:RadTimePicker ID="uxRadTimePickerStart" runat="server" />
<div id="uxPlaceHolderTime_2" runat="server">
<telerik:RadTimePicker ID="uxRadTimePickerEnd" runat="server" /></div></div>
<div id="uxPlaceHolerElapsedTime" runat="server">
<asp:TextBox ID="uxTextBoxHoursStart" runat="server" />
<asp:TextBox ID="uxTextBoxMinutesStart" runat="server" />
<div id="uxPlaceHolerElapsedTime_2" runat="server">
<asp:TextBox ID="uxTextBoxHoursEnd" runat="server" />
<asp:TextBox ID="uxTextBoxMinutesEnd" runat="server" /></div></div>
<div id="uxPlaceHolderElapsedDays" runat="server">
<asp:TextBox ID="uxTextBoxElapsedDaysStart" runat="server" />
<div id="uxPlaceHolderElapsedDays_2" runat="server">
<asp:TextBox ID="uxTextBoxElapsedDaysEnd" runat="server" /></div></div>
<div id="uxPlaceHolderMonthYear" runat="server">
<asp:DropDownList ID="uxPlaceHolderMonthYear_uxDropDownListMonthStart" runat="server" />
<asp:TextBox ID="uxPlaceHolderMonthYear_uxTextBoxYearStart" runat="server" />
<div id="uxPlaceHolderMonthYear_2" runat="server">
<asp:DropDownList ID="uxPlaceHolderMonthYear_uxDropDownListMonthEnd" runat="server" />
<asp:TextBox ID="uxPlaceHolderMonthYear_uxTextBoxYearEnd" runat="server" /></div></div>
<div id="uxPlaceHolderYear" runat="server">
<asp:TextBox ID="uxPlaceHolderYear_uxTextBoxYearStart" runat="server" />
<div id="uxPlaceHolderYear_2" runat="server">
<asp:TextBox ID="uxPlaceHolderYear_uxTextBoxYearEnd" runat="server" /></div></div>
<div id="uxPlaceHolder_NextLastNDays" runat="server">
<asp:TextBox ID="uxTextBox_NextLastNDays" runat="server" /></div>
<div id="uxPlaceHolder_NextLastNHours" runat="server">
<asp:TextBox ID="uxTextBox_NextLastNHours" runat="server" />
<asp:TextBox ID="uxTextBox_NextLastNMins" runat="server" /></div>
