<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.CategorySelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<div id="uxDiv_Categories" runat="server">
<div id="uxDiv_Link" runat="server">
<asp:LinkButton ID="uxLinkButton_Category" runat="server" Text="Category" />
<asp:Label ID="uxLabel_CategoryDisabled" runat="server" Visible="false" Text="Category" /></div>
<div id="treeDiv" runat="server">
<telerik:RadTreeView ID="uxTreeView_Categories" runat="server" OnNodeClick="uxTreeView_Categories_NodeClick" DataTextField="Text" DataValueField="Value" DataFieldID="ID" DataFieldParentID="ParentID" OnNodeExpand="uxTreeView_Categories_NodeExpand" OnClientNodeClicking="CategorySelect.NodeClicking" OnClientNodeChecked="CategorySelect.NodeClicking"><DataBindings><telerik:RadTreeNodeBinding ExpandModeField="ExpandMode" /></DataBindings></telerik:RadTreeView></div>
<div id="uxDiv_Label" runat="server">
<asp:Label ID="uxLabel_Category" runat="server" />
<asp:Image ID="uxImage_DateMoreInfo" runat="server" /></div>
<telerik:RadToolTip ID="uxRadToolTip_MoreInfo" runat="server">
<div id="uxDiv_ViewIncidentsForCategoryIncidentInfoBubble" runat="server">
<asp:LinkButton ID="uxLinkButton_ViewCategoryIncidentsIncidentInfoBubble" runat="server" Text="View Incidents for Category" /></div>
<div id="uxDiv_ViewProblemsForCategoryIncidentInfoBubble" runat="server">
<asp:LinkButton ID="uxLinkButton_ViewCategoryProblemsIncidentInfoBubble" runat="server" Text="View Problems for Category" /></div>
<div id="uxDiv_ViewChangesForCategoryIncidentInfoBubble" runat="server">
<asp:LinkButton ID="uxLinkButton_ViewCategoryChangesIncidentInfoBubble" runat="server" Text="View Changes for Category" /></div></telerik:RadToolTip></div>
<asp:HiddenField ID="CategorySelect_uxHiddenFieldCategoryName" runat="server" />
<asp:HiddenField ID="CategorySelect_uxHiddenFieldCategoryID" runat="server" OnValueChanged="CategorySelect_uxHiddenFieldCategoryID_ValueChanged" />
<asp:HiddenField ID="CategorySelect_uxHiddenFieldMultCategoryIDs" runat="server" />
<asp:HiddenField ID="CategorySelect_uxHiddenFieldShowToolTip" runat="server" />
<asp:HiddenField ID="CategorySelect_HiddenFieldShowIncidentsLink" runat="server" />
<asp:HiddenField ID="CategorySelect_HiddenFieldShowProblemsLink" runat="server" />
<asp:HiddenField ID="CategorySelect_HiddenFieldShowChangesLink" runat="server" />
<asp:HiddenField ID="CategorySelect_HiddenFieldAllowMultipleSelection" runat="server" />
<asp:HiddenField ID="CategorySelect_HiddenFieldCurrentRepId" runat="server" />
<asp:Button ID="uxHiddenButtonSimulatePostback" runat="server" Text="Hidden Button Simulate Postback" style="display:none" />
