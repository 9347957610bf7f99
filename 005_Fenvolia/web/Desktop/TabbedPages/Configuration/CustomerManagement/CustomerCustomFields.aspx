<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.CustomerCustomFields" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Customer Custom Fields" %>
<%@ Register Src="~/Common/userControls/CustomFieldsConfiguration.ascx" TagPrefix="uc" TagName="CustomFieldsConfiguration" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomFieldsConfiguration ID="uxCustomFields" runat="server" StartTab="Customer" />
</asp:Content>
