<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<telerik:RadTabStrip ID="uxRadTabStrip" runat="server" MultiPageID="uxRadMultiPage" SelectedIndex="0"><Tabs><telerik:RadTab Text="Support Representatives" /><telerik:RadTab Text="Customers" /><telerik:RadTab Text="Assets" /><telerik:RadTab Text="Configuration Items" /></Tabs></telerik:RadTabStrip>
<telerik:RadMultiPage ID="uxRadMultiPage" runat="server"><telerik:RadPageView ID="uxPageViewSupportRep" runat="server">
<fw:FenvoliaGridView ID="uxggv_RepGroups" DataSourceID="uxObjectDataSource_RepGroups" runat="server" OnDataBound="uxggv_RepGroups_DataBound" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="Name"><ItemTemplate><asp:LinkButton ID="uxLabel_NameItemTemplate" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
<asp:BoundField DataField="SupportRepMemberCount" HeaderText="Members" SortExpression="SupportRepMembers.Count" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_RepGroups" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadRepGroups" SortParameterName="sortExpression" runat="server" />
<asp:Button ID="uxButton_DeleteRepGroup" runat="server" OnClick="uxButton_DeleteRepGroup_Click" Text="Delete Rep Group" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewCustomer" runat="server">
<fw:FenvoliaGridView ID="uxggv_CustomerGroups" DataSourceID="uxObjectDataSource_CustomerGroups" runat="server" OnDataBound="uxggv_CustomerGroups_DataBound" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="Name"><ItemTemplate><asp:LinkButton ID="uxLabel_NameItemTemplate" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
<asp:BoundField DataField="CustomerMemberCount" HeaderText="Customers" SortExpression="CustomerMembers.Count" />
<asp:BoundField DataField="CompanyMemberCount" HeaderText="Companies" SortExpression="CompanyMembers.Count" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_CustomerGroups" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadCustomerGroups" SortParameterName="sortExpression" runat="server" />
<asp:Button ID="uxButton_DeleteCustomerGroup" runat="server" OnClick="uxButton_DeleteCustomerGroup_Click" Text="Delete Customer Group" />
<a href="javascript:openCustomerGroups(0);">New Customer Group</a>
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewAsset" runat="server">
<fw:FenvoliaGridView ID="uxggv_AssetGroups" DataSourceID="uxObjectDataSource_AssetGroups" runat="server" OnDataBound="uxggv_AssetGroups_DataBound" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="Name"><ItemTemplate><asp:LinkButton ID="uxLabel_NameItemTemplate" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
<asp:BoundField DataField="AssetMemberCount" HeaderText="Members" SortExpression="AssetMembers.Count" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_AssetGroups" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadAssetGroups" SortParameterName="sortExpression" runat="server" />
<asp:Button ID="uxButton_DeleteAssetGroup" runat="server" OnClick="uxButton_DeleteAssetGroup_Click" Text="Delete Asset Group" />
</telerik:RadPageView><telerik:RadPageView ID="uxPageViewConfigurationItem" runat="server">
<fw:FenvoliaGridView ID="uxggv_ConfigurationItemGroups" DataSourceID="uxObjectDataSource_ConfigurationItemGroups" runat="server" OnDataBound="uxggv_ConfigurationItemGroups_DataBound" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateField HeaderText="Name" SortExpression="Name"><ItemTemplate><asp:LinkButton ID="uxLabel_NameItemTemplate" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
<asp:BoundField DataField="ConfigurationItemMemberCount" HeaderText="Members" SortExpression="ConfigurationItemMembers.Count" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_ConfigurationItemGroups" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups" SelectMethod="LoadConfigurationItemGroups" SortParameterName="sortExpression" runat="server" />
<asp:Button ID="uxButton_DeleteConfigurationItemGroup" runat="server" OnClick="uxButton_DeleteConfigurationItemGroup_Click" Text="Delete Configuration Item Group" />
</telerik:RadPageView></telerik:RadMultiPage>
