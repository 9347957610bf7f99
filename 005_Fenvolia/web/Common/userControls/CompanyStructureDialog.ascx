<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CompanyStructureDialog" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_CompanyStructure" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadTreeView ID="uxRadTreeView_CompanyStructure" runat="server" DataTextField="DisplayName" DataValueField="Identifier" DataFieldID="Identifier" DataFieldParentID="ParentID" OnNodeDataBound="uxRadTreeView_CompanyStructure_NodeDataBound" />
<asp:Button ID="uxButton_Close" runat="server" OnClick="uxButton_Close_Click" Text="Close" OnClientClick="CompanyStructureDialog.close(); return false;" />
</fw:FenvoliaDialog>
