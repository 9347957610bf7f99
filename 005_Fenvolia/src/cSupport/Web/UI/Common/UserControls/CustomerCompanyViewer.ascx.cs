/*
 * Shows a customer's companies in a grid, lets the user add or remove companies, and tracks which
 * one is primary. Between postbacks only the company identifiers are kept, in ViewState; the first
 * request loads them for Customer, and later requests reload them with a query by identifier.
 * Hidden fields carry the primary company, the enabled and synchronized flags, and the joined
 * identifier list to the included client script. The grid's ObjectDataSource gets CurrentCompanies
 * in Selecting, and the static Select method sorts them. The add and delete handlers rebuild the
 * collection, assign it back, rebind the grid, pick a primary company if needed and raise
 * CompaniesCountChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    /// <summary>
    /// Customer must be set before Page_Load on the first request, because the CurrentCompanies
    /// getter and PrimaryCompany setup both read it then.
    /// </summary>
    public class CustomerCompanyViewer : System.Web.UI.UserControl
    {
        #region Events
        /// <summary>
        /// Event EventHandler CompaniesCountChanged
        /// </summary>
        public event CustomerCompanyViewerCountChangedEventHandler CompaniesCountChanged;

        /// <summary>
        /// Event is fired when the Companies Count Changed
        /// </summary>        
        public class CustomerCompanyViewerCountChangedEventArgs : EventArgs
        {
            #region Fields
            private bool _isDelete;
            #endregion
            //--------------------------------------------------------------------------------
            #region Properties
            public bool IsDelete
            {
                get { return _isDelete; }
                set { _isDelete = value; }
            }
            #endregion
            //--------------------------------------------------------------------------------
        }

        /// <summary>
        /// The delete handler raises it with IsDelete true and the add handler with IsDelete false,
        /// after the grid has been rebound.
        /// </summary>
        public delegate void CustomerCompanyViewerCountChangedEventHandler(object sender, CustomerCompanyViewerCountChangedEventArgs e);
        #endregion
        //--------------------------------------------------------------------------------
        #region Controls
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_AddNewCompany;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_AddCompany;
        protected System.Web.UI.WebControls.LinkButton uxLinkButton_DeleteCompany;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Companies;
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Companies;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_PreInsertIds;
        /// <summary>
        /// Holds each current identifier followed by a comma, so companies 4 and 9 give "4,9,".
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CurrentCompanies;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_NewCompanies;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_EntityId;
        /// <summary>
        /// Holds the primary company's identifier as text; the PrimaryCompany property reads and
        /// writes it.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_NewPrimaryCompany;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_Enabled;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SynchronizedCustomer;
        #endregion
        //--------------------------------------------------------------------------------
        #region Fields 
        private cSupport.Entities.Customer _customer = new Customer();
        #endregion
        //-------------------------------------------------------------------------------- 
        #region Properties 
        public cSupport.Entities.Customer Customer
        {
            get { return _customer; }
            set { _customer = value; }
        }
        public cSupport.Entities.Company PrimaryCompany
        {
            get
            {
                // int.Parse throws if the field is empty or not numeric, so the field must hold an
                // identifier before this runs; Page_Load sets it from Customer.Company on the
                // first request.
                return new Company(int.Parse(uxHiddenField_NewPrimaryCompany.Value));
            }
            set
            {
                // The value must not be null; callers clear the primary by assigning new Company()
                // instead.
                uxHiddenField_NewPrimaryCompany.Value = value.Identifier.ToString();
            }
        }
        public bool Enabled
        {
            get
            {
                // bool.Parse accepts "true" or "false" in any case but throws on an empty field,
                // so the field must hold a value before Page_Load reads Enabled.
                return bool.Parse(uxHiddenField_Enabled.Value);
            }
            set
            {
                uxHiddenField_Enabled.Value = value.ToString().ToLower();
            }
        }
        public bool SynchronizedCustomer
        {
            get { return bool.Parse(uxHiddenField_SynchronizedCustomer.Value); }
            set { uxHiddenField_SynchronizedCustomer.Value = value.ToString().ToLower(); }
        }

        [Browsable(false)] 
        public CompanyCollection CurrentCompanies
        {
            get
            {
                // The result is cached only in a field, so it is rebuilt once per request and then
                // reused by the data source, the handlers and RefreshGridView.
                if (_currentCompanies == null)
                {
                    // On postback the companies are reloaded from the identifier list stored in
                    // ViewState; a missing or empty list leaves the result null for the fallback
                    // below.
                    if (Page.IsPostBack)
                    {
                        // get the companies from viewState if exists
                        if (ViewState["CurrentCompanies"] is List<int> &&
                            ((List<int>)ViewState["CurrentCompanies"]).Count > 0)
                        {                           
                            // The same four load flags are set in each place companies are loaded
                            // here, so loaded companies carry the same fields; change them
                            // together.
                            CompanyLoadSpan loadSpan = new CompanyLoadSpan();
                            loadSpan.Name.Load = true;
                            loadSpan.PrimaryContact.DisplayName.Load = true;
                            loadSpan.CompanyRelationshipLabel.Load = true;
                            loadSpan.Groups.Name.Load = true;

                            EntityQuery eQuery = new EntityQuery();
                            // One query with an In filter over the stored identifiers, e.g. [4,
                            // 9], fetches all companies at once.
                            eQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Identifier", EntityQuery.SearchFilterCondition.In, ((List<int>)ViewState["CurrentCompanies"]).ToArray()));
                            _currentCompanies = Fenvolia.cSupport.Services.CompanyCollectionService.Get(eQuery, loadSpan);
                        }
                    }
                    else
                    {
                        CompanyLoadSpan loadSpan = new CompanyLoadSpan();
                        loadSpan.Name.Load = true;
                        loadSpan.PrimaryContact.DisplayName.Load = true;
                        loadSpan.CompanyRelationshipLabel.Load = true;
                        loadSpan.Groups.Name.Load = true;
                        // First request: load the customer's companies and store their identifiers
                        // so later postbacks can reload the same set.
                        _currentCompanies = CompanyCollectionService.GetCustomersCompanies(Customer, loadSpan);
                        _currentCompaniesList = new List<int>();
                        foreach (Company company in _currentCompanies)
                        {
                            _currentCompaniesList.Add(company.Identifier);

                        }
                        this.ViewState["CurrentCompanies"] = _currentCompaniesList;
                    }

                    // if the current companies are still null create empty new collection
                    if (_currentCompanies == null)
                    {
                        // Covers a null service result or an empty stored list, so the getter
                        // never returns null and ViewState always holds a list after it runs.
                        _currentCompanies = new CompanyCollection();
                        _currentCompaniesList = new List<int>();
                        this.ViewState["CurrentCompanies"] = _currentCompaniesList;
                    }
                }

                return _currentCompanies;
            }
            set
            {
                // Assigning keeps ViewState in step with the new collection so the next postback
                // reloads exactly these companies; a null value would throw in the loop.
                _currentCompanies = value;
                _currentCompaniesList = new List<int>();
                foreach (Company company in _currentCompanies)
                {
                    _currentCompaniesList.Add(company.Identifier);

                }
                this.ViewState["CurrentCompanies"] = _currentCompaniesList;
            }
        }
        #endregion
        //--------------------------------------------------------------------------------
        #region Fields (temporary)
        public CompanyCollection _currentCompanies;
        public List<int> _currentCompaniesList;
        #endregion
        //--------------------------------------------------------------------------------
        #region Event Handlers
        protected void Page_Load(object sender, EventArgs e)
        {

            // check if the javascript is already included
            if (!Page.ClientScript.IsClientScriptIncludeRegistered
                ("CustomerCompanyViewerJavascript"))
            {
                // include the javascript
                Page.ClientScript.RegisterClientScriptInclude("CustomerCompanyViewerJavascript",
                    ResolveClientUrl("~/Common/userControls/CustomerCompanyViewer.ascx.js"));
            }
            // Set up some bindings the first time the control is displayed
            if (!IsPostBack)
            {
                // populate the hidden fields
                PrimaryCompany = Customer.Company;
                // Cleared first, then rebuilt with a trailing comma after each identifier.
                uxHiddenField_CurrentCompanies.Value = "";
                foreach (Company company in CurrentCompanies)
                {
                    uxHiddenField_CurrentCompanies.Value += company.Identifier.ToString() + ",";
                }
            }
            // The add-new button is shown only for a saved customer, for a rep with the
            // Customer_Edit role, and while the control is enabled.
            if (!Customer.IsNew &&
                cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_Edit) && 
                Enabled)
            {
                // set uxHiddenField_EntityId
                uxHiddenField_EntityId.Value = Customer.Identifier.ToString();
                uxLinkButton_AddNewCompany.Visible = true;
                // The client call always receives 0 as its argument.
                uxLinkButton_AddNewCompany.OnClientClick = String.Format("addNewCompany({0}); return false;", 0);
            }
            else
            {
                uxLinkButton_AddNewCompany.Visible = false;
            }

            // Selector and button visibility are assigned only on the first request and are not
            // reassigned on postbacks.
            if (!IsPostBack)
            {
                // set button and grid visibility
                uxGridView_Companies.AutoGenerateRowSelector = uxLinkButton_AddCompany.Visible = uxLinkButton_DeleteCompany.Visible = Enabled;
            }

            if (!PrimaryCompany.IsNew)
            {
                // highlight the primary company in the grid
                // use a startup script since refreshgridview() must be called first
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "checkPrimaryCompany", "checkPrimaryCompany();", true);
            }

            // Passes true when the control is disabled or the customer is synchronized; e.g.
            // Enabled true and SynchronizedCustomer false produce "disablePrimaryCompany(false);".
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "disablePrimaryCompany",
                string.Format("disablePrimaryCompany({0});", (!Enabled || SynchronizedCustomer).ToString().ToLower()), true); 
        }
        protected void uxObjectDataSource_Companies_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {

            // The key "companies" must match the parameter name of the static Select method so the
            // ObjectDataSource can bind it.
            e.InputParameters.Add("companies", CurrentCompanies);


        }
        /// <summary>
        /// Receives the cached collection from Selecting and the grid's sort expression; an empty
        /// or null expression returns the companies in their current order.
        /// </summary>
        public static CompanyCollection uxObjectDataSource_Companies_Select(CompanyCollection companies, string sortExpression)
        {

            if (!string.IsNullOrEmpty(sortExpression))
            {
                // default to asc
                Fenvolia.Collections.GenericComparer<Company>.SortDirection direction = Fenvolia.Collections.GenericComparer<Company>.SortDirection.Asc;
                // The check is case sensitive: "Name DESC" sorts descending, while "Name desc"
                // stays ascending.
                if (sortExpression.Contains(" DESC"))
                {
                    direction = Fenvolia.Collections.GenericComparer<Company>.SortDirection.Desc;
                }
                // sortExpression comes in like so: Companies.DisplayName ASC
                // remove the extrace information
                string[] items = sortExpression.Split(new char[] { ' ' });
                // Only the property name is kept; e.g. "DisplayName DESC" gives sortBy
                // "DisplayName" with direction Desc.
                string sortBy = items[0];
                companies.Sort(new Fenvolia.Collections.GenericComparer<Company>(direction, sortBy));
            }
            return companies;
        }
        protected void uxLinkButton_DeleteCompany_Click(object sender, EventArgs e)
        {

            // Works on a copy so the cached collection is left alone until the result is assigned
            // back through the CurrentCompanies setter.
            CompanyCollection currentCompanies = new CompanyCollection();
            currentCompanies.Merge(CurrentCompanies);
            // find the primary company and reset it
            foreach (string companyIdentifier in uxGridView_Companies.RowSelector.SelectedValues)
            {
                // For a synchronized customer the primary company is never removed; e.g. primary 7
                // with 7 and 9 selected removes only 9.
                if (!SynchronizedCustomer || int.Parse(companyIdentifier) != PrimaryCompany.Identifier)
                {
                    // The lookup uses a fresh Company built from the identifier, so whether a row
                    // is removed depends on how the collection compares companies.
                    if (currentCompanies.Contains(new Company(int.Parse(companyIdentifier))))
                    {
                        currentCompanies.Remove(new Company(int.Parse(companyIdentifier)));
                    }
                    if (int.Parse(companyIdentifier) == PrimaryCompany.Identifier)
                    {
                        // when the primary company is removed in the grid view control, it doesn't fire off an onchange event.
                        PrimaryCompany = new Company();
                    }
                }
            }
            // Going through the setter stores the reduced identifier list in ViewState for the
            // next postback.
            CurrentCompanies = currentCompanies;

            uxHiddenField_CurrentCompanies.Value = "";
            foreach (Company company in CurrentCompanies)
            {
                uxHiddenField_CurrentCompanies.Value += company.Identifier.ToString() + ",";
            }
            // The selection is cleared before rebinding so removed rows do not stay selected.
            uxGridView_Companies.RowSelector.ClearSelectedRows(uxGridView_Companies);
            uxGridView_Companies.DataBind();

            // auto-set the primary company if it is not already set
            if (!SynchronizedCustomer && currentCompanies.Count > 0 && PrimaryCompany.IsNew)
            {
                // The first remaining company becomes primary; e.g. with [12, 15] left, 12 becomes
                // primary and the client script checks it.
                PrimaryCompany = new Company(currentCompanies[0].Identifier);
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "checkPrimaryCompany", "checkPrimaryCompany();", true);
            }

            if (CompaniesCountChanged != null)
            {
                // Raised after the grid and hidden fields are updated, so handlers see the new
                // count.
                CompaniesCountChanged(sender, new CustomerCompanyViewerCountChangedEventArgs { IsDelete = true });
            }
            
        }
        protected void uxHiddenField_NewCompanies_OnValueChanged(object sender, EventArgs e)
        {
            CompanyLoadSpan loadSpan = new CompanyLoadSpan();
            loadSpan.Name.Load = true;
            loadSpan.PrimaryContact.DisplayName.Load = true;
            loadSpan.CompanyRelationshipLabel.Load = true;
            loadSpan.Groups.Name.Load = true;
            CompanyCollection currentCompanies = new CompanyCollection();
            currentCompanies.Merge(CurrentCompanies);
            if (!string.IsNullOrEmpty(uxHiddenField_NewCompanies.Value))
            {
                // Each comma-separated part must be a valid integer; an empty part, such as from a
                // trailing comma, makes int.Parse throw.
                foreach (string company in uxHiddenField_NewCompanies.Value.Split(','))
                {
                    // Each new company is loaded with the same load span as the existing ones;
                    // identifiers already in the list are not checked for.
                    currentCompanies.Add(new Company(int.Parse(company), loadSpan));
                    uxHiddenField_NewCompanies.Value += "," + company;
                }
            }

            // Assigning through the setter records the enlarged identifier list in ViewState
            // before the hidden field and grid are refreshed.
            CurrentCompanies = currentCompanies;
            uxHiddenField_CurrentCompanies.Value = "";
            foreach (Company company in CurrentCompanies)
            {
                uxHiddenField_CurrentCompanies.Value += company.Identifier.ToString() + ",";
            }
            uxGridView_Companies.DataBind();

            // auto-set the primary company if it is not already set
            if (!SynchronizedCustomer && CurrentCompanies.Count > 0 && PrimaryCompany.IsNew)
            {
                // Same rule as in the delete handler: the first company becomes primary when none
                // is set and the customer is not synchronized.
                PrimaryCompany = new Company(CurrentCompanies[0].Identifier);
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "checkPrimaryCompany", "checkPrimaryCompany();", true);
            }
            if (CompaniesCountChanged != null)
            {
                CompaniesCountChanged(sender, new CustomerCompanyViewerCountChangedEventArgs { IsDelete = false });
            }
        }
        protected void uxGridView_Products_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Reads the Identifier data key, so the grid's DataKeyNames must include
                // Identifier or this cast fails.
                int companyIdentifier = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"];
                if (SynchronizedCustomer && companyIdentifier == PrimaryCompany.Identifier && e.Row.Cells.Count > 0 && e.Row.Cells[0].Controls.Count > 0)
                {
                    // Hides the first control in the primary company's first cell for a
                    // synchronized customer, which matches the delete handler never removing that
                    // company.
                    e.Row.Cells[0].Controls[0].Visible = false;
                }
            }
        }
        #endregion
        //--------------------------------------------------------------------------------
        #region Methods 
        /// <summary>
        /// Refreshes the datasource so the user will see the new data.
        /// </summary>
        public void RefreshGridView()
        {
            // Rebinding makes the data source fire Selecting again, which passes this request's
            // cached CurrentCompanies.
            uxGridView_Companies.DataBind();
        }
        #endregion        
        //-------------------------------------------------------------------------------- 

        //-----------------------------------------------------------------------------------
    }
}
