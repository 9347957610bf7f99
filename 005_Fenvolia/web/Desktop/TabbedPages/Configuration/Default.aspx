<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.Default" MasterPageFile="~/Desktop/MasterPages/Site.Master" Title="Default" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ConfigurationTiles.ascx" TagPrefix="uc" TagName="ConfigurationTiles" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ConfigurationIcons.ascx" TagPrefix="uc" TagName="ConfigurationIcons" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:ConfigurationTiles ID="ConfigurationTiles" runat="server" />
<uc:ConfigurationIcons ID="ConfigurationIcons" runat="server" />
</asp:Content>
