/*
 * Shows a customer, company or support representative in whichever of three child info controls
 * matches the object. Assigning Person calls FillPerson, which checks the object's runtime type,
 * shows one child and hides the others, then copies display name, contact details, address lines
 * and a client-side view script into that child. The other property setters store their value and
 * push it straight to the children at once. FillPerson reads the Company property for customers,
 * so Company should be assigned before Person.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web.SessionState;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Fenvolia.Common.userControls
{
    ///<summary>
    /// Customer, Company or SupportRep Information control
    /// fills the corresponding info control using a customer, company or supportrep object
    ///</summary>
    public partial class CustomerOrCompanyOrRepInfo : System.Web.UI.UserControl
    {
        /// <summary>
        /// Defaults to true, but the default reaches the child controls only when Enabled is
        /// assigned, because only the setter copies the value down.
        /// </summary>
        bool _enabled = true;

        /// <summary>
        /// Starts as an empty Company so FillPerson can read Company.IsNew without a null check.
        /// Assigning it does not call FillPerson, so a change made after Person is set shows up
        /// only on the next fill.
        /// </summary>
        private Company _company = new Company();
        public Company Company
        {
            get { return _company; }
            set { _company = value; }
        }

        /// <summary>
        /// The value may be null or any EntityBase; FillPerson handles null, Customer, Company and
        /// SupportRepresentative, and for any other type it changes only the tooltip flags.
        /// </summary>
        private EntityBase _person;
        public EntityBase Person
        {
            get { return _person; }
            set
            {
                _person = value;
                FillPerson();
            }
        }

        private string _personTitle = String.Empty;
        public string PersonTitle
        {
            get { return _personTitle; }
            set
            {
                _personTitle = value;
                // The chained assignment gives all three child controls the same title, whichever
                // one is visible.
                uxAssigneeInfo.PersonTitle = uxCustomerInfo.PersonTitle = uxCompanyInfo.PersonTitle = _personTitle;
            }
        }

        private string _personClientClick = String.Empty;
        public string PersonClientClick
        {
            get { return _personClientClick; }
            set
            {
                _personClientClick = value;
                // Copied to all three children so the click script does not depend on which child
                // FillPerson later shows.
                uxAssigneeInfo.PersonClientClick = uxCustomerInfo.PersonClientClick = uxCompanyInfo.PersonClientClick = _personClientClick;
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                uxAssigneeInfo.Enabled = uxCustomerInfo.Enabled = uxCompanyInfo.Enabled = _enabled;
            }
        }

        private string _emailClientClick = String.Empty;
        public string EmailClientClick
        {
            get { return _emailClientClick; }
            set
            {
                _emailClientClick = value;
                // Only the customer child receives this script; the assignee and company children
                // keep their own values.
                uxCustomerInfo.EmailClientClick = _emailClientClick;
            }
        }

        private bool _emailLinkEnabled = false;

        /// <summary>
        /// enable the Customer or SupportRep email links
        /// </summary>
        public bool EmailLinkEnabled
        {
            get { return _emailLinkEnabled; }
            set
            {
                _emailLinkEnabled = value;
                // The assignee child's property is named EmailLinksEnabled, and the company child
                // is left unchanged.
                uxAssigneeInfo.EmailLinksEnabled = uxCustomerInfo.EmailLinkEnabled = _emailLinkEnabled;
            }
        }

        private bool _showLink = true;

        /// <summary>
        /// show Customer, Company or SupportRep link
        /// </summary>
        public bool ShowLink
        {
            get { return _showLink; }
            set
            {
                _showLink = value;
                uxAssigneeInfo.ShowLink = uxCustomerInfo.ShowLink = uxCompanyInfo.ShowLink = _showLink;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public void FillPerson()
        {
            // Set on every fill for all three children, including the ones about to be hidden.
            uxAssigneeInfo.ToolTipOnClick =
                uxCustomerInfo.ToolTipOnClick =
                    uxCompanyInfo.ToolTipOnClick = true;

            // With no person, the customer child is shown in its unassigned state and the other
            // two are hidden.
            if (Person == null)
            {
                uxAssigneeInfo.Visible = false;
                uxCompanyInfo.Visible = false;
                uxCustomerInfo.Visible = true;
                uxCustomerInfo.IsUnassigned = true;
            }
            else if (Person is Customer)
            {
                uxAssigneeInfo.Visible = false;
                uxCompanyInfo.Visible = false;
                uxCustomerInfo.Visible = true;
                uxCustomerInfo.IsUnassigned = false;
                var customer = Person as Customer;
                uxCustomerInfo.CustomerName = customer.DisplayName;
                uxCustomerInfo.Email = customer.EmailAddress;
                uxCustomerInfo.Phone = customer.Phone;
                uxCustomerInfo.ShowCustomerHistory = false;
                // The identifier is formatted into an inline handler, so an Identifier of 42 gives
                // "WorkItem.openViewCustomerDetails(42); return false;", and the trailing return
                // false cancels the element's default click action.
                uxCustomerInfo.ViewOnClientClick = String.Format("WorkItem.openViewCustomerDetails({0}); return false;", customer.Identifier);

                // Adjust the display based on associated company
                if (!Company.IsNew)
                {
                    uxCustomerInfo.ShowCompany = true;
                    uxCustomerInfo.Company = Company.Name;
                }

                // Customer has an address. use customer form the customer form.
                if (!String.IsNullOrEmpty(customer.Address1)
                    || !String.IsNullOrEmpty(customer.Address2)
                    || !String.IsNullOrEmpty(customer.Address3)
                    || !String.IsNullOrEmpty(customer.AddressState)
                    || !String.IsNullOrEmpty(customer.City)
                    || !String.IsNullOrEmpty(customer.Country)
                    || !String.IsNullOrEmpty(customer.PostalCode))
                {
                    uxCustomerInfo.Address1 = customer.Address1;
                    // Empty parts are not trimmed, so Address2 "Suite 4" with an empty Address3
                    // gives "Suite 4 " with a trailing space. Only both empty gives String.Empty.
                    uxCustomerInfo.Address23 = String.IsNullOrEmpty(customer.Address2) && String.IsNullOrEmpty(customer.Address3) ? String.Empty : String.Format("{0} {1}", customer.Address2, customer.Address3);
                    // Each missing part leaves a gap, so City "Austin", no state and PostalCode
                    // "78701" give "Austin  78701" with two spaces. The line is blank only when
                    // all three are empty.
                    uxCustomerInfo.CityStateZip = String.IsNullOrEmpty(customer.City) && String.IsNullOrEmpty(customer.AddressState) && String.IsNullOrEmpty(customer.PostalCode) ? String.Empty : String.Format("{0} {1} {2}", customer.City, customer.AddressState, customer.PostalCode);
                    uxCustomerInfo.Country = customer.Country;
                }
                // if there is a company, address may be the address for the company. use company object instead of customer object.
                else if (!Company.IsNew)
                {
                    uxCustomerInfo.Address1 = Company.MailingAddress1;
                    uxCustomerInfo.Address23 = String.IsNullOrEmpty(Company.MailingAddress2) && String.IsNullOrEmpty(Company.MailingAddress3) ? String.Empty : String.Format("{0} {1}", Company.MailingAddress2, Company.MailingAddress3);
                    uxCustomerInfo.CityStateZip = String.IsNullOrEmpty(Company.MailingAddressCity) && String.IsNullOrEmpty(Company.MailingAddressState) && String.IsNullOrEmpty(Company.MailingAddressPostalCode) ? String.Empty : String.Format("{0} {1} {2}", Company.MailingAddressCity, Company.MailingAddressState, Company.MailingAddressPostalCode);
                    uxCustomerInfo.Country = Company.MailingAddressCountry;
                }
                // else, the customer has a company. 
                else if (!customer.Company.IsNew)
                {
                    uxCustomerInfo.Address1 = customer.Company.MailingAddress1;
                    uxCustomerInfo.Address23 = String.IsNullOrEmpty(customer.Company.MailingAddress2) && String.IsNullOrEmpty(customer.Company.MailingAddress3) ? String.Empty : String.Format("{0} {1}", customer.Company.MailingAddress2, customer.Company.MailingAddress3);
                    uxCustomerInfo.CityStateZip = String.IsNullOrEmpty(customer.Company.MailingAddressCity) && String.IsNullOrEmpty(customer.Company.MailingAddressState) && String.IsNullOrEmpty(customer.Company.MailingAddressPostalCode) ? String.Empty : String.Format("{0} {1} {2}", customer.Company.MailingAddressCity, customer.Company.MailingAddressState, customer.Company.MailingAddressPostalCode);
                    uxCustomerInfo.Country = customer.Company.MailingAddressCountry;
                }
                // hide the address fields, there isn't any info to populate them with.
                else
                {
                    // This is the only place in the customer branch that ShowAddress is assigned.
                    uxCustomerInfo.ShowAddress = false;
                }
            }
            else if (Person is Company)
            {
                uxAssigneeInfo.Visible = false;
                uxCompanyInfo.Visible = true;
                uxCustomerInfo.Visible = false;
                // A company person is shown from its own fields only, and the Company property
                // plays no part in this branch.
                uxCompanyInfo.IsUnassigned = false;
                Company company = Person as Company;
                uxCompanyInfo.CompanyName = company.DisplayName;
                uxCompanyInfo.Phone = company.Phone;
                uxCompanyInfo.ViewOnClientClick = String.Format("WorkItem.openViewCompanyDetails({0}); return false;", company.Identifier);

                // if there is a street1, or street2, or street3, or state, or city, or country, use those.
                if (!String.IsNullOrEmpty(company.MailingAddress1)
                    || !String.IsNullOrEmpty(company.MailingAddress2)
                    || !String.IsNullOrEmpty(company.MailingAddress3)
                    || !String.IsNullOrEmpty(company.MailingAddressState)
                    || !String.IsNullOrEmpty(company.MailingAddressCity)
                    || !String.IsNullOrEmpty(company.MailingAddressCountry)
                    || !String.IsNullOrEmpty(company.MailingAddressPostalCode))
                {
                    uxCompanyInfo.Address1 = company.MailingAddress1;
                    // Same joining as the customer branch: "{0} {1}", with String.Empty only when
                    // both lines are empty.
                    uxCompanyInfo.Address23 = String.IsNullOrEmpty(company.MailingAddress2) && String.IsNullOrEmpty(company.MailingAddress3) ? String.Empty : String.Format("{0} {1}", company.MailingAddress2, company.MailingAddress3);
                    uxCompanyInfo.CityStateZip = String.IsNullOrEmpty(company.MailingAddressCity) && String.IsNullOrEmpty(company.MailingAddressState) && String.IsNullOrEmpty(company.MailingAddressPostalCode) ? String.Empty : String.Format("{0} {1} {2}", company.MailingAddressCity, company.MailingAddressState, company.MailingAddressPostalCode);
                    uxCompanyInfo.Country = company.MailingAddressCountry;
                }
                else
                {
                    // Hides the company child's address block only when all seven mailing fields
                    // are empty.
                    uxCompanyInfo.ShowAddress = false;
                }
            }
            else if (Person is SupportRepresentative)
            {
                // Unlike the other branches, IsUnassigned is not set here, and the whole
                // representative object is passed to the assignee child to render.
                uxAssigneeInfo.Visible = true;
                uxCustomerInfo.Visible = false;
                uxCompanyInfo.Visible = false;
                SupportRepresentative rep = Person as SupportRepresentative;
                uxAssigneeInfo.Assignee = rep;
                // Same inline-handler pattern as the customer and company branches, calling the
                // representative view with the rep's Identifier.
                uxAssigneeInfo.ViewOnClientClick = String.Format("WorkItem.openViewRepDetails({0}); return false;", rep.Identifier);
            }
        }
    }
}
