<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Administration.EventLogPage" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Event Log Page" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:HyperLink ID="uxHyperLink_Refresh" runat="server" Text="Refresh" />
<asp:RadioButtonList ID="uxRadioButtonList_LogType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true"><asp:ListItem Value="Database" Selected="True">Database</asp:ListItem><asp:ListItem Value="Windows">Windows</asp:ListItem></asp:RadioButtonList>
<asp:HyperLink ID="uxHyperLink_SetAutoPurge" runat="server" Text="Set Auto Purge" />
<asp:TextBox ID="uxTextBox_AutoPurge" runat="server" />
<div id="uxEventLoggingError" runat="server"></div>
<div id="uxEventLoggingContainer" runat="server">
<fw:FenvoliaGridView ID="uxGridView_EventLoggingReport" runat="server" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true" PageSize="25" OnRowDataBound="EventLoggingReport_RowDataBound" OnSorting="EventLoggingReport_Sorting">
<Columns>
<asp:TemplateField HeaderText="Date" SortExpression="DATE_TIME"><ItemTemplate><asp:LinkButton ID="DateLink" runat="server" Text='<%# Eval("DATE_TIME") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="TYPE" HeaderText="Type" SortExpression="TYPE" />
<asp:BoundField DataField="SOURCE" HeaderText="Source" SortExpression="SOURCE" />
<asp:BoundField DataField="EVENT_ID" HeaderText="Event" SortExpression="EVENT_ID" />
<asp:BoundField DataField="ENTRY" HeaderText="Entry" />
</Columns>
</fw:FenvoliaGridView>
</div>
<asp:ObjectDataSource ID="DatabaseEventObject" runat="server" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.Administration.EventLogPage" SelectMethod="DBSelect" SelectCountMethod="DBSelectCount" EnablePaging="true" SortParameterName="sortOrder" />
<asp:ObjectDataSource ID="WindowsEventObject" runat="server" TypeName="Fenvolia.Desktop.TabbedPages.Configuration.Administration.EventLogPage" SelectMethod="WindowsSelect" SortParameterName="sortOrder" OnSelecting="WindowsEventObject_Selecting" />
<script type="text/javascript">
// The Windows log's Set Auto Purge (EventLogPage.aspx.cs links it when the Windows log is shown):
// that log is the "cSupport" log of Windows, which Windows keeps and purges; its size and what
// happens when it is full are set in the log's properties in the Windows Event Viewer, not here.
function setWindowsAutoPurge() {
	alert('The Windows event log (cSupport) is kept and purged by Windows.\nSet its maximum size and what happens when it is full in the Event Viewer: right-click the cSupport log and choose Properties.');
}
</script>
</asp:Content>
