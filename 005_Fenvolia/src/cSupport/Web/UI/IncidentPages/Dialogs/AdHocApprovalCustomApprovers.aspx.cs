/*
 * Lets a user build a custom approver list for an approval cycle and save it as a new ad hoc
 * cycle. On the first request, CurrentApprovalCycle loads the cycle named by the ID query string,
 * or creates an empty one. It keeps that cycle in a session slot whose key is a GUID held in view
 * state, so every postback of the same page instance edits the same object. Approvers are added
 * from the uxSelectApprovers picker, removed by grid row selection and reordered by the grid's
 * order drop-down; UpdateApproverSequence shifts sequence numbers so a list numbered 1..n stays
 * that way. On save, PageIsValid runs the count and EUD checks, CreateCopyOfCurrentApprovalCycle
 * builds a fresh cycle, and the saved cycle's identifier goes back to the calling page through
 * startup script.
 */
namespace Fenvolia.cSupport.Web.UI.IncidentPages.dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Data;
    using System.Linq;
    using System.Collections.Specialized;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Entities.LoadSpans.Generated;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.Web.UI.WebControls;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Data.Proxy.Config;
    using Fenvolia.Exceptions;

    public partial class AdHocApprovalCustomApprovers : LicensedPageBase
    {
        #region SessionData and Session Properties

        /// <summary>
        /// View-state key holding this page instance's GUID; the GUID, not this constant, names the
        /// session slot, so two dialogs open in one session keep separate cycles.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";
        /// <summary>
        /// Per-request cache of the session slot, so Session is read at most once per request.
        /// </summary>
        private ListDictionary _sessionItems;
        
        /// <summary>
        /// Creates the GUID on first access and stores it in view state, so it round-trips with the
        /// page and every later postback of this instance resolves to the same session slot.
        /// </summary>
        private string SessionKey
        {
            get
            {
                if (!(ViewState[SESSION_KEY] is string))
                {
                    Guid key = Guid.NewGuid();
                    ViewState.Add(SESSION_KEY, key.ToString());
                }
                return ViewState[SESSION_KEY] as string;
            }
        }

        /// <summary>
        /// Returns the ListDictionary stored in Session under SessionKey; when there is none (first
        /// request or an expired session), an empty one is created and registered so later writes
        /// land in session.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    if (Session[this.SessionKey] is ListDictionary)
                    {
                        _sessionItems = Session[this.SessionKey] as ListDictionary;
                    }
                    else
                    {
                        _sessionItems = new ListDictionary();
                        Session[this.SessionKey] = _sessionItems;
                    }
                }
                return _sessionItems;
            }
        }

        private ApprovalCycle _currentApprovalCycle;
        /// <summary>
        /// Lazily resolves the cycle once per request: a first request loads it and stores it in
        /// session, a postback reads it back from session, and a postback with nothing in session
        /// redirects to the session-expired error page. Response.Redirect with true ends the
        /// request, so no caller goes on with a null cycle.
        /// </summary>
        private ApprovalCycle CurrentApprovalCycle
        {
            get
            {
                if (_currentApprovalCycle == null)
                {
                    if (!this.Page.IsPostBack)
                    {
                        if (Request.QueryString["ID"] != null)
                        {
                            // Asks for all approver properties plus the Type and Label of each of
                            // the twelve status references (initial, final approval, final decline
                            // and canceled, for incident, change and purchase statuses).
                            ApprovalCycleLoadSpan span = new ApprovalCycleLoadSpan(true);
                            span.Approvers.LoadAllProperties();
                            span.InitialStatus.Type.Load = true;
                            span.FinalApprovalStatus.Type.Load = true;
                            span.FinalDeclineStatus.Type.Load = true;
                            span.CanceledStatus.Type.Load = true;
                            span.InitialChangeStatus.Type.Load = true;
                            span.FinalApprovalChangeStatus.Type.Load = true;
                            span.FinalDeclineChangeStatus.Type.Load = true;
                            span.CanceledChangeStatus.Type.Load = true;
                            span.InitialPurchaseStatus.Type.Load = true;
                            span.FinalApprovalPurchaseStatus.Type.Load = true;
                            span.FinalDeclinePurchaseStatus.Type.Load = true;
                            span.CanceledPurchaseStatus.Type.Load = true;

                            span.InitialStatus.Label.Load = true;
                            span.FinalApprovalStatus.Label.Load = true;
                            span.FinalDeclineStatus.Label.Load = true;
                            span.CanceledStatus.Label.Load = true;
                            span.InitialChangeStatus.Label.Load = true;
                            span.FinalApprovalChangeStatus.Label.Load = true;
                            span.FinalDeclineChangeStatus.Label.Load = true;
                            span.CanceledChangeStatus.Label.Load = true;
                            span.InitialPurchaseStatus.Label.Load = true;
                            span.FinalApprovalPurchaseStatus.Label.Load = true;
                            span.FinalDeclinePurchaseStatus.Label.Load = true;
                            span.CanceledPurchaseStatus.Label.Load = true;

                            // ID must parse as an integer; int.Parse throws FormatException
                            // otherwise.
                            _currentApprovalCycle = ApprovalCycleService.Get(int.Parse(Request.QueryString["ID"]), span);
                        }
                        else
                        {
                            _currentApprovalCycle = new ApprovalCycle();
                        }

                        // Stored so later postbacks, which take the else branches, see this same
                        // instance with any edits made to it.
                        this.SessionItems["CurrentApprovalCycle"] = _currentApprovalCycle;
                    }
                    else if (SessionItems["CurrentApprovalCycle"] is ApprovalCycle)
                    {
                        _currentApprovalCycle = SessionItems["CurrentApprovalCycle"] as ApprovalCycle;
                    }
                    else
                    {
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
                }
                return _currentApprovalCycle;
            }
            // Replaces both the request cache and the session copy, keeping them pointing at the
            // same object.
            set
            {
                _currentApprovalCycle = value;
                this.SessionItems["CurrentApprovalCycle"] = _currentApprovalCycle;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Postbacks skip initialisation because control state comes from view state and the cycle
        /// from session.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                HandleInitialLoad();
            }
        }

        /// <summary>
        /// The loaded cycle is never saved itself; a new ad hoc cycle copied from it is saved, and
        /// its Identifier is passed to the client function returnNewAdHocApprovalCycle.
        /// </summary>
        protected void uxButton_Save_OnClick(object sender, EventArgs e)
        {
            if (PageIsValid())
            {
                try
                {
                    ApprovalCycle newCycle = CreateCopyOfCurrentApprovalCycle();

                    ApprovalCycleService.Save(newCycle);

                    ScriptManager.RegisterStartupScript(this, this.GetType(), "returnApprovalCycleToParent",
                                                        String.Format("returnNewAdHocApprovalCycle('{0}');",
                                                                      newCycle.Identifier), true);
                }
                catch(DuplicateEntryException dee)
                {
                    // The duplicate name comes from the exception's Name parameter and is
                    // JavaScript-encoded before it is placed inside the alert's quoted string.
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS",
                        String.Format("alert('An approval cycle with the name \"{0}\" already exists.')",
                        HttpUtility.JavaScriptStringEncode(Convert.ToString(dee.Parameters.Get("Name")))), true);
                }
            }            
        }

        /// <summary>
        /// Each selected grid value is an approver's entity GUID. Before removal, the approver is
        /// moved to the last sequence so those after it close the gap. For example, with sequences
        /// 1,2,3,4 and 2 removed, the call (2,4) makes it 4 and turns 3,4 into 2,3, leaving 1,2,3
        /// after the Remove.
        /// </summary>
        protected void uxLinkButton_RemoveApprovers_Click(object sender, EventArgs e)
        {
            List<string> namesToRemove = new List<string>();

            foreach (string guid in uxGridView_Approvers.RowSelector.SelectedValues)
            {
                Guid entityGuid = new Guid(guid);
                Approver approverToRemove = CurrentApprovalCycle.Approvers.Find(delegate(Approver approver)
                                                                                    {
                                                                                        return approver.EntityGuid ==
                                                                                               entityGuid
                                                                                                   ? true
                                                                                                   : false;
                                                                                    });
                if (approverToRemove != null)
                {
                    // Count is read before Remove, so it is the current last position.
                    UpdateApproverSequence(approverToRemove.Sequence, CurrentApprovalCycle.Approvers.Count,
                                           CurrentApprovalCycle.Approvers);
                    CurrentApprovalCycle.Approvers.Remove(approverToRemove);
                    // Collected rather than removed here, because removing from SelectedValues
                    // inside this loop would change the collection being enumerated.
                    namesToRemove.Add(guid);

                    // Dropping the entity from the picker's pre-selected lists lets it be picked
                    // and added again.
                    if (approverToRemove.Entity is SupportRepresentative && uxSelectApprovers.PreSelectedReps.Contains(approverToRemove.Entity as SupportRepresentative))
                    {
                        uxSelectApprovers.PreSelectedReps.Remove(approverToRemove.Entity as SupportRepresentative);
                    }
                    else if (approverToRemove.Entity is Customer && uxSelectApprovers.PreSelectedCustomers.Contains(approverToRemove.Entity as Customer))
                    {
                        uxSelectApprovers.PreSelectedCustomers.Remove(approverToRemove.Entity as Customer);
                    }
                }                
            }

            foreach (string name in namesToRemove)
            {
                uxGridView_Approvers.RowSelector.SelectedValues.Remove(name);
            }

            // Rebinding pulls the changed list back through the ObjectDataSource.
            uxGridView_Approvers.DataBind();            
        }

        /// <summary>
        /// Swaps the approver grid and standard buttons for the picker and its add/cancel buttons;
        /// the search text is reset each time the picker opens.
        /// </summary>
        protected void uxLinkButton_ShowAddApprovers_Click(object sender, EventArgs e)
        {
            uxPlaceHolder_ApproversGrid.Visible = false;
            uxPlaceHolder_AddApprovers.Visible = true;
            uxSelectApprovers.ResetSearchString();
            uxPanel_AddApproverButtons.Visible = true;
            uxPanel_StandardButtons.Visible = false;
        }

        /// <summary>
        /// Appends each picked rep, then each picked customer, skipping any that Approvers.Contains
        /// reports as present. Each new approver gets Count + 1, so with three approvers the next
        /// becomes 4 and the one after 5; reps therefore take the lower numbers within one batch.
        /// </summary>
        protected void uxButton_AddApporvers_Click(object sender, EventArgs e)
        {
            Approver newApprover;

            foreach (SupportRepresentative rep in uxSelectApprovers.SelectedReps)
            {
                 newApprover = new Approver(rep);

                if (!CurrentApprovalCycle.Approvers.Contains(newApprover))
                {
                    // DisplayName feeds the grid, and Guid is what the remove handler matches on
                    // through EntityGuid.
                    rep.LoadSpan.DisplayName.Load = true;
                    rep.LoadSpan.Guid.Load = true;

                    newApprover.Sequence = CurrentApprovalCycle.Approvers.Count + 1;

                    CurrentApprovalCycle.Approvers.Add(newApprover);
                    // A new rep built from the identifier is recorded as pre-selected so the
                    // picker marks it as already chosen.
                    uxSelectApprovers.PreSelectedReps.Add(new SupportRepresentative(newApprover.Entity.Identifier));
                }
            }

            foreach (Customer cust in uxSelectApprovers.SelectedCustomers)
            {
                newApprover = new Approver(cust);

                if (!CurrentApprovalCycle.Approvers.Contains(newApprover))
                {
                    cust.LoadSpan.DisplayName.Load = true;
                    cust.LoadSpan.Guid.Load = true;

                    newApprover.Sequence = CurrentApprovalCycle.Approvers.Count + 1;

                    CurrentApprovalCycle.Approvers.Add(newApprover);
                    uxSelectApprovers.PreSelectedCustomers.Add(new Customer(newApprover.Entity.Identifier));
                }
            }
            // The picker's selection is cleared and the grid view restored, so the next visit to
            // the picker starts empty.
            uxSelectApprovers.ClearSelectedCustomersAndReps();
            uxPlaceHolder_AddApprovers.Visible = false;
            uxPlaceHolder_ApproversGrid.Visible = true;
            uxPanel_AddApproverButtons.Visible = false;
            uxPanel_StandardButtons.Visible = true;

            uxGridView_Approvers.DataBind();
        }

        /// <summary>
        /// Discards the picker selection and returns to the grid without touching the approver
        /// list.
        /// </summary>
        protected void uxButton_CancelAddApporvers_Click(object sender, EventArgs e)
        {
            uxSelectApprovers.ClearSelectedCustomersAndReps();
            uxPlaceHolder_AddApprovers.Visible = false;
            uxPlaceHolder_ApproversGrid.Visible = true;
            uxPanel_AddApproverButtons.Visible = false;
            uxPanel_StandardButtons.Visible = true;
        }

        /// <summary>
        /// The drop-down sits in a grid row; UpdateRow with false skips validation and raises
        /// RowUpdating for that row, which carries the old and new Sequence values.
        /// </summary>
        protected void uxDropDownList_Order_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridViewRow row = (sender as DropDownList).NamingContainer as GridViewRow;

            uxGridView_Approvers.UpdateRow(row.RowIndex, false);
        }

        protected void uxGridView_Approvers_RowCreated(Object sender, GridViewRowEventArgs e)
        {
            // Only display-mode data rows are adjusted; header, footer and edit rows keep their
            // template defaults.
            if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) == 0)
            {
                Label label = e.Row.FindControl("uxLabel_NameItemTemplate") as Label;
                LinkButton selectLink = e.Row.FindControl("uxLinkButton_NameItemTemplate_SelectCommand") as LinkButton;

                // Serial cycles show the name as a select link and concurrent cycles as plain
                // text; exactly one of the two controls is visible.
                if (CurrentApprovalCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Serial)
                {
                    selectLink.Visible = true;
                    label.Visible = false;
                }
                else
                {
                    label.Visible = true;
                    selectLink.Visible = false;
                }

            }
        }

        protected void uxObjectDataSource_Approvers_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Hands the session-held list to the static Select method as its approvers argument,
            // so the grid binds to the same objects the handlers edit.
            e.InputParameters.Add("approvers", CurrentApprovalCycle.Approvers);
        }

        protected void uxGridView_Approvers_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // Both values come from the grid as strings and must parse as integers.
            int oldSequence = int.Parse(e.OldValues["Sequence"].ToString());
            int newSequence = int.Parse(e.NewValues["Sequence"].ToString());

            UpdateApproverSequence(oldSequence, newSequence, CurrentApprovalCycle.Approvers);

            GridView gridView = sender as GridView;
            // When the grid is sorted by Sequence, sorting again with the same expression and
            // direction shows the new order at once.
            if (gridView.SortExpression.Contains("Sequence"))
            {
                gridView.Sort(gridView.SortExpression, gridView.SortDirection);
            }
        }

        #endregion

        #region ObjectDataSource Methods

        /// <summary>
        /// Sorts the passed list in place and returns that same list, so a grid sort also reorders
        /// the session-held approvers. A null or empty sortExpression leaves the order as it is.
        /// </summary>
        public static EntityList<Approver, ApproverLoadSpan> Select(
            EntityList<Approver, ApproverLoadSpan> approvers, string sortExpression)
        {
            if (!(sortExpression == null || sortExpression == String.Empty))
            {
                approvers.Sort(sortExpression);
            }

            return approvers;
        }

        public static void Update(int sequence)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets up the first view from the cycle's notification order type. Concurrent cycles show
        /// the verdict counts, hide the second grid column and sort by name. Serial cycles hide the
        /// counts, enlarge the approver area to 350px and the picker to 300px, and sort by
        /// Sequence.
        /// </summary>
        private void HandleInitialLoad()
        {
            uxLabel_ApprovalTypeValue.Text = CurrentApprovalCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Concurrent ? "Concurrent" : "Serial";

            if (CurrentApprovalCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Concurrent)
            {
                uxTableRow_ConcurrentCounts.Visible = true;
                uxGridView_Approvers.Columns[1].Visible = false;
                uxGridView_Approvers.InitialSortExpression = "EntityDisplayName";
                uxGridView_Approvers.InitialSortDirection = SortDirection.Ascending;

                uxLabel_FinalApprovalCountValue.Text = CurrentApprovalCycle.NumberOfVerdictsToApprove.ToString();
                uxLabel_FinalDeclineCountValue.Text = CurrentApprovalCycle.NumberOfVerdictsToDecline.ToString();
            }
            else
            {
                uxTableRow_ConcurrentCounts.Visible = false;
                approversDiv.Style[HtmlTextWriterStyle.Height] = "350px";
                uxSelectApprovers.Height = new Unit(300, UnitType.Pixel);
                uxGridView_Approvers.InitialSortExpression = "Sequence";
                uxGridView_Approvers.InitialSortDirection = SortDirection.Ascending;
            }

            // Seeds the picker with every existing approver, each as a fresh rep or customer built
            // from the entity's Identifier, so they show as already chosen.
            foreach (Approver approver in CurrentApprovalCycle.Approvers)
            {
                if (approver.Entity is SupportRepresentative)
                {
                    uxSelectApprovers.PreSelectedReps.Add(new SupportRepresentative(approver.Entity.Identifier));
                }
                else if (approver.Entity is Customer)
                {
                    uxSelectApprovers.PreSelectedCustomers.Add(new Customer(approver.Entity.Identifier));
                }
            }
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure, which registers an alert or
        /// client prompt and returns false. Concurrent cycles need at least two approvers and two
        /// verdict counts that are each from 1 up to the approver count. For example, 3 approvers
        /// with approve 2 and decline 3 pass, but approve 4 or decline 0 fail. Serial cycles need
        /// at least one approver.
        /// </summary>
        private bool PageIsValid()
        {
            int approvers = CurrentApprovalCycle.Approvers.Count;
            int approveCount, declineCount;

            if (CurrentApprovalCycle.NotificationOrderType == ApprovalCycleNotificationOrderType.Concurrent)
            {
                approveCount = CurrentApprovalCycle.NumberOfVerdictsToApprove;
                declineCount = CurrentApprovalCycle.NumberOfVerdictsToDecline;

                if (approvers <= 1)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "ConcurrentApproverCountValidation",
                        "alert('At least two approvers must be selected for a concurrent approval cycle.');", true);
                    return false;
                }

                if (approveCount == 0 || declineCount == 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "VerdictCountValidation",
                        "alert('The number of verdicts required for Final Approval\\r\\nand Final Decline must be greater than zero.');", true);
                    return false;
                }

                if (approveCount > approvers)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "FinalApprovalCountValidation",
                        "alert('The number of verdicts required for Final Approval cannot\\r\\nbe greater than the number of approvers.');", true);
                    return false;
                }

                if (declineCount > approvers)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "FinalDeclineCountValidation",
                        "alert('The number of verdicts required for Final Decline cannot\\r\\nbe greater than the number of approvers.');", true);
                    return false;
                }

            }
            else
            {
                if (approvers <= 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "SerialApproverCountValidation",
                        "alert('At least one approver must be selected.');", true);
                    return false;
                }
            }

            //:NOTE: Disabled EUD validation
            bool okayToSaveWithDisabledEud;
            // TryParse leaves false when the hidden field is empty or not a boolean, so a missing
            // answer counts as not confirmed.
            bool.TryParse(this.uxHiddenField_IsDisabledEudOk.Value, out okayToSaveWithDisabledEud);
            // With EUD globally disabled and no confirmation, any customer approver stops the save
            // and calls the client function IsDisabledEudOk instead.
            if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.EUDEnabled && !okayToSaveWithDisabledEud)
            {
                foreach (Approver approver in CurrentApprovalCycle.Approvers)
                {
                    if (approver.Entity is Customer)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "DisabledEudValidation", "IsDisabledEudOk();", true);
                        return false;
                    }
                }
            }

            //:NOTE: EUD granting access
            if (CurrentApprovalCycle.Approvers.LoadSpan.State == LoadSpanState.Loaded)
            {
                // This check runs only while the approver list's load span is in the Loaded state;
                // UpdateApproverSequence sets that state.
                bool okayToGrantEudAccess;
                bool.TryParse(this.uxHiddenField_IsEudAccesGrantOk.Value, out okayToGrantEudAccess);

                if (!okayToGrantEudAccess)
                {
                    // Collects the names of customer approvers not approved to access EUD; if
                    // there are any, ConfirmEudAccessGrant receives them as one string and the
                    // save stops.
                    Customer currentCustomer = null;
                    StringBuilder sb = new StringBuilder();

                    foreach (Approver approver in CurrentApprovalCycle.Approvers)
                    {
                        if (approver.Entity is Customer)
                        {
                            currentCustomer = approver.Entity as Customer;
                            // Both properties are flagged to load before they are read below.
                            currentCustomer.LoadSpan.DisplayName.Load = true;
                            currentCustomer.LoadSpan.ApprovedToAccessEUD.Load = true;

                            if (!currentCustomer.ApprovedToAccessEUD)
                            {
                                // The C# literal "\\r\\n" emits backslash escapes, which become a
                                // line break once inside the JavaScript string; the name itself is
                                // encoded so quotes cannot end that string.
                                sb.AppendFormat("{0}\\r\\n", HttpUtility.JavaScriptStringEncode(currentCustomer.DisplayName));
                            }
                        }
                    }

                    if (sb.Length > 0)
                    {
                        sb.Insert(0, "ConfirmEudAccessGrant('");
                        sb.Append("');");

                        ScriptManager.RegisterStartupScript(this, this.GetType(), "GrantEudAccessWarning", sb.ToString(), true);
                        return false;
                    }
                }
            }

            // Every custom rule passed, so the page validators decide.
            return this.Page.IsValid;
        }

        /// <summary>
        /// Builds a new cycle from the current one. Approvers are merged into a new list, and each
        /// status reference is rebuilt from its Identifier alone. Name, order type, verdict counts,
        /// notify targets and reminder settings are copied. IsAdHoc and PendingDeletion are set
        /// true.
        /// </summary>
        private ApprovalCycle CreateCopyOfCurrentApprovalCycle()
        {

            ApprovalCycle newCycle = new ApprovalCycle();

            newCycle.Approvers = new EntityList<Approver, ApproverLoadSpan>();
            newCycle.Approvers.Merge(CurrentApprovalCycle.Approvers);

            newCycle.CanceledChangeStatus = new ChangeStatus(CurrentApprovalCycle.CanceledChangeStatus.Identifier);
            newCycle.CanceledPurchaseStatus = new PurchaseStatus(CurrentApprovalCycle.CanceledPurchaseStatus.Identifier);
            newCycle.CanceledStatus = new IncidentStatus(CurrentApprovalCycle.CanceledStatus.Identifier);
            // Placeholder 3 is the newline, so the result is the old description, a blank line,
            // then a note naming the source cycle and the current support rep.
            newCycle.Description = String.Format("{0}{3}{3}Created from the {1} approval cycle for use with custom approvers by {2}",
                CurrentApprovalCycle.Description,
                CurrentApprovalCycle.Name,
                CurrentRepProxyService.SupportRepresentative.DisplayName,
                Environment.NewLine);
            newCycle.FinalApprovalChangeStatus = new ChangeStatus(CurrentApprovalCycle.FinalApprovalChangeStatus.Identifier);
            newCycle.FinalApprovalPurchaseStatus = new PurchaseStatus(CurrentApprovalCycle.FinalApprovalPurchaseStatus.Identifier);
            newCycle.FinalApprovalStatus = new IncidentStatus(CurrentApprovalCycle.FinalApprovalStatus.Identifier);
            newCycle.FinalDeclineChangeStatus = new ChangeStatus(CurrentApprovalCycle.FinalDeclineChangeStatus.Identifier);
            newCycle.FinalDeclinePurchaseStatus = new PurchaseStatus(CurrentApprovalCycle.FinalDeclinePurchaseStatus.Identifier);
            newCycle.FinalDeclineStatus = new IncidentStatus(CurrentApprovalCycle.FinalDeclineStatus.Identifier);
            newCycle.InitialChangeStatus = new ChangeStatus(CurrentApprovalCycle.InitialChangeStatus.Identifier);
            newCycle.InitialPurchaseStatus = new PurchaseStatus(CurrentApprovalCycle.InitialPurchaseStatus.Identifier);
            newCycle.InitialStatus = new IncidentStatus(CurrentApprovalCycle.InitialStatus.Identifier);
            newCycle.IsAdHoc = true;
            newCycle.Name = CurrentApprovalCycle.Name;
            newCycle.NotificationOrderType = CurrentApprovalCycle.NotificationOrderType;
            newCycle.NumberOfVerdictsToApprove = CurrentApprovalCycle.NumberOfVerdictsToApprove;
            newCycle.NumberOfVerdictsToDecline = CurrentApprovalCycle.NumberOfVerdictsToDecline;
            newCycle.PendingDeletion = true;
            newCycle.WhoToNotifyOnCanceled = CurrentApprovalCycle.WhoToNotifyOnCanceled;
            newCycle.WhoToNotifyOnCommentAdded = CurrentApprovalCycle.WhoToNotifyOnCommentAdded;
            newCycle.WhoToNotifyOnFinalApproval = CurrentApprovalCycle.WhoToNotifyOnFinalApproval;
            newCycle.WhoToNotifyOnFinalDecline = CurrentApprovalCycle.WhoToNotifyOnFinalDecline;
            newCycle.WhoToNotifyOnInitiated = CurrentApprovalCycle.WhoToNotifyOnInitiated;
            newCycle.WhoToNotifyOnRequest = CurrentApprovalCycle.WhoToNotifyOnRequest;
            newCycle.WhoToNotifyOnRequestApproved = CurrentApprovalCycle.WhoToNotifyOnRequestApproved;
            newCycle.WhoToNotifyOnRequestDeclined = CurrentApprovalCycle.WhoToNotifyOnRequestDeclined;
            
            newCycle.RemindersEnabled = CurrentApprovalCycle.RemindersEnabled;
            newCycle.SendRemindersThreshold = CurrentApprovalCycle.SendRemindersThreshold;
            newCycle.MaxNumberOfReminders = CurrentApprovalCycle.MaxNumberOfReminders;

            return newCycle;
        }

        #endregion

        #region Approver Ordering

        /// <summary>
        /// Moves the approver at oldSequence to newSequence and shifts the ones in between one step
        /// the other way, keeping 1..n numbering intact. For example, with 1..5, moving 2 to 4
        /// makes it 4 and turns 3,4 into 2,3; moving 4 to 2 makes it 2 and turns 2,3 into 3,4.
        /// Equal values change nothing.
        /// </summary>
        public static void UpdateApproverSequence(int oldSequence, int newSequence, EntityList<Approver, ApproverLoadSpan> approvers)
        {
            if (newSequence != oldSequence)
            {
                // The list's load span is marked Loaded before any change; PageIsValid's EUD grant
                // check runs only in that state.
                approvers.LoadSpan.SetState(LoadSpanState.Loaded);

                foreach (Approver currentApprover in approvers)
                {
                    // Every approver whose sequence equals oldSequence is given newSequence.
                    if (currentApprover.Sequence == oldSequence)
                    {
                        currentApprover.Sequence = newSequence;
                    }
                    else if (newSequence > oldSequence)
                    {
                        // Moving down the list: approvers above the old slot, up to and including
                        // the target, shift up one place.
                        if (currentApprover.Sequence <= newSequence && currentApprover.Sequence > oldSequence)
                        {
                            currentApprover.Sequence -= 1;
                        }
                    }
                    else // newSequence < oldSequence
                    {
                        // Moving up the list: approvers from the target up to but not including
                        // the old slot shift down one place.
                        if (currentApprover.Sequence >= newSequence && currentApprover.Sequence < oldSequence)
                        {
                            currentApprover.Sequence += 1;
                        }
                    }
                }
            }
        }

        #endregion

    }

}
