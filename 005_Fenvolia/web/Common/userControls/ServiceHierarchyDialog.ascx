<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.userControls.ServiceHierarchyDialog" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_ServiceHierarchy" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_TotalTimeWorked" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Change" runat="server">
<asp:Label ID="uxLabel_ChangeBox" runat="server" />
<asp:Label ID="uxLabel_Change" runat="server" Text="Change" />
</asp:PlaceHolder>
<asp:Literal ID="uxLiteral_BoxSeparator" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Purchase" runat="server">
<asp:Label ID="uxLabel_PurchaseBox" runat="server" />
<asp:Label ID="uxLabel_Purchase" runat="server" Text="Purchase" />
</asp:PlaceHolder>
<telerik:RadTreeView ID="uxRadTreeView_Hierarchy" runat="server" DataTextField="Name" DataValueField="TreeValue" DataFieldID="Identifier" DataFieldParentID="ParentID" OnNodeDataBound="uxRadTreeView_Hierarchy_NodeDataBound" />
<asp:Button ID="uxButton_Close" runat="server" OnClick="uxButton_Close_Click" Text="Close" OnClientClick="ServiceHierarchyDialog.close(); return false;" />
</fw:FenvoliaDialog>
