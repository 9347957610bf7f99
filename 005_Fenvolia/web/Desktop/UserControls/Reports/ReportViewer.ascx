<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Reports.ReportViewer" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Label ID="uxReportTitle" runat="server" />
<rsweb:ReportViewer ID="ReportViewer1" runat="server" />
