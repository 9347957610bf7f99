/*
 * Shows a company name as a link button or a disabled label, with a tooltip of phone and address
 * lines, or an "Unassigned" marker in place of all of it. The host sets it up only through
 * properties. Each setter keeps the value in a backing field and writes it at once to a child
 * control, so nothing is worked out at load or render time. Some setters write to the same child
 * control, so the one assigned last decides the result. The backing fields are plain instance
 * fields and start over on every request.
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
    public partial class CompanyInfo : System.Web.UI.UserControl
    {
        #region instance variables ---------------------------------------------
        /// <summary>
        /// The true defaults of _enabled and _showLink only seed the getters. Until a setter runs,
        /// the child controls keep their markup visibility, so a getter and its control can
        /// disagree.
        /// </summary>
        private bool _enabled = true;
        private bool _showLink = true;
        private bool _showAddress;
        private string _personTitle = string.Empty;
        private string _personClientClick = string.Empty;
        private string _companyText = string.Empty;
        private string _phone = string.Empty;
        private string _address1 = string.Empty;
        private string _address23 = string.Empty;
        private string _cityStateZip = string.Empty;
        private string _country = string.Empty;

        private bool _isUnassigned = false;
        private string _linkOnClientClick;

        private string _viewOnClientClick;
        #endregion instance variables ------------------------------------------

        #region properties -----------------------------------------------------
        /// <summary>
        /// Enabled and ShowLink both set the link button's Visible, so the later assignment wins.
        /// For example, Enabled = true then ShowLink = false hides the link and also leaves the
        /// disabled label hidden.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                this._enabled = value;
                uxLinkButton_Company.Visible = _enabled;
                uxLabel_CompanyDisabled.Visible = !_enabled;
            }
        }
        /// <summary>
        /// Toggles the whole address placeholder separately from the per-line placeholders that
        /// Address1, Address23, CityStateZip and Country control.
        /// </summary>
        public bool ShowAddress
        {
            get { return _showAddress; }
            set
            {
                this._showAddress = value;
                uxPlaceHolder_Address.Visible = _showAddress;
            }
        }
        public bool ShowLink
        {
            get { return _showLink; }
            set
            {
                this._showLink = value;
                uxLinkButton_Company.Visible = _showLink;
            }
        }
        /// <summary>
        /// Set-only. True wires the details div's client click to open the tooltip by its rendered
        /// ClientID; false adds nothing and leaves any earlier onclick in place.
        /// </summary>
        public bool ToolTipOnClick
        {
            set
            {
                if (value)
                {
                    uxDiv_CompanyWithDetails.Attributes.Add("onclick", string.Format("WorkItem.showToolTip('{0}');", uxRadToolTip_MoreInfo.ClientID));
                }
            }
        }
        public string PersonTitle
        {
            get { return _personTitle; }
            set
            {
                this._personTitle = value;
                // An empty title leaves the markup text of the link and label untouched. Null
                // passes this check, and String.Format renders it as empty, giving just ":".
                // Example: "Vendor" becomes "Vendor:" on both controls.
                if (_personTitle != string.Empty)
                {
                    uxLinkButton_Company.Text
                        = uxLabel_CompanyDisabled.Text
                        = string.Format("{0}:", _personTitle);
                }
            }
        }
        /// <summary>
        /// PersonClientClick and LinkOnClientClick write the same OnClientClick, so the later
        /// assignment replaces the earlier script.
        /// </summary>
        public string PersonClientClick
        {
            get { return _personClientClick; }
            set
            {
                this._personClientClick = value;
                uxLinkButton_Company.OnClientClick = _personClientClick;
            }
        }

        public string CompanyName
        {
            get { return _companyText; }
            set
            {
                this._companyText = value;
                uxLabel_Company.Text = _companyText;
            }
        }
        public string Phone
        {
            get { return _phone; }
            set
            {
                this._phone = value;
                // Unlike the address lines, Phone changes no visibility; an empty value only
                // blanks the label.
                uxLabel_MoreCompanyInfo_Phone.Text = _phone;
            }
        }
        public string Address1
        {
            get { return _address1; }
            set
            {
                this._address1 = value;
                // The line shows only for a non-null, non-empty value; a value made of spaces
                // still counts as present.
                uxPlaceHolder_Address1.Visible = !string.IsNullOrEmpty(_address1);
                uxLabel_MoreCompanyInfo_Address1.Text = _address1;
            }
        }
        public string Address23
        {
            get { return _address23; }
            set
            {
                this._address23 = value;
                uxPlaceHolder_Address23.Visible = !string.IsNullOrEmpty(_address23);
                uxLabel_MoreCompanyInfo_Address23.Text = _address23;
            }
        }
        public string CityStateZip
        {
            get { return _cityStateZip; }
            set
            {
                this._cityStateZip = value;
                uxPlaceHolder_CityStateZip.Visible = !string.IsNullOrEmpty(_cityStateZip);
                uxLabel_MoreCompanyInfo_CityStateZip.Text = _cityStateZip;
            }
        }
        public string Country
        {
            get { return _country; }
            set
            {
                this._country = value;
                uxPlaceHolder_Country.Visible = !string.IsNullOrEmpty(_country);
                uxLabel_MoreCompanyInfo_Country.Text = _country;
            }
        }
        public bool IsUnassigned
        {
            get { return _isUnassigned; }
            set
            {
                _isUnassigned = value;
                // The chained assignment gives the details div and its tooltip the same
                // visibility, the opposite of the unassigned div.
                uxDiv_CompanyWithDetails.Visible = uxRadToolTip_MoreInfo.Visible = !_isUnassigned;
                uxDiv_Unassigned.Visible = _isUnassigned;
                // The "Unassigned" text is forced only when the direct parent is a
                // CustomerOrCompanyOrRepInfo; elsewhere the div keeps its markup text. Setting
                // false later does not clear text set here.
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
                uxLinkButton_Company.OnClientClick = _linkOnClientClick;
            }
        }
        public string ViewOnClientClick
        {
            get { return _viewOnClientClick; }
            set
            {
                this._viewOnClientClick = value;
                uxLinkButton_ViewCompanyDetails.OnClientClick = _viewOnClientClick;
            }
        }
        #endregion properties --------------------------------------------------

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
