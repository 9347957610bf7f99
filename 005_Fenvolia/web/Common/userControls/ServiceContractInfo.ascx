<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.ServiceContractInfo" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:LinkButton ID="uxLinkButton_ServiceContract" runat="server" Text="Service Contract" />
<asp:Label ID="uxLabel_ServiceContractDisabled" runat="server" Visible="false" Text="Service Contract" />
<div id="uxDiv_None" runat="server">None</div>
<div id="uxDiv_Courtesy" runat="server">Courtesy Ticket</div>
<div id="uxDiv_ServiceContractWithDetails" runat="server">
<asp:Label ID="uxLabel_ServiceContract" runat="server" />
<asp:Image ID="uxImage_ServiceContractMoreInfo" runat="server" /></div>
<telerik:RadToolTip ID="uxRadToolTip_MoreInfo" runat="server">
<asp:Label ID="uxLabel_ContractIDLabel" runat="server" Text="Contract ID:" />
<asp:Label ID="uxLabel_ContractID" runat="server" />
<asp:Label ID="uxLabel_DurationInfoLabel" runat="server" Text="Duration Info:" />
<asp:Label ID="uxLabel_DurationInfo" runat="server" />
<asp:LinkButton ID="uxLinkButton_ViewServiceContractDetails" runat="server" Text="View Service Contract Details" /></telerik:RadToolTip>
