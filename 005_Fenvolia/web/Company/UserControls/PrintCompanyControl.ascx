<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CompanyPages.UserControls.PrintCompanyControl" AutoEventWireup="false" %>
<asp:Label ID="lblCompanyName" runat="server" Text="Company Name:" />
<asp:Label ID="txtName" runat="server" />
<asp:Label ID="lblPrimaryContact" runat="server" Text="Primary Contact:" />
<asp:Label ID="txtPrimaryContactName" runat="server" />
<asp:Label ID="lblCompanyNumber" runat="server" Text="Company Number:" />
<asp:Label ID="txtCompanyNumber" runat="server" />
<asp:Label ID="lblRegion" runat="server" Text="Region:" />
<asp:Label ID="txtRegion" runat="server" />
<asp:Label ID="lblPhone" runat="server" Text="Phone:" />
<asp:Label ID="txtPhone" runat="server" />
<asp:Label ID="lblIndustry" runat="server" Text="Industry:" />
<asp:Label ID="txtIndustry" runat="server" />
<asp:Label ID="lblLocation" runat="server" Text="Location:" />
<asp:Label ID="txtLocation" runat="server" />
<asp:Label ID="lblStreetAddress1" runat="server" Text="Street Address:" />
<asp:Label ID="txtStreetAddress1" runat="server" />
<asp:Label ID="txtStreetAddress2" runat="server" />
<asp:Label ID="txtStreetAddress3" runat="server" />
<asp:Label ID="lblStreetCity" runat="server" Text="Street City:" />
<asp:Label ID="txtStreetCity" runat="server" />
<asp:Label ID="lblStreetState" runat="server" Text="Street State:" />
<asp:Label ID="txtStreetState" runat="server" />
<asp:Label ID="lblStreetPostalCode" runat="server" Text="Street Postal Code:" />
<asp:Label ID="txtStreetPostalCode" runat="server" />
<asp:Label ID="lblStreetCountry" runat="server" Text="Street Country:" />
<asp:Label ID="txtStreetCountry" runat="server" />
<asp:Label ID="lblMailingAddress1" runat="server" Text="Mailing Address:" />
<asp:Label ID="txtMailingAddress1" runat="server" />
<asp:Label ID="txtMailingAddress2" runat="server" />
<asp:Label ID="txtMailingAddress3" runat="server" />
<asp:Label ID="lblMailingCity" runat="server" Text="Mailing City:" />
<asp:Label ID="txtMailingCity" runat="server" />
<asp:Label ID="lblMailingState" runat="server" Text="Mailing State:" />
<asp:Label ID="txtMailingState" runat="server" />
<asp:Label ID="lblMailingPostalCode" runat="server" Text="Mailing Postal Code:" />
<asp:Label ID="txtMailingPostalCode" runat="server" />
<asp:Label ID="lblMailingCountry" runat="server" Text="Mailing Country:" />
<asp:Label ID="txtMailingCountry" runat="server" />
<asp:Label ID="lblSLAType" runat="server" Text="SLA Type:" />
<asp:Label ID="lstSLAType" runat="server" />
<asp:Label ID="lblComments" runat="server" Text="Comments:" />
<asp:Label ID="txtComments" runat="server" />
<table id="tblCustomFields" runat="server"><tr><td><table>
<asp:PlaceHolder ID="phCustomFields" runat="server" />
</table></td></tr></table>
<asp:Literal ID="ltlMembers" runat="server" />
<asp:PlaceHolder ID="OTN" runat="server" Visible="false">
<asp:Table ID="tblCompanyOTN" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ServiceContracts" runat="server" Visible="false">
<asp:Table ID="uxTable_ServiceContracts" runat="server" />
</asp:PlaceHolder>
<asp:Literal ID="txtAuditHistory" runat="server" />
<asp:Label ID="uxLabel_ApprovalCycleName" runat="server" />
<asp:Label ID="uxLabel_AssociatedConfigurationItemName" runat="server" />
<table><tr id="uxTableRow_Vendor" runat="server" visible="false"><td>
<asp:Label ID="lblVendor" runat="server" Text="Vendor:" />
<asp:Literal ID="txtVendor" runat="server" />
</td></tr></table>
<asp:PlaceHolder ID="uxPlaceHolder_VendorProducts" runat="server" Visible="false">
<asp:Table ID="uxTable_VendorProducts" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Assets" runat="server" Visible="false">
<asp:Table ID="tblAsset" runat="server" />
</asp:PlaceHolder>
<asp:Label ID="lblAssetName" runat="server" />
<asp:Literal ID="txtAssetName" runat="server" />
<asp:Label ID="lblAssetType" runat="server" />
<asp:Literal ID="txtAssetType" runat="server" />
<asp:Label ID="lblAssetOwner" runat="server" />
<asp:Literal ID="txtAssetOwner" runat="server" />
<asp:Label ID="lblAssetModel" runat="server" />
<asp:Literal ID="txtAssetModel" runat="server" />
<asp:Label ID="lblAssetManufacturer" runat="server" />
<asp:Literal ID="txtAssetManufacturer" runat="server" />
<asp:Label ID="lblAssetPurchaseDate" runat="server" />
<asp:Literal ID="txtAssetPurchaseDate" runat="server" />
<asp:Label ID="lblAssetTagNum" runat="server" />
<asp:Literal ID="txtAssetTagNum" runat="server" />
<asp:Label ID="lblAssetMED" runat="server" />
<asp:Literal ID="txtAssetMED" runat="server" />
<asp:Label ID="lblAssetSerNum" runat="server" />
<asp:Literal ID="txtAssetSerNum" runat="server" />
<asp:Label ID="lblAssetLocation" runat="server" />
<asp:Literal ID="txtAssetLocation" runat="server" />
<asp:Label ID="lblAssetWED" runat="server" />
<asp:Literal ID="txtAssetWED" runat="server" />
