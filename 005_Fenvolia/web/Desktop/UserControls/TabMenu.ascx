<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.TabMenu" %>
<%@ Register Src="~/Common/userControls/SelectCustomerDialog.ascx" TagPrefix="uc" TagName="SelectCustomerDialog" %>
<%@ Register Src="~/Desktop/UserControls/DesktopCreateToolbar.ascx" TagPrefix="uc" TagName="DesktopCreateToolbar" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<uc:SelectCustomerDialog ID="uxSelectCustomerDialog" runat="server" OnCustomerSelectionCompleted="uxSelectCustomerDialog_CustomerSelectionCompleted" />
<a id="uxLink_Action" runat="server">Create</a>
<asp:PlaceHolder ID="uxPlaceHolder_DesktopCreateToolbar_Left" runat="server">
<uc:DesktopCreateToolbar ID="uxDesktopCreateToolbar_Left" runat="server" /></asp:PlaceHolder>
<div id="uxUl_Tabs" runat="server"></div>
<div id="uxDiv_ContextMenus" runat="server"></div>
<asp:PlaceHolder ID="uxPlaceHolder_DesktopCreateToolbar_Right" runat="server">
<uc:DesktopCreateToolbar ID="uxDesktopCreateToolbar_Right" runat="server" /></asp:PlaceHolder>
<%-- The create menu that uxLink_Action opens; TabMenu shows each entry by the rep's roles and the modules in use. --%>
<telerik:RadContextMenu ID="uxRadContextMenu_BigMenu" runat="server"><Items><telerik:RadMenuItem><ItemTemplate>
<ul>
	<li id="uxLi_NewIncident" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Incident/Default.aspx'); return false;">New Incident</a></li>
	<li id="uxLi_NewProblem" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Problem/Default.aspx'); return false;">New Problem</a></li>
	<li id="uxLi_NewChange" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Change/Default.aspx'); return false;">New Change</a></li>
	<li id="uxLi_NewPurchase" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Purchase/Default.aspx'); return false;">New Purchase</a></li>
	<li id="uxLi_NewCustomer" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Customer/Default.aspx'); return false;">New Customer</a></li>
	<li id="uxLi_NewCompany" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Company/Default.aspx'); return false;">New Company</a></li>
	<li id="uxLi_NewAsset" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Asset/Asset.aspx'); return false;">New Asset</a></li>
	<li id="uxLi_NewAssetWizard" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Asset/AssetCreationWizard.aspx'); return false;">Multiple Asset Wizard</a></li>
	<li id="uxLi_NewDynamicAssetScan" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Asset/DynamicAssetScans.aspx'); return false;">New Dynamic Asset Scan</a></li>
	<li id="uxLi_NewAssetScanComparison" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Common/Asset/dialogs/AssetScanComparison.aspx'); return false;">New Asset Scan Comparison</a></li>
	<li id="uxLi_NewLicenseProfile" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Asset/SoftwareLicense.aspx'); return false;">New License Profile</a></li>
	<li id="uxLi_ConfigurationItem" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'ConfigurationItem/Default.aspx'); return false;">New Configuration Item</a></li>
	<li id="uxLi_NewKnowledgeEntry" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'KBase/KnowledgeEntry.aspx'); return false;">New Knowledge Entry</a></li>
	<li id="uxLi_NewProduct" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Product/Default.aspx'); return false;">New Product</a></li>
	<li id="uxLi_ServiceContract" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'ServiceContract/Default.aspx'); return false;">New Service Contract</a></li>
	<li id="uxLi_FAQ" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'FAQ/Default.aspx'); return false;">New FAQ</a></li>
	<li id="uxLi_Headline" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Headlines/Default.aspx'); return false;">New Headline</a></li>
	<li id="uxLi_ServiceCatalog" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Desktop/TabbedPages/Configuration/ServiceCatalogManagement/ServiceCatalogPage.aspx'); return false;">Service Catalog</a></li>
	<li id="uxLi_Reports" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Desktop/TabbedPages/Reports/Explorer.aspx'); return false;">Reports</a></li>
	<asp:PlaceHolder ID="uxPlaceHolder_ViewsCharts" runat="server">
		<li id="uxLi_StandardQuery" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Desktop/TabbedPages/QueryEngine/Design.aspx'); return false;">New View</a></li>
		<li id="uxLi_ManageQueries" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Desktop/TabbedPages/QueryEngine/Manage.aspx'); return false;">Manage Views</a></li>
		<li id="uxLi_ChartDesigner" runat="server"><a href="javascript:void(0)" onclick="window.open(cSupportRoot + 'Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx'); return false;">New Chart</a></li>
	</asp:PlaceHolder>
</ul>
</ItemTemplate></telerik:RadMenuItem></Items></telerik:RadContextMenu>
<asp:HiddenField ID="uxHiddenField_MenuAction" runat="server" OnValueChanged="uxHiddenField_MenuAction_ValueChanged" />
<asp:HiddenField ID="uxHiddenField_NewTabName" runat="server" />
<asp:HiddenField ID="uxHiddenField_SharedTab" runat="server" />
<asp:Button ID="uxButton_SelectServices" runat="server" OnClick="uxButton_SelectServices_Click" Text="Select Services" style="display:none" />
