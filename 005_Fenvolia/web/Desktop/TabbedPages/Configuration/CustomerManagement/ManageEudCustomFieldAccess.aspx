<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.ManageEudCustomFieldAccess" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Manage Eud Custom Field Access" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/CustomerManagement/ManageEudCustomFieldAccess.ascx" TagPrefix="uc" TagName="ManageEudCustomFieldAccess" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:ManageEudCustomFieldAccess ID="uxEndUserDesktopPage" runat="server" />
</asp:Content>
