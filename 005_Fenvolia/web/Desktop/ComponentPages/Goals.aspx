<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.Goals" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Goals</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxupn_Goals" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddProduct" runat="server" Text="Add Product" />
<fw:FenvoliaGridView ID="uxggv_Goals" runat="server" OnDataBound="uxggv_Goals_DataBound" OnRowDeleted="uxggv_Goals_RowDeleted" OnRowDeleting="uxggv_Goals_RowDeleting" OnRowUpdated="uxggv_Goals_RowUpdated" OnRowUpdating="uxggv_Goals_RowUpdating" />
<asp:ObjectDataSource ID="uxObjectDataSource_Goals" TypeName="Fenvolia.Desktop.ComponentPages.Goals" SelectMethod="Select" SortParameterName="sortExpression" runat="server" OnSelected="uxObjectDataSource_Goals_Selected" />
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" OnClick="uxbtn_Refresh_Click" Text="Refresh" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</form>
</body>
</html>
