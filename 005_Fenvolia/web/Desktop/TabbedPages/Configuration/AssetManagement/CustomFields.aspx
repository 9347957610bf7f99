<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.AssetManagement.CustomFields" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Custom Fields" %>
<%@ Register Src="~/Common/userControls/CustomFieldsConfiguration.ascx" TagPrefix="uc" TagName="CustomFieldsConfiguration" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomFieldsConfiguration ID="uxCustomFields" runat="server" StartTab="Asset" />
</asp:Content>
