<%@ Control Language="C#" Inherits="Fenvolia.Common.userControls.CompanyInfo" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:LinkButton ID="uxLinkButton_Company" runat="server" />
<asp:Label ID="uxLabel_CompanyDisabled" runat="server" Visible="false" />
<div id="uxDiv_CompanyWithDetails" runat="server">
<asp:Label ID="uxLabel_Company" runat="server" />
<asp:Image ID="uxImage_CompanyMoreInfo" runat="server" /></div>
<div id="uxDiv_Unassigned" runat="server">Unassigned</div>
<telerik:RadToolTip ID="uxRadToolTip_MoreInfo" runat="server">
<asp:Label ID="uxLabel_MoreCompanyInfo_PhoneLabel" runat="server" Text="Phone:" />
<asp:Label ID="uxLabel_MoreCompanyInfo_Phone" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Address" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_Address1" runat="server">
<asp:Label ID="uxLabel_MoreCompanyInfo_AddressLabel1" runat="server" Text="Address 1:" />
<asp:Label ID="uxLabel_MoreCompanyInfo_Address1" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Address23" runat="server">
<asp:Label ID="uxLabel_MoreCompanyInfo_AddressLabel23" runat="server" Text="Address 2-3:" />
<asp:Label ID="uxLabel_MoreCompanyInfo_Address23" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_CityStateZip" runat="server">
<asp:Label ID="uxLabel_MoreCompanyInfo_CityStateZipLabel" runat="server" Text="City, State, Zip:" />
<asp:Label ID="uxLabel_MoreCompanyInfo_CityStateZip" runat="server" /></asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Country" runat="server">
<asp:Label ID="uxLabel_MoreCompanyInfo_CountryLabel" runat="server" Text="Country:" />
<asp:Label ID="uxLabel_MoreCompanyInfo_Country" runat="server" /></asp:PlaceHolder></asp:PlaceHolder>
<asp:LinkButton ID="uxLinkButton_ViewCompanyDetails" runat="server" Text="View Company Details" /></telerik:RadToolTip>
