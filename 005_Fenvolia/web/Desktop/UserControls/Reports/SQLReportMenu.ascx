<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Reports.SQLReportMenu" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<telerik:RadMenu ID="uxRadMenu" runat="server" OnItemClick="uxRadMenu_ItemClick"><Items><telerik:RadMenuItem Text="Reports" /></Items></telerik:RadMenu>
