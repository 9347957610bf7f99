/*
 * Wraps three selectors: support reps, customers and configuration item contacts. A radio list
 * chooses which one is shown, and the choice is saved in the search settings cookie. On the first
 * request it passes on the cookie name, adds the configuration item option when that applies,
 * replays the saved mode and obeys the OnlyShowReps query value. On every request it passes size
 * and MultipleSelect down to the children. Non-empty hidden height and width fields override those
 * sizes, while the selection properties just pass through to the child controls.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls {

    // Literals
    public partial class CustomerAndRepSelect : System.Web.UI.UserControl {
        /// <summary>
        /// MODE is saved in the same cookie that the child selectors use for their search settings.
        /// </summary>
        private const string MODE = "Mode";
        private const string SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.SearchSettingsCookieName";
        private const string HEIGHT_KEY = "Customer&RepSelectHeight";
        private const string WIDTH_KEY = "Customer&RepSelectWidth";
        /// <summary>
        /// Defaults to true, and on every load it is passed to the customer and rep selectors but
        /// not to the contact selector.
        /// </summary>
        private bool multipleSelect = true;

        // Properties
        public string SearchSettingsCookieName {
            get {
                return this.ViewState[SEARCH_SETTINGS_KEY] as string;
            }
            set {
                this.ViewState[SEARCH_SETTINGS_KEY] = value;
            }
        }

        /// <summary>
        /// These pass through to the child controls with no copying or caching here.
        /// </summary>
        public SupportRepresentativeCollection PreSelectedReps {
            get { return uxRepSelect.PreSelectedReps; }
        }

        public SupportRepresentativeCollection SelectedReps {
            get { return uxRepSelect.SelectedReps; }
        }

        public CustomerCollection PreSelectedCustomers {
            get { return uxCustomerSelect.PreSelectedCustomers; }
        }

        public CustomerCollection SelectedCustomers {
            get { return uxCustomerSelect.SelectedCustomers; }
        }

        public ConfigurationItemCollection ConfigurationItems {
            get { return uxCIContactSelect.ConfigurationItems; }
            set { uxCIContactSelect.ConfigurationItems = value; }
        }

        public List<string> SelectedConfigurationItemContacts {
            get { return uxCIContactSelect.SelectedContacts; }
        }

        /// <summary>
        /// The setter sends the value to the customer and rep selectors when they exist. Page_Load
        /// also sends it to all three children on each request.
        /// </summary>
        public System.Web.UI.WebControls.Unit Height {
            get {
                if (this.ViewState[HEIGHT_KEY] == null)
                    return System.Web.UI.WebControls.Unit.Empty;
                return (System.Web.UI.WebControls.Unit)this.ViewState[HEIGHT_KEY];
            }
            set {
                this.ViewState[HEIGHT_KEY] = value;
                if (uxCustomerSelect != null)
                    uxCustomerSelect.Height = value;
                if (uxRepSelect != null)
                    uxRepSelect.Height = value;
            }
        }

        public System.Web.UI.WebControls.Unit Width {
            get {
                if (this.ViewState[WIDTH_KEY] == null)
                    return System.Web.UI.WebControls.Unit.Empty;
                return (System.Web.UI.WebControls.Unit)this.ViewState[WIDTH_KEY];
            }
            set {
                this.ViewState[WIDTH_KEY] = value;
                if (uxCustomerSelect != null)
                    uxCustomerSelect.Width = value;
                if (uxRepSelect != null)
                    uxRepSelect.Width = value;
            }
        }

        /// <summary>
        /// Stored only in a field, so it must be set again on every request before Page_Load runs.
        /// </summary>
        public bool MultipleSelect {
            get { return multipleSelect; }
            set { multipleSelect = value; }
        }

        // Events   
        protected void Page_Load(object sender, EventArgs e) {
            // Setup that depends on the cookie or the query string happens only on the first
            // request, and the child controls keep their own visibility on later postbacks.
            if (!IsPostBack) {
                // The contact option is added before the saved mode is restored, so a saved mode
                // "2" is found only when this item was added.
                if (Config.SysConfig.Global.UseCMDB && ConfigurationItems != null && ConfigurationItems.Count > 0)
                    uxRadioButtonList_SelectionType.Items.Add(new System.Web.UI.WebControls.ListItem("Select Configuration Item Contacts", "2"));

                // Each child gets the cookie name before its own first-request loading reads the
                // cookie.
                uxCustomerSelect.SearchSettingsCookieName = SearchSettingsCookieName;
                uxRepSelect.SearchSettingsCookieName = SearchSettingsCookieName;
                uxCIContactSelect.SearchSettingsCookieName = SearchSettingsCookieName;

                if (SearchSettingsCookieName != null) {
                    System.Web.HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];
                    if (cookie != null) {
                        string mode = cookie.Values[MODE];
                        if (mode != null) {
                            // A saved mode that isn't in the list is ignored, and the list keeps
                            // its default selection.
                            System.Web.UI.WebControls.ListItem selectionType = uxRadioButtonList_SelectionType.Items.FindByValue(mode);
                            if (selectionType != null) {
                                uxRadioButtonList_SelectionType.ClearSelection();
                                selectionType.Selected = true;
                                // Calling the handler directly shows the matching child and also
                                // writes the cookie again, which sets a new 30-day expiry.
                                uxRadioButtonList_SelectionType_SelectedIndexChanged(uxRadioButtonList_SelectionType, new EventArgs());
                            }
                        }
                    }
                }

                // Any non-empty value must parse as a bool, or bool.Parse throws. Because this
                // runs after the saved mode is restored, "true" shows the rep selector whatever
                // mode was saved.
                if (!string.IsNullOrEmpty(Request.QueryString["OnlyShowReps"]) && bool.Parse(Request.QueryString["OnlyShowReps"])) {
                    uxRadioButtonList_SelectionType.Visible = false;
                    uxCustomerSelect.Visible = false;
                    uxRepSelect.Visible = true;
                }
            }

            // The size is applied on every request because child sizes set in code may not last
            // across postbacks.
            uxCustomerSelect.Width = Width;
            uxCustomerSelect.Height = Height;         
            uxRepSelect.Width = Width;
            uxRepSelect.Height = Height;
            uxCIContactSelect.Width = Width;
            uxCIContactSelect.Height = Height;
            uxCustomerSelect.MultipleSelect = MultipleSelect;
            uxRepSelect.MultipleSelect = MultipleSelect;

            // These come after the property values, so a non-empty hidden field such as "300px"
            // wins over Height and Width.
            if (!string.IsNullOrEmpty(uxHiddenField_Height.Value)) {
                uxRepSelect.Height = new System.Web.UI.WebControls.Unit(uxHiddenField_Height.Value);
                uxCustomerSelect.Height = new System.Web.UI.WebControls.Unit(uxHiddenField_Height.Value);
                uxCIContactSelect.Height = new System.Web.UI.WebControls.Unit(uxHiddenField_Height.Value);
            }

            if (!string.IsNullOrEmpty(uxHiddenField_Width.Value)) {
                uxRepSelect.Width = new System.Web.UI.WebControls.Unit(uxHiddenField_Width.Value);
                uxCustomerSelect.Width = new System.Web.UI.WebControls.Unit(uxHiddenField_Width.Value);
                uxCIContactSelect.Width = new System.Web.UI.WebControls.Unit(uxHiddenField_Width.Value);
            }
        }

        /// <summary>
        /// Resets the search text in all three children, whichever one is visible.
        /// </summary>
        public void ResetSearchString() {
            uxCustomerSelect.ResetSearchString();
            uxRepSelect.ResetSearchString();
            uxCIContactSelect.ResetSearchString();
        }

        /// <summary>
        /// The rep and customer selections are cleared through their collections' Clear, and the
        /// contacts through the contact selector's own method.
        /// </summary>
        public void ClearSelectedCustomersAndReps() {
            this.uxRepSelect.SelectedReps.Clear();
            this.uxCustomerSelect.SelectedCustomers.Clear();
            this.uxCIContactSelect.ClearSelectedContacts();
        }

        /// <summary>
        /// Saves the chosen mode first. With no cookie name set it throws before changing which
        /// child is visible.
        /// </summary>
        protected void uxRadioButtonList_SelectionType_SelectedIndexChanged(object sender, EventArgs e) {
            var wrapper = sender as System.Web.UI.WebControls.RadioButtonList;

            // The handler expects sender to be a RadioButtonList. Page_Load passes the list itself
            // when it replays the saved mode.
            if (this.SearchSettingsCookieName != null) {
                HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];
                if (cookie == null) {
                    cookie = new HttpCookie(SearchSettingsCookieName);
                }
                cookie.Values.Set(MODE, wrapper.SelectedValue);
                cookie.Expires = DateTime.Now + new TimeSpan(30, 0, 0, 0);
                Response.Cookies.Add(cookie);

            }
            else {
                throw new Exception("The SearchSettingCookieName property is null and must be specified to persist setting.");
            }

            // "0" shows reps and "1" shows customers. Any other value, including "2", shows
            // configuration item contacts.
            if (wrapper.SelectedValue == "0") {
                this.uxRepSelect.Visible = true;
                this.uxCustomerSelect.Visible = false;
                this.uxCIContactSelect.Visible = false;
            }
            else if (wrapper.SelectedValue == "1") {
                this.uxRepSelect.Visible = false;
                this.uxCustomerSelect.Visible = true;
                this.uxCIContactSelect.Visible = false;
            }
            else {
                this.uxRepSelect.Visible = false;
                this.uxCustomerSelect.Visible = false;
                this.uxCIContactSelect.Visible = true;
            }
        }
    }
}
