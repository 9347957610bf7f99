<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.CompanyCustomFields" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Company Custom Fields" %>
<%@ Register Src="~/Common/userControls/CustomFieldsConfiguration.ascx" TagPrefix="uc" TagName="CustomFieldsConfiguration" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomFieldsConfiguration ID="uxCustomFields" runat="server" StartTab="Company" />
</asp:Content>
