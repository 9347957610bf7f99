<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ViewConfigDocuments" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="View Config Documents" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:HyperLink ID="hlCreate" runat="server" Text="Create" />
<telerik:RadToolTip ID="uxRadToolTip_NoTemplates" runat="server" />
<asp:Label ID="uxLabel_NoTemplates" runat="server" />
<asp:HyperLink ID="hlCopySLA" runat="server" Text="Copy SLA" />
<div id="divCopyDefinition" runat="server"></div>
<a id="idCopyDefinition" runat="server"></a>
<div id="divManageCustomFields" runat="server"></div>
<a id="idManageCustomFields" runat="server"></a>
<asp:PlaceHolder ID="uxPlaceHolder_SupportReps" runat="server" />
<a id="uxChangePrimaryGroupLink" runat="server"></a>
<asp:PlaceHolder ID="uxPlaceHolder_RepPermissions" runat="server" />
<a id="uxChangePermissionsLink" runat="server"></a>
<a id="uxExportToExcelLink" runat="server"></a>
<a id="idDelete" runat="server"></a>
<cs:cSupportDataGrid ID="viwConfigDocuments" runat="server" />
<asp:Button ID="uxButton_Delete" runat="server" OnClick="uxButton_Delete_Click" Text="Delete" />
</asp:Content>
