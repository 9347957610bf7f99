<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.ChangeManagement.CustomStatuses" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Custom Statuses" %>
<%@ Register Src="~/Common/userControls/CustomStatuses.ascx" TagPrefix="uc" TagName="CustomStatuses" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomStatuses ID="uxCustomStatuses_Change" runat="server" StatusType="Change" />
</asp:Content>
