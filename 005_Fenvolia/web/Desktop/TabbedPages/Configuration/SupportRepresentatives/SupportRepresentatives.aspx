<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives.SupportRepresentatives" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Support Representatives" %>
<%@ Register Src="~/Common/userControls/Permissions.ascx" TagPrefix="uc" TagName="Permissions" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Src="~/Common/userControls/VendorProductViewer.ascx" TagPrefix="uc" TagName="VendorProductViewer" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<telerik:RadAjaxManager ID="RadAjaxManager" runat="server" />
<fw:FenvoliaDialog ID="uxFenvoliaDialog_AddAvatarImage" runat="server" OnDialogOpen="function () { $(this).parent().appendTo($('form:first')); }">
<asp:Label ID="uxLabel_ImageFile" runat="server" Text="Image File:" />
<asp:FileUpload ID="uxFileUpload_Image" runat="server" />
<asp:Button ID="uxButton_SaveImage" runat="server" ValidationGroup="Image" OnClientClick="selectMembers('lbGroupInDisplay', 'lbGroupIn')" OnClick="uxButton_SaveImage_Click" Text="Save Image" />
<asp:Button ID="uxButton_CancelImage" runat="server" Text="Cancel Image" OnClientClick="return avatarImageDialog('close');" />
<asp:ValidationSummary ID="uxValidation_Summary" runat="server" />
<asp:RegularExpressionValidator ID="uxValidator_FileTypes" runat="server" ControlToValidate="uxFileUpload_Image" ValidationGroup="Image" ValidationExpression=".+\.([Gg][Ii][Ff]|[Xx][Bb][Mm]|[Xx][Pp][Mm]|[Pp][Nn][Gg]|[Ii][Ee][Ff]|[Jj][Pp][Ee]?[Gg]|[Jj][Pp][Ee]|[Tt][Ii][Ff][Ff]?|[Rr][Gg][Bb]|[Gg]3[Ff]|[Xx][Ww][Dd]|[Pp][Ii][Cc][Tt]|[Pp][PpGgBbNn][Mm]|[Bb][Mm][Pp]|[Rr][Aa][Ss]|[Pp][Cc][Dd]|[Cc][Gg][Mm]|[Mm][Ii][Ll]|[Cc][Aa][Ll]|[Ff][Ii][Ff]|[Dd][Ss][Ff]|[Cc][Mm][Xx]|[Ww][Ii]|[Dd][Ww][Gg]|[Dd][Xx][Ff]|[Ss][Vv][Ff])" Display="Dynamic" ErrorMessage="*" />
</fw:FenvoliaDialog>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Details" /><telerik:RadTab Text="Groups" /><telerik:RadTab Text="Permissions" /><telerik:RadTab Text="Skills" /><telerik:RadTab Text="Vendor Products" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewDetails" runat="server">
First Name: <asp:TextBox ID="tbFName" runat="server" />
Phone: <asp:TextBox ID="tbPhone" runat="server" />
<asp:Image ID="uxImage_Avatar" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddAvatarImage" runat="server" Text="Add Avatar Image" OnClientClick="return avatarImageDialog('open');" />
<asp:LinkButton ID="uxLinkButton_RemoveAvatar" runat="server" OnClick="uxLinkButton_RemoveAvatar_Click" Text="Remove Avatar" />
Last Name: <asp:TextBox ID="tbLName" runat="server" />
Fax: <asp:TextBox ID="tbFax" runat="server" />
Email: <asp:TextBox ID="tbEmail" runat="server" />
Cellular: <asp:TextBox ID="tbCellular" runat="server" />
Pager: <asp:TextBox ID="tbPager" runat="server" />
Location: <asp:DropDownList ID="ddlLocation" runat="server" />
Support Center: <asp:DropDownList ID="ddlSupportCenter" runat="server" />
<table><tr id="timeZoneRow" runat="server"><td>
Time Zone: <asp:DropDownList ID="ddlTimeZone" runat="server" />
</td></tr></table>
Available: <asp:RadioButtonList ID="rbAvailability" runat="server"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
Login: <asp:TextBox ID="tbLogin" runat="server" />
Knowledge Base Approver: <asp:RadioButtonList ID="rbKBApprover" runat="server"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
Password: <asp:TextBox ID="tbPassword" runat="server" TextMode="Password" />
<asp:HyperLink ID="hlResetPassword" runat="server" Text="Reset Password" />
Admin: <asp:RadioButtonList ID="rbAdmin" runat="server"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
First Person To Notify: <asp:DropDownList ID="ddlMgr1" runat="server" />
Allow Incident Data Override: <asp:RadioButtonList ID="rbAllowIncDataOverride" runat="server"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
Second Person To Notify: <asp:DropDownList ID="ddlMgr2" runat="server" />
<% if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled) { %>
Allow Approver Override: <asp:RadioButtonList ID="uxRadioButtonList_AllowApproverOverride" runat="server"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<% } %>
<% if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.MobileDesktopEnabled) { %>
Allow Mobile Access: <asp:RadioButtonList ID="uxRadioButtonList_AllowMobileAccess" runat="server"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<% } %>
Vendor: <asp:RadioButtonList ID="rbVendor" runat="server"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:RadioButtonList>
<table><tr id="timeZoneNote" runat="server"><td></td></tr></table>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewGroups" runat="server">
<cs:Section ID="groupNonMembersSection" runat="server" TitleText="Non Member Groups" />
<asp:ListBox ID="lbGroupOut" runat="server" SelectionMode="Multiple" />
<input type="button" value="Add &gt;" onclick="moveMembers('lbGroupOut', 'lbGroupInDisplay')" />
<input type="button" value="&lt; Remove" onclick="moveMembers('lbGroupInDisplay', 'lbGroupOut')" />
<cs:Section ID="membershipSection" runat="server" TitleText="Membership" />
Primary Group: <asp:TextBox ID="tbGroupPrimary" runat="server" />
<asp:ListBox ID="lbGroupInDisplay" runat="server" SelectionMode="Multiple" />
<input type="button" value="Set Primary" onclick="setPrimaryMember('lbGroupInDisplay', 'tbGroupPrimary', 'tbGroupPrimaryId')" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewPermissions" runat="server">
<uc:Permissions ID="permissions" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewSkills" runat="server">
<cs:Section ID="skillsSection" runat="server" TitleText="Skills" />
<asp:ListBox ID="lbSkills" runat="server" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewVendorProducts" runat="server">
<uc:VendorProductViewer ID="uxVendorProductViewer" runat="server" OnLineItemAdded="uxVendorProductViewer_Update_History" OnLineItemRemoved="uxVendorProductViewer_Update_History" />
</telerik:RadPageView></telerik:RadMultiPage>
<input type="submit" id="btnSubmit" runat="server" value="Submit" CausesValidation="false" onclick="selectMembers('lbGroupInDisplay', 'lbGroupIn')" OnServerClick="SaveData" />
<div id="idDeleteButton" runat="server" visible="false">
<input type="button" id="btnDelete" runat="server" value="Delete" CausesValidation="false" OnServerClick="btnDelete_OnClick" />
</div>
<input type="button" id="btnApplyPermissions" runat="server" value="Apply Permissions" CausesValidation="false" onclick="selectMembers('lbGroupInDisplay', 'lbGroupIn')" OnServerClick="btnApplyPermissions_OnClick" />
<input type="hidden" id="temp" runat="server" />
<asp:ListBox ID="lbGroupIn" runat="server" SelectionMode="Multiple" style="display:none" />
<asp:TextBox ID="tbGroupPrimaryId" runat="server" style="display:none" />
<input type="hidden" id="txtID" runat="server" />
<input type="hidden" id="txtGuid" runat="server" />
<asp:TextBox ID="tbSkillsText" runat="server" />
<asp:TextBox ID="tbSkillValues" runat="server" />
<asp:HiddenField ID="uxHiddenField_AvatarImageId" runat="server" />
<script type="text/javascript">
// Add Avatar Image opens the image dialog (its client ID ends with its ID) and Cancel Image closes it, without posting
// back, which would drop the groups moved on the client and the password typed.
function avatarImageDialog(action) { for (var id in FenvoliaDialog) { if (/_uxFenvoliaDialog_AddAvatarImage$/.test(id)) { FenvoliaDialog[action](id); } } return false; }
</script>
</asp:Content>
