/*
 * Dialog page that builds semicolon-separated address lists for its To, From, Cc and Bcc text
 * boxes. On the first request, Page_Load fills each box from the matching query-string value. It
 * hides the From row when the query string mentions IsSoftwareLicense or IsCorrespondence. It also
 * loads configuration items into uxAddresseeSelect for an incident, problem, change or single
 * item. Each Add button sends its box's text through AppendAddresses, which appends the email
 * addresses picked in uxAddresseeSelect and skips addresses already present.
 */
namespace Fenvolia.cSupport.Web.UI.Common.dialogs
{
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.cSupport;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;

    public class SelectAddressees : LicensedPageBase
    {
        #region Declarations

        protected System.Web.UI.WebControls.TextBox txtAddFromField;
        protected System.Web.UI.WebControls.Button btnAddFromField;
        protected System.Web.UI.HtmlControls.HtmlTableRow trFrom;
        protected System.Web.UI.HtmlControls.HtmlForm frmSelectAddressees;
        protected System.Web.UI.ScriptManager ScriptManager;
        protected System.Web.UI.UpdatePanel updatePanel_Addresses;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerAndRepSelect uxAddresseeSelect;
        protected System.Web.UI.WebControls.Button btnAddToField;
        protected System.Web.UI.WebControls.TextBox txtAddToField;
        protected System.Web.UI.WebControls.Button btnAddCcField;
        protected System.Web.UI.WebControls.TextBox txtAddCcField;
        protected System.Web.UI.WebControls.Button btnAddBccField;
        protected System.Web.UI.WebControls.TextBox txtAddBccField;
        protected System.Web.UI.HtmlControls.HtmlTableRow trOKCancelButtons;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnOK;

        #endregion Declarations

        #region Page Load

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Seeding runs only on the first request; on postback the boxes keep their posted
            // text, so the Add handlers append to whatever the user has typed.
            if (!IsPostBack)
            {
                if (Request.QueryString["To"] != null)
                {
                    this.txtAddToField.Text = Request.QueryString["To"];
                }
                else
                {
                    this.txtAddToField.Text = "";
                }

                if (Request.QueryString["From"] != null)
                {
                    this.txtAddFromField.Text = Request.QueryString["From"];
                }
                else
                {
                    this.txtAddFromField.Text = "";
                }

                if (Request.QueryString["Cc"] != null)
                {
                    this.txtAddCcField.Text = Request.QueryString["Cc"];
                }
                else
                {
                    this.txtAddCcField.Text = "";
                }

                if (Request.QueryString["Bcc"] != null)
                {
                    this.txtAddBccField.Text = Request.QueryString["Bcc"];
                }
                else
                {
                    this.txtAddBccField.Text = "";
                }

                // The words are searched for anywhere in the raw query string, so the flags only
                // have to be present, with any value, to hide the From row, button and box.
                if (Request.QueryString != null && Request.QueryString.ToString().Contains("IsSoftwareLicense") || Request.QueryString.ToString().Contains("IsCorrespondence"))
                {
                    this.trFrom.Visible = false;
                    this.btnAddFromField.Visible = false;
                    this.txtAddFromField.Visible = false;
                }

                // The same load span is passed to every lookup below, so each item comes back with
                // its name, its type's name and its relationships loaded.
                ConfigurationItemLoadSpan loadSpan = new ConfigurationItemLoadSpan();
                loadSpan.Name.Load = true;
                loadSpan.Type.Name.Load = true;
                loadSpan.Relationships.Load = true;

                // load data
                if (!String.IsNullOrEmpty(Request.QueryString["IncidentID"]))
                {
                    // The Incident, Problem and Change checks run in order and each one replaces
                    // the collection, so when several IDs are given the last one present wins;
                    // Int32.Parse throws on a non-numeric ID.
                    uxAddresseeSelect.ConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(new Incident(Int32.Parse(Request.QueryString["IncidentID"])), loadSpan);
                }

                if (!String.IsNullOrEmpty(Request.QueryString["ProblemID"]))
                {
                    uxAddresseeSelect.ConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(new Problem(Int32.Parse(Request.QueryString["ProblemID"])), loadSpan);
                }

                if (!String.IsNullOrEmpty(Request.QueryString["ChangeID"]))
                {
                    uxAddresseeSelect.ConfigurationItems = ConfigurationItemCollectionService.GetConfigurationItemsForContainer(new Change(Int32.Parse(Request.QueryString["ChangeID"])), loadSpan);
                }

                if (!String.IsNullOrEmpty(Request.QueryString["ConfigurationItemID"]))
                {
                    // This adds to whatever collection the branches above left, so a
                    // ConfigurationItemID is combined with a container's items rather than
                    // replacing them.
                    uxAddresseeSelect.ConfigurationItems.Add(ConfigurationItemService.Get(Int32.Parse(Request.QueryString["ConfigurationItemID"]), loadSpan));
                }
            }
        }

