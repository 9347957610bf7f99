/*
 * Backs an asset-picking dialog. Page_Load turns query-string values into settings on the embedded
 * uxAssetSelect control and sets which search-scope radio options are open. The confirm handler
 * gathers the selected and pre-selected asset ids. It checks each selected asset for open
 * incidents, problems or changes, depending on container type, and stores the assets with open
 * items in CurrentAssets, which keeps only their identifiers in ViewState. If any are found, the
 * grid is bound through the data source's Selecting handler and the static Select method, and the
 * dialog stays open. Otherwise a client script passes the selection to handleAssetSelection and
 * closes the window.
 */
#region using

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Facade.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using System.Collections.Generic;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;

#endregion using

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    /// <summary>
    /// Summary description for SelectAsset.
    /// </summary>
    public class SelectAsset : LicensedPageBase
    {
        #region protected controls

        protected Fenvolia.cSupport.Web.UI.Common.UserControls.AssetSelect uxAssetSelect;
        protected HtmlHead Head1;
        protected HtmlForm frmSelectAsset;
        protected ScriptManager scriptManager;
        protected UpdatePanel uxUpdatePanel;
        protected HtmlTableRow uxtr_ViewSelection;
        protected RadioButtonList uxRadioButtonList_CustomerSearch;
        protected HtmlTableRow uxtr_OpenAssetIncidentFound1;
        protected Label uxLabel_OpenItemsFound;
        protected HtmlGenericControl uxDiv_GridViewWrapper;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Assets;
        protected ObjectDataSource uxObjectDataSource_Assets;
        protected HtmlTableRow uxtr_OpenAssetIncidentFound2;
        protected HtmlTableRow trDialogButtons;
        protected Button uxButton_Ok;
        #endregion protected controls


        #region private members

        /// <summary>
        /// Stays -1 when no CustomerID is given and becomes 0 when that value fails to parse.
        /// Either way it reaches uxAssetSelect.CustomerId.
        /// </summary>
        private int _customerId = -1;
        /// <summary>
        /// Used only by the CurrentAssets getter to reload assets from their ViewState ids. Its
        /// fields are switched on just before that reload.
        /// </summary>
        private AssetLoadSpan loadSpan = new AssetLoadSpan(false);
        public AssetCollection _currentAssets;
        /// <summary>
        /// Id list mirrored into ViewState["CurrentAssets"]. It is what survives a postback; the
        /// asset objects are fetched again from it.
        /// </summary>
        public List<int> _currentAssetsList;
        /// <summary>
        /// Starts as Incident. Page_Load replaces it with the Type query value and again when a
        /// work-item id parameter is present.
        /// </summary>
        private AssetCollectionContainerType containerType = AssetCollectionContainerType.Incident;
        /// <summary>
        /// Used when no IncidentID, ChangeID, ProblemID or PurchaseID is in the query string.
        /// </summary>
        private IWorkItem workItem = new Incident();

        /// <summary>
        /// Property that stores the current assets between postbacks.
        /// </summary>
        /// <value>AssetCollection</value>
        public AssetCollection CurrentAssets {
                // Builds the collection lazily and caches it in _currentAssets for the rest of the
                // request, so repeated reads such as the Selecting handler do not query the
                // service again.
                get
                {

                    //only try to get list and create object from AssetCollectionService if object has not been created or 
                    //in cases when the view state has a valid list, but the object has not been created... this prevents re-getting them everytime the object is accessed
					if (_currentAssets == null )
					{
                        // The type check covers a missing or foreign ViewState entry. Requiring
                        // Count > 0 skips a service call when there is nothing to load.
                        if (this.Page.IsPostBack && ViewState["CurrentAssets"] is List<int> && ((List<int>)ViewState["CurrentAssets"]).Count > 0)
						{
							loadSpan.Name.Load = true;
							loadSpan.Model.Load = true;
							loadSpan.Manufacturer.Load = true;
							loadSpan.TagNumber.Load = true;
							loadSpan.SerialNumber.Load = true;
							loadSpan.Location.Load = true;
							loadSpan.PurchaseDate.Load = true;

							// Reloads only the fields switched on above, from the id list stored
							// by the setter.
							_currentAssets = AssetCollectionService.Get((ViewState["CurrentAssets"] as List<int>).ToArray(), loadSpan);
						}

						// Reached on first load, with an empty id list, or if Get returns null. A
						// fresh empty id list is stored so ViewState always holds a list.
						if (_currentAssets == null)
						{
							_currentAssets = new AssetCollection();
							_currentAssetsList = new List<int>();
							ViewState["CurrentAssets"] = _currentAssetsList;
						}

					}

					return _currentAssets;

				}
				// Replaces ViewState with the identifiers of the given assets, e.g. assets 5 and 9
				// store [5, 9]. The next postback's getter can then rebuild the same set.
				set
				{
					_currentAssets = value;
					_currentAssetsList = new List<int>();
					foreach (Asset asset in _currentAssets)
					{
						_currentAssetsList.Add( asset.Identifier );
					}
					ViewState[ "CurrentAssets" ] = _currentAssetsList;
				}
		}

        #endregion private members

        #region event handlers

        /// <summary>
        /// Runs on every request, so the control settings and search flags below are refreshed on
        /// postbacks too. Only the radio-list setup and the initial search are limited to the first
        /// load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
		{
            string strCustomerId = Request.QueryString["CustomerID"];
            string strCompanyId = Request.QueryString["CompanyID"];
            string strAssetIds = Request.QueryString["AssetIds"];
            // Type is required: int.Parse throws when it is missing or not numeric.
            containerType = (AssetCollectionContainerType)int.Parse(Request.QueryString["Type"]);
            uxAssetSelect.ContainerType = containerType;

            // MultiSelect defaults to true when absent, and PCTypesOnly defaults to false. Any
            // non-boolean text in either makes bool.Parse throw.
            uxAssetSelect.MultipleSelect = string.IsNullOrEmpty(Request.QueryString["MultiSelect"]) || bool.Parse(Request.QueryString["MultiSelect"]);
            uxAssetSelect.IncludePCAssetTypesOnly = !string.IsNullOrEmpty(Request.QueryString["PCTypesOnly"]) && bool.Parse(Request.QueryString["PCTypesOnly"]);

            if (!Page.IsPostBack && SysConfig.License.IsAssetManagementOnly)
            {
                ListItem item = this.uxRadioButtonList_CustomerSearch.Items.FindByValue("3");
                if (item != null)
                {
                    this.uxRadioButtonList_CustomerSearch.Items.Remove(item);
                }
            }

            // For Incident and Change, a missing CustomerID disables the first two options and
            // selects the third. Other types get the same setup in the else branch.
            if ((containerType == AssetCollectionContainerType.Incident) || (containerType == AssetCollectionContainerType.Change))
            {
                if (strCustomerId == null)
                {
                    if (!Page.IsPostBack)
                    {
                        this.uxRadioButtonList_CustomerSearch.Items[0].Selected = false;
                        this.uxRadioButtonList_CustomerSearch.Items[0].Enabled = false;
                        this.uxRadioButtonList_CustomerSearch.Items[1].Selected = false;
                        this.uxRadioButtonList_CustomerSearch.Items[1].Enabled = false;
                        this.uxRadioButtonList_CustomerSearch.Items[2].Selected = true;
                    }
                }
                else
                {
                    try
                    {
                        // A non-numeric CustomerID ends in the catch, which leaves the id at 0.
                        this._customerId = int.Parse(strCustomerId);
                        // A customer without a company disables only the second option.
                        if (strCompanyId == null && !Page.IsPostBack)
                        {
                            //we only have the customerid, because we're launching from the customer module (not from an incident or change)
                            this.uxRadioButtonList_CustomerSearch.Items[1].Selected = false;
                            this.uxRadioButtonList_CustomerSearch.Items[1].Enabled = false;
                        }
                    }
                    catch
                    {
                        this._customerId = 0;
                    }
                }
            }
            else
            {
                if (!Page.IsPostBack)
                {
                    this.uxRadioButtonList_CustomerSearch.Items[0].Selected = false;
                    this.uxRadioButtonList_CustomerSearch.Items[0].Enabled = false;
                    this.uxRadioButtonList_CustomerSearch.Items[1].Selected = false;
                    this.uxRadioButtonList_CustomerSearch.Items[1].Enabled = false;
                    this.uxRadioButtonList_CustomerSearch.Items[2].Selected = true;
                }
            }

            // Only the first id parameter found is used, in this order: IncidentID, ChangeID,
            // ProblemID, PurchaseID. Its container type overrides the Type value, so the open-item
            // checks later follow it.
            if (Request.QueryString["IncidentID"] != null)
            {
                containerType = AssetCollectionContainerType.Incident;
                workItem = new Incident(int.Parse(Request.QueryString["IncidentID"]));
           
                uxAssetSelect.WorkItem = workItem;
             }
           else if (Request.QueryString["ChangeID"] != null)
            {
                containerType = AssetCollectionContainerType.Change;
                workItem = new Change(int.Parse(Request.QueryString["ChangeID"]));
                
                uxAssetSelect.WorkItem = workItem;
            }
           else if (Request.QueryString["ProblemID"] != null)
            {
                containerType = AssetCollectionContainerType.Problem;
                workItem = new Problem(int.Parse(Request.QueryString["ProblemID"]));
                
                uxAssetSelect.WorkItem = workItem;
            }
            else if (Request.QueryString["PurchaseID"] != null)
            {
                containerType = AssetCollectionContainerType.Purchase;
                workItem = new Purchase(int.Parse(Request.QueryString["PurchaseID"]));
                
                uxAssetSelect.WorkItem = workItem;
            }

			
			if ( strAssetIds != null && strAssetIds.Length > 0 )
			{
				// Empty pieces are dropped, so "4,,7," yields 4 and 7. A non-numeric piece makes
				// int.Parse throw.
				string[] assetIdArr = strAssetIds.Split( new string[]{ "," }, StringSplitOptions.RemoveEmptyEntries );

				foreach ( string id in assetIdArr )
				{
                    Asset newAsset = new Asset(int.Parse(id));                    
                    // Item counts are looked up only when the work item is not new.
                    if (!workItem.IsNew)
                    {
                        newAsset.WorkItemItemCount = AssetService.GetAssetItemCountForWorkItem(workItem, newAsset);
                    }

                    uxAssetSelect.PreSelectedAssets.Add(newAsset);
				}
			}

            // Empty or missing CompanyID becomes 0.
            uxAssetSelect.CompanyId = ( strCompanyId != null && strCompanyId.Length > 0 ? int.Parse( strCompanyId ) : 0 );
            uxAssetSelect.CustomerId = this._customerId;

            // Read on every request, so the flags follow the radio option the user currently has
            // selected.
            uxAssetSelect.DoCustomerSearch = (this.uxRadioButtonList_CustomerSearch.SelectedValue == "0");
            uxAssetSelect.DoCompanySearch = (this.uxRadioButtonList_CustomerSearch.SelectedValue == "2");
            uxAssetSelect.DoInventorySearch = (this.uxRadioButtonList_CustomerSearch.SelectedValue == "3");

            // Searches automatically on first load only. After that, the radio-list handler
            // requests a search.
            if (!IsPostBack)
            {
                uxAssetSelect.DoSearch = true;
            }
           
		}
        /// <summary>
        /// The control searches only when DoSearch is set, so a scope change sets it. It also
        /// queues a client call to resize the grid wrapper after the partial update.
        /// </summary>
        protected void uxRadioButtonList_CustomerSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            //The search is not performed unless DoSearch is set explicitly.
            uxAssetSelect.DoSearch = true;
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "ResizeAssetGridWrapper", "ResizeAssetGridWrapper();", true);
        }

        /// <summary>
        /// Confirm handler.
        /// </summary>
        protected void btnCheckForOpenAssetIncidents_onClick( object sender, EventArgs e )
		{
            bool assetHasOpenIncidents = false;
			AssetLoadSpan loadSpan = new AssetLoadSpan();
			loadSpan.Name.Load = true;
			loadSpan.Model.Load = true;
			loadSpan.Manufacturer.Load = true;
			loadSpan.TagNumber.Load = true;
			loadSpan.SerialNumber.Load = true;
			loadSpan.Location.Load = true;
			loadSpan.PurchaseDate.Load = true;

			string selectedAssetIds = "";
			// Builds the counts string as ":|:" followed by "id|||count:|:" per selected asset.
			// For example, assets 4 (count 2) and 7 (count 1) with no query value give
			// ":|:4|||2:|:7|||1:|:". A value from the query string is extended without adding a
			// new leading marker.
			string preSelectedAssetCounts = ( !string.IsNullOrEmpty( Request.QueryString["PreSelectedWorkItemItemCounts"] ) ? Request.QueryString["PreSelectedWorkItemItemCounts"] : string.Empty );
						
			AssetCollection em = new AssetCollection();
			// Starts from the assets already flagged on an earlier postback, so they stay in the
			// grid with the new ones.
			em.Merge( CurrentAssets );

			foreach ( Asset asset in uxAssetSelect.SelectedAssets )
			{
                selectedAssetIds += string.Format("{0},", asset.Identifier.ToString());

                if (string.IsNullOrEmpty(preSelectedAssetCounts))
				{
					preSelectedAssetCounts = ":|:";
				}

				preSelectedAssetCounts += string.Format("{0}|||{1}:|:", asset.Identifier, asset.WorkItemItemCount);

                bool findOpenForAsset = false;

				// Only Incident, Problem and Change are checked. For any other type, no asset is
				// flagged and the dialog closes.
				if ( containerType == AssetCollectionContainerType.Incident )
                {
                    // A fresh proxy service is created and disposed for each asset checked.
                    using (IncidentProxyService service = new IncidentProxyService()) 
                        findOpenForAsset = service.DoOpenIncidentsExistForAsset(asset.Identifier);

                    if (findOpenForAsset)
                    {
                        assetHasOpenIncidents = true;
                        em.Add(new Asset(asset.Identifier, loadSpan));
                    }
                }
				else if ( containerType == AssetCollectionContainerType.Problem )
				{
					findOpenForAsset = AssetService.FindOpenProblemsForAsset( new Asset( asset.Identifier ) );
					if ( findOpenForAsset ) 
					{
						assetHasOpenIncidents = true;
						em.Add( new Asset( asset.Identifier, loadSpan ) );
					}
                }
                else if (containerType == AssetCollectionContainerType.Change)
                {
                    findOpenForAsset = AssetService.FindOpenChangesForAsset(new Asset(asset.Identifier));
                    if (findOpenForAsset)
                    {
                        assetHasOpenIncidents = true;
                        em.Add(new Asset(asset.Identifier, loadSpan));
                    }
                }
            }

			// Pre-selected ids are appended after the selected ones. They are not checked for open
			// items and add nothing to the counts string.
			foreach ( Asset asset in uxAssetSelect.PreSelectedAssets )
			{
                selectedAssetIds += string.Format("{0},", asset.Identifier.ToString());
            }

			if ( selectedAssetIds.Length > 0 )
			{
				// Removes the trailing comma, e.g. "4,7," becomes "4,7".
				selectedAssetIds = selectedAssetIds.TrimEnd( ',' );
			}

			// Goes through the setter so the flagged ids land in ViewState for the grid bind and
			// for later postbacks.
			CurrentAssets = em;
           
            // When open items exist, the notice rows replace the buttons and selection, and the
            // grid shows the flagged assets. handleAssetSelection still receives the selection,
            // but the window stays open.
            if ( assetHasOpenIncidents )
			{
				uxtr_OpenAssetIncidentFound1.Visible = uxtr_OpenAssetIncidentFound2.Visible = true;
				trDialogButtons.Visible = false;
				uxtr_ViewSelection.Visible = false;

                if (containerType == AssetCollectionContainerType.Incident)
                {
                    uxLabel_OpenItemsFound.Text = "Open incidents were found for the following assets. Click on an asset to view its incidents.";
                }
                else if (containerType == AssetCollectionContainerType.Problem)
                {
                    uxLabel_OpenItemsFound.Text = "Open problems were found for the following assets. Click on an asset to view its problems.";
                }
                else if (containerType == AssetCollectionContainerType.Change)
                {
                    uxLabel_OpenItemsFound.Text = "Open changes were found for the following assets. Click on an asset to view its changes.";
                }

				uxGridView_Assets.DataBind();
				ScriptManager.RegisterClientScriptBlock( this, this.GetType(), "updateAssets", string.Format( "handleAssetSelection( '{0}', '', '{1}' );", selectedAssetIds, HttpUtility.JavaScriptStringEncode( preSelectedAssetCounts ) ), true );
			}
			else
			{
				ScriptManager.RegisterClientScriptBlock( this, this.GetType(), "updateAssets", string.Format( "handleAssetSelection( '{0}', '', '{1}' );window.close();", selectedAssetIds, HttpUtility.JavaScriptStringEncode( preSelectedAssetCounts ) ), true );
			}
		}

		/// <summary>
		/// Passes the cached CurrentAssets to the data source's select method under the parameter
		/// name "assets".
		/// </summary>
		protected void uxObjectDataSource_Assets_Selecting( object sender, ObjectDataSourceSelectingEventArgs e )
		{
			e.InputParameters.Add( "assets", CurrentAssets );
		}

		/// <summary>
		/// Static select method for the object data source. It sorts the given collection in place
		/// when a sort expression is present and otherwise returns it unchanged.
		/// </summary>
		public static AssetCollection Select( AssetCollection assets, string sortExpression )
		{
			if ( sortExpression != null && sortExpression != String.Empty )
			{
				assets.Sort( sortExpression );
			}

			return assets;
		}

		/// <summary>
		/// Runs after Page_Load has set containerType, so each link targets the current type. For
		/// other types the target string stays empty.
		/// </summary>
		protected void uxGridView_Assets_RowDataBound( object sender, GridViewRowEventArgs e )
		{
			if ( e.Row.RowType == DataControlRowType.DataRow )
			{
				LinkButton linkButton = e.Row.FindControl( "uxLinkButton_NameItemTemplate" ) as LinkButton;
                Label purchasedDateLabel = e.Row.FindControl("uxLabel_PurchaseDateItemTemplate") as Label;

                string targetButton = string.Empty;
                switch ((int)containerType)
                {
                    case AssetCollectionContainerType.Incident:
                        targetButton = "INCIDENTS";
                        break;
                    case AssetCollectionContainerType.Problem:
                        targetButton = "PROBLEMS";
                        break;
                    case AssetCollectionContainerType.Change:
                        targetButton = "CHANGES";
                        break;
                }

                // The row's data key is written unquoted as the first script argument. The return
                // false stops the link from posting back.
                linkButton.OnClientClick = string.Format("showOpenWorkItems({0}, '{1}');return false;", (sender as GridView).DataKeys[e.Row.RowIndex].Value.ToString(), targetButton);

                // A date equal to DateTime.MinValue is shown as blank. Text that DateTime.Parse
                // cannot read throws.
                if (!string.IsNullOrEmpty(purchasedDateLabel.Text) && DateTime.Parse(purchasedDateLabel.Text) == DateTime.MinValue)
                {
                    purchasedDateLabel.Text = string.Empty;
                }
            }
		}
        #endregion event handlers
    }
}
