/*
 * Supplies the purchase page's lazily loaded source records (incident, problem, change, asset),
 * its edit permission flag, the save-dialog state and the page load sequence. Each Source getter
 * builds a load span listing the fields to fetch. It takes the record id from a hidden field on
 * postback, or from the query string on the first request, and otherwise builds an unsaved record
 * with id 0. Any failure while loading is published and the user is redirected to an error page.
 * Page_Load reads permissions and the custom number configuration, sets up tabs from system
 * configuration, branches to HandlePostBack or HandleLoad, and calls InitializeUI last.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Exceptions;
using mivaTix.Framework.Web;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.PurchasePages
{
    public partial class PurchasePage : LicensedPageBase
    {
        #region Data
        /// <summary>
        /// Incident the purchase was opened from, loaded once per page instance and cached in
        /// _sourceIncident until the setter replaces it.
        /// </summary>
        private Incident SourceIncident
        {
            get
            {
                if (_sourceIncident == null)
                {
                    try
                    {
                        // The span is passed both to IncidentService.Get and to the Incident
                        // constructor, so every branch below yields an incident built with the
                        // same field selection.
                        IncidentLoadSpan span = new IncidentLoadSpan(false);
                        span.Number.Load = true;
                        span.Category.Load = true;
                        span.Assets.Load = true;
                        span.IssueDescription.Load = true;
                        span.Priority.Load = true;
                        span.Customer.DisplayName.Load = true;
                        span.Assignee.DisplayName.Load = true;
                        span.CreatedDate.Load = true;
                        span.Status.Load = true;
                        span.Status.Type.Load = true;
                        span.IssueResolution.Load = true;
                        span.Status.Label.Load = true;
                        span.CurrentSlaMatrix.Load = true;
                        span.Author.Load = true;
                        span.Category.Load = true;

                        span.IssueDescription.Load = true;
                        span.PreviousAssignee.Load = true;

                        // On postback the id comes from the hidden field written at the end of the
                        // first request. An empty or non-numeric value makes Int32.Parse throw,
                        // which lands in the catch block and redirects.
                        if (Page.IsPostBack)
                        {
                            int id = Int32.Parse(this.uxHiddenField_SourceIncidentId.Value);

                            // Id 0 stands for "no source incident", so an unsaved Incident is
                            // built locally instead of being fetched from the service.
                            if (id == 0)
                            {
                                _sourceIncident = new Incident(id, span);
                            }
                            else
                            {
                                _sourceIncident = IncidentService.Get(id, span);
                            }
                        }
                        else if (Request.QueryString["IncidentID"] != null)
                        {
                            // A query string such as IncidentID=abc makes Int32.Parse throw a
                            // FormatException, which is handled by the catch block below like a
                            // failed lookup.
                            _sourceIncident = IncidentService.Get(Int32.Parse(Request.QueryString["IncidentID"]), span);
                        }
                        else
                        {
                            // With neither a postback nor a query string value, the page gets an
                            // empty incident with id 0, and later postbacks then take the id 0
                            // branch above.
                            _sourceIncident = new Incident(0, span);
                        }

                        // Writing the identifier back is what lets the postback branch rebuild the
                        // same incident on the next request without the query string.
                        uxHiddenField_SourceIncidentId.Value = _sourceIncident.Identifier.ToString();
                    }
                    catch (Exception ex)
                    {
                        // Records whether this was a postback and the raw id string that was used,
                        // so the published error shows which source value failed.
                        FenvoliaException gex = new FenvoliaException("Unable to get the specified Incident", ex);
                        gex.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        if (Page.IsPostBack)
                        {
                            gex.AdditionalInformation.Add("Source Incident Identifier", this.uxHiddenField_SourceIncidentId.Value);
                        }
                        else
                        {
                            gex.AdditionalInformation.Add("Source Incident Identifier", Request.QueryString["IncidentID"]);
                        }
                        ExceptionManager.Publish(gex);
                        // Redirect with endResponse true stops the request, so the return below is
                        // not reached after a failure.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                return _sourceIncident;
            }

            // Assigning null clears the cache so the next get reloads, and it leaves the hidden
            // field's id unchanged.
            set
            {
                _sourceIncident = value;

                if (_sourceIncident != null)
                {
                    uxHiddenField_SourceIncidentId.Value = _sourceIncident.Identifier.ToString();
                }
            }
        }

        /// <summary>
        /// Problem the purchase was opened from. It follows the same lookup order as
        /// SourceIncident, using ProblemID and uxHiddenField_SourceProblemId, and its span also
        /// loads the problem's SourceIncident and SourcePurchase links.
        /// </summary>
        private Problem SourceProblem
        {
            get
            {
                if (_sourceProblem == null)
                {
                    try
                    {
                        ProblemLoadSpan span = new ProblemLoadSpan(false);
                        span.Number.Load = true;
                        span.Category.Load = true;
                        span.Assets.Load = true;
                        span.LongDescription.Load = true;
                        span.ShortDescription.Load = true;
                        span.Priority.Load = true;
                        span.Assignee.DisplayName.Load = true;
                        span.CreatedDate.Load = true;
                        span.Status.Load = true;
                        span.Status.Type.Load = true;
                        span.Status.Label.Load = true;
                        span.Author.Load = true;
                        span.Category.Load = true;

                        span.PreviousAssignee.Load = true;
                        span.SourceIncident.Load = true;
                        span.SourcePurchase.Load = true;

                        // The hidden field value only exists after a first request has written it
                        // at the end of this block. Id 0 again means an unsaved placeholder
                        // problem.
                        if (Page.IsPostBack)
                        {
                            int id = Int32.Parse(this.uxHiddenField_SourceProblemId.Value);

                            if (id == 0)
                            {
                                _sourceProblem = new Problem(id, span);
                            }
                            else
                            {
                                _sourceProblem = ProblemService.Get(id, span);
                            }
                        }
                        else if (Request.QueryString["ProblemID"] != null)
                        {
                            _sourceProblem = ProblemService.Get(Int32.Parse(Request.QueryString["ProblemID"]), span);
                        }
                        else
                        {
                            _sourceProblem = new Problem(0, span);
                        }

                        uxHiddenField_SourceProblemId.Value = _sourceProblem.Identifier.ToString();
                    }
                    catch (Exception ex)
                    {
                        // The context entries mirror the branch that supplied the id: the hidden
                        // field on postback, the ProblemID query value otherwise.
                        FenvoliaException gex = new FenvoliaException("Unable to get the specified Problem", ex);
                        gex.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        if (Page.IsPostBack)
                        {
                            gex.AdditionalInformation.Add("Source Problem Identifier", this.uxHiddenField_SourceProblemId.Value);
                        }
                        else
                        {
                            gex.AdditionalInformation.Add("Source Problem Identifier", Request.QueryString["ProblemID"]);
                        }
                        ExceptionManager.Publish(gex);
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                return _sourceProblem;
            }

            set
            {
                _sourceProblem = value;

                if (_sourceProblem != null)
                {
                    uxHiddenField_SourceProblemId.Value = _sourceProblem.Identifier.ToString();
                }
            }
        }

        /// <summary>
        /// Change the purchase was opened from, resolved from uxHiddenField_SourceChangeId on
        /// postback or from the ChangeID query value otherwise, with id 0 meaning an unsaved
        /// placeholder change.
        /// </summary>
        private Change SourceChange
        {
            get
            {
                if (_sourceChange == null)
                {
                    try
                    {
                        ChangeLoadSpan span = new ChangeLoadSpan(false);
                        span.Number.Load = true;
                        span.Category.Load = true;
                        span.Assets.Load = true;
                        span.Reason.Load = true;
                        span.Description.Load = true;
                        span.Priority.Load = true;
                        span.Customer.DisplayName.Load = true;
                        span.Assignee.DisplayName.Load = true;
                        span.CreatedDate.Load = true;
                        span.Status.Load = true;
                        span.Status.Type.Load = true;
                        span.Results.Load = true;
                        span.Status.Label.Load = true;
                        span.Author.Load = true;

                        span.PreviousAssignee.Load = true;
                        span.SourceIncident.Load = true;
                        span.SourcePurchase.Load = true;

                        if (Page.IsPostBack)
                        {
                            int id = Int32.Parse(this.uxHiddenField_SourceChangeId.Value);

                            if (id == 0)
                            {
                                _sourceChange = new Change(id, span);
                            }
                            else
                            {
                                _sourceChange = ChangeService.Get(id, span);
                            }
                        }
                        else if (Request.QueryString["ChangeID"] != null)
                        {
                            _sourceChange = ChangeService.Get(Int32.Parse(Request.QueryString["ChangeID"]), span);
                        }
                        else
                        {
                            _sourceChange = new Change(0, span);
                        }
                        // Persisting the id keeps later postbacks on the same change, including
                        // the placeholder case where 0 is stored.
                        uxHiddenField_SourceChangeId.Value = _sourceChange.Identifier.ToString();
                    }
                    catch (Exception ex)
                    {
                        FenvoliaException gex = new FenvoliaException("Unable to get the specified Change", ex);
                        gex.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        if (Page.IsPostBack)
                        {
                            gex.AdditionalInformation.Add("Source Change Identifier", this.uxHiddenField_SourceChangeId.Value);
                        }
                        else
                        {
                            gex.AdditionalInformation.Add("Source Change Identifier", Request.QueryString["ChangeID"]);
                        }
                        ExceptionManager.Publish(gex);
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                return _sourceChange;
            }

            set
            {
                _sourceChange = value;

                if (_sourceChange != null)
                {
                    uxHiddenField_SourceChangeId.Value = _sourceChange.Identifier.ToString();
                }
            }
        }

        /// <summary>
        /// Asset the purchase was opened from, loaded with only its name and whether its type is an
        /// inventory type.
        /// </summary>
        private Asset SourceAsset
        {
            get
            {
                if (_sourceAsset == null)
                {
                    try
                    {
                        AssetLoadSpan span = new AssetLoadSpan(false);
                        span.Name.Load = true;
                        span.Type.IsInventoryType.Load = true;

                        // Neither this getter nor the setter writes uxHiddenField_SourceAssetId,
                        // so on postback the id parsed here is whatever value that field already
                        // holds.
                        if (Page.IsPostBack)
                        {
                            int id = Int32.Parse(this.uxHiddenField_SourceAssetId.Value);

                            if (id == 0)
                            {
                                _sourceAsset = new Asset(id, span);
                            }
                            else
                            {
                                _sourceAsset = AssetService.Get(id, span);
                            }

                        }
                        else if (Request.QueryString["AssetID"] != null)
                        {
                            _sourceAsset = AssetService.Get(Int32.Parse(Request.QueryString["AssetID"]), span);
                        }
                        else
                        {
                            _sourceAsset = new Asset(0, span);
                        }
                    }
                    catch (Exception ex)
                    {
                        FenvoliaException gex = new FenvoliaException("Unable to get the specified Asset", ex);
                        gex.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        if (Page.IsPostBack)
                        {
                            gex.AdditionalInformation.Add("Source Asset Identifier", this.uxHiddenField_SourceAssetId.Value);
                        }
                        else
                        {
                            gex.AdditionalInformation.Add("Source Asset Identifier", Request.QueryString["AssetID"]);
                        }
                        ExceptionManager.Publish(gex);
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                return _sourceAsset;
            }

            // Only replaces the cached asset; the asset hidden field is left as it is.
            set
            {
                _sourceAsset = value;
            }
        }

        public bool IsFirefoxOrSafari
        {
            get
            {
                // Lower-cases the browser name from Request.Browser and checks for a substring, so
                // "Firefox" and "Safari" match regardless of case. UpdateUIFromConfig uses this to
                // choose between the approval graph tab and the view-approvals placeholder.
                return (Request.Browser.Browser.ToLower().Contains("firefox") || Request.Browser.Browser.ToLower().Contains("safari"));
            }
        }

        /// <summary>
        /// Worked out once per page instance through allowEditLoaded. Orders require the
        /// Purchasing_Edit_Orders role and requests require Purchasing_Edit_Requests.
        /// </summary>
        private bool AllowEdit
        {
            get
            {
                if (!allowEditLoaded)
                {
                    // The getter only ever sets false. When the rep holds the needed role, it
                    // returns whatever _allowEdit already held.
                    if ((!CurrentPurchase.IsRequest && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Orders)) || (CurrentPurchase.IsRequest && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Requests)))
                    {
                        _allowEdit = false;
                    }
                    allowEditLoaded = true;
                }

                return _allowEdit;
            }
        }
        #endregion

        #region Check Save Dialog
        private PurchaseStatus PreviousStatus
        {
            get
            {
                return _previousStatus;
            }

            set
            {
                _previousStatus = value;
            }
        }

        private IApprover SelectedOverrider
        {
            get
            {
                return _selectedOverrider;
            }

            set
            {
                _selectedOverrider = value;
            }
        }

        private bool SaveDialogHandled
        {
            get
            {
                return _saveDialogHandled;
            }

            set
            {
                _saveDialogHandled = value;
            }
        }

        /// <summary>
        /// Kept in a hidden field rather than a plain field, so the value travels to the client and
        /// comes back on the next postback.
        /// </summary>
        private bool CloseWindow
        {
            get
            {
                // bool.Parse accepts "true" or "false" in any case and throws on an empty or other
                // value.
                return bool.Parse(uxHiddenField_CloseWindow.Value);
            }
            set
            {
                // Stored lower-case, as "true" or "false", the same form the other hidden flags on
                // this page use.
                uxHiddenField_CloseWindow.Value = value.ToString().ToLower();
            }
        }
        #endregion

        /// <summary>
        /// Runs configuration-driven UI setup before branching on postback, then calls InitializeUI
        /// after either branch.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, so the view permission flags always
            // reflect the current rep's roles.
            m_ViewPurchaseOrders = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Orders);
            m_ViewPurchaseRequests = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Requests);

            // Loads the purchase custom number configuration record with identifier 1, using a
            // span built with true. UpdateUIFromConfig depends on this having run first.
            this.customNumberConfig = PurchaseCustomNumberConfigService.Get(1, new PurchaseCustomNumberConfigLoadSpan(true));
            uxLabelAlternateNumber.Text = this.customNumberConfig.CustomLabel + ":";

            // Runs before HandlePostBack and HandleLoad, and it already reads CurrentPurchase, for
            // its workflow groups and whether it came from a service catalog.
            this.UpdateUIFromConfig();
            this.uxHistoryViewer.EntityType = SupportedHistoryEntities.Purchase;

            if (this.Page.IsPostBack)
            {
                this.HandlePostBack();
                // Registered only on postback, so the client script resizes the purchase form
                // after the round trip.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "resizePurchase", "WorkItem.resizeForm('purchase');", true);
            }
            else
            {
                this.HandleLoad();
            }

            this.InitializeUI();
        }

        /// <summary>
        /// Shows or hides tabs, history options and the custom number inputs from system
        /// configuration. The tab positions are fixed indices: 2 is the custom fields tab and 6 is
        /// the approval graph tab.
        /// </summary>
        private void UpdateUIFromConfig()
        {
            if (SysConfig.Purchasing.UseCustomFields)
            {
                // Uses the configured tab name, or "Custom" when that name is null or empty.
                uxRadTabStrip.Tabs[2].Text = String.IsNullOrEmpty(SysConfig.Purchasing.CustomFieldsTabName) ? "Custom" : SysConfig.Purchasing.CustomFieldsTabName;
            }
            else
            { //not show the tab
                uxRadTabStrip.Tabs[2].Visible = false;
                uxPageView_CustomFields.Visible = false;
            }

            // The tab and its page view are switched together, so a hidden tab never leaves its
            // content visible.
            uxRadTabStrip.Tabs[6].Visible = uxPageView_ApprovalGraph.Visible = (SysConfig.Incident.Approvals.Enabled && !IsFirefoxOrSafari);
            // Shown only on Firefox or Safari, which is when the approval graph tab is hidden, and
            // only if the purchase has at least one workflow group.
            uxPlaceHolder_ViewApprovals.Visible = (SysConfig.Incident.Approvals.Enabled && IsFirefoxOrSafari && CurrentPurchase.PurchaseWorkflowGroups.Count > 0);

            // Must run after every visibility change above, because access keys are numbered over
            // the tabs that are visible at that moment.
            this.AdjustTabAccessKeys();

            // Passes the rep history dialog setting to client script as "true" or "false".
            uxHiddenField_ShowSaveDialog.Value = SysConfig.Incident.WorkHistory.RepHistoryDialogEnabled.ToString().ToLower();

            // Moves the history extender up by 20.7 for each checkbox item, and only when the list
            // repeats vertically. For example, 3 items give -62.1, and Convert.ToInt32 rounds that
            // to -62. A horizontal list keeps offset 0 and gets no onclick handlers.
            double offset = 0;
            if (uxHistoryOptionsChkList.RepeatDirection == RepeatDirection.Vertical)
            {
                foreach (ListItem item in uxHistoryOptionsChkList.Items)
                {
                    offset -= 20.7;
                    item.Attributes["onclick"] = "WorkItem.handleHistoryViewChange(this);";
                }
            }
            this.historyExtender.OffsetY = Convert.ToInt32(offset);


            if (this.customNumberConfig.Enable)
            {
                this.uxDivAlternateNumber.Visible = true;
                if (this.customNumberConfig.AutoGenerate)
                {
                    this.uxLabelAlternateNumberReadOnly.Visible = true;
                    this.uxTextBoxCustomNumber.Visible = false;
                }
                else
                {
                    this.uxLabelAlternateNumberReadOnly.Visible = false;
                    this.uxTextBoxCustomNumber.Visible = true;
                }

                //based on the custom number config on save, client side needs to know.
                //if autogenerate, not required. either else decide on requireonsave
                this.uxHiddenField_RequireCustomNumberOnSave.Value = (!this.customNumberConfig.AutoGenerate && this.customNumberConfig.RequireOnSave).ToString().ToLower();
            }
            else
            {
                this.uxDivAlternateNumber.Visible = false;
            }

            // The service hierarchy link needs service catalogs to be enabled globally and the
            // purchase to have come from one.
            if (SysConfig.Global.UseServiceCatalogs && CurrentPurchase.FromServiceCatalog)
            {
                this.uxPlaceHolder_ViewServiceHierarchy.Visible = true;
            }
            else
            {
                this.uxPlaceHolder_ViewServiceHierarchy.Visible = false;
            }
        }

        /// <summary>
        /// Numbers the visible tabs 1, 2, 3 in order and skips hidden ones. For example, if only
        /// tab 2 is hidden, tabs 0, 1 and 3 get keys "1", "2" and "3". Hidden tabs keep whatever
        /// access key they already had.
        /// </summary>
        private void AdjustTabAccessKeys()
        {
            int currentAccessKey = 0;
            foreach (RadTab tab in this.uxRadTabStrip.Tabs)
            {
                if (tab.Visible)
                {
                    currentAccessKey++;
                    tab.AccessKey = currentAccessKey.ToString();
                }
            }
        }
    }
}
