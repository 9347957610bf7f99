<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ViewConfigDocuments" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="View Config Documents" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fwc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:HyperLink ID="hlCreate" runat="server" Text="Create" />
<telerik:RadToolTip ID="uxRadToolTip_NoTemplates" runat="server" />
<asp:Label ID="uxLabel_NoTemplates" runat="server" />
<asp:HyperLink ID="hlCopySLA" runat="server" Visible="false" Text="Copy SLA" NavigateUrl="javascript:cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/CopySLA.aspx', 500, 250, null);" />
<div id="divCopyDefinition" runat="server" visible="false"><a id="idCopyDefinition" runat="server" href="javascript:cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/CopyEUD.aspx', 500, 250, null);">Copy Definition</a></div>
<div id="divManageCustomFields" runat="server" visible="false"><a id="idManageCustomFields" runat="server" href="CustomerManagement/ManageEudCustomFieldAccess.aspx?menuid=endUserDesktop">Manage Custom Field Access</a></div>
<asp:PlaceHolder ID="uxPlaceHolder_SupportReps" runat="server" Visible="false">
<a id="uxChangePrimaryGroupLink" runat="server"></a>
<asp:PlaceHolder ID="uxPlaceHolder_RepPermissions" runat="server">
<a id="uxChangePermissionsLink" runat="server"></a>
</asp:PlaceHolder>
<a id="uxExportToExcelLink" runat="server"></a>
<a id="idDelete" runat="server">Delete</a>
</asp:PlaceHolder>
<cs:cSupportDataGrid ID="viwConfigDocuments" SourceXML="~/Common/data/FenvoliaDataGridViews.xml" runat="server"><Columns><fwc:RowSelectorColumn AllowSelectAll="true" IdentifierField="ID" /><asp:TemplateColumn Visible="false"><ItemTemplate><asp:LinkButton ID="uxLinkButton_EditBasics" runat="server" Text="Basics" /> <asp:LinkButton ID="uxLinkButton_EditUI" runat="server" Text="Design" /></ItemTemplate></asp:TemplateColumn></Columns></cs:cSupportDataGrid>
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
<script type="text/javascript">
// A row opens its record in the editor that the view's Create link opens (Page_Load sets RowClick),
// named by ID and with the view's menuid.
function openConfigEditor(page, id, idName, extra) {
	var menu = /[?&]menuid=([^&#]*)/i.exec(window.location.search);
	document.location.href = page + '?menuid=' + (menu ? menu[1] : '') + (extra || '') + '&' + (idName || 'ID') + '=' + encodeURIComponent(id);
}
function openIncidentTemplate(id) { openConfigEditor('IncidentManagement/IncidentTemplates.aspx', id); }
function openSLA(id) { openConfigEditor('SLAManagement/ServiceLevelAgreement.aspx', id); }
function openSupportCenter(id) { openConfigEditor('SupportRepresentatives/SupportCenters.aspx', id); }
function openEUDDefinition(id) { openConfigEditor('CustomerManagement/EndUserDesktopNewStyle.aspx', id); }
function openEUDDesign(id) { openConfigEditor('CustomerManagement/EndUserDesktopDesign.aspx', id); }
function openLocation(id) { openConfigEditor('SupportRepresentatives/Locations.aspx', id); }
function openRep(id) { openConfigEditor('SupportRepresentatives/SupportRepresentatives.aspx', id, 'id', '&source=1'); }
function openAssetType(id) { openConfigEditor('AssetManagement/Types.aspx', id); }
function openScanSet(id) { openConfigEditor('AssetManagement/ScanDefinitions.aspx', id); }
function openDiagnosis(id) { openConfigEditor('Administration/Diagnostics.aspx', id); }
function openCorrespondenceTemplate(id) { openConfigEditor('Notifications/CorrespondenceTemplates.aspx', id); }
function openApprovalCycle(id) { openConfigEditor('ApprovalManagement/ApprovalCycle.aspx', id); }
function openChangeTemplate(id) { openConfigEditor('ChangeManagement/ChangeTemplates.aspx', id); }
function openPurchaseTemplate(id) { openConfigEditor('Purchasing/PurchaseTemplates.aspx', id); }
function openServiceContractTemplate(id) { openConfigEditor('ServiceContractManagement/ServiceContractTemplate.aspx', id); }
function openServiceCatalog(id) { openConfigEditor('ServiceCatalogManagement/ServiceCatalog.aspx', id); }
function openCiRelationship(id) { openConfigEditor('CMDB/Relationship.aspx', id); }
function openCiType(id) { openConfigEditor('CMDB/CIType.aspx', id); }
function openCiCustomNotification(id) { openConfigEditor('Notifications/ConfigurationItemCustomNotification.aspx', id); }
function openAssetCustomNotification(id) { openConfigEditor('Notifications/AssetCustomNotification.aspx', id); }
function openAlertCustomNotification(id) { openConfigEditor('Notifications/AlertCustomNotification.aspx', id); }
// The reps' Delete link deletes the ticked reps through the page's Delete button.
function deleteSelectedReps() {
	if (confirm('Delete the selected support representatives?')) { document.getElementById('<%= uxButton_Delete.ClientID %>').click(); }
}
</script>
</asp:Content>
