<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.LicensedPageBase" MasterPageFile="~/Desktop/MasterPages/Site.Master" Title="Report" %>
<%@ Register Src="~/Desktop/UserControls/Reports/ReportViewer.ascx" TagPrefix="uc" TagName="ReportViewer" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:ReportViewer ID="uxReportViewer" runat="server" />
</asp:Content>
