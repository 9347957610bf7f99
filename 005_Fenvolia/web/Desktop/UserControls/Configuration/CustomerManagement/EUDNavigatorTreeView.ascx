<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.CustomerManagement.EUDNavigatorTreeView" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<asp:UpdatePanel ID="uxUpdatePanelNavigationTree" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadContextMenu ID="uxAddItemMenu" runat="server" OnClientItemClicked="addNavigatorItem"><Items><telerik:RadMenuItem Text="Section" Value="Section" PostBack="false" /><telerik:RadMenuItem Text="Link" Value="Link" PostBack="false" /><telerik:RadMenuItem Text="Submenu" Value="SubMenu" PostBack="false" /><telerik:RadMenuItem Text="Separator" Value="Separator" PostBack="false" /></Items></telerik:RadContextMenu>
<asp:LinkButton ID="uxLinkButton_Add" runat="server" OnClick="uxLinkButton_Add_Click" Text="Add" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
<telerik:RadTreeView ID="uxTreeView_Navigation" runat="server" EnableDragAndDrop="true" OnClientNodeDropping="navigatorNodeDropping" OnNodeClick="uxTreeView_Navigation_NodeClick" OnNodeDrop="RadTreeView1_NodeDrop" />
<fw:MessageBox ID="uxNavigationTreeError" runat="server" />
<asp:HiddenField ID="uxNavigationTreeErrorChangedTrigger" runat="server" />
<input type="hidden" id="uxAddedNodeType" runat="server" />
<input type="hidden" id="uxActualDropPosition" runat="server" />
<div id="uxDetailsSectionWidth" runat="server"></div>
<asp:UpdateProgress ID="UpdateProgress1" runat="server"><ProgressTemplate>Working...</ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="uxUpdatePanelDetails" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_NavigationItemDetails" runat="server">
<fw:MessageBox ID="uxErrorMessage" runat="server" />
<asp:Label ID="NavigatorItemPropertiesHeader" runat="server" />
<asp:TextBox ID="uxTextBoxNavigatorItemPropertiesHeader" runat="server" />
<div id="uxDivNavigatorItemLabel" runat="server">
<asp:Label ID="uxLabelLinkLabel" runat="server" Text="Link Label:" />
<asp:TextBox ID="NavigatorItemLabelTextBox" runat="server" />
</div>
<div id="uxDivNavigatorItemType" runat="server">
<asp:Label ID="uxLabelType" runat="server" Text="Type:" />
<asp:DropDownList ID="NavigatorItemTypeDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="NavigatorItemTypeDropDownList_SelectedIndexChanged"><asp:ListItem Value="2">Custom</asp:ListItem><asp:ListItem Value="0">FAQs</asp:ListItem><asp:ListItem Value="1">Knowledge Base</asp:ListItem><asp:ListItem Value="3">Headlines</asp:ListItem><asp:ListItem Value="4">Submit Incident</asp:ListItem><asp:ListItem Value="5">View Incidents</asp:ListItem><asp:ListItem Value="11">Incident Template</asp:ListItem><asp:ListItem Value="12">Incident Hierarchy Template</asp:ListItem><asp:ListItem Value="27">Known Issues</asp:ListItem><asp:ListItem Value="6">Change Password</asp:ListItem><asp:ListItem Value="7">Find an Expert</asp:ListItem><asp:ListItem Value="8">Register</asp:ListItem><asp:ListItem Value="9">Login</asp:ListItem><asp:ListItem Value="10">Help</asp:ListItem><asp:ListItem Value="15">Sub Menu</asp:ListItem><asp:ListItem Value="13">Separator</asp:ListItem></asp:DropDownList>
</div>
<div id="uxDivNavigatorItemIcon" runat="server">
<asp:Label ID="uxLabelIcon" runat="server" Text="Icon:" />
<asp:Image ID="uxImageIcon" runat="server" />
<telerik:RadComboBox ID="uxRadComboBox_Icon" runat="server" />
</div>
<div id="uxDivNavigatorItemPateTitle" runat="server">
<asp:Label ID="uxLabelPageTitle" runat="server" Text="Page Title:" />
<asp:TextBox ID="NavigatorItemPageTitleTextBox" runat="server" />
</div>
<div id="uxDivFaqFields" runat="server">
<asp:Label ID="uxLabelTopicLabel" runat="server" Text="Topic Label:" />
<asp:TextBox ID="NavigatorItemFaqTopicsLabelTextBox" runat="server" />
</div>
<div id="uxDivDetailPageTitleDetails" runat="server">
<asp:Label ID="uxLabelDetailPageTitle" runat="server" Text="Detail Page Title:" />
<asp:TextBox ID="NavigatorItemDetailPageTitleTextBox" runat="server" />
</div>
<div id="uxDivNavigatorItemNavigateUrl" runat="server">
<asp:Label ID="uxLabelURL" runat="server" Text="URL:" />
<asp:TextBox ID="NavigatorItemNavigateUrlTextBox" runat="server" />
</div>
<div id="uxDivIncidentTemplate" runat="server">
<asp:Label ID="uxLabelIncidentTemplate" runat="server" Text="Incident Template:" />
<asp:DropDownList ID="NavigatorItemTemplateDropDownList" runat="server" />
</div>
<div id="uxDivIncidentHierarchyTemplate" runat="server">
<asp:Label ID="uxLabelIncidentHierarchyTemplate" runat="server" Text="Incident Hierarchy Template:" />
<asp:DropDownList ID="NavigatorItemWorkflowDropDownList" runat="server" />
</div>
<div id="uxDivChangeTemplate" runat="server">
<asp:Label ID="uxLabelChangeTemplate" runat="server" Text="Change Template:" />
<asp:DropDownList ID="NavigatorItemChangeTemplateDropDownList" runat="server" DataTextField="Name" DataValueField="Identifier" />
</div>
<div id="uxDivChangeHierarchyTemplate" runat="server">
<asp:Label ID="uxLabelChangeHierarchyTemplate" runat="server" Text="Change Hierarchy Template:" />
<asp:DropDownList ID="NavigatorItemChangeHierarchyTemplateDropDownList" runat="server" DataTextField="Name" DataValueField="Identifier" />
</div>
<div id="uxDivPurchaseTemplate" runat="server">
<asp:Label ID="uxLabelPurchaseTemplate" runat="server" Text="Purchase Template:" />
<asp:DropDownList ID="NavigatorItemPurchaseTemplateDropDownList" runat="server" DataTextField="Name" DataValueField="Identifier" />
</div>
<div id="uxDivServiceCatalog" runat="server">
<asp:Label ID="uxLabelServiceCatalog" runat="server" Text="Service Catalog:" />
<asp:DropDownList ID="NavigatorItemServiceCatalogDropDownList" runat="server" DataTextField="Name" DataValueField="Identifier" />
</div>
<div id="uxDivTarget" runat="server">
<asp:Label ID="uxLabelTarget" runat="server" Text="Target:" />
<asp:DropDownList ID="NavigatorItemTargetDropDownList" runat="server"><asp:ListItem Value="0">Content Section</asp:ListItem><asp:ListItem Value="1">New Window</asp:ListItem><asp:ListItem Value="2">Current Window</asp:ListItem></asp:DropDownList>
</div>
<div id="uxDivFeedbackEnabled" runat="server">
<asp:Label ID="uxLabelFeedbackEnabled" runat="server" Text="Feedback Enabled:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemFeedbackEnabled" runat="server" />
<asp:Label ID="uxLabelFeedbackCommentsVisible" runat="server" Text="Feedback Comments Visible:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemFeedbackCommentsVisible" runat="server" />
</div>
<div id="uxDivUsefulnessEnable" runat="server">
<asp:Label ID="Label3" runat="server" Text="Usefulness Visible:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemUsefulnessVisible" runat="server" />
</div>
<div id="uxDivNavItemEnabled" runat="server">
<asp:Label ID="uxLabelEnbaleLink" runat="server" Text="Enable Link:" />
<uc:ToggleButton ID="uxToggleButtonNavigatorItemEnabled" runat="server" />
</div>
</div>
<input type="hidden" id="uxPreviousNodeValue" runat="server" />
<input type="hidden" id="uxDraggedNodeOriginalParentNodeValue" runat="server" />
