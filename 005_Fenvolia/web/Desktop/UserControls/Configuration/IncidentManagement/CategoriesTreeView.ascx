<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.IncidentManagement.CategoriesTreeView" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:UpdatePanel ID="uxPanel_Categories" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_Add" runat="server" OnClick="uxLinkButton_Add_Click" Text="Add" />
<asp:LinkButton ID="uxLinkButton_Edit" runat="server" Text="Edit" />
<asp:LinkButton ID="uxLinkButton_Copy" runat="server" Text="Copy" />
<asp:LinkButton ID="uxLinkButton_Paste" runat="server" OnClick="uxLinkButton_Paste_Click" Text="Paste" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
<asp:LinkButton ID="uxLinkButton_RemoveEudAccess" runat="server" Text="Remove EUD Access" OnClick="uxLinkButton_RemoveEUDAccess_Click" />
<asp:LinkButton ID="uxLinkButton_AddEudAccessSingle" runat="server" Text="Add EUD Access Single" OnClick="uxLinkButton_AddEUDAccess_Click" />
<asp:LinkButton ID="uxLinkButton_AddEudAccessrecursive" runat="server" Text="Add EUD Access Recursive" OnClick="uxLinkButton_AddEUDAccessRecursive_Click" />
<telerik:RadTreeView ID="uxTreeView_Categories" runat="server" AllowNodeEditing="true" OnNodeClick="uxTreeView_Categories_NodeClick" OnNodeEdit="uxTreeView_Categories_NodeEdit" OnNodeExpand="uxTreeView_Categories_NodeExpand" OnNodeDrop="uxTreeView_Categories_HandleDrop" />
<div id="uxDiv_CategoryDetails" runat="server"></div>
<asp:UpdatePanel ID="uxPanel_CategoryDetails" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblEntry" runat="server" Text="Entry:" />
<asp:Label ID="uxLabel_Entry" runat="server" />
<asp:Label ID="lblSLAType" runat="server" Text="SLA Type:" />
<asp:Label ID="uxLabel_SLAType" runat="server" />
<asp:Label ID="lblApprovalCycle" runat="server" Text="Approval Cycle:" />
<asp:Label ID="uxLabel_ApprovalCycle" runat="server" />
<asp:Label ID="lblCallScript" runat="server" Text="Call Script:" />
<asp:Label ID="uxLabel_CallScript" runat="server" />
<asp:Label ID="lblAvailableToEUD" runat="server" Text="Available To EUD:" />
<asp:Label ID="uxLabel_AvailableToEUD" runat="server" />
<asp:PlaceHolder ID="uxPlaceholder_CustomFields" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_OthersToNotify" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Skills" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Groups" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_AssociatedCorrTemplates" runat="server" />
<input type="hidden" id="uxHidden_MenuID" runat="server" />
<input type="hidden" id="uxHidden_CopyNodeID" runat="server" />
