/*
 * Fills the print view's tables from a work item's related records, one row per record. Each
 * loader puts the fields it prints into a list of strings in column order and appends the built
 * row to a table control fixed for that list. Assets are the exception and go through
 * InitOptionalFields. The attachment loaders are overloads, one per attachment collection type,
 * and all of them feed AddAttachmentRow, so every attachment table has the same three columns. The
 * loaders keep no state and only append rows, so calling one twice prints its rows twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Web;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    /// <summary>
    /// The lists the printed work items share: attachments, assets, and the customers, companies,
    /// contacts, hours of operation and blocked dates of a service contract. Each row is built with
    /// GetTableRow (PrintWorkItemControl.AssociatedItems.ascx.cs), each asset with InitOptionalFields
    /// (PrintWorkItemControl.aspx.cs).
    /// </summary>
    public partial class PrintWorkItemControl
    {
        /// <summary>
        /// Each overload differs only in the collection type it unpacks. Rows follow the
        /// collection's enumeration order, and an empty collection adds none.
        /// </summary>
        private void LoadAttachmentFieldValues(IncidentAttachmentCollection attachments)
        {
            foreach (IncidentAttachment attachment in attachments)
            {
                AddAttachmentRow(attachment.FileName, attachment.FileType, attachment.CreatedDate);
            }
        }

        private void LoadAttachmentFieldValues(ProblemAttachmentCollection attachments)
        {
            foreach (ProblemAttachment attachment in attachments)
            {
                AddAttachmentRow(attachment.FileName, attachment.FileType, attachment.CreatedDate);
            }
        }

        private void LoadAttachmentFieldValues(ChangeAttachmentCollection attachments)
        {
            foreach (ChangeAttachment attachment in attachments)
            {
                AddAttachmentRow(attachment.FileName, attachment.FileType, attachment.CreatedDate);
            }
        }

        private void LoadAttachmentFieldValues(PurchaseAttachmentCollection attachments)
        {
            foreach (PurchaseAttachment attachment in attachments)
            {
                AddAttachmentRow(attachment.FileName, attachment.FileType, attachment.CreatedDate);
            }
        }

        private void LoadAttachmentFieldValues(ServiceContractAttachmentCollection attachments)
        {
            foreach (ServiceContractAttachment attachment in attachments)
            {
                AddAttachmentRow(attachment.FileName, attachment.FileType, attachment.CreatedDate);
            }
        }

        /// <summary>
        /// One attachment row: file name, file type and the date it was attached.
        /// </summary>
        private void AddAttachmentRow(string fileName, string fileType, DateTime createdDate)
        {
            // The string order is the table's column order: name, type, date. The date uses
            // DateFormatter's default format, not the ShortDate format used for blocked dates.
            tblAttachments.Rows.Add(GetTableRow(new List<string> { fileName, fileType, DateFormatter.FormatDate(createdDate) }));
        }

        /// <summary>
        /// One block per asset, showing the optional fields its type tracks.
        /// </summary>
        private void LoadAssetFieldValues(AssetCollection assets, IWorkItem workItem)
        {
            foreach (Asset asset in assets)
            {
                // OptionalFields is cast to AssetTypeOptionalFields, so any other runtime type
                // throws InvalidCastException here. The maintenance and warranty flags and the
                // work item pass through unchanged.
                InitOptionalFields((AssetTypeOptionalFields)asset.Type.OptionalFields, asset, asset.Type.TrackMaintenance, asset.Type.TrackWarranty, workItem);
            }
        }

        private void LoadCustomerFieldValues(CustomerCollection customers)
        {
            foreach (Customer customer in customers)
            {
                // Columns are display name, email address, phone and the name of the customer's
                // company.
                tblCustomers.Rows.Add(GetTableRow(new List<string> { customer.DisplayName, customer.EmailAddress, customer.Phone, customer.Company.Name }));
            }
        }

        private void LoadCompanyFieldValues(CompanyCollection companies)
        {
            foreach (Company company in companies)
            {
                // The last two columns come from the company's primary contact, not from the
                // company itself.
                tblCompanies.Rows.Add(GetTableRow(new List<string> { company.Name, company.Phone, company.PrimaryContact.DisplayName, company.PrimaryContact.EmailAddress }));
            }
        }

        /// <summary>
        /// The customers, companies and representatives named as internal or external contacts
        /// of the contract.
        /// </summary>
        private void LoadContactsFieldValues(ServiceContract serviceContract, ServiceContractContactType contactType)
        {
            // Any contact type other than Internal reads the external lists and fills the external
            // table.
            bool isInternal = contactType == ServiceContractContactType.Internal;
            // The three source lists are merged as IServiceContractContact so that one loop builds
            // every row. Rows print customers first, then companies, then representatives.
            var contacts = new List<IServiceContractContact>();
            foreach (Customer customer in isInternal ? serviceContract.CustomerInternalContacts : serviceContract.CustomerExternalContacts)
            {
                contacts.Add(customer);
            }
            foreach (Company company in isInternal ? serviceContract.CompanyInternalContacts : serviceContract.CompanyExternalContacts)
            {
                contacts.Add(company);
            }
            foreach (SupportRepresentative rep in isInternal ? serviceContract.SupportRepresentativeInternalContacts : serviceContract.SupportRepresentativeExternalContacts)
            {
                contacts.Add(rep);
            }

            var contactsTable = isInternal ? tblInternalContacts : tblExternalContacts;
            foreach (IServiceContractContact contact in contacts)
            {
                contactsTable.Rows.Add(GetTableRow(new List<string> { contact.ContactDisplayName, contact.EmailAddress, contact.CompanyName }));
            }
        }

        /// <summary>
        /// The open days of the contract (the bits of DaysOpen, Sunday as 1 up to Saturday as 64)
        /// with their start and end times, kept as HHMM numbers: 830 prints as 8:30.
        /// </summary>
        private void LoadHoursOfOperationFieldValues(ServiceContract serviceContract)
        {
            int daysOpen = (int)serviceContract.DaysOpen;
            int[] startTimes = { serviceContract.SundayStartTime, serviceContract.MondayStartTime, serviceContract.TuesdayStartTime, serviceContract.WednesdayStartTime, serviceContract.ThursdayStartTime, serviceContract.FridayStartTime, serviceContract.SaturdayStartTime };
            int[] endTimes = { serviceContract.SundayEndTime, serviceContract.MondayEndTime, serviceContract.TuesdayEndTime, serviceContract.WednesdayEndTime, serviceContract.ThursdayEndTime, serviceContract.FridayEndTime, serviceContract.SaturdayEndTime };
            for (int day = 0; day < 7; day++)
            {
                // Bit day of DaysOpen marks that day as open. With DaysOpen 34 (2 + 32), only day
                // 1 (Monday) and day 5 (Friday) get rows, in Sunday-to-Saturday order; DayOfWeek
                // also counts Sunday as 0, which matches the arrays.
                if ((daysOpen & (1 << day)) > 0)
                {
                    // Integer division gives the hours and the remainder gives the minutes. A
                    // start of 1745 becomes today plus 17 hours and 45 minutes, printed as a short
                    // time; only the time part is shown.
                    tblHoursOfOperation.Rows.Add(GetTableRow(new List<string>
                    {
                        ((DayOfWeek)day).ToString(),
                        DateFormatter.FormatDate(DateTime.Today.AddHours(startTimes[day] / 100).AddMinutes(startTimes[day] % 100), DateFormat.ShortTime),
                        DateFormatter.FormatDate(DateTime.Today.AddHours(endTimes[day] / 100).AddMinutes(endTimes[day] % 100), DateFormat.ShortTime)
                    }));
                }
            }
        }

        private void LoadBlockedDateFieldValues(ArrayList blockedDates)
        {
            // ArrayList is untyped, so foreach casts each element to DateTime and throws
            // InvalidCastException on any other element.
            foreach (DateTime blockedDate in blockedDates)
            {
                tblBlockedDates.Rows.Add(GetTableRow(new List<string> { DateFormatter.FormatDate(blockedDate, DateFormat.ShortDate) }));
            }
        }
    }
}
