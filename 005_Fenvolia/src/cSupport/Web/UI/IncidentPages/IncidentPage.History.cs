using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data;
using System.Linq;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Web.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Util;
using KnowledgeApprovalStatusTypes = Fenvolia.cSupport.Entities.KnowledgeApprovalStatusTypes;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
	/// <summary>
	/// 
	/// </summary>
	public partial class IncidentPage : LicensedPageBase
	{
        #region "Event handlers for field value change events from hidden fields"

        /// <summary>
        /// Called when the txtProblemIdFromCategory value is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxHiddenField_txtProblemIdFromCategory_ValueChanged(object sender, EventArgs e)
        {
            var relatedProblem = new ProblemCollection();
            if (String.IsNullOrEmpty(txtProblemIdFromCategory.Value) == false)
            {
                string[] changeIds = txtProblemIdFromCategory.Value.Split(new char[1] { ',' });

                foreach (string entry in changeIds)
                {
                    // The related problem list is replaced, not merged: only ids in this field are
                    // kept, and an empty field clears the list. Each entry must parse as an int;
                    // an empty entry, such as one after a trailing comma, throws FormatException.
                    relatedProblem.Add(new Problem(int.Parse(entry), CurrentIncident.RelatedProblem.LoadSpan));
                }
            }
            // Replace the incident item's related problem list
            //
            CurrentIncident.RelatedProblem = relatedProblem;

            //
            // Recreate the hidden field value
            //
            txtProblemIdFromCategory.Value = "";
            foreach (Problem item in CurrentIncident.RelatedProblem)
            {
                // The rebuilt value ends with a comma, so problems 3 and 8 give "3,8,".
                txtProblemIdFromCategory.Value += item.Identifier.ToString() + ",";
            }

            // The grid and menus are rebuilt after the list is replaced so they show the new
            // items.
            uxGridView_AssociatedWorkItems.DataBind();
            InitMenus();
        }

        /// <summary>
        /// Called when the uxHiddenField_DeleteRelationshipAction value is changed (Remove From
        /// Hierarchy): 1 takes the incident, with its dependents, from its parent, 2 takes its
        /// dependents from it, 3 does both. The history entries name the current rep.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxHiddenField_DeleteRelationshipAction_ValueChanged(object sender, EventArgs e)
        {
            CurrentIncident.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            IncidentRelationshipService.Delete(CurrentIncident, int.Parse(uxHiddenField_DeleteRelationshipAction.Value));

            // Cleared so that the same choice made again is a change of value.
            uxHiddenField_DeleteRelationshipAction.Value = string.Empty;
            InitMenus();
        }

        /// <summary>
        /// Called when the uxHiddenField_NewAssociatedChangeIds value is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxHiddenField_NewAssociatedChangeIds_ValueChanged(object sender, EventArgs e)
        {
            var oTemp = new ChangeCollection();
            // Unlike problems, changes are merged: existing ones are kept and ids from the new-ids
            // field are appended. New entities take the collection's LoadSpan.
            oTemp.Merge(CurrentIncident.AssociatedChanges);

            if (!string.IsNullOrEmpty(uxHiddenField_NewAssociatedChangeIds.Value))
            {
                var arrChangeIds = uxHiddenField_NewAssociatedChangeIds.Value.Split(new char[] { ',' });

                foreach (string sVal in arrChangeIds)
                {
                    oTemp.Add(new Change(int.Parse(sVal), CurrentIncident.AssociatedChanges.LoadSpan));
                }
            }

            CurrentIncident.AssociatedChanges = oTemp;

            // Recreate the hidden fields for additional change ids
            //
            uxHiddenField_AssociatedChangeIds.Value = "";
            foreach (Change item in CurrentIncident.AssociatedChanges)
            {
                // All change ids, old and new, are written here. Example: existing 4 plus "7,9"
                // gives "4,7,9,".
                uxHiddenField_AssociatedChangeIds.Value += item.Identifier.ToString() + ",";
            }

            uxGridView_AssociatedWorkItems.DataBind();
            InitMenus();
        }

        /// <summary>
        /// Called when the AssociatedPurchaseIds value is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxHiddenField_NewAssociatedPurchaseIds_ValueChanged(object sender, EventArgs e)
        {
            PurchaseCollection purchases = new PurchaseCollection();
            // Purchases follow the same merge as changes.
            purchases.Merge(CurrentIncident.AssociatedPurchases);

            if (!string.IsNullOrEmpty(uxHiddenField_NewAssociatedPurchaseIds.Value))
            {
                string[] arrPurchaseIds = uxHiddenField_NewAssociatedPurchaseIds.Value.Split(new char[] { ',' });

                foreach (string sVal in arrPurchaseIds)
                {
                    purchases.Add(new Purchase(Int32.Parse(sVal), CurrentIncident.AssociatedPurchases.LoadSpan));
                }
            }

            CurrentIncident.AssociatedPurchases = purchases;

            // Recreate the hidden fields for additional purchase ids
            uxHiddenField_AssociatedPurchaseIds.Value = "";
            foreach (Purchase item in CurrentIncident.AssociatedPurchases)
            {
                uxHiddenField_AssociatedPurchaseIds.Value += item.Identifier.ToString() + ",";
            }

            uxGridView_AssociatedWorkItems.DataBind();
            InitMenus();
        }

        /// <summary>
        /// Gives the associated items grid the incident's problems, changes and purchases, as the
        /// purchase page gives its own (PurchasePage.Select sorts them).
        /// </summary>
        protected void uxObjectDataSource_AssociatedWorkItems_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            var associatedWorkItems = new List<IWorkItem>();
            if (SysConfig.Global.UseProblemManagement)
            {
                foreach (Problem data in CurrentIncident.RelatedProblem)
                {
                    associatedWorkItems.Add(data);
                }
            }
            if (SysConfig.Global.UseChangeManagement)
            {
                foreach (Change data in CurrentIncident.AssociatedChanges)
                {
                    associatedWorkItems.Add(data);
                }
            }
            if (SysConfig.Global.UsePurchasing)
            {
                foreach (Purchase data in CurrentIncident.AssociatedPurchases)
                {
                    associatedWorkItems.Add(data);
                }
            }
            e.InputParameters.Add("associatedWorkItems", associatedWorkItems);
        }
        #endregion

		#region Methods to handle adding HistoryEntries to the appropriate queue to be saved

        /// <summary>
        /// ref lets the first entry create the queue in the field itself. Until then the field
        /// stays null and UpdateAllHistoryTables skips it.
        /// </summary>
        private void AddEntryToHistoryQueue(ref Queue queHistory, string strEntry)
        {
            if (queHistory == null)
            {
                queHistory = new Queue();
            }
            queHistory.Enqueue(strEntry);
        }

        /// <summary>
        /// Saves all queued entries to the incident history table
        /// 
        /// Note that the appropriate history queue should be filled before this method is
        /// called
        /// </summary>
        /// <param name="timeStamp"></param>
        private void UpdateAllHistoryTables(DateTime timeStamp)
        {
            // The array fixes the save order: audit, work, non-editable work, customer, then
            // system customer. It holds the queue references as they are now, and a null queue is
            // skipped.
            Queue[] workTables = new Queue[5] { m_queAuditHistory, m_queWorkHistory, m_queNonEditableWorkHistory, m_queCustomerWorkHistory, m_queSystemCustomerWorkHistory };
            HistoryTypes historyType = HistoryTypes.IncidentRep;
            object historyData = null;
            StringBuilder sbHistoryTable;
            int nHours = 0;
            int nMinutes = 0;
            bool bIsOwnerHistory = false;

            // check to see if the current repID is new, if so don't make any entries
            //
            if (CurrentRepProxyService.SupportRepresentative.IsNew)
            {
                // The queues are left as they are, so their entries are neither saved nor cleared.
                return;
            }

            HistoryEntryData coreData = new HistoryEntryData();
            coreData.DateCreated = timeStamp;
            coreData.IncidentNumber = CurrentIncident.Number;
            coreData.RepID = CurrentRepProxyService.SupportRepresentative.Identifier;
            // When the current rep is the assignee, the entry gets the incident's group; otherwise
            // it gets the assignee's default group.
            if (CurrentRepProxyService.SupportRepresentative == CurrentIncident.Assignee)
            {
                coreData.RepGroupID = CurrentIncident.Group.Identifier;
            }
            else
            {
                coreData.RepGroupID = CurrentIncident.Assignee.DefaultGroup.Identifier;
            }

            // coreData is shared by every queue in this loop. TimeWorked, IsEditable and
            // bIsOwnerHistory set for one queue carry into every queue after it in the array,
            // including the customer queues.
            foreach (Queue queue in workTables)
            {
                if (queue != null)
                {
                    if (queue == m_queAuditHistory)
                    {
                        historyType = HistoryTypes.IncidentAudit;
                    }
                    else if (queue == m_queCustomerWorkHistory || queue == m_queSystemCustomerWorkHistory)
                    {
                        historyType = HistoryTypes.IncidentCustomer;
                    }
                    else if (queue == m_queWorkHistory)
                    {
                        historyType = HistoryTypes.IncidentRep;
                        nHours = GetIntFieldValue(uxHiddenField_TimeWorkedHr);
                        nMinutes = GetIntFieldValue(uxHiddenField_TimeWorkedMin);
                        // Time worked is stored in minutes, so 1 hour and 30 minutes gives 90.
                        nMinutes += nHours * 60;
                        coreData.TimeWorked = nMinutes;
                    }
                    else if (queue == m_queNonEditableWorkHistory)
                    {
                        historyType = HistoryTypes.IncidentRep;
                        coreData.IsEditable = false;
                        nHours = GetIntFieldValue(uxHiddenField_TimeWorkedHr);
                        nMinutes = GetIntFieldValue(uxHiddenField_TimeWorkedMin);
                        nMinutes += nHours * 60;
                        coreData.TimeWorked = nMinutes;
                    }
                    sbHistoryTable = new StringBuilder();

                    // Loop through all of the entries and concatenate them for return
                    //
                    while (queue.Count > 0)
                    {
                        // Dequeue drains the queue, so a later call does not save these entries
                        // again. Entries are joined with \r\n between them, with none at the end.
                        historyData = queue.Dequeue();
                        if (sbHistoryTable.Length != 0)
                        {
                            sbHistoryTable.Append("\r\n");
                        }
                        sbHistoryTable.Append((string)historyData);
                    }

                    coreData.Entry = sbHistoryTable.ToString();

                    if (historyType == HistoryTypes.IncidentCustomer)
                    {
                        // The owner flag is set only when the joined text equals one of these
                        // constants exactly, which means the queue held that single entry.
                        if (coreData.Entry == HISTORY_INCIDENT_CREATED ||
                            coreData.Entry == HISTORY_INCIDENT_REOPENED ||
                            coreData.Entry == HISTORY_INCIDENT_CLOSED ||
                            coreData.Entry == HISTORY_INCIDENT_ROUTED)
                        {
                            bIsOwnerHistory = true;
                        }
                    }

                    // Remove time worked on incident for the route comments entry.
                    //
                    if (coreData.Entry == string.Format("Route Comments:{0}{1}", Environment.NewLine, HttpUtility.HtmlEncode(uxHiddenField_RoutingComments.Value)))
                    {
                        coreData.TimeWorked = 0;
                    }

                    // Now save the history entry to the DB
                    //
                    using (HistoryProxyService service = new HistoryProxyService())
                    {
                        service.SaveEntryToHistory(historyType, coreData, bIsOwnerHistory);
                    }

                    // Update the Customer_Notify table to note new work entries on the incident
                    //
                    if (historyType == HistoryTypes.IncidentCustomer && queue != m_queSystemCustomerWorkHistory)
                    {
                        PlaceNotificationsInQueue(IncidentNotifcationEvent.NewCustomerHistory, coreData);
                    }
                }
            }
        }

		#endregion

		#region Notification Queue Manipulation

        /// <summary>
        /// Override handled for inner call
        /// </summary>
        /// <param name="events"></param>
        private void PlaceNotificationsInQueue(IncidentNotifcationEvent events)
        {
            // No history entry is passed, so a NewCustomerHistory notification keeps the routing
            // comment, if any, as its message.
            PlaceNotificationsInQueue(events, null);
        }

        /// <summary>
        /// Called to insert individual notification record(s) that will be later used to create and send XML notification message to Incident Notifier service
        /// </summary>
        /// <param name="events"></param>
        private void PlaceNotificationsInQueue(IncidentNotifcationEvent events, HistoryEntryData historyData)
        {
            Data.Proxy.IncidentNotification incidentNotification = null;
            using (Data.Proxy.IncidentNotificationProxyService proxyIncidentService = new Data.Proxy.IncidentNotificationProxyService())
            {
                incidentNotification = new Data.Proxy.IncidentNotification();
                // An Acknowledgment flag takes over, and the other flags in events are not queued
                // in that call. The incident is fetched again through IncidentService instead of
                // using CurrentIncident.
                if ((events & IncidentNotifcationEvent.Acknowledgment) > 0)
                {
                    IncidentNotificationService incidentNotificationService = new IncidentNotificationService();
                    incidentNotification = incidentNotificationService.GetNotification(IncidentService.Get(CurrentIncident.Identifier, new IncidentLoadSpan(false)), events);
                    incidentNotification.EventType = IncidentNotifcationEvent.Acknowledgment;
                    proxyIncidentService.AddNotification(incidentNotification);
                }
                else
                {
                    incidentNotification.Author = new SupportRepresentative(CurrentIncident.Author.Identifier);
                    incidentNotification.Category = new Category(CurrentIncident.Category.Identifier);
                    incidentNotification.CurrentRep = new SupportRepresentative(CurrentIncident.Assignee.Identifier);
                    incidentNotification.Customer = new Customer(CurrentIncident.Customer.Identifier);

                    incidentNotification.IncidentDescription = CurrentIncident.IssueDescription;
                    incidentNotification.Incident = new Incident(CurrentIncident.Identifier);
                    incidentNotification.IncidentNumber = CurrentIncident.Number;
                    incidentNotification.IncidentOpenedDate = CurrentIncident.CreatedDate;
                    incidentNotification.IncidentPriority = CurrentIncident.Priority;
                    incidentNotification.IncidentResolution = CurrentIncident.IssueResolution;
                    incidentNotification.PreviousRep = new SupportRepresentative(CurrentIncident.PreviousAssignee.Identifier);
                    incidentNotification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    // This message goes with Create, Route and Reopend. NewCustomerHistory
                    // replaces it with the history entry when historyData is given. The
                    // IncidentClosed notification, checked after it, then carries that text too.
                    if (uxHiddenField_RoutingComments.Value.Trim().Length > 0)
                    {
                        incidentNotification.Message = "COMMENT: " + uxHiddenField_RoutingComments.Value;
                    }
                    // Each set flag adds the same notification object with its EventType changed.
                    // The order is Create, Route, Reopend, NewCustomerHistory, IncidentClosed.
                    if ((events & IncidentNotifcationEvent.Create) > 0)
                    {
                        incidentNotification.EventType = IncidentNotifcationEvent.Create;
                        proxyIncidentService.AddNotification(incidentNotification);
                    }
                    if ((events & IncidentNotifcationEvent.Route) > 0)
                    {
                        incidentNotification.EventType = IncidentNotifcationEvent.Route;
                        proxyIncidentService.AddNotification(incidentNotification);
                    }
                    if ((events & IncidentNotifcationEvent.Reopend) > 0)
                    {
                        incidentNotification.EventType = IncidentNotifcationEvent.Reopend;
                        proxyIncidentService.AddNotification(incidentNotification);
                    }
                    if ((events & IncidentNotifcationEvent.NewCustomerHistory) > 0)
                    {
                        incidentNotification.EventType = IncidentNotifcationEvent.NewCustomerHistory;
                        if (historyData != null)
                        {
                            incidentNotification.Message = historyData.Entry;
                        }
                        proxyIncidentService.AddNotification(incidentNotification);
                    }
                    if ((events & IncidentNotifcationEvent.IncidentClosed) > 0)
                    {
                        incidentNotification.EventType = IncidentNotifcationEvent.IncidentClosed;
                        proxyIncidentService.AddNotification(incidentNotification);
                    }
                }
            }
        }

		#endregion

        #region Save Ticket to KBase methods

        private void CopyIncidentToKnowledgeBase(DateTime timeStamp)
        {
            //Add KB Entry
            KnowledgeEntry kbEntry = new KnowledgeEntry();
            kbEntry.Category = new Category(CurrentIncident.Category.Identifier);
            kbEntry.CreatedDate = timeStamp;
            kbEntry.Problem = CurrentIncident.IssueDescription;
            kbEntry.Resolution = CurrentIncident.IssueResolution;
            kbEntry.Source = "Incident Ticket";
            kbEntry.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, new SupportRepresentativeLoadSpan(true));
            // Entries made while approval is on wait as Pending; otherwise they are approved at
            // once.
            if (SysConfig.Knowledge.UseApproval)
            {
                kbEntry.ApprovalStatus = KnowledgeApprovalStatusTypes.PendingApproval;
            }
            else
            {
                kbEntry.ApprovalStatus = KnowledgeApprovalStatusTypes.Approved;
            }
            kbEntry.Number = UniqueNumberGenerator.GetUniqueNumber();
            kbEntry.IncidentNumber = CurrentIncident.Number;

            KnowledgeEntryService.Save(kbEntry);

            using (KBaseProxyService kbProxy = new KBaseProxyService())
            {
                // Attachments are copied after the entry is saved, keyed by the incident number
                // and the new entry's number.
                kbProxy.CopyIncidentAttachmentsToKBase(CurrentIncident.Number, kbEntry.Number);
            }
        }

        #endregion

		/// <summary>
        /// This method is called after a sucessful (non-cancelled) save dialog has been displayed.
        /// 
        /// It is responbile for the following:
        /// 1.	Normalizing the number of hours and number of minutes worked
        /// 2.	Applying the time worked to the incident's service contract when that option is set.
        /// 3.	Create entries in the respective histories (Tech table, audit or customer table).
        /// </summary>
        private void HandleSaveDialogWorkHistory()
        {
            int nHours = GetIntFieldValue(uxHiddenField_TimeWorkedHr);
            int nMinutes = GetIntFieldValue(uxHiddenField_TimeWorkedMin);

            // Make sure nMinutes is less than 60 to ensure the correct conversion into nHours
            //
            if (nMinutes > 59)
            {
                // Example: 1 hour and 135 minutes becomes 3 hours and 15 minutes. Values under 60,
                // including negatives, are left as entered.
                nHours += (int)nMinutes / 60;
                nMinutes = nMinutes % 60;
            }

            // With no work text, time alone goes to the non-editable queue as a time-worked entry;
            // with text, the text goes to the editable work queue. Either way
            // UpdateAllHistoryTables attaches the time worked to that entry.
            if (uxHiddenField_SaveDialogWorkHistory.Value.Trim() == "")
            {
                // If the tech work history value is empty, check to see if there was
                // just time that was entered.
                //
                if (nHours != 0 || nMinutes != 0)
                {
                    AddEntryToHistoryQueue(ref m_queNonEditableWorkHistory,
                        String.Format(HISTORY_INCIDENT_TIME_WORKED,
                        nHours.ToString(), nMinutes.ToString()));
                }
            }
            else
            {
                // Only < and > are escaped. The field is cleared so the same text is not queued
                // again on a later save.
                AddEntryToHistoryQueue(ref m_queWorkHistory, uxHiddenField_SaveDialogWorkHistory.Value.Replace("<", "&lt;").Replace(">", "&gt;"));
                uxHiddenField_SaveDialogWorkHistory.Value = "";
            }

            // Save the customer work history
            if (uxHiddenField_SaveDialogCustomerWorkHistory.Value.Trim() != "")
            {
                AddEntryToHistoryQueue(ref m_queCustomerWorkHistory, uxHiddenField_SaveDialogCustomerWorkHistory.Value.Replace("<", "&lt;").Replace(">", "&gt;"));
                uxHiddenField_SaveDialogCustomerWorkHistory.Value = "";
            }
            else if (uxHiddenField_SaveDialogCustomerWorkHistory.Value.Trim() == String.Empty)
            {
                if (nHours != 0 || nMinutes != 0)
                {
                    // AUTO posting will post nHours + nMinutes but not SuggestSitePost (configurable and cannot edit)
                    if (SysConfig.Incident.CustWorkHistory.Enabled && SysConfig.Incident.CustWorkHistory.AutoPost == CustWHPostMethod.Automatically)
                    {
                        AddEntryToHistoryQueue(ref m_queCustomerWorkHistory, String.Format(HISTORY_INCIDENT_TIME_WORKED,
                            nHours.ToString(), nMinutes.ToString()));
                        uxHiddenField_SaveDialogCustomerWorkHistory.Value = "";
                    }
                }
            }
            // apply the time worked to the service contract if the setting is on
            bool autoApplyToSiteServ = bool.Parse(uxHiddenField_ApplyTimeWorkedToServiceContract.Value);
            // bool.Parse above throws unless the field holds "true" or "false", ignoring case and
            // surrounding white space. Only contracts with DurationCountType 1 are charged.
            if (autoApplyToSiteServ && CurrentIncident.ServiceContract.DurationCountType == 1)
            {
                if (nHours != 0 || nMinutes != 0)
                {
                    // The contract is read again before UsedCount is raised, so the minutes are
                    // added to the stored count. Example: 2 hours 15 minutes adds 135.
                    ServiceContract oServiceContract = ServiceContractService.Get(CurrentIncident.ServiceContract.Identifier,
                        CurrentIncident.ServiceContract.LoadSpan);
                    oServiceContract.UsedCount += nMinutes + (nHours * 60);
                    oServiceContract.ModifiedDate = DateTime.Now;
                    oServiceContract.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    ServiceContractService.Save(oServiceContract);
                    // CurrentIncident takes the saved contract, so the notification and audit
                    // entries below use its identifier and author.
                    CurrentIncident.ServiceContract = oServiceContract;
                    // notify
                    ServiceContractNotification oNotification = new ServiceContractNotification();
                    oNotification.Author = new SupportRepresentative(CurrentIncident.ServiceContract.Author.Identifier);
                    oNotification.DateCreated = DateTime.Now;
                    oNotification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    oNotification.ServiceContract = new Entities.ServiceContract(CurrentIncident.ServiceContract.Identifier);
                    oNotification.ServiceContractEvent = ServiceContractNotificationEvent.ContractDecremented;
                    oNotification.Message = String.Format("{0}:{1}", ((int)EntityTypes.Incident).ToString(), CurrentIncident.Identifier);
                    // also set the guid
                    oNotification.Guid = Guid.NewGuid();
                    ServiceContractNotificationService.Save(oNotification);
                    //add the audit entry
                    ServiceContractAuditHistory oServiceContractAuditHistory = new ServiceContractAuditHistory();
                    oServiceContractAuditHistory.CreatedDate = DateTime.Now;
                    oServiceContractAuditHistory.Entry = ServiceContractAuditHistoryService.AuditServiceContractTimeUsed(CurrentIncident,
                        nMinutes + (nHours * 60));
                    oServiceContractAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    oServiceContractAuditHistory.ServiceContract = new Entities.ServiceContract(CurrentIncident.ServiceContract.Identifier);
                    ServiceContractAuditHistoryService.Save(oServiceContractAuditHistory);
                    // Besides the contract's own audit history, the same minutes are queued for
                    // the incident's audit history, which UpdateAllHistoryTables saves.
                    AddEntryToHistoryQueue(ref m_queAuditHistory, ServiceContractAuditHistoryService.AuditWorkItemTimeUsed
                        (CurrentIncident.ServiceContract, nMinutes + (nHours * 60)));
                }
            }
            return;
        }

        /// <summary>
        /// Called to get the Integer value from several different different control types that it's value be stored as an integer.
        /// </summary>
        /// <param name="txtIntField">
        /// Can be several different types of controls:    Webforms.TextBox, HtmlControl.HtmlInputHidden or Webforms.HiddenField
        /// </param>
        private int GetIntFieldValue(Control txtIntField)
        {
            int nFieldValue = 0;
            string strValue = null;

            if (txtIntField is TextBox)
            {
                strValue = (txtIntField as TextBox).Text;
            }
            else if (txtIntField is HtmlInputHidden)
            {
                strValue = (txtIntField as HtmlInputHidden).Value;
            }
            else if (txtIntField is HiddenField)
            {
                strValue = (txtIntField as HiddenField).Value;
            }
            // TryParse leaves 0 for an empty, non-numeric or out-of-range value. It also leaves 0
            // for any other control type, where strValue stays null.
            int.TryParse(strValue, out nFieldValue);
            
            return nFieldValue;
        }

        /// <summary>
        /// Constructs the client-side script for customer and company comments
        /// </summary>
        /// <returns></returns>
        private StringBuilder GetCustomerCommentsScript()
        {
            // Both flags are set before any Comments value is read below.
            CurrentIncident.LoadSpan.Customer.Comments.Load = true;
            CurrentIncident.LoadSpan.Company.Comments.Load = true;

            // Construct the client side "showCustomerComments" JavaScript call with all of
            // the comments in the argument list.
            //
            StringBuilder sbScript = new StringBuilder();
            // The company comments and both headings appear only when the customer and company are
            // both existing records. The "Customer Comments:" heading is added only when both have
            // comments. Example: company "A" and customer "B" give Company
            // Comments:\r\nA\r\n\r\nCustomer Comments:\r\nB.
            if (!CurrentIncident.Customer.IsNew && !CurrentIncident.Company.IsNew)
            {
                // Display the comment boxes if the site and or company has a comment
                //
                if (CurrentIncident.Company.Comments.Length > 0)
                {
             
                    sbScript.Append("Company Comments:");
                    sbScript.Append(@"\r\n");
                    // Backslashes are doubled before line breaks become the two-character \r\n
                    // escapes, and both must stay before the quote escaping below. In any other
                    // order the added backslashes would be doubled again. Example: C:\x, a line
                    // break, then y becomes C:\\x\r\ny as literal characters in the JavaScript
                    // string.
                    sbScript.Append(CurrentIncident.Company.Comments.Replace(@"\", @"\\").Replace("\r\n", @"\r\n"));
                    if (CurrentIncident.Customer.Comments.Length > 0)
                    {
                        sbScript.Append(@"\r\n");
                        sbScript.Append(@"\r\n");
                        sbScript.Append("Customer Comments:");
                        sbScript.Append(@"\r\n");
                    }
                }
            }
            // Customer comments are appended whenever the customer exists. They get no heading
            // when the company has no comments or is new.
            if (!CurrentIncident.Customer.IsNew && CurrentIncident.Customer.Comments.Length > 0)
            {
                sbScript.Append(CurrentIncident.Customer.Comments.Replace(@"\", @"\\").Replace("\r\n", @"\r\n"));
            }
            // Escape the single quote marks in the script.  The backslash-r-backslash-n
            // characters are already in place, so the quotes are escaped manually.
            //
            sbScript.Replace("'", @"\'");
            // A "</" inside the text would end the enclosing script element, so it is written as
            // "<\/", which JavaScript reads as the same two characters.
            sbScript.Replace("</", @"<\/");

            // The wrapper is added after all escaping so its own quotes stay unescaped. It is
            // added even when no comment was appended, giving showCustomerComments('');
            sbScript.Insert(0, "showCustomerComments('");
            sbScript.Append("');");
            return sbScript;
        }

        /// <summary>
        /// Called when the uxHiddenField_CustomerId value is changed.  It shows the customer comments,
        /// loads the customer field values, recalculates the effective SLA and opens the service contract
        /// or open incidents dialog when configured.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxHiddenField_CustomerId_ValueChanged(object sender, EventArgs e)
        {
            StringBuilder sbScript = GetCustomerCommentsScript();

            // This method loads the field values found in the customer object onto the
            // webform -- it is here because it is needed both during (Load and during post
            // backs when other parts of the form are changed (category, site, etc...)
            //
            LoadCustomerFieldValues();

            // This method recalculates the effective SLA for the incident
            LoadEffectiveSla();

            bool serviceContractsDialogDisplayed = false;
            if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents)
            {
                sbScript.Append(Environment.NewLine);
                sbScript.Append(String.Format("WorkItem.selectNewServiceContract({0});", (int)EntityTypes.Incident));
                // the service contract dialog is displayed instead of the open ticket dialog
                // since there can only be one of these dialogs at a time
                //
                serviceContractsDialogDisplayed = true;
            }

            if (SysConfig.Global.UseMultiLevelCompanies)
            {
                CustomerLoadSpan loadSpan = new CustomerLoadSpan();

                loadSpan.Companies.Load = true;

                Customer customer = CustomerService.Get(Int32.Parse(uxHiddenField_CustomerId.Value), loadSpan);
                int count = customer.Companies.Count;
            }
            if (SysConfig.Incident.Features.DisplayOpenTicketCustPrompt && uxLabel_OpenTicketCount.Text != "0" && !serviceContractsDialogDisplayed) 
            {
                // The prompt is skipped when the label shows "0" or the service contract dialog
                // was queued above.
                sbScript.Append(Environment.NewLine);
                sbScript.Append("$(function () { FenvoliaDialog.open('uxFenvoliaDialog_OpenIncidentsPrompt');FenvoliaDialog.uxFenvoliaDialog_OpenIncidentsPrompt.css('min-height', '0px'); });");
            }

            // GetCustomerCommentsScript always returns at least the showCustomerComments call, so
            // the script is always registered here. Startup scripts with the same type and key are
            // registered only once per request.
            if (sbScript.Length > 0)
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "handleCustomerSelectionJS", sbScript.ToString(), true);
            }

            // update the effective SLA display
            uxAssigneeInfo.ServiceLevelAgreement = CurrentIncident.EffectiveSla;

            // rebind new plotted contacts/customers to notify grid
            if (SysConfig.Global.OthersToNotifyEnabled)
            {
                uxOthersToNotify_Incident.BindGrid();
            }
        }
    }
}
