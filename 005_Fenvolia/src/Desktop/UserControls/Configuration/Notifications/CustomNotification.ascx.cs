/*
 * Implements an editor user control for one custom e-mail notification attached to a notification
 * event of a Change, Incident, Problem, Purchase or Service Contract. The entity type, event and
 * notification ID are read lazily from the query string, and CurrentCustomNotification either
 * loads the saved notification or builds a new one from them. On the first GET, Page_Load fills
 * the form and wires the attachment frame and tag-dialog scripts to a per-notification GUID. It
 * also builds the recipient checkbox list from the recipients the event allows, minus those
 * already claimed by the custom notifications returned for that event. The Submit, Delete and
 * Cancel handlers run on postback, write or remove the notification through the entity's own
 * service, and redirect to that entity's custom-notification list.
 */
namespace Fenvolia.Desktop.UserControls.Configuration.Notifications {
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;

	using Telerik.Web.UI;
	
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Interfaces;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Data.Proxy.Config;
	using Fenvolia.cSupport.Web.UI.Common.userControls;
	using Fenvolia.Exceptions;

	public partial class CustomNotification: UserControl {
		/// <summary>
		/// Declared here rather than in the designer file; Page_Load points this frame's src at the
		/// attachments page for the notification's GUID.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl ifraAttachments;
		/// <summary>
		/// Hidden field carrying the notification GUID across postbacks; it is set on the first GET
		/// (generated for a new notification, copied from the stored one otherwise), and Submit
		/// parses it back into the entity, so it must hold a GUID string by then.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtNotificationGuid;

		#region Private Data Members

		/// <summary>
		/// None, 0 and 0 in these three fields mean "not yet read": the matching properties parse
		/// the query string only while the field still holds that value, so a query-string value of
		/// 0 is parsed again on every read.
		/// </summary>
		private EntityTypes entityType = EntityTypes.None;
		private long notificationEvent = 0;
		private int identifier = 0;

		/// <summary>
		/// Per-request cache behind CurrentCustomNotification; a new control instance on each
		/// postback means the notification is fetched or built again for every request.
		/// </summary>
		private ICustomNotification _currentCustomNotification = null;

		#endregion

		/// <summary>
		/// Creates a new instance of the <see cref="CustomNotification"/> class.
		/// </summary>
		public CustomNotification() {
		}

		/// <summary>
		/// Gets the type of the entity.
		/// </summary>
		/// <value>The type of the entity.</value>
		public EntityTypes EntityType {
			// Reads the EntityType query-string value as an integer; a non-numeric value makes
			// int.Parse throw a FormatException, and a missing one leaves None.
			get {
				if(entityType == EntityTypes.None && Request.QueryString["EntityType"] != null) {
					entityType = (EntityTypes)int.Parse(Request.QueryString["EntityType"]);
				}

				return entityType;
			}
		}

		/// <summary>
		/// Gets the notification event.
		/// </summary>
		/// <value>The notification event.</value>
		public long NotificationEvent {
			// Parsed as a long because it is stored in NotificationEventInt and cast to each
			// entity's own event enum further down; a missing value leaves 0.
			get {
				if(notificationEvent == 0 && Request.QueryString["NotificationEvent"] != null) {
					notificationEvent = long.Parse(Request.QueryString["NotificationEvent"]);
				}

				return notificationEvent;
			}
		}

		/// <summary>
		/// Gets the custom notification identifier.
		/// </summary>
		/// <value>The custom notification identifier.</value>
		public int Identifier {
			// A positive ID selects an existing notification; a missing or zero ID makes
			// CurrentCustomNotification build a new one.
			get {
				if(identifier == 0 && Request.QueryString["ID"] != null) {
					identifier = int.Parse(Request.QueryString["ID"]);
				}

				return identifier;
			}
		}

