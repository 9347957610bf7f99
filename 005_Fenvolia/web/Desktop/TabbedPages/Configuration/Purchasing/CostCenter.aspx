<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Purchasing.CostCenter" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Cost Center" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/Purchasing/CostCenter.ascx" TagPrefix="uc" TagName="CostCenterPage" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CostCenterPage ID="CostCenterPage" runat="server" />
</asp:Content>
