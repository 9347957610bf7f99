/*
 * Records a work-history note against an incident, problem, change, purchase or configuration
 * item, and can also charge the time worked to a purchase line item or a service contract.
 * Page_Load rebuilds the page state on every request from the query string and the hidden
 * history-type field, points the associated-purchases viewer at the parent entity, and decides
 * whether the service-contract row appears. btnOK_Click branches on the history type. It saves the
 * note along with any audit, notification, line-item and contract records, then either registers
 * script that refreshes the opener and closes the window, or switches the dialog to the matching
 * customer-note type so the user can submit a second time. UpdateUI lays out the panels for the
 * current type, and the dropdown and link handlers keep the product and line-item choices mutually
 * exclusive.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    /// <summary>
    /// The private fields below do not survive a postback, so every request refills them in
    /// Page_Load from the query string and the hidden fields. ASP.NET raises Page_Load before
    /// control events, so btnOK_Click and the dropdown handlers can rely on m_strHistoryType and
    /// the entity IDs already being set when they run.
    /// </summary>
    public class AddWorkHistoryNote : LicensedPageBase
    {
        #region Controls

        /// <summary>
        /// Read only when an existing incident entry is being edited, and its text must then parse
        /// as a DateTime or the save throws before anything is written.
        /// </summary>
        protected TextBox txtDateCreated;
        protected HtmlForm frmAddHistoryNote;
        protected ScriptManager uxScriptManager;
        protected Panel uxPanel_MainEntry;
        protected Label lblHistoryType;
        protected RadSpell uxRadSpell_HistoryNote;
        /// <summary>
        /// UpdateUI shows this row only for the three customer history types (CUST, PURCHASE_CUST
        /// and CHANGE_CUST) and hides it for every other type.
        /// </summary>
        protected HtmlTableRow trEditCustHistory;
        protected TextBox txtHistoryNote;
        /// <summary>
        /// Hidden for the customer types and for configuration items. The save branches record time
        /// only when at least one of its two boxes holds non-blank text.
        /// </summary>
        protected Panel pnlTimeWorked;
        protected TextBox txtTimeWorkedHr;
        protected TextBox txtTimeWorkedMin;
        /// <summary>
        /// Page_Load recomputes this row's Visible flag on every request. The change and incident
        /// save branches test that same flag, together with the checkbox, before charging time to a
        /// service contract, so the flag acts as the gate for contract charging.
        /// </summary>
        protected HtmlTableRow uxTableRow_ApplyToServiceContract;
        protected Label uxLabel_ApplyToServiceContract;
        protected CheckBox uxCheckBox_ApplyToServiceContract;
        protected Panel uxPanel_AssociatedPurchases;
        /// <summary>
        /// Page_Load gives this viewer the parent entity's type, ID and number. Its
        /// SelectedPurchase is the purchase that HandleLineItemAdd charges, and its selection
        /// change reloads the line-item list.
        /// </summary>
        protected AssociatedPurchasesViewer uxAssociatedPurchasesViewer;
        protected UpdatePanel uxUpdatePanel_AddLineItem;
        protected Panel uxPanel_AddLineItem;
        /// <summary>
        /// Holds the current rep's vendor products after a placeholder whose value is "0". A
        /// selected value of 0 means no new line item is created, so every reader of this list
        /// tests for non-zero before acting.
        /// </summary>
        protected DropDownList uxDropDownList_Products;
        protected Label uxLabel_CurrencySymbol;
        protected TextBox uxTextBox_Rate;
        /// <summary>
        /// Holds the existing line items of a purchase after a "0" placeholder. When saving, a
        /// non-zero choice here takes precedence over any product choice, and the two selection
        /// handlers reset each other to the placeholder.
        /// </summary>
        protected DropDownList uxDropDownList_LineItems;
        protected Panel uxPanel_AddLineItemLink;
        protected LinkButton uxLinkButton_AddLineItem;
        protected HtmlInputButton btnOk;
        protected HtmlInputButton btnCancel;
        /// <summary>
        /// Carries the history type across postbacks, including the switch to a customer type that
        /// btnOK_Click makes after the first save. That is why a later click runs the customer
        /// branch even though the URL still holds the original type.
        /// </summary>
        protected HtmlInputHidden txtHistoryType;
        /// <summary>
        /// A non-empty value on postback marks the request as an edit of an existing incident
        /// entry. Only the incident branch of the save reads this flag.
        /// </summary>
        protected HtmlInputHidden txtEntryID;
        /// <summary>
        /// Receives the configured work-history time requirement as text on every load, so the
        /// rendered page carries that setting.
        /// </summary>
        protected HtmlInputHidden txtWorkHistoryTimeRequired;
        /// <summary>
        /// Holds bool text. Once it reads "True", the add-line-item link no longer reloads the
        /// product list. Its value must always be text that bool.Parse accepts, because the link
        /// handler parses it with no fallback.
        /// </summary>
        protected HiddenField uxHiddenField_LoadedProducts;

        #endregion Controls

        #region Private Variables

        /// <summary>
        /// The branching key for both the save and the layout. The code compares it against
        /// PROBLEM, CHANGE, REP, CUST, PURCHASE, PURCHASE_CUST, CHANGE_CUST and CONFIGURATION_ITEM,
        /// and any other value falls through to the incident branches.
        /// </summary>
        private string m_strHistoryType;
        private string m_strEntryID;
        /// <summary>
        /// Reset to false on every request and set true only on a postback that carries an entry
        /// ID. When true, the incident save reuses that ID and the original creation date.
        /// </summary>
        private bool m_bolIsEditingEntry;

        //General 
        private string m_strIncidentNumber = string.Empty;
        /// <summary>
        /// RetrieveEntityProperties overwrites this field and the ones below from the query string.
        /// A parameter missing from the URL therefore leaves the field null rather than the empty
        /// initial value, and only an empty value is mapped to 0 by the notification helpers.
        /// </summary>
        private string m_strIncidentID = string.Empty;
        private string m_strAuthorID = string.Empty;
        private string m_strCustomerID = string.Empty;
        private string m_strPreviousRepID = string.Empty;
        /// <summary>
        /// The incident branch of the save writes nothing unless both this value and the incident
        /// number are non-empty.
        /// </summary>
        private string m_strAssigneeID = string.Empty;
        //problems
        private string m_strProblemNumber = string.Empty;
        /// <summary>
        /// Parsed with int.Parse in Page_Load whenever the type is PROBLEM, so a PROBLEM request
        /// must carry a numeric ProblemID.
        /// </summary>
        private string m_strProblemID = string.Empty;
        //Changes
        private string m_strChangeNumber = string.Empty;
        /// <summary>
        /// Parsed in Page_Load for CHANGE requests and again when a change charges a service
        /// contract, so a CHANGE request must carry a numeric ChangeID.
        /// </summary>
        private string m_strChangeID = string.Empty;
        //Purchase
        private string m_strPurchaseNumber = string.Empty;
        /// <summary>
        /// Compared with "0" in UpdateUI and parsed when a new purchase line item is created. The
        /// value 0 means no stored purchase exists yet.
        /// </summary>
        private string m_strPurchaseID = string.Empty;

        /// <summary>
        /// Parsed with no empty check when a configuration item note or its notification is saved.
        /// </summary>
        private string m_strConfigurationItemID = string.Empty;

        #endregion Private Variables

        #region Constants

        /// <summary>
        /// Used by every type that records time, whenever the note text is empty. For example, 150
        /// minutes produces "- Recorded 2 hour(s) and 30 minute(s) of time worked.".
        /// </summary>
        private const string HISTORY_INCIDENT_TIME_WORKED = "- Recorded {0} hour(s) and {1} minute(s) of time worked.";
        /// <summary>
        /// {0} is the vendor product name. The trailing break tag keeps several audit lines apart
        /// when they are rendered as HTML.
        /// </summary>
        private const string PURCHASE_AUDIT_PRODUCT_ADDED = "- Added to Line Items: {0}.<br />";
        /// <summary>
        /// {0} is the line item's product name and {1} is the change description returned by
        /// AuditService.Audit.
        /// </summary>
        private const string PURCHASE_AUDIT_PRODUCT_MODIFIED = "- Line Item {0} modified:<br />{1}";

        #endregion Constants

        #region Event Handlers

        /// <summary>
        /// Responsible for initialization on our page. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Establish page name
            Page.Title = "Add Work History Note - Dialog";

            // Checks if editing existing history note. 
            m_bolIsEditingEntry = false; //default

            // get configs
            this.txtWorkHistoryTimeRequired.Value = SysConfig.Incident.WorkHistory.WorkHistoryTimeRequired.ToString();

            // retrieve information about the rep
            this.RetrieveEntityProperties();

            // Loads the information about the edited History item.
            if (!this.Page.IsPostBack)
            {
                // On the first request the type comes from the URL and is stored in the hidden
                // field. Later requests read it back from that field, so a switch to a customer
                // type made during a save outlasts the URL value.
                this.txtHistoryType.Value = Request.QueryString["HistoryType"];
                this.m_strHistoryType = this.txtHistoryType.Value;
            }
            else
            {
                this.m_strHistoryType = this.txtHistoryType.Value;
                // The entry ID is read only on postback, so a first request is never treated as an
                // edit.
                this.m_strEntryID = this.txtEntryID.Value;
                if (!this.m_strEntryID.Equals(""))
                {
                    m_bolIsEditingEntry = true;
                }
            }

            // if we are in an entity that can have parents, we need to load those parents
            if (m_strHistoryType == "PROBLEM")
            {
                // int.Parse requires the matching ID parameter in the URL whenever the type is
                // PROBLEM, and the same holds for CHANGE and REP below. The customer, purchase and
                // configuration-item types leave the viewer unset.
                this.uxAssociatedPurchasesViewer.EntityType = EntityTypes.Problem;
                this.uxAssociatedPurchasesViewer.EntityId = int.Parse(this.m_strProblemID);
                this.uxAssociatedPurchasesViewer.EntityNumber = this.m_strProblemNumber;
            }
            else if (m_strHistoryType == "CHANGE")
            {
                this.uxAssociatedPurchasesViewer.EntityType = EntityTypes.Change;
                this.uxAssociatedPurchasesViewer.EntityId = int.Parse(this.m_strChangeID);
                this.uxAssociatedPurchasesViewer.EntityNumber = this.m_strChangeNumber;
            }
            else if (m_strHistoryType == "REP")
            {
                this.uxAssociatedPurchasesViewer.EntityType = EntityTypes.Incident;
                this.uxAssociatedPurchasesViewer.EntityId = int.Parse(this.m_strIncidentID);
                this.uxAssociatedPurchasesViewer.EntityNumber = this.m_strIncidentNumber;
            }

            // Updates the user interface according to the entry type. 
            if (!this.Page.IsPostBack)
            {
                // Runs only on the first request. On postbacks the panels keep the visibility
                // stored in view state, except where a handler calls UpdateUI itself after
                // switching the history type.
                this.UpdateUI();
                // Takes the symbol from the current thread's culture, for example "$" under en-US,
                // so it matches the culture that decimal.Parse later uses to read the rate box.
                this.uxLabel_CurrencySymbol.Text = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencySymbol;
            }

            // check if in service contract story check to see if this needs service contract stuff
            if (m_strHistoryType == "CHANGE" || m_strHistoryType == "REP")
            {
                // Stays 0 when the URL has no ServiceContractIdentifier, and a 0 keeps the row
                // hidden. A non-numeric value makes Int32.Parse throw.
                int sContractId = 0;
                // get the service contract id associated with the incident or change id
                if (!string.IsNullOrEmpty(Request.QueryString["ServiceContractIdentifier"])){ sContractId = Int32.Parse(Request.QueryString["ServiceContractIdentifier"]);}
                // Both the global switch and the per-type switch must be on. For example, a REP
                // note with UseServiceContracts on but UseWithIncidents off leaves
                // allowServiceContracts false, whatever the contract ID.
                bool allowServiceContracts = SysConfig.Global.UseServiceContracts && (m_strHistoryType == "REP" ? SysConfig.ServiceContract.UseWithIncidents : SysConfig.ServiceContract.UseWithChanges);
                if (allowServiceContracts && sContractId > 0)
                {
                    // Only the contract type and the duration count flags are loaded. The row
                    // becomes visible only when the type is neither Duration nor Null and the
                    // DurationCountType flags include the Hours bit; any other contract hides it.
                    ServiceContractLoadSpan loadSpan = new ServiceContractLoadSpan();
                    loadSpan.ContractType.Load = true;
                    loadSpan.DurationCountType.Load = true;
                    var sContract = ServiceContractService.Get(sContractId, loadSpan);
                    // we only want to show this if it is a duration contract
                    if (sContract.ContractType != ServiceContractType.Duration &&
                        sContract.ContractType != ServiceContractType.Null &&
                        ((DurationCountType.Hours & sContract.DurationCountType) > 0))
                    {
                        // If there is a service contract id and this is a duration contract turn on.
                        this.uxTableRow_ApplyToServiceContract.Visible = true;
                    }
                    else
                    {
                        this.uxTableRow_ApplyToServiceContract.Visible = false;
                    }
                }
                else
                {
                    this.uxTableRow_ApplyToServiceContract.Visible = false;
                }
            }
            else
            {
                // Every type other than CHANGE and REP hides the row, so the customer types never
                // show the contract option after a switch.
                this.uxTableRow_ApplyToServiceContract.Visible = false;
            }
        }

        /// <summary>
        /// Responsible for the handling of the ok button click event.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="e"></param>
        protected void btnOK_Click(Object Source, System.EventArgs e)
        {
            // Read once up front, but only the incident branch uses it, to decide whether a
            // customer copy follows the rep note.
            CustWorkHistoryConfig custWorkHistoryConfig = SysConfig.Incident.CustWorkHistory;
            // These two locals decide the response. Whatever script the chosen branch builds is
            // registered at the end, with self.close() appended only when bolShouldClose is true.
            // A branch that leaves it false keeps the dialog open so the user can work on a
            // customer note.
            bool bolShouldClose = false;
            string strJavascript = string.Empty;

            // Determine which type of work history record to save.
            if(m_strHistoryType == "PROBLEM")
            {
                //Create new WorkHistory object.
                ProblemWorkHistory workHistory = new ProblemWorkHistory();

                // set the required client script
                strJavascript = "parent.opener.WorkItem.refreshHistory();";

                // Only angle brackets become entities before trimming; for example, "<b>hi</b> "
                // becomes "&lt;b&gt;hi&lt;/b&gt;". Every branch applies the same conversion to the
                // note text.
                workHistory.Entry = this.txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                workHistory.CreatedDate = System.DateTime.Now;
                workHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                workHistory.ProblemNumber = m_strProblemNumber;

                //time worked
                if (this.txtTimeWorkedHr.Text.Trim() != "" || this.txtTimeWorkedMin.Text.Trim() != "")
                {
                    // GetTimeWorkedInMinutes totals both boxes. With 2 hours and 30 minutes
                    // entered, TimeWorked is 150, which gives "2" and "30" here, because integer
                    // division drops the remainder.
                    workHistory.TimeWorked = this.GetTimeWorkedInMinutes();
                    var strHours = (workHistory.TimeWorked / 60).ToString();
                    var strMinutes = (workHistory.TimeWorked % 60).ToString();
                    // A note left empty but with time entered is replaced by the time-worked
                    // sentence, so the record below still has text and is saved.
                    if (workHistory.Entry == "")
                    {
                        workHistory.Entry = string.Format(HISTORY_INCIDENT_TIME_WORKED, strHours, strMinutes);
                    }
                    // Receives the hours and minutes as text and rebuilds 150 minutes from "2" and
                    // "30". It also receives the final entry text, which it appends to the line
                    // item's comments.
                    this.HandleLineItemAdd(strHours, strMinutes, workHistory.Entry);
                }

                // A note with no text and no time is not saved, and the blank check repeats the
                // Trim already applied above.
                if (workHistory.Entry.Trim().Length > 0)
                {
                    ProblemWorkHistoryService.Save(workHistory);
                }
                // The notification is queued whether or not the note was saved.
                this.PlaceNotificationsInQueue(ProblemNotificationEvent.WorkHistoryNote, workHistory);
                bolShouldClose = true;
            }
            else if(m_strHistoryType == "CHANGE")

                //Create new WorkHistory object.
            {
                // The CHANGE branch follows the PROBLEM pattern and adds an audit record plus
                // optional service-contract charging and a customer copy of the note.
                ChangeWorkHistory workHistory = new ChangeWorkHistory();
                workHistory.Entry = this.txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                workHistory.CreatedDate = System.DateTime.Now;
                workHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                workHistory.ChangeNumber = this.m_strChangeNumber;

                // The Entry of this audit record is filled only when time is charged to a service
                // contract. The blank check further down decides whether the record is saved.
                var changeAuditHistory = new ChangeAuditHistory();
                changeAuditHistory.CreatedDate = System.DateTime.Now;
                changeAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                changeAuditHistory.ChangeNumber = this.m_strChangeNumber;
                //time worked
                if (this.txtTimeWorkedHr.Text.Trim() != "" || this.txtTimeWorkedMin.Text.Trim() != "")
                {
                    workHistory.TimeWorked = this.GetTimeWorkedInMinutes();
                    // Truncating an int quotient changes nothing: 150 / 60 is already 2, so the
                    // result matches the other branches.
                    var strHours = ((int)Math.Truncate((double)(workHistory.TimeWorked / 60))).ToString();
                    var strMinutes = (workHistory.TimeWorked % 60).ToString();
                    if (workHistory.Entry == "")
                        workHistory.Entry = string.Format(HISTORY_INCIDENT_TIME_WORKED, strHours, strMinutes);

                    this.HandleLineItemAdd(strHours, strMinutes, workHistory.Entry);

                    // check if in service contract story check to see if this needs service contract stuff
                    if (this.uxTableRow_ApplyToServiceContract.Visible && this.uxCheckBox_ApplyToServiceContract.Checked)
                    {
                        // load up the rules
                        ServiceContractLoadSpan loadSpan = new ServiceContractLoadSpan();
                        loadSpan.UsedCount.Load = true;
                        loadSpan.ModifiedBy.Load = true;
                        loadSpan.ModifiedDate.Load = true;
                        loadSpan.Author.Load = true;
                        loadSpan.Name.Load = true;
                        // The contract ID is read again from the query string. Page_Load made the
                        // row visible only when that ID was positive, so this parse sees the same
                        // number.
                        var serviceContract = ServiceContractService.Get(Int32.Parse(Request.QueryString["ServiceContractIdentifier"]), loadSpan);

                        // update the totals
                        serviceContract.UsedCount += workHistory.TimeWorked;
                        // UsedCount has just been increased by the minutes worked, for example by
                        // 150 for 2 hours 30 minutes. The modification stamp then records the
                        // current rep and time.
                        serviceContract.ModifiedDate = System.DateTime.Now;
                        serviceContract.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        ServiceContractService.Save(serviceContract);
                        // send out the notifications
                        ServiceContractNotification scNotify = new ServiceContractNotification();
                        scNotify.Author = new SupportRepresentative(serviceContract.Author.Identifier);
                        scNotify.DateCreated = System.DateTime.Now;
                        scNotify.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        scNotify.ServiceContract = new ServiceContract(serviceContract.Identifier);
                        scNotify.ServiceContractEvent = ServiceContractNotificationEvent.ContractDecremented;
                        // The message is the numeric value of EntityTypes.Change, a colon, and the
                        // change ID taken from the URL.
                        scNotify.Message = String.Format("{0}:{1}", ((long)EntityTypes.Change).ToString(), this.m_strChangeID);
                        scNotify.Guid = Guid.NewGuid();
                        ServiceContractNotificationService.Save(scNotify);

                        // add the audit entries
                        var change = new Change(Int32.Parse(this.m_strChangeID));
                        change.Number = this.m_strChangeNumber;
                        var serviceContractAuditHistory = new ServiceContractAuditHistory();
                        serviceContractAuditHistory.CreatedDate = System.DateTime.Now;
                        // GetTimeWorkedInMinutes is called again. It reads the same two boxes, so
                        // it returns the same total that was added to UsedCount.
                        serviceContractAuditHistory.Entry = ServiceContractAuditHistoryService.AuditServiceContractTimeUsed(change, this.GetTimeWorkedInMinutes());
                        serviceContractAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        serviceContractAuditHistory.ServiceContract = new ServiceContract(serviceContract.Identifier);
                        ServiceContractAuditHistoryService.Save(serviceContractAuditHistory);

                        // This is the only place in the CHANGE branch that gives the change audit
                        // record text, which is what later lets that record be saved.
                        changeAuditHistory.Entry = ServiceContractAuditHistoryService.AuditWorkItemTimeUsed(serviceContract, this.GetTimeWorkedInMinutes());
                    }
                    // Hides the contract row in this response now that the time has been handled.
                    // Page_Load also hides it for CHANGE_CUST, so a follow-up customer submission
                    // never charges the contract.
                    this.uxTableRow_ApplyToServiceContract.Visible = false;
                }
                if (workHistory.Entry.Trim().Length > 0)
                {
                    ChangeWorkHistoryService.Save(workHistory);
                }
                if (changeAuditHistory.Entry.Trim().Length > 0)
                {
                    ChangeAuditHistoryService.Save(changeAuditHistory);
                }
                // The rep-note notification is queued even when the note was empty and not saved.
                this.PlaceNotificationsInQueue(ChangeNotificationEvent.WorkHistory, workHistory);
                // Create the change cust. if the configuration is set
                if (SysConfig.Change.IncludeCustomerWorkHistory)
                {
                    // The configured post method is cast to int and compared with the
                    // CustomerWorkHistoryPostMethod constants. Any value that matches neither
                    // named case takes the default branch.
                    switch ((int)SysConfig.Change.IncludeWorkHistoryNotes)
                    {
                        // Copies the saved rep note straight into the customer history and closes
                        // the dialog. No refresh script is set in this case, so only self.close()
                        // is registered.
                        case CustomerWorkHistoryPostMethod.Automatically: //Also2Notes
                            var workHistory2 = new ChangeCustomerWorkHistory();
                            workHistory2.Entry = workHistory.Entry;
                            workHistory2.CreatedDate = System.DateTime.Now;
                            workHistory2.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            workHistory2.ChangeNumber = this.m_strChangeNumber;
                            if (workHistory.Entry.Trim().Length > 0)
                            {
                                ChangeCustomerWorkHistoryService.Save(workHistory2);
                                this.PlaceNotificationsInQueue(ChangeNotificationEvent.CustomerWorkHistory, workHistory2);
                            }
                            bolShouldClose = true;
                            break;

                        // Switches the dialog to CHANGE_CUST but keeps the note text, so the user
                        // can review it. The next OK click then runs the CHANGE_CUST branch, and
                        // the dialog stays open until then.
                        case CustomerWorkHistoryPostMethod.WithReview: //RevertButton
                            this.txtHistoryType.Value = "CHANGE_CUST";
                            m_strHistoryType = "CHANGE_CUST";
                            this.UpdateUI();
                            break;

                        // Switches to CHANGE_CUST with an empty note box, so the user writes a
                        // separate customer note that the next OK click saves.
                        default: //RemainOpen
                            this.txtHistoryType.Value = "CHANGE_CUST";
                            m_strHistoryType = "CHANGE_CUST";
                            this.txtHistoryNote.Text = "";
                            this.UpdateUI();
                            break;
                    }
                }
                else
                {
                    //refresh the work item. 
                    strJavascript = "parent.opener.WorkItem.refreshHistory();";
                    // With customer history turned off, the opener's history is refreshed and the
                    // dialog closes straight away.
                    bolShouldClose = true;
                }
            }
            else if (m_strHistoryType == "PURCHASE_CUST")
            {
                // A customer note on a purchase has no time, line-item or notification handling;
                // only non-blank text is saved before the dialog closes.
                var workHistory = new PurchaseCustomerWorkHistory();

                // set the script
                strJavascript = "parent.opener.WorkItem.refreshHistory();";

                workHistory.Entry = txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                workHistory.CreatedDate = System.DateTime.Now;
                workHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                workHistory.PurchaseNumber = m_strPurchaseNumber;
                if (workHistory.Entry.Trim().Length > 0)
                {
                    PurchaseCustomerWorkHistoryService.Save(workHistory);
                }
                bolShouldClose = true;
            }
            else if (m_strHistoryType == "CHANGE_CUST")
            {
                //Create new WorkHistory object.
                ChangeCustomerWorkHistory workHistory = new ChangeCustomerWorkHistory();

                // set the required client script
                strJavascript = "parent.opener.WorkItem.refreshHistory();";

                // The change customer branch also handles the second submission after a CHANGE
                // save has switched the type. Both the save and the notification happen only for
                // non-blank text.
                workHistory.Entry = this.txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                workHistory.CreatedDate = System.DateTime.Now;
                workHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                workHistory.ChangeNumber = this.m_strChangeNumber;
                
                if (workHistory.Entry.Trim().Length > 0)
                {
                    ChangeCustomerWorkHistoryService.Save(workHistory);
                    this.PlaceNotificationsInQueue(ChangeNotificationEvent.CustomerWorkHistory, workHistory);
                }
                bolShouldClose = true;
            }
            // Purchasing will prepopulate the purchase number. 
            else if (m_strHistoryType == "PURCHASE")
            {
                //Create new WorkHistory object.
                var workHistory = new PurchaseWorkHistory();
                // The purchase branch charges time to a line item of this purchase itself, using
                // the purchase ID and number from the URL rather than the associated-purchases
                // viewer.
                workHistory.Entry = txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                workHistory.CreatedDate = System.DateTime.Now;
                workHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                workHistory.PurchaseNumber = m_strPurchaseNumber;
                //time worked
                if (this.txtTimeWorkedHr.Text.Trim() != "" || this.txtTimeWorkedMin.Text.Trim() != "")
                {
                    workHistory.TimeWorked = this.GetTimeWorkedInMinutes();
                    var strHours = (workHistory.TimeWorked / 60).ToString();
                    var strMinutes = (workHistory.TimeWorked % 60).ToString();
                    if (workHistory.Entry == "")
                        workHistory.Entry = string.Format(HISTORY_INCIDENT_TIME_WORKED, strHours, strMinutes);

                    // An empty list leaves the ID at 0. Otherwise the selected value is parsed,
                    // and the placeholder also yields 0.
                    var vendorProductID = 0;
                    if (this.uxDropDownList_Products.Items.Count > 0)
                        vendorProductID = int.Parse(this.uxDropDownList_Products.SelectedValue);

                    var purchaseProductID = 0;
                    if (this.uxDropDownList_LineItems.Items.Count > 0)
                        purchaseProductID = int.Parse(this.uxDropDownList_LineItems.SelectedValue);

                    // Read only when the rate box is non-empty, using the current culture's number
                    // format, so text such as "abc" makes the save throw.
                    var dblRate = 0.0m;
                    if (this.uxTextBox_Rate.Text != string.Empty)
                        dblRate = decimal.Parse(this.uxTextBox_Rate.Text);

                    // An existing line item takes precedence over a product choice. The selection
                    // handlers normally leave only one of the two set.
                    if (purchaseProductID != 0)
                    {
                        var loadSpan = new PurchaseProductLoadSpan(false);
                        loadSpan.QuantityReceived.Load = true;
                        loadSpan.Comments.Load = true;
                        loadSpan.VendorProduct.Product.Name.Load = true;
                        loadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
                        var pProduct = PurchaseProductService.Get(purchaseProductID, loadSpan);
                        // Time is charged as a quantity in minutes. For example, "2" and "30" add
                        // 150 to QuantityReceived.
                        pProduct.QuantityReceived += int.Parse(strHours) * 60 + int.Parse(strMinutes);

                        // Audit runs after the quantity change and before the save. When it
                        // returns text, that text becomes the body of a "Line Item … modified"
                        // purchase audit entry.
                        var auditString = AuditService.Audit(pProduct);
                        // Appends the note after a blank line. Existing comments "abc" become
                        // "abc", two newlines, then the note; empty or null comments give just the
                        // note, because both {1} slots are then empty.
                        pProduct.Comments = String.Format("{0}{1}{1}{2}", pProduct.Comments, string.IsNullOrEmpty(pProduct.Comments) ? string.Empty : Environment.NewLine, workHistory.Entry);
                        PurchaseProductService.Save(pProduct);

                        if (!string.IsNullOrEmpty(auditString))
                        {
                            var purchaseAudit = new PurchaseAuditHistory();
                            purchaseAudit.CreatedDate = DateTime.Now;
                            purchaseAudit.Entry = string.Format(PURCHASE_AUDIT_PRODUCT_MODIFIED, pProduct.VendorProduct.ProductName, auditString);
                            purchaseAudit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            purchaseAudit.PurchaseNumber = this.m_strPurchaseNumber;
                            PurchaseAuditHistoryService.Save(purchaseAudit);
                        }
                    }
                    else if (vendorProductID != 0)
                    {
                        // create new product line item
                        var loadSpan = new VendorProductLoadSpan(false);
                        loadSpan.Price.Load = true;
                        loadSpan.Product.Name.Load = true;
                        loadSpan.SupportRepresentative.Load = true;
                        // The vendor product is loaded with its price, product name and owning
                        // rep, which the new line item and its audit text need.
                        var vProduct = VendorProductService.Get(vendorProductID, loadSpan);

                        var pProduct = new PurchaseProduct();
                        pProduct.DeliveryDate = DateTime.Now;
                        pProduct.Purchase = new Purchase(int.Parse(m_strPurchaseID));
                        // Quantity and quantity received are both set to the minutes worked, for
                        // example 150, so the new line item counts as fully received.
                        pProduct.Quantity = int.Parse(strHours) * 60 + int.Parse(strMinutes);
                        pProduct.QuantityReceived = int.Parse(strHours) * 60 + int.Parse(strMinutes);
                        pProduct.Rate = dblRate;
                        pProduct.CreateAssetRecordUponReceipt = false;
                        // A vendor product owned by the current rep is reused. Otherwise a copy is
                        // saved for the current rep, priced at the entered rate and pointing at
                        // the same product, and the line item refers to that copy.
                        if (vProduct.SupportRepresentative == CurrentRepProxyService.SupportRepresentative)
                        {
                            pProduct.VendorProduct = new VendorProduct(vProduct.Identifier);
                        }
                        else
                        {
                            var vendorProduct = new VendorProduct();
                            vendorProduct.Price = dblRate;
                            vendorProduct.Product = new Product(vProduct.Product.Identifier);
                            vendorProduct.SupportRepresentative = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            VendorProductService.Save(vendorProduct);
                            pProduct.VendorProduct = new VendorProduct(vendorProduct.Identifier);
                        }
                        pProduct.Comments = String.Format("{0}{1}{1}{2}", pProduct.Comments, string.IsNullOrEmpty(pProduct.Comments) ? string.Empty : Environment.NewLine, workHistory.Entry);
                        PurchaseProductService.Save(pProduct);

                        // When the purchase reference reports IsNew, a call passing the new line
                        // item's ID is placed in front of the refresh script, so the opener
                        // receives it before the refresh and the close.
                        if (pProduct.Purchase.IsNew)
                            strJavascript = strJavascript.Insert(0, string.Format("parent.opener.updatePurchaseProductsFromWorkHistory({0}); ", pProduct.Identifier));

                        // Unlike an edited line item, a new one is always audited, using the
                        // vendor product's name.
                        var purchaseAudit = new PurchaseAuditHistory();
                        purchaseAudit.CreatedDate = DateTime.Now;
                        purchaseAudit.Entry = string.Format(PURCHASE_AUDIT_PRODUCT_ADDED, vProduct.ProductName);
                        purchaseAudit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        purchaseAudit.PurchaseNumber = m_strPurchaseNumber;
                        PurchaseAuditHistoryService.Save(purchaseAudit);
                    }
                }

                // The note and its notification follow the same pattern as the other branches:
                // save only non-blank text, but queue the notification in every case.
                if (workHistory.Entry.Trim().Length > 0)
                {
                    PurchaseWorkHistoryService.Save(workHistory);
                }
                this.PlaceNotificationsInQueue(PurchaseNotificationEvent.WorkHistory, workHistory);
                //Review the configuration to determine if we should copy this to the customer.  If not,
                //then close this page.
                if (SysConfig.Purchasing.IncludeCustomerWorkHistory)
                {
                    // Follows the same three-way switch as the CHANGE branch, but uses the
                    // purchasing settings and the PURCHASE_CUST type.
                    switch ((int)SysConfig.Purchasing.IncludeWorkHistoryNotes)
                    {
                        // Copies non-blank note text to the purchase customer history and closes
                        // the dialog. No customer notification is queued here.
                        case CustomerWorkHistoryPostMethod.Automatically: //Also2Notes
                            var workHistory2 = new PurchaseCustomerWorkHistory();
                            workHistory2.Entry = workHistory.Entry;
                            workHistory2.CreatedDate = System.DateTime.Now;
                            workHistory2.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                            workHistory2.PurchaseNumber = m_strPurchaseNumber;
                            if (workHistory.Entry.Trim().Length > 0)
                            {
                                PurchaseCustomerWorkHistoryService.Save(workHistory2);
                            }
                            bolShouldClose = true;
                            break;

                        // Switches to PURCHASE_CUST and keeps the text for review. UpdateUI then
                        // hides the time and line-item panels.
                        case CustomerWorkHistoryPostMethod.WithReview: //RevertButton
                            this.txtHistoryType.Value = "PURCHASE_CUST";
                            this.m_strHistoryType = "PURCHASE_CUST";
                            this.UpdateUI();
                            break;

                        // Switches to PURCHASE_CUST with an empty note box for a separate customer
                        // note.
                        default: //RemainOpen
                            this.txtHistoryType.Value = "PURCHASE_CUST";
                            this.m_strHistoryType = "PURCHASE_CUST";
                            this.txtHistoryNote.Text = "";
                            this.UpdateUI();
                            break;
                    }
                }
                else
                {
                    strJavascript = "parent.opener.WorkItem.refreshHistory();";
                    bolShouldClose = true;
                }
            }
            else if (m_strHistoryType == "CONFIGURATION_ITEM")
            {
                // A configuration item note has no time tracking, because UpdateUI hides the time
                // panel for this type.
                var workHistory = new ConfigurationItemWorkHistory();

                workHistory.CreatedDate = System.DateTime.Now;
                workHistory.Entry = this.txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                workHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                // ConfigurationItemID must be numeric here. The notification helper parses it
                // again when the note is non-blank.
                workHistory.ConfigurationItem = new ConfigurationItem(int.Parse(this.m_strConfigurationItemID));
                if (workHistory.Entry.Trim().Length > 0)
                {
                    ConfigurationItemWorkHistoryService.Save(workHistory);
                    this.PlaceNotificationsInQueue(ConfigurationItemNotificationEvent.WorkHistoryNote, workHistory);
                }
                
                // refresh the window
                strJavascript = "parent.opener.WorkItem.refreshHistory();";
                bolShouldClose = true;
            }
            else
            {
                //Create new WorkHistory object.
                HistoryEntryData entry = new HistoryEntryData();

                // Testing
                if ((m_strIncidentNumber.Equals("")) || (m_strAssigneeID.Equals("")))
                {
                    // Returns before any script is registered, so nothing is saved and the dialog
                    // stays open when the incident number or assignee is missing.
                    return;
                }

                if (this.m_bolIsEditingEntry)
                {
                    // An edit keeps the entry's original ID and creation date, which are read from
                    // the hidden field and the date box.
                    entry.ID = int.Parse(this.m_strEntryID);
                    entry.DateCreated = System.DateTime.Parse(this.txtDateCreated.Text);
                }
                else
                {
                    entry.DateCreated = System.DateTime.Now;
                }

                entry.Entry = this.txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
                // The note is attributed to the signed-in rep rather than to the AuthorID from the
                // URL.
                entry.RepID = CurrentRepProxyService.SupportRepresentative.Identifier;
                entry.IncidentNumber = m_strIncidentNumber;
                entry.IsEditable = true;
                using (RepProxyService repProxy = new Fenvolia.cSupport.Data.Proxy.RepProxyService())
                {
                    try
                    {
                        // If this lookup throws InvalidCastException, the entry is saved without a
                        // rep group; any other exception still propagates.
                        entry.RepGroupID = repProxy.GetDefaultGroupForRep(entry.RepID);
                    }
                    catch (System.InvalidCastException)
                    {
                        //Do nothing since this has been determined to not be a fatal error. 
                    }
                }

                // Call a data service proxy method to save the object to the database.
                using (HistoryProxyService historyProxy = new Fenvolia.cSupport.Data.Proxy.HistoryProxyService())
                {
                    // check the type
                    if (m_strHistoryType == "CUST")
                    {
                        // CUST is the customer variant of the incident note, reached directly from
                        // the URL or after a REP save switched the type. Non-blank text is saved
                        // and its customer notification queued.
                        if (entry.Entry.Trim().Length > 0)
                        {
                            historyProxy.SaveEntryToHistory(HistoryTypes.IncidentCustomer, entry);
                            this.PlaceNotificationsInQueue(IncidentNotifcationEvent.CustomerWorkHistory, entry);
                        }

                        strJavascript = "parent.opener.WorkItem.refreshHistory();"; 
                        bolShouldClose = true;
                    }
                    else
                    {
                        //documents and incidents (rep)
                        var incidentAuditHistory = new IncidentAuditHistory();
                        // This audit record gets Entry text only when time is charged to a service
                        // contract, and it is saved only then.
                        incidentAuditHistory.CreatedDate = System.DateTime.Now;
                        incidentAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        incidentAuditHistory.IncidentNumber = this.m_strIncidentNumber;

                        // if time worked id null then the working is not visible so do not save it. 
                        if (this.txtTimeWorkedHr.Text.Trim() != "" || this.txtTimeWorkedMin.Text.Trim() != "")
                        {
                            // Time is recorded only when one of the two boxes has text. Blank
                            // boxes mean the time panel was hidden or left empty, and TimeWorked
                            // keeps its default.
                            entry.TimeWorked = this.GetTimeWorkedInMinutes();
                            var strHours = (entry.TimeWorked / 60).ToString();
                            var strMinutes = (entry.TimeWorked % 60).ToString();
                            if (entry.Entry == "")
                                entry.Entry = string.Format(HISTORY_INCIDENT_TIME_WORKED, strHours, strMinutes);

                            // Charges the same time to a line item of the viewer's selected
                            // purchase, if the user picked one.
                            this.HandleLineItemAdd(strHours, strMinutes, entry.Entry);

                            // check if in service contract story check to see if this needs service contract stuff
                            if (this.uxTableRow_ApplyToServiceContract.Visible && this.uxCheckBox_ApplyToServiceContract.Checked)
                            {
                                // load up the rules
                                ServiceContractLoadSpan loadSpan = new ServiceContractLoadSpan();
                                loadSpan.UsedCount.Load = true;
                                loadSpan.ModifiedBy.Load = true;
                                loadSpan.ModifiedDate.Load = true;
                                loadSpan.Author.Load = true;
                                loadSpan.Name.Load = true;
                                // Repeats the change branch's contract charging for an incident:
                                // UsedCount grows by the minutes, then a decrement notification
                                // and two audit entries are written.
                                var serviceContract = ServiceContractService.Get(Int32.Parse(Request.QueryString["ServiceContractIdentifier"]), loadSpan);

                                // update the totals
                                serviceContract.UsedCount += entry.TimeWorked;
                                serviceContract.ModifiedDate = System.DateTime.Now;
                                serviceContract.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                ServiceContractService.Save(serviceContract);

                                // send out the notifications
                                var scNotify = new ServiceContractNotification();
                                scNotify.Author = new SupportRepresentative(serviceContract.Author.Identifier);
                                scNotify.DateCreated = System.DateTime.Now;
                                scNotify.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                scNotify.ServiceContract = new ServiceContract(serviceContract.Identifier);
                                scNotify.ServiceContractEvent = ServiceContractNotificationEvent.ContractDecremented;
                                // The message is the numeric value of EntityTypes.Incident, a
                                // colon, and the incident ID from the URL.
                                scNotify.Message = String.Format("{0}:{1}", ((long)EntityTypes.Incident).ToString(), this.m_strIncidentID);
                                scNotify.Guid = Guid.NewGuid();
                                ServiceContractNotificationService.Save(scNotify);

                                // add the audit entries
                                var incident = new Incident(Int32.Parse(this.m_strIncidentID));
                                incident.Number = this.m_strIncidentNumber;
                                var serviceContractAuditHistory = new ServiceContractAuditHistory();
                                serviceContractAuditHistory.CreatedDate = System.DateTime.Now;
                                serviceContractAuditHistory.Entry = ServiceContractAuditHistoryService.AuditServiceContractTimeUsed(incident, this.GetTimeWorkedInMinutes());
                                serviceContractAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                                serviceContractAuditHistory.ServiceContract = new ServiceContract(serviceContract.Identifier);
                                ServiceContractAuditHistoryService.Save(serviceContractAuditHistory);

                                incidentAuditHistory.Entry = ServiceContractAuditHistoryService.AuditWorkItemTimeUsed(serviceContract, this.GetTimeWorkedInMinutes());
                            }
                            
                            // Hides the contract row in this response, as the change branch does.
                            this.uxTableRow_ApplyToServiceContract.Visible = false;
                        }
                        // The rep entry is saved through the history proxy before the audit record
                        // and any customer copy.
                        historyProxy.SaveEntryToHistory(HistoryTypes.IncidentRep, entry);
                        if (incidentAuditHistory.Entry.Trim().Length > 0)
                        {
                            IncidentAuditHistoryService.Save(incidentAuditHistory);
                        }
                        // Override the close status if custom configuration is set. 
                        if (custWorkHistoryConfig.Enabled)
                        {
                            // When customer history is enabled, the main entry panel is shown and
                            // the purchase panels are hidden, so that either the dialog closes or
                            // the customer-note form appears in their place.
                            this.uxPanel_MainEntry.Visible = true;
                            this.uxPanel_AddLineItem.Visible = this.uxPanel_AddLineItemLink.Visible = this.uxPanel_AssociatedPurchases.Visible = false;
                            switch (custWorkHistoryConfig.AutoPost)
                            {
                                // Saves the same entry object again as a customer history item and
                                // closes the dialog. No refresh script is set here.
                                case CustWHPostMethod.Automatically:
                                    historyProxy.SaveEntryToHistory(HistoryTypes.IncidentCustomer, entry);
                                    this.PlaceNotificationsInQueue(IncidentNotifcationEvent.CustomerWorkHistory, entry);
                                    bolShouldClose = true;
                                    break;

                                // Switches to CUST and keeps the text for review; the next OK
                                // click runs the CUST branch.
                                case CustWHPostMethod.WithReview:
                                    this.txtHistoryType.Value = "CUST";
                                    m_strHistoryType = "CUST";
                                    this.UpdateUI();
                                    break;

                                // Switches to CUST with an empty note box.
                                default:
                                    this.txtHistoryType.Value = "CUST";
                                    m_strHistoryType = "CUST";
                                    this.txtHistoryNote.Text = "";
                                    this.UpdateUI();
                                    break;
                            }
                        }
                        else
                        {
                            strJavascript = "parent.opener.WorkItem.refreshHistory();";
                            bolShouldClose = true;
                        }
                    }
                }
            }

            // if we are closing the dialog we need to add some javascript
            if (bolShouldClose)
            {
                // Closing is added last, so any refresh or update script built earlier runs before
                // the window closes.
                strJavascript += "self.close();";
            }

            // register the javascript
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "updateDialog", strJavascript, true);
        }

        /// <summary>
        /// Charges time to a purchase chosen in the associated-purchases viewer, for the problem,
        /// change and incident branches. An existing line item takes precedence: its received
        /// quantity grows by the minutes and is audited when it changed. Failing that, a selected
        /// product becomes a new line item whose quantity is those minutes. Nothing happens when
        /// the selected purchase reports IsNew or both lists sit on the 0 placeholder.
        /// </summary>
        private void HandleLineItemAdd(string strTimeWorkedHr, string strTimeWorkedMin, string workHistoryEntry)
        {
            // The selected purchase supplies both the purchase the new line item attaches to and
            // the purchase number on the audit records.
            var purchase = this.uxAssociatedPurchasesViewer.SelectedPurchase; // shortcut
            // handle line item
            if (!purchase.IsNew && this.uxDropDownList_LineItems.Items.Count > 0 && int.Parse(this.uxDropDownList_LineItems.SelectedValue) != 0)
            {
                var purchaseProductID = int.Parse(this.uxDropDownList_LineItems.SelectedValue);
                if (purchaseProductID != 0)
                {
                    var loadSpan = new PurchaseProductLoadSpan(false);
                    loadSpan.QuantityReceived.Load = true;
                    loadSpan.VendorProduct.Product.Name.Load = true;
                    loadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true;
                    var pProduct = PurchaseProductService.Get(purchaseProductID, loadSpan);
                    // Hours and minutes arrive as text, so they are parsed back. For example, "2"
                    // and "30" add 150 minutes to the quantity received.
                    pProduct.QuantityReceived += int.Parse(strTimeWorkedHr) * 60 + int.Parse(strTimeWorkedMin);

                    var auditString = AuditService.Audit(pProduct);
                    // Appends the note after a blank line, or uses it alone when there are no
                    // comments, in the same way as the purchase branch.
                    pProduct.Comments = String.Format("{0}{1}{1}{2}", pProduct.Comments, string.IsNullOrEmpty(pProduct.Comments) ? string.Empty : Environment.NewLine, workHistoryEntry);
                    PurchaseProductService.Save(pProduct);

                    if (!string.IsNullOrEmpty(auditString))
                    {
                        var purchaseAudit = new PurchaseAuditHistory();
                        purchaseAudit.CreatedDate = DateTime.Now;
                        purchaseAudit.Entry = string.Format(PURCHASE_AUDIT_PRODUCT_MODIFIED, pProduct.VendorProduct.ProductName, auditString);
                        purchaseAudit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        purchaseAudit.PurchaseNumber = purchase.Number;
                        PurchaseAuditHistoryService.Save(purchaseAudit);
                    }
                }
            }
            else if (!purchase.IsNew && this.uxDropDownList_Products.Items.Count > 0 && int.Parse(this.uxDropDownList_Products.SelectedValue) != 0)
            {
                // The rate is read only on this path, where a new line item is created. An edited
                // line item keeps its existing rate.
                var vendorProductID = int.Parse(this.uxDropDownList_Products.SelectedValue);
                var dblRate = 0.0m;
                if (this.uxTextBox_Rate.Text != string.Empty)
                    dblRate = decimal.Parse(this.uxTextBox_Rate.Text);
                if (vendorProductID != 0)
                {
                    // create new product line item
                    var loadSpan = new VendorProductLoadSpan(false);
                    loadSpan.Price.Load = true;
                    loadSpan.Product.Name.Load = true;
                    loadSpan.SupportRepresentative.Load = true;
                    var vProduct = VendorProductService.Get(vendorProductID, loadSpan);
                    var pProduct = new PurchaseProduct();
                    pProduct.DeliveryDate = DateTime.Now;
                    // The line item is attached to the viewer's selected purchase, not to the
                    // purchase ID from the URL.
                    pProduct.Purchase = new Purchase(purchase.Identifier);
                    pProduct.Quantity = int.Parse(strTimeWorkedHr) * 60 + int.Parse(strTimeWorkedMin);
                    pProduct.QuantityReceived = int.Parse(strTimeWorkedHr) * 60 + int.Parse(strTimeWorkedMin);
                    pProduct.Rate = dblRate;
                    pProduct.CreateAssetRecordUponReceipt = false;
                    // A product owned by the current rep is reused. Otherwise a rep-owned copy is
                    // saved at the entered rate, as in the purchase branch.
                    if (vProduct.SupportRepresentative == CurrentRepProxyService.SupportRepresentative)
                    {
                        pProduct.VendorProduct = new VendorProduct(vProduct.Identifier);
                    }
                    else
                    {
                        var vendorProduct = new VendorProduct();
                        vendorProduct.Price = dblRate;
                        vendorProduct.Product = new Product(vProduct.Product.Identifier);
                        vendorProduct.SupportRepresentative = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                        VendorProductService.Save(vendorProduct);
                        pProduct.VendorProduct = new VendorProduct(vendorProduct.Identifier);
                    }
                    pProduct.Comments = String.Format("{0}{1}{1}{2}", pProduct.Comments, string.IsNullOrEmpty(pProduct.Comments) ? string.Empty : Environment.NewLine, workHistoryEntry);
                    PurchaseProductService.Save(pProduct);

                    var purchaseAudit = new PurchaseAuditHistory();
                    purchaseAudit.CreatedDate = DateTime.Now;
                    purchaseAudit.Entry = string.Format(PURCHASE_AUDIT_PRODUCT_ADDED, vProduct.ProductName);
                    purchaseAudit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    purchaseAudit.PurchaseNumber = purchase.Number;
                    PurchaseAuditHistoryService.Save(purchaseAudit);
                }
            }
        }

        #endregion Event Handlers

        #region Utility Methods

        /// <summary>
        /// Helper method that identifies the type of work history entry the user 
        /// wants to be made.
        /// 
        /// This method is also responsible for laying out the appropriate user interface
        /// controls.
        /// </summary>
        private void UpdateUI()
        {
            // Stays empty when the history type is null, which leaves the label blank and the
            // title reading "Add  Note - Dialog".
            string strHistoryName = ""; //Contains the name of what we are adding. 
            

            // Matching here ignores case through ToUpper. The remaining checks in this method and
            // in btnOK_Click compare against upper-case text exactly.
            if (m_strHistoryType != null)
            {
                //Determine which type of item we are determining. 
                //There are 2 types, customer, and rep, as well as 3 types of purchase types cust, rep, and base.
                if ( (m_strHistoryType.ToUpper() == "CUST")
                    || (m_strHistoryType.ToUpper() == "PURCHASE_CUST")
                    || (m_strHistoryType.ToUpper() == "CHANGE_CUST"))
                {
                    //Derive the name off the workhistory type.
                    strHistoryName = "Customer Work History";

                    //Show the appropriate controls. 
                    this.trEditCustHistory.Visible = true;

                    //Hide the appropriate controls.
                    this.pnlTimeWorked.Visible = false;
                    // Customer notes carry no time and no line items, so both panels are hidden.
                    this.uxPanel_AddLineItem.Visible = false;
                }
                else
                {
                    this.trEditCustHistory.Visible = false;
                    strHistoryName = "Work History";

                    // For purchases, the line-item panel is prepared directly from this purchase
                    // rather than through the associated-purchases viewer.
                    if(m_strHistoryType.ToUpper() == "PURCHASE")
                    {
                        var pLoadSpan = new PurchaseLoadSpan(false);
                        pLoadSpan.IsPendingApproval.Load = true;
                        // A purchase ID of "0" means no stored purchase, so the lookup by number
                        // is skipped and the purchase counts as not pending.
                        var purchase = m_strPurchaseID == "0" ? null : PurchaseService.Get(m_strPurchaseNumber, pLoadSpan);
                        if (purchase != null && purchase.IsPendingApproval)
                        {
                            this.uxPanel_AddLineItem.Visible = false;

                            this.lblHistoryType.Text = strHistoryName;
                            Page.Title = string.Format("Add {0} Note - Dialog", strHistoryName);

                            // A purchase pending approval gets no line-item panel. The label and
                            // title are set here because returning early skips the lines at the
                            // end of the method.
                            return;
                        }

                        this.uxPanel_AddLineItem.Visible = true;

                        // only load the support rep's "products"
                        var vLoadSpan = new VendorProductLoadSpan(false);
                        vLoadSpan.Price.Load = true;
                        vLoadSpan.Product.Name.Load = true;
                        vLoadSpan.SupportRepresentative.Load = true;
                        vLoadSpan.Product.AllowPartialQuantities.Load = true;

                        this.uxDropDownList_Products.Items.Clear();
                        // The placeholder with value "0" is added before binding. The save code
                        // reads 0 as no product chosen.
                        this.uxDropDownList_Products.Items.Add(new ListItem("-- Select a Product --", "0"));
                        this.uxDropDownList_Products.DataSource = VendorProductCollectionService.GetAllRepVendorProducts(vLoadSpan, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                        this.uxDropDownList_Products.DataBind();

                        var pLoadSpan2 = new PurchaseProductLoadSpan(false);
                        pLoadSpan2.VendorProduct.Product.Name.Load = true;
                        pLoadSpan2.QuantityConverted.Load = true;
                        pLoadSpan2.QuantityReceivedConverted.Load = true;
                        pLoadSpan2.VendorProduct.Product.AllowPartialQuantities.Load = true;
                        var pProducts = new PurchaseProductCollection();
                        var purchaseId = int.Parse(this.m_strPurchaseID);
                        var preInsertIds = new List<int>(); 
                        // Line item IDs are taken from the URL only for an unsaved purchase (ID
                        // 0), as colon-separated values. For example, "12:15::20" yields 12, 15
                        // and 20, because empty pieces are dropped.
                        if(purchaseId == 0 && !string.IsNullOrEmpty(Page.Request.QueryString["PreInsertIds"]))
                        {
                            var purchaseProductIdString = Page.Request.QueryString["PreInsertIds"];
                            var ids = purchaseProductIdString.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries); 

                            foreach(var id in ids)
                            {
                                preInsertIds.Add(int.Parse(id)); 
                            }
                        }

                        // Loads the purchase's line items together with the IDs from PreInsertIds,
                        // after the "0" placeholder.
                        pProducts = PurchaseProductCollectionService.GetForPurchase(pLoadSpan2, new EntityQuery(), new Purchase(purchaseId), preInsertIds, true);

                        this.uxDropDownList_LineItems.Items.Clear();
                        this.uxDropDownList_LineItems.Items.Add(new ListItem("-- Select a Line Item --", "0"));
                        this.uxDropDownList_LineItems.DataSource = pProducts;
                        this.uxDropDownList_LineItems.DataBind();
                    }
                    else
                    {
                        // assume no pending purchases. 
                        this.uxPanel_AddLineItem.Visible = false;

                        // load up the purchases so we can calculate things better
                        if (m_strHistoryType == "PROBLEM")
                        {
                            var problemLoadSpan = new ProblemLoadSpan(false);
                            problemLoadSpan.AssociatedPurchases.Load = true; 
                            var problem = ProblemService.Get(m_strProblemNumber, problemLoadSpan);
                        }
                        else if (m_strHistoryType == "CHANGE")
                        {
                            var changeLoadSpan = new ChangeLoadSpan(false);
                            changeLoadSpan.AssociatedPurchases.Load = true;
                            var change = ChangeService.Get(m_strChangeNumber, changeLoadSpan);
                        }
                        else if (m_strHistoryType == "REP")
                        {
                            var incidentLoadSpan = new IncidentLoadSpan(false);
                            incidentLoadSpan.AssociatedPurchases.Load = true;
                            var incident = IncidentService.Get(m_strIncidentNumber, incidentLoadSpan);
                        }
                        else if (m_strHistoryType == "CONFIGURATION_ITEM")
                        {
                            // Configuration items also hide the time panel, which is why their
                            // save branch never records time.
                            this.pnlTimeWorked.Visible = false;
                            this.uxPanel_AddLineItem.Visible = false;
                        }

                        // The charge-for-work link appears only when purchasing is on, the current
                        // rep is a vendor, and the viewer's entity has at least one associated
                        // purchase.
                        this.uxPanel_AddLineItemLink.Visible = SysConfig.Global.UsePurchasing && CurrentRepProxyService.SupportRepresentative.IsVendor
                            && PurchaseCollectionService.GetEntityAssociatedPurchasesCount(this.uxAssociatedPurchasesViewer.Entity, true, true) != 0;
                    }
                    
                }
            }


            //Change the text on the Label. 
            lblHistoryType.Text = strHistoryName;
            // The title follows the label. For example, a REP note gives "Add Work History Note -
            // Dialog".
            Page.Title = string.Format("Add {0} Note - Dialog", strHistoryName);
        }

        /// <summary>
        /// Populates the incident, problem, and change numbers.
        /// </summary>
        private void RetrieveEntityProperties()
        {
            // establish the current incident entry. 
            m_strIncidentNumber = Request.QueryString["IncidentNumber"];
            // Every entity ID and number is read on each request. QueryString returns null for
            // absent keys, so missing parameters leave these fields null.
            m_strIncidentID = Request.QueryString["IncidentID"];
            m_strAuthorID = Request.QueryString["AuthorID"];
            m_strCustomerID = Request.QueryString["CustomerID"];
            m_strPreviousRepID = Request.QueryString["PreviousRepID"];
            m_strAssigneeID = Request.QueryString["AssigneeID"];

            //If it is not an incident, the type may be a problem or a change.
            m_strProblemNumber = Request.QueryString["ProblemNumber"];
            m_strProblemID = Request.QueryString["ProblemID"];

            m_strChangeNumber = Request.QueryString["ChangeNumber"];
            m_strChangeID = Request.QueryString["ChangeID"];

            m_strPurchaseNumber = Request.QueryString["PurchaseNumber"];
            m_strPurchaseID = Request.QueryString["PurchaseID"];  //should only be used for auditing when the purchase is pending.

            m_strConfigurationItemID = Request.QueryString["ConfigurationItemID"];
        }

        /// <summary>
        /// Converts the entered hours and minutes into a total number of minutes.
        /// Values that cannot be read are treated as zero.
        /// </summary>
        private int GetTimeWorkedInMinutes()
        {
            // Unreadable text in either box counts as 0, so "abc" hours and "15" minutes give 15.
            // Values are not range-checked: "1" hour and "90" minutes give 150, and negative
            // numbers pass straight through.
            int intHours;
            int intMinutes;
            int intTotalMinutes = 0;

            if (int.TryParse(this.txtTimeWorkedHr.Text, out intHours))
                intTotalMinutes = intHours * 60;

            if (int.TryParse(this.txtTimeWorkedMin.Text, out intMinutes))
                intTotalMinutes += intMinutes;

            return intTotalMinutes;
        }

        /// <summary>
        /// Fills the rate for the chosen product and clears the line-item choice, so a new product
        /// and an existing line item are never both selected.
        /// </summary>
        protected void uxDropDownList_Products_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // set the rate. 
            if (int.Parse(uxDropDownList_Products.SelectedValue) != 0)
            {
                var vLoadSpan = new VendorProductLoadSpan(false);
                vLoadSpan.Price.Load = true;
                vLoadSpan.Product.Name.Load = true;
                vLoadSpan.SupportRepresentative.Load = true;
                var vProduct = VendorProductService.Get(int.Parse(uxDropDownList_Products.SelectedValue), vLoadSpan);
                // The catalogue price is shown only for the rep's own product. For another rep's
                // product the rate starts at "0.00", and that rate later prices the copy saved for
                // the current rep.
                if (vProduct.SupportRepresentative == CurrentRepProxyService.SupportRepresentative)
                {
                    uxTextBox_Rate.Text = vProduct.Price.ToString();
                }
                else
                {
                    uxTextBox_Rate.Text = "0.00";
                }
            }
            else
            {
                // The "0" placeholder means no product, so the rate box is cleared.
                uxTextBox_Rate.Text = string.Empty;
            }

            // deselect the line item
            if (uxDropDownList_LineItems.Items.Count > 0)
                uxDropDownList_LineItems.SelectedIndex = 0; 
        }

        /// <summary>
        /// Choosing a line item resets the product list to its placeholder and clears the rate,
        /// because an edited line item keeps its own rate.
        /// </summary>
        protected void uxDropDownList_LineItems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // deselect the product
            if (uxDropDownList_Products.Items.Count > 0)
                uxDropDownList_Products.SelectedIndex = 0;
            uxTextBox_Rate.Text = string.Empty; 
        }

        /// <summary>
        /// Reloads the line items each time a different purchase is picked in the viewer, with no
        /// pre-insert IDs, and starts again from the "0" placeholder.
        /// </summary>
        protected void uxAssociatedPurchasesViewer_SelectionChanged(object sender, EventArgs e)
        {
            // get the line items for the selected purchase
            var pLoadSpan = new PurchaseProductLoadSpan(false);
            pLoadSpan.VendorProduct.Product.Name.Load = true;
            pLoadSpan.VendorProduct.Product.AllowPartialQuantities.Load = true; 
            pLoadSpan.QuantityConverted.Load = true;
            pLoadSpan.QuantityReceivedConverted.Load = true;
            // The query runs against the purchase the viewer now has selected, so the list matches
            // what HandleLineItemAdd will charge.
            var pProducts = PurchaseProductCollectionService.GetForPurchase(pLoadSpan, new EntityQuery(), this.uxAssociatedPurchasesViewer.SelectedPurchase, new List<int>(), true); 
            this.uxDropDownList_LineItems.Items.Clear();
            this.uxDropDownList_LineItems.Items.Add(new ListItem("-- Select a Line Item --", "0"));
            this.uxDropDownList_LineItems.DataSource = pProducts;
            this.uxDropDownList_LineItems.DataBind();
        }

        /// <summary>
        /// Toggles between the note entry and the charge-for-work panels. For example, the first
        /// click shows the purchase and line-item panels, hides the main entry and changes the link
        /// text to "Return to entry...". The next click reverses all three.
        /// </summary>
        protected void uxLinkButton_AddLineItem_Click(object sender, EventArgs e)
        {
            // The chained assignment sets both purchase panels to the negated old visibility of
            // the associated-purchases panel, and the next line sets the main entry panel to the
            // opposite.
            this.uxPanel_AssociatedPurchases.Visible = this.uxPanel_AddLineItem.Visible = !this.uxPanel_AssociatedPurchases.Visible; 
            this.uxPanel_MainEntry.Visible = !this.uxPanel_AssociatedPurchases.Visible;
            this.uxLinkButton_AddLineItem.Text = this.uxPanel_AssociatedPurchases.Visible ? "Return to entry..." : "Charge for work..."; 

            // only load up for products if we do not already have
            if (this.uxPanel_AssociatedPurchases.Visible && !bool.Parse(this.uxHiddenField_LoadedProducts.Value))
            {
                // only load the support rep's "products"
                var vLoadSpan = new VendorProductLoadSpan(false);
                vLoadSpan.Price.Load = true;
                vLoadSpan.Product.Name.Load = true;
                vLoadSpan.SupportRepresentative.Load = true;
                vLoadSpan.Product.AllowPartialQuantities.Load = true; 

                this.uxDropDownList_Products.Items.Clear();
                this.uxDropDownList_Products.Items.Add(new ListItem("-- Select a Product --", "0"));
                this.uxDropDownList_Products.DataSource = VendorProductCollectionService.GetAllRepVendorProducts(vLoadSpan, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                this.uxDropDownList_Products.DataBind();

                // Set after the first load, so later toggles do not rebind the product list and
                // reset the current product choice.
                this.uxHiddenField_LoadedProducts.Value = bool.TrueString;  
            }
        }

        #endregion Utility Methods
        #region Client Notifications
        /// <summary>
        /// Responsible for placing notifications in to the queue. Ok, here we go...
        /// </summary>
        private void PlaceNotificationsInQueue(IncidentNotifcationEvent events, HistoryEntryData historyData)
        {
            // Builds an incident notification for the entry and hands it to the proxy, which is
            // disposed by the using block. Each ID from the URL maps to 0 when empty, and any
            // other value goes through int.Parse.
            IncidentNotification notification = null;
            using (var notificationsProxy = new IncidentNotificationProxyService())
            {
                notification = new IncidentNotification();
                notification.IncidentNumber = m_strIncidentNumber;
                notification.Incident = new Incident(m_strIncidentID != string.Empty ? int.Parse(m_strIncidentID) : 0);
                notification.DateCreated = System.DateTime.Now;
                // The opened date is stamped with the current time, the same as the creation date.
                notification.IncidentOpenedDate = System.DateTime.Now;
                notification.Author = new SupportRepresentative(m_strAuthorID != string.Empty ? int.Parse(m_strAuthorID) : 0);
                notification.CurrentRep = new SupportRepresentative(m_strAssigneeID != string.Empty ? int.Parse(m_strAssigneeID) : 0);
                notification.Customer = new Customer(m_strCustomerID != string.Empty ? int.Parse(m_strCustomerID) : 0);
                notification.PreviousRep = new SupportRepresentative(m_strPreviousRepID != string.Empty ? int.Parse(m_strPreviousRepID) : 0);
                notification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                notification.EventType = IncidentNotifcationEvent.CustomerWorkHistory;
                notification.Message = historyData.Entry;
                notificationsProxy.AddNotification(notification);
            }
        }

        /// <summary>
        /// Responsible for placing notifications in to the queue. Ok, here we go...
        /// </summary>
        private void PlaceNotificationsInQueue(ProblemNotificationEvent events, ProblemWorkHistory notification)
        {
            // Builds a problem notification from the IDs in the URL, with an empty ID mapping to
            // 0, and saves it with the note text as the message.
            ProblemNotification problemNotification = new ProblemNotification();
            problemNotification.Assignee = new SupportRepresentative(m_strAssigneeID != string.Empty ? int.Parse(m_strAssigneeID) : 0);
            problemNotification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            problemNotification.ProblemNumber = this.m_strProblemNumber;
            problemNotification.Problem = new Problem(this.m_strProblemID != string.Empty ? int.Parse(this.m_strProblemID) : 0);
            problemNotification.Author = new SupportRepresentative(this.m_strAuthorID != string.Empty ? int.Parse(this.m_strAuthorID) : 0);
            problemNotification.OldAssignee = new SupportRepresentative(m_strPreviousRepID != string.Empty ? int.Parse(m_strPreviousRepID) : 0);
            problemNotification.DateCreated = System.DateTime.Now;
            problemNotification.ProblemEvent = ProblemNotificationEvent.WorkHistoryNote;
            problemNotification.Message = notification.Entry;
            ProblemNotificationService.Save(problemNotification);
        }

        /// <summary>
        /// Responsible for placing notifications in to the queue. Ok, here we go...
        /// </summary>
        private void PlaceNotificationsInQueue(ChangeNotificationEvent events, ChangeWorkHistory notification)
        {
            // Sends the rep note of a change as a WorkHistory change notification, with the
            // assignee, author and previous rep taken from the URL.
            ChangeNotification changeNotification = new ChangeNotification();
            changeNotification.Assignee = new SupportRepresentative(m_strAssigneeID != string.Empty ? int.Parse(m_strAssigneeID) : 0);
            changeNotification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            changeNotification.ChangeNumber = m_strChangeNumber;
            changeNotification.Change = new Change(this.m_strChangeID != string.Empty ? int.Parse(this.m_strChangeID) : 0);
            changeNotification.Author = new SupportRepresentative(this.m_strAuthorID != string.Empty ? int.Parse(this.m_strAuthorID) : 0);
            changeNotification.OldAssignee = new SupportRepresentative(m_strPreviousRepID != string.Empty ? int.Parse(m_strPreviousRepID) : 0);
            changeNotification.DateCreated = System.DateTime.Now;
            changeNotification.ChangeEvent = ChangeNotificationEvent.WorkHistory;
            changeNotification.Message = notification.Entry;
            ChangeNotificationService.Save(changeNotification); 
        }

        /// <summary>
        /// Responsible for placing notifications in to the queue. Ok, here we go...
        /// </summary>
        private void PlaceNotificationsInQueue(ChangeNotificationEvent events, ChangeCustomerWorkHistory notification)
        {
            // Does the same for a change customer note, but records the CustomerWorkHistory change
            // event.
            ChangeNotification cNotifcation = new ChangeNotification();
            cNotifcation.Assignee = new SupportRepresentative(m_strAssigneeID != string.Empty ? int.Parse(m_strAssigneeID) : 0);
            cNotifcation.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            cNotifcation.ChangeNumber = m_strChangeNumber;
            cNotifcation.Change = new Change(this.m_strChangeID != string.Empty ? int.Parse(this.m_strChangeID) : 0);
            cNotifcation.Author = new SupportRepresentative(this.m_strAuthorID != string.Empty ? int.Parse(this.m_strAuthorID) : 0);
            cNotifcation.OldAssignee = new SupportRepresentative(m_strPreviousRepID != string.Empty ? int.Parse(m_strPreviousRepID) : 0);
            cNotifcation.DateCreated = System.DateTime.Now;
            cNotifcation.ChangeEvent = ChangeNotificationEvent.CustomerWorkHistory;
            cNotifcation.Message = notification.Entry;
            ChangeNotificationService.Save(cNotifcation);
        }

        /// <summary>
        /// Responsible for placing notifications in to the queue. Ok, here we go...
        /// </summary>
        private void PlaceNotificationsInQueue(PurchaseNotificationEvent events, PurchaseWorkHistory notification)
        {
            // A purchase notification carries only the purchase, its number, the initiating rep
            // and the author, with no assignee fields.
            PurchaseNotification pNotification = new PurchaseNotification();
            pNotification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            pNotification.PurchaseNumber = this.m_strPurchaseNumber;
            pNotification.Purchase = new Purchase(this.m_strPurchaseID != string.Empty ? int.Parse(this.m_strPurchaseID) : 0);
            pNotification.Author = new SupportRepresentative(this.m_strAuthorID != string.Empty ? int.Parse(this.m_strAuthorID) : 0);
            pNotification.DateCreated = System.DateTime.Now;
            pNotification.PurchaseEvent = PurchaseNotificationEvent.WorkHistory;
            pNotification.Message = notification.Entry;
            PurchaseNotificationService.Save(pNotification);
        }

        /// <summary>
        /// Responsible for placing notifications in to the queue. Ok, here we go...
        /// </summary>
        private void PlaceNotificationsInQueue(ConfigurationItemNotificationEvent events, ConfigurationItemWorkHistory notification)
        {
            // Records the event that was passed in. The configuration item ID is parsed with no
            // empty check, the same as in the save branch.
            ConfigurationItemNotification cNotification = new ConfigurationItemNotification();
            cNotification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            cNotification.ConfigurationItem = new ConfigurationItem(int.Parse(this.m_strConfigurationItemID));
            cNotification.DateCreated = System.DateTime.Now;
            cNotification.NotificationEvent = events;
            cNotification.Message = notification.Entry;
            ConfigurationItemNotificationService.Save(cNotification);
        }
        #endregion Client Notifications
    }
}