		/// <summary>
		/// Gets or sets the current custom notification.
		/// </summary>
		/// <value>The current custom notification.</value>
		private ICustomNotification CurrentCustomNotification {
			get {
				// Built once per request on the first read; every later read in the same request
				// returns the cached instance.
				if(_currentCustomNotification == null) {
					try {
						// A positive ID loads the stored notification through the entity's
						// service; otherwise a new, unsaved notification with identifier 0 is
						// built.
						if(Identifier > 0) {
							// An entity type that matches no case leaves the field null on this
							// branch, and the getter then returns null.
							switch((int)EntityType) {
								//if the current item being displayed is an Change, then get an Change item
								case EntityTypes.Change:
									// Loaded with a load span constructed with true, unlike
									// GetUsedRecipients, which switches on only Recipients.
									_currentCustomNotification = ChangeCustomNotificationService.Get(Identifier, new ChangeCustomNotificationLoadSpan(true));
									break;
								//if the current item being displayed is an Incident, then get an Incident item
								case EntityTypes.Incident:
									_currentCustomNotification = IncidentCustomNotificationService.Get(Identifier, new IncidentCustomNotificationLoadSpan(true));
									break;
								//if the current item being displayed is an Problem, then get an Problem item
								case EntityTypes.Problem:
									_currentCustomNotification = ProblemCustomNotificationService.Get(Identifier, new ProblemCustomNotificationLoadSpan(true));
									break;
								//if the current item being displayed is an Purchase, then get an Purchase item
								case EntityTypes.Purchase:
									_currentCustomNotification = PurchaseCustomNotificationService.Get(Identifier, new PurchaseCustomNotificationLoadSpan(true));
									break;
								case EntityTypes.ServiceContract:
									_currentCustomNotification = ServiceContractCustomNotificationService.Get(Identifier, new ServiceContractCustomNotificationLoadSpan(true));
									break;
							}
						}
						else {
							switch((int)EntityType) {
								//if the current item being displayed is an Change, then get an Change item
								case EntityTypes.Change:
									// Identifier 0 with a full load span gives an empty
									// notification for Page_Load and Submit to fill.
									_currentCustomNotification = new ChangeCustomNotification(0, new ChangeCustomNotificationLoadSpan(true));
									break;
								//if the current item being displayed is an Incident, then get an Incident item
								case EntityTypes.Incident:
									_currentCustomNotification = new IncidentCustomNotification(0, new IncidentCustomNotificationLoadSpan(true));
									break;
								//if the current item being displayed is an Problem, then get an Problem item
								case EntityTypes.Problem:
									_currentCustomNotification = new ProblemCustomNotification(0, new ProblemCustomNotificationLoadSpan(true));
									break;
								//if the current item being displayed is an Purchase, then get an Purchase item
								case EntityTypes.Purchase:
									_currentCustomNotification = new PurchaseCustomNotification(0, new PurchaseCustomNotificationLoadSpan(true));
									break;
								case EntityTypes.ServiceContract:
									_currentCustomNotification = new ServiceContractCustomNotification(0, new ServiceContractCustomNotificationLoadSpan(true));
									break;
							}
							
							// A new notification has no stored event, so it takes the one from the
							// query string; if no case above matched, the field is still null here
							// and the resulting exception lands in the catch below.
							_currentCustomNotification.NotificationEventInt = NotificationEvent;
						}
					}
					catch(Exception ex) {
						// Any failure while loading or building is wrapped with the postback flag
						// and, when an ID was given, that ID, then published, and the user is sent
						// to the EntryNotFound error page.
						FenvoliaException fenvoliaException = new FenvoliaException("Unable to get the specified Custom Notification", ex);
						fenvoliaException.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());

						if(Request.QueryString["ID"] != null) {
							fenvoliaException.AdditionalInformation.Add("Custom Notification Identifier", Identifier.ToString());
						}

						ExceptionManager.Publish(fenvoliaException);
						// Passing true ends the response, so nothing after the failed read runs in
						// this request.
						Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
					}
				}

				return _currentCustomNotification;
			}
			// Lets callers replace the cached instance for the rest of the request.
			set { _currentCustomNotification = value; }
		}

		#region Web Forms Designer Generated Code

		override protected void OnInit(EventArgs e) {
			// The stylesheet links are injected into the page head, so a head without
			// runat="server" (Page.Header null) is rejected before anything else runs.
			if(this.Page.Header == null) {
				throw new Exception("The head tag of the page must have runat=\"server\"");
			}

			// Both links are inserted at index 0, so the one added second (the tab strip skin)
			// ends up first in the head and the control's own stylesheet follows it, letting the
			// control's rules win where selectors tie.
			LiteralControl link = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", this.ResolveUrl("CustomNotification.ascx.css"), Environment.NewLine));
			this.Page.Header.Controls.AddAt(0, link);

			LiteralControl link3 = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", this.ResolveUrl("~/RadControls/FenvoliaOffice2007/TabStrip.FenvoliaOffice2007.css"), Environment.NewLine));
			this.Page.Header.Controls.AddAt(0, link3);
			
			base.OnInit(e);
		}

