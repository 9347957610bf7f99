<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Purchasing.CustomStatuses" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Custom Statuses" %>
<%@ Register Src="~/Common/userControls/CustomStatuses.ascx" TagPrefix="uc" TagName="CustomStatuses" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomStatuses ID="uxCustomStatuses_Purchase" runat="server" StatusType="Purchase" />
</asp:Content>
