<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives.RepPermissionsSummarized" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Rep Permissions Summarized" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:Table ID="tblReps" runat="server" />
</asp:Content>
