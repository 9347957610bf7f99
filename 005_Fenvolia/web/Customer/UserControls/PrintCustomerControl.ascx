<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CustomerPages.UserControls.PrintCustomerControl" AutoEventWireup="false" %>
<asp:Label ID="lblCustomerEmail" runat="server" Text="Email:" />
<asp:Literal ID="txtCustomerEmail" runat="server" />
<asp:Label ID="lblCustomerPhone" runat="server" Text="Phone:" />
<asp:Literal ID="txtCustomerPhone" runat="server" />
<asp:Label ID="lblCustomerFirstName" runat="server" Text="First Name:" />
<asp:Literal ID="txtCustomerFirstName" runat="server" />
<asp:Label ID="lblCustomerLastName" runat="server" Text="Last Name:" />
<asp:Literal ID="txtCustomerLastName" runat="server" />
<asp:Label ID="lblCustomerID" runat="server" Text="Customer Number:" />
<asp:Literal ID="txtCustomerID" runat="server" />
<asp:Label ID="lblCustomerTitle" runat="server" Text="Title:" />
<asp:Literal ID="txtCustomerTitle" runat="server" />
<asp:Label ID="lblCustomerEUDuserName" runat="server" Text="EUD User Name:" />
<asp:Literal ID="txtCustomerEUDuserName" runat="server" />
<asp:Label ID="lblCustomerEUDpassword" runat="server" Text="EUD Password:" />
<asp:Literal ID="txtCustomerEUDpassword" runat="server" />
<asp:Label ID="lblCustomerFax" runat="server" Text="Fax:" />
<asp:Literal ID="txtCustomerFax" runat="server" />
<asp:Label ID="lblCustomerCellular" runat="server" Text="Cellular:" />
<asp:Literal ID="txtCustomerCellular" runat="server" />
<asp:Label ID="lblAddressCity" runat="server" Text="City:" />
<asp:Literal ID="txtAddressCity" runat="server" />
<asp:Label ID="lblAddressState" runat="server" Text="State:" />
<asp:Literal ID="txtAddressState" runat="server" />
<asp:Label ID="lblAddressZipPostal" runat="server" Text="ZIP/Postal Code:" />
<asp:Literal ID="txtAddressZipPostal" runat="server" />
<asp:Label ID="lblAddressCountry" runat="server" Text="Country:" />
<asp:Literal ID="txtAddressCountry" runat="server" />
<asp:Label ID="lblAddress" runat="server" Text="Address:" />
<asp:Literal ID="txtAddress1" runat="server" />
<asp:Literal ID="txtAddress2" runat="server" />
<asp:Literal ID="txtAddress3" runat="server" />
<asp:Label ID="lblCompany" runat="server" Text="Company:" />
<asp:Literal ID="txtCompany" runat="server" />
<asp:Label ID="lblCompanyLocation" runat="server" Text="Location:" />
<asp:Literal ID="txtCompanyLocation" runat="server" />
<asp:Label ID="lblCompanyManager" runat="server" Text="Manager:" />
<asp:Literal ID="txtComapnyManager" runat="server" />
<asp:Label ID="lblCompanyDepartment" runat="server" Text="Department:" />
<asp:Literal ID="txtCompanyDepartment" runat="server" />
<asp:Label ID="lblMiscSLAtype" runat="server" Text="SLA Type:" />
<asp:Literal ID="txtMiscSLAtype" runat="server" />
<asp:Label ID="lblMiscSource" runat="server" Text="Source:" />
<asp:Literal ID="txtMiscSource" runat="server" />
<asp:Label ID="lblMiscComments" runat="server" Text="Comments:" />
<asp:Literal ID="txtMiscComments" runat="server" />
<table id="tblCustomFields" runat="server"><tr><td><table>
<asp:PlaceHolder ID="phCustomFields" runat="server" />
</table></td></tr></table>
<asp:Label ID="lblCustomerApproved" runat="server" Text="Approved:" />
<asp:Literal ID="txtCustomerApproved" runat="server" />
<asp:Label ID="lblUserName" runat="server" Text="User Name:" />
<asp:Literal ID="txtUserName" runat="server" />
<asp:Label ID="lblUserName2" runat="server" Text="Secondary User Name:" />
<asp:Literal ID="txtUserName2" runat="server" />
<asp:Label ID="lblPassword" runat="server" Text="Password:" />
<asp:Literal ID="ltlCustomerApproved" runat="server" />
<asp:Label ID="lblCanViewCompanyIncidents" runat="server" Text="Can View Company Incidents:" />
<asp:Literal ID="ltlCanViewCompanyIncidents" runat="server" />
<asp:Label ID="lblCanViewDeptIncidents" runat="server" Text="Can View Department Incidents:" />
<asp:Literal ID="ltlCanViewDeptIncidents" runat="server" />
<asp:Label ID="lblCanViewLocIncidents" runat="server" Text="Can View Location Incidents:" />
<asp:Literal ID="ltlCanViewLocIncidents" runat="server" />
<asp:Label ID="lblCanViewGroupIncidents" runat="server" Text="Can View Group Incidents:" />
<asp:Literal ID="ltlCanViewGroupIncidents" runat="server" />
<asp:Literal ID="ltlMembers" runat="server" />
<asp:PlaceHolder ID="OTN" runat="server" Visible="false">
<asp:Table ID="tblCustomerOTN" runat="server" />
<asp:Table ID="tblCompanyOTN" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ServiceContracts" runat="server" Visible="false">
<asp:Table ID="uxTable_ServiceContracts" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Companies" runat="server" Visible="false">
<asp:Table ID="uxTable_Companies" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_VendorProducts" runat="server" Visible="false">
<asp:Table ID="uxTable_VendorProducts" runat="server" />
</asp:PlaceHolder>
<asp:Literal ID="txtAuditHistory" runat="server" />
<asp:Label ID="uxLabel_ApprovalCycleName" runat="server" />
<asp:Label ID="uxLabel_PurchasingApprovalCycleName" runat="server" />
<asp:Label ID="uxLabel_AssociatedConfigurationItemName" runat="server" />
<table><tr id="uxTableRow_Vendor" runat="server" visible="false"><td>
<asp:Label ID="lblVendor" runat="server" Text="Vendor:" />
<asp:Literal ID="txtVendor" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_EudPurchase" runat="server" visible="false"><td>
<asp:Label ID="lblCanSubmitPR" runat="server" Text="Can Submit Purchase Requests:" />
<asp:Literal ID="txtCanSubmitPR" runat="server" />
<asp:Label ID="lblAllowVendorSelection" runat="server" Text="Allow Vendor Selection:" />
<asp:Literal ID="txtAllowVendorSelection" runat="server" />
<asp:Label ID="uxLabel_AllowRateEdit" runat="server" Text="Allow Rate Edit:" />
<asp:Literal ID="uxLiteral_AllowRateEdit" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_EudCanViewServiceCost" runat="server" visible="false"><td>
<asp:Label ID="lblCanViewServiceCost" runat="server" Text="Can View Service Cost:" />
<asp:Literal ID="txtCanViewServiceCost" runat="server" />
</td></tr></table>
<asp:Label ID="lblViewingHeader" runat="server" />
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
<asp:Literal ID="txtAdditionalEmailAddressesColumn1" runat="server" />
<asp:Literal ID="txtAdditionalEmailAddressesColumn2" runat="server" />
