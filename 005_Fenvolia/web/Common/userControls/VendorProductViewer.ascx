<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.VendorProductViewer" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:ScriptManagerProxy ID="ScriptManagerProxy_VendorProductViewer" runat="server" />
<telerik:RadAjaxManagerProxy ID="RadAjaxManagerProxy_VendorProductViewer" runat="server" />
<asp:LinkButton ID="uxLinkButton_AddProduct" runat="server" OnClick="uxLinkButton_AddProduct_Click" Text="Add Product" />
<asp:LinkButton ID="uxLinkButton_DeleteProduct" runat="server" OnClick="uxLinkButton_DeleteProduct_Click" Text="Delete Product" />
<fw:FenvoliaGridView ID="uxGridView_Products" DataSourceID="uxObjectDataSource_Products" DataKeyNames="Identifier" runat="server" OnDataBound="uxGridView_Products_DataBound" OnRowDataBound="uxGridView_Products_RowDataBound" OnRowUpdating="uxGridView_Products_RowUpdating" />
<asp:ObjectDataSource ID="uxObjectDataSource_Products" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.VendorProductViewer" SelectMethod="uxObjectDataSource_Products_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_Products_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Products_Update" runat="server" OnSelected="uxObjectDataSource_Products_Selected" OnSelecting="uxObjectDataSource_Products_Selecting" />
<asp:HiddenField ID="uxHiddenField_PreInsertIds" runat="server" />
