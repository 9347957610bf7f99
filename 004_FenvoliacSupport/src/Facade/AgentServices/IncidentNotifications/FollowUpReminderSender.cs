/*
 * Emails follow-up reminders for the incidents the incident proxy reports as due, and moves each
 * incident's next follow-up date forward by the configured number of days. Execute is the entry
 * point and does nothing unless follow-up is enabled in system configuration.
 * SendFollowupReminders works in one of two modes. With no custom notification stored, consecutive
 * rows for the same contact address are merged into one email built by AddIncidentToEmailBody.
 * With a custom notification, each incident gets its own email with its tags replaced. SendEmail
 * wraps the accumulated HTML and sends it through EmailService with a plain-text body and HTML
 * alternate views.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Text;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Facade.AgentServices.IncidentNotifications
{
    public class FollowUpReminderSender
    {
        /// <summary>
        /// {0} is the follow-up interval in days and {1} is the short date of the next reminder.
        /// This text is used only when no custom notification exists.
        /// </summary>
        const string STD_MESSAGE_TEXT = 
            "The next followup reminder will be sent for these incidents in {0} day(s) on {1}.<p>";
        /// <summary>
        /// {0} is today's short date.
        /// </summary>
        const string STD_MESSAGE_SUBJECT = "[iSupport] Followup Reminder for {0}";
        /// <summary>
        /// {0} is the tech client base URL, placed directly before Incident/, and {1} is the
        /// incident ID. Each placeholder appears twice, once for the href and once for the visible
        /// text.
        /// </summary>
        const string LINK_TEXT = "Click the following link to view this incident: <a href=\"{0}Incident/Default.aspx?ID={1}\">{0}Incident/Default.aspx?ID={1}</a>";

        public static void Execute()
        {
            FollowUpReminderSender fr = new FollowUpReminderSender();
            if (SysConfig.Incident.Followup.Enabled)
            {
                fr.SendFollowupReminders();
            }
        }

        private void SendFollowupReminders()
        {
            IncidentProxyService proxy = new IncidentProxyService();
            // These account variables are reused for every row. drEmailAcct ends up holding the
            // last row processed, and after the loop it picks the account for the final grouped
            // email.
            int email_acct_id;
            bool email_acct_empty = false;
            EmailServerAccountLoadSpan emailLoadSpan;
            EmailServerAccount emailAcct;
            DataRow drEmailAcct = null;
            try
            {
                string msgBody = string.Empty;
                string msgSubject = string.Empty;
                int incidentFollowupDays = SysConfig.Incident.Followup.Days;
                // Every processed incident gets this same date. For example, with Days = 7, a run
                // sets the next follow-up to seven days from now, and the default text announces
                // that interval and date.
                DateTime followupDate = System.DateTime.Now.AddDays(incidentFollowupDays);
                
                // Attempt to get the custom notification
                IncidentCustomNotification notification = IncidentCustomNotificationService.GetForEventTypeAndRecipient(
                    new IncidentCustomNotificationLoadSpan(true), IncidentNotifcationEvent.FollowUpNotification, IncidentNotificationRecipient.AllContacts);

                # region Determine the Message Body and Subject
                // Did we fetch the custom notification
                if (!notification.IsNew)
                {
                    // A stored custom notification supplies the subject and body. These still
                    // contain tags at this point and are replaced per incident inside the loop.
                    msgSubject = notification.Subject;
                    msgBody = notification.Message;
                }
                else
                {
                    // The default body is the configured message, then a <p> separator only if
                    // that message is non-empty, then the interval sentence. For example, an empty
                    // configured message with Days = 3 gives just the sentence announcing 3 day(s)
                    // and the date, followed by <p>.
                    msgBody = SysConfig.Incident.Followup.Message.Trim();
                    msgSubject = String.Format(STD_MESSAGE_SUBJECT, System.DateTime.Now.ToShortDateString());
                    if (msgBody != "")
                    {
                        msgBody += "<p>";
                    }
                    msgBody += String.Format(STD_MESSAGE_TEXT, incidentFollowupDays.ToString(), followupDate.ToShortDateString());
                }
                # endregion Determine the Message Body and Subject

                // Only the first table is read. Each row must carry EMAIL, ID and
                // ID_EMAIL_SERVER_ACCOUNT, plus the columns that AddIncidentToEmailBody reads.
                DataSet dset = proxy.GetIncidentsRequiringFollowup();
                StringBuilder builder = null;

                // oldEmail and oldEmailAcct describe the group currently being built in builder.
                // An empty oldEmail means no group has started yet.
                string oldEmail = "";
                EmailServerAccount oldEmailAcct = null;
                string currentEmail = "";

                # region Step through the incidents needing followup
                if (dset.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dRow in dset.Tables[0].Rows)
                    {
                        currentEmail = dRow["EMAIL"].ToString();
                        drEmailAcct = dRow;

                        // A row with no account ID falls back to the configured default outbound
                        // account. Otherwise the account is loaded by ID for every row, even when
                        // consecutive rows repeat the same ID.
                        if (dRow.IsNull("ID_EMAIL_SERVER_ACCOUNT"))
                        {
                            email_acct_empty = true;
                        }
                        else
                        {
                            email_acct_empty = false;
                        }

                        if (!email_acct_empty)
                        {
                            email_acct_id = (int)dRow["ID_EMAIL_SERVER_ACCOUNT"];

                            // Now Get EMAIL ACCT based on its ID
                            emailLoadSpan = new EmailServerAccountLoadSpan(true);
                            emailAcct = EmailServerAccountService.Get(email_acct_id, emailLoadSpan);
                        }
                        else
                        {
                            // Sending the default outgoing email account
                            emailAcct = SysConfig.Global.DefaultOutboundEmailAccount;
                        }

                        // If we just load the default followup message, then we send them in a single email message.
                        if (notification.IsNew)
                        {
                            // Grouping happens when the address changes between consecutive rows.
                            // A contact therefore gets a single email only if all their rows are
                            // adjacent in the dataset; split rows produce one email per run of
                            // rows.
                            if (currentEmail != oldEmail)
                            {
                                // The previous group is sent with the account of its own last row
                                // (oldEmailAcct), not with the current row's account.
                                if (oldEmail.Length > 0)
                                {
                                    // New contact, so send the old email (when in the loop we don't send them since
                                    // we want multiple incidents in a single email)
                                    SendEmail(oldEmail, msgSubject, builder, oldEmailAcct);
                                }

                                // Each group starts a fresh builder seeded with the shared message
                                // text, because SendEmail modifies the builder it receives.
                                builder = new StringBuilder(msgBody);
                            }

                            // Add the incident info to the current email body.
                            AddIncidentToEmailBody(dRow, builder);

                            // The follow-up date is updated as soon as the row is added. The
                            // group's email is only sent later, at the next address change or
                            // after the loop.
                            proxy.UpdateFollowupForIncident((int)dRow["ID"], followupDate);

                            oldEmail = currentEmail;
                            oldEmailAcct = emailAcct;
                        }
                        # region Send a separate email to each customer contact (to support the variable replacement)
                        else
                        {
                            // Notification message contains variables to be replaced,
                            // so we need to send the notification to each customer contact
                            // individually so that the correct values are substituted.
                            CorrespondenceProxyService correspondenceProxy = new CorrespondenceProxyService();
                            try
                            {
                                Incident incident = new Incident((int)dRow["ID"]);

                                // Subject and body are re-read from the notification for each
                                // incident so that one incident's replacements do not carry over
                                // to the next. Blank or whitespace-only text is used as is,
                                // without tag replacement.
                                msgSubject = notification.Subject;
                                if (msgSubject.Trim().Length > 0)
                                {
                                    msgSubject = correspondenceProxy.ReplaceTagsWithValues(incident, msgSubject);
                                }

                                msgBody = notification.Message;
                                // For a non-blank body, CRLF pairs are turned into <br> before tag
                                // replacement so that line breaks show in the HTML email.
                                if (msgBody.Trim().Length > 0)
                                {
                                    // Append the incident as the more info for the variable replacement for URLs
                                    msgBody = msgBody.Replace("\r\n", "<br>");
                                    msgBody = correspondenceProxy.ReplaceTagsWithValues(incident, msgBody);
                                }

                                // In this mode the follow-up date is updated before sending, so an
                                // incident stays rescheduled even if SendEmail throws.
                                proxy.UpdateFollowupForIncident((int)dRow["ID"], followupDate);

                                SendEmail(currentEmail, msgSubject, new StringBuilder(msgBody), emailAcct);
                            }
                            finally
                            {
                                // A correspondence proxy is created and disposed once per
                                // incident.
                                if (correspondenceProxy != null)
                                {
                                    correspondenceProxy.Dispose();
                                }
                            }
                        }
                        # endregion Send a separate email to each customer contact (to support the variable replacement)
                    }

                    # region Send the email to the current contact
                    // If notication isn't new, then we've already sent it
                    if (notification.IsNew && oldEmail.Length > 0 && drEmailAcct != null)
                    {
                        // Only grouped mode leaves a pending group, and a non-empty oldEmail means
                        // at least one row was grouped. The account is loaded again from the last
                        // row, which is the same row oldEmailAcct came from.
                        if (!drEmailAcct.IsNull("ID_EMAIL_SERVER_ACCOUNT"))
                        {
                            email_acct_id = (int)drEmailAcct["ID_EMAIL_SERVER_ACCOUNT"];

                            // Now Get EMAIL ACCT based on its ID
                            emailLoadSpan = new EmailServerAccountLoadSpan(true);
                            emailAcct = EmailServerAccountService.Get(email_acct_id, emailLoadSpan);
                        }
                        else
                        {
                            // Sending the default outgoing email account
                            emailAcct = SysConfig.Global.DefaultOutboundEmailAccount;
                        }

                        // sending last email after loop
                        SendEmail(oldEmail, msgSubject, builder, emailAcct);
                    }
                    # endregion Send the email to the current contact
                }
                # endregion Step through the incidents needing followup
            }
            finally
            {
                // The incident proxy is disposed even when a lookup or send throws. The exception
                // still propagates to Execute's caller.
                proxy.Dispose();
            }
        }

        /// <summary>
        /// Appends one incident's HTML block to body: the problem text, the customer, an optional
        /// company, location, department and phone, the incident link, and a closing &lt;p&gt;.
        /// </summary>
        private void AddIncidentToEmailBody(DataRow incident, StringBuilder body)
        {
            string value = "";

            // Truncate the problem text if it is too long
            value = incident["PROBLEM"].ToString();
            // For example, a 1500-character problem appends its first 1000 characters followed by
            // "...", 1003 characters in all. A problem of exactly 1000 characters is appended
            // whole.
            if (value.Length > 1000)
            {
                body.Append(value.Substring(0, 1000));
                body.Append("...");
            }
            else
            {
                body.Append(value);
            }

            // Add Mandatory Lines
            body.Append("<br>");
            body.AppendFormat("Customer: {0}<br>", incident["CUST_NAME"].ToString());

            int company_id = 0;
            // A DBNull or non-int ID_COMPANY makes the cast throw. The empty catch leaves
            // company_id at 0, which skips the company lookup.
            try
            {
                company_id = (int)incident["ID_COMPANY"];
            }
            catch
            { }

            if (company_id > 0)
            {
                // Only the company name is requested, and a company with an empty name adds no
                // line.
                CompanyLoadSpan companyLoadSpan = new CompanyLoadSpan(false);
                companyLoadSpan.Name.Load = true;
                Company company = CompanyService.Get(company_id, companyLoadSpan);

                if (company.Name.Length > 0)
                {
                    body.AppendFormat("Company: {0}<br>", company.Name);
                }
            }

            // Add Optional Stuff if present
            if (!incident.IsNull("LOCATION"))
            {
                // Location, department and phone each add a line only when the column is both
                // non-null and non-empty.
                value = incident["LOCATION"].ToString();
                if (value != "")
                {
                    body.AppendFormat("Location: {0}<br>", value);
                }
            }

            if (!incident.IsNull("DEPT"))
            {
                value = incident["DEPT"].ToString();
                if (value != "")
                {
                    body.AppendFormat("Department: {0}<br>", value);
                }
            }

            if (!incident.IsNull("PHONE"))
            {
                value = incident["PHONE"].ToString();
                if (value != "")
                {
                    body.AppendFormat("Phone: {0}<br>", value);
                }
            }

            // Add URL
            body.AppendFormat(LINK_TEXT,
                SysConfig.Global.TechClientURL,
                incident["ID"].ToString());

            // Add break between incidents
            body.Append("<p>");
        }

        private void SendEmail(string to, string subject, StringBuilder emailBody, EmailServerAccount emailAccount)
        {
            // A null, empty or whitespace-only address sends nothing and leaves emailBody
            // untouched. A grouped contact with no address therefore gets no email, even though
            // their follow-up dates were already updated.
            if (to == null || to.Trim().Length == 0)
            {
                return;
            }

            // Insert the html tags to complete this email's body
            emailBody.Insert(0, "<html><body>");
            // The caller's builder is modified in place: <html><body> is inserted at the start and
            // the closing tags are appended here. No caller in this class reuses a builder after
            // this call.
            emailBody.Append("</body></html>");

            MailMessage message = new MailMessage();

            // The sender address is the account's outbound reply-to address.
            message.From = new MailAddress(emailAccount.OutboundReplyToAddress);

            foreach (string recip in to.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                message.To.Add(new MailAddress(recip));
            }

            message.Subject = subject;

            // The primary body is plain text produced by stripping the HTML; the HTML itself
            // travels in the alternate views.
            message.IsBodyHtml = false;
            message.Body = EmailService.StripHTML(emailBody.ToString());

            AlternateView alternateView = AlternateView.CreateAlternateViewFromString(emailBody.ToString(), System.Text.Encoding.UTF8, "text/html");
            message.AlternateViews.Add(alternateView);

            // A second HTML view of the same markup is added after the UTF-8 one, encoded with the
            // platform's default encoding.
            AlternateView defaultHtmlView = AlternateView.CreateAlternateViewFromString(emailBody.ToString(), System.Text.Encoding.Default, "text/html");
            message.AlternateViews.Add(defaultHtmlView);

            // Send the email
            EmailService.SendEmail(message, emailAccount);
        }
    }
}
