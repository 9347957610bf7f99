<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ServiceRequestPages.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Service Request</title>

</head>
<body>
<form id="form1" runat="server">
<h3><img src="Images/Service.Catalog.18.png" alt="" /> <asp:Label ID="uxLabel_Title" runat="server" /></h3>
<div>Requested for: <asp:Label ID="uxLabel_Customer" runat="server" /></div>
<p><asp:Label ID="uxLabel_Description" runat="server" /></p>
<asp:CheckBoxList ID="uxCheckBoxList_Services" runat="server" />
<asp:Button ID="uxButton_Order" runat="server" OnClick="uxButton_Order_Click" Text="Order" />
<asp:BulletedList ID="uxBulletedList_Results" runat="server" />
</form>
</body>
</html>
