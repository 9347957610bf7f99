/*
 * Builds the purchase part of a printer-friendly work item view from a bitmask of print options.
 * LoadPurchaseFieldValues works in two phases. First it turns each selected option into two
 * things: load-span flags, so that one PurchaseService.Get call fetches only the properties
 * needed, and the Visible state of the matching table row or placeholder. Then it reads the
 * purchase and fills only the controls left visible, so Visible carries the option choices from
 * the first phase to the second. Custom fields come from a separate proxy service. Attachments,
 * associated work items, history and assets are passed to helper methods such as
 * LoadAttachmentFieldValues and LoadHistoryFieldValues.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using AjaxControlToolkit;
using System.Data;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	/// <summary>
	/// Provides the printer-friendly view of a work item.
	/// </summary>
	public partial class PrintWorkItemControl : PrintControl
	{
        #region Methods

		/// <summary>
		/// SourceEntryIdentifier is parsed with int.Parse, so a null identifier throws
		/// ArgumentNullException and a non-numeric one throws FormatException, both before anything
		/// is loaded or shown. SelectedOptions and SourceEntryIdentifier must therefore be set
		/// before this runs. After the fetch, every filling step tests a control's Visible value
		/// rather than the options, so the flags set in the first half of the method decide what is
		/// written.
		/// </summary>
		private void LoadPurchaseFieldValues()
		{
            // Get the identifier and configuration details.
            int purchaseIdentifier = int.Parse(SourceEntryIdentifier);
            // SelectedOptions is a bitmask. Each test below ANDs it with one WorkItemPrintOptions
            // flag and treats any nonzero result as selected; for example, options holding only
            // Status and Comments make just those two tests true and leave every other row hidden.
            long purchaseSelectedOptions = SelectedOptions;

            // Setup the load span.
            PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan(false);
            // The span is built with false, and each chained assignment copies one option result
            // into both a load flag and a control's Visible property, because C# assignment is
            // right-associative and yields the assigned value.
            purchaseLoadSpan.Number.Load = uxTableRow_Number.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.Number) > 0;
            // The alternate number row is backed by the CustomNumber property, which is later
            // copied into lblAltNumberValue.
            purchaseLoadSpan.CustomNumber.Load = uxTableRow_AltNumber.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.AltNumber) > 0;
            purchaseLoadSpan.Number.Load = uxTableRow_Number.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.Number) > 0;

            // The request number is fetched and its row shown only under the RequestNumber option.
            purchaseLoadSpan.RequestNumber.Load = uxTableRow_RequestNumber.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.RequestNumber) > 0;
            // Status loads both its label and its type, because the printed text compares the two
            // after the fetch.
            purchaseLoadSpan.Status.Label.Load = purchaseLoadSpan.Status.Type.Load = uxTableRow_Status.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.Status) > 0;

            // One Recipient option loads display name, email and phone for both the customer and
            // the representative recipient, because either may be the linked party. The filling
            // code later prefers the representative's contact details.
            purchaseLoadSpan.CustomerRecipient.DisplayName.Load = purchaseLoadSpan.RepRecipient.DisplayName.Load = purchaseLoadSpan.CustomerRecipient.EmailAddress.Load = purchaseLoadSpan.RepRecipient.EmailAddress.Load = purchaseLoadSpan.CustomerRecipient.Phone.Load = purchaseLoadSpan.RepRecipient.Phone.Load = uxPlaceHolder_For.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.Recipient) > 0;
            // Same pattern for the requester: the customer and representative sides both load
            // under the single RequestedBy option.
            purchaseLoadSpan.CustomerRequestedBy.DisplayName.Load = purchaseLoadSpan.RepRequestedBy.DisplayName.Load = purchaseLoadSpan.CustomerRequestedBy.EmailAddress.Load = purchaseLoadSpan.RepRequestedBy.EmailAddress.Load = purchaseLoadSpan.CustomerRequestedBy.Phone.Load = purchaseLoadSpan.RepRequestedBy.Phone.Load = uxPlaceHolder_RequestedBy.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.RequestedBy) > 0;
            // And for the bill-to party under the BillTo option.
            purchaseLoadSpan.CustomerBillTo.DisplayName.Load = purchaseLoadSpan.RepBillTo.DisplayName.Load = purchaseLoadSpan.CustomerBillTo.EmailAddress.Load = purchaseLoadSpan.RepBillTo.EmailAddress.Load = purchaseLoadSpan.CustomerBillTo.Phone.Load = purchaseLoadSpan.RepBillTo.Phone.Load = uxPlaceHolder_BillTo.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.BillTo) > 0;

            // Each date row also loads the display name of the person tied to that event, which is
            // printed next to the date.
            purchaseLoadSpan.CreatedDate.Load = uxTableRow_OpenedDate.Visible = purchaseLoadSpan.Author.DisplayName.Load = (purchaseSelectedOptions & WorkItemPrintOptions.OpenedDate) > 0;
            purchaseLoadSpan.ModifiedDate.Load = uxTableRow_ModifiedDate.Visible = purchaseLoadSpan.ModifiedBy.DisplayName.Load = (purchaseSelectedOptions & WorkItemPrintOptions.ModifiedDate) > 0;
            purchaseLoadSpan.ClosedDate.Load = uxTableRow_ClosedDate.Visible = purchaseLoadSpan.ClosedBy.DisplayName.Load = (purchaseSelectedOptions & WorkItemPrintOptions.ClosedDate) > 0;

            // Short description and comments are placeholders rather than rows of the details
            // table, so they never switch on the details header.
            purchaseLoadSpan.ShortDescription.Load = uxPlaceHolder_ShortDescription.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.ShortDescription) > 0;
            purchaseLoadSpan.Comments.Load = uxPlaceHolder_Comments.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.Comments) > 0;

            // Cost center and job function load only their names. The cost center object is reused
            // later to look up cost-center-specific custom fields.
            purchaseLoadSpan.CostCenter.Name.Load = uxTableRow_CostCenter.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.CostCenter) > 0;
            purchaseLoadSpan.JobFunction.Name.Load = uxTableRow_JobFunction.Visible = (purchaseSelectedOptions & WorkItemPrintOptions.JobFunction) > 0;

            // Addresses are requested only for the customer side of each party, because only the
            // customer record's address or its company's mailing address is ever printed. The
            // DisplayName flag tested here mirrors the matching print option set above.
            if (purchaseLoadSpan.CustomerBillTo.DisplayName.Load)
                    purchaseLoadSpan.CustomerBillTo.LoadAddress();

                if (purchaseLoadSpan.CustomerRequestedBy.DisplayName.Load)
                    purchaseLoadSpan.CustomerRequestedBy.LoadAddress();

                if (purchaseLoadSpan.CustomerRecipient.DisplayName.Load)
                    purchaseLoadSpan.CustomerRecipient.LoadAddress();

            if ((purchaseSelectedOptions & WorkItemPrintOptions.Attachments) > 0)
            {
                // Attachments force the purchase number to load even when the Number option is
                // off. This does not show uxTableRow_Number, whose Visible value was already set
                // above and is not changed again.
                purchaseLoadSpan.Number.Load = true;
                uxPlaceHolder_Attachments.Visible = true;
                // LoadAllProperties flags every attachment property for loading, for use by
                // LoadAttachmentFieldValues at the end.
                purchaseLoadSpan.Attachments.LoadAllProperties();
            }

            if ((purchaseSelectedOptions & WorkItemPrintOptions.Assets) > 0)
            {
                uxPlaceHolder_Assets.Visible = true;
                purchaseLoadSpan.Assets.LoadAllProperties();
                // Beyond the assets' own properties, the owners' display names and the full asset
                // type are flagged. LoadAssetFieldValues later receives both the assets and the
                // purchase.
                purchaseLoadSpan.Assets.Owners.DisplayName.Load = true;
                purchaseLoadSpan.Assets.Type.LoadAllProperties();
            }

            if ((purchaseSelectedOptions & WorkItemPrintOptions.History) > 0)
            {
                // History needs the number and the total time worked. The time is split into an
                // hours box and a minutes box near the end of the method.
                purchaseLoadSpan.Number.Load = true;
                purchaseLoadSpan.TotalTimeWorked.Load = true;

                // Both history placeholders are switched on together, and both are filled through
                // LoadHistoryFieldValues.
                uxPlaceHolder_History.Visible = true;
                uxPlaceHolder_AdditionalHistory.Visible = true;
            }

            // Custom fields are fetched through a separate proxy service after the purchase is
            // read, by the purchase's number.
            if ((purchaseSelectedOptions & WorkItemPrintOptions.CustomFields) > 0)
            {
                uxPlaceHolder_CustomFields.Visible = true;
                // Only the number is forced here. The cost center's custom field collection
                // identifier is requested later on the fetched cost center itself, not through
                // this span.
                purchaseLoadSpan.Number.Load = true;
            }

            if ((purchaseSelectedOptions & WorkItemPrintOptions.AssociatedWorkItems) > 0)
            {
                uxPlaceHolder_AssociateWorkItems.Visible = true;

                // Associated incidents, problems and changes each load a number, priority,
                // assignee name, creation date and status label. Problems are the only kind that
                // does not load a customer name.
                purchaseLoadSpan.AssociatedIncidents.Number.Load = true;
                purchaseLoadSpan.AssociatedIncidents.Priority.Load = true;
                purchaseLoadSpan.AssociatedIncidents.Assignee.DisplayName.Load = true;
                purchaseLoadSpan.AssociatedIncidents.Customer.DisplayName.Load = true;
                purchaseLoadSpan.AssociatedIncidents.CreatedDate.Load = true;
                purchaseLoadSpan.AssociatedIncidents.Status.Label.Load = true;

                purchaseLoadSpan.AssociatedProblems.Number.Load = true;
                purchaseLoadSpan.AssociatedProblems.Priority.Load = true;
                purchaseLoadSpan.AssociatedProblems.Assignee.DisplayName.Load = true;
                purchaseLoadSpan.AssociatedProblems.CreatedDate.Load = true;
                purchaseLoadSpan.AssociatedProblems.Status.Label.Load = true;

                purchaseLoadSpan.AssociatedChanges.Number.Load = true;
                purchaseLoadSpan.AssociatedChanges.Priority.Load = true;
                purchaseLoadSpan.AssociatedChanges.Assignee.DisplayName.Load = true;
                purchaseLoadSpan.AssociatedChanges.Customer.DisplayName.Load = true;
                purchaseLoadSpan.AssociatedChanges.CreatedDate.Load = true;
                purchaseLoadSpan.AssociatedChanges.Status.Label.Load = true;
            }

            if ((purchaseSelectedOptions & WorkItemPrintOptions.LineItems) > 0)
            {
                // The placeholder is shown as soon as the option is set, but rows are added later
                // only when the purchase has at least one line item.
                uxPlaceHolder_LineItems.Visible = true;

                // This chained assignment sets all nine line-item flags to true: the vendor
                // product's company, customer and representative names, the product name and
                // AllowPartialQuantities, and the quantity, quantity received, rate and comments.
                purchaseLoadSpan.PurchaseProducts.VendorProduct.Company.DisplayName.Load = 
                purchaseLoadSpan.PurchaseProducts.VendorProduct.Customer.DisplayName.Load = 
                purchaseLoadSpan.PurchaseProducts.VendorProduct.SupportRepresentative.DisplayName.Load =
                purchaseLoadSpan.PurchaseProducts.VendorProduct.Product.Name.Load = 
                purchaseLoadSpan.PurchaseProducts.Quantity.Load = 
                purchaseLoadSpan.PurchaseProducts.QuantityReceived.Load = 
                purchaseLoadSpan.PurchaseProducts.VendorProduct.Product.AllowPartialQuantities.Load = 
                purchaseLoadSpan.PurchaseProducts.Rate.Load =
                purchaseLoadSpan.PurchaseProducts.Comments.Load = true;
            }

            // Get the purchase.
            Purchase entity = PurchaseService.Get(purchaseIdentifier, purchaseLoadSpan);
            
            // Load the fields.
            if (uxTableRow_AltNumber.Visible)
            {
                // The alternate number is copied as stored. This row and every detail row below it
                // are filled only when the first phase left them visible. In ASP.NET, Visible
                // reads false while any parent control is hidden, so hiding a container of these
                // rows before this point also stops them from being filled.
                lblAltNumberValue.Text = entity.CustomNumber;
                // Any shown detail field turns on the details header and both splitters. This
                // method never turns them off, so when no detail field is selected they keep
                // whatever state they had before.
                uxTableRow_DetailsHeader.Visible = uxTableRow_DetailFieldsSplitter.Visible = uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_Number.Visible)
            {
                // The number, request number, cost center and job function blocks each copy one
                // property straight into a label.
                lblNumberValue.Text = (entity.Number);
                uxTableRow_DetailsHeader.Visible = uxTableRow_DetailFieldsSplitter.Visible = uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_RequestNumber.Visible)
            {
                lblRequestNumberValue.Text = (entity.RequestNumber);
                uxTableRow_DetailsHeader.Visible = uxTableRow_DetailFieldsSplitter.Visible = uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_CostCenter.Visible)
            {
                lblCostCenterValue.Text = entity.CostCenter.Name;
                uxTableRow_DetailsHeader.Visible = uxTableRow_DetailFieldsSplitter.Visible = uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_JobFunction.Visible)
            {
                lblJobFunctionValue.Text = entity.JobFunction.Name;
                uxTableRow_DetailsHeader.Visible = uxTableRow_DetailFieldsSplitter.Visible = uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_Status.Visible)
            {
                // The label is printed alone when, trimmed and lowercased, it equals the
                // lowercased status type name; otherwise the type is added in parentheses. For
                // example, label "Open" with type Open prints Open, while label "Awaiting Vendor"
                // with type Open prints "Awaiting Vendor (Open)".
                lblStatusValue.Text = entity.Status.Label.Trim().ToLower() == entity.Status.Type.ToString().ToLower()
                    ? entity.Status.Label : string.Concat(entity.Status.Label, " (", entity.Status.Type.ToString(), ")");
                uxTableRow_DetailsHeader.Visible = uxTableRow_DetailFieldsSplitter.Visible = uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxPlaceHolder_For.Visible)
            {
                // Set the recipient details.
                txtRecipient.Text = entity.Recipient;
                // The recipient block uses its own splitter row. The free-text recipient is
                // written to txtRecipient whether or not a linked record exists.
                uxTableRow_DetailsHeader.Visible = uxTableRow_RecipientSplitter.Visible = uxTableRow_DetailsTableSplitter.Visible = true;

                // The email and phone lines are shown only when the purchase links a recipient
                // entity. Their text comes from the representative record if it is not new,
                // otherwise from the customer record, and is left unchanged when both are new.
                uxPlaceHolder_RecipientEmail.Visible = uxPlaceHolder_RecipientPhone.Visible = entity.RecipientEntity != null;
                if (!entity.RepRecipient.IsNew)
                {
                    uxLabel_Recipient_Email.Text = entity.RepRecipient.EmailAddress;
                    uxLabel_Recipient_Phone.Text = entity.RepRecipient.Phone;
                }
                else if (!entity.CustomerRecipient.IsNew)
                {
                    uxLabel_Recipient_Email.Text = entity.CustomerRecipient.EmailAddress;
                    uxLabel_Recipient_Phone.Text = entity.CustomerRecipient.Phone;
                }

                // Address lines come only from the customer recipient. Its own fields are used
                // when any of the seven is non-empty; otherwise its company's mailing address is
                // used when the company is not new; otherwise the whole address placeholder is
                // hidden. A representative recipient never prints an address.
                if (!entity.CustomerRecipient.IsNew)
                {
                    if (!string.IsNullOrEmpty(entity.CustomerRecipient.Address1) ||
                            !string.IsNullOrEmpty(entity.CustomerRecipient.Address2) ||
                            !string.IsNullOrEmpty(entity.CustomerRecipient.Address3) ||
                            !string.IsNullOrEmpty(entity.CustomerRecipient.AddressState) ||
                            !string.IsNullOrEmpty(entity.CustomerRecipient.City) ||
                            !string.IsNullOrEmpty(entity.CustomerRecipient.Country) ||
                            !string.IsNullOrEmpty(entity.CustomerRecipient.PostalCode))
                    {
                        SetPersonAddressLabel(entity.CustomerRecipient.Address1, uxPlaceHolder_RecipientAddress1, uxLabel_Recipient_Address1);
                        // Address2 and Address3 share one line joined by a space; for example,
                        // parts A and B give "A B". If only one is set, the line keeps a leading
                        // or trailing space. If both are empty, an empty string is passed.
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerRecipient.Address2) && string.IsNullOrEmpty(entity.CustomerRecipient.Address3) ?
                            string.Empty : string.Format("{0} {1}", entity.CustomerRecipient.Address2, entity.CustomerRecipient.Address3), uxPlaceHolder_RecipientAddress23, uxLabel_Recipient_Address23);
                        // City, state and postal code form one line the same way; for example, C,
                        // S and P give "C S P". An empty string is passed only when all three are
                        // empty.
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerRecipient.City) && string.IsNullOrEmpty(entity.CustomerRecipient.AddressState) && string.IsNullOrEmpty(entity.CustomerRecipient.PostalCode) ?
                            string.Empty : string.Format("{0} {1} {2}", entity.CustomerRecipient.City, entity.CustomerRecipient.AddressState, entity.CustomerRecipient.PostalCode), uxPlaceHolder_RecipientCityStateZip, uxLabel_Recipient_CityStateZip);
                        SetPersonAddressLabel(entity.CustomerRecipient.Country, uxPlaceHolder_RecipientCountry, uxLabel_Recipient_Country);
                    }
                    else if (!entity.CustomerRecipient.Company.IsNew)
                    {
                        // This is the fallback when the customer has no address of its own: the
                        // same four lines are built from the company's mailing fields.
                        SetPersonAddressLabel(entity.CustomerRecipient.Company.MailingAddress1, uxPlaceHolder_RecipientAddress1, uxLabel_Recipient_Address1);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerRecipient.Company.MailingAddress2) && string.IsNullOrEmpty(entity.CustomerRecipient.Company.MailingAddress3) ?
                            string.Empty : string.Format("{0} {1}", entity.CustomerRecipient.Company.MailingAddress2, entity.CustomerRecipient.Company.MailingAddress3), uxPlaceHolder_RecipientAddress23, uxLabel_Recipient_Address23);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerRecipient.Company.MailingAddressCity) && string.IsNullOrEmpty(entity.CustomerRecipient.Company.MailingAddressState) && string.IsNullOrEmpty(entity.CustomerRecipient.Company.MailingAddressPostalCode) ?
                            string.Empty : string.Format("{0} {1} {2}", entity.CustomerRecipient.Company.MailingAddressCity, entity.CustomerRecipient.Company.MailingAddressState, entity.CustomerRecipient.Company.MailingAddressPostalCode), uxPlaceHolder_RecipientCityStateZip, uxLabel_Recipient_CityStateZip);
                        SetPersonAddressLabel(entity.CustomerRecipient.Company.MailingAddressCountry, uxPlaceHolder_RecipientCountry, uxLabel_Recipient_Country);
                    }
                    else
                    {
                        // Hides the whole address block, not only the single lines that each
                        // SetPersonAddressLabel call receives.
                        uxPlaceHolder_RecipientAddress.Visible = false;
                    }
                }
                else
                {
                    // With no customer record there is no address source, so the block is hidden
                    // even when a representative recipient is linked.
                    uxPlaceHolder_RecipientAddress.Visible = false;
                }

            }
                
            if (uxPlaceHolder_RequestedBy.Visible)
            {
                // Set the requester details.
                txtRequestedBy.Text = entity.RequestedBy;
                // The requested-by block repeats the recipient logic with its own controls and
                // splitter. A change to any one of the three party blocks usually needs the same
                // change in the other two.
                uxTableRow_DetailsHeader.Visible = uxTableRow_RequestedBySplitter.Visible = uxTableRow_DetailsTableSplitter.Visible = true;

                // Visibility depends on RequestedByEntity, while the text prefers the
                // representative record, exactly as for the recipient.
                uxPlaceHolder_RequestedByEmail.Visible = uxPlaceHolder_RequestedByPhone.Visible = entity.RequestedByEntity != null;
                if (!entity.RepRequestedBy.IsNew)
                {
                    uxLabel_RequestedBy_Email.Text = entity.RepRequestedBy.EmailAddress;
                    uxLabel_RequestedBy_Phone.Text = entity.RepRequestedBy.Phone;
                }
                else if (!entity.CustomerRequestedBy.IsNew)
                {
                    uxLabel_RequestedBy_Email.Text = entity.CustomerRequestedBy.EmailAddress;
                    uxLabel_RequestedBy_Phone.Text = entity.CustomerRequestedBy.Phone;
                }

                // As before, only the customer requester or that customer's company supplies an
                // address.
                if (!entity.CustomerRequestedBy.IsNew)
                {
                    if (!string.IsNullOrEmpty(entity.CustomerRequestedBy.Address1) ||
                            !string.IsNullOrEmpty(entity.CustomerRequestedBy.Address2) ||
                            !string.IsNullOrEmpty(entity.CustomerRequestedBy.Address3) ||
                            !string.IsNullOrEmpty(entity.CustomerRequestedBy.AddressState) ||
                            !string.IsNullOrEmpty(entity.CustomerRequestedBy.City) ||
                            !string.IsNullOrEmpty(entity.CustomerRequestedBy.Country) ||
                            !string.IsNullOrEmpty(entity.CustomerRequestedBy.PostalCode))
                    {
                        SetPersonAddressLabel(entity.CustomerRequestedBy.Address1, uxPlaceHolder_RequestedByAddress1, uxLabel_RequestedBy_Address1);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerRequestedBy.Address2) && string.IsNullOrEmpty(entity.CustomerRequestedBy.Address3) ?
                            string.Empty : string.Format("{0} {1}", entity.CustomerRequestedBy.Address2, entity.CustomerRequestedBy.Address3), uxPlaceHolder_RequestedByAddress23, uxLabel_RequestedBy_Address23);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerRequestedBy.City) && string.IsNullOrEmpty(entity.CustomerRequestedBy.AddressState) && string.IsNullOrEmpty(entity.CustomerRequestedBy.PostalCode) ?
                            string.Empty : string.Format("{0} {1} {2}", entity.CustomerRequestedBy.City, entity.CustomerRequestedBy.AddressState, entity.CustomerRequestedBy.PostalCode), uxPlaceHolder_RequestedByCityStateZip, uxLabel_RequestedBy_CityStateZip);
                        SetPersonAddressLabel(entity.CustomerRequestedBy.Country, uxPlaceHolder_RequestedByCountry, uxLabel_RequestedBy_Country);
                    }
                    else if (!entity.CustomerRequestedBy.Company.IsNew)
                    {
                        SetPersonAddressLabel(entity.CustomerRequestedBy.Company.MailingAddress1, uxPlaceHolder_RequestedByAddress1, uxLabel_RequestedBy_Address1);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerRequestedBy.Company.MailingAddress2) && string.IsNullOrEmpty(entity.CustomerRequestedBy.Company.MailingAddress3) ?
                            string.Empty : string.Format("{0} {1}", entity.CustomerRequestedBy.Company.MailingAddress2, entity.CustomerRequestedBy.Company.MailingAddress3), uxPlaceHolder_RequestedByAddress23, uxLabel_RequestedBy_Address23);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerRequestedBy.Company.MailingAddressCity) && string.IsNullOrEmpty(entity.CustomerRequestedBy.Company.MailingAddressState) && string.IsNullOrEmpty(entity.CustomerRequestedBy.Company.MailingAddressPostalCode) ?
                            string.Empty : string.Format("{0} {1} {2}", entity.CustomerRequestedBy.Company.MailingAddressCity, entity.CustomerRequestedBy.Company.MailingAddressState, entity.CustomerRequestedBy.Company.MailingAddressPostalCode), uxPlaceHolder_RequestedByCityStateZip, uxLabel_RequestedBy_CityStateZip);
                        SetPersonAddressLabel(entity.CustomerRequestedBy.Company.MailingAddressCountry, uxPlaceHolder_RequestedByCountry, uxLabel_RequestedBy_Country);
                    }
                    else
                    {
                        uxPlaceHolder_RequestedByAddress.Visible = false;
                    }
                }
                else
                {
                    uxPlaceHolder_RequestedByAddress.Visible = false;
                }

            }

            if (uxPlaceHolder_BillTo.Visible)
            {
                // Set the bill-to details.
                txtBillTo.Text = entity.BillTo;
                // The bill-to block follows the same three steps: the free text, then contact
                // lines gated by BillToEntity, then a customer or company address.
                uxTableRow_DetailsHeader.Visible = uxTableRow_AssigneeSplitter.Visible = uxTableRow_DetailsTableSplitter.Visible = true;

                uxPlaceHolder_BillToEmail.Visible = uxPlaceHolder_BillToPhone.Visible = entity.BillToEntity != null;
                if (!entity.RepBillTo.IsNew)
                {
                    uxLabel_BillTo_Email.Text = entity.RepBillTo.EmailAddress;
                    uxLabel_BillTo_Phone.Text = entity.RepBillTo.Phone;
                }
                else if (!entity.CustomerBillTo.IsNew)
                {
                    uxLabel_BillTo_Email.Text = entity.CustomerBillTo.EmailAddress;
                    uxLabel_BillTo_Phone.Text = entity.CustomerBillTo.Phone;
                }

                if (!entity.CustomerBillTo.IsNew)
                {
                    if (!string.IsNullOrEmpty(entity.CustomerBillTo.Address1) ||
                            !string.IsNullOrEmpty(entity.CustomerBillTo.Address2) ||
                            !string.IsNullOrEmpty(entity.CustomerBillTo.Address3) ||
                            !string.IsNullOrEmpty(entity.CustomerBillTo.AddressState) ||
                            !string.IsNullOrEmpty(entity.CustomerBillTo.City) ||
                            !string.IsNullOrEmpty(entity.CustomerBillTo.Country) ||
                            !string.IsNullOrEmpty(entity.CustomerBillTo.PostalCode))
                    {
                        SetPersonAddressLabel(entity.CustomerBillTo.Address1, uxPlaceHolder_BillToAddress1, uxLabel_BillTo_Address1);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerBillTo.Address2) && string.IsNullOrEmpty(entity.CustomerBillTo.Address3) ?
                            string.Empty : string.Format("{0} {1}", entity.CustomerBillTo.Address2, entity.CustomerBillTo.Address3), uxPlaceHolder_BillToAddress23, uxLabel_BillTo_Address23);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerBillTo.City) && string.IsNullOrEmpty(entity.CustomerBillTo.AddressState) && string.IsNullOrEmpty(entity.CustomerBillTo.PostalCode) ?
                            string.Empty : string.Format("{0} {1} {2}", entity.CustomerBillTo.City, entity.CustomerBillTo.AddressState, entity.CustomerBillTo.PostalCode), uxPlaceHolder_BillToCityStateZip, uxLabel_BillTo_CityStateZip);
                        SetPersonAddressLabel(entity.CustomerBillTo.Country, uxPlaceHolder_BillToCountry, uxLabel_BillTo_Country);
                    }
                    else if (!entity.CustomerBillTo.Company.IsNew)
                    {
                        SetPersonAddressLabel(entity.CustomerBillTo.Company.MailingAddress1, uxPlaceHolder_BillToAddress1, uxLabel_BillTo_Address1);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerBillTo.Company.MailingAddress2) && string.IsNullOrEmpty(entity.CustomerBillTo.Company.MailingAddress3) ?
                            string.Empty : string.Format("{0} {1}", entity.CustomerBillTo.Company.MailingAddress2, entity.CustomerBillTo.Company.MailingAddress3), uxPlaceHolder_BillToAddress23, uxLabel_BillTo_Address23);
                        SetPersonAddressLabel(string.IsNullOrEmpty(entity.CustomerBillTo.Company.MailingAddressCity) && string.IsNullOrEmpty(entity.CustomerBillTo.Company.MailingAddressState) && string.IsNullOrEmpty(entity.CustomerBillTo.Company.MailingAddressPostalCode) ?
                            string.Empty : string.Format("{0} {1} {2}", entity.CustomerBillTo.Company.MailingAddressCity, entity.CustomerBillTo.Company.MailingAddressState, entity.CustomerBillTo.Company.MailingAddressPostalCode), uxPlaceHolder_BillToCityStateZip, uxLabel_BillTo_CityStateZip);
                        SetPersonAddressLabel(entity.CustomerBillTo.Company.MailingAddressCountry, uxPlaceHolder_BillToCountry, uxLabel_BillTo_Country);
                    }
                    else
                    {
                        uxPlaceHolder_BillToAddress.Visible = false;
                    }
                }
                else
                {
                    uxPlaceHolder_BillToAddress.Visible = false;
                }

            }

            if (uxTableRow_OpenedDate.Visible)
            {
                // Set the opened details.
                ltlOpenedDate.Text = DateFormatter.FormatDate(entity.CreatedDate);
                // An Author whose IsNew is true prints the fixed text "System" instead of a
                // display name.
                ltlIncidentAuthor.Text = (entity.Author.IsNew ? "System" : entity.Author.DisplayName);

                // The date rows turn on the header and the table splitter but none of the party
                // splitters.
                uxTableRow_DetailsHeader.Visible = uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_ModifiedDate.Visible)
            {
                // Set the modified details.
                ltlModifiedDate.Text = DateFormatter.FormatDate(entity.ModifiedDate);
                // ModifiedBy follows the same rule: when IsNew is true it prints "System".
                ltlModifiedBy.Text = (entity.ModifiedBy.IsNew ? "System" : entity.ModifiedBy.DisplayName);
                
                uxTableRow_DetailsHeader.Visible = uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_ClosedDate.Visible)
            {
                // Set the closed details.
                tdClosedDate.Visible = entity.ClosedDate != DateTime.MinValue;
                // The line above hides tdClosedDate when ClosedDate equals DateTime.MinValue, but
                // the date and the closer's name are still written here in either case.
                ltlClosedDate.Text = DateFormatter.FormatDate(entity.ClosedDate);
                ltlClosedBy.Text = entity.ClosedBy.DisplayName;

                uxTableRow_DetailsHeader.Visible = uxTableRow_DetailsTableSplitter.Visible = true;
            }

            // The short description and comments only fill text boxes and leave the details header
            // and splitters alone.
            if (uxPlaceHolder_ShortDescription.Visible)
            {
                // Set the short description details.
                txtShortDescription.Text = (entity.ShortDescription);
            }

            if (uxPlaceHolder_Comments.Visible)
            {
                // Set the comments details.
                txtComments.Text = (entity.Comments);
            }

            if (uxPlaceHolder_CustomFields.Visible)
            {
                // Get all custom fields into a dataset
                DataSet source = null;
                // The proxy service is disposed when the using block ends, after both lookups.
                // Only the returned DataSet is used after that.
                using (CustomFieldProxyService proxyService = new CustomFieldProxyService())
                {
                    // First the purchase-level custom fields are fetched, by purchase number and
                    // the PURCHASES collection type.
                    source = proxyService.GetCustomFieldDetails(entity.Number, CustomCollectionType.PURCHASES);
                    if (!entity.CostCenter.IsNew)
                    {
                        // When a cost center is linked, its own load span flags
                        // CustomFieldCollectionIdentifier before that value is read for the second
                        // lookup.
                        entity.CostCenter.LoadSpan.CustomFieldCollectionIdentifier.Load = true;
                        // DataSet.Merge adds rows to tables with the same name and adds any new
                        // table as a separate one. So the cost-center fields reach the rendering
                        // below only when they share a table name with the first result.
                        source.Merge(proxyService.GetCustomFieldDetails(entity.Number, entity.CostCenter.CustomFieldCollectionIdentifier, CustomCollectionType.PURCHASES));
                    }
                }

                ltlCustomSectionLabel.Text = SysConfig.Problem.CustomFieldsTabName;

                // Only the first table of the DataSet is rendered, into the controls of
                // phCustomFields.
                LoadCustomFieldValues(source.Tables[0], phCustomFields.Controls);
            }

            if (uxPlaceHolder_Attachments.Visible)
            {
                // Attachment properties were flagged through the span above; the rendering itself
                // is done by LoadAttachmentFieldValues.
                LoadAttachmentFieldValues(entity.Attachments);
            }

            if (uxPlaceHolder_AssociateWorkItems.Visible)
            {
                // The table is filled only when at least one incident, problem or change is
                // linked. With none, the placeholder stays visible but this method adds no rows to
                // tblAssociatedWorkItems.
                if (entity.AssociatedIncidents.Count > 0 ||
                    entity.AssociatedProblems.Count > 0 ||
                    entity.AssociatedChanges.Count > 0)
                {
                    FillAssociatedWorkItemsTable(tblAssociatedWorkItems, entity);
                }
            }

            // With no line items the table gets no rows at all, not even a total row.
            if (uxPlaceHolder_LineItems.Visible && entity.PurchaseProducts.Count > 0)
            {
                // The running total of line amounts uses decimal, which avoids binary rounding
                // errors in currency sums.
                decimal total = 0.0M;

                foreach (PurchaseProduct lineItem in entity.PurchaseProducts)
                {
                    List<string> cells = new List<string>();

                    // Each line item becomes one row with six values, in this order: vendor,
                    // product, comments, quantities, rate and amount.
                    cells.Add(lineItem.VendorProduct.VendorName);
                    cells.Add(lineItem.VendorProduct.ProductName);
                    cells.Add(lineItem.Comments);
                    // Quantities print as received over ordered, using the converted values; for
                    // example, 3 received of 5 ordered prints 3/5.
                    cells.Add(string.Format("{0}/{1}", lineItem.QuantityReceivedConverted, lineItem.QuantityConverted));
                    // The "{0:C}" format uses the current thread culture's currency symbol and
                    // separators, so output depends on the request culture.
                    cells.Add(string.Format("{0:C}", lineItem.Rate));
                    cells.Add(string.Format("{0:C}", lineItem.Amount));

                    tblLineItems.Rows.Add(GetTableRow(cells));
                    // TableRowCollection.Add returns nothing, so the row just added is reached as
                    // the last index before one of its cells is right-aligned.
                    tblLineItems.Rows[tblLineItems.Rows.Count - 1].Cells[8].HorizontalAlign = HorizontalAlign.Right;

                    // The total sums each line's Amount as stored, not Rate times quantity; for
                    // example, amounts 10.00 and 5.50 give 15.50.
                    total += lineItem.Amount;
                }

                {
                    // A bare block scopes a second cells list for the total row, which holds four
                    // empty cells and then the total.
                    List<string> cells = new List<string>();

                    cells.Add(string.Empty);
                    cells.Add(string.Empty);
                    cells.Add(string.Empty);
                    cells.Add(string.Empty);
                    // The prefix is added to the currency text; for example, a total of 15.50
                    // prints "Total: $15.50" under an en-US culture.
                    cells.Add(string.Format("Total: {0:C}", total));

                    tblLineItems.Rows.Add(GetTableRow(cells));
                }  
            }

            if (uxPlaceHolder_History.Visible)
            {
                // Set the total time worked fields.
                txtTotalTimeWorkedHr.Text = (entity.TotalTimeWorked / 60).ToString();
                // Hours and minutes come from dividing by 60 and taking the remainder; for
                // example, an integer value of 135 gives 2 in the hours box and 15 in the minutes
                // box.
                txtTotalTimeWorkedMin.Text = (entity.TotalTimeWorked % 60).ToString();

                // Load the history entries.
                LoadHistoryFieldValues(entity);
            }

            // The assets are passed together with the purchase, as the last step of the method.
            if (uxPlaceHolder_Assets.Visible)
            {
                // Load the asset entries.
                LoadAssetFieldValues(entity.Assets, entity);
            }
        }

        #endregion
    }
}
