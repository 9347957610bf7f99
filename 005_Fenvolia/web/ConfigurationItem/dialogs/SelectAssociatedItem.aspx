<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ConfigurationItemPages.dialogs.SelectAssociatedItem" %>
<%@ Register Src="~/Common/userControls/CustomerSelect.ascx" TagPrefix="uc" TagName="CustomerSelect" %>
<%@ Register Src="~/Common/userControls/RepSelect.ascx" TagPrefix="uc" TagName="RepSelect" %>
<%@ Register Src="~/Common/userControls/CompanySelect.ascx" TagPrefix="uc" TagName="CompanySelect" %>
<%@ Register Src="~/Common/userControls/AssetSelect.ascx" TagPrefix="uc" TagName="AssetSelect" %>
<%@ Register Src="~/Common/userControls/GroupSelect.ascx" TagPrefix="uc" TagName="GroupSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Select Associated Item</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager" runat="server" EnablePartialRendering="true" />
<asp:Label ID="uxLabel_Header" runat="server" />
<uc:CustomerSelect ID="uxAssociatedItem_Customer" runat="server" SearchSettingsCookieName="CustomerSearchSettings" />
<uc:RepSelect ID="uxAssociatedItem_Rep" runat="server" SearchSettingsCookieName="RepSearchSettings" />
<uc:CompanySelect ID="uxAssociatedItem_Company" runat="server" SearchSettingsCookieName="CompanySearchSettings" />
<uc:AssetSelect ID="uxAssociatedItem_Asset" runat="server" SearchSettingsCookieName="AssetSearchSettings" />
<uc:GroupSelect ID="uxAssociatedItem_RepGroup" runat="server" ShowRepGroupsOnly="true" />
<uc:GroupSelect ID="uxAssociatedItem_CustomerGoup" runat="server" ShowCustomerGroupsOnly="true" />
</form>
</body>
</html>
