<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.LicensedPageBase" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Configuration Item</title>

</head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
