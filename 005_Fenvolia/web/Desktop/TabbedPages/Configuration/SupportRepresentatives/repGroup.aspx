<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SupportRepresentatives.RepGroup" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Rep Group" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/Permissions.ascx" TagPrefix="uc" TagName="Permissions" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_Main" runat="server">
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="Permissions" /><telerik:RadTab Text="Membership" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewDetails" runat="server">
<asp:TextBox ID="tbGroup" runat="server" />
<asp:ImageButton ID="uxImageButton_DescriptionSpellCheck" runat="server" ImageUrl="~/Common/image/spellcheck.png" AlternateText="Spell Check" ToolTip="Spell Check" OnClientClick="return cSupport.spellCheck('uxRadSpell_Description');" />
<telerik:RadSpell ID="uxRadSpell_Description" runat="server" ControlToCheck="tbDesc" ButtonType="None" />
<asp:TextBox ID="tbDesc" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewPermissions" runat="server">
<uc:Permissions ID="permissions" runat="server" />
<asp:Panel ID="pnlApplyPermissions" runat="server" Visible="false">
<asp:CheckBox ID="cbApplyPermissions" runat="server" Text="Apply Permissions" />
</asp:Panel>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewMembership" runat="server">
<cs:Section ID="nonMembersSection" runat="server" TitleText="Non Members" />
<asp:ListBox ID="lbNonMembers" runat="server" SelectionMode="Multiple" />
<input type="button" value="Add &gt;" onclick="moveMembers('lbNonMembers', 'lbMembersDisplay')" />
<input type="button" value="&lt; Remove" onclick="moveMembers('lbMembersDisplay', 'lbNonMembers')" />
<cs:Section ID="membersSection" runat="server" TitleText="Members" />
<asp:ListBox ID="lbMembersDisplay" runat="server" SelectionMode="Multiple" />
<asp:ListBox ID="lbMembers" runat="server" SelectionMode="Multiple" style="display:none" />
</telerik:RadPageView></telerik:RadMultiPage>
<input type="submit" id="btnSubmit" runat="server" value="Submit" onclick="selectMembers('lbMembersDisplay', 'lbMembers')" OnServerClick="SaveGroup" />
<div id="idDeleteButton" runat="server" visible="false">
<input type="button" id="btnDelete" runat="server" value="Delete" OnServerClick="btnDelete_OnClick" />
</div>
</asp:PlaceHolder>
<input type="hidden" id="txtID" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_ApplyGroupPermissions" runat="server" Visible="false">
<cs:Section ID="permissionsSection" runat="server" TitleText="Permissions" />
<iframe id="idPermissionsFrame" runat="server" frameborder="0"></iframe>
<cs:Section ID="groupMembersSection" runat="server" TitleText="Group Members" />
<iframe id="idGroupMembersFrame" runat="server" frameborder="0"></iframe>
<asp:Button ID="uxButton_ApplyPermissions" runat="server" OnClick="uxButton_ApplyPermissions_Click" Text="Apply Permissions" />
</asp:PlaceHolder>
</asp:Content>
