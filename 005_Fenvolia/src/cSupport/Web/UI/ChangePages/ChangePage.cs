/*
 * Drives a web page for a change record and supplies the incident, problem or purchase it was
 * created from. Each source property loads its entity lazily: on the first request the ID comes
 * from the query string, and on postbacks it comes from a hidden field that the property itself
 * fills, so the same record is reloaded each time. Page_Load reads the user's permission roles and
 * wires the scheduling dialog. It then loads the custom number config before UpdateUIFromConfig,
 * because that method reads it. It then branches to HandlePostBack or HandleLoad and finishes with
 * InitializeUI. UpdateUIFromConfig shows or hides tabs by fixed position and then renumbers the
 * keyboard access keys of the visible tabs.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.Common;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Common.userControls;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.Exceptions;
using Telerik.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
    public partial class ChangePage : LicensedPageBase
    {
        #region Properties

        #region Source IDs
        /// <summary>
        /// Lazily resolves the incident this change comes from and caches it in _sourceIncident for
        /// the rest of the request; the getter also writes the resolved identifier back to the
        /// hidden field so later postbacks find the same incident.
        /// </summary>
        Fenvolia.cSupport.Entities.Incident SourceIncident
        {
            get
            {
                if (_sourceIncident == null)
                {
                    try
                    {//109 Incident
                        // The span is built with false, and then each member the page reads has
                        // its Load flag set to true; a member added to the UI must also be flagged
                        // here.
                        IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
                        incidentLoadSpan.Number.Load = true;
                        //30 Author
                        incidentLoadSpan.Author.Load = true;
                        //31 Category
                        incidentLoadSpan.Category.Load = true;
                        //37 CurrentSlaMatrix
                        incidentLoadSpan.CurrentSlaMatrix.Load = true;

                        //39 Customer
                        incidentLoadSpan.Customer.DisplayName.Load = true;

                        incidentLoadSpan.Assets.Load = true;

                        //67 IssueDescription
                        incidentLoadSpan.IssueDescription.Load = true;
                        //68 IssueResolution
                        incidentLoadSpan.IssueResolution.Load = true;
                        //84 IncidentPriority
                        incidentLoadSpan.Priority.Load = true;
                        //105 Status
                        incidentLoadSpan.Status.Load = true;
                        incidentLoadSpan.Status.Type.Load = true;
                        incidentLoadSpan.Status.Label.Load = true;

                        incidentLoadSpan.Assignee.DisplayName.Load = true;
                        incidentLoadSpan.CreatedDate.Load = true;

                        incidentLoadSpan.PreviousAssignee.Load = true;

                        // On a postback the hidden field is the only source of the ID, and the
                        // query string is ignored. int.Parse throws on an empty or non-numeric
                        // value, and the catch below turns that into the error-page redirect.
                        if (IsPostBack)//ID set in the UI
                        {
                            int ID = int.Parse(uxHiddenField_SourceIncidentId.Value);

                            // An ID of zero means no saved incident, so a new entity is built
                            // locally instead of calling the service.
                            if (ID == 0)
                            {
                                _sourceIncident = new Incident(ID, incidentLoadSpan);
                            }
                            else//was instantiated when the page loaded
                            {
                                _sourceIncident = IncidentService.Get(ID, incidentLoadSpan);
                            }
                        }
                        else if (Request.QueryString["IncidentID"] != null)
                        {
                            //Load from the query string
                            _sourceIncident = IncidentService.Get(int.Parse(Request.QueryString["IncidentID"]), incidentLoadSpan);
                        }
                        else
                        {
                            //New Incident
                            _sourceIncident = new Incident(0, incidentLoadSpan);
                        }

                        //set the UI Hidden Field
                        uxHiddenField_SourceIncidentId.Value = _sourceIncident.Identifier.ToString();

                    }
                    catch (Exception ex)
                    {
                        // Wraps the failure with whichever raw ID was used, from the hidden field
                        // on postback or from the query string otherwise, so the published error
                        // shows the input that failed.
                        FenvoliaException fenvoliaEx = new FenvoliaException("Unable to get the specified Incident", ex);
                        fenvoliaEx.AdditionalInformation.Add("IsPostBack", IsPostBack.ToString());
                        if (IsPostBack)
                            fenvoliaEx.AdditionalInformation.Add("Source Incident Identifier", uxHiddenField_SourceIncidentId.Value);
                        else
                            fenvoliaEx.AdditionalInformation.Add("Source Incident Identifier", Request.QueryString["IncidentID"]);

                        ExceptionManager.Publish(fenvoliaEx);
                        // Redirect with endResponse true ends the request here, so the return
                        // below is not reached after a failure.
                        this.Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                // For example, with ?IncidentID=42 on the first request, the incident 42 is
                // fetched, the hidden field becomes "42", and the next postback fetches 42 again
                // through the postback branch.
                return _sourceIncident;
            }
            set
            {
                // A non-null value also updates the hidden field, so the next request reloads this
                // entity. Setting null keeps the old hidden value, so a later get in the same
                // request rebuilds from that older ID.
                _sourceIncident = value;
                if (_sourceIncident != null)
                {
                    uxHiddenField_SourceIncidentId.Value = _sourceIncident.Identifier.ToString();
                }
            }
        }

        /// <summary>
        /// Same lazy pattern as SourceIncident, with its own hidden field and the ProblemID query
        /// key, and with a span that flags the problem's fields, including ShortDescription and
        /// LongDescription.
        /// </summary>
        Fenvolia.cSupport.Entities.Problem SourceProblem
        {
            get
            {
                if (_sourceProblem == null)
                {
                    try
                    {
                        // Each member the page reads is flagged for loading, in the same way as
                        // the incident span.
                        ProblemLoadSpan problemLoadSpan = new ProblemLoadSpan(false);
                        problemLoadSpan.Number.Load = true;
                        //30 Author
                        problemLoadSpan.Author.Load = true;
                        //31 Category
                        problemLoadSpan.Category.Load = true;

                        //67 LongDescription
                        problemLoadSpan.LongDescription.Load = true;
                        //84 IncidentPriority
                        problemLoadSpan.Priority.Load = true;
                        //86 ShortDescription
                        problemLoadSpan.ShortDescription.Load = true;
                        //105 Status
                        problemLoadSpan.Status.Load = true;
                        problemLoadSpan.Status.Type.Load = true;
                        problemLoadSpan.Status.Label.Load = true;
                        problemLoadSpan.Assignee.DisplayName.Load = true;
                        problemLoadSpan.CreatedDate.Load = true;

                        problemLoadSpan.PreviousAssignee.Load = true;
                        problemLoadSpan.Assets.Load = true;

                        // A zero ID in the hidden field yields a new, unsaved problem; any other
                        // value is fetched through ProblemService.
                        if (IsPostBack)//ID set in the UI
                        {
                            int ID = int.Parse(uxHiddenField_SourceProblemId.Value);
                            if (ID == 0)
                            {
                                _sourceProblem = new Problem(ID, problemLoadSpan);
                            }
                            else//was instantiated when the page loaded
                            {
                                _sourceProblem = ProblemService.Get(ID, problemLoadSpan);
                            }
                        }
                        else if (Request.QueryString["ProblemID"] != null)
                        {
                            //Load from the query string
                            _sourceProblem = ProblemService.Get(int.Parse(Request.QueryString["ProblemID"]), problemLoadSpan);
                        }
                        else
                        {
                            //New Problem
                            _sourceProblem = new Problem(0, problemLoadSpan);
                        }

                        //set the UI Hidden Field
                        uxHiddenField_SourceProblemId.Value = _sourceProblem.Identifier.ToString();

                    }
                    catch (Exception ex)
                    {
                        // On failure, the published error records the postback flag and the raw
                        // ID, and then the request is sent to the EntryNotFound error page.
                        FenvoliaException fenvoliaEx = new FenvoliaException("Unable to get the specified Problem", ex);
                        fenvoliaEx.AdditionalInformation.Add("IsPostBack", IsPostBack.ToString());
                        if (IsPostBack)
                            fenvoliaEx.AdditionalInformation.Add("Source Problem Identifier", uxHiddenField_SourceProblemId.Value);
                        else
                            fenvoliaEx.AdditionalInformation.Add("Source Problem Identifier", Request.QueryString["ProblemID"]);

                        ExceptionManager.Publish(fenvoliaEx);
                        this.Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                // Cached for the rest of the request; the hidden field set above carries the ID to
                // the next postback.
                return _sourceProblem;
            }
            set
            {
                // Only a non-null value refreshes the hidden field; null clears the cache but
                // leaves the stored ID in place.
                _sourceProblem = value;
                if (_sourceProblem != null)
                {
                    uxHiddenField_SourceProblemId.Value = _sourceProblem.Identifier.ToString();
                }
            }
        }

        /// <summary>
        /// Same lazy pattern for a source purchase, keyed by the PurchaseID query string on first
        /// load and by uxHiddenField_SourcePurchaseId afterwards.
        /// </summary>
        Fenvolia.cSupport.Entities.Purchase SourcePurchase
        {
            get
            {
                if (_sourcePurchase == null)
                {
                    try
                    {
                        // The purchase span flags approval-related members such as
                        // IsPendingApproval and ApprovalState, along with its SourceIncident link
                        // and CustomerRecipient.
                        PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan(false);
                        purchaseLoadSpan.Number.Load = true;
                        //30 Author
                        purchaseLoadSpan.Author.Load = true;
                        //46 ShortDescription
                        purchaseLoadSpan.ShortDescription.Load = true;
                        purchaseLoadSpan.Comments.Load = true;
                        //105 Status
                        purchaseLoadSpan.Status.Load = true;
                        purchaseLoadSpan.Status.Type.Load = true;
                        purchaseLoadSpan.Status.Label.Load = true;
                        purchaseLoadSpan.CreatedDate.Load = true;

                        purchaseLoadSpan.IsPendingApproval.Load = true;
                        purchaseLoadSpan.SourceIncident.Load = true;
                        purchaseLoadSpan.ApprovalState.Load = true;
                        purchaseLoadSpan.CustomerRecipient.Load = true;


                        // A postback with "0" in the hidden field builds an empty purchase; a
                        // non-zero value is fetched from PurchaseService.
                        if (IsPostBack)//ID set in the UI
                        {
                            int ID = int.Parse(uxHiddenField_SourcePurchaseId.Value);

                            if (ID == 0)
                            {
                                _sourcePurchase = new Purchase(ID, purchaseLoadSpan);
                            }
                            else//was instantiated when the page loaded
                            {
                                _sourcePurchase = PurchaseService.Get(ID, purchaseLoadSpan);
                            }
                        }
                        else if (Request.QueryString["PurchaseID"] != null)
                        {
                            //Load from the query string
                            _sourcePurchase = PurchaseService.Get(int.Parse(Request.QueryString["PurchaseID"]), purchaseLoadSpan);
                        }
                        else
                        {
                            //New Purchase
                            _sourcePurchase = new Purchase(0, purchaseLoadSpan);
                        }

                        //set the UI Hidden Field
                        uxHiddenField_SourcePurchaseId.Value = _sourcePurchase.Identifier.ToString();

                    }
                    catch (Exception ex)
                    {
                        // Parse or lookup failures are published with context and end in a
                        // redirect, in the same way as the other source properties.
                        FenvoliaException fenvoliaEx = new FenvoliaException("Unable to get the specified Purchase", ex);
                        fenvoliaEx.AdditionalInformation.Add("IsPostBack", IsPostBack.ToString());
                        if (IsPostBack)
                            fenvoliaEx.AdditionalInformation.Add("Source Purchase Identifier", uxHiddenField_SourcePurchaseId.Value);
                        else
                            fenvoliaEx.AdditionalInformation.Add("Source Purchase Identifier", Request.QueryString["PurchaseID"]);

                        ExceptionManager.Publish(fenvoliaEx);
                        this.Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                // Cached for the rest of the request once resolved.
                return _sourcePurchase;
            }
            set
            {
                // A non-null purchase updates the hidden field so its ID survives the round trip.
                _sourcePurchase = value;
                if (_sourcePurchase != null)
                {
                    uxHiddenField_SourcePurchaseId.Value = _sourcePurchase.Identifier.ToString();
                }
            }
        }

        #endregion

        #region Status Business Logic

        /// <summary>
        /// Plain wrapper over _previousStatus, with no loading or hidden-field syncing, so it holds
        /// only what is assigned during the current request.
        /// </summary>
        ChangeStatus PreviousStatus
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
        #endregion

        #region
        /// <summary>
        /// Resolves the change's effective SLA as it was stored before this request's edits and
        /// caches it in _previousEffectiveSla; unlike the source properties, it has no query-string
        /// fallback and no error handling.
        /// </summary>
        ServiceLevelAgreement PreviousEffectiveSla
        {
            get
            {
                if (_previousEffectiveSla == null)
                {
                    Change weakChange = null;

                    // Only the EffectiveSla branch of the span is loaded, with all its properties,
                    // because nothing else on this throwaway change is read.
                    ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan(false);

                    changeLoadSpan.EffectiveSla.LoadAllProperties();


                    // The change identifier always comes from uxHiddenField_Identifier, whether or
                    // not this is a postback, so that field must already hold a number when this
                    // getter first runs.
                    int ID = int.Parse(uxHiddenField_Identifier.Value);
                    // Zero means an unsaved change, so a new entity is built locally and no
                    // service call is made.
                    if (ID == 0)
                    {
                        weakChange = new Change(ID, changeLoadSpan);
                    }
                    else//was instantiated when the page loaded
                    {
                        weakChange = ChangeService.Get(ID, changeLoadSpan);
                    }

                    // A stored SLA is used only when both the change and its SLA already exist;
                    // otherwise an empty ServiceLevelAgreement is cached, so callers get a
                    // non-null value either way.
                    if (!weakChange.IsNew && !weakChange.EffectiveSla.IsNew)
                    {
                        _previousEffectiveSla = weakChange.EffectiveSla;
                    }
                    else
                    {
                        _previousEffectiveSla = new ServiceLevelAgreement();
                    }
                }

                return _previousEffectiveSla;
            }
            set
            {
                _previousEffectiveSla = value;
            }
        }

        #endregion
        #endregion

        #region Boolean Properties for browser detection

        /// <summary>
        /// Matches on the lowercased browser name, so for example "Firefox" or "Safari" both give
        /// true. UpdateUIFromConfig uses this to choose between the approval-graph tab and the
        /// view-approvals placeholder.
        /// </summary>
        public bool IsFirefoxOrSafari
        {
            get
            {
                return Request.Browser.Browser.ToLower().Contains("firefox") || Request.Browser.Browser.ToLower().Contains("safari");
            }
        }

        #endregion

        #region Page Events

        /// <summary>
        /// Runs on every request, so the permission flags below are re-read each time rather than
        /// kept across postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Each flag records whether the current representative holds one view-scope role for
            // changes; the scopes are My Assigned, My Authored, My Groups, My Location and All.
            m_ViewMyAssignedChanges = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Change_View_My_Assigned);
            m_ViewMyAuthoredChanges = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Change_View_My_Authored);
            m_ViewMyGroupsChanges = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Change_View_My_Groups);
            m_ViewMyLocationChanges = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Change_View_My_Location);
            m_ViewAllChanges = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Change_View_All);

            // Customer and asset view rights are captured separately from the change view scopes.
            m_ViewCustomers = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_View);
            m_ViewAssets = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Asset_View);

            // Event handlers are not kept across postbacks, so the subscription is redone on each
            // load; it happens during Load, which comes before control postback events are raised,
            // so ScheduleSet still fires.
            uxScheduleSetup1.ScheduleSet += new EventHandler(uxScheduleSetup1_ScheduleSet);

            // The config with identifier 1 is loaded with a full span; it must be assigned before
            // UpdateUIFromConfig, which reads its Enable, AutoGenerate and RequireOnSave flags.
            customNumberConfig = ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));//wr25214
            uxLabelAlternateNumber.Text = customNumberConfig.CustomLabel + ":";

            // UpdateUIFromConfig runs before HandlePostBack and HandleLoad, and it reads
            // CurrentChange to decide the visibility of the approvals and service-hierarchy
            // controls.
            UpdateUIFromConfig();

            uxHistoryViewer.EntityType = cSupport.Enums.SupportedHistoryEntities.Change;

            // Postbacks re-run the client-side form resize; the first load instead emits the date
            // picker's client ID as a script variable.
            if (IsPostBack)
            {
                HandlePostBack();

                ScriptManager.RegisterClientScriptBlock(this, GetType(), "resizeChange", "WorkItem.resizeForm('change');", true);
            }
            else
            {
                // Declares a global JavaScript variable named clientId that holds the
                // scheduled-implementation picker's client ID, so the dialog script can find that
                // control.
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "radPickerDialog", "var clientId = '" + uxdp_ScheduledImplementation.ClientID + "';", true);
                HandleLoad();
                // The schedule dialog gets the change ID only on the first load, after HandleLoad,
                // since the ID is read from CurrentChange.
                uxScheduleSetup1.SourceChangeID = CurrentChange.Identifier;
            }

            // InitializeUI runs last on both paths, after postback or load handling has finished.
            InitializeUI();
        }

        /// <summary>
        /// Update the change status list to include a "Scheduled" item that reflects the scheduling 
        /// options chosen in the modal dialog, if it is not already in the status dropdown, and select it.
        /// </summary>
        private void uxScheduleSetup1_ScheduleSet(object sender, EventArgs e)
        {
            // Loads only the Type and Label of the status, which are the parts used to build and
            // match the dropdown item.
            ChangeStatusLoadSpan statusLoadSpan = new ChangeStatusLoadSpan(false);
            statusLoadSpan.Type.Load = true;
            statusLoadSpan.Label.Load = true;

            // Takes the first status of the Scheduled type, so at least one such status must
            // exist.
            ChangeStatus scheduled = ChangeStatusCollectionService.Get(statusLoadSpan,
                Fenvolia.cSupport.Entities.ChangeStatusTypes.Scheduled)[0];

            //Check to see if it's in the list, and add it if it isn't:
            ListItem checkList = uxDropDownList_ChangeStatus.Items.FindByValue(
                Fenvolia.cSupport.Entities.ChangeStatusTypes.Scheduled
                + ":" + scheduled.Identifier.ToString());

            // Items are matched by a value of the form "<type>:<identifier>"; for example, a
            // Scheduled status with identifier 7 is looked up as the Scheduled type followed by
            // ":7".
            if (checkList == null)
            {
                // AddChangeStatusItem returns the item it added, which is then selected;
                // ClearSelection comes first so that only one item ends up selected.
                ListItem newItem = uxDropDownList_ChangeStatus.AddChangeStatusItem(scheduled);

                //Then clear the existing selection and select "Scheduled"
                uxDropDownList_ChangeStatus.ClearSelection();
                newItem.Selected = true;
            }


            //Falls through to here when the item is already in the list, just selects it
            else
            {
                //Then clear the existing selection and select "Scheduled"
                uxDropDownList_ChangeStatus.ClearSelection();
                checkList.Selected = true;
            }

            // Refreshes the details update panel so the new selection shows up after the partial
            // postback.
            uxUpdatePanel_Details.Update();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tab positions are fixed: 2 Assets, 3 Scans, 4 Custom fields, 5 Others To Notify, 8
        /// Approvals and 9 CMDB. Reordering the tab strip markup breaks every index here.
        /// </summary>
        private void UpdateUIFromConfig()
        {
            //Hide the assets and scans tab if assets not enabled
            if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Asset.Enabled)
            {
                // When assets are disabled globally, the Assets and Scans tabs are both hidden,
                // along with their page views, whatever the change-level settings say.
                uxRadTabStrip.Tabs[2].Visible = false;
                uxPageView_Assets.Visible = false;

                uxRadTabStrip.Tabs[3].Visible = false; //Scans tab
                uxPageView_Scans.Visible = false;

            }
            else if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DisplayAssetsTab ||
                     !Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DisplayScansTab)
            {
                // This branch runs only when one of the two change-level flags is off, and each
                // tab then takes its own flag. When both flags are on, neither tab is touched, so
                // the markup's defaults stand.
                uxRadTabStrip.Tabs[2].Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DisplayAssetsTab;
                uxPageView_Assets.Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DisplayAssetsTab;

                uxRadTabStrip.Tabs[3].Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DisplayScansTab; //Scans tab
                uxPageView_Scans.Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DisplayScansTab;
            }

            //Hide the Others To Notify Tab
            if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.OthersToNotifyEnabled)
            {
                // The tab and its page view are hidden together so that the content cannot show
                // without its tab.
                uxRadTabStrip.Tabs[5].Visible = false;
                uxPageView_OthersToNotify.Visible = false;
            }

            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.UseCustomFields)
            {
                // When custom fields are on, the tab shows the configured name, or "Custom" when
                // that name is null or empty.
                uxRadTabStrip.Tabs[4].Text =
                    String.IsNullOrEmpty(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.CustomFieldsTabName)
                    ? "Custom"
                    : Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.CustomFieldsTabName;
            }
            else//Hide the CustomFields Tab
            {
                uxRadTabStrip.Tabs[4].Visible = false;
                uxPageView_CustomFields.Visible = false;
            }

            //Hide the Approvals Tab
            uxRadTabStrip.Tabs[8].Visible = uxPageView_ApprovalGraph.Visible =
                Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled
                && IsFirefoxOrSafari == false;
            // The placeholder is the opposite choice to the approvals tab: it shows only for
            // Firefox or Safari, when approvals are enabled and the change has at least one
            // workflow group.
            uxPlaceHolder_ViewApprovals.Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled
                && IsFirefoxOrSafari == true
                && CurrentChange.ChangeWorkflowGroups.Count > 0;

            //Hide the CMDB tab, if necessary
            uxRadTabStrip.Tabs[9].Visible = uxPageView_ConfigurationItems.Visible =
                Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseCMDB
                && Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Change.DisplayConfigurationItemsTab;

            // Access keys are assigned after every tab's visibility is final, so they follow the
            // order of the visible tabs.
            AdjustTabAccessKeys();

            //Category select control visibility
            uxcs_Categories.Visible = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled;

            // In a vertical layout each history option moves the extender up by 20.7; for example,
            // 3 items give -62.1, which Convert.ToInt32 rounds to -62. A horizontal list leaves
            // the offset at 0 and gets no onclick handlers.
            double offsetyCalc = 0;

            if (uxHistoryOptionsChkList.RepeatDirection == RepeatDirection.Vertical)
            {

                foreach (ListItem item in uxHistoryOptionsChkList.Items)
                {
                    offsetyCalc -= 20.7;
                    // Each option's client click calls the history view script with the clicked
                    // element.
                    item.Attributes["onclick"] = "WorkItem.handleHistoryViewChange(this);";
                }


            }

            historyExtender.OffsetY = Convert.ToInt32(offsetyCalc);



            //
            //Start wr25214
            //
            if (customNumberConfig.Enable)
            {
                uxDivAlternateNumber.Visible = true;
                uxLabelAlternateNumberReadOnly.Visible = customNumberConfig.AutoGenerate;
                uxTextBoxCustomNumber.Visible = !customNumberConfig.AutoGenerate;
                uxHiddenField_RequireCustomNumberOnSave.Value = (!customNumberConfig.AutoGenerate && customNumberConfig.RequireOnSave).ToString().ToLower();
            }
            else
            {
                // When custom numbering is off, the whole alternate-number block is hidden.
                uxDivAlternateNumber.Visible = false;
            }
            //
            //End wr25214
            //

            uxLinkButton_ViewServiceHierarchy.Visible = uxLiteral_ViewSplitter.Visible =
                Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseServiceCatalogs &&
                CurrentChange.FromServiceCatalog;
        }

        /// <summary>
        /// Gives the visible tabs access keys in sequence starting at 1, skipping hidden tabs; for
        /// example, if only tabs 2 and 3 are hidden, tab 4 gets key "3".
        /// </summary>
        private void AdjustTabAccessKeys()
        {
            int index = 0;
            foreach (RadTab tab in uxRadTabStrip.Tabs)
            {
                if (tab.Visible)
                {
                    // The counter advances only for visible tabs, so hidden tabs keep whatever
                    // access key they already had.
                    index++;

                    //10, 11, 12 --> 0, Q, W
                    switch (index)
                    {
                        // Tabs 1 to 9 use their digit, positions 10 to 12 map to "0", "Q" and "W",
                        // and any visible tab past 12 falls to the default and gets a
                        // multi-character string such as "13".
                        case 10: tab.AccessKey = "0"; break;
                        case 11: tab.AccessKey = "Q"; break;
                        case 12: tab.AccessKey = "W"; break;
                        default: tab.AccessKey = index.ToString(); break;
                    }
                }
            }
        }

        #endregion
    }
}
