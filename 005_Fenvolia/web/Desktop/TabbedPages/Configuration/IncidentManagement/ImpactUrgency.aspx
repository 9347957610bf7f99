<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement.ImpactUrgency" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Impact Urgency" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ImpactUrgency.ascx" TagPrefix="uc" TagName="ImpactUrgency" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<uc:ImpactUrgency ID="uxImpactUrgency" runat="server" />
</asp:Content>
