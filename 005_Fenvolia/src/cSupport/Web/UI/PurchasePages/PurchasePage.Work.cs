using System;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.PurchasePages
{
    /// <summary>
    /// The history, the opened and modified details, the save dialog's work history and the
    /// notifications of the purchase page, written as the problem page (ProblemPage.Save.aspx.cs,
    /// ProblemPage.RelatedWorkItems.aspx.cs) and the change page (ChangePage.SaveDialog.aspx.cs) write theirs.
    /// </summary>
    public partial class PurchasePage
    {
        protected void RefreshHistory(object sender, EventArgs e)
        {
            RefreshHistory();
        }

        protected void RefreshHistory()
        {
            uxHistoryViewer.HistoryType = GetHistoryTypeSelection();
            uxHistoryViewer.EntityNumber = CurrentPurchase.Number;
            uxHistoryViewer.EntityIdentifier = CurrentPurchase.Identifier;
            uxHistoryViewer.LoadHistory();
        }

        /// <summary>
        /// The opened and modified details, and the author shown in the assignee box (a purchase
        /// has no assignee or group).
        /// </summary>
        private void LoadMoreInfoDetails()
        {
            uxDateInfo.DateOpened = CurrentPurchase.CreatedDate;
            uxDateInfo.OpenedBy = CurrentPurchase.Author.DisplayName;
            if (!CurrentPurchase.IsNew)
            {
                uxDateInfo.DateModified = CurrentPurchase.ModifiedDate;
                uxDateInfo.ModifiedBy = CurrentPurchase.ModifiedBy.IsNew ? "System" : CurrentPurchase.ModifiedBy.DisplayName;
            }
            uxDateInfo.RefreshFields();

            uxAssigneeInfo.Assignee = CurrentPurchase.Author;
            uxAssigneeInfo.EmailLinksEnabled = !CurrentPurchase.IsNew;
            uxAssigneeInfo.ShowGroup = false;
            uxAssigneeInfo.IsForPurchase = true;
        }

        /// <summary>
        /// The values that all histories have in common: the current rep as owner, the time and
        /// the text.
        /// </summary>
        private void PopulateCommonHistoryProperties(IHistoryContainer historyEntry, DateTime timeStamp, string entry)
        {
            historyEntry.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            historyEntry.CreatedDate = timeStamp;
            historyEntry.Entry = entry;
        }

        /// <summary>
        /// Saves what the save dialog gathered: the work history entry with its time worked (or
        /// the time worked alone), announced by a work history notification, and the customer
        /// work history entry.
        /// </summary>
        private void HandleSaveDialogWorkHistory()
        {
            int hours = 0;
            int minutes = 0;
            int.TryParse(uxHiddenField_TimeWorkedHr.Value, out hours);
            int.TryParse(uxHiddenField_TimeWorkedMin.Value, out minutes);
            if (minutes > 59)
            {
                hours += minutes / 60;
                minutes %= 60;
            }

            PurchaseWorkHistory work = new PurchaseWorkHistory();
            if (uxHiddenField_SaveDialogWorkHistory.Value.Trim() == String.Empty)
            {
                // Time worked with no entry is saved as a time worked entry.
                if (hours != 0 || minutes != 0)
                {
                    PopulateCommonHistoryProperties(work, DateTime.Now, String.Format(HISTORY_PURCHASE_TIME_WORKED, hours, minutes));
                    work.TimeWorked = minutes + (hours * 60);
                    work.PurchaseNumber = CurrentPurchase.Number;
                    PurchaseWorkHistoryService.Save(work);
                }
            }
            else
            {
                PopulateCommonHistoryProperties(work, DateTime.Now, uxHiddenField_SaveDialogWorkHistory.Value.Trim().Replace("<", "%lt;").Replace(">", "%gt;"));
                work.TimeWorked = minutes + (hours * 60);
                work.PurchaseNumber = CurrentPurchase.Number;
                PurchaseWorkHistoryService.Save(work);
                PlaceNotificationInQueue(PurchaseNotificationEvent.WorkHistoryAdd, work.Entry);
                uxHiddenField_SaveDialogWorkHistory.Value = String.Empty;
            }

            if (uxHiddenField_SaveDialogCustomerWorkHistory.Value.Trim() != String.Empty)
            {
                PurchaseCustomerWorkHistory customerWork = new PurchaseCustomerWorkHistory();
                PopulateCommonHistoryProperties(customerWork, DateTime.Now, uxHiddenField_SaveDialogCustomerWorkHistory.Value.Trim().Replace("<", "%lt;").Replace(">", "%gt;"));
                customerWork.PurchaseNumber = CurrentPurchase.Number;
                PurchaseCustomerWorkHistoryService.Save(customerWork);
                uxHiddenField_SaveDialogCustomerWorkHistory.Value = String.Empty;
            }

        }

        /// <summary>
        /// Queues one notification for each event flag set, in a fixed order: created, status
        /// changed (with the previous status as its message), all items received.
        /// </summary>
        private void PlaceNotificationsInQueue(PurchaseNotificationEvent events)
        {
            if ((events & PurchaseNotificationEvent.Create) > 0)
            {
                PlaceNotificationInQueue(PurchaseNotificationEvent.Create, String.Empty);
            }
            if ((events & PurchaseNotificationEvent.PurchaseStatusChange) > 0)
            {
                PlaceNotificationInQueue(PurchaseNotificationEvent.PurchaseStatusChange, previousStatusString);
            }
            if ((events & PurchaseNotificationEvent.AllItemsReceived) > 0)
            {
                PlaceNotificationInQueue(PurchaseNotificationEvent.AllItemsReceived, String.Empty);
            }
        }

        private void PlaceNotificationInQueue(PurchaseNotificationEvent notificationEvent, string message)
        {
            PurchaseNotification notification = new PurchaseNotification();
            notification.Author = new SupportRepresentative(CurrentPurchase.Author.Identifier);
            notification.InitiatingSupportRep = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            notification.DateCreated = DateTime.Now;
            notification.Purchase = new Purchase(CurrentPurchase.Identifier);
            notification.PurchaseNumber = CurrentPurchase.Number;
            notification.PurchaseEvent = notificationEvent;
            notification.Message = message;
            PurchaseNotificationService.Save(notification);
        }
    }
}
