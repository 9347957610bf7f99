<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CIGroup" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="CIGroup" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" PageViewID="uxPageViewDetails" /><telerik:RadTab Text="Membership" PageViewID="uxPageViewMembership" /><telerik:RadTab Text="Group Access" PageViewID="uxPageViewSupportRepMembership" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server" SelectedIndex="0"><telerik:RadPageView ID="uxPageViewDetails" runat="server">
<asp:TextBox ID="tbGroup" runat="server" />
<asp:ImageButton ID="uxImageButton_tbDesc" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_tbDesc');" />
<telerik:RadSpell ID="uxRadSpell_tbDesc" runat="server" ControlToCheck="tbDesc" ButtonType="None" />
<asp:TextBox ID="tbDesc" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewMembership" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Membership" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButtonAddConfigurationItems" runat="server" OnClick="uxLinkButtonAddConfigurationItems_Click" Text="Add Configuration Items" />
<asp:LinkButton ID="uxLinkButtonRemoveConfigurationItems" runat="server" OnClick="uxLinkButtonRemoveConfigurationItems_Click" Text="Remove Configuration Items" />
<fw:FenvoliaDataGrid ID="viwConfigurationItemGroups" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" ViewKey="CI_GROUP_MEMBERS" runat="server"><Columns><fwc:RowSelectorColumn IdentifierField="Identifier" AllowSelectAll="true" /></Columns></fw:FenvoliaDataGrid>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewSupportRepMembership" runat="server">
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddGroupAccessGroup" runat="server" Text="Add Group Access Group" OnClientClick="return openGroupAccess();" />
<asp:LinkButton ID="uxLinkButton_RemoveGroupAccessGroup" runat="server" OnClick="uxLinkButton_RemoveGroupAccessGroup_Click" Text="Remove Group Access Group" />
<iframe id="uxDiv_GridFrame" runat="server" frameborder="0"></iframe>
<fw:FenvoliaGridView ID="uxGridView_GroupAccess" DataSourceID="uxObjectDataSource_GroupAccess" runat="server" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_GroupAccess" TypeName="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB.CIGroup" SelectMethod="uxObjectDataSource_GroupAccess_Select" SortParameterName="sortExpression" runat="server" OnSelecting="uxObjectDataSource_GroupAccess_Selecting" />
</telerik:RadPageView></telerik:RadMultiPage>
<input type="submit" id="btnSubmit" runat="server" value="Submit" OnServerClick="btnSubmit_OnServerClick" />
<div id="idDeleteGroupButton" runat="server" visible="false"><input type="button" id="btnDeleteGroup" runat="server" value="Delete Group" OnServerClick="btnDeleteGroup_OnServerClick" /></div>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_GroupAccess" runat="server" TitleText="Group Access">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<uc:GroupSelect ID="uxGroupSelect_GroupsWithAccess" runat="server" MultipleSelect="true" />
<asp:Button ID="uxButton_AddGroupsWithAccess" runat="server" OnClick="uxButton_AddGroupsWithAccess_Click" Text="Add Groups With Access" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</fw:FenvoliaDialog>
<script type="text/javascript">
// Add Group Access Group opens the group access dialog with its group picker; jQuery UI has moved the dialog out of the
// form, so it is put back there for its picker and Add Groups With Access to post.
function openGroupAccess() { for (var id in FenvoliaDialog) { if (/uxFenvoliaDialog_GroupAccess$/.test(id)) { FenvoliaDialog.open(id); FenvoliaDialog[id].parent().appendTo($('form:first')); } } return false; }
// The configuration items chosen in Add Configuration Items' dialog (their identifiers, comma-separated, which the
// dialog's returnConfigurationItems hands back) join the group's list: New Configuration Items posts them.
window.cSupportReturn = function (ids) { document.querySelector('[id$="txtNewConfigurationItems"]').value = ids; document.querySelector('[id$="btnNewConfigurationItems"]').click(); };
</script>
<input type="hidden" id="txtNewConfigurationItems" runat="server" />
<input type="button" id="btnNewConfigurationItems" runat="server" value="New Configuration Items" OnServerClick="btnNewConfigurationItems_OnServerClick" />
</asp:Content>
