/*
 * Formats a log message into a plain-text email with two HTML alternate views and sends it to the
 * semicolon-separated addresses in the config settings. Publish first runs VerifyEmailAddresses,
 * then fills recipients, subject, priority and body from configSettings and the message, and hands
 * the MailMessage to EmailService.SendEmail. Both methods read the sender address from the global
 * outbound email account in SysConfig. Any failure reaches the caller as a FenvoliaException.
 */
using System;
using System.Collections.Specialized;
using System.Net.Mail;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Configuration;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.LoggingManagement
{
    /// <summary>Publishes the message to a list of email addresses.</summary>
    public sealed class EmailPublisher : ILoggingPublisher
    {
        /// <summary>
        /// Line of asterisks that opens and closes the Additional Information block of the body.
        /// </summary>
        private const string TEXT_SEPARATOR = "*********************************************";
        /// <summary>Default constructor.</summary>
        public EmailPublisher()
        {}

        /// <summary>Publishes the message to the email addresses contained in name value collection.</summary>
        /// <param name="message">Message to be published.</param>
        /// <param name="additionalInfo">
        /// Aditional information that goes at the end of the messages content.
        /// Typically structured in name-value pairs.
        /// </param>
        public void Publish(string message, NameValueCollection additionalInfo, NameValueCollection configSettings, LogEntryLevel logEntryLevel, int eventIdentifier)
        {
            // Every failure, including the address checks below, is rethrown as a FenvoliaException
            // with the original as inner exception.
            try
            {
                // Runs first, so a missing sender or recipient setting fails with a specific
                // message before any mail object is filled.
                VerifyEmailAddresses(configSettings);
                MailMessage email = new MailMessage();

                email.From = new MailAddress(SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);

                string emailAddresses = configSettings["emailToAddress"].ToString();
                string[] emails = emailAddresses.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string emailString in emails)
                {
                    email.To.Add(new MailAddress(emailString));
                }

                //email subject
                string subject = string.Empty;
                bool includeServerNameInSubject = false;
                try
                {
                    // Boolean.Parse accepts only "true" or "false" in any case. A missing key or
                    // other text throws, the exception is swallowed, and the flag stays false.
                    includeServerNameInSubject = Boolean.Parse(configSettings["includeServerNameInSubject"]);
                }
                catch { }

                if (includeServerNameInSubject)
                {
                    subject = subject + Environment.MachineName + ": ";
                }

                if (configSettings["emailSubject"] != null)
                {
                    subject += configSettings["emailSubject"].ToString();
                }

                bool includeFirstLineInSubject = false;
                try
                {
                    // Same parse-or-false rule as the server name flag.
                    includeFirstLineInSubject = Boolean.Parse(configSettings["includeFirstLineInSubject"]);
                }
                catch { }

                if (includeFirstLineInSubject)
                {
                    // Cuts the subject suffix at the first line break, trying Environment.NewLine
                    // and then a bare "\n", and caps it at 100 characters. Example: "Disk full"
                    // followed by a break gives ": Disk full". A 250-character message with no
                    // break gives its first 100 characters. A break at index 0 falls to the else
                    // branch and uses the whole message, up to 100 characters.
                    int indexEnd = message.IndexOf(Environment.NewLine);
                    if (indexEnd == -1)
                        indexEnd = message.IndexOf("\n");
                    if (indexEnd > 0)
                    {
                        if (indexEnd > 100)
                            indexEnd = 100;
                    }
                    else
                    {
                        if (message.Length > 100)
                            indexEnd = 100;
                        else
                            indexEnd = message.Length;
                    }
                    // The ": " separator is added even when subject is still empty.
                    subject = subject + ": " + message.Substring(0, indexEnd);
                }

                email.Subject = subject;

                if (configSettings["emailPriority"] != null)
                {
                    // Compared in lower case; any other value leaves MailMessage's default
                    // priority in place.
                    switch (configSettings["emailPriority"].ToString().ToLower())
                    {
                        case "high": email.Priority = MailPriority.High;
                            break;
                        case "normal": email.Priority = MailPriority.Normal;
                            break;
                        case "low": email.Priority = MailPriority.Low;
                            break;
                    }
                }

                //email message body
                StringBuilder sb = new StringBuilder();

                if (message == null || message.Length == 0)
                {
                    sb.AppendFormat("No message has been provided.{0}", Environment.NewLine);
                }
                else
                {
                    sb.AppendFormat("{1}{0}", Environment.NewLine, message);
                }

                // Add the extra info provided from the caller
                sb.AppendFormat("{0}Additional Information {0}{1}{0}", Environment.NewLine, TEXT_SEPARATOR);
                sb.AppendFormat("EventID: {0}", eventIdentifier.ToString());
                sb.AppendFormat("Event Type: {0}", logEntryLevel.ToString());

                // Add name value collection data to the email
                if (additionalInfo != null)
                {
                    // Enumerating a NameValueCollection yields its keys. Get returns a key's
                    // values joined by commas when the key has several.
                    foreach (string key in additionalInfo)
                    {
                        sb.AppendFormat("{0}{1}: {2}", Environment.NewLine, key, additionalInfo.Get(key));
                    }
                }

                sb.AppendFormat("{0}{0}{1}{0}", Environment.NewLine, TEXT_SEPARATOR);

                //send both plain and html only version of email since we can't control what the recipient's email client wants
                email.IsBodyHtml = false;
                // Line breaks become <br> before StripHTML, so the plain body comes from the same
                // text the HTML views carry.
                email.Body = EmailService.StripHTML(sb.ToString().Replace(Environment.NewLine, "<br>").Replace("\n", "<br>"));

                // Two HTML views with identical content are attached, one encoded as UTF-8 and one
                // in Encoding.Default.
                AlternateView htmlAlternativeBody = AlternateView.CreateAlternateViewFromString(sb.ToString().Replace(Environment.NewLine, "<br>").Replace("\n", "<br>"), Encoding.UTF8, "text/html");
                email.AlternateViews.Add(htmlAlternativeBody);

                //html only version
                AlternateView htmlAlternativeBody2 = AlternateView.CreateAlternateViewFromString(sb.ToString().Replace(Environment.NewLine, "<br>").Replace("\n", "<br>"), Encoding.Default, "text/html");
                email.AlternateViews.Add(htmlAlternativeBody2);

                EmailService.SendEmail(email);
            }
            catch (Exception e)
            {
                throw new FenvoliaException("EmailPublisher failed to send message.", e);
            }
        }

        #region Private Functions

        /// <summary>
        /// Each value only has to be non-empty and contain an '@' somewhere, so "x@" passes here.
        /// Malformed addresses are left for MailAddress in Publish to reject.
        /// </summary>
        private void VerifyEmailAddresses(NameValueCollection configSettings)
        {
            // Verify that the global reply to from and to addresses are valid, throw exception if not valid.
            if (SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress == null ||
                SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress.Length == 0 ||
                SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress.IndexOf("@") < 0)
            {
                throw new FenvoliaException("The global reply to address specified in global configuration is not valid.");
            }

            if (configSettings["emailToAddress"] == null ||
                configSettings["emailToAddress"].Length == 0 ||
                configSettings["emailToAddress"].IndexOf("@") < 0)
            {
                throw new FenvoliaException("The 'emailToAddress' specified in config is not valid.");
            }
        }
        #endregion

        #region Private Data

        // Access to the embeded resource files.  Cached for performance.
        static private ResourceManager resourceManager = new ResourceManager(typeof(LoggingManager).Namespace + ".LoggingManagerText", Assembly.GetAssembly(typeof(LoggingManager)));

        #endregion
    }
} 
