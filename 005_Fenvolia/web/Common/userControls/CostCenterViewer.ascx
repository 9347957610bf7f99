<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CostCenterViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_CostCenters" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:HyperLink ID="uxHyperLink_AddCistCenter" runat="server" Text="Add Cost Center" NavigateUrl="~/Desktop/TabbedPages/Configuration/Purchasing/CostCenter.aspx?menuid=purchaseCostCentersAndJobFunctions" />
<asp:LinkButton ID="uxLinkButton_DeleteCostCenter" runat="server" OnClick="uxLinkButton_DeleteCostCenter_Click" Text="Delete Cost Center" />
<fw:FenvoliaGridView ID="uxGridView_CostCenters" DataSourceID="uxObjectDataSource_CostCenters" DataKeyNames="Identifier,JobFunctionsIdentifiersString" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true" runat="server" OnDataBound="uxGridView_CostCenters_DataBound" OnRowDataBound="uxGridView_CostCenters_RowDataBound" OnRowUpdating="uxGridView_CostCenters_RowUpdating">
<Columns>
<asp:HyperLinkField DataTextField="Name" HeaderText="Name" SortExpression="Name" DataNavigateUrlFields="Identifier" DataNavigateUrlFormatString="~/Desktop/TabbedPages/Configuration/Purchasing/CostCenter.aspx?menuid=purchaseCostCentersAndJobFunctions&amp;ID={0}" />
<asp:BoundField DataField="JobFunctionsString" HeaderText="Job Functions" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_CostCenters" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.CostCenterViewer" SelectMethod="uxObjectDataSource_CostCenters_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_CostCenters_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_CostCenters_Update" runat="server" OnSelected="uxObjectDataSource_CostCenters_Selected" OnSelecting="uxObjectDataSource_CostCenters_Selecting" />
