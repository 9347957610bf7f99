<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.PrintWorkItemControl" %>
<%@ Register Assembly="Fenvolia.cSupport.Web" Namespace="Fenvolia.cSupport.Web.UI.WebControls" TagPrefix="cs" %>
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
<asp:PlaceHolder ID="uxPlaceHolder_FAQ" runat="server" Visible="false">
<table><tr id="uxTableRow_FAQHeader" runat="server" visible="false"><td>
</td></tr></table>
<table><tr id="uxTableRow_FAQTopic" runat="server" visible="false"><td>
<asp:Label ID="lblFAQTopic" runat="server" Text="FAQ Topic:" />
<asp:Literal ID="txtFAQTopic" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_FAQPosition" runat="server" visible="false"><td>
<asp:Label ID="lblFAQPosition" runat="server" Text="FAQ Position:" />
<asp:Literal ID="txtFAQPosition" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_FAQAvailableTo" runat="server" visible="false"><td>
<asp:Label ID="lblFAQAvailableTo" runat="server" Text="FAQ Available To:" />
<asp:Literal ID="txtFAQAvailableTo" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_FAQQuestion" runat="server" visible="false"><td>
<asp:Label ID="lblFAQQuestion" runat="server" Text="FAQ Question:" />
<asp:Literal ID="txtFAQQuestion" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_FAQAnswer" runat="server" visible="false"><td>
<asp:Label ID="lblFAQAnswer" runat="server" Text="FAQ Answer:" />
<asp:Literal ID="txtFAQAnswer" runat="server" />
</td></tr></table>
</asp:PlaceHolder>
<asp:Label ID="lblAssetWorkItemItemCount" runat="server" />
<asp:Literal ID="txtAssetWorkItemItemCount" runat="server" />
<asp:Label ID="lblAssetItemCostPrice" runat="server" />
<asp:Literal ID="txtAssetItemCostPrice" runat="server" />
<asp:Label ID="lblAssetItemListPrice" runat="server" />
<asp:Literal ID="txtAssetItemListPrice" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_Customer" runat="server" Visible="false">
<asp:Label ID="lblCustomerName" runat="server" Text="Customer Name:" />
<asp:Literal ID="txtCustomerName" runat="server" />
<asp:Label ID="lblCustomerNumber" runat="server" Text="Customer Number:" />
<asp:Literal ID="txtCustomerNumber" runat="server" />
<asp:Label ID="lblCustomerLocation" runat="server" Text="Customer Location:" />
<asp:Literal ID="txtCustomerLocation" runat="server" />
<asp:Label ID="lblCustomerDepartment" runat="server" Text="Customer Department:" />
<asp:Literal ID="txtCustomerDepartment" runat="server" />
<asp:Label ID="lblCustomerCompany" runat="server" Text="Customer Company:" />
<asp:Literal ID="txtCustomerCompany" runat="server" />
<asp:Label ID="lblCustomerPhone" runat="server" Text="Customer Phone:" />
<asp:Literal ID="txtCustomerPhone" runat="server" />
<asp:Label ID="lblCustomerEmail" runat="server" Text="Customer Email:" />
<asp:Literal ID="txtCustomerEmail" runat="server" />
</asp:PlaceHolder>
<table><tr id="uxTableRow_DetailsHeader" runat="server"><td></td></tr></table>
<table><tr id="uxTableRow_ServiceContractName" runat="server" visible="false"><td>
<asp:Label ID="lblServiceContractName" runat="server" Text="Service Contract Name:" />
<asp:Literal ID="lblServiceContractValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ContractID" runat="server" visible="false"><td>
<asp:Label ID="lblContractID" runat="server" Text="Contract ID:" />
<asp:Literal ID="lblContractIDValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_Number" runat="server"><td>
<asp:Label ID="lblNumber" runat="server" Text="Number:" />
<asp:Literal ID="lblNumberValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_AltNumber" runat="server"><td>
<asp:Label ID="lblAltNumber" runat="server" Text="Alt Number:" />
<asp:Literal ID="lblAltNumberValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_RequestNumber" runat="server" visible="false"><td>
<asp:Label ID="lblRequestNumber" runat="server" Text="Request Number:" />
<asp:Literal ID="lblRequestNumberValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_Status" runat="server"><td>
<asp:Label ID="lblStatus" runat="server" Text="Status:" />
<asp:Literal ID="lblStatusValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_Priority" runat="server"><td>
<asp:Label ID="lblPriority" runat="server" Text="Priority:" />
<asp:Literal ID="lblPriorityValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_Imact" runat="server"><td>
<asp:Label ID="lblImpact" runat="server" Text="Impact:" />
<asp:Literal ID="lblImpactValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_Urgency" runat="server"><td>
<asp:Label ID="lblUrgency" runat="server" Text="Urgency:" />
<asp:Literal ID="lblUrgencyValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_PublishedStatus" runat="server" visible="false"><td>
<asp:Label ID="lblPublishedStatus" runat="server" Text="Published Status:" />
<asp:Literal ID="lblPublishedStatusValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ChangeType" runat="server" visible="false"><td>
<asp:Label ID="lblChangeType" runat="server" Text="Change Type:" />
<asp:Literal ID="lblChangeTypeValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_CostCenter" runat="server" visible="false"><td>
<asp:Label ID="lblCostCenter" runat="server" Text="Cost Center:" />
<asp:Literal ID="lblCostCenterValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_JobFunction" runat="server" visible="false"><td>
<asp:Label ID="lblJobFunction" runat="server" Text="Job Function:" />
<asp:Literal ID="lblJobFunctionValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ContractType" runat="server" visible="false"><td>
<asp:Label ID="lblContractType" runat="server" Text="Contract Type:" />
<asp:Literal ID="lblContractTypeValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_DurationStart" runat="server" visible="false"><td>
<asp:Label ID="lblDurationStart" runat="server" Text="Duration Start:" />
<asp:Literal ID="lblDurationStartValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_DurationEnd" runat="server" visible="false"><td>
<asp:Label ID="lblDurationEnd" runat="server" Text="Duration End:" />
<asp:Literal ID="lblDurationEndValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_DurationCount" runat="server" visible="false"><td>
<asp:Label ID="lblDurationCount" runat="server" Text="Duration Count:" />
<asp:Literal ID="lblDurationCountValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_UsedCount" runat="server" visible="false"><td>
<asp:Label ID="lblUsedCount" runat="server" Text="Used Count:" />
<asp:Literal ID="lblUsedCountValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_EnableAutomatedReminder" runat="server" visible="false"><td>
<asp:Label ID="lblEnableAutomatedReminder" runat="server" Text="Enable Automated Reminder:" />
<asp:Literal ID="lblEnableAutomatedReminderValue" runat="server" />
</td></tr></table>
<asp:PlaceHolder ID="uxPlaceHolder_Category" runat="server" Visible="false">
<asp:Label ID="lblCategorization" runat="server" Text="Categorization:" />
<asp:Literal ID="lblCategorizationValue" runat="server" />
</asp:PlaceHolder>
<table><tr id="uxTableRow_DetailFieldsSplitter" runat="server"><td></td></tr></table>
<asp:PlaceHolder ID="uxPlaceHolder_Assignee" runat="server" Visible="false">
<asp:Label ID="lblAssignee" runat="server" Text="Assignee:" />
<asp:Literal ID="txtAssignee" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Group" runat="server" Visible="false">
<asp:Label ID="lblGroup" runat="server" Text="Group:" />
<asp:Literal ID="txtGroup" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_EffectiveSla" runat="server" Visible="false">
<asp:Label ID="lblEffectiveSla" runat="server" Text="Effective SLA:" />
<asp:Literal ID="txtEffectiveSla" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_For" runat="server" Visible="false">
<asp:Label ID="lblRecipient" runat="server" Text="Recipient:" />
<asp:Literal ID="txtRecipient" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_RecipientEmail" runat="server">
<asp:Label ID="uxLabel_EmailRecipient" runat="server" Text="Email:" />
<asp:Label ID="uxLabel_Recipient_Email" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RecipientPhone" runat="server">
<asp:Label ID="uxLabel_Recipient_PhoneLabel" runat="server" Text="Phone:" />
<asp:Label ID="uxLabel_Recipient_Phone" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RecipientAddress" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_RecipientAddress1" runat="server">
<asp:Label ID="uxLabel_Recipient_AddressLabel1" runat="server" Text="Address 1:" />
<asp:Label ID="uxLabel_Recipient_Address1" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RecipientAddress23" runat="server">
<asp:Label ID="uxLabel_Recipient_AddressLabel23" runat="server" Text="Address 2-3:" />
<asp:Label ID="uxLabel_Recipient_Address23" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RecipientCityStateZip" runat="server">
<asp:Label ID="uxLabel_Recipient_CityStateZipLabel" runat="server" Text="City, State, Zip:" />
<asp:Label ID="uxLabel_Recipient_CityStateZip" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RecipientCountry" runat="server">
<asp:Label ID="uxLabel_Recipient_CountryLabel" runat="server" Text="Country:" />
<asp:Label ID="uxLabel_Recipient_Country" runat="server" />
</asp:PlaceHolder>
</asp:PlaceHolder>
</asp:PlaceHolder>
<table><tr id="uxTableRow_RecipientSplitter" runat="server"><td></td></tr></table>
<asp:PlaceHolder ID="uxPlaceHolder_RequestedBy" runat="server" Visible="false">
<asp:Label ID="lblRequestedBy" runat="server" Text="Requested By:" />
<asp:Literal ID="txtRequestedBy" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_RequestedByEmail" runat="server">
<asp:Label ID="uxLabel_EmailRequestedBy" runat="server" Text="Email:" />
<asp:Label ID="uxLabel_RequestedBy_Email" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RequestedByPhone" runat="server">
<asp:Label ID="uxLabel_RequestedBy_PhoneLabel" runat="server" Text="Phone:" />
<asp:Label ID="uxLabel_RequestedBy_Phone" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RequestedByAddress" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_RequestedByAddress1" runat="server">
<asp:Label ID="uxLabel_RequestedBy_AddressLabel1" runat="server" Text="Address 1:" />
<asp:Label ID="uxLabel_RequestedBy_Address1" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RequestedByAddress23" runat="server">
<asp:Label ID="uxLabel_RequestedBy_AddressLabel23" runat="server" Text="Address 2-3:" />
<asp:Label ID="uxLabel_RequestedBy_Address23" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RequestedByCityStateZip" runat="server">
<asp:Label ID="uxLabel_RequestedBy_CityStateZipLabel" runat="server" Text="City, State, Zip:" />
<asp:Label ID="uxLabel_RequestedBy_CityStateZip" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RequestedByCountry" runat="server">
<asp:Label ID="uxLabel_RequestedBy_CountryLabel" runat="server" Text="Country:" />
<asp:Label ID="uxLabel_RequestedBy_Country" runat="server" />
</asp:PlaceHolder>
</asp:PlaceHolder>
</asp:PlaceHolder>
<table><tr id="uxTableRow_RequestedBySplitter" runat="server"><td></td></tr></table>
<asp:PlaceHolder ID="uxPlaceHolder_BillTo" runat="server" Visible="false">
<asp:Label ID="lblBillTo" runat="server" Text="Bill To:" />
<asp:Literal ID="txtBillTo" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_BillToEmail" runat="server">
<asp:Label ID="uxLabel_EmailBillTo" runat="server" Text="Email:" />
<asp:Label ID="uxLabel_BillTo_Email" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_BillToPhone" runat="server">
<asp:Label ID="uxLabel_BillTo_PhoneLabel" runat="server" Text="Phone:" />
<asp:Label ID="uxLabel_BillTo_Phone" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_BillToAddress" runat="server">
<asp:PlaceHolder ID="uxPlaceHolder_BillToAddress1" runat="server">
<asp:Label ID="uxLabel_BillTo_AddressLabel1" runat="server" Text="Address 1:" />
<asp:Label ID="uxLabel_BillTo_Address1" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_BillToAddress23" runat="server">
<asp:Label ID="uxLabel_BillTo_AddressLabel23" runat="server" Text="Address 2-3:" />
<asp:Label ID="uxLabel_BillTo_Address23" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_BillToCityStateZip" runat="server">
<asp:Label ID="uxLabel_BillTo_CityStateZipLabel" runat="server" Text="City, State, Zip:" />
<asp:Label ID="uxLabel_BillTo_CityStateZip" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_BillToCountry" runat="server">
<asp:Label ID="uxLabel_BillTo_CountryLabel" runat="server" Text="Country:" />
<asp:Label ID="uxLabel_BillTo_Country" runat="server" />
</asp:PlaceHolder>
</asp:PlaceHolder>
</asp:PlaceHolder>
<table><tr id="uxTableRow_AssigneeSplitter" runat="server"><td></td></tr></table>
<table><tr id="uxTableRow_FollowupDate" runat="server"><td>
<asp:Label ID="lblFollowupDate" runat="server" Text="Followup Date:" />
</td><td id="tdFollowup" runat="server">
<asp:Literal ID="ltlFollowupDate" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_NextEscalationDate" runat="server"><td>
<asp:Label ID="lblNextEscalationDate" runat="server" Text="Next Escalation Date:" />
</td><td id="tdNexEscalatin" runat="server">
<asp:Literal ID="ltlNextEscalationDate" runat="server" />
<asp:Literal ID="ltlNextEscalationEvent" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_OpenedDate" runat="server"><td>
<asp:Label ID="lblOpenedDate" runat="server" />
<asp:Literal ID="ltlOpenedDate" runat="server" />
<asp:Literal ID="ltlIncidentAuthor" runat="server" />
<asp:Literal ID="ltlVia" runat="server" />
<asp:Literal ID="ltlSource" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ConversionDate" runat="server" visible="false"><td>
<asp:Label ID="lblConversionDate" runat="server" Text="Conversion Date:" />
<asp:Literal ID="ltlConversionDate" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ModifiedDate" runat="server"><td>
<asp:Label ID="lblModifiedDate" runat="server" Text="Modified Date:" />
</td><td id="tdModifiedDate" runat="server">
<asp:Literal ID="ltlModifiedDate" runat="server" />
<asp:Literal ID="ltlModifiedBy" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_AuthorizedDate" runat="server" visible="false"><td>
<asp:Label ID="lblAuthorizedDate" runat="server" Text="Authorized Date:" />
</td><td id="tdAuthorizedDate" runat="server">
<asp:Literal ID="ltlAuthorizedDate" runat="server" />
<asp:Literal ID="ltlAuthorizedBy" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ScheduledImplementationDate" runat="server" visible="false"><td>
<asp:Label ID="lblScheduledImplementationDate" runat="server" Text="Scheduled Implementation Date:" />
<asp:Literal ID="lblScheduledImplementationDateValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ActualImplementationDate" runat="server" visible="false"><td>
<asp:Label ID="lblActualImplementationDate" runat="server" Text="Actual Implementation Date:" />
<asp:Literal ID="lblActualImplementationDateValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ReviewDate" runat="server" visible="false"><td>
<asp:Label ID="lblReviewDate" runat="server" Text="Review Date:" />
<asp:Literal ID="lblReviewDateValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_DueDate" runat="server" visible="false"><td>
<asp:Label ID="lblDueDate" runat="server" Text="Due Date:" />
<asp:Literal ID="lblDueDateValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ClosedDate" runat="server"><td>
<asp:Label ID="lblClosedDate" runat="server" Text="Closed Date:" />
</td><td id="tdClosedDate" runat="server">
<asp:Literal ID="ltlClosedDate" runat="server" />
<asp:Literal ID="ltlClosedBy" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ExpirationDate" runat="server" visible="false"><td>
<asp:Label ID="lblExpirationDate" runat="server" Text="Expiration Date:" />
<asp:Literal ID="lblExpirationDateValue" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_ServiceContract" runat="server" visible="false"><td>
<asp:Label ID="lblNewServiceContract" runat="server" Text="New Service Contract:" />
<asp:Literal ID="txtServiceContract" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_DetailsTableSplitter" runat="server"><td></td></tr></table>
<asp:PlaceHolder ID="uxPlaceHolder_LineItems" runat="server" Visible="false">
<asp:Table ID="tblLineItems" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_OTN" runat="server" Visible="false">
<asp:Table ID="tblIncidentOTN" runat="server" />
<asp:Label ID="uxLabel_OtnType" runat="server" />
<asp:Table ID="tblCategoryOTN" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_CustomerCompanyOtn" runat="server" Visible="false">
<asp:Table ID="tblCustomerOTN" runat="server" />
<asp:Table ID="tblCompanyOTN" runat="server" />
</asp:PlaceHolder>
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RelatedIncidents" runat="server">
<asp:Table ID="tblRelatedIncidents" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_AssociateWorkItems" runat="server" Visible="false">
<asp:Table ID="tblAssociatedWorkItems" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_AssociateConfigurationItems" runat="server" Visible="false">
<asp:Table ID="tblAssociatedConfigurationItems" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RelatedHierarchy" runat="server" Visible="false">
<table><tr id="trRelatedIncidentsSection" runat="server"><td>
<asp:Literal ID="ltlRelatedIncidentsLabel" runat="server" />
</td></tr></table>
<table id="tblHierarchy" runat="server"></table>
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_CustomFields" runat="server">
<table><tr id="trCustomSectionLabel" runat="server"><td></td></tr></table>
<asp:Literal ID="ltlCustomSectionLabel" runat="server" />
<asp:PlaceHolder ID="phCustomFields" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Customers" runat="server" Visible="false">
<asp:Table ID="tblCustomers" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Companies" runat="server">
<asp:Table ID="tblCompanies" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Assets" runat="server">
<asp:Table ID="tblAsset" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Scans" runat="server" Visible="false">
<asp:Table ID="tblIncidentScans" runat="server" />
<asp:Label ID="uxLabel_ScanType" runat="server" />
<asp:Table ID="tblAssetScans" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_HoursOfOperation" runat="server" Visible="false">
<asp:Table ID="tblHoursOfOperation" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_BlockedDates" runat="server" Visible="false">
<asp:Table ID="tblBlockedDates" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_InternalContacts" runat="server" Visible="false">
<asp:Table ID="tblInternalContacts" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ExternalContacts" runat="server" Visible="false">
<asp:Table ID="tblExternalContacts" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ServiceContracts" runat="server">
<asp:Label ID="lblContractName" runat="server" Text="Contract Name:" />
<asp:Literal ID="txtContractName" runat="server" />
<asp:Label ID="lblContractLineName" runat="server" Text="Contract Line Name:" />
<asp:Literal ID="txtContractLineName" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ShortDescription" runat="server">
<asp:Literal ID="txtShortDescription" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Reason" runat="server" Visible="false">
<asp:Literal ID="txtReason" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Description" runat="server" Visible="false">
<asp:Literal ID="txtDescription" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Comments" runat="server" Visible="false">
<asp:Literal ID="txtComments" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Workaround" runat="server" Visible="false">
<asp:Literal ID="txtWorkaround" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_RootCause" runat="server" Visible="false">
<asp:Literal ID="txtRootCause" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Results" runat="server" Visible="false">
<asp:Literal ID="txtResults" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Resolution" runat="server" Visible="false">
<asp:Literal ID="txtResolution" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Headline" runat="server" Visible="false">
<table><tr id="uxTableRow_HeadlineHeader" runat="server" visible="false"><td>
</td></tr></table>
<table><tr id="uxTableRow_HeadlineAudience" runat="server" visible="false"><td>
<asp:Label ID="lblHeadlineAudience" runat="server" Text="Headline Audience:" />
<asp:Literal ID="txtHeadlineAudience" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_HeadlineExpiration" runat="server" visible="false"><td>
<asp:Label ID="lblHeadlineExpiration" runat="server" Text="Headline Expiration:" />
<asp:Literal ID="txtHeadlineExpiration" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_HeadlineMessage" runat="server" visible="false"><td>
<asp:Label ID="lblHeadlineMessage" runat="server" Text="Headline Message:" />
<asp:Literal ID="txtHeadlineMessage" runat="server" />
</td></tr></table>
<table><tr id="uxTableRow_HeadlineDetails" runat="server" visible="false"><td>
<asp:Label ID="lblHeadlineDetails" runat="server" Text="Headline Details:" />
<asp:Literal ID="txtHeadlineDetails" runat="server" />
</td></tr></table>
</asp:PlaceHolder>
<table><tr><td id="Td1" runat="server"></td></tr></table>
<table><tr><td id="Td2" runat="server"></td></tr></table>
<table><tr><td id="Td3" runat="server"></td></tr></table>
<table><tr><td id="Td4" runat="server"></td></tr></table>
<table><tr><td id="Td5" runat="server"></td></tr></table>
<asp:PlaceHolder ID="uxPlaceHolder_Attachments" runat="server" Visible="false">
<asp:Table ID="tblAttachments" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_Group_Access" runat="server" Visible="false">
<asp:Table ID="tableGroupAccess" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_History" runat="server" Visible="false">
<cs:HistoryGrid ID="idAuditHistory" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_WorkHistory" runat="server">
<cs:HistoryGrid ID="idWorkHistory" runat="server" />
<asp:Label ID="lblTotalTimeWorked" runat="server" Text="Total Time Worked:" />
<asp:Literal ID="txtTotalTimeWorkedHr" runat="server" />
<asp:Literal ID="txtTotalTimeWorkedMin" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_CustomerWorkHistory" runat="server">
<cs:HistoryGrid ID="idCustomerWorkHistory" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_SlaHistory" runat="server">
<cs:HistoryGrid ID="idSLAHistory" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_ApprovalHistory" runat="server">
<cs:HistoryGrid ID="idApprovalHistory" runat="server" />
</asp:PlaceHolder>
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_SLAMatrix" runat="server" Visible="false">
<asp:Table ID="tblSummary" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="uxPlaceHolder_AdditionalHistory" runat="server" Visible="false">
<cs:HistoryGrid ID="idCorrespondenceHistory" runat="server" />
</asp:PlaceHolder>
