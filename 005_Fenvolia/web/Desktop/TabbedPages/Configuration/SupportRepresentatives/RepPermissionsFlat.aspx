<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives.RepPermissionsFlat" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Rep Permissions Flat" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<fw:FenvoliaDataGrid ID="viwConfigDocuments" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" RowClick="openRep" runat="server" />
<script type="text/javascript">
// A rep's row opens the rep's profile, which goes back to this list after its save (source 2).
function openRep(id) {
	var menu = /[?&]menuid=([^&#]*)/i.exec(window.location.search);
	document.location.href = 'SupportRepresentatives.aspx?menuid=' + (menu ? menu[1] : '') + '&source=2&id=' + encodeURIComponent(id);
}
</script>
</asp:Content>
