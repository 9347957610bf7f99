/*
 * Shows the service contracts linked to a container in a grid, lets a user add contracts picked on
 * the client, and lets them unlink selected rows. CurrentServiceContracts is the shared cache that
 * everything else reads. On first load it fetches the container's contracts. On postback it
 * reloads them from the ids kept in ViewState. Every assignment to it rewrites those ids.
 * Page_Load and both edit handlers copy the ids into uxHiddenField_CurrentServiceContracts for the
 * client script. The grid gets its rows through the ObjectDataSource Selecting/Select pair, which
 * sorts them in memory. Edits change only this in-memory list, and nothing here writes them back
 * to the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Data;
using Fenvolia.Collections;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class ServiceContractViewer : UserControl
    {
        #region Private Members

        /// <summary>
        /// Cached service contract collection in order to prevent excessive calls to the database.
        /// </summary>
        public ServiceContractCollection _currentServiceContracts = null;

        /// <summary>
        /// Remembers the ids of the service contracts we have cached
        /// </summary>
        public List<int> _currentServiceContractsList = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// The IServiceContactContainer this instance is wrapping.
        /// </summary>
        public IServiceContractContainer Container { get; set; }

        /// <summary>
        /// Whether this can be edited.
        /// </summary>
        public bool Enabled { get { return bool.Parse(uxHiddenField_Enabled.Value); } set { uxHiddenField_Enabled.Value = value.ToString().ToLower(); } }

        /// <summary>
        /// The ServiceContractCollection this instance is wrapping.
        /// Calling this will not update the database, use OnSave() to do so.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ServiceContractCollection CurrentServiceContracts {
            // The backing field starts null on every request, so the first read in each request
            // builds the collection and later reads return the same instance.
            get {
                //If we destroyed our cache and are on postback
                if (_currentServiceContracts == null) {
                    //Postback gets a this.ViewState[]
                    //First time gets a database
                    //This is because embedded controls always have AutoLoad = true; on first pass, which causes a database hit if the cache was destroyed
                    if (Page.IsPostBack) {
                        //Only hit the database if we have items
                        if (this.ViewState["CurrentServiceContracts"] is List<int> && (this.ViewState["CurrentServiceContracts"] as List<int>).Count > 0) {
                            // Only these four fields are requested; the first-load path and the
                            // add handler ask for the same four, so every path fills the grid with
                            // the same columns.
                            ServiceContractLoadSpan load = new ServiceContractLoadSpan();
                            load.Name.Load = true;
                            load.ContractID.Load = true;
                            load.ContractType.Load = true;
                            load.DurationLabel.Load = true;

                            EntityQuery query = new EntityQuery();
                            // Reloads exactly the contracts whose Identifier is in the id list
                            // saved in ViewState, for example ids {3, 7} become an In filter over
                            // 3 and 7.
                            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Identifier", EntityQuery.SearchFilterCondition.In, (this.ViewState["CurrentServiceContracts"] as List<int>).ToArray()));

                            _currentServiceContracts = Fenvolia.cSupport.Services.ServiceContractCollectionService.Get(query, load);
                        }
                    } else {
                        ServiceContractLoadSpan load = new ServiceContractLoadSpan();
                        load.Name.Load = true;
                        load.ContractID.Load = true;
                        load.ContractType.Load = true;
                        load.DurationLabel.Load = true;

                        // A null Container yields an empty collection with no service call.
                        // Container is read only on first load, because postbacks rebuild the list
                        // from ViewState ids instead.
                        _currentServiceContracts = (Container == null) ? new ServiceContractCollection() : Fenvolia.cSupport.Services.ServiceContractCollectionService.GetForContainer(Container, load);

                        //Save this list
                        _currentServiceContractsList = new List<int>();
                        foreach (Fenvolia.cSupport.Entities.ServiceContract item in _currentServiceContracts) {
                            _currentServiceContractsList.Add(item.Identifier);
                        }

                        // Only the integer ids go into ViewState, not the entities, so each
                        // postback rebuilds full objects through the query above.
                        this.ViewState["CurrentServiceContracts"] = _currentServiceContractsList;
                    }

                    //If we are somehow _currentServiceContracts is still null, create a new one and save it
                    if (_currentServiceContracts == null) {
                        // Reached on postback when ViewState holds no id list or an empty one,
                        // which skips the database query and leaves an empty, consistent cache and
                        // id list.
                        _currentServiceContracts = new ServiceContractCollection();

                        _currentServiceContractsList = new List<int>();
                        this.ViewState["CurrentServiceContracts"] = _currentServiceContractsList;
                    }
                }
                   
                return _currentServiceContracts;
            }
            // The setter enumerates the value to rebuild the id list, so a null assignment throws;
            // pass an empty ServiceContractCollection instead.
            set {
                _currentServiceContracts = value;

                //Save this list
                _currentServiceContractsList = new List<int>();
                foreach (Fenvolia.cSupport.Entities.ServiceContract item in _currentServiceContracts) {
                    _currentServiceContractsList.Add(item.Identifier);
                }

                this.ViewState["CurrentServiceContracts"] = _currentServiceContractsList;
            }
        }

        #endregion

        #region Page Events

        /// <summary>
        /// Sets values on first page load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
            //Register client side script
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("ServiceContractViewerJavascript")) {
                // The include is keyed by name, so several instances of this control on one page
                // emit the script tag only once.
                Page.ClientScript.RegisterClientScriptInclude("ServiceContractViewerJavascript", ResolveClientUrl("~/Common/userControls/ServiceContractViewer.ascx.js"));
            }

            if (!IsPostBack) {
                //Set the initial list
                uxHiddenField_CurrentServiceContracts.Value = "";
                // Builds a comma-terminated id string for the client script, for example contracts
                // 3 and 7 give "3,7,".
                foreach (Fenvolia.cSupport.Entities.ServiceContract item in CurrentServiceContracts) {
                    uxHiddenField_CurrentServiceContracts.Value += item.Identifier.ToString() + ",";
                }
            }

            //Make sure we have a container, the container has an identifier, and that the user has permission to add service contracts.
            if (Container != null && Container.Identifier != 0 && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Service_Contract_Edit_All) && Enabled) {
                //Set the entity identifier in the hidden field so the javascript above can see it.
                uxHiddenField_EntityId.Value = Container.Identifier.ToString();

                //Set the link buttons to the appropriate state.
                uxLinkButton_AddNewServiceContract.Visible = true;
                // The container's ContactEntityType is passed to the client function as an int;
                // the button runs only that script and cancels the postback.
                uxLinkButton_AddNewServiceContract.OnClientClick = string.Format("addNewServiceContract({0}); return false;", (int)Container.ContactEntityType);
            } else {
                uxLinkButton_AddNewServiceContract.Visible = false;
            }

            if (!IsPostBack) {
                // This chained assignment sets all three from Enabled. It runs only on first load,
                // since these control settings carry across postbacks in their own view state.
                uxGridView_ServiceContracts.AutoGenerateRowSelector
                    = uxLinkButton_AddServiceContract.Visible
                    = uxLinkButton_DeleteServiceContract.Visible
                    = Enabled;
            }
        }

        #endregion

        #region ObjectDataSource Events

        /// <summary>
        /// Passes the current service contracts to GetServiceContracts
        /// </summary>
        protected void uxObjectDataSource_ServiceContracts_Selecting(object sender, ObjectDataSourceSelectingEventArgs e) {
            // Select is static and cannot reach this instance, so the cached collection is passed
            // in as a named input parameter.
            e.InputParameters.Add("serviceContracts", CurrentServiceContracts);
        }

        /// <summary>
        /// Returns the current service contracts.
        /// </summary>
        public static ServiceContractCollection uxObjectDataSource_ServiceContracts_Select(ServiceContractCollection serviceContracts, string sortExpression) {
            //Do the sorting ourselves
            if (!string.IsNullOrEmpty(sortExpression)) {
                //Default to ascending
                GenericComparer<Fenvolia.cSupport.Entities.ServiceContract>.SortDirection sortDirection = GenericComparer<Fenvolia.cSupport.Entities.ServiceContract>.SortDirection.Ascending;
                // A sort expression such as "Name DESC" gives Descending and property "Name";
                // "Name" alone stays Ascending.
                if (sortExpression.Contains(" DESC")) {
                    sortDirection = GenericComparer<Fenvolia.cSupport.Entities.ServiceContract>.SortDirection.Descending;
                }

                string[] sortComponents = sortExpression.Split(' ');
                string sortProperty = sortComponents[0];

                // Sorts the passed collection in place. That collection is the control's cached
                // instance, so its order also changes for later readers in the same request.
                serviceContracts.Sort(new GenericComparer<Fenvolia.cSupport.Entities.ServiceContract>(sortDirection, sortProperty));
            }

            // An empty sort expression returns the collection in its current order.
            return serviceContracts;
        }

        #endregion

        #region Button Events

        /// <summary>
        /// Unlinks the selected service contracts.
        /// </summary>
        protected void uxLinkButton_DeleteServiceContract_Click(object sender, EventArgs e) {
            //Get the current service contracts
            ServiceContractCollection serviceContracts = new ServiceContractCollection();
            // Removals are made on a new collection filled by Merge, which then replaces the cache
            // through the setter so the ViewState ids are rewritten too.
            serviceContracts.Merge(CurrentServiceContracts);

            //Remove the ones that were selected
            foreach (string serviceContractID in uxGridView_ServiceContracts.RowSelector.SelectedValues) {
                // Each selected value is parsed as an int, and a ServiceContract built from only
                // that id is the lookup key for both Contains and Remove.
                if (serviceContracts.Contains(new Fenvolia.cSupport.Entities.ServiceContract(int.Parse(serviceContractID)))) {
                    serviceContracts.Remove(new Fenvolia.cSupport.Entities.ServiceContract(int.Parse(serviceContractID)));
                }
            }

            //Set the current service contracts to the list
            CurrentServiceContracts = serviceContracts;

            // The hidden id string is rebuilt from the updated cache so the client script sees the
            // removal.
            uxHiddenField_CurrentServiceContracts.Value = "";
            foreach (Fenvolia.cSupport.Entities.ServiceContract item in CurrentServiceContracts) {
                uxHiddenField_CurrentServiceContracts.Value += item.Identifier.ToString() + ",";
            }

            // Rebinding fires Selecting again, so the grid shows the updated cached collection.
            uxGridView_ServiceContracts.DataBind();
        }

        /// <summary>
        /// Links the new service contract requested via OnValueChanged.
        /// </summary>
        protected void uxHiddenField_NewServiceContracts_OnValueChanged(object sender, EventArgs e) {
            // Uses the same four-field span as CurrentServiceContracts so added rows show the same
            // columns as loaded ones.
            ServiceContractLoadSpan load = new ServiceContractLoadSpan();
            load.Name.Load = true;
            load.ContractID.Load = true;
            load.ContractType.Load = true;
            load.DurationLabel.Load = true;

            //Get the current service contracts
            ServiceContractCollection serviceContracts = new ServiceContractCollection();
            serviceContracts.Merge(CurrentServiceContracts);

            //Update the service contracts
            if (!string.IsNullOrEmpty(uxHiddenField_NewServiceContracts.Value)) {
                //Add the ones that are new
                foreach (var item in (uxHiddenField_NewServiceContracts.Value).Split(','))
                {
                    // Each comma-separated piece must parse as an int, or int.Parse throws. Pieces
                    // are appended without checking for ids already in the collection.
                    serviceContracts.Add(new Fenvolia.cSupport.Entities.ServiceContract(int.Parse(item), load));
                }

                //Clear the pending ids now that they have been added
                uxHiddenField_NewServiceContracts.Value = "";
            }

            //Set the current service contracts to the list
            CurrentServiceContracts = serviceContracts;

            // The ViewState ids were rewritten by the setter above; this refreshes the client-side
            // copy to match.
            uxHiddenField_CurrentServiceContracts.Value = "";
            foreach (Fenvolia.cSupport.Entities.ServiceContract item in CurrentServiceContracts) {
                uxHiddenField_CurrentServiceContracts.Value += item.Identifier.ToString() + ",";
            }

            // Rebinding re-runs Selecting, so the newly linked contracts appear in the grid.
            uxGridView_ServiceContracts.DataBind();
        }

        #endregion
    }
}