		#endregion

		/// <summary>
		/// Handles the Load event of the Page control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected void Page_Load(object sender, EventArgs e) {
			// All form setup runs only on the first GET; on postback the button handlers read the
			// posted values instead.
			if(!this.IsPostBack) {
				//there is a javscript bug in fieldsets - there is a streaky issue with Firefox in which the text 
				//actually appears above the top of the fieldset
				ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("CustomNotification.ascx.js")));

				// An existing notification fills every field, recipients included; a new one only
				// needs the recipient list, hides Delete because nothing is stored yet, and gets a
				// fresh GUID so attachments can be uploaded before the first save.
				if(!CurrentCustomNotification.IsNew) {
					LoadFieldValues();
				}
				else {
					LoadRecipients();
					
					uxButton_Delete.Visible = false;

					// Generated only when empty, so a value already in the hidden field is kept.
					if(string.IsNullOrEmpty(txtNotificationGuid.Value)) {
						txtNotificationGuid.Value = Guid.NewGuid().ToString();
					}					
				}

				// Stays empty for an entity type with no case below, which leaves AttachmentType
				// blank in the frame URL.
				string attachmentType = "";
				switch((int)EntityType) {
					case EntityTypes.Incident:
						attachmentType = ((int)ItemType.CustomNotificationIncident).ToString();
						// Replaces the generic word "Ticket" in the checkbox label with the entity
						// name, e.g. "Service Contract" for service contracts.
						checkAttach.Text = checkAttach.Text.Replace("Ticket", "Incident");
						break;
					case EntityTypes.Change:
						attachmentType = ((int)ItemType.CustomNotificationChange).ToString();
						checkAttach.Text = checkAttach.Text.Replace("Ticket", "Change");
						break;
					case EntityTypes.Problem:
						attachmentType = ((int)ItemType.CustomNotificationProblem).ToString();
						checkAttach.Text = checkAttach.Text.Replace("Ticket", "Problem");
						break;
					case EntityTypes.Purchase:
						attachmentType = ((int)ItemType.CustomNotificationPurchase).ToString();
						checkAttach.Text = checkAttach.Text.Replace("Ticket", "Purchase");
						break;
					case EntityTypes.ServiceContract:
						attachmentType = ((int)ItemType.CustomNotificationServiceContract).ToString();
						checkAttach.Text = checkAttach.Text.Replace("Ticket", "Service Contract");
						break;
				}

				// The attachments page receives the item-type number and the same GUID that Submit
				// stores on the notification, so both sides use one key. LoadFieldValues has
				// already copied a stored GUID into the hidden field by this point.
				ifraAttachments.Attributes["src"] = Request.ApplicationPath + "/Common/Pages/Attachments.aspx?AttachmentType=" + attachmentType + "&Guid=" + txtNotificationGuid.Value;


				// Decides whether the tag-picker dialog offers the update-data tag; the bool is
				// written into its query string as True or False.
				bool includeUpdateDataTag = IncludeUpdateDataTag();
				// For example, an Incident gives ShowIncidentTags=True and ShowUpdateDataTag=True
				// or False; the trailing return false stops the link button from posting back.
				uxLinkButton_Includes.OnClientClick = string.Format(@"javascript:cSupport.openWindow('../../../../Configuration/Options/dialogs/SelectNotificationTag.aspx?Show{0}Tags=True&Source=CustomNotification&ShowUpdateDataTag={1}', 660, 350, 'winSelectNotifTag', false, false, true); return false;", EntityType.ToString().Replace(" ", string.Empty), includeUpdateDataTag.ToString());
				// Opens the Body field in the expand view; return false again keeps the click on
				// the client.
				uxLinkButton_Expand.OnClientClick = string.Format(@"expandField.expandResults('Body', $find(radEditor), true, true); return false;", EntityType.ToString().Replace(" ", string.Empty), includeUpdateDataTag.ToString());

				// Doubled braces are the string.Format escape for the literal braces of the
				// JavaScript function; the function opens the same dialog URL as the Includes
				// link.
				string scriptText = string.Format(@"function showIncludeDialog(expandField) {{
        cSupport.openWindow('../../../../Configuration/Options/dialogs/SelectNotificationTag.aspx?Show{0}Tags=True&Source=CustomNotification&ShowUpdateDataTag={1}', 660, 350, 'winSelectNotifTag', false, false, true); 
        return false;
}}", EntityType.ToString().Replace(" ", string.Empty), includeUpdateDataTag.ToString());

				// Without a ScriptManager the block is registered through the page's ClientScript;
				// with one, it goes through ScriptManager, which also emits it during partial-page
				// updates.
				ScriptManager scriptManager = ScriptManager.GetCurrent(this.Page);

				// check for inside of content place holder
				if(scriptManager == null) {
					if(!Page.ClientScript.IsClientScriptBlockRegistered("hideMenuFunction")) {
						Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "showIncludeDialogFunction", scriptText, true);
					}
				}
				else {
					ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showIncludeDialogFunction", scriptText, true);
				}

			}
		}

		/// <summary>
		/// Returns true only for these events: Incident UpdateAdded, UpdatePublic and
		/// OverdueAndUpdateAdded; Change InputPublic, ActionAdded and BacklogAndInputPublic;
		/// Purchase InputPublic and InputAdded; Problem ActionAdded and ActionPublic.
		/// </summary>
		private bool IncludeUpdateDataTag() {
			if(EntityType == EntityTypes.Incident) {
				// The long event value is cast to the entity's own event enum, so the same number
				// names a different event for each entity type.
				IncidentNotifcationEvent notificationEvent = (IncidentNotifcationEvent)NotificationEvent;

				if(notificationEvent == IncidentNotifcationEvent.UpdateAdded
					|| notificationEvent == IncidentNotifcationEvent.UpdatePublic
					|| notificationEvent == IncidentNotifcationEvent.OverdueAndUpdateAdded) {
					return true;
				}
			}
			else if(EntityType == EntityTypes.Change) {
				ChangeNotificationEvent notificationEvent = (ChangeNotificationEvent)NotificationEvent;

				if(notificationEvent == ChangeNotificationEvent.InputPublic
					|| notificationEvent == ChangeNotificationEvent.ActionAdded
					|| notificationEvent == ChangeNotificationEvent.BacklogAndInputPublic) {
					return true;
				}
			}
			else if(EntityType == EntityTypes.Purchase) {
				PurchaseNotificationEvent notificationEvent = (PurchaseNotificationEvent)NotificationEvent;

				if(notificationEvent == PurchaseNotificationEvent.InputPublic
					|| notificationEvent == PurchaseNotificationEvent.InputAdded) {
					return true;
				}
			}
			else if(EntityType == EntityTypes.Problem) {
				ProblemNotificationEvent notificationEvent = (ProblemNotificationEvent)NotificationEvent;

				if(notificationEvent == ProblemNotificationEvent.ActionAdded
					|| notificationEvent == ProblemNotificationEvent.ActionPublic) {
					return true;
				}
			}

			// Service contracts, unmatched entity types and every event not listed above fall
			// through to false.
			return false;
		}

		/// <summary>
		/// Loads the field values.
		/// </summary>
		public void LoadFieldValues() {
			// Normal keeps the radio list's initial selection; any other priority clears it and
			// selects the item whose value is the priority's integer, so the list needs such an
			// item or FindByValue returns null and the assignment throws.
			if(CurrentCustomNotification.DeliveryPriority != EmailPriority.Normal) {
				uxRadioButtonList_DeliveryPriority.ClearSelection();
				uxRadioButtonList_DeliveryPriority.Items.FindByValue(((int)CurrentCustomNotification.DeliveryPriority).ToString()).Selected = true;
			}

			uxTextBox_Subject.Text = CurrentCustomNotification.Subject;
			gwieMailBody.Html = CurrentCustomNotification.Message;
			// Copying the stored GUID here makes the attachments frame, set up later in Page_Load,
			// use this notification's key.
			txtNotificationGuid.Value = CurrentCustomNotification.Guid.ToString();

			checkAttach.Checked = CurrentCustomNotification.IncludeAttachments;

			// Runs after the other fields; LoadRecipient ticks each box whose flag is in the
			// stored Recipients.
			LoadRecipients();
		}

		/// <summary>
		/// Loads the recipients.
		/// </summary>
		private void LoadRecipients() {
			//get the notification event's recipients
			IncidentNotificationRecipient possibleRecipients = (IncidentNotificationRecipient)0;

			// All entity types share the IncidentNotificationRecipient flag enum, and 0 means no
			// recipient; an entity type with no case below keeps 0, so no checkbox gets added.
			Shared shared = new Shared();
			switch((int)EntityType) {
				//if the current item being displayed is an Change, then get an Change item
				case EntityTypes.Change:
					possibleRecipients = shared.GetChangeRecipients(NotificationEvent);
					break;
				//if the current item being displayed is an Incident, then get an Incident item
				case EntityTypes.Incident:
					possibleRecipients = shared.GetIncidentRecipients(NotificationEvent);
					break;
				//if the current item being displayed is an Problem, then get an Problem item
				case EntityTypes.Problem:
					possibleRecipients = shared.GetProblemRecipients(NotificationEvent);
					break;
				//if the current item being displayed is an Purchase, then get an Purchase item
				case EntityTypes.Purchase:
					possibleRecipients = shared.GetPurchaseRecipients(NotificationEvent);
					break;
				case EntityTypes.ServiceContract:
					possibleRecipients = shared.GetServiceContractRecipients(NotificationEvent);
					break;
			}

			// Union of the flags held by the custom notifications GetUsedRecipients returns for
			// this event; any flag in it is left out of the list.
			IncidentNotificationRecipient excludedRecipients = GetUsedRecipients();

			//call each of the individual recipients, unless, of course, that person's email been entered by 
			//one of the other notification options.
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportRepSysPrimary);
			// The call order sets the order of the checkboxes; each call adds at most one item.
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportRepSysPrimaryClosing);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportRepPrimary);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportRepPrimaryClosing);
			// The OthersToNotify flags are offered only while the global OthersToNotifyEnabled
			// setting is on, at three places in the list.
			if(SysConfig.Global.OthersToNotifyEnabled) {
				LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.OthersToNotifyPrimary);
			}
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportRepSysOthers);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportRepSysOthersClosing);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportRepSysAll);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportRepOthers);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportRepOthersClosing);
			if(SysConfig.Global.OthersToNotifyEnabled) {
				LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.OthersToNotifyOthers);
			}
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientContactPrimary);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientContactOthers);
			if(SysConfig.Global.OthersToNotifyEnabled) {
				LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.OthersToNotifySales);
			}
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.AgentOwner);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.AgentOwnerClosing);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientCompanyAdmin);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientCompanyCustom1);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientCompanyCustom2);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientCompanyCustom3);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientCompanyCustom4);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientCompanyCustom5);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientDepartmentCustom1);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientDepartmentCustom2);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientDepartmentCustom3);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientDepartmentCustom4);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.ClientDepartmentCustom5);
			LoadRecipient(possibleRecipients, excludedRecipients, IncidentNotificationRecipient.SupportDepartmentEmail);
		}

		/// <summary>
		/// Gets the used recipients.
		/// </summary>
		/// <returns></returns>
		private IncidentNotificationRecipient GetUsedRecipients() {
			// Starts from no flags and ORs in each returned notification's Recipients; with no
			// notifications it stays 0 and nothing is excluded.
			IncidentNotificationRecipient recipient = (IncidentNotificationRecipient)0;

			switch((int)EntityType) {
				case EntityTypes.Change:
					// The load span is constructed with false and then has only Recipients
					// switched on, since only the recipient flags are read from these
					// notifications.
					ChangeCustomNotificationLoadSpan changeNotifLS = new ChangeCustomNotificationLoadSpan(false);
					changeNotifLS.Recipients.Load = true;

					// The event is cast to the Change event enum, and a stub holding only the
					// current identifier (0 for a new notification) is passed with it.
					ChangeCustomNotificationCollection changeNotifications = ChangeCustomNotificationCollectionService.GetForNotificationEvent(changeNotifLS, (ChangeNotificationEvent)NotificationEvent, new ChangeCustomNotification(CurrentCustomNotification.Identifier));
					foreach(ChangeCustomNotification notif in changeNotifications) {
						recipient = recipient | notif.Recipients;
					}
					break;
				case EntityTypes.Incident:
					IncidentCustomNotificationLoadSpan incidentNotifLS = new IncidentCustomNotificationLoadSpan(false);
					incidentNotifLS.Recipients.Load = true;

					// Same pattern as the Change case, with the incident event enum and incident
					// service.
					IncidentCustomNotificationCollection incidentNotifications = IncidentCustomNotificationCollectionService.GetForNotificationEvent(incidentNotifLS, (IncidentNotifcationEvent)NotificationEvent, new IncidentCustomNotification(CurrentCustomNotification.Identifier));
					foreach(IncidentCustomNotification notif in incidentNotifications) {
						recipient = recipient | notif.Recipients;
					}
					break;
				case EntityTypes.Problem:
					ProblemCustomNotificationLoadSpan problemNotifLS = new ProblemCustomNotificationLoadSpan(false);
					problemNotifLS.Recipients.Load = true;

					ProblemCustomNotificationCollection problemNotifications = ProblemCustomNotificationCollectionService.GetForNotificationEvent(problemNotifLS, (ProblemNotificationEvent)NotificationEvent, new ProblemCustomNotification(CurrentCustomNotification.Identifier));
					foreach(ProblemCustomNotification notif in problemNotifications) {
						recipient = recipient | notif.Recipients;
					}
					break;
				case EntityTypes.Purchase:
					PurchaseCustomNotificationLoadSpan purchaseNotifLS = new PurchaseCustomNotificationLoadSpan(false);
					purchaseNotifLS.Recipients.Load = true;

					PurchaseCustomNotificationCollection purchaseNotifications = PurchaseCustomNotificationCollectionService.GetForNotificationEvent(purchaseNotifLS, (PurchaseNotificationEvent)NotificationEvent, new PurchaseCustomNotification(CurrentCustomNotification.Identifier));
					foreach(PurchaseCustomNotification notif in purchaseNotifications) {
						recipient = recipient | notif.Recipients;
					}
					break;
				case EntityTypes.ServiceContract:
					ServiceContractCustomNotificationLoadSpan scNotifLS = new ServiceContractCustomNotificationLoadSpan(false);
					scNotifLS.Recipients.Load = true;

					ServiceContractCustomNotificationCollection scNotifications = ServiceContractCustomNotificationCollectionService.GetForNotificationEvent(scNotifLS, (ServiceContractNotificationEvent)NotificationEvent, new ServiceContractCustomNotification(CurrentCustomNotification.Identifier));
					foreach(ServiceContractCustomNotification notif in scNotifications) {
						recipient = recipient | notif.Recipients;
					}
					break;
			}

			return recipient;
		}

		/// <summary>
		/// Loads the recipient.
		/// </summary>
		/// <param name="possibleRecipients">The possible recipients.</param>
		/// <param name="excludedRecipients">The excluded recipients.</param>
		/// <param name="recipient">The recipient.</param>
		private void LoadRecipient(IncidentNotificationRecipient possibleRecipients, IncidentNotificationRecipient excludedRecipients, IncidentNotificationRecipient recipient) {
			// Example with a flag worth 4, possible recipients 6 and excluded 2: 4 & 6 = 4 is
			// above 0 and 4 & 2 = 0, so the item is added; with excluded 6 it would be skipped.
			if((recipient & possibleRecipients) > 0 && (recipient & excludedRecipients) <= 0) {
				// The enum name becomes the label and its integer the value, which
				// GetNotificationRecipients parses back into the flag.
				ListItem item = new ListItem(recipient.ToString(), ((int)recipient).ToString());
				// Ticks the box when the notification already holds this flag, so a saved
				// selection is shown again on edit.
				item.Selected = (recipient & CurrentCustomNotification.Recipients) > 0;
				uxCheckBoxList_NotificationRecipient.Items.Add(item);
			}
		}

		/// <summary>
		/// Gets the notification recipients.
		/// </summary>
		/// <returns></returns>
		private IncidentNotificationRecipient GetNotificationRecipients() {
			// ORs the flag of every ticked item; with nothing ticked the result is 0.
			IncidentNotificationRecipient recipients = (IncidentNotificationRecipient)0;

			foreach(ListItem li in uxCheckBoxList_NotificationRecipient.Items) {
				if(li.Selected) {
					recipients = recipients | (IncidentNotificationRecipient)int.Parse(li.Value);
				}
			}

			return recipients;
		}

		/// <summary>
		/// Handles the Click event of the uxButton_Submit control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected void uxButton_Submit_Click(object sender, EventArgs e) {
			// SelectedValue is parsed as an integer, so an empty selection throws a
			// FormatException.
			CurrentCustomNotification.DeliveryPriority = (EmailPriority)int.Parse(uxRadioButtonList_DeliveryPriority.SelectedValue);
			CurrentCustomNotification.Recipients = GetNotificationRecipients();
			CurrentCustomNotification.Message = gwieMailBody.Html;
			// Set from the query string on every save.
			CurrentCustomNotification.NotificationEventInt = NotificationEvent;
			CurrentCustomNotification.Subject = uxTextBox_Subject.Text;
			CurrentCustomNotification.IncludeAttachments = checkAttach.Checked;
			// Throws a FormatException if the hidden field does not hold a GUID string.
			CurrentCustomNotification.Guid = new Guid(this.txtNotificationGuid.Value);

			// Saved through the entity's own service; an entity type with no case is not saved,
			// but the redirect still runs.
			switch((int)EntityType) {
				case EntityTypes.Incident:
					IncidentCustomNotificationService.Save(CurrentCustomNotification as IncidentCustomNotification);
					break;
				case EntityTypes.Change:
					ChangeCustomNotificationService.Save(CurrentCustomNotification as ChangeCustomNotification);
					break;
				case EntityTypes.Problem:
					ProblemCustomNotificationService.Save(CurrentCustomNotification as ProblemCustomNotification);
					break;
				case EntityTypes.Purchase:
					PurchaseCustomNotificationService.Save(CurrentCustomNotification as PurchaseCustomNotification);
					break;
				case EntityTypes.ServiceContract:
					ServiceContractCustomNotificationService.Save(CurrentCustomNotification as ServiceContractCustomNotification);
					break;
			}
								
			// Example: EntityType Incident and event 5 give
			// ~/Desktop/TabbedPages/Configuration/Notifications/IncidentCustomNotifications.aspx?menuid=incidentCustomNotifications&NotificationEvent=5.
			Response.Redirect(string.Format("~/Desktop/TabbedPages/Configuration/Notifications/{0}CustomNotifications.aspx?menuid={1}CustomNotifications&NotificationEvent={2}", EntityType.ToString().Replace(" ", string.Empty), EntityType.ToString().ToLower().Replace(" ", string.Empty), NotificationEvent));
		}

		/// <summary>
		/// Handles the Click event of the uxButton_Delete control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected void uxButton_Delete_Click(object sender, EventArgs e) {
			// Deletion only needs the identifier, so a stub carrying
			// CurrentCustomNotification.Identifier is sent instead of the loaded notification.
			try {
				switch((int)EntityType) {
					case EntityTypes.Change:
						ChangeCustomNotificationService.Delete(new ChangeCustomNotification(CurrentCustomNotification.Identifier));
						break;
					case EntityTypes.Incident:
						IncidentCustomNotificationService.Delete(new IncidentCustomNotification(CurrentCustomNotification.Identifier));
						break;
					case EntityTypes.Problem:
						ProblemCustomNotificationService.Delete(new ProblemCustomNotification(CurrentCustomNotification.Identifier));
						break;
					case EntityTypes.Purchase:
						PurchaseCustomNotificationService.Delete(new PurchaseCustomNotification(CurrentCustomNotification.Identifier));
						break;
					case EntityTypes.ServiceContract:
						ServiceContractCustomNotificationService.Delete(new ServiceContractCustomNotification(CurrentCustomNotification.Identifier));
						break;
				}
			}
			finally {
				// In finally, so the list page is the destination whether or not the delete
				// succeeded.
				Response.Redirect(string.Format("~/Desktop/TabbedPages/Configuration/Notifications/{0}CustomNotifications.aspx?menuid={1}CustomNotifications&NotificationEvent={2}", EntityType.ToString().Replace(" ", string.Empty), EntityType.ToString().ToLower().Replace(" ", string.Empty), NotificationEvent));
			}
		}

		/// <summary>
		/// Handles the Click event of the uxButton_Cancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected void uxButton_Cancel_Click(object sender, EventArgs e) {
			// Leaves without saving; the URL is built the same way as after Submit and Delete.
			Response.Redirect(string.Format("~/Desktop/TabbedPages/Configuration/Notifications/{0}CustomNotifications.aspx?menuid={1}CustomNotifications&NotificationEvent={2}", EntityType.ToString().Replace(" ", string.Empty), EntityType.ToString().ToLower().Replace(" ", string.Empty), NotificationEvent));
		}
	}
}
