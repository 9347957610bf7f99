<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.AssigneeInfo" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:LinkButton ID="uxLinkButton_Assignee" runat="server" />
<asp:Label ID="uxLabel_AssigneeDisabled" runat="server" />
<telerik:RadTreeView ID="uxRadTreeView_Route" runat="server" OnNodeExpand="uxRadTreeView_Route_NodeExpand" />
<div id="uxDiv_AssigneeWithDetails" runat="server">
<asp:Label ID="uxLabel_Assignee" runat="server" />
<asp:Image ID="uxImage_AssigneeMoreInfo" runat="server" /></div>
<div id="uxDiv_Unassigned" runat="server">Unassigned</div>
<telerik:RadToolTip ID="uxRadToolTip_MoreInfo" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_Group" runat="server">
<asp:Label ID="uxLabel_MoreRepInfoGroupLabel" runat="server" Text="Group:" />
<asp:Label ID="uxLabel_MoreRepInfo_Group" runat="server" /></asp:PlaceHolder>
<asp:LinkButton ID="uxLinkButton_Email" runat="server" Text="Email" />
<asp:Label ID="uxLabel_EmailLabel" runat="server" Visible="false" Text="Email" />
<asp:Label ID="uxLabel_Email" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Pager" runat="server">
<asp:LinkButton ID="uxLinkButton_Pager" runat="server" Text="Pager" />
<asp:Label ID="uxLabel_PagerLabel" runat="server" Visible="false" Text="Pager" />
<asp:Label ID="uxLabel_Pager" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Phone" runat="server">
<asp:Label ID="uxLabel_PhoneLabel" runat="server" Text="Phone:" />
<asp:Label ID="uxLabel_Phone" runat="server" /></asp:PlaceHolder>
<asp:LinkButton ID="uxLinkButton_ViewRepDetails" runat="server" Text="View Rep Details" /></telerik:RadToolTip>
