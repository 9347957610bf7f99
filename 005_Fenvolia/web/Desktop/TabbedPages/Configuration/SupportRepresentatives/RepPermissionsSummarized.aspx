<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives.RepPermissionsSummarized" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Rep Permissions Summarized" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:Table ID="tblReps" runat="server" />
<script type="text/javascript">
// A rep's name (RepPermissionsSummarized.aspx.cs links it as openRep(id)) opens the rep's profile,
// which goes back to this summary after its save (source 3).
function openRep(id) {
	var menu = /[?&]menuid=([^&#]*)/i.exec(window.location.search);
	document.location.href = 'SupportRepresentatives.aspx?menuid=' + (menu ? menu[1] : '') + '&source=3&id=' + encodeURIComponent(id);
}
</script>
</asp:Content>