        #endregion Page Load

        #region Button Events

        /// <summary>
        /// Each Add handler rewrites only its own box, and that box's current text is the base that
        /// new addresses are appended to.
        /// </summary>
        protected void btnAddToField_Click(object sender, System.EventArgs e)
        {
            this.txtAddToField.Text = AppendAddresses(this.txtAddToField.Text);
        }

        protected void btnAddFromField_Click(object sender, System.EventArgs e)
        {
            this.txtAddFromField.Text = AppendAddresses(this.txtAddFromField.Text);
        }

        protected void btnAddCcField_Click(object sender, System.EventArgs e)
        {
            this.txtAddCcField.Text = AppendAddresses(this.txtAddCcField.Text);
        }

        protected void btnAddBccField_Click(object sender, System.EventArgs e)
        {
            this.txtAddBccField.Text = AppendAddresses(this.txtAddBccField.Text);
        }

        #endregion Button Events

        #region Private Methods

        /// <summary>
        /// Returns addressString with the selected reps', customers' and contacts' emails appended,
        /// each written as "address; ", and with the final "; " trimmed. For example, "a@x" with
        /// rep b@x selected becomes "a@x; ", then "a@x; b@x; ", and finally "a@x; b@x".
        /// </summary>
        private string AppendAddresses(string addressString)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(addressString);
            // A non-empty string that does not end in ";" after trimming gets "; " so the first
            // new address is separated. "a@x;" gets no separator, so adding b@x yields "a@x;b@x".
            if (sb.Length > 0 && !sb.ToString().Trim().EndsWith(";"))
            {
                sb.Append("; ");
            }

            foreach (SupportRepresentative supportRepresentative in this.uxAddresseeSelect.SelectedReps)
            {
                // Email loading is switched on for the rep before EmailAddress is read on the next
                // line.
                supportRepresentative.LoadSpan.EmailAddress.Load = true;
                // Because the separator added above leaves each earlier address followed by "; ",
                // this case-insensitive substring test catches addresses already in the box as
                // well as ones added earlier in this call.
                if (!sb.ToString().ToLower().Contains(supportRepresentative.EmailAddress.ToLower() + "; "))
                {
                    sb.AppendFormat("{0}; ", supportRepresentative.EmailAddress);
                }
            }

            foreach (Customer customer in this.uxAddresseeSelect.SelectedCustomers)
            {
                customer.LoadSpan.EmailAddress.Load = true;
                if (!sb.ToString().ToLower().Contains(customer.EmailAddress.ToLower() + "; "))
                {
                    sb.AppendFormat("{0}; ", customer.EmailAddress);
                }
            }

            // add selected configuration item contacts
            foreach (string inLineContactEmail in this.uxAddresseeSelect.SelectedConfigurationItemContacts)
            {
                // use to lower on e mail address for comparison so we don't create duplicates of email addresses
                if (!sb.ToString().ToLower().Contains(inLineContactEmail.ToLower() + "; "))
                {
                    sb.AppendFormat("{0}; ", inLineContactEmail);
                }
            }

            // Only the last separator is removed; if nothing new was appended and the input
            // already ended in "; ", that separator is stripped as well.
            if (sb.ToString().EndsWith("; "))
            {
                sb.Remove(sb.Length - 2, 2);
            }

            // The selection is cleared only after the string is built, so every selected entry has
            // been read before it goes.
            this.uxAddresseeSelect.ClearSelectedCustomersAndReps();
            return sb.ToString();
        }

        #endregion Private Methods
    }
}
