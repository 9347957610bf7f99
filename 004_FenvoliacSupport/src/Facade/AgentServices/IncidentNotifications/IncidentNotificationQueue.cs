using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Facade.AgentServices.IncidentNotifications
{
    /// <summary>
    /// A queue type object used to load all IncidentNotifications from the database and then return each
    /// notification one at a time calling the Dequeue function (returns IncidentNotification).
    /// 
    /// This class does not use a finalizer/destructor and instead offeres a Dequeue(bool) version.
    /// NOTE:  The Dequeue(bool) with false DOES NOT remove the notification from the database.  This
    ///        means you should remove it yourself in your code or the next time you instantiate
    ///        an IncidentNotificationQueue object, you will be returned the same set with the exception
    ///        of the IncidentNotifications that were deleted using Dequeue(bool) with true (or just using
    ///        Dequeue() without arguments)
    /// </summary>
    internal class IncidentNotificationQueue : IDisposable
    {
        /// <summary>
        /// Filled once by the constructor; later database changes are not seen by this instance.
        /// </summary>
        private Queue m_queThis;
        private IncidentNotificationProxyService m_notifProxy;

        /// <summary>
        ///인스턴스로 변수를 초기화해요
        /// </summary>
        public IncidentNotificationQueue()
        {
            DataSet dsetNotifications = null;
            IncidentNotification notificationThis = null;

            // Add all notifications to the 
            this.m_notifProxy = new IncidentNotificationProxyService();
            this.m_queThis = new Queue();
            // Every notification row is read up front. Rows without a usable incident are skipped
            // or deleted here and never enqueued.
            dsetNotifications = this.m_notifProxy.GetAllNotifications();

            int int_ID_INCIDENT;
            foreach (DataRow dRow in dsetNotifications.Tables[0].Rows)
            {
                // Check to verify we have a valid incident and load the notifications
                notificationThis = new IncidentNotification();
                notificationThis.ID = this.ConvertToIntegerValue(dRow["ID"]);
                notificationThis.IncidentNumber = dRow["INC_NUMBER"].ToString();
                
                
                try
                {
                    // An unparsable open date becomes MinValue, which always falls past the
                    // threshold below, so such a notification is deleted when its incident cannot
                    // be found.
                    notificationThis.IncidentOpenedDate = DateTime.Parse(dRow["DT_INC_OPENED"].ToString());
                }
                catch
                {
                    notificationThis.IncidentOpenedDate = DateTime.MinValue;
                }
                                
                // A target of zero or less means no incident ID was stored, so the incident number
                // is looked up; -1 means no incident has that number.
                int_ID_INCIDENT = (int)dRow["ID_TARGET"];
                if (int_ID_INCIDENT <= 0)
                {
                    IncidentProxyService incSvc = new IncidentProxyService();
                    try
                    {
                        int_ID_INCIDENT = incSvc.GetIncidentIdForNumber(notificationThis.IncidentNumber);
                    }
                    finally
                    {
                        if (incSvc != null)
                        {
                            incSvc.Dispose();
                        }
                    }

                    // Valid incident doesn't exist... 
                    if (int_ID_INCIDENT == -1)
                    {
                        // If notification is old than our NotifyExpirationThreshold value, then
                        // delete it from the database and move on to the next notification
                        if (notificationThis.IncidentOpenedDate.AddHours(SysConfig.Agent.NotifyExpirationThreshold) > DateTime.Now)
                        {
                            // Still within NotifyExpirationThreshold hours of the open date, so it
                            // is skipped without deleting and a later run tries again.
                            continue;
                        }
                        else
                        {
                            // Notifications with ID 0 are never deleted from the database.
                            if (this.m_notifProxy != null && notificationThis.ID != 0)
                            {
                                // If notification notification is still around, but incident isn't found, clean up notification
                                this.m_notifProxy.DeleteNotification(notificationThis.ID);
                            }

                            continue;
                        }
                    }
                }
                              
                // Valid incident is found
                try
                {
                    // Only the e-mail server account, effective SLA and conversion date are loaded
                    // with the incident.
                    IncidentLoadSpan incLoadSpan = new IncidentLoadSpan(false);
                    incLoadSpan.EmailServerAccount.LoadAllProperties();
                    incLoadSpan.EffectiveSla.LoadAllProperties();
                    incLoadSpan.ConversionDate.Load = true;
                    notificationThis.Incident = IncidentService.Get(int_ID_INCIDENT, incLoadSpan);
                }
                catch (EntryNotFoundException)
                {
                    // If notification notification is still around, but incident isn't found, clean up notification
                    if (this.m_notifProxy != null && notificationThis.ID != 0)
                    {
                        this.m_notifProxy.DeleteNotification(notificationThis.ID);
                    }

                    continue;
                }

                // TYPE must hold an integer; an unparsable value throws and stops construction.
                notificationThis.EventType = (IncidentNotifcationEvent)int.Parse(dRow["TYPE"].ToString());
                // DT_CREATED is cast directly and drives the retry window in the handler, so a
                // null value throws here.
                notificationThis.DateCreated = (DateTime)dRow["DT_CREATED"];

                // Set Customer Attributes
                notificationThis.Customer = new Customer(ConvertToIntegerValue(dRow["ID_CUSTOMER"]));

                // Setup Rep information
                notificationThis.Author = new SupportRepresentative(ConvertToIntegerValue(dRow["ID_AUTHOR"]));
                notificationThis.Category = new Category(ConvertToIntegerValue(dRow["ID_CATEGORY"]));
                notificationThis.CurrentRep = new SupportRepresentative(ConvertToIntegerValue(dRow["ID_REP_CURRENT"]));
                notificationThis.PreviousRep = new SupportRepresentative(ConvertToIntegerValue(dRow["ID_REP_PREVIOUS"]));
                notificationThis.InitiatingSupportRep = new SupportRepresentative(ConvertToIntegerValue(dRow["ID_CURRENT_USER"]));

                // Message and Incident Attributes
                notificationThis.Message = dRow["MESSAGE"].ToString();
                notificationThis.IncidentDescription = dRow["INC_DESCRIPTION"].ToString();
                notificationThis.IncidentResolution = dRow["INC_RESOLUTION"].ToString();
                notificationThis.IncidentPriority = (IncidentPriority)ConvertToIntegerValue(dRow["INC_PRIORITY"]);
                
                // Enqueue the notification
                this.m_queThis.Enqueue(notificationThis);
                notificationThis = null;
            }
        }

        /// <summary>
        /// 이 메모리는 빠른 이울 처분을 할 수 있게 합니다. 
        /// </summary>
        public void Dispose()
        {
            // Only the proxy is released. Queued notifications are left as they are, and anything
            // not dequeued with removal stays in the database.
            if (this.m_notifProxy != null)
            {
                this.m_notifProxy.Dispose();
            }
        }

        /// <summary>
        /// Returns 0 for DBNull or any value that is not a boxed int, including other numeric
        /// types.
        /// </summary>
        private int ConvertToIntegerValue(System.Object objValue)
        {
            try
            {
                return (int)objValue;
            }
            catch (InvalidCastException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Stores the total count of all the notifications loaded in this queue.
        /// </summary>
        public int Count
        {
            get { return this.m_queThis.Count; }
        }

        /// <summary>
        /// Remove the next IncidentNotification in the list of IncidentNotifications loaded and
        /// return the notification to you.  NOTE:  This function will remove the notification
        /// from the database.
        /// </summary>
        public IncidentNotification Dequeue()
        {
            return this.Dequeue(true);
        }

        /// <summary>
        /// Remove the next IncidentNotification in the list of IncidentNotifications,
        /// return the notification to you, and let you decide whether or not to remove
        /// the notification from the database.
        /// </summary>
        /// <param name="removeFromDatabase">True to remove notification from database, false to leave alone</param>
        /// <returns>IncidentNotification</returns>
        public IncidentNotification Dequeue(bool removeFromDatabase)
        {
            // Throws if the queue is empty, so callers check Count first.
            IncidentNotification result = (IncidentNotification)this.m_queThis.Dequeue();

            /* I made the argument on the Dequeue so we can easily add functionality later.
             * If you want to use it without adding the functionality, just use Dequeue(true)
             * and it will act like the original Dequeue() */
            if (removeFromDatabase)
            {
                // With removal requested, a notification with ID 0 is still returned but nothing
                // is deleted.
                if (this.m_notifProxy != null && result.ID != 0)
                {
                    // If notification was found, remove it from the database
                    this.m_notifProxy.DeleteNotification(result.ID);
                }
            }

            return result;
        }

        /// <summary>
        /// 큐에 있는 다음 노티피고티온을 봐요. 이 함수는 소트가 되지 않아요.
        /// 이것은 그저 큐의 요소를 보여주지만 데이터베이스로부터 지우지 않아요. 
        /// </summary>
        public IncidentNotification Peek()
        {
            // Also throws on an empty queue; the notification stays queued and in the database.
            return (IncidentNotification)this.m_queThis.Peek();
        }

        public IEnumerator GetEnumerator()
        {
            return m_queThis.GetEnumerator();
        }
    }
}
