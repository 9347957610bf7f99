<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CostCenterViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_CostCenters" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HyperLink ID="uxHyperLink_AddCistCenter" runat="server" Text="Add Cost Center" NavigateUrl="~/Desktop/TabbedPages/Configuration/Purchasing/CostCenter.aspx?menuid=purchaseCostCentersAndJobFunctions" />
<asp:LinkButton ID="uxLinkButton_DeleteCostCenter" runat="server" OnClick="uxLinkButton_DeleteCostCenter_Click" Text="Delete Cost Center" />
<fw:FenvoliaGridView ID="uxGridView_CostCenters" DataSourceID="uxObjectDataSource_CostCenters" DataKeyNames="Identifier,JobFunctionsIdentifiersString" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true" runat="server" OnDataBound="uxGridView_CostCenters_DataBound" OnRowDataBound="uxGridView_CostCenters_RowDataBound" OnRowUpdating="uxGridView_CostCenters_RowUpdating">
<Columns>
<asp:CommandField ShowEditButton="true" />
<asp:TemplateField HeaderText="Name" SortExpression="Name"><ItemTemplate><asp:HyperLink ID="uxHyperLink_NameItemTemplate" runat="server" Text='<%# Eval("Name") %>' NavigateUrl='<%# Eval("Identifier", "~/Desktop/TabbedPages/Configuration/Purchasing/CostCenter.aspx?menuid=purchaseCostCentersAndJobFunctions&ID={0}") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="uxTextBox_NameEditItemTemplate" runat="server" Text='<%# Bind("Name") %>' /></EditItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Job Functions"><ItemTemplate><%# Eval("JobFunctionsString") %></ItemTemplate><EditItemTemplate><asp:CheckBoxList ID="uxCheckBoxList_EditItemTemplate" runat="server" DataTextField="Name" DataValueField="Identifier" /></EditItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_CostCenters" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CostCenterViewer" SelectMethod="uxObjectDataSource_CostCenters_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_CostCenters_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_CostCenters_Update" runat="server" OnSelected="uxObjectDataSource_CostCenters_Selected" OnSelecting="uxObjectDataSource_CostCenters_Selecting" />
