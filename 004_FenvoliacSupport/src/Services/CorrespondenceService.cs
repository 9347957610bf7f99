/*
 * Loads, validates, saves, deletes, sends and audits correspondence entities, acting as the static
 * gateway between callers and CorrespondenceProvider. Sending follows a fixed path. The container
 * is validated and resolved to container info. GetProcessedCorrespondence then sets the send time,
 * fills an empty To, adds others to notify to Cc and replaces template tags. After that
 * EmailService sends the message and the container-aware Save stores it, links it to its
 * container, rebuilds recipient rows from the address strings and audits sent mail. Load span
 * states decide which fields are validated, filled or written, and each save ends by updating the
 * dirty span statuses.
 */
using System;
using System.Text;
using System.Web;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services.Exceptions;


namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// An action always requires the use of at least one <see cref="EntityBase">entity class</see> and
	/// often multiple entity classes. Services are classes that validate and control the access
	/// to entities.
	/// </summary>
	/// <remarks>
	/// The entity classes represent physical objects, an action represents a logical
	/// process.  It is important to design and maintain an effective block of code
	/// and not perform an action within an entity.  A entity should contain as little miscellaneous code
	/// as possible and focus on being an atomic unit of work.  A entity should focus on being
	/// responsible for its own properties and fully know how to save, load, and delete
	/// itself within itself.
	/// This philosophy may seem overly picky at first, but is very easy to adapt
	/// to once developed.  The rewards are more robust running applications with a very
	/// clear method of reading code.
	/// </remarks>
	public class CorrespondenceService : ServiceBase
	{
		/// <summary>
		/// Constructor keeps object from being instantiatable.
		/// </summary>
		private CorrespondenceService()
		{
		}
		
		/// <exception cref="ArgumentOutOfRangeException">Thrown if identifier is less than or equal to zero.</exception>
		public static Correspondence Get(int identifier, CorrespondenceLoadSpan loadSpan)
		{
            // Both checks run before any provider is opened, so an invalid identifier or load span
            // never reaches the data layer.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
			
			// Declared outside the using block because it is assigned inside it and read after the
			// provider has been disposed.
			Correspondence entity = null;

			// The provider is disposed as soon as the row is read; the related-entity fills and
			// collection loads below go through their own services.
			using(CorrespondenceProvider provider = new CorrespondenceProvider())
			{
				entity = provider.Get(
					identifier,
					loadSpan);
			}
			// Each related entity is filled only when three conditions hold: its span state is
			// Loaded, the loaded reference is not new, and its span asks for properties. For
			// example, an Incident span with State Loaded and LoadProperties true on an existing
			// incident triggers IncidentService.Fill, while a new incident reference is left
			// exactly as the provider built it.
			if (entity.LoadSpan.Incident.State == LoadSpanState.Loaded && !entity.Incident.IsNew && entity.LoadSpan.Incident.LoadProperties)
			    IncidentService.Fill(entity.Incident);
			// Same three-part test as the incident, applied to the support representative.
			if (entity.LoadSpan.SupportRepresentative.State == LoadSpanState.Loaded && !entity.SupportRepresentative.IsNew && entity.LoadSpan.SupportRepresentative.LoadProperties)
			    SupportRepresentativeService.Fill(entity.SupportRepresentative);
			// Same three-part test, applied to the customer reference.
			if (entity.LoadSpan.Customer.State == LoadSpanState.Loaded && !entity.Customer.IsNew && entity.LoadSpan.Customer.LoadProperties)
			    CustomerService.Fill(entity.Customer);
			// Same three-part test, applied to the service contract reference.
			if (entity.LoadSpan.ServiceContract.State == LoadSpanState.Loaded && !entity.ServiceContract.IsNew && entity.LoadSpan.ServiceContract.LoadProperties)
			    ServiceContractService.Fill(entity.ServiceContract);
            // Same three-part test, applied to the configuration item reference.
            if (entity.LoadSpan.ConfigurationItem.State == LoadSpanState.Loaded && !entity.ConfigurationItem.IsNew && entity.LoadSpan.ConfigurationItem.LoadProperties)
                ConfigurationItemService.Fill(entity.ConfigurationItem);
            // Attachments are fetched only when their span requests them, and that span is passed
            // on so the attachment service loads the same subset of fields.
            if (entity.LoadSpan.Attachments.Load)
            {
                // SetLoadingStatus(true) and SetLoadingStatus(false) bracket the collection
                // assignment so it happens while the entity is marked as loading; keep the pair
                // around any assignment added here.
                entity.SetLoadingStatus(true);
                // Guid is added to the span before the entity itself is handed to the attachment
                // collection service, which receives the whole correspondence rather than a stub.
                entity.LoadSpan.Guid.Load = true;
                entity.Attachments = CorrespondenceAttachmentCollectionService.Get(entity, entity.LoadSpan.Attachments);
                entity.SetLoadingStatus(false);
            }
            if (entity.LoadSpan.Recipients.Load)
            {
                entity.SetLoadingStatus(true);
                // Unlike attachments, recipients are queried with a fresh Correspondence carrying
                // only the Identifier, so the recipient service sees no other state of the loaded
                // entity.
                entity.Recipients = CorrespondenceRecipientCollectionService.Get(new Correspondence(entity.Identifier), entity.LoadSpan.Recipients);
                entity.SetLoadingStatus(false);
            }
            // The caller gets the same instance the provider returned, with any requested related
            // entities and collections filled in.
            return entity;
		}
		
		/// <exception cref="ArgumentOutOfRangeException">Thrown if Identifier is less than or equal to zero.</exception>
        internal static void Fill(Correspondence correspondence)
        {
            // Fill refreshes an instance the caller already holds rather than creating one, so the
            // entity must pass ValidateEntity before anything is read.
            ValidateEntity(correspondence, "correspondence");
            
            // When LoadProperties is false the method returns without touching the provider or
            // either collection.
            if (correspondence.LoadSpan.LoadProperties)
            {
                using(CorrespondenceProvider provider = new CorrespondenceProvider())
                {
                    // The provider writes the stored values into the passed instance instead of
                    // returning a new one.
                    provider.Fill(correspondence);
                }
                
                // A collection whose span is Dirty holds edits that have not been saved yet;
                // skipping it keeps the reload from replacing those edits with the stored rows.
                if (correspondence.LoadSpan.Attachments.Load && correspondence.LoadSpan.Attachments.State != LoadSpanState.Dirty)
                {
                    correspondence.SetLoadingStatus(true);
                    correspondence.LoadSpan.Guid.Load = true;
                    // The entity itself is passed, after Guid was added to its span, matching how
                    // Get loads attachments.
                    correspondence.Attachments = CorrespondenceAttachmentCollectionService.Get(correspondence, correspondence.LoadSpan.Attachments);
                    correspondence.SetLoadingStatus(false);
                }

                // Same Dirty guard as attachments, so unsaved recipient changes survive a Fill.
                if (correspondence.LoadSpan.Recipients.Load && correspondence.LoadSpan.Recipients.State != LoadSpanState.Dirty)
                {
                    correspondence.SetLoadingStatus(true);
                    // As in Get, recipients are loaded against an identifier-only stub and replace
                    // the Recipients collection while the loading status is set.
                    correspondence.Recipients = CorrespondenceRecipientCollectionService.Get(new Correspondence(correspondence.Identifier), correspondence.LoadSpan.Recipients);
                    correspondence.SetLoadingStatus(false);
                }
            }
        }
        
        /// <summary>
        /// Convenience overload: no extra template recipients and the globally configured default
        /// outbound account.
        /// </summary>
        public static void Send(Correspondence correspondence, ICorrespondenceContainer container, bool ccOthersToNotify)
        {
            Send(correspondence, container, ccOthersToNotify, string.Empty, SysConfig.Global.DefaultOutboundEmailAccount);
        }

        /// <summary>
        /// Sends from the default outbound account while passing template-supplied addresses both
        /// to the email and to the saved To recipients.
        /// </summary>
        public static void Send(Correspondence correspondence, ICorrespondenceContainer container, bool ccOthersToNotify, string otherEmailsToSendFromTemplate)
        {
            Send(correspondence, container, ccOthersToNotify, otherEmailsToSendFromTemplate, SysConfig.Global.DefaultOutboundEmailAccount);
        }

        /// <summary>
        /// Uses an explicit sending account but no extra template recipients.
        /// </summary>
        public static void Send(Correspondence correspondence, ICorrespondenceContainer container, bool ccOthersToNotify, EmailServerAccount emailAccount)
        {
            Send(correspondence, container, ccOthersToNotify, string.Empty, emailAccount);
        }

        /// <summary>
        /// Full send pipeline that every other Send overload ends in.
        /// </summary>
        public static void Send(Correspondence correspondence, ICorrespondenceContainer container, bool ccOthersToNotify, string otherEmailsToSendFromTemplate, EmailServerAccount emailAccount)
        {
            // The null and Guid checks run before any processing, so a rejected correspondence is
            // neither modified nor emailed.
            if (correspondence == null)
                throw new ArgumentNullException("correspondence");

            if (correspondence.Guid == Guid.Empty)
                throw new ArgumentException("A Guid is required.", "correspondence.Guid");

            // Only the seven supported container types with a positive Identifier get past this
            // call.
            ValidateContainer(container);

            // The container is resolved once, and the same container info drives tag replacement,
            // error messages, container linking and auditing below.
            CorrespondenceProvider.CorrespondenceContainerInfo containerInfo = GetCorrespondenceContainerInfo(container);

            // Changes the correspondence in place: Sent, To, Cc, Body and Subject may all differ
            // after this call.
            GetProcessedCorrespondence(correspondence, containerInfo, ccOthersToNotify);

            // Sending comes before saving, so when the email call fails and is rethrown as
            // SendCorrespondenceException the correspondence, its recipients and its history
            // entries are not written.
            Send(correspondence, containerInfo, emailAccount, otherEmailsToSendFromTemplate);
            // The template addresses are passed again so the saved To recipients include the
            // addresses that were emailed.
            Save(correspondence, containerInfo, otherEmailsToSendFromTemplate);
        }

        /// <summary>
        /// Wraps a failure from EmailService in a SendCorrespondenceException whose message names
        /// the container and the To address, keeping the original exception as the inner exception.
        /// </summary>
        private static void Send(Correspondence correspondence, CorrespondenceProvider.CorrespondenceContainerInfo containerInfo, EmailServerAccount emailAccount, string otherEmailsToSendFromTemplate)
        {
            try
            {
                EmailService.Send(correspondence, emailAccount, otherEmailsToSendFromTemplate);
            }
            catch (Exception ex)
            {
                // Customers carry no work-item number, so only the To address goes into the
                // message.
                if (containerInfo.ContainerType == typeof(Customer))
                    throw new SendCorrespondenceException(string.Format("To Email Address - {0}"
                                                    , correspondence.To), ex);
                if (containerInfo.ContainerType == typeof(Incident))
                    throw new SendCorrespondenceException(string.Format("For Incident Number - {0}, To Email Address - {1}"
                                                    , containerInfo.IncidentNumber, correspondence.To), ex);
                // Problems, changes and purchases report WorkItemNumber, while service contracts
                // and configuration items below report WorkItemID.
                if (containerInfo.ContainerType == typeof(Problem))
                    throw new SendCorrespondenceException(string.Format("For Problem Number - {0}, To Email Address - {1}"
                                                    , containerInfo.WorkItemNumber, correspondence.To), ex);
                if (containerInfo.ContainerType == typeof(Change))
                    throw new SendCorrespondenceException(string.Format("For Change Number - {0}, To Email Address - {1}"
                                                    , containerInfo.WorkItemNumber, correspondence.To), ex);
                if (containerInfo.ContainerType == typeof(Purchase))
                    throw new SendCorrespondenceException(string.Format("For Purchase Number - {0}, To Email Address - {1}"
                                                    , containerInfo.WorkItemNumber, correspondence.To), ex);
                if (containerInfo.ContainerType == typeof(ServiceContract))
                    throw new SendCorrespondenceException(string.Format("For Service Contract - {0}, To Email Address - {1}"
                                                    , containerInfo.WorkItemID, correspondence.To), ex);
                if (containerInfo.ContainerType == typeof(ConfigurationItem))
                    throw new SendCorrespondenceException(string.Format("For Configuration Item - {0}, To Email Address - {1}"
                                                    , containerInfo.WorkItemID, correspondence.To), ex);
            }
        }

        /// <summary>
        /// Public save for a correspondence attached to a container without sending it; it runs the
        /// same argument and container checks as Send.
        /// </summary>
        public static void Save(Correspondence correspondence, ICorrespondenceContainer container)
        {
            if (correspondence == null)
                throw new ArgumentNullException("correspondence");

            if (correspondence.Guid == Guid.Empty)
                throw new ArgumentException("A Guid is required.", "correspondence.Guid");

            ValidateContainer(container);

            // Resolving container info here lets the private Save set the container link and
            // choose the audit branch.
            CorrespondenceProvider.CorrespondenceContainerInfo containerInfo = GetCorrespondenceContainerInfo(container);

            Save(correspondence, containerInfo);
        }

        /// <summary>
        /// Saves with no extra template recipients merged into To.
        /// </summary>
        private static void Save(Correspondence correspondence, CorrespondenceProvider.CorrespondenceContainerInfo containerInfo)
        {
            Save(correspondence, containerInfo, string.Empty);
        }

        /// <summary>
        /// Validates the dirty fields, links the correspondence to its container, inserts or
        /// updates it, rebuilds recipients, updates span statuses and audits sent mail, in that
        /// order.
        /// </summary>
        private static void Save(Correspondence correspondence, CorrespondenceProvider.CorrespondenceContainerInfo containerInfo, string othersToSendTo)
        {
            ValidateEntity(correspondence, "correspondence", false);
            
            // Nothing is written, not even recipients or history entries, when no part of the load
            // span is dirty.
            if (!correspondence.LoadSpan.IsDirty)
                return;

            // Fields are validated only when their span is Dirty, so values the caller never
            // changed are not checked. A dirty Priority must be zero or greater; -1 throws.
            if (correspondence.LoadSpan.Priority.State == LoadSpanState.Dirty && correspondence.Priority < 0)
                throw new ArgumentOutOfRangeException("correspondence.Priority", correspondence.Priority, "The value is not valid.");
            // A dirty From must be a non-empty string: null throws ArgumentNullException and an
            // empty string throws ArgumentOutOfRangeException.
            if (correspondence.LoadSpan.From.State == LoadSpanState.Dirty)
            {
                if (correspondence.From == null)
                    throw new ArgumentNullException("correspondence.From", "The parameter cannot be null.");
                if (correspondence.From == string.Empty)
                    throw new ArgumentOutOfRangeException("correspondence.From", correspondence.From, "The value is not valid.");
            }
            // A new correspondence must carry an assigned Guid: its Guid span has to be Dirty, and
            // the next check rejects a dirty Guid equal to Guid.Empty.
            if (correspondence.IsNew && correspondence.LoadSpan.Guid.State != LoadSpanState.Dirty)
                throw new ArgumentException("The field is required and must be assigned a value.", "correspondence.Guid");
            if (correspondence.LoadSpan.Guid.State == LoadSpanState.Dirty && correspondence.Guid == Guid.Empty)
                throw new ArgumentOutOfRangeException("correspondence.Guid", correspondence.Guid, "The value is not valid.");
            // A changed incident, representative or customer reference must be present and not
            // new; an unsaved one is rejected rather than linked.
            if (correspondence.LoadSpan.Incident.State == LoadSpanState.Dirty)
            {
                if (correspondence.Incident == null)
                    throw new ArgumentNullException("correspondence.Incident", "The parameter cannot be null.");
                if (correspondence.Incident.IsNew)
                    throw new ArgumentOutOfRangeException("correspondence.Incident", correspondence.Incident, "The value is not valid.");
            }
            if (correspondence.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
            {
                if (correspondence.SupportRepresentative == null)
                    throw new ArgumentNullException("correspondence.SupportRepresentative", "The parameter cannot be null.");
                if (correspondence.SupportRepresentative.IsNew)
                    throw new ArgumentOutOfRangeException("correspondence.SupportRepresentative", correspondence.SupportRepresentative, "The value is not valid.");
            }
            if (correspondence.LoadSpan.Customer.State == LoadSpanState.Dirty)
            {
                if (correspondence.Customer == null)
                    throw new ArgumentNullException("correspondence.Customer", "The parameter cannot be null.");
                if (correspondence.Customer.IsNew)
                    throw new ArgumentOutOfRangeException("correspondence.Customer", correspondence.Customer, "The value is not valid.");
		    }
            
            // The container link is set after validation, so for a Customer container the new
            // reference replaces correspondence.Customer without passing through the Customer
            // checks above.
            using(CorrespondenceProvider provider = new CorrespondenceProvider())
            {
                // Only the reference matching the container type is set, as a stub built from the
                // container info: Incident uses IncidentID, Customer uses CustomerID and the other
                // types use WorkItemID.
                if (containerInfo.ContainerType == typeof(Incident))
                {
                    correspondence.Incident = new Incident(containerInfo.IncidentID);
                }

                else if (containerInfo.ContainerType == typeof(Problem))
                {
                    correspondence.Problem = new Problem(containerInfo.WorkItemID);
                }

                else if (containerInfo.ContainerType == typeof(Change))
                {
                    correspondence.Change = new Change(containerInfo.WorkItemID);
                }

                else if (containerInfo.ContainerType == typeof(Purchase))
                {
                    correspondence.Purchase = new Purchase(containerInfo.WorkItemID);
                }

                else if (containerInfo.ContainerType == typeof(ServiceContract))
                {
                    correspondence.ServiceContract = new ServiceContract(containerInfo.WorkItemID);
                }

                else if (containerInfo.ContainerType == typeof(Customer))
                {
                    correspondence.Customer = new Customer(containerInfo.CustomerID);
                }
                else if (containerInfo.ContainerType == typeof(ConfigurationItem))
                {
                    correspondence.ConfigurationItem = new ConfigurationItem(containerInfo.WorkItemID);
                }

                // IsNew decides between inserting a row and updating the existing one; the
                // provider is released before recipients are saved. After this, recipients are
                // rebuilt whenever To, Cc or Bcc holds text, span statuses are updated, and
                // history is written only for the Sent type.
                if (correspondence.IsNew)
					provider.Insert(correspondence);
				else
					provider.Update(correspondence);
            }

            //save the recipients.
            if (correspondence.To != string.Empty || correspondence.Cc != string.Empty || correspondence.Bcc != string.Empty)
                SaveRecipients(correspondence, othersToSendTo);

            //update all dirty load spans.
            ServiceBase.UpdateDirtyLoadSpanStatuses(correspondence.LoadSpan);

            //only perform the auditing if the correspondence is outbound.
		    if (correspondence.Type == CorrespondenceType.Sent)
				AuditSentCorrespondence(correspondence, containerInfo);
			
		}

        /// <summary>
        /// Saves the entity.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if a required parameter is not valid.</exception>
        /// <exception cref="ArgumentException">Thrown if a required parameter is not valid based on supplied parameters.</exception>
        public static void Save(Correspondence correspondence)
        {
			// Plain save with no container: it also requires a dirty Subject and Body to be
			// non-empty, and saves recipients only when their span is Dirty instead of whenever an
			// address string has text.
			ValidateEntity(correspondence, "correspondence", false);
            
			// A clean span returns at once, skipping the provider and both collection saves.
			if (!correspondence.LoadSpan.IsDirty)
				return;

			// Subject and Body are checked only by this overload; the container-aware Save lets
			// them through.
			if (correspondence.LoadSpan.Subject.State == LoadSpanState.Dirty)
			{
				if (correspondence.Subject == null)
					throw new ArgumentNullException("correspondence.Subject", "The parameter cannot be null.");
				if (correspondence.Subject == string.Empty)
					throw new ArgumentOutOfRangeException("correspondence.Subject", correspondence.Subject, "The value is not valid.");
			}
			if (correspondence.LoadSpan.Priority.State == LoadSpanState.Dirty && correspondence.Priority < 0)
				throw new ArgumentOutOfRangeException("correspondence.Priority", correspondence.Priority, "The value is not valid.");
			if (correspondence.LoadSpan.Body.State == LoadSpanState.Dirty)
			{
				if (correspondence.Body == null)
					throw new ArgumentNullException("correspondence.Body", "The parameter cannot be null.");
				if (correspondence.Body == string.Empty)
					throw new ArgumentOutOfRangeException("correspondence.Body", correspondence.Body, "The value is not valid.");
			}
			if (correspondence.LoadSpan.From.State == LoadSpanState.Dirty)
			{
				if (correspondence.From == null)
					throw new ArgumentNullException("correspondence.From", "The parameter cannot be null.");
				if (correspondence.From == string.Empty)
					throw new ArgumentOutOfRangeException("correspondence.From", correspondence.From, "The value is not valid.");
			}
			// Same Guid rules as the container-aware Save: a new entity needs a dirty Guid span,
			// and a dirty Guid cannot be Guid.Empty.
			if (correspondence.IsNew && correspondence.LoadSpan.Guid.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "correspondence.Guid");
			if (correspondence.LoadSpan.Guid.State == LoadSpanState.Dirty && correspondence.Guid == Guid.Empty)
				throw new ArgumentOutOfRangeException("correspondence.Guid", correspondence.Guid, "The value is not valid.");
			if (correspondence.LoadSpan.Incident.State == LoadSpanState.Dirty)
			{
				if (correspondence.Incident == null)
					throw new ArgumentNullException("correspondence.Incident", "The parameter cannot be null.");
				if (correspondence.Incident.IsNew)
					throw new ArgumentOutOfRangeException("correspondence.Incident", correspondence.Incident, "The value is not valid.");
			}
			if (correspondence.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
			{
				if (correspondence.SupportRepresentative == null)
					throw new ArgumentNullException("correspondence.SupportRepresentative", "The parameter cannot be null.");
				if (correspondence.SupportRepresentative.IsNew)
					throw new ArgumentOutOfRangeException("correspondence.SupportRepresentative", correspondence.SupportRepresentative, "The value is not valid.");
			}
			if (correspondence.LoadSpan.Customer.State == LoadSpanState.Dirty)
			{
				if (correspondence.Customer == null)
					throw new ArgumentNullException("correspondence.Customer", "The parameter cannot be null.");
				if (correspondence.Customer.IsNew)
					throw new ArgumentOutOfRangeException("correspondence.Customer", correspondence.Customer, "The value is not valid.");
			}
                        
			// The correspondence row is written before its collections, so recipient and
			// attachment saves follow a completed insert or update.
			using(CorrespondenceProvider provider = new CorrespondenceProvider())
			{
				if (correspondence.IsNew)
					provider.Insert(correspondence);
				else
					provider.Update(correspondence);
			}

			// Each collection is saved only when its own span is Dirty.
			if (correspondence.LoadSpan.Attachments.State == LoadSpanState.Dirty)
				SaveAttachments(correspondence);
            //save the recipients.
            if (correspondence.LoadSpan.Recipients.State == LoadSpanState.Dirty)
                SaveRecipients(correspondence);

            // This runs only after every write above has completed; an exception earlier skips it,
            // so the spans keep their state for a retry.
            ServiceBase.UpdateDirtyLoadSpanStatuses(correspondence.LoadSpan);
        }

        /// <summary>
        /// Copies content, addresses and the representative reference into a new correspondence;
        /// recipients, attachments, the Sent time and container links are not copied.
        /// </summary>
        public static Correspondence Copy(Correspondence correspondence)
        {
            // A fresh Guid keeps the copy distinct from the source, whose Guid is left untouched.
            Correspondence copiedCorrespondence = new Correspondence();
            
            //not copying the guid.
            copiedCorrespondence.Guid = Guid.NewGuid();
            
            copiedCorrespondence.Body = correspondence.Body;
            copiedCorrespondence.From = correspondence.From;
            copiedCorrespondence.Priority = correspondence.Priority;
            copiedCorrespondence.Subject = correspondence.Subject;
            copiedCorrespondence.Type = correspondence.Type;
            
            copiedCorrespondence.To = correspondence.To;
            copiedCorrespondence.Bcc = correspondence.Bcc;
            copiedCorrespondence.Cc = correspondence.Cc;
            
            // The representative is referenced by Identifier only, so the copy shares no object
            // with the source.
            copiedCorrespondence.SupportRepresentative = new SupportRepresentative(correspondence.SupportRepresentative.Identifier);
            
            return copiedCorrespondence;
        }

        private static void SaveAttachments(Correspondence correspondence)
		{
        }

        /// <summary>
        /// Rebuilds recipients with no template addresses; the plain Save uses this.
        /// </summary>
        private static void SaveRecipients(Correspondence correspondence)
        {
            SaveRecipients(correspondence, string.Empty);
        }

        /// <summary>
        /// This will save the recipients to the database, and then reload the collection.  Any recipients that were removed
        /// from the collection will be deleted from the database as well.
        /// </summary>
        private static void SaveRecipients(Correspondence correspondence, string othersToSendTo)
        {
            // Rebuilds recipient rows from the address strings. The To, Cc and Bcc strings are
            // parsed into the in-memory collection, which is then compared with the stored rows so
            // stale rows are deleted and missing ones inserted.
            CorrespondenceRecipientCollection databaseRecipients;
            CorrespondenceRecipientCollection recipientsToRemove;
            
            correspondence.LoadSpan.Recipients.Load = true;
            
            //add the recipients to the correspondence object so they can be merged
            //with the existing recipients.
			if (string.IsNullOrEmpty(othersToSendTo))
			{
				// With no template addresses only the To string is parsed for To recipients.
				AddRecipientsToCorrespondence(correspondence.To, EmailRecipientType.To, correspondence);
			}
			else
			{
                //merge the 'to' recipients and the 'other recipients' from the template.
				var tos = correspondence.To + "; " + othersToSendTo;
				AddRecipientsToCorrespondence(tos, EmailRecipientType.To, correspondence);
			}
			
            // Cc and Bcc are parsed the same way and tagged with their own recipient types, so one
            // address in both To and Cc becomes two recipients.
            AddRecipientsToCorrespondence(correspondence.Cc, EmailRecipientType.Cc, correspondence);
            AddRecipientsToCorrespondence(correspondence.Bcc, EmailRecipientType.Bcc, correspondence);

            //load up the existing recipients for this correspondence so that they can be compared to what we are trying to save.
            databaseRecipients = CorrespondenceRecipientCollectionService.Get(correspondence, new CorrespondenceRecipientLoadSpan(false));
            //store the recipients that need to be deleted in this collection.
            recipientsToRemove = new CorrespondenceRecipientCollection();
            
            //loop through and identify the recipients that need to be removed.
            foreach (CorrespondenceRecipient databaseRecipient in databaseRecipients)
            {
                // Each stored recipient that the in-memory collection does not contain, by that
                // collection's Contains test, is queued for deletion. Example: stored a as To and
                // b as Cc, in memory a as To and c as To, queues b.
                if (!correspondence.Recipients.Contains(databaseRecipient))
                    recipientsToRemove.Add(databaseRecipient);
            }
            
            //loop through and delete all the recipients that are to be removed.
            foreach (CorrespondenceRecipient recipientToRemove in recipientsToRemove)
            {
                // Deleting in a second loop means the collection being enumerated in the first
                // loop is never changed mid-loop. Removing the row from databaseRecipients as well
                // leaves it holding only rows that stay stored.
                CorrespondenceRecipientService.Delete(recipientToRemove);
                databaseRecipients.Remove(recipientToRemove);
            }
            
            //loop through and insert all the new ones that don't already exit.
            foreach (CorrespondenceRecipient recipient in correspondence.Recipients)
            {
                // Only recipients not already stored are saved; continuing the example, c is saved
                // and a is left as it is.
                if (!databaseRecipients.Contains(recipient))
                    CorrespondenceRecipientService.Save(recipient);
            }
        }

        /// <summary>
        /// This function will parse the recipients and add them to the correspondences recipient collection.
        /// </summary>
        private static void AddRecipientsToCorrespondence(string recipients, EmailRecipientType recipientType, Correspondence correspondence)
        {
            // A null result means the string was empty, and nothing is added.
            string[] parsedRecipients = ParseRecipients(recipients);
            if (parsedRecipients == null)
                return;
            foreach (string parsedRecipient in parsedRecipients)
            {
                // Each address becomes a new recipient pointing at an identifier-only
                // Correspondence stub, appended to whatever the Recipients collection already
                // holds.
                CorrespondenceRecipient newRecipient = new CorrespondenceRecipient();
                newRecipient.Recipient = parsedRecipient;
                newRecipient.Correspondence = new Correspondence(correspondence.Identifier);
                newRecipient.Type = recipientType;
                correspondence.Recipients.Add(newRecipient);
            }
        }
            
        /// <summary>
        /// This function will either return null stating that there are no recipients, or it will return the recipients separated
        /// by the character they are delimited by.
        /// </summary>
        private static string [] ParseRecipients(string recipients)
        {
            // An empty string returns null rather than an empty array, and callers test for null.
            if (recipients.Length == 0)
                return null;
    
            recipients = recipients.Replace(", ", ",").Replace("; ", ",");
            return recipients.Split(',');
        }
            
        /// <summary>
		/// Deletes an entity from the database
		/// </summary>
		/// <param name="correspondence"></param>
		/// <exception cref="ArgumentNullException">Thrown if cSupport object is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown if the identifier is null or invalid.</exception>
        public static void Delete(Correspondence correspondence)
		{
            // Validation runs before the provider is opened, and the delete is a single provider
            // call with no recipient or attachment handling here.
            ValidateEntity(correspondence, "correspondence");
            
            using(CorrespondenceProvider provider = new CorrespondenceProvider())
			{
                provider.Delete(correspondence);
			}
        }

        /// <summary>
        /// Produces what Send would email without sending or saving it: the same checks and
        /// GetProcessedCorrespondence run, and the passed instance itself is returned already
        /// modified, including any Cc additions and tag replacements.
        /// </summary>
        public static Correspondence GetPreview(Correspondence correspondence, ICorrespondenceContainer container, bool ccOthersToNotify)
        {
            if (correspondence == null)
                throw new ArgumentNullException("correspondence");

            if (correspondence.Guid == Guid.Empty)
                throw new ArgumentException("A Guid is required.", "correspondence.Guid");

            ValidateContainer(container);

            GetProcessedCorrespondence(correspondence, GetCorrespondenceContainerInfo(container), ccOthersToNotify);

			return correspondence;
        }

        /// <summary>
        /// Builds the HTML anchor used in history entries; its href calls the client-side
        /// cSupport.openCorrespondence with the Identifier. Example: Identifier 42, type Sent,
        /// attachment present gives an anchor calling cSupport.openCorrespondence(42) with the text
        /// Correspondence Sent With Attachment.
        /// </summary>
        private static string GetCorrespondenceLink(Correspondence correspondence, bool nonSystemAttachmentExists)
        {
            StringBuilder html = new StringBuilder("<a href=\"javascript:cSupport.openCorrespondence(");
			html.Append(correspondence.Identifier);
			html.Append(");\">");
			
			// Any type other than Sent is labelled Received.
			if (correspondence.Type == CorrespondenceType.Sent)
			{
				html.Append("Correspondence Sent");
                if (nonSystemAttachmentExists)
					html.Append(" With Attachment");
				html.Append("</a>");
			}
			else
			{
				html.Append("Correspondence Received");
				if (nonSystemAttachmentExists)
					html.Append(" With Attachment");
				html.Append("</a>");
				
			}
            return html.ToString();
        }

        /// <summary>
        /// Writes history for a sent correspondence on its container: first an audit entry holding
        /// the link and subject, then a correspondence history entry that also carries the body.
        /// The Customer branch writes only the audit entry.
        /// </summary>
        private static void AuditSentCorrespondence(Correspondence correspondence, CorrespondenceProvider.CorrespondenceContainerInfo containerInfo)
        {
            String html;
            bool isAttachmentExists = false;
            AttachmentCollection correspondenceAttachments;

            // Any attachment returned marks the link With Attachment; a null collection counts as
            // none.
            correspondenceAttachments = AttachmentService.GetAll(correspondence, false);

            if (correspondenceAttachments != null)
            {
                isAttachmentExists = correspondenceAttachments.Count > 0;
            }

            html = GetCorrespondenceLink(correspondence, isAttachmentExists);

			StringBuilder sb = new StringBuilder(html);
			
			// The subject is HTML-encoded before being appended to the link, and an empty subject
			// adds nothing.
			if (correspondence.Subject != "")
				sb.Append(" - " + HttpUtility.HtmlEncode(correspondence.Subject));
			
			// Every container branch follows one pattern: identifier 0 with a full load span for a
			// new row, the current time, the entry text, and the current representative as Owner.
			if (containerInfo.ContainerType == typeof(Incident))
			{
                //all parameters must be supplied.
				IncidentAuditHistory audit = new IncidentAuditHistory(0, new IncidentAuditHistoryLoadSpan(true));
				audit.CreatedDate = DateTime.Now;
				audit.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
                loadSpan.DisplayName.Load = true;
                // The owner is a representative stub whose span loads only DisplayName, built from
                // the identifier of the representative returned by CurrentRepProxyService.
                audit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
				audit.IncidentNumber = containerInfo.IncidentNumber;
				// The audit row is saved before the body is appended, so the audit entry holds
				// only the link and subject.
				IncidentAuditHistoryService.Save(audit);

                // The body is appended unchanged, and only the correspondence history entry that
                // follows receives it.
                if (correspondence.Body != "")
                    sb.Append(" <Br/><Br/> " + correspondence.Body);

                // The history entry reuses the same builder, now holding the link, subject and
                // body.
                IncidentCorrespondenceHistory correspondenceHistory = new IncidentCorrespondenceHistory(0, new IncidentCorrespondenceHistoryLoadSpan(true));
                correspondenceHistory.CreatedDate = DateTime.Now;
                correspondenceHistory.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan historyLoadSpan = new SupportRepresentativeLoadSpan(false);
                historyLoadSpan.DisplayName.Load = true;
                correspondenceHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, historyLoadSpan);
                correspondenceHistory.IncidentNumber = containerInfo.IncidentNumber;
                IncidentCorrespondenceHistoryService.Save(correspondenceHistory);
			}
			
			else if (containerInfo.ContainerType == typeof(Problem))
			{
				// Problem branch: same steps as the incident branch, keyed by WorkItemNumber as
				// ProblemNumber.
				ProblemAuditHistory audit = new ProblemAuditHistory(0, new ProblemAuditHistoryLoadSpan(true));
				audit.CreatedDate = DateTime.Now;
				audit.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
                loadSpan.DisplayName.Load = true;
                audit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
				audit.ProblemNumber = containerInfo.WorkItemNumber;
				ProblemAuditHistoryService.Save(audit);

                if (correspondence.Body != "")
                    sb.Append(" <Br/><Br/> " + correspondence.Body);
                
                ProblemCorrespondenceHistory correspondenceHistory = new ProblemCorrespondenceHistory(0, new ProblemCorrespondenceHistoryLoadSpan(true));
                correspondenceHistory.CreatedDate = DateTime.Now;
                correspondenceHistory.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan historyLoadSpan = new SupportRepresentativeLoadSpan(false);
                historyLoadSpan.DisplayName.Load = true;
                correspondenceHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, historyLoadSpan);
                correspondenceHistory.ProblemNumber = containerInfo.WorkItemNumber;
                ProblemCorrespondenceHistoryService.Save(correspondenceHistory);
			}
			
			else if (containerInfo.ContainerType == typeof(Change))
			{
				// Change branch: same steps, keyed by WorkItemNumber as ChangeNumber.
				ChangeAuditHistory audit = new ChangeAuditHistory(0, new ChangeAuditHistoryLoadSpan(true));
				audit.CreatedDate = DateTime.Now;
				audit.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
                loadSpan.DisplayName.Load = true;
                audit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
				audit.ChangeNumber = containerInfo.WorkItemNumber;
				ChangeAuditHistoryService.Save(audit);

                if (correspondence.Body != "")
                    sb.Append(" <Br/><Br/> " + correspondence.Body);
                
                ChangeCorrespondenceHistory correspondenceHistory = new ChangeCorrespondenceHistory(0, new ChangeCorrespondenceHistoryLoadSpan(true));
                correspondenceHistory.CreatedDate = DateTime.Now;
                correspondenceHistory.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan historyLoadSpan = new SupportRepresentativeLoadSpan(false);
                historyLoadSpan.DisplayName.Load = true;
                correspondenceHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, historyLoadSpan);
                correspondenceHistory.ChangeNumber = containerInfo.WorkItemNumber;
                ChangeCorrespondenceHistoryService.Save(correspondenceHistory);
			}
			
			else if (containerInfo.ContainerType == typeof(Purchase))
			{
				// Purchase branch: same steps, keyed by WorkItemNumber as PurchaseNumber.
				PurchaseAuditHistory audit = new PurchaseAuditHistory(0, new PurchaseAuditHistoryLoadSpan(true));
				audit.CreatedDate = DateTime.Now;
				audit.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
                loadSpan.DisplayName.Load = true;
                audit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
				audit.PurchaseNumber = containerInfo.WorkItemNumber;
				PurchaseAuditHistoryService.Save(audit);

                if (correspondence.Body != "")
                    sb.Append(" <Br/><Br/> " + correspondence.Body);
                
                PurchaseCorrespondenceHistory correspondenceHistory = new PurchaseCorrespondenceHistory(0, new PurchaseCorrespondenceHistoryLoadSpan(true));
                correspondenceHistory.CreatedDate = DateTime.Now;
                correspondenceHistory.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan historyLoadSpan = new SupportRepresentativeLoadSpan(false);
                historyLoadSpan.DisplayName.Load = true;
                correspondenceHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, historyLoadSpan);
                correspondenceHistory.PurchaseNumber = containerInfo.WorkItemNumber;
                PurchaseCorrespondenceHistoryService.Save(correspondenceHistory);
			}
			
			else if (containerInfo.ContainerType == typeof(ServiceContract))
			{
				// Service contract rows are linked by a ServiceContract stub from WorkItemID
				// rather than by a number.
				ServiceContractAuditHistory audit = new ServiceContractAuditHistory(0, new ServiceContractAuditHistoryLoadSpan(true));
				audit.CreatedDate = DateTime.Now;
				audit.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
                loadSpan.DisplayName.Load = true;
                audit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
				audit.ServiceContract = new ServiceContract(containerInfo.WorkItemID);
				ServiceContractAuditHistoryService.Save(audit);

                if (correspondence.Body != "")
                    sb.Append(" <Br/><Br/> " + correspondence.Body);
                
                ServiceContractCorrespondenceHistory correspondenceHistory = new ServiceContractCorrespondenceHistory(0, new ServiceContractCorrespondenceHistoryLoadSpan(true));
                correspondenceHistory.CreatedDate = DateTime.Now;
                correspondenceHistory.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan historyLoadSpan = new SupportRepresentativeLoadSpan(false);
                historyLoadSpan.DisplayName.Load = true;
                correspondenceHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, historyLoadSpan);
                correspondenceHistory.ServiceContract = new ServiceContract(containerInfo.WorkItemID);
                ServiceContractCorrespondenceHistoryService.Save(correspondenceHistory);
			}
			
			else if (containerInfo.ContainerType == typeof(Customer))
			{
				// Customer branch: the customer stub loads only DisplayName, and no correspondence
				// history entry is written, so the body is never appended here.
				CustomerAuditHistory audit = new CustomerAuditHistory(0, new CustomerAuditHistoryLoadSpan(true));
				audit.CreatedDate = DateTime.Now;
				audit.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
                loadSpan.DisplayName.Load = true;
                audit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
                CustomerLoadSpan cLoadSpan = new CustomerLoadSpan(false);
                cLoadSpan.DisplayName.Load = true;
                audit.Customer = new Customer(containerInfo.CustomerID, cLoadSpan);
				CustomerAuditHistoryService.Save(audit);
			}
            else if (containerInfo.ContainerType == typeof(ConfigurationItem))
            {
                // Configuration item rows are linked by a ConfigurationItem stub from WorkItemID
                // rather than by a number.
                ConfigurationItemAuditHistory audit = new ConfigurationItemAuditHistory(0, new ConfigurationItemAuditHistoryLoadSpan(true));
                audit.CreatedDate = DateTime.Now;
                audit.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
                loadSpan.DisplayName.Load = true;
                audit.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
                audit.ConfigurationItem = new ConfigurationItem(containerInfo.WorkItemID);
                ConfigurationItemAuditHistoryService.Save(audit);

                if (correspondence.Body != "")
                    sb.Append(" <Br/><Br/> " + correspondence.Body);

                ConfigurationItemCorrespondenceHistory correspondenceHistory = new ConfigurationItemCorrespondenceHistory(0, new ConfigurationItemCorrespondenceHistoryLoadSpan(true));
                correspondenceHistory.CreatedDate = DateTime.Now;
                correspondenceHistory.Entry = sb.ToString();
                //only the display name is being used to get a string to display in UI -- so that the whole object does not have to be loaded.
                SupportRepresentativeLoadSpan historyLoadSpan = new SupportRepresentativeLoadSpan(false);
                historyLoadSpan.DisplayName.Load = true;
                correspondenceHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, historyLoadSpan);
                correspondenceHistory.ConfigurationItem = new ConfigurationItem(containerInfo.WorkItemID);
                ConfigurationItemCorrespondenceHistoryService.Save(correspondenceHistory);
            }
        }

        /// <summary>
        /// Records an inbound correspondence on its container, taking the container itself rather
        /// than container info, so the number comes from correspondenceContainer.Number. Only
        /// incident, problem, change and purchase containers receive entries; other container types
        /// return without writing anything.
        /// </summary>
        public static void AuditReceivedCorrespondence(Correspondence correspondence, ICorrespondenceContainer correspondenceContainer, bool nonSystemAttachmentExists)
		{
            string linkHtml = GetCorrespondenceLink(correspondence, nonSystemAttachmentExists);
            StringBuilder sb = new StringBuilder(linkHtml);
            
            // The sender is HTML-encoded, so the audit text reads as the link, then From and the
            // address, then the subject.
            sb.Append(" From " + HttpUtility.HtmlEncode(correspondence.From));
            
            if (correspondence.Subject != string.Empty)
                sb.Append(" - " + HttpUtility.HtmlEncode(correspondence.Subject));

            //all parameters must be supplied.
            if (correspondenceContainer is Incident)
            {
                // Owner is a default-constructed SupportRepresentative rather than the current
                // representative used for sent mail; the incident row is built with identifier 0
                // and a full load span.
                IncidentAuditHistoryService.Save(new IncidentAuditHistory(0,  new IncidentAuditHistoryLoadSpan(true))
                    { CreatedDate = DateTime.Now, Entry = sb.ToString(), Owner = new SupportRepresentative(), IncidentNumber = correspondenceContainer.Number});
            }
            else if (correspondenceContainer is Problem)
            { 
                // Problem, change and purchase rows use the parameterless constructor instead of
                // identifier 0 with a full load span.
                ProblemAuditHistoryService.Save(new ProblemAuditHistory() { CreatedDate = DateTime.Now, Entry = sb.ToString(), Owner = new SupportRepresentative(),
                        ProblemNumber = correspondenceContainer.Number});
            }
            else if (correspondenceContainer is Change)
            {
                ChangeAuditHistoryService.Save(new ChangeAuditHistory() { CreatedDate = DateTime.Now, Entry = sb.ToString(), Owner = new SupportRepresentative(),
                        ChangeNumber = correspondenceContainer.Number});
            }
            else if (correspondenceContainer is Purchase)
            { 
                PurchaseAuditHistoryService.Save(new PurchaseAuditHistory() { CreatedDate = DateTime.Now, Entry = sb.ToString(), Owner = new SupportRepresentative(),
						PurchaseNumber = correspondenceContainer.Number});
            }
            // Appended after the audit rows are saved, so only the correspondence history rows
            // carry the body. The body is reduced to plain text by ConvertHtmlToPlainText and then
            // HTML-encoded, unlike the sent path, which appends it unchanged.
            if (correspondence.Body != string.Empty)
                sb.Append(" <Br/><Br/>" + HttpUtility.HtmlEncode(Fenvolia.Web.Html.HtmlDocument.ConvertHtmlToPlainText(correspondence.Body)));
            // A second pass over the same four container types writes the correspondence history
            // rows with the extended text.
            if (correspondenceContainer is Incident)
            {
                IncidentCorrespondenceHistoryService.Save(new IncidentCorrespondenceHistory(0, new IncidentCorrespondenceHistoryLoadSpan(true))
                    { CreatedDate = DateTime.Now, Entry = sb.ToString(), Owner = new SupportRepresentative(), IncidentNumber = correspondenceContainer.Number});
            }
            else if (correspondenceContainer is Problem)
            {
                ProblemCorrespondenceHistoryService.Save(new ProblemCorrespondenceHistory() { CreatedDate = DateTime.Now, Entry = sb.ToString(), Owner = new SupportRepresentative(),
                        ProblemNumber = correspondenceContainer.Number });
            }
            else if (correspondenceContainer is Change)
            {
                ChangeCorrespondenceHistoryService.Save(new ChangeCorrespondenceHistory() { CreatedDate = DateTime.Now, Entry = sb.ToString(), Owner = new SupportRepresentative(),
                        ChangeNumber = correspondenceContainer.Number });
            }
            else if (correspondenceContainer is Purchase)
            {
                PurchaseCorrespondenceHistoryService.Save(new PurchaseCorrespondenceHistory() { CreatedDate = DateTime.Now, Entry = sb.ToString(), Owner = new SupportRepresentative(),
						PurchaseNumber = correspondenceContainer.Number});
            }
		}

		/// <summary>
		/// Prepares a correspondence for sending in place. It sets Sent, fills an empty To, adds
		/// others to notify to Cc when both enabled and requested, then replaces template tags in
		/// Body and Subject for the container type. Send and GetPreview both call it.
		/// </summary>
		private static void GetProcessedCorrespondence(Correspondence correspondence, CorrespondenceProvider.CorrespondenceContainerInfo containerInfo, bool ccOthersToNotify)
		{
		    //record when the correspondence was sent.
		    correspondence.Sent = DateTime.Now;

		    //if the to field is empty, go grab the email address from the customer record.
            if (correspondence.To.Equals(string.Empty))
            {
                // An empty To is filled from the email address of the customer in the container
                // info, and the proxy is disposed right after.
                using (CustomerProxyService customerProxy = new CustomerProxyService())
                {
                    correspondence.To = customerProxy.GetCustomerEmailByID(containerInfo.CustomerID);
                }
            }
	        
            // Both the global OthersToNotifyEnabled setting and the caller's ccOthersToNotify flag
            // must be true; otherwise Cc is left as it came.
            if (SysConfig.Global.OthersToNotifyEnabled)
	        {
		        if (ccOthersToNotify)
		        {
			        // The two spans load only EmailAddress, the one field the Cc merge reads.
			        CustomerLoadSpan tempCustomerLoadSpan = new CustomerLoadSpan(false);
			        tempCustomerLoadSpan.EmailAddress.Load = true;

			        SupportRepresentativeLoadSpan tempSupportRepLoadSpan = new SupportRepresentativeLoadSpan(false);
			        tempSupportRepLoadSpan.EmailAddress.Load = true;

			        // Both collections stay null for a ServiceContract container, so the merge
			        // loops below are skipped.
			        CustomerCollection customersToNotify = null;
			        SupportRepresentativeCollection supportRepsToNotify = null;

			        if (containerInfo.ContainerType == typeof(Incident))
			        {
				        IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
				        loadSpan.Customer.Company.Load = true;
			            loadSpan.Category.Parent.Load = true;
						
                        // The incident is loaded with its customer's company and its category's
                        // parent, and the others-to-notify lookups receive this loaded incident.
                        Incident incident = IncidentService.Get(containerInfo.IncidentID, loadSpan);

				        customersToNotify = CustomerCollectionService.GetAllOthersToNotify(incident, tempCustomerLoadSpan);
				        supportRepsToNotify = SupportRepresentativeCollectionService.GetAllOthersToNotify(incident, tempSupportRepLoadSpan);
			        }
                    else if (containerInfo.ContainerType == typeof(Problem))
                    {
						//load the number, so the problemnumber can be saved in the historylog.
                        ProblemLoadSpan loadSpan = new ProblemLoadSpan(false);
						// Only the number is loaded for problems, changes and purchases before
						// they go to the lookups.
						loadSpan.Number.Load = true;

                        Problem problem = ProblemService.Get(containerInfo.WorkItemID, loadSpan);

                        customersToNotify = CustomerCollectionService.GetAllOthersToNotify(problem, tempCustomerLoadSpan);
                        supportRepsToNotify = SupportRepresentativeCollectionService.GetAllOthersToNotify(problem, tempSupportRepLoadSpan);
                    }
                    else if (containerInfo.ContainerType == typeof(Change))
                    {
						//load the number, so the changenumber can be saved in the historylog.
                        ChangeLoadSpan loadSpan = new ChangeLoadSpan(false);
						loadSpan.Number.Load = true;

                        Change change = ChangeService.Get(containerInfo.WorkItemID, loadSpan);

                        customersToNotify = CustomerCollectionService.GetAllOthersToNotify(change, tempCustomerLoadSpan);
                        supportRepsToNotify = SupportRepresentativeCollectionService.GetAllOthersToNotify(change, tempSupportRepLoadSpan);
                    }
                    else if (containerInfo.ContainerType == typeof(Purchase))
                    {
						//load the number, so the purchasenumber can be saved in the historylog.
                        PurchaseLoadSpan loadSpan = new PurchaseLoadSpan(false);
						loadSpan.Number.Load = true;

                        Purchase purchase = PurchaseService.Get(containerInfo.WorkItemID, loadSpan);

                        customersToNotify = CustomerCollectionService.GetAllOthersToNotify(purchase, tempCustomerLoadSpan);
                        supportRepsToNotify = SupportRepresentativeCollectionService.GetAllOthersToNotify(purchase, tempSupportRepLoadSpan);
                    }
                    else if (containerInfo.ContainerType == typeof(ConfigurationItem))
                    {
                        // A configuration item is loaded with an empty span and passed straight to
                        // the lookups.
                        ConfigurationItemLoadSpan loadSpan = new ConfigurationItemLoadSpan(false);
                        ConfigurationItem configurationItem = ConfigurationItemService.Get(containerInfo.WorkItemID, loadSpan);

                        customersToNotify = CustomerCollectionService.GetAllOthersToNotify(configurationItem, tempCustomerLoadSpan);
                        supportRepsToNotify = SupportRepresentativeCollectionService.GetAllOthersToNotify(configurationItem, tempSupportRepLoadSpan);
                    }
			        else if (containerInfo.ContainerType == typeof(Customer))
			        {
				        CustomerLoadSpan loadSpan = new CustomerLoadSpan(false);
				        loadSpan.Company.Load = true;
				        loadSpan.Companies.Load = true;

				        // The customer is loaded with its company and its list of companies.
				        Customer customer = CustomerService.Get(containerInfo.CustomerID, loadSpan);

				        // With multi-level companies, the customer's own lists are combined with
				        // those of every company in customer.Companies; otherwise
				        // GetAllOthersToNotify is called on the customer alone.
				        if (SysConfig.Global.UseMultiLevelCompanies)
				        {
					        customersToNotify = CustomerCollectionService.GetOthersToNotify(customer, tempCustomerLoadSpan);
					        supportRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(customer, tempSupportRepLoadSpan);

                            foreach (Company company in customer.Companies)
                            {
                                // Each company's customers and representatives are merged into the
                                // collections started from the customer.
                                customersToNotify.Merge(CustomerCollectionService.GetOthersToNotify(company, tempCustomerLoadSpan));
                                supportRepsToNotify.Merge(SupportRepresentativeCollectionService.GetOthersToNotify(company, tempSupportRepLoadSpan));
                            }
				        }
				        else
				        {
					        supportRepsToNotify = SupportRepresentativeCollectionService.GetAllOthersToNotify(customer, tempSupportRepLoadSpan);
					        customersToNotify = CustomerCollectionService.GetAllOthersToNotify(customer, tempCustomerLoadSpan);
				        }
			        }

			        //This should not be needed for ServiceContract as the Cc/(list grabbed) is already populated in ServiceContact CreateWizard.
				
			        if (customersToNotify != null)
			        {
			            foreach (Customer customer in customersToNotify)
			            {
                            //if the email is already there, don't add it to the Cc.
                            if (correspondence.Cc.ToLower().IndexOf(customer.EmailAddress.ToLower()) == -1)
                            {
                                // The separator goes in only when Cc already has text, so an empty
                                // Cc never starts with a comma.
                                if (correspondence.Cc.Length > 0)
                                    correspondence.Cc += ", ";
                                correspondence.Cc += customer.EmailAddress;
                            }
			            }
			        }
				
			        if (supportRepsToNotify != null)
			        {
			            // Representatives are merged after customers with the same duplicate test,
			            // so an address already added for a customer is not repeated.
			            foreach(SupportRepresentative supportRep in supportRepsToNotify)
			            {
                            if (correspondence.Cc.ToLower().IndexOf(supportRep.EmailAddress.ToLower()) == -1)
                            {
                                if (correspondence.Cc.Length > 0)
                                    correspondence.Cc += ", ";
                                correspondence.Cc += supportRep.EmailAddress;
                            }
			            }
			        }
		        }
	        }
				
            // Tag replacement runs last, after To and Cc are final. Problems, changes, purchases,
            // service contracts and configuration items are passed as stubs built from WorkItemID;
            // Incident and Customer containers reach the last branch, which passes IncidentNumber,
            // CustomerID and IncidentID.
            using (CorrespondenceProxyService client = new CorrespondenceProxyService())
            {
                if (containerInfo.ContainerType == typeof(Problem))
                {
                    // Body and Subject are replaced separately, each with its own stub of the same
                    // work item.
                    correspondence.Body = client.ReplaceTagsWithValues(new Problem(containerInfo.WorkItemID), correspondence.Body);
                    correspondence.Subject = client.ReplaceTagsWithValues(new Problem(containerInfo.WorkItemID), correspondence.Subject);
                }
                else if (containerInfo.ContainerType == typeof(Change))
                {
                    correspondence.Body = client.ReplaceTagsWithValues(new Change(containerInfo.WorkItemID), correspondence.Body);
                    correspondence.Subject = client.ReplaceTagsWithValues(new Change(containerInfo.WorkItemID), correspondence.Subject);
                }
                else if (containerInfo.ContainerType == typeof(Purchase))
                {
                    correspondence.Body = client.ReplaceTagsWithValues(new Purchase(containerInfo.WorkItemID), correspondence.Body);
                    correspondence.Subject = client.ReplaceTagsWithValues(new Purchase(containerInfo.WorkItemID), correspondence.Subject);
                }
                else if (containerInfo.ContainerType == typeof(ServiceContract))
                {
                    correspondence.Body = client.ReplaceTagsWithValues(new ServiceContract(containerInfo.WorkItemID), correspondence.Body);
                    correspondence.Subject = client.ReplaceTagsWithValues(new ServiceContract(containerInfo.WorkItemID), correspondence.Subject);
                }
                else if (containerInfo.ContainerType == typeof(ConfigurationItem))
                {
                    correspondence.Body = client.ReplaceTagsWithValues(new ConfigurationItem(containerInfo.WorkItemID), correspondence.Body);
                    correspondence.Subject = client.ReplaceTagsWithValues(new ConfigurationItem(containerInfo.WorkItemID), correspondence.Subject);
                }
                else
                {
                    // The identifier-based overload receives the same three container values for
                    // both Body and Subject.
                    correspondence.Body = client.ReplaceTagsWithValues(correspondence.Body, containerInfo.IncidentNumber, containerInfo.CustomerID, containerInfo.IncidentID);
                    correspondence.Subject = client.ReplaceTagsWithValues(correspondence.Subject, containerInfo.IncidentNumber, containerInfo.CustomerID, containerInfo.IncidentID);
                }
            }
        }

		
        /// <summary>
        /// Returning from inside the using still disposes the provider after the info is read.
        /// </summary>
        private static CorrespondenceProvider.CorrespondenceContainerInfo GetCorrespondenceContainerInfo(ICorrespondenceContainer container)
        {
            using (CorrespondenceProvider provider = new CorrespondenceProvider())
            {
                return provider.GetCorrespondenceContainerInfo(container);
            }
        }

        /// <summary>
        /// Runs before container info is requested in Send, Save and GetPreview.
        /// </summary>
        private static void ValidateContainer(ICorrespondenceContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            // GetType compares the exact runtime type, so an instance of a class derived from one
            // of the seven types throws NotSupportedException.
            Type type = container.GetType();
            if (type != typeof(Customer) && type != typeof(Incident) && type != typeof(Problem) && type != typeof(Change) &&
                type != typeof(Purchase) && type != typeof(ServiceContract) && type != typeof(ConfigurationItem))
                throw new NotSupportedException("The supplied container type is not supported.");

            // An identifier of 0 or below throws, so container info is never requested for it.
            if (container.Identifier <= 0)
                throw new ArgumentOutOfRangeException("An identifier cannot be less than or equal to zero.", "Identifier");
        }
	}
}
