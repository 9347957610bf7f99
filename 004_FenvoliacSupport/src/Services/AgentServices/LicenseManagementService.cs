/*
 * Recounts how many scanned software entries match each software license and emails a license's
 * notification recipients when the count breaks its condition. EvaluateLicenses loads the licenses
 * with their title matching rules, fetches the scan list once, and hands it with one timestamp to
 * the private UpdateActualQuantity, which counts matches and saves each license. The public
 * UpdateActualQuantity counts one license against a fresh scan list without saving. Email failures
 * go to the Error event and the loop continues.
 */
using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cAsset.Data.Proxy;

namespace Fenvolia.cSupport.Services.AgentServices
{
    public class LicenseManagementService
    {
        #region Public Events

        #region Error

        /// <summary>
        /// Raised once per license whose notification email fails to send; handlers run
        /// synchronously inside the catch block, so an exception thrown by a handler leaves
        /// EvaluateLicenses.
        /// </summary>
        public event LicenseManagementErrorHandler Error;

        #endregion

        #endregion

        #region Private Methods

        #region OnError(LicenseManagementErrorEventArgs e)

        /// <summary>
        /// on error
        /// </summary>
        /// <param name="e"></param>
        private void OnError(LicenseManagementErrorEventArgs e)
        {
            // If there are Event subscribers, raise the event
            if (Error != null)
            {
                Error(e);
            }
        }

        #endregion

        #endregion

        #region Public Methods

        #region EvaluateLicenses()
        /// <summary>
        /// Will evaluate each licenses 
        /// </summary>
        public void EvaluateLicenses()
        {
            SoftwareLicenseLoadSpan loadSpan = new SoftwareLicenseLoadSpan(true);
                // The matcher compares Title, Publisher and Version of each license title, so
                // these three must be loaded.
                loadSpan.SoftwareTitles.Title.Load = true;
                loadSpan.SoftwareTitles.Publisher.Load = true;
                loadSpan.SoftwareTitles.Version.Load = true;
            SoftwareLicenseCollection licences = SoftwareLicenseCollectionService.Get(loadSpan);

            //this is to save us calling the database for each license, 
            //HOWEVER, it create an issue because if any data has been changed while 
            //we are running, the data used in this call may be out of date
            List<InventoryScanSoftwareTitle> scanedSoftwareTitles = null;
            using (InventoryScanProxyService service = new InventoryScanProxyService())
            {
                scanedSoftwareTitles = service.GetDistinctInventoryScanSoftwarePerMachine();
            }

            // Taken once so every license evaluated in this run gets the same LastEvaluationDate.
            DateTime evaluationTime = DateTime.Now;
            foreach (SoftwareLicense license in licences)
            {
                // Counts and saves before the condition check; a failure while counting or saving
                // is not caught here and ends the whole run.
                UpdateActualQuantity(scanedSoftwareTitles, license, evaluationTime, true);

                #region Send Email if condition is met.
                bool notificationRequired = false;
                // Example with Quantity 10 and actual 12: Is notifies because the counts differ,
                // IsGreaterThan notifies, IsLessThan does not; any other condition value leaves
                // notificationRequired false.
                switch ((int)license.Condition)
                {
                    case MatchingType.Is:
                        notificationRequired = license.AcualQuantity != license.Quantity ? true : false;
                        break;
                    case MatchingType.IsGreaterThan:
                        notificationRequired = license.AcualQuantity > license.Quantity ? true : false;
                        break;
                    case MatchingType.IsLessThan :
                        notificationRequired = license.AcualQuantity < license.Quantity ? true : false;
                        break;
                }

                if (notificationRequired && license.NotificationEnabled)
                {
                    //Need to create the email and send it
                    Email email = new Email();
                    email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
                    email.To = license.NotificationToAddresses;
                    email.Cc = license.NotificationCcAddresses;
                    email.Bcc = license.NotificationBccAddresses;
                    email.Priority = license.NofificationPriority;
                    email.Subject = license.NotificationSubject;
                    email.Body = license.NotificationBody;
                    try
                    {
                        EmailService.Send(email);
                    }
                    catch (Exception ex)
                    {
                        // The failure is reported with the license name and the loop moves on to
                        // the next license.
                        OnError(new LicenseManagementErrorEventArgs(license.Name, ex));
                    }
                }

                #endregion

            }


        }

        #endregion

        #region UpdateActualQuantity(SoftwareLicense license)

        /// <summary>
        /// Recounts one license against a newly fetched scan list and stamps it with the current
        /// time, but does not save it; the caller must persist the change.
        /// </summary>
        public void UpdateActualQuantity(SoftwareLicense license)
        {
            List<InventoryScanSoftwareTitle> scanedSoftwareTitles = null;
            using (InventoryScanProxyService service = new InventoryScanProxyService())
            {
                scanedSoftwareTitles = service.GetDistinctInventoryScanSoftwarePerMachine();
            }
            this.UpdateActualQuantity(scanedSoftwareTitles, license, DateTime.Now, false);  
        }

        private void UpdateActualQuantity(List<InventoryScanSoftwareTitle> scanedSoftwareTitles, SoftwareLicense license, 
            DateTime timeofEvaluation, bool saveLicense)
        {
            Int32 acualQuantity = 0;
            foreach (SoftwareTitle title in license.SoftwareTitles)
            {
                foreach (InventoryScanSoftwareTitle scannedTitle in scanedSoftwareTitles)
                {
                    // A scanned row counts when its trimmed title equals the license title,
                    // ignoring case under the current culture; "*" as publisher or version matches
                    // anything. Example: title "Editor", publisher "*", version "2.0" against rows
                    // "editor "/A/"2.0" and "Editor"/B/"3.1" gives 1. Rows are tested against
                    // every license title, so a row matching two titles counts twice.
                    if (title.Title.Equals(scannedTitle.Title.Trim(), StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (title.Publisher.Equals("*") || title.Publisher.Equals(scannedTitle.Publisher.Trim(), StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (title.Version.Equals("*") || title.Version.Equals(scannedTitle.Version.Trim(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                acualQuantity++;
                            }
                        }
                    }
                }
            }
            license.LastEvaluationDate = timeofEvaluation;
            license.AcualQuantity = acualQuantity;

            //update this licesne
            if (saveLicense) { SoftwareLicenseService.Save(license); }
        }

        #endregion

        #endregion
    }
}
