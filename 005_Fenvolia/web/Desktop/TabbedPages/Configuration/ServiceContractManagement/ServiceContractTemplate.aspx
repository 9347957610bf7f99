<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.LicensedPageBase" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Service Contract Template" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
</asp:Content>
