<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" />
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewSupportRep" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewCustomer" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewAsset" runat="server"></telerik:RadPageView><telerik:RadPageView ID="uxPageViewConfigurationItem" runat="server"></telerik:RadPageView></telerik:RadMultiPage>
<fw:FenvoliaGridView ID="uxggv_RepGroups" DataSourceID="uxObjectDataSource_RepGroups" runat="server" OnDataBound="uxggv_RepGroups_DataBound" />
<asp:ObjectDataSource ID="uxObjectDataSource_RepGroups" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadRepGroups" SortParameterName="sortExpression" runat="server" />
<fw:FenvoliaGridView ID="uxggv_CustomerGroups" DataSourceID="uxObjectDataSource_CustomerGroups" runat="server" OnDataBound="uxggv_CustomerGroups_DataBound" />
<asp:ObjectDataSource ID="uxObjectDataSource_CustomerGroups" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadCustomerGroups" SortParameterName="sortExpression" runat="server" />
<fw:FenvoliaGridView ID="uxggv_AssetGroups" DataSourceID="uxObjectDataSource_AssetGroups" runat="server" OnDataBound="uxggv_AssetGroups_DataBound" />
<asp:ObjectDataSource ID="uxObjectDataSource_AssetGroups" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadAssetGroups" SortParameterName="sortExpression" runat="server" />
<fw:FenvoliaGridView ID="uxggv_ConfigurationItemGroups" DataSourceID="uxObjectDataSource_ConfigurationItemGroups" runat="server" OnDataBound="uxggv_ConfigurationItemGroups_DataBound" />
<asp:ObjectDataSource ID="uxObjectDataSource_ConfigurationItemGroups" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadConfigurationItemGroups" SortParameterName="sortExpression" runat="server" />
<asp:Button ID="uxButton_DeleteRepGroup" runat="server" OnClick="uxButton_DeleteRepGroup_Click" Text="Delete Rep Group" />
<asp:Button ID="uxButton_DeleteCustomerGroup" runat="server" OnClick="uxButton_DeleteCustomerGroup_Click" Text="Delete Customer Group" />
<asp:Button ID="uxButton_DeleteAssetGroup" runat="server" OnClick="uxButton_DeleteAssetGroup_Click" Text="Delete Asset Group" />
<asp:Button ID="uxButton_DeleteConfigurationItemGroup" runat="server" OnClick="uxButton_DeleteConfigurationItemGroup_Click" Text="Delete Configuration Item Group" />
