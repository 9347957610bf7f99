<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives.Sessions" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Sessions" %>
<%@ Register Src="~/Licensing/Sessions.ascx" TagPrefix="uc" TagName="Sessions" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:Sessions ID="uxSessionView" runat="server" ViewType="Config" />
</asp:Content>
