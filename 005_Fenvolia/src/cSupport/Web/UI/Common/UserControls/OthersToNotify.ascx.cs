/*
 * Hosts a grid of customers and support representatives to be notified about an entity, and keeps
 * the selection across postbacks by storing only identifier lists in ViewState. The collection
 * properties rebuild their entities from those lists on demand through the collection services.
 * Client script opens selection dialogs that write chosen IDs into hidden inputs and then post
 * back, either by clicking the hidden update button or by posting back the company hidden field.
 * The server handlers merge or remove IDs, reassign the collections, refresh the comma-separated
 * hidden fields the dialogs read, and rebind the grid. The grid's ObjectDataSource pulls the
 * current or full list in the Selecting handler and passes it to the static Select method for
 * sorting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.ObjectDataSources;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class OthersToNotify : System.Web.UI.UserControl
    {
        //Custom event handler
        public delegate void EmptyEventHandler();

        //Loadspans used to get data for this control
        private CustomerLoadSpan loadSpan = new CustomerLoadSpan(false);
        /// <summary>
        /// Shared with the customer span above: getters and handlers switch load flags on before
        /// each service call, and the flags stay on for the rest of the request.
        /// </summary>
        private SupportRepresentativeLoadSpan repLoadSpan = new SupportRepresentativeLoadSpan(false);

        //Enum defines which grid to return gbi client side scripts for
        public enum TypeOfOTNValues
        {
            /// <summary>
            /// Page_Load puts the member name into the Local radio button's text, so Incident shows
            /// "Incident"; every member except Asset selects the customer-or-representative dialog
            /// and the representative lists.
            /// </summary>
            Incident = 0,
            Customer = 1,
            Company = 2,
            Category = 3,
            Asset = 4,
            Problem = 5,
            Change = 6,
            ConfigurationItem = 7
        }

        //Enteties to display in the grid. Bing by the user control is not required
        private TypeOfOTNValues _typeOfOTN;
        /// <summary>
        /// Defaults to true, so the Local/Full choice cell stays visible unless the host turns it
        /// off before the first load.
        /// </summary>
        private bool _allowShowAll = true;
        /// <summary>
        /// Defaults to false; Page_Load shows the add and remove links only when this and Enabled
        /// are both true.
        /// </summary>
        private bool _showAddRemoveLinks = false;
        
        #region Properties

        //*MUST* be set to the type of the object using this control
        public TypeOfOTNValues TypeOfOTN
        {
            get { return _typeOfOTN; }
            set { _typeOfOTN = value; }
        }

        //Defines if Local/Full is displayed.
        public bool AllowShowAll
        {
            get { return _allowShowAll; }
            set { _allowShowAll = value; }
        }

        //Defines if add and remove links are displayed
        public bool ShowAddRemoveLinks
        {
            get { return _showAddRemoveLinks; }
            set 
            { 
                // This setter can only hide the links; Page_Load sets their visibility on every
                // request from this flag and Enabled.
                _showAddRemoveLinks = value;
                if(!_showAddRemoveLinks)
                {
                    uxLinkButton_AddOtn.Visible = false;
                    uxLinkButton_RemoveOtn.Visible = false;
                }
            }
        }

        //Custom event handler
        public event EmptyEventHandler EnabledChanged;
        
        //Used to show/hide add/remove links externally
        private bool _enabled = true;
        public bool Enabled
        {
            get { return _enabled; }
            set 
            {
                //If the enabled value changes fire event
                if(value != _enabled && EnabledChanged != null)
                {
                    // Stored before the event is raised, so OthersToNotify_EnabledChanged reads
                    // the new value; the event fires only when the value differs and a handler is
                    // attached, and Page_Load attaches one only on the first request.
                    _enabled = value;
                    EnabledChanged();
                }
                //Set even if there is no event handler
                _enabled = value;
            }
        }

        //Exposse Local/Full so ObjectDataSource can make use of it.
        public bool ShowLocalMembersOnly
        {
            // Reads the radio button directly, so the value reflects the posted choice, with no
            // stored copy.
            get { return uxRadioButton_Local.Checked; }
        }

        //Does this OTNControl need to be rebinding
        public string IsOthersToNotifyDirty
        {
            // Backed by a hidden input that posts with the form; the add and remove handlers set
            // it to "True" so the host can tell the list changed.
            get { return txtIsOtnListDirty.Value; }
            set { txtIsOtnListDirty.Value = value; }
        }

        //Contains Current list of OTN added by the user
        public CustomerCollection _currentOTN = null;
        /// <summary>
        /// Identifier mirror of _currentOTN; this list, not the entities, is what the setter puts
        /// in ViewState.
        /// </summary>
        public List<int> _currentOTNList = new List<int>();
        /// <summary>
        /// Contains Current list of OTN customers.
        /// </summary>
        [Browsable(false)]
        public CustomerCollection CurrentOTN
        {
            // Loads lazily once per request: on a postback with a non-empty ID list in ViewState
            // the customers are refetched, otherwise an empty collection is used and an empty list
            // is stored.
            get
            {
                //Check if _currentOTN is null. If it is lets reload.
                if (_currentOTN == null)
                {
                    //If currentOTN is null we need to block refresh it from a hidden field
                    if (this.Page.IsPostBack
                        && this.ViewState["CurrentOTN"] is List<int>
                        && (this.ViewState["CurrentOTN"] as List<int>).Count > 0)
                    {
                        // Only these fields are fetched, so anything the grid shows beyond name,
                        // email and company name is not loaded here.
                        loadSpan.DisplayName.Load = true;
                        loadSpan.EmailAddress.Load = true;
                        loadSpan.Company.Name.Load = true;
                        _currentOTN = CustomerCollectionService.Get((this.ViewState["CurrentOTN"] as List<int>).ToArray(), loadSpan);
                    }

                    //Check again incase nothing was selected
                    if (this._currentOTN == null)
                    {
                        // Reached on the first request, or when ViewState holds no IDs or an empty
                        // list, so callers always get a non-null collection.
                        _currentOTN = new CustomerCollection();
                        _currentOTNList = new List<int>();
                        this.ViewState["CurrentOTN"] = _currentOTNList;
                    }
                }

                return _currentOTN;
            }

            set
            {
                _currentOTN = value;
                _currentOTNList = new List<int>();
                
                // The value must not be null, since the foreach would throw before ViewState is
                // updated.
                foreach (Customer contact in _currentOTN)
                {
                    _currentOTNList.Add(contact.Identifier);
                }

                // Only identifiers survive the round trip; on the next postback the getter
                // refetches the entities with the limited load span.
                this.ViewState["CurrentOTN"] = _currentOTNList;
            }
        }

        //Conatsin currentReps to notify - Problem, Change, CI, Cust, Comp, Cat
        public SupportRepresentativeCollection _currentRepsOTN = null;
        /// <summary>
        /// Identifier mirror of _currentRepsOTN, persisted under the "CurrentRepsOTN" key by the
        /// setter.
        /// </summary>
        public List<int> _currentRepsOTNList = new List<int>();
        /// <summary>
        /// Contains Current list of OTN representatives.
        /// </summary>
        [Browsable(false)]
        public SupportRepresentativeCollection CurrentRepsOTN
        {
            // Same lazy pattern as CurrentOTN, for representatives, loading only display name and
            // email.
            get
            {
                //Check if _currentOTN is null. If it is lets reload.
                if (_currentRepsOTN == null)
                {
                    //If currentOTN is null we need to block refresh it from a hidden field
                    if (this.Page.IsPostBack
                        && this.ViewState["CurrentRepsOTN"] is List<int>
                        && (this.ViewState["CurrentRepsOTN"] as List<int>).Count > 0)
                    {
                        repLoadSpan.DisplayName.Load = true;
                        repLoadSpan.EmailAddress.Load = true;
                        _currentRepsOTN = SupportRepresentativeCollectionService.Get((this.ViewState["CurrentRepsOTN"] as List<int>).ToArray(), repLoadSpan);
                    }

                    //Check again incase nothing was selected
                    if (this._currentRepsOTN == null)
                    {
                        _currentRepsOTN = new SupportRepresentativeCollection();
                        _currentRepsOTNList = new List<int>();
                        this.ViewState["CurrentReps"] = _currentRepsOTNList;
                    }
                }

                return _currentRepsOTN;
            }

            set
            {
                // The value must not be null; each representative's Identifier is copied into a
                // fresh list before it is stored.
                _currentRepsOTN = value;
                _currentRepsOTNList = new List<int>();

                foreach (SupportRepresentative rep in _currentRepsOTN)
                {
                    _currentRepsOTNList.Add(rep.Identifier);
                }

                this.ViewState["CurrentRepsOTN"] = _currentRepsOTNList;
            }
        }

        //Contains all OTN from the entity using this control
        public CustomerCollection _allOTN = null;
        /// <summary>
        /// Identifier mirror of _allOTN, used for the Full view of the grid.
        /// </summary>
        public List<int> _allOTNList = new List<int>();
        /// <summary>
        /// Contains current list of OTN customers.
        /// </summary>
        [Browsable(false)]
        public CustomerCollection AllOTN
        {
            // Rebuilds the full customer list from the "AllOTN" ViewState IDs on a postback,
            // otherwise falls back to an empty collection.
            get
            {
                //Check if _currentOTN is null. If it is lets reload.
                if (_allOTN == null)
                {
                    //If allOTN is null we need to block refresh it from a hidden field
                    if (this.Page.IsPostBack
                        && this.ViewState["AllOTN"] is List<int>
                        && (this.ViewState["AllOTN"] as List<int>).Count > 0)
                    {
                        loadSpan.DisplayName.Load = true;
                        loadSpan.EmailAddress.Load = true;
                        loadSpan.Company.Name.Load = true;
                        _allOTN = CustomerCollectionService.Get((this.ViewState["AllOTN"] as List<int>).ToArray(), loadSpan);
                    }

                    //Check again incase nothing was selected
                    if (this._allOTN == null)
                    {
                        _allOTN = new CustomerCollection();
                        _allOTNList = new List<int>();
                        this.ViewState["AllOTN"] = _allOTNList;
                    }
                }

                return _allOTN;
            }

            set
            {
                // The host assigns this with every customer linked to the entity; only their IDs
                // are kept for later postbacks.
                _allOTN = value;
                _allOTNList = new List<int>();

                foreach (Customer customer in _allOTN)
                {
                    _allOTNList.Add(customer.Identifier);
                }

                this.ViewState["AllOTN"] = _allOTNList;
            }
        }

        //Contains all OTN from the entity using this control
        public SupportRepresentativeCollection _allOTNReps = null;
        /// <summary>
        /// Identifier mirror of _allOTNReps, stored under "AllOTNReps".
        /// </summary>
        public List<int> _allOTNRepsList = new List<int>();
        /// <summary>
        /// Contains all OTN representings the OTN assigned to the entity using this control
        /// </summary>
        [Browsable(false)]
        public SupportRepresentativeCollection AllOTNReps
        {
            // Rebuilds the full representative list from ViewState on a postback, otherwise
            // returns an empty collection.
            get
            {
                //Check if _currentOTN is null. If it is lets reload.
                if (_allOTNReps == null)
                {
                    //If allOTN is null we need to block refresh it from a hidden field
                    if (this.Page.IsPostBack
                        && this.ViewState["AllOTNReps"] is List<int>
                        && (this.ViewState["AllOTNReps"] as List<int>).Count > 0)
                    {
                        repLoadSpan.DisplayName.Load = true;
                        repLoadSpan.EmailAddress.Load = true;
                        _allOTNReps = SupportRepresentativeCollectionService.Get((this.ViewState["AllOTNReps"] as List<int>).ToArray(), repLoadSpan);
                    }

                    //Check again incase nothing was selected
                    if (this._allOTNReps == null)
                    {
                        _allOTNReps = new SupportRepresentativeCollection();
                        _allOTNRepsList = new List<int>();
                        this.ViewState["AllOTNReps"] = _allOTNRepsList;
                    }
                }

                return _allOTNReps;
            }

            set
            {
                // The value must not be null; representatives are reduced to identifiers before
                // storage.
                _allOTNReps = value;
                _allOTNRepsList = new List<int>();

                foreach (SupportRepresentative rep in _allOTNReps)
                {
                    _allOTNRepsList.Add(rep.Identifier);
                }

                this.ViewState["AllOTNReps"] = _allOTNRepsList;
            }
        }

        //Self Explanatory
        private string _height = "100%";
        /// <summary>
        /// Any CSS height string; Page_Load copies it onto the grid frame div on every request,
        /// defaulting to "100%".
        /// </summary>
        public string Height
        {
            get { return _height; }
            set { _height = value; }
        }

        //Self Explanatory
        private string _width = "100%";
        /// <summary>
        /// Any CSS width string, applied the same way as Height.
        /// </summary>
        public string Width
        {
            get { return _width; }
            set { _width = value; }
        }

        //Controls if the Company option should be displayed
        private bool _displayCompany = false;
        /// <summary>
        /// When true, Page_Load shows the company cell and fills its label from CurrentCompany on
        /// the first request.
        /// </summary>
        public bool DisplayCompany
        {
            get { return _displayCompany; }
            set { _displayCompany = value; }
        }

        //Containst eh currentCompany to take Customers from eg Assets Company
        private Company _currentCompany = null;
        /// <summary>
        /// Zero marks "no company"; the getter only refetches when ViewState holds an int greater
        /// than zero.
        /// </summary>
        private int _currentCompanyId = 0;
        /// <summary>
        /// Contains Current company.
        /// </summary>
        [Browsable(false)]
        public Company CurrentCompany
        {
            // On a postback with a stored id above zero the company is fetched with only its name;
            // otherwise a new empty Company is returned and 0 is stored.
            get
            {
                //Check if _currentOTN is null. If it is lets reload.
                if (_currentCompany == null)
                {
                    //If CurrentCompany is null we need to reload it from a hidden field
                    if (this.Page.IsPostBack
                        && this.ViewState["CurrentCompany"] is int
                        && (int)this.ViewState["CurrentCompany"] > 0)
                    {
                        CompanyLoadSpan loadSpan = new CompanyLoadSpan(false);
                        loadSpan.Name.Load = true;
                        _currentCompany = CompanyService.Get((int)this.ViewState["CurrentCompany"], loadSpan);
                    }

                    //Check again incase nothing was selected
                    if (this._currentCompany == null)
                    {
                        _currentCompany = new Company();
                        _currentCompanyId = 0;
                        this.ViewState["CurrentCompany"] = _currentCompanyId;
                    }
                }

                return _currentCompany;
            }

            set
            {
                _currentCompany = value;
                // The value must not be null, because its Identifier is read straight away and
                // stored in ViewState.
                _currentCompanyId = value.Identifier;
                this.ViewState["CurrentCompany"] = _currentCompanyId;
            }
        }

        #endregion

        #region Events

        //When the page loads we need to show/hide som elements
        protected void Page_Load(object sender, EventArgs e)
        {
            // Layout and label setup runs only on the first request; ViewState keeps control
            // properties such as Visible and Text for later postbacks.
            if (!this.IsPostBack)
            {
                //Set the txt to the desired type
                uxRadioButton_Local.Text = TypeOfOTN.ToString();

                //Shows/Hides elements
                if (!AllowShowAll)
                {
                    // Hiding the Local/Full cell frees room for the remaining cells.
                    uxTd_AllowShowAll.Visible = false;

                    //Increase the width of uxtd_Remove as there is only one checkbox on the right
                    if(!DisplayCompany)
                    {
                        // Together with the matching branch below, the Remove cell widens to 99%
                        // only when both the Local/Full cell and the company cell are hidden.
                        uxTd_Remove.Style[HtmlTextWriterStyle.Width] = "99%";
                    }
                }

                if (!DisplayCompany)
                {
                    uxTd_Company.Visible = false;

                    //Increase the width of uxtd_Remove as there is only one checkbox on the right
                    if (!AllowShowAll)
                    {
                        uxTd_Remove.Style[HtmlTextWriterStyle.Width] = "99%";
                    }
                }
                else
                {
                    // Reads CurrentCompany, which on a first request returns an empty Company
                    // unless the host assigned one beforehand.
                    uxLabel_Company.Text = CurrentCompany.Name;
                    uxHiddenField_CompanyId.Value = CurrentCompany.Identifier.ToString();
                }
                
                //Show/hide add/remove links
                this.OthersToNotify_EnabledChanged();
                // Attached only on the first request, and a control instance lasts one request, so
                // on postbacks setting Enabled raises no event and the check below sets the link
                // visibility instead.
                this.EnabledChanged += new EmptyEventHandler(OthersToNotify_EnabledChanged); 
            }

            // Runs on every request, so link visibility always follows the latest
            // ShowAddRemoveLinks and Enabled values.
            if (ShowAddRemoveLinks && Enabled )
            {
                uxLinkButton_AddOtn.Visible = true;
                uxLinkButton_RemoveOtn.Visible = true;
            }
            else
            {
                uxLinkButton_AddOtn.Visible = false;
                uxLinkButton_RemoveOtn.Visible = false;
            }

            //Sets the size of the control 
            uxDiv_GridFrame.Attributes.CssStyle[HtmlTextWriterStyle.Height] = Height;
            // Height and Width are applied on every request, so a host can change them during a
            // postback.
            uxDiv_GridFrame.Attributes.CssStyle[HtmlTextWriterStyle.Width] = Width; 

            //Get all the current OTN from the entitie's saved list
            txtCurrentCustomers.Value = "";
            // Builds the preselected ID list for the dialog; customers 3 and 7 give "3,7," and the
            // trim leaves "3,7", while an empty list gives "".
            foreach (Customer c in CurrentOTN)
            {
                txtCurrentCustomers.Value += c.Identifier.ToString() + ",";
            }
            // Removes the trailing comma left by the loop.
            txtCurrentCustomers.Value = txtCurrentCustomers.Value.TrimEnd(',');

            //Get all the current OTN reps from the entitie's saved list
            if (TypeOfOTN == TypeOfOTNValues.Problem
                || TypeOfOTN == TypeOfOTNValues.ConfigurationItem
                || TypeOfOTN == TypeOfOTNValues.Incident
                || TypeOfOTN == TypeOfOTNValues.Change
                || TypeOfOTN == TypeOfOTNValues.Company
                || TypeOfOTN == TypeOfOTNValues.Customer
                || TypeOfOTN == TypeOfOTNValues.Category)
            {
                // Same ID list as above, for representatives; for Asset the field is left as it
                // was.
                txtCurrentSupportRepresentatives.Value = "";
                foreach (SupportRepresentative sr in CurrentRepsOTN)
                {
                    txtCurrentSupportRepresentatives.Value += sr.Identifier.ToString() + ",";
                }
                txtCurrentSupportRepresentatives.Value = txtCurrentSupportRepresentatives.Value.TrimEnd(',');
            }

            //Add in the page level scripts
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered("OthersToNotifyFunctions"))
            {
                // The key check means the block is emitted once per page, so the element IDs
                // inside it are those of the instance that registers it first.
                string script = "";
                // Every enum member except Asset takes this branch, which uses the combined
                // customer-and-representative dialog.
                if (TypeOfOTN == TypeOfOTNValues.Problem
                    || TypeOfOTN == TypeOfOTNValues.ConfigurationItem
                    || TypeOfOTN == TypeOfOTNValues.Incident
                    || TypeOfOTN == TypeOfOTNValues.Change
                    || TypeOfOTN == TypeOfOTNValues.Company
                    || TypeOfOTN == TypeOfOTNValues.Customer
                    || TypeOfOTN == TypeOfOTNValues.Category)
                {
                    // The dialog calls handleOtnReturn with customer and representative ID lists;
                    // the function writes them into the hidden inputs and clicks the hidden update
                    // button, which posts back to uxButton_Update_Click.
                    script =
                        @"function addOtn()
                                {
                                    cSupport.openWindow(COMMON_FILES_PATH + 'dialogs/MultipleSelectCustomerOrRep.aspx?PreSelectedIDs=' + 
                                        $('#" + txtCurrentCustomers.ClientID + @"').val() + '&PreselectedRepIDs=' + 
                                        $('#" + txtCurrentSupportRepresentatives.ClientID + @"').val(), 
                                        750, 430, 'winAddOtn', false,false,true,false,false,false,true);    
                                }
                                function handleOtnReturn(OtnIds, repOtnIds)
                                {
                                    $('#" + txtNewOtnCustomers.ClientID + @"').val(OtnIds);
                                    $('#" + txtNewOtnSupportRepresentatives.ClientID + @"').val(repOtnIds);
                                    $('#" + uxButton_Update.ClientID + @"').click();
                                }";
                }
                else
                {
                    // Used for Asset: customers only, plus company selection; handleCompanyReturn
                    // stores the id, asks whether to add that company's customers, and posts back
                    // the hidden field so its ValueChanged handler runs.
                    script =
                        @"function addOtn()
                                {
                                    cSupport.openWindow(COMMON_FILES_PATH + 'dialogs/MultipleCustomerSelect.aspx?PreSelectedIDs=' + 
                                        $('#" + txtCurrentCustomers.ClientID + @"').val(),
                                        660, 350, 'winAddOtn', false,false,true);    
                                }
                                function handleOtnReturn(OtnIds)
                                {
                                    $('#" + txtNewOtnCustomers.ClientID + @"').val(OtnIds);
                                    $('#" + uxButton_Update.ClientID + @"').click();
                                }
                                function selectCompany()
                                {
	                                cSupport.openWindow(COMMON_FILES_PATH + 'dialogs/SelectCompany.aspx', 660, 350, 'winSelectCompany', false, false, true, false, false, false, true);
                                }
                                function handleCompanyReturn(identifier, name)
                                {
                                    $('#" + uxHiddenField_CompanyId.ClientID + @"').val(identifier);
                                    if(identifier.length > 0)
                                    {
                                        $('#" + uxHiddenField_AssociateCompanyCustomers.ClientID + @"').val(confirm('Do you wish to add the selected companies customers to this assets owners?') ? 'true' : 'false');
                                    }
                                    __doPostBack('" + uxHiddenField_CompanyId.UniqueID + @"', '');
                                }";
                }

                // The trailing true makes the framework wrap the text in script tags.
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "OthersToNotifyFunctions", script, true);
            }
        }

        //Controls the visabilty of add and remove links base on the Enabled value
        void OthersToNotify_EnabledChanged()
        {
            // Applies Enabled to both links at once; it is called directly on the first load and
            // later through the EnabledChanged event.
            if (!Enabled)
            {
                uxLinkButton_AddOtn.Visible = false;
                uxLinkButton_RemoveOtn.Visible = false;
            }
            else
            {
                uxLinkButton_AddOtn.Visible = true;
                uxLinkButton_RemoveOtn.Visible = true;
            }
        }

        //Needed to be able to take on multiple customers at once
        protected void uxButton_Update_Click(object sender, EventArgs e)
        {
            // Flags the list as changed, which the host can read through the hidden input.
            IsOthersToNotifyDirty = bool.TrueString;
            loadSpan.DisplayName.Load = true;
            loadSpan.EmailAddress.Load = true;
            loadSpan.Company.Name.Load = true;
            CustomerCollection ccOTN = new CustomerCollection();
            // Merges into a fresh collection, so the current collection is not changed until the
            // setter below persists the new IDs.
            ccOTN.Merge(this.CurrentOTN);
            if (!string.IsNullOrEmpty(txtNewOtnCustomers.Value))
            {
                foreach (string s in txtNewOtnCustomers.Value.Split(','))
                {
                    // Each entry must parse as an int or int.Parse throws; for "12,15" customers
                    // 12 and 15 are appended and ",12,15" is added to the current-ID field.
                    ccOTN.Add(new Customer(int.Parse(s), loadSpan));
                    txtCurrentCustomers.Value += "," + s;
                }
            }
            // Goes through the setter so the new ID list reaches ViewState.
            this.CurrentOTN = ccOTN;

            // The same set of types as in Page_Load, so Asset never touches the representative
            // lists.
            if (TypeOfOTN == TypeOfOTNValues.Problem
                || TypeOfOTN == TypeOfOTNValues.ConfigurationItem
                || TypeOfOTN == TypeOfOTNValues.Incident
                || TypeOfOTN == TypeOfOTNValues.Change
                || TypeOfOTN == TypeOfOTNValues.Company
                || TypeOfOTN == TypeOfOTNValues.Customer
                || TypeOfOTN == TypeOfOTNValues.Category)
            {
                // This span loads first and last name, unlike the display name the getters load.
                repLoadSpan.FirstName.Load = true;
                repLoadSpan.LastName.Load = true;
                repLoadSpan.EmailAddress.Load = true;
                SupportRepresentativeCollection repOTN = new SupportRepresentativeCollection();
                repOTN.Merge(this.CurrentRepsOTN);
                if (!string.IsNullOrEmpty(txtNewOtnSupportRepresentatives.Value))
                {
                    foreach (string s in txtNewOtnSupportRepresentatives.Value.Split(','))
                    {
                        // Entries are parsed the same way as the customer IDs, so a non-numeric
                        // entry throws.
                        repOTN.Add(new SupportRepresentative(int.Parse(s), repLoadSpan));
                        txtCurrentSupportRepresentatives.Value += "," + s;
                    }
                }
                // Persists the representative IDs before the grid rebinds and the data source
                // reads them back.
                this.CurrentRepsOTN = repOTN;
            }

            //Rebind the grid to show the current OTN
            this.uxGridView_OthersToNotify.DataBind();
        }

        //When the selected company changes
        protected void uxHiddenField_CompanyId_ValueChanged(object sender, EventArgs e)
        {
            //Check if a valid id was given
            if (!string.IsNullOrEmpty(uxHiddenField_CompanyId.Value))
            {
                //Set load span to provide the minimum data
                CompanyLoadSpan loadSpan = new CompanyLoadSpan(false);
                // Only the name is loaded, since it is all the label needs.
                loadSpan.Name.Load = true;

                //Update interface
                Company comp = CompanyService.Get(int.Parse(uxHiddenField_CompanyId.Value), loadSpan);
                // int.Parse above requires the posted value to be numeric; the label and
                // CurrentCompany are updated before the optional customer import.
                uxLabel_Company.Text = comp.Name;
                
                //Save changes
                CurrentCompany = comp;

                //Does the control need to get all the customers from the new company
                if (bool.Parse(uxHiddenField_AssociateCompanyCustomers.Value))
                {
                    //Set load span to provide minimum data
                    CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
                    // The import needs display name, email and company name for the grid rows.
                    customerLoadSpan.DisplayName.Load = true;
                    customerLoadSpan.EmailAddress.Load = true;
                    customerLoadSpan.Company.Name.Load = true;

                    //Get all customers from the selected company
                    CustomerCollection ccCurrentCompanyCusts = CustomerCollectionService.Get(CurrentCompany, customerLoadSpan);

                    //Save the results to a text box
                    txtNewOtnCustomers.Value = string.Empty;
                    // The company's customer IDs are joined as "4,9,", then trimmed to "4,9".
                    foreach (Customer c in ccCurrentCompanyCusts)
                    {
                        txtNewOtnCustomers.Value += c.Identifier.ToString() + ",";
                    }
                    txtNewOtnCustomers.Value = txtNewOtnCustomers.Value.TrimEnd(',');

                    //Save the new customers to the entity
                    CustomerCollection ccOTN = new CustomerCollection();
                    // Starts from a copy of the current selection so each company customer is
                    // checked against what is already listed.
                    ccOTN.Merge(this.CurrentOTN);
                    if (!string.IsNullOrEmpty(txtNewOtnCustomers.Value))
                    {
                        foreach (string s in txtNewOtnCustomers.Value.Split(','))
                        {
                            //Make sure collection doesnt contain a duplicate
                            if (!ccOTN.Contains(new Customer(int.Parse(s), customerLoadSpan)))
                            {
                                // Added only when the collection reports no match for that ID, so
                                // selecting the same company twice does not list its customers
                                // again.
                                ccOTN.Add(new Customer(int.Parse(s), customerLoadSpan));
                                txtCurrentCustomers.Value += "," + s;
                            }
                        }
                    }
                    // The setter stores the merged IDs in ViewState before the grid rebinds.
                    this.CurrentOTN = ccOTN;

                    //Update view
                    this.uxGridView_OthersToNotify.DataBind();
                }
            }
            else
            {
                // An empty value clears the label and stores an empty Company, so CurrentCompany
                // keeps its id of 0.
                uxLabel_Company.Text = string.Empty;
                CurrentCompany = new Company();
            }
        }

        //Removes selected customers or reps from the CurrentOTN or CurrentRep
        protected void uxLinkButton_RemoveOtn_Click(object sender, EventArgs e)
        {
            //Need to remove the selected items from the current list
            CustomerCollection ccOTN = new CustomerCollection();
            // Both lists are copied first so the rows can be removed from the copies and then
            // saved back through the setters.
            ccOTN.Merge(CurrentOTN);

            SupportRepresentativeCollection repOTN = new SupportRepresentativeCollection();
            repOTN.Merge(CurrentRepsOTN);
            
            // Each selected value has the form "id:type", so "42:1" removes customer 42 and "17:8"
            // removes representative 17; other type numbers are ignored.
            foreach (string selectedValue in uxGridView_OthersToNotify.RowSelector.SelectedValues)
            {
                // Both parts must parse as ints, or int.Parse throws.
                string[] splitVals = selectedValue.Split(':');
                
                //Remove the customer from the collection
                if (int.Parse(splitVals[1]) == 1)//Customer
                {
                    // Removal depends on the collection matching this new instance to the existing
                    // member with the same ID.
                    ccOTN.Remove(new Customer(int.Parse(splitVals[0])));
                }
                else if (int.Parse(splitVals[1]) == 8)//Representative
                {
                    repOTN.Remove(new SupportRepresentative(int.Parse(splitVals[0])));
                }
                
            }
            // Saved before the selection is cleared, so the ID lists in ViewState match what the
            // grid shows next.
            this.CurrentOTN = ccOTN;
            this.CurrentRepsOTN = repOTN;
            // Clearing the selection stops removed IDs from staying selected after the rebind.
            uxGridView_OthersToNotify.RowSelector.SelectedValues.Clear();

            //Update Value sent to dialogs
            txtCurrentCustomers.Value = "";
            // Both dialog ID fields are rebuilt from the updated collections so the next dialog
            // preselects only the remaining people.
            txtCurrentSupportRepresentatives.Value = "";
            foreach (Customer c in CurrentOTN)
            {
                txtCurrentCustomers.Value += c.Identifier.ToString() + ",";
            }
            txtCurrentCustomers.Value = txtCurrentCustomers.Value.TrimEnd(',');
            foreach (SupportRepresentative c in CurrentRepsOTN)
            {
                txtCurrentSupportRepresentatives.Value += c.Identifier.ToString() + ",";
            }
            txtCurrentSupportRepresentatives.Value = txtCurrentSupportRepresentatives.Value.TrimEnd(',');

            //Tell the grid to refresh
            IsOthersToNotifyDirty = bool.TrueString;

            //Update view
            this.uxGridView_OthersToNotify.DataBind();
        }

        //Rebind grid to use local link
        protected void uxRadioButton_Local_CheckedChanged(object sender, EventArgs e)
        {
            // The data source reads the radio state while selecting, so a rebind is all it takes
            // to switch views.
            this.uxGridView_OthersToNotify.DataBind();           
        }

        //Rebind grid to use all link
        protected void uxRadioButton_All_CheckedChanged(object sender, EventArgs e)
        {
            // Same rebind as the Local handler; the Selecting handler checks uxRadioButton_All.
            this.uxGridView_OthersToNotify.DataBind();
        }

        //Custome open link to abstract away JoON
        protected void uxLinkButton_Select_Command(object sender, CommandEventArgs e)
        {
            // The command argument is appended to the URL as the customer ID query value.
            string script = string.Format("cSupport.openWindow(COMMON_FILES_PATH + '../Customer/Default.aspx?ID=' + {0}, '1050', '558', null, false, false, true, false, true, false, true );", e.CommandArgument.ToString());
            // Registered through ScriptManager so the script also runs after a partial postback
            // inside the update panel.
            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "openCustomer", script, true);
        }

        //When selecting data
        protected void uxObjectDataSource_OthersToNotify_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // IOthersToNotify lets customers and representatives share one grid list.
            List<IOthersToNotify> otn = new List<IOthersToNotify>();
            // Full view is used only if the host allows it and the All button is checked;
            // otherwise the current selection is shown.
            if (AllowShowAll && uxRadioButton_All.Checked)
            {
                foreach (Customer customer in AllOTN)
                {
                    otn.Add(customer);
                }

                foreach (SupportRepresentative rep in AllOTNReps)
                {
                    otn.Add(rep);
                }
            }
            else
            {
                //Update Value sent to dialogs
                txtCurrentCustomers.Value = "";
                txtCurrentSupportRepresentatives.Value = "";
                // The dialog ID fields are refreshed whenever the local view binds, keeping them
                // in step with the rows shown.
                foreach (Customer c in CurrentOTN)
                {
                    txtCurrentCustomers.Value += c.Identifier.ToString() + ",";
                }
                txtCurrentCustomers.Value = txtCurrentCustomers.Value.TrimEnd(',');
                foreach (SupportRepresentative rep in CurrentRepsOTN)
                {
                    txtCurrentSupportRepresentatives.Value += rep.Identifier.ToString() + ",";
                }
                txtCurrentSupportRepresentatives.Value = txtCurrentSupportRepresentatives.Value.TrimEnd(',');

                // Customers come first, then representatives, unless Select sorts them.
                foreach (Customer customer in CurrentOTN)
                {
                    otn.Add(customer);
                }

                foreach (SupportRepresentative rep in CurrentRepsOTN)
                {
                    otn.Add(rep);
                }
            }

            //"allToNotify" is the parameter on the select method in the class file
            e.InputParameters.Add("allToNotify", otn);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Lets the host rebind after it assigns new collections, which runs the Selecting handler
        /// again.
        /// </summary>
        public void BindGrid()
        {
            this.uxGridView_OthersToNotify.DataBind();
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// The ObjectDataSource calls this with the list that the Selecting handler adds as
        /// "allToNotify", so the parameter name must match that key.
        /// </summary>
        public static List<IOthersToNotify> Select(List<IOthersToNotify> allToNotify, string sortExpression)
        {
            //Sort results if need be
            if (sortExpression != null && sortExpression != string.Empty)
            {
                // A null or empty expression leaves the list in insertion order; otherwise it is
                // sorted in place.
                Utilities<IOthersToNotify>.Sort(sortExpression, allToNotify);
            }

            // Returns the same list instance that was passed in.
            return allToNotify;
        }

        #endregion
    }
}
