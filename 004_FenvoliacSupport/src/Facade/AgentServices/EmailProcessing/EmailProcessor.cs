/*
 * Polls every active mail account over POP3 or IMAP, parses each message as MIME and stores it as
 * a correspondence record. If the subject or body names an existing incident, problem, change or
 * purchase, the correspondence is added to that work item. Otherwise the sender is matched to a
 * customer, or a new customer is created, and the email rules run; when no rule acts, a new
 * incident is built from a template. A server message is deleted only when ProcessMessage returns
 * true, or when it cannot be parsed and configuration allows deleting such mail. Errors are
 * reported through the Error event and do not stop the run. Mail-client log lines collect in
 * _logEntries and are attached to connection failures.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Net.Mail;
using AttachmentCollection = Fenvolia.cSupport.Entities.Collections.AttachmentCollection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using BpmDP = Fenvolia.cSupport.Data.Proxy;
using cSupportServices = Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Facade.AgentServices.EmailProcessing;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Net;
using Fenvolia.Net.IMAP;
using Fenvolia.Net.IMAP.Client;
using Fenvolia.Net.Mime;
using Fenvolia.Net.POP3.Client;
using Fenvolia.Util;
using Fenvolia.Util.RuleProcessing;
using Fenvolia.Util.RuleProcessing.Interfaces;

namespace Fenvolia.cSupport.Facade.AgentServices.EmailProcessing
{
	#region Delegates

	/// <summary>
	/// Signature for Error subscribers. The event args carry two strings: the account name and
	/// username, the sender list and subject, or two empty strings when neither is known.
	/// </summary>
	public delegate void EmailProcessingErrorHandler(object sender,
	                                                 EmailProcessingErrorEventArgs e);

	#endregion Delegates

	#region class EmailProcessor

	/// <summary>
	/// Each instance holds its own log buffer (_logEntries) and its own Error subscribers. All
	/// processing methods on an instance share that buffer.
	/// </summary>
	public class EmailProcessor
	{
		#region Public

		/// <summary>
		/// The program entry point for the console application.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void Execute()
		{
			// MethodImplOptions.Synchronized on a static method locks on the type, so overlapping
			// Execute calls run one after another. Each call builds a fresh processor, and that
			// processor starts with no Error subscribers.
			EmailProcessor ep = new EmailProcessor();
			ep.ProcessIncidentEmails();
		}

		/// <summary>
		/// Processes the incident email assigned.
		/// </summary>
		public void ProcessIncidentEmails()
		{
			//Get active email accounts
			EmailServerAccountLoadSpan emailAccounts_LS = new EmailServerAccountLoadSpan(true);
			// The load span is created with true and the collection is not filtered here. The
			// Active check inside the loop decides which accounts are actually polled.
			EmailServerAccountCollection emailAccounts = Fenvolia.cSupport.Services.EmailServerAccountCollectionService.Get(emailAccounts_LS);
			//Process emails per account
			foreach ( EmailServerAccount emailAccount in emailAccounts )
			{
				// The try is per account. A connection, authentication or processing failure on
				// one account is reported, and the loop carries on with the next account.
				try
				{
					if ( emailAccount.Active )
						ProcessIncidentEmail(emailAccount);
				}
				catch ( Exception exc )
				{
					// The original exception is wrapped as the inner exception. The account name
					// and username go into the event args so the failing account can be
					// identified.
					OnError(new EmailProcessingErrorEventArgs(emailAccount.Name, emailAccount.Username, new FenvoliaException("Failed to complete processing on this email Account", exc)));
				}
			}
		}
		/// <summary>
		/// Returns silently when server, username or password is empty. For POP3 or IMAP4 it
		/// connects, reads every message in the inbox and passes each one to ProcessMessage. Any
		/// other protocol value does nothing. Connection failures are thrown to the caller, while
		/// per-message failures are only reported.
		/// </summary>
		public void ProcessIncidentEmail(EmailServerAccount emailAccount)
		{

			// Check that we have server name,username and password.
			if ( emailAccount.ServerName == "" || emailAccount.Username == "" || emailAccount.Password == "" )
				return;

			// POP3 processing
			if ( emailAccount.AccessProtocol == EmailAccessProtocol.POP3 )
			{
				using ( POP3_Client client = new POP3_Client() )
				{
					// Each client gets a new logger whose WriteLog events call Logger_WriteLog.
					// That handler appends to this instance's _logEntries, so a failed connect can
					// report the protocol exchange that led to it.
					client.Logger = new Fenvolia.Net.Log.Logger();
					client.Logger.WriteLog += new EventHandler<Fenvolia.Net.Log.WriteLogEventArgs>(Logger_WriteLog);
					// We want to connect and authenticate
					try
					{
						// Connect and Authenticate share one try, so a bad address, port, SSL
						// setting or credential all end in the same diagnostic exception.
						client.Connect(emailAccount.ServerName, emailAccount.PortNumber, emailAccount.UseSSL);
						client.Authenticate(emailAccount.Username, emailAccount.DecryptedPassword, false);
					}
					catch ( Exception exc )
					{
						// The details hold server, username, port and SSL flag so the failure can
						// be diagnosed without opening the account record. The password is not
						// added.
						NameValueCollection details = new NameValueCollection();
						details.Add("ServerName", emailAccount.ServerName);
						details.Add("UserName", emailAccount.Username);
						details.Add("PortNumber", emailAccount.PortNumber.ToString());
						details.Add("UseSSL", emailAccount.UseSSL.ToString());
						// The log text is attached only when something was logged. The buffer is
						// then replaced with an empty one, so the text is not repeated on the next
						// error.
						if ( _logEntries.Length > 0 )
						{
							details.Add("LogEntries", _logEntries.ToString());
							_logEntries = new StringBuilder();
						}
						// The thrown exception leaves the using block, which disposes the client.
						// ProcessIncidentEmails then catches it and reports it for this account.
						throw new FenvoliaException(
								@"Connection to the server " + emailAccount.ServerName +
								@" failed, verify the server address, port number and authentication method and retry.",
								details,
								exc);
					}

					// Get the message list
					Fenvolia.Net.POP3.Client.POP3_ClientMessageCollection messages = client.Messages;

					// Get letter
					foreach ( Fenvolia.Net.POP3.Client.POP3_ClientMessage message in messages )
					{
						// We may throw exceptions if the email is invalid
						Fenvolia.Net.Mime.Mime mime = null;
						// A message that fails to parse leaves mime null. The check after the
						// catch then marks it for deletion only when DeleteUnparseableInboundEmail
						// is set; otherwise it stays on the server and is read again on the next
						// run.
						try
						{
							mime = Fenvolia.Net.Mime.Mime.Parse(message.MessageToByte());
						}
						catch ( Exception exc )
						{
							// No sender or subject can be read from unparsed bytes, so both
							// strings are empty.
							OnError(new EmailProcessingErrorEventArgs(string.Empty, string.Empty, new FenvoliaException("Failed to parse email header, MIME header is corrupted or incomplete.", exc)));
						}

						// Look if Mime message could be parsed or if we got empty error messages and there was no corrupted messages where deleted ...
						if ( (mime == null && SysConfig.Global.DeleteUnparseableInboundEmail ) || (mime != null && ProcessMessage(mime, emailAccount)) )
						{
							// Delete message, we don't actually do the delete here, only mark it for deletion,
							// call <b>Disconnect</b> when done processing emails.
							message.MarkForDeletion();
						}
					}

				}//END if (AccessProtocol == POP3)
			}

			// IMAP
			if ( emailAccount.AccessProtocol == EmailAccessProtocol.IMAP4 )
			{
				// Same flow as the POP3 branch, using the IMAP client. Deletion works by setting
				// the Deleted flag on each message by UID, followed by one Expunge.
				using ( IMAP_Client client = new IMAP_Client() )
				{
					// The log wiring matches POP3, so IMAP connection failures also carry the
					// logged exchange.
					client.Logger = new Fenvolia.Net.Log.Logger();
					client.Logger.WriteLog += new EventHandler<Fenvolia.Net.Log.WriteLogEventArgs>(Logger_WriteLog);
					// We want to connect and authenticate
					try
					{
						// Connect and Login share one try for the same reason as in the POP3
						// branch.
						client.Connect(emailAccount.ServerName, emailAccount.PortNumber, emailAccount.UseSSL);
						client.Login(emailAccount.Username, emailAccount.DecryptedPassword);
					}
					catch ( Exception exc )
					{
						// The diagnostic details are built exactly as in the POP3 branch, and the
						// log buffer is reset the same way.
						NameValueCollection details = new NameValueCollection();
						details.Add("ServerName", emailAccount.ServerName);
						details.Add("UserName", emailAccount.Username);
						details.Add("PortNumber", emailAccount.PortNumber.ToString());
						details.Add("UseSSL", emailAccount.UseSSL.ToString());
						if ( _logEntries.Length > 0 )
						{
							details.Add("LogEntries", _logEntries.ToString());
							_logEntries = new StringBuilder();
						}
						// The thrown exception ends processing for this account;
						// ProcessIncidentEmails reports it.
						throw new FenvoliaException(
								@"Connection to the server " + emailAccount.ServerName +
								@" failed, verify the server address, port number and authentication method and retry.",
								details,
								exc);
					}

					// By default POP3 client gets Inbox folder messages.
					// So here we just must select Inbox folder.
					client.SelectFolder("Inbox");



					// If there are some messages in folder
					if ( client.SelectedFolder.MessagesCount > 0 )
					{
						// This structure allows to give start and end positions where
						// we want to fetch messages. Because we fetching all messages, just
						// specify 1:* as value.
						IMAP_SequenceSet seq = new IMAP_SequenceSet();
						// "1:*" runs from the first message to the last, so the single Fetch call
						// below returns every message in the inbox.
						seq.Parse("1:*");

						// Create IMAP_Fetch_Handler, here we tell which message data
						// we want to fetch, headers, body, parts, ...
						IMAP_Client_FetchHandler handler = new IMAP_Client_FetchHandler();

						//Create a metadata object to mirror the IMAP_Client_FetchHandler structure.
						//This object will be updated every time a message is recieved.
						List<IMAPMessage> messages = new List<IMAPMessage>();
						// All three fetch handlers share this variable through their closures. The
						// UID and Rfc822 handlers write to whatever object it holds, so they
						// depend on NextMessage having set it for the current message first.
						IMAPMessage currentMessage = null;

						//Tell the client what to do when a new UID is available:
						//We want to update our metadata object with the unique ID of the message
						handler.UID += delegate(object sender, EventArgs<long> e)
						{
							// The UID is kept so the message can later be flagged for deletion by
							// its UID.
							currentMessage.MessageUID = e.Value;
						};


						//Tell the client what to do when a RFC822 (MIME message text) is available:
						handler.Rfc822 += delegate(object sender, IMAP_Client_Fetch_Rfc822_EArgs e)
						                  	{
						                  		// The client writes the raw message into this
						                  		// MemoryStream. StoringCompleted fires once all
						                  		// bytes for this message have been stored.
						                  		e.Stream = new System.IO.MemoryStream();
						                  		e.StoringCompleted += delegate(object sender1, EventArgs e1)
						                  		                      	{
						                  		                      		// Writing leaves the position at the end of the
						                  		                      		// stream, so it is rewound to zero; otherwise Parse
						                  		                      		// would start reading at the end.
						                  		                      		e.Stream.Position = 0;
						                  		                      		try
						                  		                      		{
						                  		                      			// If parsing throws, MessageMime stays null and an
						                  		                      			// error is reported. The processing loop then treats
						                  		                      			// the message as unparseable.
						                  		                      			currentMessage.MessageMime = Fenvolia.Net.Mime.Mime.Parse(e.Stream);
						                  		                      		}
						                  		                      		catch ( Exception exc )
						                  		                      		{
						                  		                      			OnError(new EmailProcessingErrorEventArgs(string.Empty, string.Empty, new FenvoliaException("Failed to parse email header, MIME header is corrupted or incomplete.", exc)));
						                  		                      		}
						                  		                      	};
						                  	};

						//This event is called before each next message fetch and we can use it to create a
						//new message object to hold the next message.
						handler.NextMessage += delegate
						                       	{
						                       		// A new holder is created and added to the list in
						                       		// fetch order. After Fetch returns, the list holds
						                       		// one entry per message, each with its UID and
						                       		// parsed MIME, or null MIME.
						                       		currentMessage = new IMAPMessage();
						                       		messages.Add(currentMessage);
						                       	};

						//Start fetching
						client.Fetch(
								false,
								seq,
								new IMAP_Fetch_DataItem[] { new IMAP_Fetch_DataItem_Rfc822(), new IMAP_Fetch_DataItem_Uid() },
								handler
								);


						// Here we go through the messages that we got from the IMAP server.
						bool processedMessages = false;
						// Messages are processed only after the whole fetch has completed, so
						// every fetched message is in memory at the same time.
						foreach ( IMAPMessage message in messages )
						{
							// A message whose UID was not set above zero is skipped. Deletion is
							// addressed by UID, so such a message could not be flagged, and it is
							// left on the server.
							if ( message.MessageUID <= 0 ) continue;

							// A message is deleted in two cases: it could not be parsed and
							// configuration allows deleting such mail, or ProcessMessage returned
							// true. A message that ProcessMessage failed on is kept for the next
							// run.
							if ((message.MessageMime == null && SysConfig.Global.DeleteUnparseableInboundEmail) || (message.MessageMime != null && ProcessMessage(message.MessageMime, emailAccount)) )
							{
								// This records that at least one Deleted flag was set, so Expunge
								// runs only when there is something to remove.
								processedMessages = true;
								IMAP_SequenceSet set = new IMAP_SequenceSet();
								// The message UID is written as a one-item sequence set, for
								// example "42", so only that message gets the Deleted flag.
								set.Parse(message.MessageUID.ToString());
								client.StoreMessageFlags(true, set, IMAP_Flags_SetType.Add, IMAP_MessageFlags.Deleted);
							}
						}

						//If one or more were able to be processed, call Expunge which will physically delete the message
						//from the server
						if ( processedMessages )
						{
							// By IMAP rules, Expunge permanently removes every message in the
							// selected folder that carries the Deleted flag.
							client.Expunge();
						}
					}
				}//END if (AccessProtocol == IMAP4)
			}
		}

		/// <summary>
		/// Formats one client log entry as a block of "Name: value" lines. The block always starts
		/// with Time, ID, Text, Size and EntryType. Exception, endpoint and identity lines are
		/// added only when those values are present.
		/// </summary>
		private void Logger_WriteLog(object sender,
		                             Fenvolia.Net.Log.WriteLogEventArgs e)
		{
			// In this format {1} is the newline, used both before and after the Time line. Each
			// entry therefore starts on a new line, for example "\r\nTime: …\r\n", which separates
			// consecutive entries.
			this._logEntries.AppendFormat("{1}Time: {0}{1}",
			                              e.LogEntry.Time.ToString(), Environment.NewLine);
			this._logEntries.AppendFormat("ID: {0}{1}",
			                              e.LogEntry.ID.ToString(), Environment.NewLine);
			this._logEntries.AppendFormat("Text: {0}{1}",
			                              e.LogEntry.Text.ToString(), Environment.NewLine);
			this._logEntries.AppendFormat("Size: {0}{1}",
			                              e.LogEntry.Size.ToString(), Environment.NewLine);
			this._logEntries.AppendFormat("EntryType: {0}{1}",
			                              e.LogEntry.EntryType.ToString(), Environment.NewLine);

			if ( e.LogEntry.Exception != null )
			{
				this._logEntries.AppendFormat("Exception: {0}{1}",
				                              e.LogEntry.Exception.ToString(), Environment.NewLine);
			}
			// The endpoint and its Address are checked separately. An endpoint with no address
			// still gets its Port line below.
			if ( (e.LogEntry.LocalEndPoint != null) && (e.LogEntry.LocalEndPoint.Address != null) )
			{
				this._logEntries.AppendFormat("LocalEndPoint.Address: {0}{1}",
				                              e.LogEntry.LocalEndPoint.Address.ToString(), Environment.NewLine);
			}
			if ( e.LogEntry.LocalEndPoint != null )
			{
				this._logEntries.AppendFormat("LocalEndPoint.Port: {0}{1}",
				                              e.LogEntry.LocalEndPoint.Port.ToString(), Environment.NewLine);
			}
			if ( (e.LogEntry.RemoteEndPoint != null) &&
			     (e.LogEntry.RemoteEndPoint.Address != null) )
			{
				this._logEntries.AppendFormat("RemoteEndPoint.Address: {0}{1}",
				                              e.LogEntry.RemoteEndPoint.Address.ToString(), Environment.NewLine);
			}
			if ( e.LogEntry.RemoteEndPoint != null )
			{
				this._logEntries.AppendFormat("RemoteEndPoint.Port: {0}{1}", e.LogEntry.RemoteEndPoint.Port.ToString(), Environment.NewLine);
			}
			// These three checks each add one identity line (Name, AuthenticationType,
			// IsAuthenticated), and only when an identity is present.
			if ( e.LogEntry.UserIdentity != null )
			{
				this._logEntries.AppendFormat("UserIdentity.Name: {0}{1}", e.LogEntry.UserIdentity.Name, Environment.NewLine);
			}
			if ( e.LogEntry.UserIdentity != null )
			{
				this._logEntries.AppendFormat("UserIdentity.AuthenticationType: {0}{1}", e.LogEntry.UserIdentity.AuthenticationType.ToString(), Environment.NewLine);
			}
			if ( e.LogEntry.UserIdentity != null )
			{
				this._logEntries.AppendFormat("UserIdentity.IsAuthenticated: {0}{1}", e.LogEntry.UserIdentity.IsAuthenticated.ToString(), Environment.NewLine);
			}
		}

		/// <summary>
		/// Process the incident email messages.
		/// </summary>
		/// <param name="mimeMessage">The Email MimeMessage.  MimeMessage may be null, mgail bug.</param>
		private bool ProcessMessage(Mime mimeMessage,
		                            EmailServerAccount emailAccount)
		{
			// Builds a Correspondence from the MIME message. It then either adds it to existing
			// work items named in the text, or matches or creates a customer and runs the email
			// rules, falling back to creating an incident from a template. Returns true once the
			// data is committed. When processing throws, it returns false so the message is
			// retried, unless DeleteUnparseableInboundEmail is set, in which case it returns true
			// and the message is deleted.
			bool mimeMessageProcessed = false;
			try
			{
				//Build title, body, priority, toAddress

				//Get the email addresses
				Correspondence emailMessage = new Correspondence();

				// Throws a FenvoliaException when the message has no usable From mailbox. The
				// catch below then rolls back and reports the error.
				MailAddress sendersAddress = GetEmailAddress(mimeMessage);
				if ( mimeMessage.MainEntity.Subject != null )
				{
					emailMessage.Subject = mimeMessage.MainEntity.Subject;
				}
				// Sent is the time of processing, not the message Date header.
				emailMessage.Sent = DateTime.Now;
				// The Importance header maps to an EmailPriority, which is stored as a byte. A
				// missing header or an unknown value gives Normal.
				emailMessage.Priority = (byte)GetEmailPriority(mimeMessage);
				// To and From are required, so an empty or missing list throws and fails the whole
				// message. Cc and Bcc become empty strings when absent.
				emailMessage.To = GetEmailAddress(mimeMessage.MainEntity.To, "To", true);
				emailMessage.Cc = GetEmailAddress(mimeMessage.MainEntity.Cc, "Cc", false);
				emailMessage.Bcc = GetEmailAddress(mimeMessage.MainEntity.Bcc, "Bcc", false);
				// For From only the first mailbox's bare address is kept, with no display name.
				// Customer lookup and matching use this value.
				emailMessage.From = GetEmailAddress(mimeMessage.MainEntity.From, "From", true);

				//Get the body of the email
				string emailBody = GetEmailBody(mimeMessage);
				// The out call below always assigns this, to an empty string when there are no
				// footnotes.
				string bodyFootNotes = null;

				//Get any attachments, including the email header and alternate body attachments and a string to append (empty string if not) to the body.
				AttachmentCollection attachmentCollection = GetEmailAttachments(mimeMessage, out bodyFootNotes, emailAccount);


				//add the footnotes to the email message body
				if ( bodyFootNotes == string.Empty )
				{
					//No footnotes
					emailMessage.Body = emailBody;
				}
				else
				{
					// Any non-empty footnote text already starts with newlines, so it appears on
					// its own lines after the body.
					emailMessage.Body = emailBody + bodyFootNotes;
				}


				//First see if this incident already exists if so use that incident
				bool foundFENVOLIA = false;
				// These flags are reset for each number, so each number is tried in order as
				// incident, then problem, then change, then purchase. The first kind that exists
				// takes the correspondence. Problems, changes and purchases are tried only when
				// their module is enabled.
				bool foundGWP = false;
				bool foundGWC = false;
				bool isCorrespondenceOnExistingWorkItem = false;
				// Only accounts with this setting look for existing work-item numbers. For all
				// other accounts every email goes to the rules or creates a new incident.
				if ( emailAccount.UpdateHistoryOnExistingWorkItem )
				{
					// Both subject and body are searched. The body here already includes footnotes
					// and "<br>" line breaks.
					StringCollection incidentNumbers = GetIncidentNumbers(emailMessage.Subject + " " + emailMessage.Body);
					if ( incidentNumbers.Count > 0 )
					{
						int incidentId = 0;
						Incident incident = null;
						IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
						incidentLoadSpan.Number.Load = true;
						incidentLoadSpan.Status.Type.Load = true;
						incidentLoadSpan.CurrentSlaMatrix.Load = true;
						incidentLoadSpan.OtherCustomersToNotify.Load = true;

						// One transaction covers the updates for all matched numbers. If any
						// update throws, the catch rolls back the entire transaction, so none of
						// the matched items keeps the correspondence.
						TransactionManager.BeginTransaction();
						using ( BpmDP.IncidentProxyService incidentProxyService = new BpmDP.IncidentProxyService() )
						{
							// Check for existing Incident, Problem, Change, Purchase
							foreach ( string number in incidentNumbers )
							{
								foundFENVOLIA = false;
								foundGWP = false;
								foundGWC = false;

								// A return value greater than zero is the id of an incident with
								// that number; zero or less means no incident has it.
								incidentId = incidentProxyService.GetIncidentIdForNumber(number);
								if ( incidentId > 0 )
								{
									incident = cSupportServices.IncidentService.Get(incidentId, incidentLoadSpan);
									// The same Correspondence and attachment collection are passed
									// for every matched number. UpdateIncident assigns a fresh
									// Guid before each save.
									UpdateIncident(incident, emailMessage, attachmentCollection, sendersAddress, emailAccount);
									foundFENVOLIA = true;
									isCorrespondenceOnExistingWorkItem = true;
								}

								if ( foundFENVOLIA == false && SysConfig.Global.UseProblemManagement )
								{
									ProblemLoadSpan probLoadSpan = new ProblemLoadSpan(false);
									probLoadSpan.Number.Load = true;
									probLoadSpan.Status.Type.Load = true;
									Problem problem = Fenvolia.cSupport.Services.ProblemService.Get(number, probLoadSpan);
									// IsNew still true after Get means no problem exists with this
									// number.
									if ( !problem.IsNew )
									{
										UpdateIncident(problem, emailMessage, attachmentCollection, sendersAddress, emailAccount);
										foundGWP = true;
										isCorrespondenceOnExistingWorkItem = true;
									}
								}

								if ( foundFENVOLIA == false && foundGWP == false && SysConfig.Global.UseChangeManagement )
								{
									ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan(false);
									changeLoadSpan.Number.Load = true;
									changeLoadSpan.Status.Type.Load = true;
									Change change = Fenvolia.cSupport.Services.ChangeService.Get(number, changeLoadSpan);
									if ( !change.IsNew )
									{
										UpdateIncident(change, emailMessage, attachmentCollection, sendersAddress, emailAccount);
										foundGWC = true;
										isCorrespondenceOnExistingWorkItem = true;
									}
								}

								if (foundFENVOLIA == false &&
								    foundGWP == false &&
								    foundGWC == false &&
								    SysConfig.Global.UsePurchasing
									)
								{
									PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan(false);
									purchaseLoadSpan.Number.Load = true;
									purchaseLoadSpan.Status.Type.Load = true;
									Purchase purchase = Fenvolia.cSupport.Services.PurchaseService.Get(number, purchaseLoadSpan);
									if ( !purchase.IsNew )
									{
										UpdateIncident(purchase, emailMessage, attachmentCollection, sendersAddress, emailAccount);
										isCorrespondenceOnExistingWorkItem = true;
									}
								}
							}
						}
						// The commit also runs when no number matched. In that case the
						// transaction held only lookups.
						TransactionManager.ActiveTransaction.Commit();
						// Returning here skips customer matching, rules and incident creation. The
						// email counts as processed and is deleted from the server.
						if ( isCorrespondenceOnExistingWorkItem )
						{
							return true;
						}
					}
				}

				// The rules are loaded with their action guids and all condition properties, which
				// RuleProcessor needs to evaluate and run them.
				EmailMessageRuleLoadSpan rulesLoadSpan = new EmailMessageRuleLoadSpan(true);
				rulesLoadSpan.Actions.ActionGuid.Load = true;
				rulesLoadSpan.EmailMessageConditions.LoadAllProperties();


				EmailMessageRuleCollection rules = Fenvolia.cSupport.Services.EmailMessageRuleCollectionService.Get(rulesLoadSpan);
				int tmpRuleIndex = 0;
				// The array matches the rule count and is filled in collection order, giving
				// RuleProcessor.Process the IRule[] it takes.
				IRule[] processingRules = new IRule[rules.Count];
				foreach ( EmailMessageRule rule in rules )
				{
					processingRules[tmpRuleIndex] = rule;
					tmpRuleIndex++;
				}

				//Save copy of original body String.  If the incident is auto generated, a note is appended to the body indicating
				//the desc attachment.  If there is a rule that acts on desc, html, rtf, etc, then it should get the original copy
				string emailMessageBodySave = emailMessage.Body;
				// Body holds the unfootnoted text only while the RuleProcessingMessage is built.
				// It is set back to the saved footnoted value before the rules run.
				emailMessage.Body = emailBody;

				// An exact lookup on the From address. Zero means no customer has it as their
				// email address.
				int customerIdForEmail = GetCustomerIDForEmail(emailMessage.From);
				if ( customerIdForEmail == 0 )
				{
					// The fallback query matches customers whose AdditionalEmailAddresses contain
					// the sender. Name filters parsed from the display name are added to the same
					// query.
					EntityQuery query = new EntityQuery();
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("AdditionalEmailAddresses", EntityQuery.SearchFilterCondition.Contains, emailMessage.From));
					string firstname = string.Empty;
					string lastname = string.Empty;
					// The first From mailbox always exists at this point, because the From lookup
					// above would already have thrown otherwise.
					MailboxAddress fromAddress = mimeMessage.MainEntity.From.Mailboxes[0];

					bool displayNameFound = false;

					if ( fromAddress.DisplayName != string.Empty )
					{
						displayNameFound = true;
						// A comma means "Last, First": for "Last, First" lastname is "Last" and
						// firstname is "First", trimmed of the space after the comma.
						int i = fromAddress.DisplayName.IndexOf(",");
						//process firstname, lastname
						if ( i > -1 )
						{
							// Format "LastName, FirstName" may come with or without a space after the comma
							lastname = fromAddress.DisplayName.Substring(0, i);
							firstname = fromAddress.DisplayName.Substring(i + 1).Trim();
							query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("FirstName", EntityQuery.SearchFilterCondition.Contains, firstname));
							query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("LastName", EntityQuery.SearchFilterCondition.Contains, lastname));
						}
						else
						{
							// Without a comma the name is split at the first space. "A B C" gives
							// firstname "A" and lastname "B C". A single word becomes the first
							// name only.
							i = fromAddress.DisplayName.IndexOf(" ");

							//process firstname, lastname with only first name
							if ( i == -1 )
							{
								firstname = fromAddress.DisplayName;
								query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("FirstName", EntityQuery.SearchFilterCondition.Contains, firstname));
							}
							else
							{
								firstname = fromAddress.DisplayName.Substring(0, i);
								lastname = fromAddress.DisplayName.Substring(i + 1);
								query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("FirstName", EntityQuery.SearchFilterCondition.Contains, firstname));
								query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("LastName", EntityQuery.SearchFilterCondition.Contains, lastname));
							}
						}
					}

					// When several customers match, the first returned is used.
					CustomerCollection customers = Fenvolia.cSupport.Services.CustomerCollectionService.Get(new CustomerLoadSpan(false), query);
					if ( customers.Count > 0 ) customerIdForEmail = customers[0].Identifier;
					else if ( displayNameFound )
					{
						// The name filters may exclude the right customer, so the search is
						// retried on the additional address alone. This happens only when name
						// filters were added; otherwise the first query already was this search.
						query = new EntityQuery();
						query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("AdditionalEmailAddresses", EntityQuery.SearchFilterCondition.Contains, emailMessage.From));
						customers = Fenvolia.cSupport.Services.CustomerCollectionService.Get(new CustomerLoadSpan(false), query);
						if ( customers.Count > 0 ) customerIdForEmail = customers[0].Identifier;
					}

				}

				// A second transaction covers customer creation, rule actions and template
				// incident creation, so they commit or roll back together.
				TransactionManager.BeginTransaction();
				// Still no match, so a customer is created from the sender's mailbox. An existing
				// duplicate's id is reused instead, as in CreateCustomerFromAddress.
				if ( customerIdForEmail == 0 )
					customerIdForEmail = CreateCustomerFromAddress(mimeMessage.MainEntity.From.Mailboxes[0], emailAccount);

				RuleProcessingMessage message = new RuleProcessingMessage(customerIdForEmail, emailMessage, attachmentCollection, sendersAddress);
				emailMessage.Body = emailMessageBodySave;
				// When Process returns false for this single message, a new incident is created
				// from the template for the account identifier.
				if ( !RuleProcessor.Process(processingRules, new IActionable[] { message }, emailAccount.Identifier) )
				{
					CreateIncidentFromTemplate createIncidentFromTemplate = new CreateIncidentFromTemplate();
					createIncidentFromTemplate.CreateIncident(customerIdForEmail, emailMessage, attachmentCollection, sendersAddress, emailAccount.Identifier);
				}
				TransactionManager.ActiveTransaction.Commit();

				// Set only after the commit succeeds, so any earlier exception leaves it false.
				mimeMessageProcessed = true;
			}
			catch ( Exception exc )
			{

				// Rolls back whichever transaction is still open. When the failure comes after the
				// first commit, only the second transaction is undone.
				if ( TransactionManager.InTransaction )
					TransactionManager.ActiveTransaction.Rollback(exc);

				// With no MIME message there is no sender or subject to report.
				if ( mimeMessage == null )
				{
					OnError(new EmailProcessingErrorEventArgs(string.Empty, string.Empty, exc));
				}
				else
				{
					string address = string.Empty;
					try
					{
						// ToAddressListString can fail on a malformed From. The error is ignored
						// so the report is still raised, with an empty address.
						address = mimeMessage.MainEntity.From.ToAddressListString();
					}
					catch
					{
					}
					OnError(new EmailProcessingErrorEventArgs(address, mimeMessage.MainEntity.Subject != default(string) ? mimeMessage.MainEntity.Subject : string.Empty, exc));
					// The same setting that governs unparseable mail applies here: a message that
					// fails processing is reported and then deleted instead of being retried on
					// every run.
					if ( SysConfig.Global.DeleteUnparseableInboundEmail == true )
					{
						mimeMessageProcessed = true;
					}
				}

			}
			return mimeMessageProcessed;
		}

		/// <summary>
		/// Gets the email email address of the sender.
		/// </summary>
		/// <param name="mimeMessage">The MimeMessage.</param>
		/// <returns>MailboxAddress.</returns>
		private MailAddress GetEmailAddress(Mime mimeMessage)
		{
			// Builds the sender's MailAddress from the first From mailbox. When the main entity
			// declares a charset that Encoding.GetEncoding recognizes, that encoding is used for
			// the display name. Any failure, such as no mailbox or an address MailAddress rejects,
			// is rethrown as one "no valid sender" FenvoliaException.
			try
			{
				Encoding encoding = null;

				try
				{
					// An unknown charset name makes GetEncoding throw. The empty catch leaves
					// encoding null, so the two-argument constructor is used instead.
					if ( (mimeMessage.MainEntity.ContentType_CharSet != null) && (mimeMessage.MainEntity.ContentType_CharSet != string.Empty) )
						encoding = Encoding.GetEncoding(mimeMessage.MainEntity.ContentType_CharSet);
				}
				catch
				{
				}
				MailAddress emailAddress = null;

				if ( encoding != null )
				{
					emailAddress = new MailAddress(mimeMessage.MainEntity.From.Mailboxes[0].EmailAddress, mimeMessage.MainEntity.From.Mailboxes[0].DisplayName, encoding);
				}
				else
				{
					emailAddress = new MailAddress(mimeMessage.MainEntity.From.Mailboxes[0].EmailAddress, mimeMessage.MainEntity.From.Mailboxes[0].DisplayName);
				}
				return emailAddress;
			}
			catch ( Exception ex )
			{
				string message = "The email message does not contain a valid sender address.";

				throw new FenvoliaException(message, ex);
			}
		}

		/// <summary>
		/// Gets the email attachments.
		/// </summary>
		/// <param name="mimeMessage">The Email MimeMessage.</param>
		/// <param name="bodyFootNotes">Any additional text to append to the email body as footnote.</param>
		/// <returns>AttachmentCollection.</returns>
		private AttachmentCollection GetEmailAttachments(Mime mimeMessage,
		                                                 out string bodyFootNotes,
		                                                 EmailServerAccount emailAccount)
		{

			// Builds attachments in a fixed order: the header text, the original body format (when
			// enabled), the message's attachments, then parts with no disposition. Each step has
			// its own try so one failure does not block the others. User-facing notes gathered
			// along the way are returned through bodyFootNotes.
			StringBuilder emailBodyFootNotesText = new StringBuilder();
			AttachmentCollection attachmentCollection = new AttachmentCollection();

			//Add email header as attachment
			try
			{
				// The header attachment comes first. Failures here are logged at debug level only.
				attachmentCollection.Add(GetEmailHeader(mimeMessage.MainEntity));
			}
			catch ( Exception exc )
			{
				Fenvolia.LoggingManagement.LoggingManager.Publish(ExceptionManager.BuildMessage(new FenvoliaException("Failed to process an email header attachment", exc)), LogEntryLevel.Debug);
			}

			//Process the original body of the email
			try
			{
				if ( emailAccount.AttachAlternateVersion )
				{

					// Only a main entity whose type is one of these four is attached as an
					// alternate version. Text_plain is a different value and is not listed, so a
					// main entity of exactly that type gets no alternate attachment here.
					if ( mimeMessage.MainEntity.ContentType == MediaType_enum.Text ||
					mimeMessage.MainEntity.ContentType == MediaType_enum.Text_html ||
					mimeMessage.MainEntity.ContentType == MediaType_enum.Text_xml ||
					mimeMessage.MainEntity.ContentType == MediaType_enum.Text_rtf
					)
					{
						// GetMimeTextAsAttachment names the file after the content type, and the
						// footnote below names the same file.
						attachmentCollection.Add(GetMimeTextAsAttachment(mimeMessage.MainEntity));
						switch ( mimeMessage.MainEntity.ContentType )
						{
							case MediaType_enum.Text:
								emailBodyFootNotesText.AppendFormat("{0}{1}", Environment.NewLine, ALTERNATE_TXT_TEXT);
								break;
							case MediaType_enum.Text_html:
								emailBodyFootNotesText.AppendFormat("{0}{1}", Environment.NewLine, ALTERNATE_HTML_TEXT);
								break;
							case MediaType_enum.Text_xml:
								emailBodyFootNotesText.AppendFormat("{0}{1}", Environment.NewLine, ALTERNATE_XML_TEXT);
								break;
							case MediaType_enum.Text_rtf:
								emailBodyFootNotesText.AppendFormat("{0}{1}", Environment.NewLine, ALTERNATE_RTF_TEXT);
								break;
						}
					}
				}
			}
			catch ( Exception exc )
			{
				// Unlike the header failure, this one adds a visible footnote so readers know the
				// original format is missing.
				emailBodyFootNotesText.AppendFormat("{0}{1}", Environment.NewLine, "Unable to attach the original format of the email body.");
				Fenvolia.LoggingManagement.LoggingManager.Publish(ExceptionManager.BuildMessage(new FenvoliaException("Failed to process an email body attachment", exc)), LogEntryLevel.Debug);
			}


			//Process any attachments
			bool allAttachmentProcessable = false;
			// Each entry becomes a DomainObjects.Attachment. Its name comes from the disposition
			// file name, then the content description, then "Unknown." plus an extension derived
			// from the content type.
			foreach ( MimeEntity attachment in mimeMessage.Attachments )
			{
				try
				{
					DomainObjects.Attachment a = new DomainObjects.Attachment();
					a.Type = MimeUtils.MediaTypeToString(attachment.ContentType);
					if ( attachment.ContentDisposition_FileName != null )
					{
						a.Name = attachment.ContentDisposition_FileName;
					}
					else if ( attachment.ContentDescription != null )
					{
						a.Name = attachment.ContentDescription;
					}
					else
					{
						// For example, content type "application/msword; name=x" gives extension
						// "doc", so the name is "Unknown.doc".
						a.Name = "Unknown." + GetFileExtensionForContentType(attachment.ContentTypeString);
					}

					a.Size = attachment.Data.Length;

					// An attachment with no bytes is not stored; a footnote naming the file tells
					// the reader instead.
					if ( attachment.Data.Length == 0 || attachment.Data == null )
					{
						emailBodyFootNotesText.AppendFormat("{0}NOTE:  The file {1} sent with this correspondence was empty and not attached to this incident.", Environment.NewLine, a.Name);
						continue;
					}
					a.Data = attachment.Data;
					attachmentCollection.Add(a);

				}
				catch (Exception exc)
				{
					 // This is set when any attachment throws. After the loop a single footnote is
					 // added, however many attachments failed.
					 allAttachmentProcessable = true;
					 Fenvolia.LoggingManagement.LoggingManager.Publish(ExceptionManager.BuildMessage(new FenvoliaException("Failed to process an email attachment", exc)), LogEntryLevel.Debug);
				}
			}

			if ( allAttachmentProcessable )
				emailBodyFootNotesText.AppendFormat("{0}{1}", Environment.NewLine, "Unable to process all email attachments.");

			//Process any remaining attachments that did not have Content-Disposition header fields.
			//These usually are inline but may not have the Content-Disposition header as per MIME spec
			//if the attachment contains just text.  This logic is copied form the LumiSoft Mime.Attachment
			//process logic see LumiSoft.Net.Mime.cs.

			DomainObjects.Attachment binaryAttachment;
			// The second pass covers every MIME entity. Text-format parts are attached as
			// alternate versions when enabled. Plain text parts are skipped. Other parts are
			// attached only if they have no attachment or inline disposition, no description, and
			// some data.
			foreach ( MimeEntity attachment in mimeMessage.MimeEntities )
			{
				try
				{
					switch ( attachment.ContentType )
					{
						//if original content was html, rtf, xml or text
						case MediaType_enum.Text:
						case MediaType_enum.Text_html:
						case MediaType_enum.Text_xml:
						case MediaType_enum.Text_rtf:
							if ( emailAccount.AttachAlternateVersion )
							{
								attachmentCollection.Add(GetMimeTextAsAttachment(attachment));
							}
							break;
						case MediaType_enum.Text_plain:
							break;
						default:
							if ( attachment.ContentDisposition != ContentDisposition_enum.Attachment &&
							     attachment.ContentDisposition != ContentDisposition_enum.Inline &&
							     (attachment.ContentDescription == null || attachment.ContentDescription == string.Empty) &&
							     attachment.Data != null )
							{
								binaryAttachment = new DomainObjects.Attachment();
								binaryAttachment.Type = MimeUtils.MediaTypeToString(attachment.ContentType);
								// These parts have no name, so the generated "Unknown." name with
								// a content-type extension is used.
								binaryAttachment.Name = "Unknown." + GetFileExtensionForContentType(attachment.ContentTypeString);
								binaryAttachment.Size = attachment.Data.Length;
								binaryAttachment.Data = attachment.Data;
								attachmentCollection.Add(binaryAttachment);
							}
							break;
					}
				}
				catch ( Exception exc )
				{
					// A failure on one part is logged at debug level, and the loop continues with
					// the next part.
					Fenvolia.LoggingManagement.LoggingManager.Publish(ExceptionManager.BuildMessage(new FenvoliaException("Failed to process an email part as an attachment", exc)), LogEntryLevel.Debug);
				}
			}

			//Add the footnotes if any exist
			if ( emailBodyFootNotesText.Length > 0 )
				emailBodyFootNotesText.Insert(0, Environment.NewLine);

			// When any footnote exists, a newline was inserted in front of all footnotes, and each
			// footnote starts with its own newline. One footnote X therefore ends up as newline,
			// newline, X after the body. With no footnotes the result is the empty string that
			// ProcessMessage tests for.
			bodyFootNotes = (emailBodyFootNotesText.ToString());
			return attachmentCollection;

		}

		/// <summary>
		/// Gets a file extension for the given Mime Content Type.
		/// </summary>
		/// <param name="contentTypeString">The Mime Content Type as a string.</param>
		/// <returns>System.String.</returns>
		private string GetFileExtensionForContentType(string contentTypeString)
		{
			// Derives a file extension from a content-type string, ignoring parameters after ';'.
			// "text/plain; charset=x" gives "txt" and "text/html" gives "html". The listed
			// application subtypes map to "doc", "xls" and "ppt". Any other type returns its
			// subtype unchanged, for example "application/pdf" gives "pdf". A value without '/'
			// returns the empty string. Comparisons are case-sensitive.
			string[] contentType = contentTypeString.Split(';');
			string mediaType = contentType[0];
			string type = string.Empty;
			string subType = string.Empty;
			if ( mediaType.IndexOf("/") > -1 )
			{
				type = mediaType.Split('/')[0];
				// Only the first two '/'-separated pieces are used, so "a/b/c" gives subtype "b".
				subType = mediaType.Split('/')[1];
			}
			else
			{
				type = mediaType;
			}

			switch ( type )
			{
				case "text":
					switch ( subType )
					{
						case "plain":
							return "txt";
						case "html":
							return "html";
					}
					return subType;
				case "application":
					switch ( subType )
					{
						case "msword":
							return "doc";
						case "msexcel":
							return "xls";
						case "ms-ppoint":
							return "ppt";
					}
					return subType;
				default:
					return subType;
			}
		}

		/// <summary>
		/// Gets the email mime/text attachment for various messages types (ALTERNATIVE_BODY).
		/// </summary>
		/// <param name="mimeEntity">The mime entity.</param>
		private DomainObjects.Attachment GetMimeTextAsAttachment(MimeEntity mimeEntity)
		{
			// Each text type maps to its fixed AlternateDescription file name. Text and Text_plain
			// share the .txt name. Any other type throws, and the callers' try blocks catch this.
			switch ( mimeEntity.ContentType )
			{
				case MediaType_enum.Text:
				case MediaType_enum.Text_plain:
					return GetEmailAttachment(ALT_DESC_ATTACHMENT_FILENAME_TXT, mimeEntity);
				case MediaType_enum.Text_html:
					return GetEmailAttachment(ALT_DESC_ATTACHMENT_FILENAME_HTML, mimeEntity);
				case MediaType_enum.Text_xml:
					return GetEmailAttachment(ALT_DESC_ATTACHMENT_FILENAME_XML, mimeEntity);
				case MediaType_enum.Text_rtf:
					return GetEmailAttachment(ALT_DESC_ATTACHMENT_FILENAME_RTF, mimeEntity);
				default:
					throw new FenvoliaException(string.Format("GetMimeTextAsAttachment called when mimeEntity = '{0}'", mimeEntity.ContentTypeString));
			}
		}
		/// <summary>
		/// Gets the email attachment.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="entity">The entity.</param>
		/// <returns>Attachment.</returns>
		private DomainObjects.Attachment GetEmailAttachment(string fileName,
		                                      MimeEntity entity)
		{
			// Size is the byte length of the entity data. A null Data throws here, and the
			// caller's try block handles it.
			return new DomainObjects.Attachment()
			                 {
			                 	Type = MimeUtils.MediaTypeToString(entity.ContentType),
			                 	Name = fileName,
			                 	Size = entity.Data.Length,
			                 	Data = entity.Data
			                 };
		}

		/// <summary>
		/// Gets the email attachment type.
		/// </summary>
		/// <param name="emailAttachment">The MimeAttachment.</param>
		/// <returns>System.String.</returns>
		private string GetEmailAttachmentType(MimeEntity emailAttachment)
		{
			// Delegates to the string overload using the entity's full content-type string.
			return GetEmailAttachmentType(emailAttachment.ContentTypeString);
		}
		/// <summary>
		/// Gets the email attachment type.
		/// </summary>
		/// <param name="contentTypeString">The Mime Content Type as a string.</param>
		/// <returns>System.String.</returns>
		private string GetEmailAttachmentType(String contentTypeString)
		{
			// Keeps only the media type before the first ';': "image/png; name=a.png" gives
			// "image/png". A string with no ';' is returned whole.
			string[] contentType = contentTypeString.Split(';');
			return contentType[0];
		}

		/// <summary>
		/// Gets the email header.
		/// </summary>
		/// <param name="mainEntity">The main entity.</param>
		private DomainObjects.Attachment GetEmailHeader(MimeEntity mainEntity)
		{
			// The raw header text becomes a text/plain attachment under a fixed name.
			// NonSystemAttachmentExists treats that name as generated, so it does not count as a
			// customer attachment.
			return new DomainObjects.Attachment()
			                 {

			                 	Type = "text/plain",
			                 	Name = EMAIL_HEADERS_ATTACHMENT_FILENAME,
			                 	Size = mainEntity.HeaderString.Length,
			                 	Data = System.Text.Encoding.Default.GetBytes(mainEntity.HeaderString)
			                 };
		}



		/// <summary>
		/// Gets the email body.
		/// </summary>
		/// <param name="mimeMessage">The Email MimeMessage.</param>
		/// <returns>System.String.</returns>
		private string GetEmailBody(Mime mimeMessage)
		{
			// GetEmailBody gets Body as a plain text or as HTML (if any of them exist)
			// If Body is not available, body ="".
			if ( mimeMessage.BodyText != null )
			{
				// Plain text is preferred, with CRLF turned into "<br>", so "a\r\nb" becomes
				// "a<br>b". HTML is used unchanged. When neither exists the BODY_ERROR_TEXT
				// placeholder is the body.
				return mimeMessage.BodyText.Replace("\r\n", "<br>");
			}
			else if ( mimeMessage.BodyHtml != null )
				return mimeMessage.BodyHtml;
			else
				return BODY_ERROR_TEXT;
		}

		/// <summary>
		///  Gets the formatted email address.
		/// </summary>
		/// <param name="addressList">Address list.</param>
		/// <param name="addressType">Type of the address.</param>
		/// <param name="addressRequired">if set to <c>true</c> [address required].</param>
		private string GetEmailAddress(AddressList addressList,
		                               string addressType,
		                               bool addressRequired)
		{
			// Returns "" for a null or empty list unless the address is required, in which case it
			// throws. To, Cc and Bcc lists are joined as bare addresses; any other type returns
			// only the first mailbox's address.
			StringBuilder emailAddress = new StringBuilder();
			if ( addressList == null )
			{
				if ( addressRequired )
					throw new FenvoliaException(string.Format("The address does not contain a valid email header '{0}' address.  AddressList is null.", addressType));
				return string.Empty;
			}
			if ( addressList.Count < 1 )
			{
				if ( addressRequired )
					throw new FenvoliaException(string.Format("The address does not contain a valid email header '{1}' address.  AddressList contains '{0}' addresses.", addressList.Count, addressType));
				return string.Empty;
			}
			MailboxAddress firstAddress = addressList.Mailboxes[0];

			if ( addressType == "To"
			     || addressType == "Cc"
			     || addressType == "Bcc"
				)
			{
				for ( int i = 0 ; i < addressList.Mailboxes.Length ; i++ )
					emailAddress.Append(addressList.Mailboxes[i].EmailAddress + "; ");
				// Drops the trailing "; " left by the loop, so two mailboxes give "a@x; b@y".
				emailAddress.Remove(emailAddress.Length - 2, 2);
				return emailAddress.ToString();
			}
			else
			{
				return firstAddress.EmailAddress;
			}
		}

		/// <summary>
		/// Gets the email priority.
		/// </summary>
		/// <param name="mimeMessage">The Email MimeMessage.</param>
		/// <returns>EmailPriority.</returns>
		private EmailPriority GetEmailPriority(Mime mimeMessage)
		{
			// Reads the non-standard Importance header, looked up with the key exactly as written.
			// Matching ignores case, so "HIGH" gives High. A value other than high, normal or low
			// leaves the Normal default.
			EmailPriority priority = EmailPriority.Normal;
			HeaderFieldCollection headers = mimeMessage.MainEntity.Header;

			// We must get nondefault header fields
			const string impKey = "Importance:";
			if ( headers.Contains(impKey) )
			{
				HeaderField h = headers.GetFirst(impKey);
				switch ( h.Value.ToLower() )
				{
					case "high":
						priority = EmailPriority.High;
						break;
					case "normal":
						priority = EmailPriority.Normal;
						break;
					case "low":
						priority = EmailPriority.Low;
						break;
				}
			}
			return priority;
		}

		/// <summary>
		/// Pulls out any FENVOLIA number from a block of words eg. '4567543212'
		/// </summary>
		/// <param name="words"></param>
		private StringCollection GetIncidentNumbers(string words)
		{
			// Collects candidate work-item numbers from the text. The text is uppercased, "&nbsp;"
			// and CRLF become spaces, and then two patterns find runs of exactly ten word
			// characters. A candidate is kept only if UniqueNumberGenerator.IsValid accepts it.
			// Duplicates are dropped and the order of first appearance is kept.
			StringCollection incidentNumbers = new StringCollection();

			//Make uppercase
			words = words.ToUpper();
			words = Regex.Replace(words, "&nbsp;", " ");
			words = Regex.Replace(words, "\r\n", " ");
			// The first pattern needs a following character from the class after the ten-character
			// run. For example, in "RE: ABCDE12345 PRINTER" the run before the space is a
			// candidate.
			MatchCollection matches = Regex.Matches(words, @"(\w{10})[ .-_;]");
			string incNum = null;
			foreach ( Match match in matches )
			{
				incNum = match.Groups[1].Value;
				if ( UniqueNumberGenerator.IsValid(incNum) && !incidentNumbers.Contains(incNum) )
					incidentNumbers.Add(incNum);
			}
			// The second pattern catches a ten-character run at the very end of the text, where no
			// following character exists.
			matches = Regex.Matches(words, @"(\w{10})$");
			foreach ( Match match in matches )
			{
				incNum = match.Groups[1].Value;
				if ( UniqueNumberGenerator.IsValid(incNum) && !incidentNumbers.Contains(incNum) )
					incidentNumbers.Add(incNum);
			}
			return incidentNumbers;
		}

		/// <summary>
		/// Updates the incident with the specified message info.
		/// </summary>
		/// <param name="correspondenceContainer">The work item that receives the correspondence.</param>
		/// <param name="correspondence">Correspondence</param>
		/// <param name="attachmentCollection">The attachments.</param>
		/// <param name="sendersAddress">From address.</param>
		/// <param name="emailAccount">Active server account.</param>
		private void UpdateIncident(ICorrespondenceContainer correspondenceContainer,
		                            Correspondence correspondence,
		                            AttachmentCollection attachmentCollection,
		                            MailAddress sendersAddress,
		                            EmailServerAccount emailAccount)
		{
			//Fill out the rest of the correspondence data
			correspondence.Type = CorrespondenceType.InboundEmail;
			// Each save gets a fresh Guid, which matters because ProcessMessage saves the same
			// Correspondence object to several work items.
			correspondence.Guid = Guid.NewGuid();
			cSupportServices.CorrespondenceService.Save(correspondence, correspondenceContainer);

			// Audit, attachments, save and notifications all run only when the save produced an
			// identifier above zero.
			if ( correspondence.Identifier > 0 )
			{
				// The audit is told whether any attachment besides the generated header and
				// alternate-body files came with the email.
				bool isNonsystemAttachmentExist = NonSystemAttachmentExists(attachmentCollection);
				cSupportServices.CorrespondenceService.AuditReceivedCorrespondence(correspondence, correspondenceContainer, isNonsystemAttachmentExist);
				if ( attachmentCollection.Count > 0 )
				{
					SaveAttachments(attachmentCollection, correspondence);
				}

				if ( correspondenceContainer is Incident )
				{
					Incident incident = correspondenceContainer as Incident;
					incident.ModifiedBy = new SupportRepresentative();
					incident.ModifiedDate = DateTime.Now;

					// With both settings on, each Cc address is checked separately against
					// customers and support reps. A customer match is added to
					// OtherCustomersToNotify and a rep match to OtherRepsToNotify, so one address
					// can land in both.
					if ( SysConfig.Global.OthersToNotifyEnabled && emailAccount.AppendAdditionalAddressesToOTN )
					{
						CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
						customerLoadSpan.DisplayName.Load = true;
						string[] addresses = correspondence.Cc.Split(new string[] { ",", ";" }, StringSplitOptions.RemoveEmptyEntries);
						foreach ( string address in addresses )
						{
							int customerID = GetCustomerIDForEmail(address);
							if ( customerID > 0 )
							{
								incident.OtherCustomersToNotify.Add(new Customer(customerID, customerLoadSpan));
							}
							SupportRepresentativeLoadSpan notifyRepLoadspan = new SupportRepresentativeLoadSpan(false);
							notifyRepLoadspan.DisplayName.Load = true;
							SupportRepresentative notifyRep = Fenvolia.cSupport.Services.SupportRepresentativeService.Get(address, notifyRepLoadspan);
							if (!notifyRep.IsNew)
							{
								incident.OtherRepsToNotify.Add(notifyRep);
							}
						}
					}

					// Saved after the notify lists change, so the new entries are stored with the
					// modified date.
					cSupportServices.IncidentService.Save(incident);

					// Notifications go out when the item is closed or when either account
					// notification flag is set. SendNotifications receives both flags and uses
					// them to choose recipients.
					if ( incident.Status.Type == IncidentStatusTypes.Closed || emailAccount.SendIncidentUpdateNotificationToAssignee == true || emailAccount.SendIncidentUpdateNotificationToSender == true )
					{
						SendNotifications(incident, correspondence, sendersAddress, emailAccount.SendIncidentUpdateNotificationToSender, emailAccount.SendIncidentUpdateNotificationToAssignee);
					}
				}
				else if ( correspondenceContainer is Problem )
				{
					Problem problem = correspondenceContainer as Problem;
					problem.ModifiedBy = new SupportRepresentative();
					problem.ModifiedDate = DateTime.Now;

					cSupportServices.ProblemService.Save(problem);

					if ( problem.Status.Type == ProblemStatusTypes.Closed || emailAccount.SendIncidentUpdateNotificationToAssignee == true || emailAccount.SendIncidentUpdateNotificationToSender == true )
					{
						SendNotifications(problem, correspondence, sendersAddress, emailAccount.SendIncidentUpdateNotificationToSender, emailAccount.SendIncidentUpdateNotificationToAssignee);
					}
				}
				else if ( correspondenceContainer is Change )
				{
					Change change = correspondenceContainer as Change;
					change.ModifiedBy = new SupportRepresentative();
					change.ModifiedDate = DateTime.Now;

					cSupportServices.ChangeService.Save(change);

					if ( change.Status.Type == ChangeStatusTypes.Closed || emailAccount.SendIncidentUpdateNotificationToAssignee == true || emailAccount.SendIncidentUpdateNotificationToSender == true )
					{
						SendNotifications(change, correspondence, sendersAddress, emailAccount.SendIncidentUpdateNotificationToSender, emailAccount.SendIncidentUpdateNotificationToAssignee);
					}
				}
				else if ( correspondenceContainer is Purchase )
				{
					// Purchases are not re-saved here. Only the correspondence, audit, attachments
					// and possible notifications apply to them.
					Purchase purchase = correspondenceContainer as Purchase;
					if ( purchase.Status.Type == PurchaseStatusTypes.Closed || emailAccount.SendIncidentUpdateNotificationToAssignee == true || emailAccount.SendIncidentUpdateNotificationToSender == true )
					{
						SendNotifications(purchase, correspondence, sendersAddress, emailAccount.SendIncidentUpdateNotificationToSender, emailAccount.SendIncidentUpdateNotificationToAssignee);
					}
				}
			}

		}

		/// <summary>
		/// Compares lowercased names against the generated file names, so matching ignores case.
		/// Any other name makes the result true. For example, ["EmailHeaders.txt", "report.pdf"]
		/// gives true, while ["EmailHeaders.txt"] alone gives false.
		/// </summary>
		private bool NonSystemAttachmentExists(AttachmentCollection attachmentCollection)
		{
			string attachmentName = string.Empty;
			bool result = false;
			foreach ( DomainObjects.Attachment a in attachmentCollection )
			{
				attachmentName = a.Name.ToLower();
				if ( attachmentName != "alternatedescription.html" &&
					attachmentName != "alternatedescription.rtf" &&
					attachmentName != "alternatedescription.txt" &&
					attachmentName != "emailheaders.txt"
				)
					result = true;
			}
			return result;
		}
		/// <summary>
		/// Saves the attachments.
		/// </summary>
		/// <param name="attachmentCollection">The attachments.</param>
		/// <param name="correspondence">The correspondence the attachments belong to.</param>
		private void SaveAttachments(AttachmentCollection attachmentCollection, Correspondence correspondence)
		{
			// An ArgumentException for one attachment is logged with the mail's To, From, Subject
			// and file name, and the loop continues. Any other exception propagates to
			// ProcessMessage, which rolls back the transaction.
			foreach ( DomainObjects.Attachment a in attachmentCollection )
			{
				try
				{
					cSupportServices.AttachmentService.Save(a, correspondence as IAttachmentContainer);
				}
				catch ( ArgumentException exc )
				{
					NameValueCollection details = new NameValueCollection();
					details.Add("To", correspondence.To);
					details.Add("From", correspondence.From);
					details.Add("Subject", correspondence.Subject);
					details.Add("Attachment File", a.Name);
					LoggingManager.Publish(ExceptionManager.BuildMessage(exc), details, LogEntryLevel.Debug);
				}
			}
		}

		/// <summary>
		/// Sends notification for the specified work item.
		/// </summary>
		/// <param name="workItem">The work item.</param>
		/// <param name="correspondence">The correspondence.</param>
		/// <param name="sendersAddress">The senders address.</param>
		/// <param name="sendNotificationToSender"></param>
		/// <param name="sendNotificationToAssignee"></param>
		private void SendNotifications(
			ICorrespondenceContainer workItem,
			Correspondence correspondence,
			MailAddress sendersAddress,
			bool sendNotificationToSender,
			bool sendNotificationToAssignee
			)
		{
			// Builds an update notification for an incident, then asks the inbound-address service
			// whether to suppress it. Suppression applies when the sender is the global reply-to
			// address, a known automated sender or subject, or flagged for looping; the reason is
			// published as an exception. Otherwise it dispatches by work-item type. Send failures
			// are published and not rethrown, so they do not undo the committed update.
			cSupportServices.IncidentNotificationService incidentNotificationService = new cSupportServices.IncidentNotificationService();

			// For non-incident work items this placeholder and workItemTypeName stay unused as set
			// here. Only the Incident branches fill them.
			Incident incident = new Incident();
			string workItemTypeName = string.Empty;
			if ( workItem is Incident )
			{
				workItemTypeName = "Incident";
				incident = workItem as Incident;
				// These members are marked for loading on the incident before the notification
				// reads Assignee, Customer, Number and IssueResolution from it.
				incident.LoadSpan.Assignee.Load = true;
				incident.LoadSpan.Customer.Load = true;
				incident.LoadSpan.Number.Load = true;
				incident.LoadSpan.Status.Type.Load = true;
				incident.LoadSpan.IssueResolution.Load = true;
				incident.LoadSpan.EmailServerAccount.LoadAllProperties();
			}
			BpmDP.IncidentNotification bpmIncidentNotification = new BpmDP.IncidentNotification();
			if ( workItem is Incident )
			{
				bpmIncidentNotification.EventType = IncidentNotifcationEvent.IncidentUpdateEmail;
				bpmIncidentNotification.CurrentRep = incident.Assignee;
				bpmIncidentNotification.Customer = incident.Customer;
				bpmIncidentNotification.Incident = incident;
				bpmIncidentNotification.IncidentNumber = incident.Number;
				bpmIncidentNotification.IncidentResolution = incident.IssueResolution;
				bpmIncidentNotification.Message = correspondence.Body;
				bpmIncidentNotification.EmailSenderAddress = sendersAddress.Address;
				bpmIncidentNotification.SendNotficationToAssignee = sendNotificationToAssignee;
				bpmIncidentNotification.SendNotificationToSender = sendNotificationToSender;
			}
			using ( BpmDP.InboundEmailAddressProxyService inboundEmailAddressProxyService = new BpmDP.InboundEmailAddressProxyService() )
			{
				// The checks run in order and only the first match is reported.
				// IsAutomatedEmailAddress gets MailAddress.ToString(), which includes the display
				// name. The other checks get the bare Address.
				if ( inboundEmailAddressProxyService.IsGlobalReplyToAddress(sendersAddress.Address) )
				{
					ExceptionManager.Publish(new FenvoliaException(
						string.Format(
						"Email Processing agent error.{0}The {1} Updated From Email notification will not be sent for {3} number {2}.{0}Reason: The configured email notification reply-to address is the same as the address of the sender.",
						Environment.NewLine,
						workItemTypeName,
						workItem.Number,
						workItemTypeName.ToLower()
						)
						), 7);
				}
				else if ( inboundEmailAddressProxyService.IsAutomatedEmailAddress(sendersAddress.ToString()) )
				{
					ExceptionManager.Publish(new FenvoliaException(
						string.Format(
						"Email Processing agent error.{0}The {1} Updated From Email notification will not be sent for {4} number {2}.{0}Reason: The From address ({3}) is a known automated email sender.",
						Environment.NewLine,
						workItemTypeName,
						workItem.Number,
						sendersAddress,
						workItemTypeName.ToLower()
						)
						), 7);
				}
				else if ( inboundEmailAddressProxyService.IsAutomatedEmailSubject(correspondence.Subject) )
				{
					ExceptionManager.Publish(new FenvoliaException(
						string.Format(
						"Email Processing agent error.{0}The {1} Updated From Email notification will not be sent for {4} number {2}.{0}Reason: The subject ({3}) contains a known automated message.",
						Environment.NewLine,
						workItemTypeName,
						workItem.Number,
						correspondence.Subject,
						workItemTypeName.ToLower()
						)
						), 7);
				}
				else if (inboundEmailAddressProxyService.IsPersistantEmailLoop(sendersAddress.Address))
				{
					ExceptionManager.Publish(new FenvoliaException(
						string.Format(
						"Email Processing agent error.{0}The {1} Updated From Email notification will not be sent for {3} number {2}.{0}Reason: The has been flagged for causing an email loop.",
						Environment.NewLine,
						workItemTypeName,
						workItem.Number,
						workItemTypeName.ToLower()
						)
						), 7);
				}
				else
				{
					try
					{
						//Send notification
						if ( workItem is Incident )
						{
							incidentNotificationService.SendNotification(bpmIncidentNotification);
						}
						else if ( workItem is Change )
						{
							// Changes and purchases each send two events, one for the customer and
							// one for the assignee. Both flags are passed to each call, and the
							// service decides the actual recipients.
							cSupportServices.ChangeNotificationService changeNotificationService = new cSupportServices.ChangeNotificationService();
							changeNotificationService.SendNotification(ChangeNotificationEvent.ChangeUpdateEmailToCustomer, workItem as Change, correspondence.Body, sendersAddress.Address, sendNotificationToSender, sendNotificationToAssignee);
							changeNotificationService.SendNotification(ChangeNotificationEvent.ChangeUpdateEmailToAssignee, workItem as Change, correspondence.Body, sendersAddress.Address, sendNotificationToSender, sendNotificationToAssignee);
						}
						else if ( workItem is Purchase )
						{
							cSupportServices.PurchaseNotificationService purchaseNotificationService = new cSupportServices.PurchaseNotificationService();
							purchaseNotificationService.SendNotification(PurchaseNotificationEvent.PurchaseUpdateEmailToCustomer, workItem as Purchase, correspondence.Body, sendersAddress.Address, sendNotificationToSender, sendNotificationToAssignee);
							purchaseNotificationService.SendNotification(PurchaseNotificationEvent.PurchaseUpdateEmailToAssignee, workItem as Purchase, correspondence.Body, sendersAddress.Address, sendNotificationToSender, sendNotificationToAssignee);
						}
						else if ( workItem is Fenvolia.cSupport.Entities.Problem )
						{
							// Problems send nothing unless at least one flag is set.
							if ( sendNotificationToSender == true || sendNotificationToAssignee == true )
							{
								// The load span lists every assignee, author, rep and problem
								// field the problem notification reads, including asset owners and
								// the customers of associated incidents.
								ProblemNotificationLoadSpan problemNotificationLoadSpan = new ProblemNotificationLoadSpan(true);
								problemNotificationLoadSpan.Assignee.EmailAddress.Load = true;
								problemNotificationLoadSpan.Assignee.PagerAddress.Load = true;
								problemNotificationLoadSpan.Assignee.FirstRepToNotify.EmailAddress.Load = true;
								problemNotificationLoadSpan.Assignee.SecondRepToNotify.EmailAddress.Load = true;
								problemNotificationLoadSpan.Author.EmailAddress.Load = true;
								problemNotificationLoadSpan.OldAssignee.EmailAddress.Load = true;
								problemNotificationLoadSpan.OldAssignee.PagerAddress.Load = true;
								problemNotificationLoadSpan.OldAssignee.FirstRepToNotify.EmailAddress.Load = true;
								problemNotificationLoadSpan.OldAssignee.SecondRepToNotify.EmailAddress.Load = true;
								problemNotificationLoadSpan.InitiatingSupportRep.EmailAddress.Load = true;
								problemNotificationLoadSpan.Problem.ShortDescription.Load = true;
								problemNotificationLoadSpan.Problem.CreatedDate.Load = true;
								problemNotificationLoadSpan.Problem.Priority.Load = true;
								problemNotificationLoadSpan.Problem.Number.Load = true;
								problemNotificationLoadSpan.Problem.LongDescription.Load = true;
								problemNotificationLoadSpan.Problem.WorkAround.Load = true;
								problemNotificationLoadSpan.Problem.RootCause.Load = true;
								problemNotificationLoadSpan.Problem.Resolution.Load = true;
								problemNotificationLoadSpan.Problem.Urgency.Name.Load = true;
								problemNotificationLoadSpan.Problem.Impact.Name.Load = true;
								problemNotificationLoadSpan.Problem.Author.Load = true;
								problemNotificationLoadSpan.Problem.Assignee.DisplayName.Load = true;
								problemNotificationLoadSpan.Problem.Assets.Owners.DisplayName.Load = true;
								problemNotificationLoadSpan.Problem.Assets.Owners.EmailAddress.Load = true;

								problemNotificationLoadSpan.Problem.AssociatedIncidents.Customer.DisplayName.Load = true;
								problemNotificationLoadSpan.Problem.AssociatedIncidents.Customer.EmailAddress.Load = true;
								Fenvolia.cSupport.Services.ProblemNotificationService problemNotificationService = new Fenvolia.cSupport.Services.ProblemNotificationService();

								// This initial instance is replaced in each branch below, so each
								// event gets its own notification object.
								Fenvolia.cSupport.Entities.ProblemNotification problemNotification = new Fenvolia.cSupport.Entities.ProblemNotification(0, problemNotificationLoadSpan);
								if ( sendNotificationToSender )
								{
									problemNotification = new Fenvolia.cSupport.Entities.ProblemNotification(0, problemNotificationLoadSpan);
									// The problem is rebuilt from workItem's identifier with the
									// notification's problem load span, so the problem fields
									// listed above are the ones the notification loads.
									problemNotification.Problem = new Fenvolia.cSupport.Entities.Problem(workItem.Identifier, problemNotificationLoadSpan.Problem);
									problemNotification.Message = correspondence.Body;
									problemNotification.EmailSenderAddress = sendersAddress.Address;
									problemNotification.ProblemEvent = Fenvolia.cSupport.Entities.ProblemNotificationEvent.ProblemEmailUpdatedToNotifyEvent;
									problemNotification.SendNotificationToSender = true;
									problemNotification.Author = problemNotification.Problem.Author;
									try
									{
										// Reading the current rep can throw when no rep is
										// available. The error is ignored and the notification is
										// sent without an initiating rep.
										problemNotification.InitiatingSupportRep = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative;
									}
									catch
									{
									}
									problemNotificationService.Send(problemNotification);
								}
								if ( sendNotificationToAssignee )
								{
									problemNotification = new Fenvolia.cSupport.Entities.ProblemNotification(0, problemNotificationLoadSpan);
									problemNotification.Problem = new Fenvolia.cSupport.Entities.Problem(workItem.Identifier, problemNotificationLoadSpan.Problem);
									problemNotification.Message = correspondence.Body;
									problemNotification.EmailSenderAddress = sendersAddress.Address;
									problemNotification.ProblemEvent = Fenvolia.cSupport.Entities.ProblemNotificationEvent.ProblemEmailUpdatedToAssigneeEvent;
									problemNotification.SendNotificationToAssignee = true;
									problemNotification.Author = problemNotification.Problem.Author;
									try
									{
										problemNotification.InitiatingSupportRep = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative;
									}
									catch
									{
									}
									// Only the assignee notification sets Assignee, taken from the
									// reloaded problem.
									problemNotification.Assignee = problemNotification.Problem.Assignee;
									problemNotificationService.Send(problemNotification);
								}
							}
						}
					}
					catch ( Exception exc )
					{
						// Published rather than rethrown, so a notification failure never changes
						// ProcessMessage's result.
						ExceptionManager.Publish(exc);
					}
				}
			}

		}

		#endregion [ Public ]

		#region Private

		#region Fields

		/// <summary>
		/// Lazy match of a parenthesized run: in "a (b) (c)" it finds "(b)" and "(c)" separately
		/// rather than one span.
		/// </summary>
		private readonly Regex _commentRegEx = new Regex(@"\(.*?\)");
		/// <summary>
		/// Case-insensitive. It captures the text after "filename=", with surrounding double quotes
		/// optional.
		/// </summary>
		private readonly Regex _fileNameRegEx = new Regex(@"filename=[""]*(.*[^""])[""]*", RegexOptions.IgnoreCase);
		/// <summary>
		/// Shared by every mail client this instance creates. It is reset only after it has been
		/// attached to a connection error.
		/// </summary>
		private StringBuilder _logEntries = new StringBuilder();

		#endregion Fields
		#region Event Helpers

		/// <summary>
		/// Called when a new email processing error happens.
		/// </summary>
		/// <param name="e">e.</param>
		protected virtual void OnError(EmailProcessingErrorEventArgs e)
		{
			// The event is raised only when subscribers exist, so with none an error is silently
			// dropped.
			if ( errorHandler != null )
				errorHandler(this, e);
		}

		#endregion Event Helpers

		#region Methods

		/// <summary>
		/// Returns the "ID" of the first row of the first table returned by GetCustomersByEmail, or
		/// 0 when that table is empty. The cast requires the column to hold an int.
		/// </summary>
		private int GetCustomerIDForEmail(string emailAddress)
		{
			DataSet dataSet = null;
			using ( BpmDP.CustomerProxyService customerProxyService = new BpmDP.CustomerProxyService() )
			{
				dataSet = customerProxyService.GetCustomersByEmail(emailAddress);
			}

			try
			{
				if ( dataSet.Tables[0].Rows.Count == 0 ) return 0;
				return (int)dataSet.Tables[0].Rows[0]["ID"];
			}
			finally
			{
				// The DataSet is disposed on both the empty and the found path.
				dataSet.Dispose();
			}
		}

		/// <summary>
		/// Creates a customer from the sender's mailbox, splitting the display name exactly as
		/// ProcessMessage does. The customer is marked as sourced from email and given the
		/// account's EUD access setting. A DuplicateEntryException from Save is caught, and the
		/// existing record's identifier is returned instead.
		/// </summary>
		private int CreateCustomerFromAddress(MailboxAddress mailboxAddress, EmailServerAccount emailAccount)
		{
			//Build a new Customer.

			Customer customer = new Customer();

			//Build up Customer object
			int customerID;
			// Set the customer first name
			string firstname = string.Empty;
			string lastname = string.Empty;

			if ( mailboxAddress.DisplayName != string.Empty )
			{
				int i = mailboxAddress.DisplayName.IndexOf(",");
				//process firstname, lastname
				if ( i > -1 )
				{
					// "Last, First" gives lastname "Last" and firstname "First". Without a comma
					// the name is split at the first space, and a single word becomes the first
					// name only.
					lastname = mailboxAddress.DisplayName.Substring(0, i);
					firstname = mailboxAddress.DisplayName.Substring(i + 1).Trim();
				}
				else
				{
					i = mailboxAddress.DisplayName.IndexOf(" ");

					//process firstname, lastname with only first name
					if ( i == -1 )
					{
						firstname = mailboxAddress.DisplayName;
					}
					else
					{
						firstname = mailboxAddress.DisplayName.Substring(0, i);
						lastname = mailboxAddress.DisplayName.Substring(i + 1);
					}
				}
			}
			customer.FirstName = firstname;
			//Set the customer last name
			customer.LastName = lastname;
			//Set the customer email address
			customer.EmailAddress = mailboxAddress.EmailAddress;

			//Set the source as email processing
			customer.Source = CustomerSource.EmailToIncident;

			customer.ApprovedToAccessEUD = emailAccount.EnableEUDAccess;

			//Create an internal guid.
			customer.Guid = Guid.NewGuid();

			// Save the customer
			try
			{
				Fenvolia.cSupport.Services.CustomerService.Save(customer);
				customerID = customer.Identifier;
			}
			catch ( DuplicateEntryException dot )
			{
				// The duplicate's identifier lets processing continue with the customer that
				// already exists rather than failing the message.
				customerID = dot.DuplicateIdentifier;
			}

			return customerID;
		}

		#region for test

		/// <summary>
		/// Reads every inbox message from the account without processing or deleting it. A message
		/// that cannot be parsed is replaced by GetFakeErrorMessage's placeholder. Unlike
		/// ProcessIncidentEmail, missing server settings throw instead of returning.
		/// </summary>
		public List<Mime> GetPendingEmails(EmailServerAccount emailAccount)
		{
			// Check that we have server name,username and password.
			if ( emailAccount.ServerName == "" || emailAccount.Username == "" || emailAccount.Password == "" )
				throw new FenvoliaException("Email processing is not configured.");


			List<Mime> result = new List<Mime>();

			if ( emailAccount.AccessProtocol == EmailAccessProtocol.POP3 )
			{
				using ( POP3_Client client = new POP3_Client() )
				{
					client.Logger = new Fenvolia.Net.Log.Logger();
					client.Logger.WriteLog += new EventHandler<Fenvolia.Net.Log.WriteLogEventArgs>(Logger_WriteLog);
					// We want to connect and authenticate
					try
					{
						client.Connect(emailAccount.ServerName, emailAccount.PortNumber, emailAccount.UseSSL);
						client.Authenticate(emailAccount.Username, emailAccount.DecryptedPassword, false);
					}
					catch ( Exception exc )
					{
						NameValueCollection details = new NameValueCollection();
						details.Add("ServerName", emailAccount.ServerName);
						details.Add("Username", emailAccount.Username);
						details.Add("PortNumber", emailAccount.PortNumber.ToString());
						details.Add("UseSSL", emailAccount.UseSSL.ToString());
						if ( _logEntries.Length > 0 )
						{
							details.Add("LogEntries", _logEntries.ToString());
							_logEntries = new StringBuilder();
						}
						throw new FenvoliaException(
								@"Connetion to the server " + emailAccount.ServerName +
								@" failed, verify the server address, port number and authentication method and retry.",
								details,
								exc);
					}

					// Get the message list
					POP3_ClientMessageCollection messages = client.Messages;

					// Get letter
					foreach ( POP3_ClientMessage message in messages )
					{
						Mime mime = null;

						try
						{
							mime = Mime.Parse(message.MessageToByte());
						}
						catch
						{
							// The placeholder keeps a list entry for each unparseable message, so
							// callers can see it failed.
							mime = GetFakeErrorMessage();
						}
						result.Add(mime);
					}
				}
			}
			else if ( emailAccount.AccessProtocol == EmailAccessProtocol.IMAP4 )
			{
				using ( IMAP_Client client = new IMAP_Client() )
				{
					client.Logger = new Fenvolia.Net.Log.Logger();
					client.Logger.WriteLog += new EventHandler<Fenvolia.Net.Log.WriteLogEventArgs>(Logger_WriteLog);
					// We want to connect and authenticate
					try
					{
						client.Connect(emailAccount.ServerName, emailAccount.PortNumber, emailAccount.UseSSL);
						client.Login(emailAccount.Username, emailAccount.DecryptedPassword);
					}
					catch ( Exception exc )
					{
						NameValueCollection details = new NameValueCollection();
						details.Add("ServerName", emailAccount.ServerName);
						details.Add("Username", emailAccount.Username);
						details.Add("PortNumber", emailAccount.PortNumber.ToString());
						details.Add("UseSSL", emailAccount.UseSSL.ToString());
						if ( _logEntries.Length > 0 )
						{
							details.Add("LogEntries", _logEntries.ToString());
							_logEntries = new StringBuilder();
						}
						throw new FenvoliaException(
								@"Connetion to the server " + emailAccount.ServerName +
								@" failed, verify the server address, port number and authentication method and retry.",
								details,
								exc);
					}

					// By default POP3 client gets Inbox folder messages.
					// So here we just must select Inbox folder.
					client.SelectFolder("Inbox");



					// If there are some messages in folder
					if ( client.SelectedFolder.MessagesCount > 0 )
					{
						// This structure allows to give start and end positions where
						// we want to fetch messages. Because we fetching all messages, just
						// specify 1:* as value.
						IMAP_SequenceSet seq = new IMAP_SequenceSet();
						seq.Parse("1:*");

						// Create IMAP_Fetch_Handler, here we tell which message data
						// we want to fetch, headers, body, parts, ...
						IMAP_Client_FetchHandler handler = new IMAP_Client_FetchHandler();

						//Create a metadata object to mirror the IMAP_Client_FetchHandler structure.
						//This object will be updated every time a message is recieved.
						List<IMAPMessage> messages = new List<IMAPMessage>();
						IMAPMessage currentMessage = null;

						//Tell the client what to do when a new UID is available:
						//We want to update our metadata object with the unique ID of the message
						handler.UID += delegate(object sender, EventArgs<long> e)
						{
							currentMessage.MessageUID = e.Value;
						};


						//Tell the client what to do when a RFC822 (MIME message text) is available:
						handler.Rfc822 += delegate(object sender, IMAP_Client_Fetch_Rfc822_EArgs e)
						                  	{
						                  		e.Stream = new System.IO.MemoryStream();
						                  		e.StoringCompleted += delegate
						                  		                      	{
						                  		                      		e.Stream.Position = 0;
						                  		                      		try
						                  		                      		{
						                  		                      			// For IMAP, too, a parse failure becomes the
						                  		                      			// placeholder instead of a null MIME.
						                  		                      			currentMessage.MessageMime = Mime.Parse(e.Stream);
						                  		                      		}
						                  		                      		catch
						                  		                      		{
						                  		                      			currentMessage.MessageMime = GetFakeErrorMessage();
						                  		                      		}
						                  		                      	};
						                  	};

						//This event is called before each next message fetch and we can use it to create a
						//new message object to hold the next message.
						handler.NextMessage += delegate
						                       	{
						                       		currentMessage = new IMAPMessage();
						                       		messages.Add(currentMessage);
						                       	};

						//Start fetching
						client.Fetch(
								false,
								seq,
								new IMAP_Fetch_DataItem[] { new IMAP_Fetch_DataItem_Rfc822(), new IMAP_Fetch_DataItem_Uid() },
								handler
								);

						// Here we go through the messages that we got from the IMAP server.
						foreach ( IMAPMessage message in messages )
						{
							// Only a message whose stream never completed still has null MIME
							// here, and it is left out. No UID check is made because nothing is
							// deleted.
							if ( message.MessageMime != null )
							{
								result.Add(message.MessageMime);
							}
						}
					}
				}
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Builds a placeholder MIME with From display name "ERROR", an error subject and Date set
		/// to DateTime.MinValue, so it stands apart from real mail.
		/// </summary>
		private Mime GetFakeErrorMessage()
		{
			Mime result = new Mime();

			MailboxAddress fromMailbox = new MailboxAddress("ERROR", "error@mailprocessing.example");
			AddressList fromAddressList = new AddressList();
			fromAddressList.Add(fromMailbox);
			result.MainEntity.From = fromAddressList;

			result.MainEntity.Subject = "ERROR: Unable to parse this email message.";
			result.MainEntity.Date = DateTime.MinValue;
			return result;
		}

		#endregion Methods

		#endregion Private

		#region Constants

		private const string CONNECTION_ERR_MSG = @"An error occurred when attempting to connect to the mail server." +
		                                          @"  Verify that the server host name, port number, user name, and password" +
		                                          @" are correct in the Incident Management configuration screen.";

		private const string SERVER_UNAVAILABLE_ERR_MSG = @"The mail server is unavailable.  Verify that the server host name and port number" +
		                                                  @" are correct in the Incident Management configuration screen.";

		private const string TIMEOUT_ERR_MSG = @"A connection with the mail server could not be established." +
		                                       @"  Try increasing the mail server connection timeout and verify that the server host name" +
		                                       @" and port number are correct in the Incident Management configuration screen.";

		private const string MISC_ERR_MSG = @"An error occurred when processing messages on the mail server." +
		                                    @"  Verify that the server host name, port number, user name, and password" +
		                                    @" are correct in the Incident Management configuration screen." +
		                                    @"  Also, try increasing the mail server connection timeout.";

		private const string REP_UPDATE_SUBJECT = "Update Regarding Incident Number {0}";

		/// <summary>
		/// REP_UPDATE_BODY
		/// </summary>
		private const string REP_UPDATE_BODY = "Update submitted by {0} via Email:<p> {1} <p>Click the following link to view this incident:<br><a href=\"{2}\">{2}</a>";

		/// <summary>
		/// SENDER_ACKN_SUBJECT
		/// </summary>
		private const string SENDER_ACKN_SUBJECT = "Acknowledgment of Email Regarding Incident No {0}";

		private const string SENDER_ACKN_BODY = "This email is in response to your email regarding incident number {0}.<P>The incident has been updated with the information in your email.";

		/// <summary>
		/// GetEmailBody uses this as the body when a message has neither plain-text nor HTML
		/// content.
		/// </summary>
		private const string BODY_ERROR_TEXT = "(Unable to successfully process the body of this email)";

		/// <summary>
		/// The file named in each ALTERNATE_* footnote must match the matching
		/// ALT_DESC_ATTACHMENT_FILENAME_* value. NonSystemAttachmentExists also holds lowercase
		/// copies of these names, so a rename has to change all three places.
		/// </summary>
		private const string ALTERNATE_HTML_TEXT = @"(The HTML version of the email body has been attached to the correspondence as an attachment named AlternateDescription.html)";

		private const string ALTERNATE_RTF_TEXT = @"(The original format of the email body has been attached to the correspondence as an attachment named AlternateDescription.rtf)";

		private const string ALTERNATE_TXT_TEXT = @"(The original format of the email body has been attached to the correspondence as an attachment named AlternateDescription.txt)";

		private const string ALTERNATE_XML_TEXT = @"(The original format of the email body has been attached to the correspondence as an attachment named AlternateDescription.xml)";

		private const string ALT_DESC_ATTACHMENT_FILENAME_HTML = "AlternateDescription.html";

		private const string ALT_DESC_ATTACHMENT_FILENAME_RTF = "AlternateDescription.rtf";

		private const string ALT_DESC_ATTACHMENT_FILENAME_TXT = "AlternateDescription.txt";

		private const string ALT_DESC_ATTACHMENT_FILENAME_XML = "AlternateDescription.xml";

		/// <summary>
		/// GetEmailHeader uses this name, and NonSystemAttachmentExists recognizes it in lowercase
		/// as generated.
		/// </summary>
		private const string EMAIL_HEADERS_ATTACHMENT_FILENAME = "EmailHeaders.txt";

		#endregion

		#region Event Handlers

		/// <summary>
		/// Public add/remove that forward to the private errorHandler. OnError invokes that
		/// delegate with this processor as the sender.
		/// </summary>
		public event EmailProcessingErrorHandler Error
		{
			add { errorHandler += value; }
			remove { errorHandler -= value; }
		}
		event EmailProcessingErrorHandler errorHandler;
		#endregion Event Handlers
	}

	#endregion class EmailProcessor
}
