<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Purchasing.VendorProductImport" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Vendor Product Import" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/Purchasing/VendorProductImport.ascx" TagPrefix="uc" TagName="VendorProductImport" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:VendorProductImport ID="VendorProductImportPage" runat="server" />
</asp:Content>
