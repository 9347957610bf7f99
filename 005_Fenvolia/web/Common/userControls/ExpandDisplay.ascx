<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.userControls.ExpandDisplay" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<fw:FenvoliaDialog ID="uxFenvoliaDialog_ExpandDisplay" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Details" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="uxLabel_Content" runat="server" />
<asp:Button ID="uxButton_Close" runat="server" Text="Close" OnClientClick="ExpandDisplay.close(); return false;" />
</fw:FenvoliaDialog>
