/*
 * Shows the custom notifications set up for one entity type, picked from a tree of notification
 * events, in a grid where rows can be opened, added or deleted. The selection travels through a
 * hidden field holding "entityType:event": tree clicks, the All link, the Clear button and a
 * NotificationEvent query string all write that field, and each write is followed by a grid
 * rebind. The object data source reads the field during Selecting and passes it to the static
 * Select method, which loads, sorts and filters the matching notifications. After binding, the
 * DataBound handler uses the same field to build row links and to show or hide the New and Delete
 * links. EntityType must be set before Page_Load, because it chooses the tree, the services and
 * the link targets.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Interfaces;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.Desktop.UserControls.Configuration.Notifications
{

    public partial class CustomNotifications : System.Web.UI.UserControl
    {

        #region Event Handlers

        /// <summary>
        /// Setup runs only on the first request; on postbacks the trees, stylesheet and selection
        /// come back from view state and the tree and hidden field handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // ScriptManager.GetCurrent returns null when the page has no ScriptManager, so
                // this line needs one on the host page. The script path is resolved relative to
                // this control.
                ScriptManager.GetCurrent(Page).Scripts.Add(new ScriptReference(ResolveUrl("CustomNotifications.ascx.js")));

                // The skin name builds the TreeView stylesheet path that InitializeStyleSheet adds
                // to the page head.
                InitializeStyleSheet("FenvoliaOffice2007");

                // Publishes this control's ClientID plus an underscore to client script, giving it
                // the prefix of the control's child element ids. Selecting registers the same
                // block under the same key, so it is emitted only once per response.
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "CustomNotificationClientIdScript", string.Format("var CustomNotificationClientId = '{0}_';", ClientID), true);

                // A NotificationEvent in the query string preselects that event, so returning from
                // an edit page can show the same list again.
                if (Request.QueryString["NotificationEvent"] != null)
                {
                    string notificationEvent = Request.QueryString["NotificationEvent"];
                    // Stays null when the entity type has no tree here or no node carries that
                    // event value; in that case nothing is selected and the grid is not bound.
                    Telerik.Web.UI.RadTreeNode foundNode = null;
                    switch ((int)EntityType)
                    {
                        case EntityTypes.Incident:
                            foundNode = uxTreeView_IncidentCustomNotifications.FindNodeByValue(notificationEvent);
                            break;
                        case EntityTypes.Change:
                            foundNode = uxTreeView_ChangeCustomNotifications.FindNodeByValue(notificationEvent);
                            break;
                        case EntityTypes.Problem:
                            foundNode = uxTreeView_ProblemCustomNotifications.FindNodeByValue(notificationEvent);
                            break;
                        case EntityTypes.Purchase:
                            foundNode = uxTreeView_PurchaseCustomNotifications.FindNodeByValue(notificationEvent);
                            break;
                        case EntityTypes.ServiceContract:
                            foundNode = uxTreeView_ServiceContractCustomNotifications.FindNodeByValue(notificationEvent);
                            break;
                    }

                    if (foundNode != null)
                    {
                        // Top-level nodes have no parent, so expanding happens only for nested
                        // event nodes.
                        if (foundNode.ParentNode != null)
                        {
                            foundNode.ParentNode.Expanded = true;
                        }
                        foundNode.Selected = true;

                        // Builds the same "entityType:event" value that tree selection would
                        // produce, using the raw query string text as the event part. Select and
                        // DataBound both parse it later.
                        uxHiddenField_CustomNotification.Value = string.Format("{0}:{1}", (int)EntityType, Request.QueryString["NotificationEvent"]);
                        // Binds at once so the first page view already lists the notifications for
                        // the preselected event.
                        uxGridView_CustomNotifications.DataBind();
                    }
                }

                // Exactly one tree is made visible, the one matching EntityType. For any other
                // value no tree is switched on here.
                switch ((int)EntityType)
                {
                    case (int)(EntityTypes.Incident):
                        uxTreeView_IncidentCustomNotifications.Visible = true;
                        break;
                    case (int)(EntityTypes.Change):
                        uxTreeView_ChangeCustomNotifications.Visible = true;
                        break;
                    case (int)(EntityTypes.Problem):
                        uxTreeView_ProblemCustomNotifications.Visible = true;
                        break;
                    case (int)(EntityTypes.Purchase):
                        uxTreeView_PurchaseCustomNotifications.Visible = true;
                        break;
                    case (int)(EntityTypes.ServiceContract):
                        uxTreeView_ServiceContractCustomNotifications.Visible = true;
                        break;
                }
                // Runs after the visible tree is chosen, so hidden nodes are removed from the tree
                // the user will actually see.
                RemoveDisabledFunctionality();
            }
        }

        /// <summary>
        /// Check for approval enable/disable
        /// </summary>
        private void RemoveDisabledFunctionality()
        {
            // Hides tree nodes for features switched off in system configuration. Only the
            // Incident, Change and Purchase trees are trimmed; the Problem and ServiceContract
            // trees are left whole.
            switch ((int)EntityType)
            {
                case (int)(EntityTypes.Incident):
                    if (!SysConfig.Incident.Approvals.Enabled)
                    {
                        // FindNodeByText returns null when no node has that text, so each tree
                        // trimmed here must contain a node labelled "Approvals".
                        uxTreeView_IncidentCustomNotifications.FindNodeByText("Approvals").Visible = false;
                    }
                    if (!SysConfig.Incident.Features.AcknowledgementEnabled)
                    {
                        // Event nodes are found by the event enum value cast to long and turned
                        // into a string, the same value form the tree uses as node values and the
                        // query string carries. Each node looked up must exist in the tree.
                        uxTreeView_IncidentCustomNotifications.FindNodeByValue(((long)IncidentNotifcationEvent.Acknowledgment).ToString()).Visible = false;
                        uxTreeView_IncidentCustomNotifications.FindNodeByValue(((long)IncidentNotifcationEvent.AcknowledgmentWarning).ToString()).Visible = false;
                        uxTreeView_IncidentCustomNotifications.FindNodeByValue(((long)IncidentNotifcationEvent.AcknowledgmentExceeded).ToString()).Visible = false;
                    }
                    if (!SysConfig.Incident.CustWorkHistory.Enabled)
                    {
                        uxTreeView_IncidentCustomNotifications.FindNodeByValue(((long)IncidentNotifcationEvent.CustomerWorkHistoryAdded).ToString()).Visible = false;
                    }
                    if (!SysConfig.Global.EUDEnabled)
                    {
                        uxTreeView_IncidentCustomNotifications.FindNodeByValue(((long)IncidentNotifcationEvent.EudUpdate).ToString()).Visible = false;
                    }
                    break;
                case (int)(EntityTypes.Change):
                    if (!SysConfig.Incident.Approvals.Enabled)
                    {
                        uxTreeView_ChangeCustomNotifications.FindNodeByText("Approvals").Visible = false;
                    }
                    if (!SysConfig.Global.EUDEnabled)
                    {
                        uxTreeView_ChangeCustomNotifications.FindNodeByValue(((long)ChangeNotificationEvent.EudUpdate).ToString()).Visible = false;
                    }
                    break;
                case (int)(EntityTypes.Purchase):
                    if (!SysConfig.Incident.Approvals.Enabled)
                    {
                        uxTreeView_PurchaseCustomNotifications.FindNodeByText("Approvals").Visible = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds the TreeView stylesheet for the given skin name, e.g.
        /// "~/RadControls/FenvoliaOffice2007/TreeView.FenvoliaOffice2007.css".
        /// </summary>
        private void InitializeStyleSheet(string style)
        {
            System.Web.UI.HtmlControls.HtmlLink cssLinkTreeView = new System.Web.UI.HtmlControls.HtmlLink();
            cssLinkTreeView.Href = "~/RadControls/" + style + "/TreeView." + style + ".css";
            cssLinkTreeView.Attributes.Add("type", "text/css");
            cssLinkTreeView.Attributes.Add("rel", "stylesheet");
            // Page.Header is null unless the page head has runat="server", so the host page must
            // provide one.
            Page.Header.Controls.Add(cssLinkTreeView);
        }

        /// <summary>
        /// The Custom Noticiation hidden field value has changed because the tree
        /// nodes were selected. Just rebind to the result set.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxHiddenField_CustomNotification_ValueChanged(object sender, EventArgs e)
        {
            // The hidden field has already been changed by client script after a tree selection;
            // rebinding makes Selecting read the new value.
            uxGridView_CustomNotifications.DataBind();
        }

        /// <summary>
        /// Clears the datagrid's custom notifications
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_ClearGrid_Click(object sender, EventArgs e)
        {
            // "0" has no colon, so DataBound hides both the New and Delete links, and Select reads
            // 0 as the entity type and never touches an event part.
            uxHiddenField_CustomNotification.Value = "0";
            uxGridView_CustomNotifications.DataBind();
        }

        protected void uxLinkButton_All_Click(object sender, EventArgs e)
        {
            // An event part of 0 asks Select for every notification of the entity type, and
            // DataBound then shows grid column 2 and hides the New link.
            uxHiddenField_CustomNotification.Value = string.Format("{0}:0", (int)EntityType);
            uxGridView_CustomNotifications.DataBind();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs before every Select call and passes the hidden field's current "entityType:event"
        /// value as the entityId argument.
        /// </summary>
        protected void uxObjectDataSource_CustomNotifications_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters.Add("entityId", uxHiddenField_CustomNotification.Value);

            // Registered again here because Page_Load registers it only on the first request,
            // while data binding can also happen on postbacks.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "CustomNotificationClientIdScript", string.Format("var CustomNotificationClientId = '{0}_';", ClientID), true);
        }

        /// <summary>
        /// Called by the object data source with its sort expression and the hidden field value.
        /// The entity type picks the load span and the services; an event part of None loads all
        /// notifications of that type, and any other event loads only those for it. An entity type
        /// matching none of the cases gives an empty list.
        /// </summary>
        public static List<ICustomNotification> uxObjectDataSource_CustomNotifications_Select(string sortExpression, string entityId)
        {
            var items = new List<ICustomNotification>();

            var delimiter = ":";
            // For "3:16" the split gives ["3", "16"]. A value without a colon gives one part,
            // which works only while the entity type matches no case, since each case reads
            // split[1].
            var split = entityId.Split(delimiter.ToCharArray());

            // Throws FormatException when the first part is not an integer.
            int entityType = int.Parse(split[0]);
            switch (entityType)
            {
                case (int)EntityTypes.Change:
                    // The load span is built with nothing loaded, and only the fields the grid
                    // shows are switched on: subject, recipients, delivery priority and event.
                    var changeNotificationLoadSpan = new ChangeCustomNotificationLoadSpan(false);
                    changeNotificationLoadSpan.Subject.Load = true;
                    changeNotificationLoadSpan.Recipients.Load = true;
                    changeNotificationLoadSpan.DeliveryPriority.Load = true;
                    changeNotificationLoadSpan.NotificationEvent.Load = true;

                    var notificationEvent = (ChangeNotificationEvent)long.Parse(split[1]); //Huge Bug: Int16 doesn't have a sufficient working set to get off the assigned event which is set by shifting 1 left 44 times.
                    ChangeCustomNotificationCollection changeNotifications;
                    if (notificationEvent == ChangeNotificationEvent.None)
                    {
                        changeNotifications = ChangeCustomNotificationCollectionService.Get(changeNotificationLoadSpan);
                    }
                    else
                    {
                        changeNotifications = ChangeCustomNotificationCollectionService.GetForNotificationEvent(changeNotificationLoadSpan, notificationEvent);
                    }

                    // Sorting is done in memory on the loaded collection, and only when the grid
                    // supplies a sort expression.
                    if (!string.IsNullOrEmpty(sortExpression))
                    {
                        changeNotifications.Sort(sortExpression);
                    }

                    foreach (var cn in changeNotifications)
                    {
                        // When others-to-notify is switched off globally, those recipient flags
                        // are removed from each loaded item before it reaches the grid, so the
                        // recipients shown and the RecipientsInt key used in DataBound do not
                        // include them.
                        if (!SysConfig.Global.OthersToNotifyEnabled)
                        {
                            cn.Recipients = DisableOthersToNotifyRecipients(cn.Recipients);
                        }
                        items.Add(cn);
                    }
                    break;
                case (int)EntityTypes.Incident:
                    var incidentNotificationLoadSpan = new IncidentCustomNotificationLoadSpan(false);
                    incidentNotificationLoadSpan.Subject.Load = true;
                    incidentNotificationLoadSpan.Recipients.Load = true;
                    incidentNotificationLoadSpan.DeliveryPriority.Load = true;
                    incidentNotificationLoadSpan.NotificationEvent.Load = true;

                    var incidentNotificationEvent = (IncidentNotifcationEvent)long.Parse(split[1]); //Huge Bug: Int16 doesn't have a sufficient working set to get off the assigned event which is set by shifting 1 left 44 times.
                    IncidentCustomNotificationCollection incidentNotifications;
                    if (incidentNotificationEvent == IncidentNotifcationEvent.None)
                    {
                        incidentNotifications = IncidentCustomNotificationCollectionService.Get(incidentNotificationLoadSpan);
                    }
                    else
                    {
                        incidentNotifications = IncidentCustomNotificationCollectionService.GetForNotificationEvent(incidentNotificationLoadSpan, incidentNotificationEvent);
                    }

                    if (!string.IsNullOrEmpty(sortExpression))
                    {
                        incidentNotifications.Sort(sortExpression);
                    }

                    foreach (var incn in incidentNotifications)
                    {
                        if (!SysConfig.Global.OthersToNotifyEnabled)
                        {
                            incn.Recipients = DisableOthersToNotifyRecipients(incn.Recipients);
                        }
                        items.Add(incn);
                    }
                    break;
                case (int)EntityTypes.Problem:
                    var problemNotificationLoadSpan = new ProblemCustomNotificationLoadSpan(false);
                    problemNotificationLoadSpan.Subject.Load = true;
                    problemNotificationLoadSpan.Recipients.Load = true;
                    problemNotificationLoadSpan.DeliveryPriority.Load = true;
                    problemNotificationLoadSpan.NotificationEvent.Load = true;

                    // Problem and Purchase events are parsed as long and narrowed to int before
                    // the enum cast; ServiceContract parses straight to int.
                    var problemNotificationEvent = (ProblemNotificationEvent)(int)long.Parse(split[1]);
                    ProblemCustomNotificationCollection problemNotifications;
                    if (problemNotificationEvent == ProblemNotificationEvent.None)
                    {
                        problemNotifications = ProblemCustomNotificationCollectionService.Get(problemNotificationLoadSpan);
                    }
                    else
                    {
                        problemNotifications = ProblemCustomNotificationCollectionService.GetForNotificationEvent(problemNotificationLoadSpan, problemNotificationEvent);
                    }

                    if (!string.IsNullOrEmpty(sortExpression))
                    {
                        problemNotifications.Sort(sortExpression);
                    }

                    foreach (var icn in problemNotifications)
                    {
                        if (!SysConfig.Global.OthersToNotifyEnabled)
                        {
                            icn.Recipients = DisableOthersToNotifyRecipients(icn.Recipients);
                        }
                        items.Add(icn);
                    }
                    break;
                case (int)EntityTypes.Purchase:
                    var purchaseNotificationLoadSpan = new PurchaseCustomNotificationLoadSpan(false);
                    purchaseNotificationLoadSpan.Subject.Load = true;
                    purchaseNotificationLoadSpan.Recipients.Load = true;
                    purchaseNotificationLoadSpan.DeliveryPriority.Load = true;
                    purchaseNotificationLoadSpan.NotificationEvent.Load = true;

                    var purchaseNotificationEvent = (PurchaseNotificationEvent)(int)long.Parse(split[1]);
                    PurchaseCustomNotificationCollection purchaseNotifications;
                    if (purchaseNotificationEvent == PurchaseNotificationEvent.None)
                    {
                        purchaseNotifications = PurchaseCustomNotificationCollectionService.Get(purchaseNotificationLoadSpan);
                    }
                    else
                    {
                        purchaseNotifications = PurchaseCustomNotificationCollectionService.GetForNotificationEvent(purchaseNotificationLoadSpan, purchaseNotificationEvent);
                    }

                    if (!string.IsNullOrEmpty(sortExpression))
                    {
                        purchaseNotifications.Sort(sortExpression);
                    }

                    foreach (var pcn in purchaseNotifications)
                    {
                        if (!SysConfig.Global.OthersToNotifyEnabled)
                        {
                            pcn.Recipients = DisableOthersToNotifyRecipients(pcn.Recipients);
                        }
                        items.Add(pcn);
                    }
                    break;
                case (int)EntityTypes.ServiceContract:
                    var serviceContractNotificationLoadSpan = new ServiceContractCustomNotificationLoadSpan(false);
                    serviceContractNotificationLoadSpan.Subject.Load = true;
                    serviceContractNotificationLoadSpan.Recipients.Load = true;
                    serviceContractNotificationLoadSpan.DeliveryPriority.Load = true;
                    serviceContractNotificationLoadSpan.NotificationEvent.Load = true;

                    var serviceContractNotificationEvent = (ServiceContractNotificationEvent)int.Parse(split[1]);
                    ServiceContractCustomNotificationCollection serviceContractNotifications;
                    if (serviceContractNotificationEvent == ServiceContractNotificationEvent.None)
                    {
                        serviceContractNotifications = ServiceContractCustomNotificationCollectionService.Get(serviceContractNotificationLoadSpan);
                    }
                    else
                    {
                        serviceContractNotifications = ServiceContractCustomNotificationCollectionService.GetForNotificationEvent(serviceContractNotificationLoadSpan, serviceContractNotificationEvent);
                    }

                    if (!string.IsNullOrEmpty(sortExpression))
                    {
                        serviceContractNotifications.Sort(sortExpression);
                    }

                    // Service contract items are added as loaded; no others-to-notify flags are
                    // removed for this type.
                    foreach (var scn in serviceContractNotifications)
                    {
                        items.Add(scn);
                    }
                    break;
            }
            return items;
        }

        /// <summary>
        /// Removes the three others-to-notify flags from the mask and keeps every other bit. Each
        /// flag is subtracted only when it is present, so a flag that is absent never borrows from
        /// other bits. A mask of CustomerAndCcOthersToNotify plus other recipients comes back with just those
        /// other recipients.
        /// </summary>
        private static IncidentNotificationRecipient DisableOthersToNotifyRecipients(IncidentNotificationRecipient recipients)
        {
            // The work is done on an int copy so the flag values can be subtracted; the original
            // recipients value is only tested.
            int newRecipients = (int)recipients;

            // The test is on the original value, so each flag is checked against the unmodified
            // mask even after an earlier subtraction.
            if ((recipients & IncidentNotificationRecipient.OthersToNotify) > 0)
            {
                newRecipients -= (int)IncidentNotificationRecipient.OthersToNotify;
            }

            if ((recipients & IncidentNotificationRecipient.CustomerAndCcOthersToNotify) > 0)
            {
                newRecipients -= (int)IncidentNotificationRecipient.CustomerAndCcOthersToNotify;
            }

            if ((recipients & IncidentNotificationRecipient.AssigneeAndCcOthersToNotify) > 0)
            {
                newRecipients -= (int)IncidentNotificationRecipient.AssigneeAndCcOthersToNotify;
            }
            return (IncidentNotificationRecipient)newRecipients;
        }

        /// <summary>
        /// Runs after every grid bind. It finishes each row's link, merges the recipients already
        /// covered by the listed rows, and compares them with the recipients available for the
        /// selected event to decide whether New is offered.
        /// </summary>
        protected void uxGridView_CustomNotifications_DataBound(object sender, EventArgs e)
        {
            uxGridView_CustomNotifications.Visible = true;

            var delimiter = ":";
            var split = uxHiddenField_CustomNotification.Value.Split(delimiter.ToCharArray());

            // Starts empty and gains each row's recipient flags by bitwise OR, so it ends as the
            // union of recipients covered by every listed notification.
            var recipientsSelectedFromTreeNodes = (IncidentNotificationRecipient)0;
            foreach (System.Web.UI.WebControls.GridViewRow row in (sender as System.Web.UI.WebControls.GridView).Rows)
            {
                if (row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
                {
                    var identifier = (sender as System.Web.UI.WebControls.GridView).DataKeys[row.RowIndex]["Identifier"].ToString();
                    // RecipientsInt must be one of the grid's data keys; it is unboxed to int, so
                    // the key value must be a boxed int.
                    recipientsSelectedFromTreeNodes = recipientsSelectedFromTreeNodes | (IncidentNotificationRecipient)(int)(sender as System.Web.UI.WebControls.GridView).DataKeys[row.RowIndex]["RecipientsInt"];

                    var linkButton = row.FindControl("uxLinkButton_Subject") as System.Web.UI.WebControls.LinkButton;
                    // Appends the edit query string to the link's existing PostBackUrl: menuid is
                    // the entity type name in lower case with spaces removed, followed by
                    // "CustomNotifications" (ServiceContract gives
                    // "servicecontractCustomNotifications"), then the row's Identifier, the entity
                    // type number and the row's event. NotificationEventInt is unboxed as long, so
                    // the key must hold a boxed long.
                    linkButton.PostBackUrl = string.Format("{0}?menuid={1}CustomNotifications&ID={2}&EntityType={3}&NotificationEvent={4}", linkButton.PostBackUrl, EntityType.ToString().ToLower().Replace(" ", string.Empty), identifier, (int)EntityType, (long)(sender as System.Web.UI.WebControls.GridView).DataKeys[row.RowIndex]["NotificationEventInt"]);
                    // Encodes angle brackets in the subject so it is displayed as text rather than
                    // read as markup.
                    linkButton.Text = linkButton.Text.Replace("<", "&lt;").Replace(">", "&gt;");

                }
            }
            // Only a value with an event part, such as "3:16", leads to the New and Delete checks;
            // "0" from the Clear button hides both links.
            if (split.Length > 1)
            {
                var shared = new Shared();
                var allSelectedRecipients = (IncidentNotificationRecipient)0;
                // The event part is read as long so values from every entity type's event enum
                // fit.
                var notificationEvent = long.Parse(split[1]);

                // The recipients available for the selected event come from the Shared helper, one
                // method per entity type; for any other EntityType the value stays 0.
                switch ((int)EntityType)
                {
                    case (int)(EntityTypes.Incident):
                        allSelectedRecipients = shared.GetIncidentRecipients(notificationEvent);
                        break;
                    case (int)(EntityTypes.Change):
                        allSelectedRecipients = shared.GetChangeRecipients(notificationEvent);
                        break;
                    case (int)(EntityTypes.Problem):
                        allSelectedRecipients = shared.GetProblemRecipients(notificationEvent);
                        break;
                    case (int)(EntityTypes.Purchase):
                        allSelectedRecipients = shared.GetPurchaseRecipients(notificationEvent);
                        break;
                    case (int)(EntityTypes.ServiceContract):
                        allSelectedRecipients = shared.GetServiceContractRecipients(notificationEvent);
                        break;
                }

                (sender as System.Web.UI.WebControls.GridView).Columns[2].Visible = notificationEvent == 0;

                // New is offered only for one specific event, and only while the rows together do
                // not match the event's full recipient set. Example: if the event allows
                // recipients 1|2|4 and the rows cover 1|4, the sets differ and the link shows.
                if (allSelectedRecipients != recipientsSelectedFromTreeNodes && notificationEvent != 0)
                {
                    uxLinkButton_New.Style[System.Web.UI.HtmlTextWriterStyle.Display] = string.Empty;
                    // The link opens the single-notification page with menuid, entity type and
                    // event, and without an ID.
                    uxLinkButton_New.PostBackUrl = string.Format("~/Desktop/TabbedPages/Configuration/Notifications/CustomNotification.aspx?menuid={0}CustomNotifications&EntityType={1}&NotificationEvent={2}", EntityType.ToString().ToLower().Replace(" ", string.Empty), (int)EntityType, notificationEvent);
                }
                else
                {
                    uxLinkButton_New.Style[System.Web.UI.HtmlTextWriterStyle.Display] = "none";
                }

                // Delete is shown only when the grid has rows to select.
                if ((sender as System.Web.UI.WebControls.GridView).Rows.Count > 0)
                {
                    uxLinkButton_Delete.Style[System.Web.UI.HtmlTextWriterStyle.Display] = string.Empty;
                }
                else
                {
                    uxLinkButton_Delete.Style[System.Web.UI.HtmlTextWriterStyle.Display] = "none";
                }
            }
            else
            {
                uxLinkButton_Delete.Style[System.Web.UI.HtmlTextWriterStyle.Display] = "none";
                uxLinkButton_New.Style[System.Web.UI.HtmlTextWriterStyle.Display] = "none";
            }
        }

        /// <summary>
        /// Deletes each selected row by building an entity with just its integer key and passing it
        /// to the entity type's delete service.
        /// </summary>
        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            foreach (string key in uxGridView_CustomNotifications.RowSelector.SelectedValues)
            {
                // The empty catch ignores any failure for one key, whether in int.Parse or in the
                // service call, and moves on to the next key, so one failing row does not stop the
                // rest.
                try
                {
                    switch ((int)EntityType)
                    {
                        case EntityTypes.Change:
                            ChangeCustomNotificationService.Delete(new ChangeCustomNotification(int.Parse(key)));
                            break;
                        case EntityTypes.Incident:
                            IncidentCustomNotificationService.Delete(new IncidentCustomNotification(int.Parse(key)));
                            break;
                        case EntityTypes.Problem:
                            ProblemCustomNotificationService.Delete(new ProblemCustomNotification(int.Parse(key)));
                            break;
                        case EntityTypes.Purchase:
                            PurchaseCustomNotificationService.Delete(new PurchaseCustomNotification(int.Parse(key)));
                            break;
                        case EntityTypes.ServiceContract:
                            ServiceContractCustomNotificationService.Delete(new ServiceContractCustomNotification(int.Parse(key)));
                            break;
                    }
                }
                catch
                {
                }
            }
            // Clears the selection before rebinding so deleted keys are not still marked as
            // selected in the refreshed grid.
            uxGridView_CustomNotifications.RowSelector.SelectedValues.Clear();
            uxGridView_CustomNotifications.DataBind();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Defaults to Incident when the host page sets nothing. The value is not kept in view
        /// state, so it has to be set again on every request before Page_Load and the data binding
        /// events read it.
        /// </summary>
        private EntityTypes _entityType = EntityTypes.Incident;
        public EntityTypes EntityType
        {
            get
            {
                return _entityType;
            }
            set
            {
                _entityType = value;
            }
        }

        #endregion
    }

}
