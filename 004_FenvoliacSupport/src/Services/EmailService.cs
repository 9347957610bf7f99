using System;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using System.Net.Mail;
using System.IO;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Net.Sockets;
using Fenvolia.cSupport.DomainObjects;
using System.Net;
using Fenvolia.cSupport.Data.Proxy.Config;
using System.Net.Mime;
using Fenvolia.Net.Mime;
using Attachment = System.Net.Mail.Attachment;
using AttachmentCollection = Fenvolia.cSupport.Entities.Collections.AttachmentCollection;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Business logic that manages email related operations.
    /// </summary>
    public sealed class EmailService
    {
        #region Constructors

        /// <summary>
        /// Prevents the <see cref="EmailService"/> class from being instantiated.
        /// </summary>
        private EmailService()
        {
            // Declared explicitly to prevent creating a default public constructor
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns an empty string for values outside High, Normal and Low.
        /// </summary>
        public static string GetPriorityLabel(EmailPriority priority)
        {
            switch ((int)priority)
            {
                case EmailPriority.High:
                    return "High";
                case EmailPriority.Normal:
                    return "Normal";
                case EmailPriority.Low:
                    return "Low";
                default:
                    return String.Empty;
            }
            
        }

        /// <summary>
        /// Byte codes: 3 is High, 2 Normal, 1 Low. Any other value, including 0, gives an empty
        /// string.
        /// </summary>
        public static string GetPriorityLabel(byte priority)
        {
            switch (priority)
            {
                case (byte)3:
                    return "High";
                case (byte)2:
                    return "Normal";
                case (byte)1:
                    return "Low";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// strips all html from the body and leaves all images
        /// </summary>
        public static string StripHTML(string body)
        {
            // Newlines are removed first so that only <br> and <p> produce line breaks. Links and
            // images are rewritten before the general tag removal, which would otherwise drop
            // their addresses. &nbsp; becomes a space before every other entity is deleted.
            body = System.Text.RegularExpressions.Regex.Replace(body, "\\n", "");

            //if <br> tag then add newline
            body = System.Text.RegularExpressions.Regex.Replace(body, "<br(.|\\n)*?>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            //if <p> tag then add newline
            body = System.Text.RegularExpressions.Regex.Replace(body, "<p>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            //&nbsp;
            body = System.Text.RegularExpressions.Regex.Replace(body, "&nbsp;", " ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
           
            //replace just the link
            body = System.Text.RegularExpressions.Regex.Replace(body, "<a(.|\n)*?href=\"(.*?)\"(.|\n)*?>", "\n[Link] $2\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // ConvertPlainTextMessageImages searches for this "\n[Image] src\n" form. Changing the
            // marker text or its surrounding newlines breaks that step.
            body = System.Text.RegularExpressions.Regex.Replace(body, "<img(.|\n)*?src=\"(.*?)\"(.|\n)*?>", "\n[Image] $2\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            
            //pulls all the html tags out
            body = System.Text.RegularExpressions.Regex.Replace(body, "<(.|\\n)*?>", string.Empty);
            
            //pull all &nbsp; and other special html characters
            body = System.Text.RegularExpressions.Regex.Replace(body, "\\&(.*?)\\;", string.Empty);
            return body;
        }
        /// <summary>
        /// sends the and adds any attachments from the correspondence object's attachments to the message.
        /// </summary>
        /// <param name="email"></param>
        public static void Send(Email email)
        {
            // Uses the default outbound account from the global configuration.
            Send(email, SysConfig.Global.DefaultOutboundEmailAccount);
        }
        public static void Send(Email email, EmailServerAccount emailAccount)
        {
            Send(email, emailAccount, null);
        }
        public static void Send(Email email, AttachmentCollection attachmentsToAdd)
        {
            Send(email, SysConfig.Global.DefaultOutboundEmailAccount, attachmentsToAdd);
        }
        /// <summary>
        /// Builds a MailMessage with a plain-text body and two HTML views, then sends it through
        /// SendEmail. Attachments are added in this order: inline images from the body, stored
        /// attachments, then attachmentsToAdd; null or empty adds none.
        /// </summary>
        public static void Send(Email email, EmailServerAccount emailAccount, AttachmentCollection attachmentsToAdd)
        {
            MailMessage msg = new MailMessage();
            msg.From = new MailAddress(email.From);

            // To, Cc and Bcc must be non-null; an empty string adds no recipients.
            if (email.To.Length > 0)
            {

                email.To = email.To.Replace(";", ",");
                // split on commas
                string[] to = email.To.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string s in to)
                {
                    msg.To.Add(new MailAddress(s));
                }
            }
            if (email.Cc.Length > 0)
            {
                
                // Same normalisation as To, also written back to email.Cc.
                email.Cc = email.Cc.Replace(";", ",");
                // split it
                string[] cc = email.Cc.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in cc)
                {
                    msg.CC.Add(new MailAddress(s));
                }
            }
            if (email.Bcc.Length > 0)
            {
                
                // Same normalisation as To, also written back to email.Bcc.
                email.Bcc = email.Bcc.Replace(";", ",");
                // split it
                string[] bcc = email.Bcc.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in bcc)
                {
                    msg.Bcc.Add(new MailAddress(s));
                }
            }
            msg.Subject = email.Subject;
            msg.IsBodyHtml = false;
            // The plain body is the HTML body with tags stripped, then path-based image lines
            // rewritten to cid names.
            msg.Body = ConvertPlainTextMessageImages(StripHTML(email.Body));

            // To; Cc; Bcc; Body; Subject; MessageHeaders Priority

            //---images---
            // add the alternative views for the images
            List<LinkedResource> resources = new List<LinkedResource>();
            // ConvertImages also adds inline image attachments to msg. These therefore come before
            // the stored and extra attachments added below.
            string tmpHtmlBody = ConvertImages(msg, email.Body, resources);

            // the mail clients can't read utf-8!
            AlternateView av1 = AlternateView.CreateAlternateViewFromString(tmpHtmlBody, System.Text.Encoding.UTF8, "text/html");
            // Both views hold the same HTML and share the same LinkedResource objects; only the
            // text encoding differs. SendLumiSoftEmail reads AlternateViews[0] and [1], so this
            // order and count must stay.
            AlternateView av2 = AlternateView.CreateAlternateViewFromString(tmpHtmlBody, System.Text.Encoding.Default, "text/html");
            foreach (LinkedResource resource in resources)
            {
                av1.LinkedResources.Add(resource);
                av2.LinkedResources.Add(resource);
            }
            msg.AlternateViews.Add(av1);
            msg.AlternateViews.Add(av2);

            // end images
            switch ((int)email.Priority)
            {
                // Values outside the three enum members leave MailMessage's default priority,
                // Normal.
                case EmailPriority.High:
                    msg.Priority = MailPriority.High;
                    break;
                case EmailPriority.Normal:
                    msg.Priority = MailPriority.Normal;
                    break;
                case EmailPriority.Low:
                    msg.Priority = MailPriority.Low;
                    break;

            }

            if (email is DomainObjects.Correspondence)
            {
                AttachmentCollection attachments = AttachmentService.GetAll((DomainObjects.Correspondence)email, true);
                if (attachments != null && attachments.Count > 0)
                {
                    // Attachment type
                    foreach (DomainObjects.Attachment attachment in attachments)
                    {
                        Attachment att = new Attachment(new MemoryStream(attachment.Data), attachment.Name, "application/octet-stream");
                        att.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                        // The three dates are read from the local file system using the
                        // attachment's name as a path, not from attachment.Data.
                        att.ContentDisposition.CreationDate = File.GetCreationTime(attachment.Name);
                        att.ContentDisposition.ModificationDate = File.GetLastWriteTime(attachment.Name);
                        att.ContentDisposition.ReadDate = File.GetLastAccessTime(attachment.Name);
                        msg.Attachments.Add(att);
                    }
                }
            }
            else
            {
                if (email != null)
                {
                    AttachmentCollection attachments = AttachmentService.GetAll(email, true);
                    if (attachments != null && attachments.Count > 0)
                    {
                        // Attachment type
                        foreach (DomainObjects.Attachment attachment in attachments)
                        {
                            Attachment att = new Attachment(new MemoryStream(attachment.Data), attachment.Name, "application/octet-stream");
                            att.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                            att.ContentDisposition.CreationDate = File.GetCreationTime(attachment.Name);
                            att.ContentDisposition.ModificationDate = File.GetLastWriteTime(attachment.Name);
                            att.ContentDisposition.ReadDate = File.GetLastAccessTime(attachment.Name);
                            msg.Attachments.Add(att);
                        }
                    }
                }
            }
            // Caller-supplied attachments come last and are not compared with the stored ones.
            if (attachmentsToAdd != null && attachmentsToAdd.Count > 0)
            {
                foreach (DomainObjects.Attachment attachment in attachmentsToAdd)
                {
                    Attachment att = new Attachment(new MemoryStream(attachment.Data), attachment.Name, "application/octet-stream");
                    att.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                    att.ContentDisposition.CreationDate = File.GetCreationTime(attachment.Name);
                    att.ContentDisposition.ModificationDate = File.GetLastWriteTime(attachment.Name);
                    att.ContentDisposition.ReadDate = File.GetLastAccessTime(attachment.Name);
                    msg.Attachments.Add(att);
                }
            }

            SendEmail(msg,emailAccount);
        }

        /// <summary>
        /// sends the correspondence 
        /// </summary>
        /// <param name="email"></param>
        public static void Send(Entities.Correspondence email,   EmailServerAccount emailAccount, string otherEmailsToSend)
        {
            MailMessage msg = new MailMessage();
            msg.From = new MailAddress(email.From);

            // This overload splits To, Cc and Bcc on commas only, while otherEmailsToSend accepts
            // commas and semicolons and its addresses join the To list. The block runs even with
            // an empty To when other addresses are given.
            if (email.To.Length > 0 || !String.IsNullOrEmpty(otherEmailsToSend))
            {
               
                // split on commas
                string[] to = email.To.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string s in to)
                {
                    msg.To.Add(new MailAddress(s));
                }

                if (!String.IsNullOrEmpty(otherEmailsToSend))
                {
                    // split it
                    string[] personEmails = otherEmailsToSend.Split(new string[] { ",", ";" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in personEmails)
                    {
                        msg.To.Add(new MailAddress(s));
                    }
                 }
            }
            if (email.Cc.Length > 0)
            {
                // split it
                string[] cc = email.Cc.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in cc)
                {
                    msg.CC.Add(new MailAddress(s));
                }
            }
            if (email.Bcc.Length > 0)
            {
                // split it
                string[] bcc = email.Bcc.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in bcc)
                {
                    msg.Bcc.Add(new MailAddress(s));
                }
            }
            msg.Subject = email.Subject;
            msg.IsBodyHtml = false;
            msg.Body = ConvertPlainTextMessageImages(StripHTML(email.Body));

            // To; Cc; Bcc; Body; Subject; MessageHeaders Priority

            //---start images---
            // add the alternative views for the images
            List<LinkedResource> resources = new List<LinkedResource>();
            string tmpHtmlBody = ConvertImages(msg, email.Body, resources);

            // the mail clients can't read utf-8!
            AlternateView av1 = AlternateView.CreateAlternateViewFromString(tmpHtmlBody, System.Text.Encoding.UTF8, "text/html");
            AlternateView av2 = AlternateView.CreateAlternateViewFromString(tmpHtmlBody, System.Text.Encoding.Default, "text/html");
            foreach (LinkedResource resource in resources)
            {
                av1.LinkedResources.Add(resource);
                av2.LinkedResources.Add(resource);
            }
            msg.AlternateViews.Add(av1);
            msg.AlternateViews.Add(av2);

            // end images

            switch ((int)((EmailPriority)email.Priority))
            {
                case EmailPriority.High:
                    msg.Priority = MailPriority.High;
                    break;
                case EmailPriority.Normal:
                    msg.Priority = MailPriority.Normal;
                    break;
                case EmailPriority.Low:
                    msg.Priority = MailPriority.Low;
                    break;

            }

            // Only the correspondence's stored attachments are added; this overload takes no extra
            // list.
            AttachmentCollection attachments = AttachmentService.GetAll(email, true);
            if (attachments != null && attachments.Count > 0)
            {
                // Attachment type
                foreach (DomainObjects.Attachment attachment in attachments)
                {
                    Attachment att = new Attachment(new MemoryStream(attachment.Data), attachment.Name, "application/octet-stream");
                    att.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                    att.ContentDisposition.CreationDate = File.GetCreationTime(attachment.Name);
                    att.ContentDisposition.ModificationDate = File.GetLastWriteTime(attachment.Name);
                    att.ContentDisposition.ReadDate = File.GetLastAccessTime(attachment.Name);
                    msg.Attachments.Add(att);
                }
            }

            SendEmail(msg, emailAccount);
        }
        
        public static void SendEmail(MailMessage message)
        {
            // Uses the default outbound account from the global configuration.
            SendEmail(message, SysConfig.Global.DefaultOutboundEmailAccount);
        }

        public static void SendEmail(MailMessage message, EmailServerAccount emailAccount)
        {
            // Throws before any connection is attempted.
            if (emailAccount == null) throw new ArgumentNullException("emailAccount");

            // use the servers default smtp client if you leave the smtp host blank
            if (GetSmtpServerAddress() == "localhost")
            { 
                try
                {
                    // This branch is chosen by the default outbound account's server, not by
                    // emailAccount's. It connects to emailAccount's server, or localhost when that
                    // is empty, on the well-known SMTP port rather than OutboundPortNumber.
                    SmtpClient smtpClient = new SmtpClient(GetSmtpServerAddress(emailAccount), Net.WellKnownPorts.SMTP);
                    smtpClient.Send(message);
                }
                catch (Exception ex)
                {
                    // Every failure is rethrown as a plain Exception naming the server, with the
                    // original as InnerException.
                    throw new Exception("connection to the server " + GetSmtpServerAddress(emailAccount) + " failed, verify the server address, port number and authentication method and retry.", ex);
                }
            }
            else if (emailAccount.OutboundUseSMTPAuthentication) // if the email account requires some authentication then use the library's smtp client
            {
                try
                {
                    // Only accounts with OutboundUseSMTPAuthentication go through the library
                    // client, which applies the encryption type and credentials. The
                    // System.Net.Mail branches here set neither credentials nor SSL.
                    SendLumiSoftEmail(message, emailAccount);
                }
                catch (Exception ex)
                {
                    throw new Exception("connection to the server " + GetSmtpServerAddress(emailAccount) + " failed, verify the server address, port number and authentication method and retry.", ex);
                }
            }
            else
            {
                try
                {
                    SmtpClient smtpClient = new SmtpClient(GetSmtpServerAddress(emailAccount), emailAccount.OutboundPortNumber);
                    smtpClient.Send(message);
                }
                catch (Exception ex)
                {
                    throw new Exception("connection to the server " + GetSmtpServerAddress(emailAccount) + " failed, verify the server address, port number and authentication method and retry.", ex);
                }
            }
        }

        /// <summary>
        /// Sends the specified mail message using the library's mime and smtp classes.
        /// </summary>
        /// <param name="message">A <see cref="MailMessage"/> that contains the message to send.</param>
        private static void SendLumiSoftEmail(MailMessage message, EmailServerAccount emailAccount)
        {
            //VERY IMPORTANT: LIKE ABOVE, IF WE ADD HEADERS TO MIMe ENTITY BEYOND ENTITY LEVEL(ADD HEADERS TO MAINENTITY LEVEL)
            //THEY ARE DUPLICATE!!!!!

            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (emailAccount == null)
            {
                throw new ArgumentNullException("emailAccount");
            }

            // Create Main Mime entity, construct email that contains embeded images and attachments
            Mime m = new Mime();

            // With attachments, the tree is multipart/mixed holding a multipart/related child for
            // the body parts, and attachments go directly under the mixed entity. Without
            // attachments, the main entity is itself multipart/related. Inline images arrive as
            // attachments too, so they sit under the mixed entity, not the related one.
            MimeEntity multipartRelated = null;
            MimeEntity emailBodyEntity = null;
            // Add attachments
            if (message.Attachments != null && message.Attachments.Count > 0)
            {
                // mulitpart/mixed mime-type emaill with two parts; email body(part 1) and attachments in a seperate part
                m.MainEntity.ContentType = MediaType_enum.Multipart_mixed;

                //multipart/related mime-type email with two parts; email body(part 1) and embeded images in a seperate part       
                multipartRelated = m.MainEntity.ChildEntities.Add();
                multipartRelated.ContentType = MediaType_enum.Multipart_related;

                //attachments will be added here
                emailBodyEntity = m.MainEntity;
            }
            else {
                //multipart/related mime-type email with two parts; email body(part 1) and embeded images in a seperate part       
                m.MainEntity.ContentType = MediaType_enum.Multipart_related;

                //message body will be added here
                multipartRelated = m.MainEntity;
            }
            
            // Specify sender
            m.MainEntity.From = new AddressList();
            // Only the address is copied, so display names from the MailMessage are dropped; the
            // same holds for every recipient below.
            m.MainEntity.From.Add(new MailboxAddress(message.From.Address));
            
            // Check To recipient
            if (message.To.Count > 0)
            {
                m.MainEntity.To = new AddressList();
                foreach (MailAddress address in message.To)
                {
                    m.MainEntity.To.Add(new MailboxAddress(address.Address));
                }
            }

            // Check Cc recipient
            if (message.CC.Count > 0)
            {
                m.MainEntity.Cc = new AddressList();
                foreach (MailAddress address in message.CC)
                {
                    m.MainEntity.Cc.Add(new MailboxAddress(address.Address));
                }
            }

            // Check Bcc recipient
            if (message.Bcc.Count > 0)
            {
                m.MainEntity.Bcc = new AddressList();
                foreach (MailAddress address in message.Bcc)
                {
                    m.MainEntity.Bcc.Add(new MailboxAddress(address.Address));
                }
            }
           
            // Specify subject
            m.MainEntity.Subject = message.Subject;
            
            // Specify message body, first entity of mime message.
            MimeEntity mePlainText = multipartRelated.ChildEntities.Add();
            mePlainText.ContentType = MediaType_enum.Text_plain;
            mePlainText.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
            mePlainText.DataText = message.Body;

            // Specify alternate view one (HTML, UTF-8).
            MimeEntity meHtml = multipartRelated.ChildEntities.Add();
            meHtml.ContentType = MediaType_enum.Text_html;
            meHtml.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
            // This relies on Send having added exactly two alternate views in this order: UTF-8
            // HTML first, default-encoding HTML second. With fewer views the indexer throws
            // ArgumentOutOfRangeException.
            meHtml.DataFromStream(message.AlternateViews[0].ContentStream);

            // Specify alternate view two (HTML, default encoding).
            MimeEntity mePlainText2 = multipartRelated.ChildEntities.Add();
            mePlainText2.ContentType = MediaType_enum.Text_html;
            mePlainText2.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
            mePlainText2.DataFromStream(message.AlternateViews[1].ContentStream);

            // X-Priority uses 1 for high, 3 for normal and 5 for low.
            switch (message.Priority)
            {
                case MailPriority.High:
                    m.MainEntity.Header.Add("X-Priority", "1");
                    break;
                case MailPriority.Normal:
                    m.MainEntity.Header.Add("X-Priority", "3");
                    break;
                case MailPriority.Low:
                    m.MainEntity.Header.Add("X-Priority", "5");
                    break;
                default:
                    break;
            }

            // Specify attachment
            if (message.Attachments != null && message.Attachments.Count > 0)
            {
                foreach (Attachment attachment in message.Attachments)
                {
                    MimeEntity att = emailBodyEntity.ChildEntities.Add();
                    att.ContentType = MediaType_enum.Application_octet_stream;
                    att.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                    if (attachment.ContentDisposition.Inline)
                    {
                        att.ContentDisposition = ContentDisposition_enum.Inline;
                        // The ContentID is wrapped in angle brackets, while the HTML refers to it
                        // without them. For example Content-ID <42> matches src="cid:42".
                        att.ContentID = string.Format("<{0}>", attachment.ContentId);
                        att.ContentDescription = attachment.ContentDisposition.FileName;
                        att.ContentType_Name = attachment.ContentDisposition.FileName;
                        att.ContentTypeString = attachment.ContentType.MediaType;
                    }
                    else
                    {
                        att.ContentDisposition = ContentDisposition_enum.Attachment;
                    }
                    att.ContentDisposition_FileName = attachment.Name;

                    // The stream is closed after this read, so the attachment's content stream
                    // cannot be read again.
                    Stream inputStream = attachment.ContentStream;
                    byte[] attachData = new byte[inputStream.Length];
                    inputStream.Read(attachData, 0, attachData.Length);
                    inputStream.Close();
                    att.Data = attachData;
                }
            }

            // Create smtp client
            Fenvolia.Net.SMTP.Client.SMTP_Client smtpClient = new Fenvolia.Net.SMTP.Client.SMTP_Client();
            try
            {
                // Connect smtp server
                if (emailAccount.OutboundMailConnectionEncryptionType == (int)Enums.EmailConnectionEncryptionType.None)
                {                    
                    // None connects in plain text. SslTls starts SSL on connect. Tls connects in
                    // plain text and then upgrades with STARTTLS. Any other value makes no
                    // connection here.
                    smtpClient.Connect(GetSmtpServerAddress(emailAccount), emailAccount.OutboundPortNumber);                    
                }
                else if (emailAccount.OutboundMailConnectionEncryptionType == (int)Enums.EmailConnectionEncryptionType.SslTls)
                {                
                    smtpClient.Connect(GetSmtpServerAddress(emailAccount), emailAccount.OutboundPortNumber, true);
                }
                else if (emailAccount.OutboundMailConnectionEncryptionType == (int)Enums.EmailConnectionEncryptionType.Tls)
                {                  
                    smtpClient.Connect(GetSmtpServerAddress(emailAccount), emailAccount.OutboundPortNumber);                    
                    smtpClient.StartTLS();                    
                }

                // Authenticate if needed
                smtpClient.Authenticate(emailAccount.OutboundUsername, emailAccount.DecryptedOutboundPassword);

                // messageSize is taken from the string form while Bcc is still set, and it is
                // announced to the server with MAIL FROM.
                if (smtpClient.IsConnected)
                {                    
                    // Tell smtp server we are ready to send message.
                    // By default message size is calculated from m.ToByteData().Length, but if we use "Binary
                    // MIME" (BINARY extension), we must specify correct(encoded) message size.
                    long messageSize = m.ToStringData().Length;

                    // From
                    if (m.MainEntity.From != null)
                    {
                        // Only the first From address is used as the envelope sender.
                        smtpClient.MailFrom((m.MainEntity.From[0]).ToString(), messageSize);
                    }
                    else
                    {
                        throw new Exception(@"From email address is required to send mail.");
                    }

                    // Recipients
                    if (m.MainEntity.To != null)
                    {
                        try
                        {
                            foreach (MailboxAddress mailBoxAddress in m.MainEntity.To)
                            {
                                smtpClient.RcptTo(mailBoxAddress.EmailAddress);
                            }
                        }
                        catch (Exception ex) {
                            // This frequently occurs when there is an authentication error in the email account settings.
                            if (ex.Message.Contains("Unable to relay"))
                            {
                                throw new Exception(@"Not authorized to send mail from the server " + GetSmtpServerAddress(emailAccount) + ", check SMTP server settings.", ex);
                            }
                            throw;
                        }
                    }
                    else
                    {
                        throw new Exception(@"To email address is required to send mail.");
                    }

                    // smtpClient.SendMessage() means that only AUTHENTICATION, MAILFROM and RCPTTO commands are 
                    //executed by SMTP_Client, you must execute other commands.
                    if (m.MainEntity.Cc != null) {
                        foreach (MailboxAddress mailBoxAddress in m.MainEntity.Cc)
                        {
                            // Failures while adding Cc and Bcc recipients are not caught here and
                            // leave the method.
                            smtpClient.RcptTo(mailBoxAddress.EmailAddress);
                        }
                    }

                    // we'll add to addresses but clear them on the header so the recipients are never seen.
                    if (m.MainEntity.Bcc != null)
                    {
                        foreach (MailboxAddress mailBoxAddress in m.MainEntity.Bcc)
                        {
                            smtpClient.RcptTo(mailBoxAddress.EmailAddress);
                        }
                    }

                    // remove the bcc list from the message.  The bcc recipients need to remain private
                    m.MainEntity.Bcc = null;

                    // Send message
                    // If no limit (0) or message size in allowed limits
                    if (smtpClient.MaxAllowedMessageSize == 0 || messageSize <= smtpClient.MaxAllowedMessageSize)
                    {
                        // Bcc must be cleared before ToByteData so no Bcc header is written. The
                        // envelope recipients already given to the server still receive the
                        // message.
                        smtpClient.SendMessage(new MemoryStream(m.ToByteData()));
                    }
                    else
                    {                        
                        throw new Exception(@"Exceeded the maximum email size for the server: " + GetSmtpServerAddress(emailAccount));
                    }
                }
            }
            finally
            {
                if (smtpClient != null) {
                    // Disposing closes the connection after both success and failure.
                    smtpClient.Dispose();
                }
            }            
        }

        private static string ConvertImages(MailMessage message, string body, List<LinkedResource> resources)
        {
            StringBuilder bodyWithEmbeddedImages = new StringBuilder();
            int bodyCurPos = 0;
            int startImgElem = 0;
            int imgEndPos = 0;
            int imgElemEndPos = 0;
            int imgId = 0;
            var imageDataDict = new Dictionary<string, ImageData>();
            // The span limits what ImageDataService.Get loads. Content, Name, MimeType and Size
            // are read below when the image is attached.
            ImageDataLoadSpan imageLoadSpan = new ImageDataLoadSpan(false);
            imageLoadSpan.Content.Load = true;
            imageLoadSpan.Name.Load = true;
            imageLoadSpan.Parent.Load = true;
            imageLoadSpan.MimeType.Load = true;
            imageLoadSpan.IsAvailableToEud.Load = true;
            imageLoadSpan.IsDirectory.Load = true;
            imageLoadSpan.Size.Load = true;
            while (startImgElem > -1)
            {
                startImgElem = body.IndexOf("<img ", bodyCurPos);
                if (startImgElem == -1)
                {
                    bodyWithEmbeddedImages.Append(body.Substring(bodyCurPos));
                    break;
                }

                imgElemEndPos = body.IndexOf(">", startImgElem);
                // if more than 1 img element - avoid modifying the first image(s) only.
                if (body.IndexOf("Handlers/ImageHandler.ashx?id=", bodyCurPos, imgElemEndPos - bodyCurPos) == -1)
                {
                    bodyWithEmbeddedImages.Append(body.Substring(bodyCurPos, imgElemEndPos - bodyCurPos));
                    bodyCurPos = imgElemEndPos;
                    continue;
                }
                startImgElem = body.IndexOf("src=", startImgElem, imgElemEndPos - startImgElem);
                bodyWithEmbeddedImages.Append(body.Substring(bodyCurPos, startImgElem - bodyCurPos));
                // Everything from "src=" up to the id is replaced, so any path in front of the
                // handler is dropped. For example src="/app/Handlers/ImageHandler.ashx?id=42"
                // alt="" becomes src="cid:42" alt="". The closing quote and the rest of the tag
                // are copied on the next pass.
                bodyWithEmbeddedImages.Append("src=\"cid:");

                // This handler which is used to get images are generic in nature. It supports 3 request usages,
                // as follows: use "id" to request an image data, use "path" to pass a file path which leads to an image, use
                //"filename" to request an image directly by providing image name;

                //check id usage;
                startImgElem = body.IndexOf("Handlers/ImageHandler.ashx?id=", bodyCurPos, imgElemEndPos - bodyCurPos);                
                if (startImgElem == -1)
                {
                    bodyCurPos = imgElemEndPos;
                    continue;
                }

                // Search for image path.
                startImgElem = startImgElem + 30;
                imgEndPos = body.IndexOf("\"", startImgElem);
                if (imgEndPos == -1)
                {
                    // With no closing quote the scan cannot go on. The result becomes the whole
                    // original body with every img tag that has a quoted src removed, and rewrites
                    // made so far are dropped.
                    body = Regex.Replace(body, "<img(.|\n)*?src=\"(.*?)\"(.|\n)*?>", "", RegexOptions.IgnoreCase);
                    bodyWithEmbeddedImages = new StringBuilder(body);
                    break;
                }
                bodyCurPos = imgEndPos;
                imgId = 0;
                if (int.TryParse(body.Substring(startImgElem, imgEndPos - startImgElem), out imgId))
                {
                    ImageData imageData = ImageDataService.Get(imgId, imageLoadSpan);
                    bodyWithEmbeddedImages.Append(imgId.ToString());

                    // If there is redundancy on the images to be added into the email, image data will assure that 
                    // one image would not be added more than once.
                    if (!imageDataDict.ContainsKey(imgId.ToString()))
                        imageDataDict.Add(imgId.ToString(), imageData);
                }
            }

            // The dictionary holds each id once. An image used twice in the body therefore gets
            // one attachment and one linked resource, both reached by the same cid.
            if (imageDataDict.Count > 0)
            {
                foreach (KeyValuePair<string, ImageData> imageDataPair in imageDataDict)
                {
                    ImageData image = imageDataPair.Value;

                    // Create LinkedResource to add images in "multipart/related" content type
                    Attachment imageAttachment = new Attachment(new MemoryStream(image.Content), image.Name, image.MimeType);

                    // Each image is added twice, each copy with its own MemoryStream over
                    // image.Content. One is an inline attachment whose ContentId is the id, which
                    // SendLumiSoftEmail reads. The other is a LinkedResource in both HTML views,
                    // which is used when System.Net.Mail sends the message.
                    imageAttachment.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                    imageAttachment.ContentDisposition.Inline = true;
                    imageAttachment.ContentDisposition.FileName = image.Name;
                    imageAttachment.ContentId = imageDataPair.Key;
                    imageAttachment.ContentDisposition.Size = image.Size;
                    message.Attachments.Add(imageAttachment);
                    LinkedResource res = new LinkedResource(new MemoryStream(image.Content), image.MimeType);
                    res.ContentId = imageDataPair.Key;
                    resources.Add(res);
                }
            }
            return bodyWithEmbeddedImages.ToString();
        }

        /// <summary>
        /// Rewrites the "[Image] ..." lines that StripHTML makes for path-based handler images into
        /// "[cid:name]" lines. Id-based handler images and all other images keep their "[Image]
        /// url" line. The marker searched for here must match the replacement string in StripHTML.
        /// </summary>
        private static string ConvertPlainTextMessageImages(string body)
        {
            StringBuilder bodyWithEmbeddedImages = new StringBuilder();
            int bodyCurPos = 0;
            int startImgElem = 0;
            int imgEndPos = 0;
            int imgElemEndPos = 0;
            string imgPath = "";
            while (startImgElem > -1)
            {
                startImgElem = body.IndexOf("\n[Image] ", bodyCurPos);
                if (startImgElem == -1)
                {
                    bodyWithEmbeddedImages.Append(body.Substring(bodyCurPos));
                    break;
                }

                // Starting 8 characters into the "\n[Image] " marker skips the marker's own
                // leading newline. The search therefore finds the newline that StripHTML put after
                // the image source.
                imgElemEndPos = body.IndexOf("\n", startImgElem + 8);
                // if more than 1 img element - avoid modifying the first image(s) only.
                if (body.IndexOf("Handlers/ImageHandler.ashx?path=", bodyCurPos, imgElemEndPos - bodyCurPos) == -1)
                {
                    bodyWithEmbeddedImages.Append(body.Substring(bodyCurPos, imgElemEndPos - bodyCurPos));
                    bodyCurPos = imgElemEndPos;
                    continue;
                }
                bodyWithEmbeddedImages.Append(body.Substring(bodyCurPos, startImgElem - bodyCurPos));
                bodyWithEmbeddedImages.Append("\n[cid:");
                
                // This handler which is used to get images are generic in nature. It supports 3 request usages,
                // as follows: use "id" to request an image data, use "path" to pass a file path which leads to an image, use
                //"filename" to request an image directly by providing image name;

                //check path usage;
                startImgElem = body.IndexOf("Handlers/ImageHandler.ashx?path=", bodyCurPos, imgElemEndPos - bodyCurPos);
                if (startImgElem == -1)
                {
                    bodyCurPos = imgElemEndPos;
                    continue;
                }

                // Search for image path.
                startImgElem = startImgElem + 32;
                imgEndPos = body.IndexOf("\n", startImgElem);
                if (imgEndPos == -1)
                {
                    // Without a newline after the path, the whole body is returned unchanged and
                    // rewrites made so far are dropped.
                    bodyWithEmbeddedImages = new StringBuilder(body);
                    break;
                }
                bodyCurPos = imgEndPos;
                imgPath = body.Substring(startImgElem, imgEndPos - startImgElem);

                if (imgPath.Length != 0)
                {
                    // The path is URL-decoded, then slashes, dots, spaces and angle brackets are
                    // removed. Slashes become dots first, and those dots are removed as well. For
                    // example "img%2Flogo.png" gives "imglogopng", written out as
                    // "[cid:imglogopng]".
                    imgPath = HttpUtility.UrlDecode(imgPath);
                    imgPath = imgPath.Replace("/", ".").Replace(".", "").Replace(" ", "").Replace("<", "").Replace(">", "");
                    bodyWithEmbeddedImages.Append(imgPath+"]\n");
                }
                
            }
            return bodyWithEmbeddedImages.ToString();
        }
        
      
        /// <summary>
        /// An empty server name on the default account means the local SMTP service.
        /// </summary>
        public static string GetSmtpServerAddress()
        {
            if (SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailServer.Equals(String.Empty))
            {
                return "localhost";
            }
            else
            {
                return SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailServer;
            }
        }

        /// <summary>
        /// A null account and an empty server name both give "localhost".
        /// </summary>
        public static string GetSmtpServerAddress(EmailServerAccount emailAccount)
        {
            if (emailAccount == null || emailAccount.OutboundMailServer.Equals(String.Empty))
            {
                return "localhost";
            }
            else
            {
                return emailAccount.OutboundMailServer;
            }
        }
        
        /// <summary>
        ///       Checks whether the SMTP server is alive or not! Returns true on success and 
        ///       false on failure, also throws an exception which contains the details of why the connection failed.  
        ///
        ///       When the host is "localhost" or no authentication is required, then a simple HELO exchange is used, on the port the mail is sent to.
        ///
        ///       When authentication is required, then the library's smtp client is used and the account specified by the email account settings class 
        ///       variables is used to authenticate.  This also allows the server to be pinged across a network either securely or not as required. 
        /// </summary>
        /// <returns></returns>
        public static bool IsSmtpServerAlive()
        {
            if (GetSmtpServerAddress() == "localhost")
            {
                // Simple non-authenticated connection to localhost
                String errorResponse = String.Empty;
                try
                {
                    return IsSimpleSmtpServerAlive(out errorResponse);
                }
                catch (Exception ex)
                {
                    throw new Exception(@"connection to the server " + GetSmtpServerAddress() + " failed, verify the server address, port number and authentication method and retry.  Response from server: " + errorResponse, ex);
                }

            }
            else 
            { 
                // check whether the address server requires authentication
                if (SysConfig.Global.DefaultOutboundEmailAccount.OutboundUseSMTPAuthentication)
                {
                    Fenvolia.Net.SMTP.Client.SMTP_Client smtpClient = null;
                    // Authenticated connection using SMTP_Client.Authenticate()
                     try
                    {
                        smtpClient = new Fenvolia.Net.SMTP.Client.SMTP_Client();

                        // Connect smtp server
                        if (SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailConnectionEncryptionType == (int)Enums.EmailConnectionEncryptionType.None)
                        {
                            smtpClient.Connect(GetSmtpServerAddress(), SysConfig.Global.DefaultOutboundEmailAccount.OutboundPortNumber);
                        }
                        else if (SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailConnectionEncryptionType == (int)Enums.EmailConnectionEncryptionType.SslTls)
                        {
                            smtpClient.Connect(GetSmtpServerAddress(), SysConfig.Global.DefaultOutboundEmailAccount.OutboundPortNumber, true);
                        }
                        else if (SysConfig.Global.DefaultOutboundEmailAccount.OutboundMailConnectionEncryptionType == (int)Enums.EmailConnectionEncryptionType.Tls)
                        {
                            smtpClient.Connect(GetSmtpServerAddress(), SysConfig.Global.DefaultOutboundEmailAccount.OutboundPortNumber);
                            smtpClient.StartTLS();
                        }

                        smtpClient.Authenticate(SysConfig.Global.DefaultOutboundEmailAccount.OutboundUsername, SysConfig.Global.DefaultOutboundEmailAccount.DecryptedOutboundPassword);
                        // Same rule as the account overload, applied to the default outbound
                        // account.
                        if (smtpClient.IsConnected)
                            return true;
                        else
                            return false;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(@"connection to the server " + GetSmtpServerAddress() + " failed, verify the server address, port number and authentication method and retry.", ex);
                    }
                    finally
                    {
                        if (smtpClient != null) { smtpClient.Dispose(); }
                    }
                }
                else
                {
                    // Simple non-authenticated connection
                    String errorResponse = String.Empty;
                    try
                    {
                        return IsSimpleSmtpServerAlive(out errorResponse);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(@"connection to the server " + GetSmtpServerAddress() + " failed, verify the server address, port number and authentication method and retry.  Response from server: " + errorResponse, ex);
                    }
                }
            }            
        }

        /// <summary>
        /// Local and unauthenticated checks go through IsSimpleSmtpServerAlive, which probes
        /// emailAccount's server on the port its mail is sent to. The authenticated check also uses
        /// emailAccount's encryption and credentials.
        /// </summary>
        public static bool IsSmtpServerAlive(EmailServerAccount emailAccount)
        {
            if (GetSmtpServerAddress(emailAccount) == "localhost")
            {
                // Simple non-authenticated connection to localhost
                String errorResponse = String.Empty;
                try
                {
                    return IsSimpleSmtpServerAlive(emailAccount, out errorResponse);
                }
                catch (Exception ex)
                {
                    throw new Exception(@"connection to the server " + GetSmtpServerAddress(emailAccount) + " failed, verify the server address, port number and authentication method and retry.  Response from server: " + errorResponse, ex);
                }

            } 
            else
            {
                // check whether the address server requires authentication
                if (emailAccount.OutboundUseSMTPAuthentication)
                {
                    Fenvolia.Net.SMTP.Client.SMTP_Client smtpClient = null;
                    try
                    {   // authenticated connection using SMTP_Client.Authenticate()
                        smtpClient = new Fenvolia.Net.SMTP.Client.SMTP_Client();

                        // Connect smtp server
                        if (emailAccount.OutboundMailConnectionEncryptionType == (int)Enums.EmailConnectionEncryptionType.None)
                        {
                            smtpClient.Connect(GetSmtpServerAddress(emailAccount), emailAccount.OutboundPortNumber);
                        }
                        else if (emailAccount.OutboundMailConnectionEncryptionType == (int)Enums.EmailConnectionEncryptionType.SslTls)
                        {
                            smtpClient.Connect(GetSmtpServerAddress(emailAccount), emailAccount.OutboundPortNumber, true);
                        }
                        else if (emailAccount.OutboundMailConnectionEncryptionType == (int)Enums.EmailConnectionEncryptionType.Tls)
                        {
                            smtpClient.Connect(GetSmtpServerAddress(emailAccount), emailAccount.OutboundPortNumber);
                            smtpClient.StartTLS();
                        }
                       
                        smtpClient.Authenticate(emailAccount.OutboundUsername, emailAccount.DecryptedOutboundPassword);
                        // Success means the connection is still open after Authenticate. Connect
                        // or authentication failures throw and are rethrown with the server name.
                        if (smtpClient.IsConnected)
                            return true;
                        else
                            return false;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(@"connection to the server " + GetSmtpServerAddress(emailAccount) + " failed, verify the server address, port number and authentication method and retry.", ex);
                    }
                    finally
                    {
                        if (smtpClient != null) { smtpClient.Dispose(); }
                    }
                }
                else
                {
                    // Simple non-authenticated connection
                    String errorResponse = String.Empty;
                    try
                    {
                        return IsSimpleSmtpServerAlive(emailAccount, out errorResponse);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(@"connection to the server " + GetSmtpServerAddress(emailAccount) + " failed, verify the server address, port number and authentication method and retry.  Response from server: " + errorResponse , ex);
                    }
                }
            }
        }

        public static bool IsSimpleSmtpServerAlive()
        {
            String smtpServerResponse = String.Empty;
                return IsSimpleSmtpServerAlive(out smtpServerResponse);
        }

        public static bool IsSimpleSmtpServerAlive(out String response)
        {
            return IsSimpleSmtpServerAlive(SysConfig.Global.DefaultOutboundEmailAccount, out response);
        }

        /// <summary>
        /// Opens a TCP connection to the account's server on the port that SendEmail sends to (the
        /// well-known SMTP port when the default server is the local one, else the account's
        /// OutboundPortNumber), sends HELO with the local host name and reads one reply. A failed
        /// connect returns false with the exception message in response; other failures return
        /// false with whatever was read.
        /// </summary>
        public static bool IsSimpleSmtpServerAlive(EmailServerAccount emailAccount, out String response)
        {           
            TcpClient tcpclient = null;
            NetworkStream networkStream = null;
            string smtpServerAddress = GetSmtpServerAddress(emailAccount);
            response = string.Empty;
            try
            {
                try
                {
                    //First let make a connection with the the mail server
                    tcpclient = new TcpClient();
                    tcpclient.Connect(smtpServerAddress, GetSmtpServerAddress() == "localhost" ? Net.WellKnownPorts.SMTP : emailAccount.OutboundPortNumber);
                }
                catch (Exception ex)
                {   
                    response = ex.Message;
                    return false;
                }
 
                networkStream = tcpclient.GetStream();
 
                string command = @"HELO";
                string argument = GetLocalHostName();
                // Trim leaves a bare "HELO" when no host name was found.
                string strcommand = string.Format("{0} {1}", command, argument).Trim();
 
                if (!WriteToStream(ref networkStream, strcommand))
                    return false;

                // read the servers response
                if (!ReadFromStream(ref networkStream, out response))
                    return false;
                //some mail servers will send back 221 goodbye, but you can't count on it so always make sure you properly clean up :)
 
            }
            catch
            {
                return false;
            }
            finally
            {
                if (networkStream != null)
                {
                    networkStream.Close();
                    networkStream = null;
                }
                if (tcpclient != null)
                {
                    tcpclient.Close();
                    tcpclient = null;
                }
            }
            return true;
        }
        /// <summary>
        /// Writes a command string to the socket stream
        /// </summary>
        /// <param name="str">string to write</param>
        private static bool WriteToStream(ref NetworkStream stream, string str)
        {
            const string endStr = "\r\n";
            //We're assuming everything will eventually be a commit to the socket stream, so 
            //there is no need to release data to the CPU cache
            if (str == null || str == string.Empty || str.Trim() == endStr) return true;
            // CRLF is appended once; a string already ending in it is sent as is. Null or empty
            // input has already returned true without writing. Encoding.ASCII turns non-ASCII
            // characters into '?'.
            str += str.EndsWith(endStr) ? string.Empty : endStr;
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(str.ToCharArray());
            try
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads the response from the socket stream
        /// </summary>
        /// <returns>response from socket</returns>
        private static bool ReadFromStream(ref NetworkStream stream, out string response)
        {
            byte[] bytes = new byte[255];
            response = string.Empty;
            try
            {
                int nReadAmt = stream.Read(bytes, 0, bytes.Length);
                response = System.Text.Encoding.ASCII.GetString(bytes, 0, nReadAmt);
            }
            catch
            {
                return false;
            }
            // An SMTP reply starts with an ASCII digit, and '2' is byte 50, so any text reply
            // passes. Only an empty read fails, because it leaves bytes[0] at 0. The server speaks
            // first, so this may be its greeting rather than the answer to HELO. Replies longer
            // than 255 bytes are cut.
            return bytes[0] >= 3;
        }
      
        /// <summary>
        /// Holds the first non-empty host name found. While it stays empty, every call looks the
        /// name up again.
        /// </summary>
        private static string hostNameCache = string.Empty;
        private static string GetLocalHostName()
        {
            if (hostNameCache == string.Empty)
            {
                string rtnHostName = System.Net.Dns.GetHostName();
                if (rtnHostName != string.Empty)
                {
                        hostNameCache = rtnHostName;
                }
                else
                {
                    //This is a better way to get the server name but it has more overhead then the above. 
                    rtnHostName = System.Environment.MachineName;
                    if (rtnHostName != string.Empty)
                    {
                        hostNameCache = rtnHostName;
                    }
                }
                 
            }
            return hostNameCache;
 
        }
        
        #endregion

    }
}
