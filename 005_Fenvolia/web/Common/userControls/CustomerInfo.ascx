<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.CustomerInfo" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:LinkButton ID="uxLinkButton_Customer" runat="server" />
<asp:Label ID="uxLabel_CustomerDisabled" runat="server" Visible="false" />
<div id="uxDiv_CustomerWithDetails" runat="server">
<asp:Label ID="uxLabel_Customer" runat="server" />
<asp:Image ID="uxImage_CustomerMoreInfo" runat="server" /></div>
<div id="uxDiv_Unassigned" runat="server">Unassigned</div>
<telerik:RadToolTip ID="uxRadToolTip_MoreInfo" runat="server">
<asp:LinkButton ID="uxLinkButton_Email" runat="server" Text="Email" />
<asp:Label ID="uxLabel_EmailDisabled" runat="server" Visible="false" Text="Email" />
<asp:Label ID="uxLabel_MoreCustomerInfo_Email" runat="server" />
<asp:Label ID="uxLabel_MoreCustomerInfo_PhoneLabel" runat="server" Text="Phone:" />
<asp:Label ID="uxLabel_MoreCustomerInfo_Phone" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Address" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_Address1" runat="server">
<asp:Label ID="uxLabel_MoreCustomerInfo_AddressLabel1" runat="server" Text="Address 1:" />
<asp:Label ID="uxLabel_MoreCustomerInfo_Address1" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Address23" runat="server">
<asp:Label ID="uxLabel_MoreCustomerInfo_AddressLabel23" runat="server" Text="Address 2-3:" />
<asp:Label ID="uxLabel_MoreCustomerInfo_Address23" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_CityStateZip" runat="server">
<asp:Label ID="uxLabel_MoreCustomerInfo_CityStateZipLabel" runat="server" Text="City, State, Zip:" />
<asp:Label ID="uxLabel_MoreCustomerInfo_CityStateZip" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Country" runat="server">
<asp:Label ID="uxLabel_MoreCustomerInfo_CountryLabel" runat="server" Text="Country:" />
<asp:Label ID="uxLabel_MoreCustomerInfo_Country" runat="server" /></asp:PlaceHolder></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Company" runat="server">
<asp:Label ID="uxLabel_MoreCustomerInfo_CompanyLabel" runat="server" Text="Company:" />
<asp:Label ID="uxLabel_MoreCustomerInfo_Company" runat="server" /></asp:PlaceHolder>
<asp:Panel ID="uxPanel_CustomerHistory" runat="server">
<asp:LinkButton ID="uxLinkButton_OpenTickets" runat="server" Text="Open Tickets" />
<asp:Label ID="uxLabel_OpenCount" runat="server" />
<asp:LinkButton ID="uxLinkButton_Suspended" runat="server" Text="Suspended" />
<asp:Label ID="uxLabel_SuspendedCount" runat="server" />
<asp:LinkButton ID="uxLinkButton_ClosedTickets" runat="server" Text="Closed Tickets" />
<asp:Label ID="uxLabel_ClosedCount" runat="server" />
<asp:LinkButton ID="uxLinkButton_Reopened" runat="server" Text="Reopened" />
<asp:Label ID="uxLabel_ReopenedCount" runat="server" /></asp:Panel>
<asp:LinkButton ID="uxLinkButton_ViewCustomerDetails" runat="server" Text="View Customer Details" /></telerik:RadToolTip>
