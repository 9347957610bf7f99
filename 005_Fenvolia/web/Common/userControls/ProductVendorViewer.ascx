<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.ProductVendorViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_ProductVendors" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddVendor" runat="server" OnClick="uxLinkButton_AddVendor_Click" Text="Add Vendor" />
<asp:LinkButton ID="uxLinkButton_DeleteProduct" runat="server" Text="Delete Product" />
<fw:FenvoliaGridView ID="uxGridView_Vendors" DataSourceID="uxObjectDataSource_Vendors" DataKeyNames="Identifier" runat="server" OnDataBound="uxGridView_Vendors_DataBound" OnRowDataBound="uxGridView_Vendors_RowDataBound" OnRowUpdating="uxGridView_Vendors_RowUpdating" />
<asp:ObjectDataSource ID="uxObjectDataSource_Vendors" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.ProductVendorViewer" SelectMethod="uxObjectDataSource_Vendors_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_Vendors_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Vendors_Update" runat="server" OnSelected="uxObjectDataSource_Vendors_Selected" OnSelecting="uxObjectDataSource_Vendors_Selecting" />
<asp:HiddenField ID="uxHiddenField_PreInsertIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreInsertCustomerIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreInsertCompanyIds" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreInsertRepIds" runat="server" />
