<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.CostCenterSelect" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:LinkButton ID="uxLinkButton_CostCenter" runat="server" Text="Cost Center" OnClientClick="CostCenterSelect.ShowTreeView(); return false;" />
<asp:Label ID="uxLabel_CostCenter" runat="server" />
<telerik:RadTreeView ID="uxRadTreeView_CostCenters" runat="server" style="display:none" />
<asp:LinkButton ID="uxLinkButton_JobFunction" runat="server" Text="Job Function" OnClientClick="CostCenterSelect.ShowTreeView(); return false;" />
<asp:Label ID="uxLabel_JobFunction" runat="server" />
