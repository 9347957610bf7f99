/*
 * Shows a customer name as a link button or a disabled label, with a tooltip of email, phone,
 * address and company details. It can also show a history panel of open, closed, suspended and
 * reopened ticket counts, each with its own client-click script, or an "Unassigned" marker in
 * place of the details. Every setter keeps the value in a backing field and writes it straight to
 * a child control, and nothing runs at load or render time. The customer link's visibility and its
 * click script are each written by two setters, so the later assignment wins. Because the fields
 * are per-request instance fields, the getters return their defaults on a new request until the
 * host sets them again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Fenvolia.Common.userControls
{
    public partial class CustomerInfo : System.Web.UI.UserControl
    {
        #region instance variables ---------------------------------------------
        /// <summary>
        /// These defaults only seed the getters. Until each setter runs, the child controls keep
        /// whatever visibility their markup gives them, so a getter such as ShowCompany can
        /// disagree with what is rendered.
        /// </summary>
        private bool _enabled = true;
        private bool _showCompany = true;
        private bool _showLink = true;
        private bool _showAddress;
        private bool _emailLinkEnabled;
        private bool _showCustomerHistory;
        /// <summary>
        /// The counts start at 0, but their labels keep their markup text until a count setter
        /// runs.
        /// </summary>
        private int _openCount;
        private int _closedCount;
        private int _suspendedCount;
        private int _reopenedCount;

        private string _customerText = string.Empty;
        private string _personTitle = string.Empty;
        private string _personClientClick = string.Empty;
        private string _emailClientClick = string.Empty;
        private string _phone = string.Empty;
        private string _address1 = string.Empty;
        private string _address23 = string.Empty;
        private string _cityStateZip = string.Empty;
        private string _country = string.Empty;
        private string _email = string.Empty;
        /// <summary>
        /// Unlike the other text fields, _company starts null, as do the client-click fields below,
        /// so their getters return null when never set.
        /// </summary>
        private string _company;
        
        private bool _isUnassigned = false;
        private string _linkOnClientClick;

        private string _viewOnClientClick;

        private string _openCountClientClick;
        private string _closedCountClientClick;
        private string _suspendedCountClientClick;
        private string _reopenedCountClientClick;
        #endregion instance variables ------------------------------------------

        #region properties -----------------------------------------------------
        /// <summary>
        /// Enabled and ShowLink share the link button's Visible, but only Enabled touches the
        /// disabled label. For example, Enabled = false then ShowLink = true leaves both the link
        /// and the disabled label visible.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                this._enabled = value;
                uxLinkButton_Customer.Visible = _enabled;
                uxLabel_CustomerDisabled.Visible = !_enabled;
            }
        }
        public bool ShowAddress
        {
            get { return _showAddress; }
            set
            {
                this._showAddress = value;
                uxPlaceHolder_Address.Visible = _showAddress;
            }
        }
        public bool ShowCompany
        {
            get { return _showCompany; }
            set
            {
                this._showCompany = value;
                uxPlaceHolder_Company.Visible = _showCompany;
            }
        }
        public bool ShowLink
        {
            get { return _showLink; }
            set
            {
                this._showLink = value;
                uxLinkButton_Customer.Visible = _showLink;
            }
        }
        /// <summary>
        /// Set-only. True makes a click on the details div open the tooltip by its rendered
        /// ClientID; false leaves any earlier onclick in place.
        /// </summary>
        public bool ToolTipOnClick
        {
            set
            {
                if (value)
                {
                    uxDiv_CustomerWithDetails.Attributes.Add("onclick", string.Format("WorkItem.showToolTip('{0}');", uxRadToolTip_MoreInfo.ClientID));
                }
            }
        }
        /// <summary>
        /// Shows exactly one of the email link and the disabled email label. Email and
        /// EmailClientClick fill the tooltip text and the link script whatever this switch is set
        /// to.
        /// </summary>
        public bool EmailLinkEnabled
        {
            get { return _emailLinkEnabled; }
            set
            {
                this._emailLinkEnabled = value;
                uxLabel_EmailDisabled.Visible = !_emailLinkEnabled;
                uxLinkButton_Email.Visible = _emailLinkEnabled;
            }
        }

        public string CustomerName
        {
            get { return _customerText; }
            set
            {
                this._customerText = value;
                uxLabel_Customer.Text = _customerText;
            }
        }
        public string PersonTitle
        {
            get { return _personTitle; }
            set
            {
                this._personTitle = value;
                // An empty title keeps the markup text, while null formats as empty and gives ":".
                // Example: "Contact" becomes "Contact:" on both the link and the disabled label.
                if (_personTitle != string.Empty)
                {
                    uxLinkButton_Customer.Text
                        = uxLabel_CustomerDisabled.Text
                        = string.Format("{0}:", _personTitle);
                }
            }
        }
        /// <summary>
        /// Shares uxLinkButton_Customer.OnClientClick with LinkOnClientClick, so whichever is set
        /// later is the script that runs.
        /// </summary>
        public string PersonClientClick
        {
            get { return _personClientClick; }
            set
            {
                this._personClientClick = value;
                uxLinkButton_Customer.OnClientClick = _personClientClick;
            }
        }

        public string EmailClientClick
        {
            get { return _emailClientClick; }
            set
            {
                this._emailClientClick = value;
                uxLinkButton_Email.OnClientClick = _emailClientClick;
            }
        }
        public string Phone
        {
            get { return _phone; }
            set
            {
                this._phone = value;
                uxLabel_MoreCustomerInfo_Phone.Text = _phone;
            }
        }
        public string Address1
        {
            get { return _address1; }
            set
            {
                this._address1 = value;
                // The address line shows only for a non-null, non-empty value; ShowAddress
                // separately controls the outer address placeholder.
                uxPlaceHolder_Address1.Visible = !string.IsNullOrEmpty(_address1);
                uxLabel_MoreCustomerInfo_Address1.Text = _address1;
            }
        }
        public string Address23
        {
            get { return _address23; }
            set
            {
                this._address23 = value;
                uxPlaceHolder_Address23.Visible = !string.IsNullOrEmpty(_address23);
                uxLabel_MoreCustomerInfo_Address23.Text = _address23;
            }
        }
        public string CityStateZip
        {
            get { return _cityStateZip; }
            set
            {
                this._cityStateZip = value;
                uxPlaceHolder_CityStateZip.Visible = !string.IsNullOrEmpty(_cityStateZip);
                uxLabel_MoreCustomerInfo_CityStateZip.Text = _cityStateZip;
            }
        }
        public string Country
        {
            get { return _country; }
            set
            {
                this._country = value;
                uxPlaceHolder_Country.Visible = !string.IsNullOrEmpty(_country);
                uxLabel_MoreCustomerInfo_Country.Text = _country;
            }
        }
        public string Email
        {
            get { return _email; }
            set
            {
                this._email = value;
                uxLabel_MoreCustomerInfo_Email.Text = _email;
            }
        }
        public string Company
        {
            get { return _company; }
            set
            {
                this._company = value;
                // Only the label text is set here; whether the company placeholder shows depends
                // on ShowCompany alone, so an empty company still shows it when ShowCompany is
                // true.
                uxLabel_MoreCustomerInfo_Company.Text = _company;
            }
        }
        public bool IsUnassigned
        {
            get { return _isUnassigned; }
            set
            {
                _isUnassigned = value;
                // Swaps the details div and its tooltip, which share one visibility, for the
                // unassigned div.
                uxDiv_CustomerWithDetails.Visible = uxRadToolTip_MoreInfo.Visible = !_isUnassigned;
                uxDiv_Unassigned.Visible = _isUnassigned;
                // The text is forced only when the direct parent is a CustomerOrCompanyOrRepInfo;
                // setting false later leaves that text in the hidden div.
                if (_isUnassigned && Parent is CustomerOrCompanyOrRepInfo)
                {
                    uxDiv_Unassigned.InnerText = "Unassigned";
                }
            }
        }
        public string LinkOnClientClick
        {
            get { return _linkOnClientClick; }
            set
            {
                this._linkOnClientClick = value;
                uxLinkButton_Customer.OnClientClick = _linkOnClientClick;
            }
        }
        public string ViewOnClientClick
        {
            get { return _viewOnClientClick; }
            set
            {
                this._viewOnClientClick = value;
                uxLinkButton_ViewCustomerDetails.OnClientClick = _viewOnClientClick;
            }
        }
        public bool ShowCustomerHistory
        {
            get { return _showCustomerHistory; }
            set
            {
                this._showCustomerHistory = value;
                // Controls only the panel's visibility; counts and scripts can be set while it is
                // hidden and appear once it is shown.
                uxPanel_CustomerHistory.Visible = _showCustomerHistory;
            }
        }
        public int OpenCount
        {
            get { return _openCount; }
            set
            {
                this._openCount = value;
                // The label shows int.ToString() of the value, so OpenCount = 12 shows "12" and
                // zero shows "0" rather than a blank.
                uxLabel_OpenCount.Text = _openCount.ToString();
            }
        }
        public int ClosedCount
        {
            get { return _closedCount; }
            set
            {
                this._closedCount = value;
                uxLabel_ClosedCount.Text = _closedCount.ToString();
            }
        }
        public int SuspendedCount
        {
            get { return _suspendedCount; }
            set
            {
                this._suspendedCount = value;
                uxLabel_SuspendedCount.Text = _suspendedCount.ToString();
            }
        }
        public int ReopenedCount
        {
            get { return _reopenedCount; }
            set
            {
                this._reopenedCount = value;
                uxLabel_ReopenedCount.Text = _reopenedCount.ToString();
            }
        }
        public string OpenCountClientClick
        {
            get { return _openCountClientClick; }
            set
            {
                this._openCountClientClick = value;
                // Each of the four count links gets its script from its own ClientClick property,
                // set separately from its number, so the two can be assigned in any order.
                uxLinkButton_OpenTickets.OnClientClick = _openCountClientClick;
            }
        }
        public string ClosedCountClientClick
        {
            get { return _closedCountClientClick; }
            set
            {
                this._closedCountClientClick = value;
                uxLinkButton_ClosedTickets.OnClientClick = _closedCountClientClick;
            }
        }
        public string SuspendedCountClientClick
        {
            get { return _suspendedCountClientClick; }
            set
            {
                this._suspendedCountClientClick = value;
                uxLinkButton_Suspended.OnClientClick = _suspendedCountClientClick;
            }
        }
        public string ReopenedCountClientClick
        {
            get { return _reopenedCountClientClick; }
            set
            {
                this._reopenedCountClientClick = value;
                uxLinkButton_Reopened.OnClientClick = _reopenedCountClientClick;
            }
        }

        #endregion properties --------------------------------------------------

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
