<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.IncidentManagement.CustomStatuses" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Custom Statuses" %>
<%@ Register Src="~/Common/userControls/CustomStatuses.ascx" TagPrefix="uc" TagName="CustomStatuses" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:CustomStatuses ID="uxCustomStatuses_Incident" runat="server" StatusType="Incident" />
</asp:Content>
