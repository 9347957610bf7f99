<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives.RepPermissionsFlat" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Rep Permissions Flat" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<fw:FenvoliaDataGrid ID="viwConfigDocuments" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server" />
</asp:Content>
