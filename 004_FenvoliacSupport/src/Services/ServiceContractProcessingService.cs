/*
 * Walks the service contracts returned for statuses below Expired, marks contracts whose time or
 * usage limit has passed as expired, and sends reminder notifications when configured thresholds
 * are reached. ProcessServiceContracts does all the work in one loop, and each contract runs
 * inside its own try block so one failure does not stop the others. Errors are written by
 * GetExceptionMessage into the shared InnerErrorMessage builder, which is reset per contract; when
 * it holds text, OnServiceContractError raises ServiceContractProcessError with that contract.
 */
using System;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Services
{
    public class ServiceContractProcessingService
    {
        #region Private Properties

        #region InnerErrorMessage

        private StringBuilder innerErrorMessage;
        /// <summary>
        /// Created on first read, so callers never see null; ProcessServiceContracts replaces it at
        /// the start of each contract so error text never carries over between contracts.
        /// </summary>
        private StringBuilder InnerErrorMessage
        {
            get
            {
                if (innerErrorMessage == null)
                {
                    innerErrorMessage = new StringBuilder();
                }
                return innerErrorMessage;
            }
            set { innerErrorMessage = value; }
        }

        #endregion

        #endregion

        #region Public Events

        #region ServiceContractProcessError

        /// <summary>
        /// Raised at most once per contract, after all its steps, and only when error text was
        /// collected.
        /// </summary>
        public event ServiceContractErrorHandler ServiceContractProcessError;

        #endregion

        #endregion

        #region Public Methods

        #region ProcessServiceContracts()

        /// <summary>
        /// Loads the contracts once, then for each one runs the expiration check followed by the
        /// reminder check; both steps can save the contract.
        /// </summary>
        public void ProcessServiceContracts()
        {
            #region Get Service Contracts by Status (all enabled)

            ServiceContractLoadSpan spanServiceContract = new ServiceContractLoadSpan(true);

            // Loads contract fields plus related assets, companies, customers, contacts, status
            // and notification settings; each contract's LoadSpan is passed on to the
            // notifications below, so this set is what they receive.
            spanServiceContract.Assets.Name.Load = true;
            spanServiceContract.Assets.Type.Type.Load = true;
            spanServiceContract.Assets.Location.Load = true;
            spanServiceContract.Assets.TagNumber.Load = true;
            spanServiceContract.Assets.Owners.DisplayName.Load = true;
            spanServiceContract.Comments.Load = true;
            spanServiceContract.Companies.Name.Load = true;
            spanServiceContract.Companies.Phone.Load = true;
            spanServiceContract.Companies.PrimaryContact.DisplayName.Load = true;
            spanServiceContract.Companies.PrimaryContact.EmailAddress.Load = true;
            spanServiceContract.ContractID.Load = true;
            spanServiceContract.Name.Load = true;
            spanServiceContract.ContractType.Load = true;
            spanServiceContract.Customers.DisplayName.Load = true;
            spanServiceContract.Customers.Phone.Load = true;
            spanServiceContract.Customers.EmailAddress.Load = true;
            spanServiceContract.Customers.Company.Name.Load = true;
            spanServiceContract.DurationCount.Load = true;
            spanServiceContract.DurationCountType.Load = true;
            spanServiceContract.DurationEnd.Load = true;
            spanServiceContract.DurationStart.Load = true;
            spanServiceContract.EnableAutomatedReminder.Load = true;
            spanServiceContract.CustomerInternalContacts.DisplayName.Load = true;
            spanServiceContract.CustomerInternalContacts.Phone.Load = true;
            spanServiceContract.CustomerInternalContacts.EmailAddress.Load = true;
            spanServiceContract.CustomerInternalContacts.Company.Name.Load = true;
            spanServiceContract.CompanyInternalContacts.Name.Load = true;
            spanServiceContract.CompanyInternalContacts.Phone.Load = true;
            spanServiceContract.CompanyInternalContacts.PrimaryContact.DisplayName.Load = true;
            spanServiceContract.CompanyInternalContacts.PrimaryContact.EmailAddress.Load = true;
            spanServiceContract.SupportRepresentativeInternalContacts.DisplayName.Load = true;
            spanServiceContract.SupportRepresentativeInternalContacts.Phone.Load = true;
            spanServiceContract.SupportRepresentativeInternalContacts.EmailAddress.Load = true;
            spanServiceContract.CustomerExternalContacts.DisplayName.Load = true;
            spanServiceContract.CustomerExternalContacts.Phone.Load = true;
            spanServiceContract.CustomerExternalContacts.EmailAddress.Load = true;
            spanServiceContract.CustomerExternalContacts.Company.Name.Load = true;
            spanServiceContract.CompanyExternalContacts.Name.Load = true;
            spanServiceContract.CompanyExternalContacts.Phone.Load = true;
            spanServiceContract.CompanyExternalContacts.PrimaryContact.DisplayName.Load = true;
            spanServiceContract.CompanyExternalContacts.PrimaryContact.EmailAddress.Load = true;
            spanServiceContract.SupportRepresentativeExternalContacts.DisplayName.Load = true;
            spanServiceContract.SupportRepresentativeExternalContacts.Phone.Load = true;
            spanServiceContract.SupportRepresentativeExternalContacts.EmailAddress.Load = true;
            spanServiceContract.Status.Label.Load = true;
            spanServiceContract.Status.Type.Load = true;
            spanServiceContract.WhoToNotifyOnContractDecremented.Load = true;
            spanServiceContract.WhoToNotifyOnDurationChange.Load = true;
            spanServiceContract.WhoToNotifyOnInitialSave.Load = true;
            spanServiceContract.WhoToNotifyOnStatusChange.Load = true;
            spanServiceContract.Author.EmailAddress.Load = true;

            // every status type below Expired
            ServiceContractCollection serviceContracts = ServiceContractCollectionService.Get(spanServiceContract,
                                                                                              ServiceContractStatusTypes.Expired - 1);

            #endregion

            // Each contract is handled on its own: exceptions are caught per contract, but a
            // handler exception from the error event is raised outside the try and leaves the
            // method.
            foreach (ServiceContract sc in serviceContracts)
            {
                // Validate the service contract expiration
                #region Validate SC Expiration

                InnerErrorMessage = new StringBuilder();

                try
                {
                    #region Expiration

                    // Only the three contract types handled below can expire; any other
                    // ContractType value leaves the flag false.
                    Boolean setStatusToExpired = false;
                    switch ((int)sc.ContractType)
                    {
                        #region Indefinite
                        case ServiceContractType.Duration: 
                            // Expires only once the current local time is strictly later than
                            // DurationEnd.
                            if (DateTime.Now > sc.DurationEnd)
                            {
                                setStatusToExpired = true;
                            }
                            break;
                        #endregion
                        #region Quantity Used
                        case ServiceContractType.Count:
                            // Example: DurationCount 5 with UsedCount 5 expires, while UsedCount 4
                            // does not.
                            if (sc.UsedCount >= sc.DurationCount)
                            {
                                setStatusToExpired = true;
                            }
                            break;
                        #endregion
                        #region Mixed

                        case ServiceContractType.Both:
                            // Expires on whichever limit is reached first, time or usage.
                            if (DateTime.Now > sc.DurationEnd || sc.UsedCount >= sc.DurationCount)
                            {
                                setStatusToExpired = true;
                            }
                            break;
                        #endregion
                    }

                    if (setStatusToExpired)
                    {
                        // The new status carries only the configured default end status
                        // identifier, and the contract's load span is told to include the status
                        // type; the reminder block below tests Status.Type against Expired, so it
                        // reads this replaced status.
                        sc.Status = new ServiceContractStatus(SysConfig.ServiceContract.DefaultEndStatus.Identifier);
                        sc.LoadSpan.Status.Type.Load = true;

                        sc.ModifiedBy = new SupportRepresentative();
                        sc.ModifiedDate = DateTime.Now;
                        sc.ExpiredDate = sc.ModifiedDate;

                        // Saved before the notice is built; if saving throws, no status-change
                        // notice is sent and the error is reported instead.
                        ServiceContractService.Save(sc);

                        // Send notifications
                        ServiceContractNotificationService svcContractNotSvc = new ServiceContractNotificationService();
                        ServiceContractNotification note = new ServiceContractNotification();

                        // The notice gets new objects built from the author's and contract's
                        // identifiers and load spans rather than the loaded instances themselves.
                        note.Author = new SupportRepresentative(sc.Author.Identifier, sc.Author.LoadSpan);
                        note.DateCreated = DateTime.Now;
                        note.InitiatingSupportRep = new SupportRepresentative(0);
                        note.ServiceContract = new ServiceContract(sc.Identifier, sc.LoadSpan);
                        note.ServiceContractEvent = ServiceContractNotificationEvent.StatusChange;
                        note.Guid = Guid.NewGuid();

                        svcContractNotSvc.Send(note);
                    }

                    #endregion

                    #region Threshold

                    // Reminders run only for contracts with automated reminders enabled whose
                    // status type is not Expired, and only while at least one of the two reminder
                    // flags is still unset.
                    if (sc.EnableAutomatedReminder && sc.Status.Type != ServiceContractStatusTypes.Expired)
                    {
                        if (!sc.ReminderOneSent || !sc.ReminderTwoSent)
                        {
                            Boolean sendUpdate = false;
                            switch ((int)sc.ContractType)
                            {
                                #region Indefinite
                                case ServiceContractType.Duration:
                                    // Example: DurationEnd 10.6 days away gives TotalDays 10.6,
                                    // cast to 10; with ReminderValueOne 10 the reminder is sent.
                                    // The cast truncates toward zero, so anything up to just under
                                    // one day past the end still reads as 0.
                                    TimeSpan remainingTime = sc.DurationEnd - DateTime.Now;
                                    if (!sc.ReminderOneSent && (Int32)remainingTime.TotalDays <= sc.ReminderValueOne)
                                    {
                                        // Send reminder one
                                        sendUpdate = true;
                                        // The flag is set before sending but only persisted by the
                                        // save at the end, so a Send that throws skips that save
                                        // and the flag is not stored.
                                        sc.ReminderOneSent = true;

                                        ServiceContractNotificationService svcContractNotSvc = new ServiceContractNotificationService();
                                        ServiceContractNotification note = new ServiceContractNotification();

                                        note.Author = new SupportRepresentative(sc.Author.Identifier, sc.Author.LoadSpan);
                                        note.DateCreated = DateTime.Now;
                                        note.InitiatingSupportRep = new SupportRepresentative(0);
                                        note.ServiceContract = new ServiceContract(sc.Identifier, sc.LoadSpan);
                                        note.ServiceContractEvent = ServiceContractNotificationEvent.ThresholdMet;
                                        note.Guid = Guid.NewGuid();
                                        // The day count in the message is the same truncated value
                                        // that triggered the reminder.
                                        note.Message = String.Format("Threshold of {0} day(s) remaining met.", (Int32) remainingTime.TotalDays);

                                        svcContractNotSvc.Send(note);
                                    }
                                    break;
                                #endregion
                                #region Quantity Used

                                case ServiceContractType.Count:
                                    // Count contracts use only reminder one, compared on the
                                    // adjusted used count and adjusted threshold; an adjusted used
                                    // count of 8 against a threshold of 8 sends it.
                                    if (!sc.ReminderOneSent && sc.AdjustedUsedCount >= sc.AdjustedRemainderValueOne)
                                    {
                                        sendUpdate = true;
                                        sc.ReminderOneSent = true;

                                        ServiceContractNotificationService svcContractNotSvc = new ServiceContractNotificationService();
                                        ServiceContractNotification note = new ServiceContractNotification();

                                        note.Author = new SupportRepresentative(sc.Author.Identifier, sc.Author.LoadSpan);
                                        note.DateCreated = DateTime.Now;
                                        note.InitiatingSupportRep = new SupportRepresentative(0);
                                        note.ServiceContract = new ServiceContract(sc.Identifier, sc.LoadSpan);
                                        note.ServiceContractEvent = ServiceContractNotificationEvent.ThresholdMet;
                                        note.Guid = Guid.NewGuid();
                                        note.Message = String.Format("Threshold of {0} {1} met.", sc.AdjustedRemainderValueOne, sc.DurationCountType.ToString());

                                        svcContractNotSvc.Send(note);
                                    }
                                    break;
                                #endregion
                                #region Mixed

                                case ServiceContractType.Both:
                                    // Reminder one on Both contracts is driven by usage, the same
                                    // test as for Count contracts.
                                    if (!sc.ReminderOneSent && sc.AdjustedUsedCount >= sc.AdjustedRemainderValueOne)
                                    {
                                        sendUpdate = true;
                                        sc.ReminderOneSent = true;

                                        ServiceContractNotificationService svcContractNotSvc = new ServiceContractNotificationService();
                                        ServiceContractNotification note = new ServiceContractNotification();

                                        note.Author = new SupportRepresentative(sc.Author.Identifier, sc.Author.LoadSpan);
                                        note.DateCreated = DateTime.Now;
                                        note.InitiatingSupportRep = new SupportRepresentative(0);
                                        note.ServiceContract = new ServiceContract(sc.Identifier, sc.LoadSpan);
                                        note.ServiceContractEvent = ServiceContractNotificationEvent.ThresholdMet;
                                        note.Guid = Guid.NewGuid();
                                        note.Message = String.Format("Threshold of {0} {1} met.", sc.AdjustedRemainderValueOne, sc.DurationCountType.ToString());

                                        svcContractNotSvc.Send(note);
                                    }

                                    // Reminder two is checked independently of reminder one, so
                                    // both notices can go out in the same run and the single save
                                    // below records both flags.
                                    TimeSpan remainingTimeType3 = sc.DurationEnd - DateTime.Now;
                                    // Uses the same truncated day count as the Duration case,
                                    // compared with ReminderValueTwo.
                                    if (!sc.ReminderTwoSent && (Int32) remainingTimeType3.TotalDays <= sc.ReminderValueTwo)
                                    {
                                        // Send reminder two
                                        sendUpdate = true;
                                        sc.ReminderTwoSent = true;

                                        ServiceContractNotificationService svcContractNotSvc = new ServiceContractNotificationService();
                                        ServiceContractNotification note = new ServiceContractNotification();

                                        note.Author = new SupportRepresentative(sc.Author.Identifier, sc.Author.LoadSpan);
                                        note.DateCreated = DateTime.Now;
                                        note.InitiatingSupportRep = new SupportRepresentative(0);
                                        note.ServiceContract = new ServiceContract(sc.Identifier, sc.LoadSpan);
                                        note.ServiceContractEvent = ServiceContractNotificationEvent.ThresholdMet;
                                        note.Guid = Guid.NewGuid();
                                        note.Message = String.Format("Threshold of {0} day(s) remaining met.", (Int32) remainingTimeType3.TotalDays);

                                        svcContractNotSvc.Send(note);
                                    }

                                    break;
                                #endregion
                            }
                            // Saves once per contract, only when a reminder flag changed, so sent
                            // reminders are remembered between runs.
                            if (sendUpdate)
                            {
                                // ModifiedBy is replaced with a SupportRepresentative built
                                // without arguments, as in the expiry step.
                                sc.ModifiedBy = new SupportRepresentative();
                                sc.ModifiedDate = DateTime.Now;
                                ServiceContractService.Save(sc);
                            }
                        }
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    // Appends the failure to InnerErrorMessage instead of rethrowing, so the loop
                    // continues with the next contract.
                    GetExceptionMessage(sc, ex, "Error occurred processing service contract");
                }

                // if innerErrorMessage.Length > 0 there were errors
                if (InnerErrorMessage.Length > 0)
                {
                    // All collected text becomes the message of one FenvoliaException passed with
                    // the contract to subscribers.
                    OnServiceContractError(new ServiceContractErrorEventArgs(sc, new Fenvolia.Exceptions.FenvoliaException(InnerErrorMessage.ToString())));
                }

                #endregion
            }
        }
        #endregion
               
        #endregion

        #region Private Methdos

        #region GetExceptionMessage(ServiceContract serviceContract, Exception ex, String byline)

        /// <summary>
        /// Appends a header line and then each nested inner exception's full ToString text, each
        /// followed by a blank line. Example: byline "Error occurred processing service contract",
        /// contract "Gold" and message "Timeout" give the header "Error occurred processing service
        /// contract Gold: Timeout".
        /// </summary>
        private void GetExceptionMessage(ServiceContract serviceContract, Exception ex, String byline)
        {
            this.InnerErrorMessage.AppendFormat("{0} {1}: {2}", byline, serviceContract.Name, ex.Message);
            this.InnerErrorMessage.Append(Environment.NewLine);
            this.InnerErrorMessage.Append(Environment.NewLine);

            Exception inner = ex.InnerException;

            // Walks the InnerException chain until it ends, so an exception without inner
            // exceptions adds only the header.
            while (inner != null)
            {
                InnerErrorMessage.Append(inner.ToString());
                InnerErrorMessage.Append(Environment.NewLine);
                InnerErrorMessage.Append(Environment.NewLine);

                inner = inner.InnerException;
            }
        }

        #endregion

        #region OnServiceContractError(ServiceContractErrorEventArgs e)

        private void OnServiceContractError(ServiceContractErrorEventArgs e)
        {
            // If there are Event subscribers, raise the event
            if (ServiceContractProcessError != null)
            {
                // Invoked synchronously with this service as sender; nothing here catches
                // exceptions thrown by handlers.
                ServiceContractProcessError(this, e);
            }
        }

        #endregion

        #endregion
    }

}
