/*
 * Fills a page section that shows one work item's fields, histories and related tables by writing
 * into the many server controls declared here. On each load it registers its companion script once
 * per page and runs a shared visibility setup. It then hands off to at most one type-specific
 * loader, chosen by the runtime type of WorkItem. The setup and the loaders all work on the same
 * control fields: captions in Label controls, values mostly in Literal controls, and groups in
 * PlaceHolder or HtmlTableRow controls that can be hidden as a unit. Because the setup runs first,
 * any setting a loader makes on a shared control is the one that reaches the output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI.WebControls;
using System.Data.SqlClient;

using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class PrintWorkItemControl : PrintControl
    {
        /// <summary>
        /// ASP.NET assigns each of these fields the control in the markup whose ID matches the
        /// field name. If the markup ID and the field name drift apart, the field is left null and
        /// the first member access on it throws NullReferenceException.
        /// </summary>
        protected Fenvolia.cSupport.Web.UI.WebControls.HistoryGrid idAuditHistory;
        protected Fenvolia.cSupport.Web.UI.WebControls.HistoryGrid idWorkHistory;
        protected Fenvolia.cSupport.Web.UI.WebControls.HistoryGrid idCustomerWorkHistory;
        protected Fenvolia.cSupport.Web.UI.WebControls.HistoryGrid idCorrespondenceHistory;
        protected Fenvolia.cSupport.Web.UI.WebControls.HistoryGrid idSLAHistory;
        protected Fenvolia.cSupport.Web.UI.WebControls.HistoryGrid idApprovalHistory;

        #region AssetFields
        /// <summary>
        /// The Literal control holding the asset name.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetName;
        /// <summary>
        /// Each asset entry pairs a caption Label with a value Literal. A Label renders inside a
        /// span element, while a Literal writes only its text, so the value lands directly in its
        /// table cell with no wrapper.
        /// </summary>
        protected System.Web.UI.WebControls.Literal txtAssetName;

        /// <summary>
        /// The Literal control holding the type of asset.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetType;
        protected System.Web.UI.WebControls.Literal txtAssetType;

        /// <summary>
        /// The Literal control holding the asset owner/customer name.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetOwner;
        protected System.Web.UI.WebControls.Literal txtAssetOwner;

        /// <summary>
        /// The Literal control holding the asset model, if supplied.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetModel;
        protected System.Web.UI.WebControls.Literal txtAssetModel;

        /// <summary>
        /// The Literal control holding the manufacturer of the asset.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetManufacturer;
        protected System.Web.UI.WebControls.Literal txtAssetManufacturer;

        /// <summary>
        /// The Literal control holding the asset purchase date and time, if supplied.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetPurchaseDate;
        protected System.Web.UI.WebControls.Literal txtAssetPurchaseDate;

        /// <summary>
        /// The Literal control holding the asset tag number, if supplied.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetTagNum;
        protected System.Web.UI.WebControls.Literal txtAssetTagNum;

        /// <summary>
        /// The Literal control holding the material expiration date, if supplied.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetMED;
        protected System.Web.UI.WebControls.Literal txtAssetMED;

        /// <summary>
        /// The Literal control holding the serial number, if supplied.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetSerNum;
        protected System.Web.UI.WebControls.Literal txtAssetSerNum;

        /// <summary>
        /// The Literal control holding the location of the asset, if supplied.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetLocation;
        protected System.Web.UI.WebControls.Literal txtAssetLocation;

        /// <summary>
        /// The Literal control holding the warranty expiration date of the asset, if supplied.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetWED;
        /// <summary>
        /// Like the other value Literals here, this one takes only a string in Text, so dates,
        /// numbers and other typed values must be converted and formatted before they are assigned.
        /// </summary>
        protected System.Web.UI.WebControls.Literal txtAssetWED;
        #endregion


        #region FAQFields
        /// <summary>
        /// A PlaceHolder writes no markup of its own, so setting Visible to false on
        /// uxPlaceHolder_FAQ leaves out all of its child controls together.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_FAQ;
        /// <summary>
        /// Each FAQ line is a server-side HtmlTableRow. With Visible set to false, the whole tr,
        /// caption and value together, is left out of the output, so one line can be dropped
        /// without leaving an empty row.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_FAQHeader;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_FAQTopic;
        protected System.Web.UI.WebControls.Label lblFAQTopic;
        protected System.Web.UI.WebControls.Literal txtFAQTopic;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_FAQPosition;
        protected System.Web.UI.WebControls.Label lblFAQPosition;
        /// <summary>
        /// The value controls in this region are Literals, and a Literal has no CssClass or style
        /// properties. Any styling must come from the surrounding table cell in the markup, not
        /// from code on these fields.
        /// </summary>
        protected System.Web.UI.WebControls.Literal txtFAQPosition;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_FAQAvailableTo;
        protected System.Web.UI.WebControls.Label lblFAQAvailableTo;
        protected System.Web.UI.WebControls.Literal txtFAQAvailableTo;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_FAQQuestion;
        protected System.Web.UI.WebControls.Label lblFAQQuestion;
        protected System.Web.UI.WebControls.Literal txtFAQQuestion;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_FAQAnswer;
        protected System.Web.UI.WebControls.Label lblFAQAnswer;
        protected System.Web.UI.WebControls.Literal txtFAQAnswer;
        #endregion

        #region Asset WorkItem Item fields
        /// <summary>
        /// The item count and the cost and list prices are shown as plain text. Whatever numeric
        /// format they need, such as decimal places or a currency sign, has to be applied before
        /// the value is assigned to Text.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblAssetWorkItemItemCount;
        protected System.Web.UI.WebControls.Literal txtAssetWorkItemItemCount;

        protected System.Web.UI.WebControls.Label lblAssetItemCostPrice;
        protected System.Web.UI.WebControls.Literal txtAssetItemCostPrice;

        protected System.Web.UI.WebControls.Label lblAssetItemListPrice;
        protected System.Web.UI.WebControls.Literal txtAssetItemListPrice;
        #endregion



        /// <summary>
        /// ASP.NET creates a new control instance for every request, so these private fields begin
        /// each request at their defaults (false, 0 or null) and keep nothing from an earlier
        /// request.
        /// </summary>
        private bool m_IsPCAsset;

        /// <summary>
        /// Used by the print dev.
        /// </summary>
        private int m_AssetTypeCollectionID;

        /// <summary>
        /// Used by the print dev.
        /// </summary>
        private int m_AssetOptionalFields;

        /// <summary>
        /// This field starts false, so code that needs it to be true for the first matrix it builds
        /// must set it before building that matrix.
        /// </summary>
        private bool isFirstMatrix;

        /// <summary>
        /// This reference is null until it is assigned, so reading any member of it before then
        /// throws.
        /// </summary>
        private IncidentStatus status;

        private bool isScheduled;
        /// <summary>
        /// The seven Label and Literal pairs that follow share the customer naming: name, number,
        /// location, department, company, phone and email. Whether they sit inside this PlaceHolder
        /// is decided by the markup, not by these declarations.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Customer;
        protected System.Web.UI.WebControls.Label lblCustomerName;
        protected System.Web.UI.WebControls.Literal txtCustomerName;
        protected System.Web.UI.WebControls.Label lblCustomerNumber;
        protected System.Web.UI.WebControls.Literal txtCustomerNumber;
        protected System.Web.UI.WebControls.Label lblCustomerLocation;
        protected System.Web.UI.WebControls.Literal txtCustomerLocation;
        protected System.Web.UI.WebControls.Label lblCustomerDepartment;
        protected System.Web.UI.WebControls.Literal txtCustomerDepartment;
        protected System.Web.UI.WebControls.Label lblCustomerCompany;
        protected System.Web.UI.WebControls.Literal txtCustomerCompany;
        protected System.Web.UI.WebControls.Label lblCustomerPhone;
        protected System.Web.UI.WebControls.Literal txtCustomerPhone;
        protected System.Web.UI.WebControls.Label lblCustomerEmail;
        protected System.Web.UI.WebControls.Literal txtCustomerEmail;
        /// <summary>
        /// Each detail field gets its own HtmlTableRow field, so any single detail line can be
        /// hidden without touching the others.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DetailsHeader;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ServiceContractName;
        protected System.Web.UI.WebControls.Label lblServiceContractName;
        /// <summary>
        /// From here on, most detail rows name the value Literal with an lbl prefix and a Value
        /// suffix. A name starting with lbl can therefore be either a Label or a Literal, so check
        /// the declared type before using Label-only properties.
        /// </summary>
        protected System.Web.UI.WebControls.Literal lblServiceContractValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ContractID;
        protected System.Web.UI.WebControls.Label lblContractID;
        protected System.Web.UI.WebControls.Literal lblContractIDValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_Number;
        protected System.Web.UI.WebControls.Label lblNumber;
        protected System.Web.UI.WebControls.Literal lblNumberValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_AltNumber;
        protected System.Web.UI.WebControls.Label lblAltNumber;
        protected System.Web.UI.WebControls.Literal lblAltNumberValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_RequestNumber;
        protected System.Web.UI.WebControls.Label lblRequestNumber;
        protected System.Web.UI.WebControls.Literal lblRequestNumberValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_Status;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.Literal lblStatusValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_Priority;
        protected System.Web.UI.WebControls.Label lblPriority;
        protected System.Web.UI.WebControls.Literal lblPriorityValue;
        /// <summary>
        /// Code must refer to this row field by exactly the name declared here. That name does not
        /// follow the same pattern as lblImpact and lblImpactValue.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_Imact;
        protected System.Web.UI.WebControls.Label lblImpact;
        protected System.Web.UI.WebControls.Literal lblImpactValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_Urgency;
        protected System.Web.UI.WebControls.Label lblUrgency;
        protected System.Web.UI.WebControls.Literal lblUrgencyValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_PublishedStatus;
        protected System.Web.UI.WebControls.Label lblPublishedStatus;
        protected System.Web.UI.WebControls.Literal lblPublishedStatusValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ChangeType;
        protected System.Web.UI.WebControls.Label lblChangeType;
        protected System.Web.UI.WebControls.Literal lblChangeTypeValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_CostCenter;
        protected System.Web.UI.WebControls.Label lblCostCenter;
        protected System.Web.UI.WebControls.Literal lblCostCenterValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_JobFunction;
        protected System.Web.UI.WebControls.Label lblJobFunction;
        protected System.Web.UI.WebControls.Literal lblJobFunctionValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ContractType;
        protected System.Web.UI.WebControls.Label lblContractType;
        protected System.Web.UI.WebControls.Literal lblContractTypeValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DurationStart;
        protected System.Web.UI.WebControls.Label lblDurationStart;
        protected System.Web.UI.WebControls.Literal lblDurationStartValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DurationEnd;
        protected System.Web.UI.WebControls.Label lblDurationEnd;
        protected System.Web.UI.WebControls.Literal lblDurationEndValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DurationCount;
        protected System.Web.UI.WebControls.Label lblDurationCount;
        protected System.Web.UI.WebControls.Literal lblDurationCountValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_UsedCount;
        protected System.Web.UI.WebControls.Label lblUsedCount;
        protected System.Web.UI.WebControls.Literal lblUsedCountValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_EnableAutomatedReminder;
        protected System.Web.UI.WebControls.Label lblEnableAutomatedReminder;
        protected System.Web.UI.WebControls.Literal lblEnableAutomatedReminderValue;
        /// <summary>
        /// The categorization value is a single Literal under its own PlaceHolder, separate from
        /// the table rows above.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Category;
        protected System.Web.UI.WebControls.Label lblCategorization;
        protected System.Web.UI.WebControls.Literal lblCategorizationValue;
        /// <summary>
        /// Splitter rows are also HtmlTableRow fields, so their visibility can be switched per row,
        /// just like the data rows they separate.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DetailFieldsSplitter;
        /// <summary>
        /// The assignee, group and effective SLA entries each have their own PlaceHolder, so any
        /// one of them can be left out without affecting the other two.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Assignee;
        protected System.Web.UI.WebControls.Label lblAssignee;
        protected System.Web.UI.WebControls.Literal txtAssignee;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Group;
        protected System.Web.UI.WebControls.Label lblGroup;
        protected System.Web.UI.WebControls.Literal txtGroup;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_EffectiveSla;
        protected System.Web.UI.WebControls.Label lblEffectiveSla;
        protected System.Web.UI.WebControls.Literal txtEffectiveSla;
        /// <summary>
        /// The recipient block uses one contact layout: a name, then email, phone and the address
        /// parts Address1, Address23, CityStateZip and Country. Each part has its own PlaceHolder,
        /// so a blank part can be hidden on its own. Unlike most values elsewhere, these parts hold
        /// their values in Label controls, which render a span.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_For;
        protected System.Web.UI.WebControls.Label lblRecipient;
        protected System.Web.UI.WebControls.Literal txtRecipient;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RecipientEmail;
        protected System.Web.UI.WebControls.Label uxLabel_EmailRecipient;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_Email;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RecipientPhone;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_PhoneLabel;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_Phone;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RecipientAddress;
        /// <summary>
        /// The address has an outer PlaceHolder plus one inner PlaceHolder per part. Hiding the
        /// outer one and hiding each inner one are separate switches, and the outcome depends on
        /// how the markup nests them.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RecipientAddress1;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_AddressLabel1;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_Address1;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RecipientAddress23;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_AddressLabel23;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_Address23;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RecipientCityStateZip;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_CityStateZipLabel;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_CityStateZip;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RecipientCountry;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_CountryLabel;
        protected System.Web.UI.WebControls.Label uxLabel_Recipient_Country;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_RecipientSplitter;
        /// <summary>
        /// The requested-by block repeats the recipient layout. Its field names differ only by the
        /// RequestedBy prefix, so code written for one block can be mirrored for the other by
        /// swapping the prefix.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RequestedBy;
        protected System.Web.UI.WebControls.Label lblRequestedBy;
        protected System.Web.UI.WebControls.Literal txtRequestedBy;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RequestedByEmail;
        protected System.Web.UI.WebControls.Label uxLabel_EmailRequestedBy;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_Email;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RequestedByPhone;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_PhoneLabel;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_Phone;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RequestedByAddress;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RequestedByAddress1;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_AddressLabel1;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_Address1;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RequestedByAddress23;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_AddressLabel23;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_Address23;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RequestedByCityStateZip;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_CityStateZipLabel;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_CityStateZip;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RequestedByCountry;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_CountryLabel;
        protected System.Web.UI.WebControls.Label uxLabel_RequestedBy_Country;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_RequestedBySplitter;
        /// <summary>
        /// The bill-to block follows the same layout with the BillTo prefix. Note that
        /// uxLabel_EmailBillTo is the caption and uxLabel_BillTo_Email is the value, and the other
        /// two blocks use the same word order.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_BillTo;
        protected System.Web.UI.WebControls.Label lblBillTo;
        protected System.Web.UI.WebControls.Literal txtBillTo;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_BillToEmail;
        protected System.Web.UI.WebControls.Label uxLabel_EmailBillTo;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_Email;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_BillToPhone;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_PhoneLabel;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_Phone;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_BillToAddress;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_BillToAddress1;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_AddressLabel1;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_Address1;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_BillToAddress23;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_AddressLabel23;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_Address23;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_BillToCityStateZip;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_CityStateZipLabel;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_CityStateZip;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_BillToCountry;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_CountryLabel;
        protected System.Web.UI.WebControls.Label uxLabel_BillTo_Country;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_AssigneeSplitter;
        /// <summary>
        /// The HtmlTableCell fields give code access to a single td apart from its row. This allows
        /// changing that cell's attributes, or hiding only the cell, while the row and its caption
        /// stay visible.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_FollowupDate;
        protected System.Web.UI.WebControls.Label lblFollowupDate;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdFollowup;
        protected System.Web.UI.WebControls.Literal ltlFollowupDate;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_NextEscalationDate;
        protected System.Web.UI.WebControls.Label lblNextEscalationDate;
        /// <summary>
        /// This cell field must be referred to by exactly the name declared here.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableCell tdNexEscalatin;
        protected System.Web.UI.WebControls.Literal ltlNextEscalationDate;
        /// <summary>
        /// The next-escalation row holds two value Literals, one for the date and one for the
        /// event, so both must be set for the row to read fully.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltlNextEscalationEvent;
        /// <summary>
        /// The opened row carries four Literals: the date, the author, the via value and the
        /// source. These are set separately, and any one left unset renders nothing.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_OpenedDate;
        protected System.Web.UI.WebControls.Label lblOpenedDate;
        protected System.Web.UI.WebControls.Literal ltlOpenedDate;
        protected System.Web.UI.WebControls.Literal ltlIncidentAuthor;
        protected System.Web.UI.WebControls.Literal ltlVia;
        protected System.Web.UI.WebControls.Literal ltlSource;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ConversionDate;
        protected System.Web.UI.WebControls.Label lblConversionDate;
        protected System.Web.UI.WebControls.Literal ltlConversionDate;
        /// <summary>
        /// The modified, authorized and closed rows each pair a date Literal with a person Literal,
        /// and each has a td field for the date cell.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ModifiedDate;
        protected System.Web.UI.WebControls.Label lblModifiedDate;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdModifiedDate;
        protected System.Web.UI.WebControls.Literal ltlModifiedDate;
        protected System.Web.UI.WebControls.Literal ltlModifiedBy;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_AuthorizedDate;
        protected System.Web.UI.WebControls.Label lblAuthorizedDate;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdAuthorizedDate;
        protected System.Web.UI.WebControls.Literal ltlAuthorizedDate;
        protected System.Web.UI.WebControls.Literal ltlAuthorizedBy;
        /// <summary>
        /// The scheduled and actual implementation, review, due and expiration dates return to the
        /// lbl-and-Value naming and have no separate td field.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ScheduledImplementationDate;
        protected System.Web.UI.WebControls.Label lblScheduledImplementationDate;
        protected System.Web.UI.WebControls.Literal lblScheduledImplementationDateValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ActualImplementationDate;
        protected System.Web.UI.WebControls.Label lblActualImplementationDate;
        protected System.Web.UI.WebControls.Literal lblActualImplementationDateValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ReviewDate;
        protected System.Web.UI.WebControls.Label lblReviewDate;
        protected System.Web.UI.WebControls.Literal lblReviewDateValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DueDate;
        protected System.Web.UI.WebControls.Label lblDueDate;
        protected System.Web.UI.WebControls.Literal lblDueDateValue;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ClosedDate;
        protected System.Web.UI.WebControls.Label lblClosedDate;
        protected System.Web.UI.HtmlControls.HtmlTableCell tdClosedDate;
        protected System.Web.UI.WebControls.Literal ltlClosedDate;
        protected System.Web.UI.WebControls.Literal ltlClosedBy;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ExpirationDate;
        protected System.Web.UI.WebControls.Label lblExpirationDate;
        protected System.Web.UI.WebControls.Literal lblExpirationDateValue;
        /// <summary>
        /// In this row, lblNewServiceContract is the caption and txtServiceContract is the value.
        /// The names do not line up, so search by type rather than by prefix.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_ServiceContract;
        protected System.Web.UI.WebControls.Label lblNewServiceContract;
        protected System.Web.UI.WebControls.Literal txtServiceContract;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_DetailsTableSplitter;
        /// <summary>
        /// Rows added to a WebControls.Table from code are not kept in view state. Every Table
        /// below must therefore be rebuilt on each request that renders it.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_LineItems;
        protected System.Web.UI.WebControls.Table tblLineItems;
        /// <summary>
        /// The OTN section has separate tables for incident, category, customer and company
        /// entries. uxLabel_OtnType and the customer-and-company PlaceHolder sit alongside them.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_OTN;
        protected System.Web.UI.WebControls.Table tblIncidentOTN;
        protected System.Web.UI.WebControls.Label uxLabel_OtnType;
        protected System.Web.UI.WebControls.Table tblCategoryOTN;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CustomerCompanyOtn;
        protected System.Web.UI.WebControls.Table tblCustomerOTN;
        protected System.Web.UI.WebControls.Table tblCompanyOTN;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RelatedIncidents;
        protected System.Web.UI.WebControls.Table tblRelatedIncidents;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_AssociateWorkItems;
        protected System.Web.UI.WebControls.Table tblAssociatedWorkItems;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_AssociateConfigurationItems;
        protected System.Web.UI.WebControls.Table tblAssociatedConfigurationItems;
        /// <summary>
        /// tblHierarchy is an HtmlTable rather than a WebControls.Table. Rows are added to it as
        /// HtmlTableRow and HtmlTableCell objects, not as the TableRow and TableCell types used by
        /// the other tables.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RelatedHierarchy;
        protected System.Web.UI.HtmlControls.HtmlTableRow trRelatedIncidentsSection;
        protected System.Web.UI.WebControls.Literal ltlRelatedIncidentsLabel;
        protected System.Web.UI.HtmlControls.HtmlTable tblHierarchy;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CustomFields;
        /// <summary>
        /// The custom section has a label row and a PlaceHolder, phCustomFields. Any controls added
        /// to that PlaceHolder from code must be added again on every request, just like table
        /// rows.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow trCustomSectionLabel;
        protected System.Web.UI.WebControls.Literal ltlCustomSectionLabel;
        protected System.Web.UI.WebControls.PlaceHolder phCustomFields;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Customers;
        protected System.Web.UI.WebControls.Table tblCustomers;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Companies;
        protected System.Web.UI.WebControls.Table tblCompanies;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Assets;
        protected System.Web.UI.WebControls.Table tblAsset;
        /// <summary>
        /// The scans section splits into an incident table and an asset table, with
        /// uxLabel_ScanType between them, mirroring the OTN section.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Scans;
        protected System.Web.UI.WebControls.Table tblIncidentScans;
        protected System.Web.UI.WebControls.Label uxLabel_ScanType;
        protected System.Web.UI.WebControls.Table tblAssetScans;
        /// <summary>
        /// The hours-of-operation and blocked-dates tables each sit under their own PlaceHolder, so
        /// either one can be hidden independently.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_HoursOfOperation;
        protected System.Web.UI.WebControls.Table tblHoursOfOperation;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_BlockedDates;
        protected System.Web.UI.WebControls.Table tblBlockedDates;
        /// <summary>
        /// The internal and external contacts are listed in two separate tables, each with its own
        /// PlaceHolder.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_InternalContacts;
        protected System.Web.UI.WebControls.Table tblInternalContacts;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ExternalContacts;
        protected System.Web.UI.WebControls.Table tblExternalContacts;
        /// <summary>
        /// Within the service-contracts section, the contract name and the contract line name are
        /// separate Label and Literal pairs.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ServiceContracts;
        protected System.Web.UI.WebControls.Label lblContractName;
        protected System.Web.UI.WebControls.Literal txtContractName;
        protected System.Web.UI.WebControls.Label lblContractLineName;
        protected System.Web.UI.WebControls.Literal txtContractLineName;
        /// <summary>
        /// Each long-text section pairs one PlaceHolder with one Literal: short description,
        /// reason, description, comments, workaround, root cause, results and resolution.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ShortDescription;
        protected System.Web.UI.WebControls.Literal txtShortDescription;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Reason;
        protected System.Web.UI.WebControls.Literal txtReason;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Description;
        protected System.Web.UI.WebControls.Literal txtDescription;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Comments;
        protected System.Web.UI.WebControls.Literal txtComments;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Workaround;
        protected System.Web.UI.WebControls.Literal txtWorkaround;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_RootCause;
        protected System.Web.UI.WebControls.Literal txtRootCause;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Results;
        protected System.Web.UI.WebControls.Literal txtResults;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Resolution;
        protected System.Web.UI.WebControls.Literal txtResolution;
        /// <summary>
        /// The headline block mirrors the FAQ layout, with a header row and then one HtmlTableRow
        /// per field: audience, expiration, message and details.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Headline;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_HeadlineHeader;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_HeadlineAudience;
        protected System.Web.UI.WebControls.Label lblHeadlineAudience;
        protected System.Web.UI.WebControls.Literal txtHeadlineAudience;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_HeadlineExpiration;
        protected System.Web.UI.WebControls.Label lblHeadlineExpiration;
        protected System.Web.UI.WebControls.Literal txtHeadlineExpiration;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_HeadlineMessage;
        protected System.Web.UI.WebControls.Label lblHeadlineMessage;
        protected System.Web.UI.WebControls.Literal txtHeadlineMessage;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxTableRow_HeadlineDetails;
        protected System.Web.UI.WebControls.Label lblHeadlineDetails;
        protected System.Web.UI.WebControls.Literal txtHeadlineDetails;
        /// <summary>
        /// Td1 to Td5 have no section in their names. Find the matching cell by ID in the markup
        /// before changing any of them.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableCell Td1;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td2;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td3;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td4;
        protected System.Web.UI.HtmlControls.HtmlTableCell Td5;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Attachments;
        protected System.Web.UI.WebControls.Table tblAttachments;
        /// <summary>
        /// This table's name breaks the tbl prefix used by the other tables, so code must refer to
        /// it exactly as tableGroupAccess.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Group_Access;
        protected System.Web.UI.WebControls.Table tableGroupAccess;
        /// <summary>
        /// uxPlaceHolder_History and the PlaceHolders below it each wrap one history area, and the
        /// HistoryGrid fields near the top supply the grids shown in those areas.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_History;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_WorkHistory;
        /// <summary>
        /// The total time worked is split across two Literals, one for hours and one for minutes. A
        /// single total must be divided into both parts before display.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblTotalTimeWorked;
        protected System.Web.UI.WebControls.Literal txtTotalTimeWorkedHr;
        protected System.Web.UI.WebControls.Literal txtTotalTimeWorkedMin;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CustomerWorkHistory;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_SlaHistory;
        /// <summary>
        /// The SLA matrix area holds tblSummary, which, like the other Tables here, is rebuilt by
        /// code on every request.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_SLAMatrix;
        protected System.Web.UI.WebControls.Table tblSummary;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_AdditionalHistory;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ApprovalHistory;

        /// <summary>
        /// Runs on every request that loads this control. It first registers the script, then runs
        /// the shared visibility setup, and finally runs the loader for the work item's type.
        /// Changing this order changes which settings win on shared controls.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // make sure this script is registered ONCE no matter how many times this page is loaded
            if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("PrintWorkItemControlJavascript"))
            {
                // The include is keyed by name for this page, so several instances of this control
                // on one page still emit a single script tag. ResolveClientUrl turns the ~/ path
                // into one relative to the current request. For example, with the application at
                // /app and a request for /app/Print/Print.aspx, the result is
                // ../Common/userControls/PrintWorkItemControl.ascx.js.
                this.Page.ClientScript.RegisterClientScriptInclude("PrintWorkItemControlJavascript", this.ResolveClientUrl("~/Common/userControls/PrintWorkItemControl.ascx.js"));
            }

            // This always runs before any loader, even when WorkItem matches no branch below.
            // Anything a loader later sets on the same controls replaces what this call set.
            InitializeFieldVisibility();

            // The checks run top to bottom and stop at the first match, so if a type passes two
            // checks, only the earlier branch runs, and reordering the checks changes which loader
            // handles it. If WorkItem is null or matches none of these types, every is test is
            // false and no field values are loaded, leaving only the visibility setup applied.
            if (this.WorkItem is Problem)
                LoadProblemFieldValues();
            else if (this.WorkItem is Change)
                LoadChangeFieldValues();
            else if (this.WorkItem is Purchase)
                LoadPurchaseFieldValues();
            else if (this.WorkItem is Incident)
                LoadIncidentFieldValues();
            else if (this.WorkItem is Headline)
                LoadHeadlineFieldValues();
            else if (this.WorkItem is FrequentlyAskedQuestion)
                LoadFAQFieldValues();
            else if(this.WorkItem is ServiceContract)
                LoadServiceContractFieldValues();
        }
    }
}
