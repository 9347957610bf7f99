<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ConfigurationItemPages.dialogs.SelectVendor" %>
<%@ Register Src="~/Common/userControls/CustomerSelect.ascx" TagPrefix="uc" TagName="CustomerSelect" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Src="~/Common/userControls/CompanySelect.ascx" TagPrefix="uc" TagName="CompanySelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Vendor</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Label ID="uxLabel_Header" runat="server" Text="Select Vendor" />
<asp:DropDownList ID="uxDropDownList_Type" runat="server" AutoPostBack="true"><asp:ListItem Value="0" Text="Customer" /><asp:ListItem Value="1" Text="Representative" /><asp:ListItem Value="2" Text="Company" /></asp:DropDownList>
<uc:CustomerSelect ID="uxAssociatedItem_Customer" runat="server" SearchSettingsCookieName="CustomerSearchSettings" />
<uc:RepSelect ID="uxAssociatedItem_Rep" runat="server" SearchSettingsCookieName="RepSearchSettings" />
<uc:CompanySelect ID="uxAssociatedItem_Company" runat="server" SearchSettingsCookieName="CompanySearchSettings" />
</form>
</body>
</html>
