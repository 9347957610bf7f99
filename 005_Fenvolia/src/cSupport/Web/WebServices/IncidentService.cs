/*
 * Exposes incident operations for the end user desktop as web methods: creating incidents for new
 * or known customers or from a problem, reading lists and histories, handling attachments,
 * applying templates, sending customer updates to the assigned rep and recording approval actions.
 * The creation methods build an Incident entity field by field and apply defaults in a fixed
 * order: end user desktop settings, then the priority mapping, then the caller's priority, then
 * any template, then routing. After that they save the incident together with its audit history
 * and notifications. The read methods fetch domain entities with a narrow load span and cast each
 * one into a web service entity before returning it. No state is shared between calls apart from
 * the components container and the ambient transaction that TransactionManager holds while a save
 * is in progress.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.Services;
using System.Security;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Web;
using Fenvolia.Util;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Email = Fenvolia.cSupport.DomainObjects.Email;
using Fenvolia.cSupport.Utilities;


namespace Fenvolia.cSupport.Web.WebServices
{
    /// <summary>
    /// Exposes incident operations for the end user desktop.
    /// </summary>
    [WebService(Namespace = "http://webservices.helpdesk.example")]
    public class IncidentService : System.Web.Services.WebService
    {
        #region Members

        /// <summary>
        /// Container released by Dispose when it is set; the empty InitializeComponent never fills
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor only runs InitializeComponent, so a new service instance holds no other
        /// state.
        /// </summary>
        public IncidentService()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose and only when it exists, so
        /// a finalizer-driven call does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
        }

		/// <summary>
		/// Generates a unique ticket number.
		/// </summary>
		/// <returns></returns>
		[WebMethod(Description = "Generates a unique Incident number.")]
		public string GenerateIncidentNumber()
		{
			// The number comes from UniqueNumberGenerator; callers pass it back later as
			// incidentNumber to the save methods, and every history entry is keyed by that number.
			return UniqueNumberGenerator.GetUniqueNumber();
		}

		/// <summary>
		/// Save a new incident to the database based on the passed
		/// in criteria.
		/// </summary>
		/// <param name="incidentNumber"></param>
		/// <param name="incidentAltNumber"></param>
		/// <param name="categories"></param>
		/// <param name="idCustomer"></param>
		/// <param name="issueDescription"></param>
		/// <param name="shortDescription"></param>
		/// <param name="idTemplate"></param>
		/// <param name="customerFirstName"></param>
		/// <param name="customerLastName"></param>
		/// <param name="eudURL"></param>
		/// <param name="idLocation"></param>
		/// <param name="idPriority"></param>
		/// <param name="assetId"></param>
		/// <param name="serviceContractId"></param>
		/// <param name="isCourtesyTicket"></param>
		/// <param name="configurationItems"></param>
		/// <param name="multiCompanyId"></param>
		/// <returns>The identifier of the saved incident.</returns>
		[WebMethod(Description = "Save a new or existing an incident.")]
		public int SaveIncidentForCustomer(
			string incidentNumber,
			string incidentAltNumber,
			int[] categories,
			int idCustomer,
			string issueDescription,
			string shortDescription,
			int idTemplate,
			string customerFirstName,
			string customerLastName,
			string eudURL,
			int idLocation,
			int idPriority,
			int assetId,
			int serviceContractId,
			bool isCourtesyTicket,
			int[] configurationItems,
			int multiCompanyId)
		{
			// The system-created audit entry is filled in below and written inside the transaction
			// together with the incident.
			HistoryEntryData publicEntry = null;

			// The end user desktop found for the caller's URL supplies the default status,
			// priority, mapping, routing method and default owners, so every later step depends on
			// it being found.
			DomainObjects.EndUserDesktop endUserDesktop = EndUserDesktopService.FindByURL(eudURL);

			// The status span loads only Label and Type, which is all the audit text below reads
			// from the status.
			IncidentStatusLoadSpan statusSpan = new IncidentStatusLoadSpan(false);
			statusSpan.Label.Load = true;
			statusSpan.Type.Load = true;

			// The mapping span loads Impact, Urgency and Priority because all three are copied
			// onto the incident when mapping is enabled.
			UrgencyImpactMappingLoadSpan mappingSpan = new UrgencyImpactMappingLoadSpan(false);
			mappingSpan.Impact.Load = true;
			mappingSpan.Urgency.Load = true;
			mappingSpan.Priority.Load = true;
			// The mapping is read whether or not mapping is enabled, but it is used only inside
			// the MappingEnabled branch further down.
			UrgencyImpactMapping incidentMapping = UrgencyImpactMappingService.Get(endUserDesktop.Incident.DefaultIncidentMappingID, mappingSpan);

			// The new incident is filled field by field below. Later steps overwrite earlier ones,
			// so the order of assignments decides which value wins.
			Incident incident = new Incident();

			incident.Guid = Guid.NewGuid();
			// Author and ModifiedBy are fresh, unsaved representatives, because the submitter is a
			// customer rather than a rep.
			incident.Author = new SupportRepresentative();
			incident.ModifiedBy = new SupportRepresentative();
			incident.Status = IncidentStatusService.Get(endUserDesktop.Incident.DefaultIncidentStatus, statusSpan);
			incident.Source = IncidentSource.EndUserDesktop;
			// Turns line breaks into HTML: a newline followed by a space first loses the space,
			// then each newline becomes a break tag followed by CRLF. For example, "a\n b" becomes
			// "a<br />\r\nb".
			incident.IssueDescription = issueDescription.Replace("\n ", "\n")
				.Replace("\n", "<br />\r\n");

			// The short description is stored only when the feature is on; otherwise the caller's
			// value is dropped.
			if (SysConfig.Incident.Features.ShortDescriptionEnabled)
			{
				incident.ShortDescription = shortDescription;
			}

			incident.IssueResolution = String.Empty;
			// This is the first priority default. The mapping, an explicit idPriority and a
			// template can each replace it later, in that order.
			incident.Priority = (IncidentPriority)endUserDesktop.Incident.DefaultIncidentPriority;
			// A single timestamp feeds the created, last escalation and modified dates, and the
			// audit entries below reuse it.
			incident.CreatedDate = DateTime.Now;
			incident.LastEscalationDate = incident.CreatedDate;
			incident.ModifiedDate = incident.CreatedDate;
			incident.Number = incidentNumber;
			incident.Customer = new Customer(idCustomer);
			// Marks the customer's company display name for loading before the company is read
			// just below.
			incident.Customer.LoadSpan.Company.DisplayName.Load = true;

			// A positive multiCompanyId overrides the customer's own company. For example, 7 gives
			// company 7, while 0 or -1 falls back to the customer's company identifier.
			var companyId = multiCompanyId > 0
				? multiCompanyId
				: incident.Customer.Company.Identifier;

			incident.Company = new Company(companyId);

			// The contract span asks for the fields the contract update inside the transaction
			// reads and writes: type, duration count type, used count, modified data and Guid.
			var serviceContractSpan = new ServiceContractLoadSpan();
			serviceContractSpan.DurationCountType.Load = true;
			serviceContractSpan.ContractType.Load = true;
			serviceContractSpan.UsedCount.Load = true;
			serviceContractSpan.ModifiedBy.Load = true;
			serviceContractSpan.ModifiedDate.Load = true;
			serviceContractSpan.Guid.Load = true;
		    incident.ServiceContract = new ServiceContract(serviceContractId, serviceContractSpan);
            // The contract name is marked for loading as well; it is read when the contract link
            // is built for the audit history.
            incident.ServiceContract.LoadSpan.Name.Load = true;
			incident.IsCourtesyTicket = isCourtesyTicket;
			// The caller's alternate number is kept unless the custom number configuration both is
			// enabled and auto-generates, in which case a generated number replaces it.
			incident.CustomNumber = incidentAltNumber;

            // Reads the custom number configuration stored under identifier 1 with a full load
            // span.
            IncidentCustomNumberConfig config = IncidentCustomNumberConfigService.Get(1, new IncidentCustomNumberConfigLoadSpan(true));

		    if (config.Enable && config.AutoGenerate)
		    {
                incident.CustomNumber = IncidentCustomNumberConfigService.GetIncidentCustomNumber();
		    }

			//Make sure to eager fetch population when we retrieve the EffectiveSLA for future logic
			incident.LoadSpan.EffectiveSla.LoadAllProperties();
			// These flags mark SLA, escalation, routing and timeline properties for loading
			// alongside the incident, as later logic depends on them.
			incident.LoadSpan.SlaClosureNotificationStatus.Load = true;
			incident.LoadSpan.MissedEmergencyEscalationsCount.Load = true;
			incident.LoadSpan.EffectiveSla.Name.Load = true;
			incident.LoadSpan.AutoRouteLevel.Load = true;
			incident.LoadSpan.CurrentSlaMatrix.Load = true; //for (possibly) routing
			incident.LoadSpan.PreviousAssignee.Load = true; //For refreshing EscalationRoutingQueue when setting Assignee.

			// Marks the assignee, category, priority and status timeline events for loading too.
			incident.LoadSpan.AssigneeTimelineEvents.Load = true;
			incident.LoadSpan.CategoryTimelineEvents.Load = true;
			incident.LoadSpan.PriorityTimelineEvents.Load = true;
			incident.LoadSpan.StatusTimelineEvents.Load = true;


			// Only the last element of categories becomes the incident category. A null or empty
			// array leaves the category unset.
			if (categories != null && categories.Length > 0)
			{
				incident.Category = new Category(categories[categories.Length - 1]);
			}
			// With mapping enabled, the EUD default mapping replaces the default priority and also
			// sets impact and urgency.
			if (SysConfig.Incident.Features.MappingEnabled)
			{
				incident.Priority = incidentMapping.Priority;
				incident.Impact = new Impact(incidentMapping.Impact.Identifier);
				incident.Urgency = new Urgency(incidentMapping.Urgency.Identifier);
			}
			// Any value other than -1 is cast straight to IncidentPriority and overrides both the
			// EUD default and the mapping priority.
			if (idPriority != -1)
			{
				incident.Priority = (IncidentPriority)idPriority;
			}
			// A template is applied after the caller's priority, so a template that is found
			// replaces status, priority and possibly category, mapping and assignee set above.
			if (idTemplate > 0)
			{
				incident.Template = new IncidentTemplate(idTemplate);
				SetValuesFromTemplate(incident, idTemplate);
			}
			// Only a positive assetId links an asset; 0 or a negative value links none.
			if (assetId > 0)
			{
				incident.Assets.Add(new Asset(assetId));
			}
			// configurationItems has to be a non-null array here, since its Length is read
			// directly. An empty array links nothing.
			if (configurationItems.Length > 0)
			{
				var configItemLoadSpan = new ConfigurationItemLoadSpan(false);
				configItemLoadSpan.Name.Load = true;

				// Each identifier becomes a ConfigurationItem that loads only its Name. Duplicate
				// identifiers are added once per occurrence.
				foreach (int id in configurationItems)
				{
					incident.AssociatedConfigurationItems.Add(new ConfigurationItem(id, configItemLoadSpan));
				}
			}


			// EUD routing runs only while no assignee is set. A template applied above normally
			// sets one, and then routing is skipped.
			if (incident.Assignee.IsNew)
			{
				SetIncidentAssignee(incident, categories, endUserDesktop, idCustomer, idLocation);
			}

			// The system follow-up default fills the date only when it is still DateTime.MinValue.
			// For example, with Days = 3 it becomes three days from now, keeping the current time
			// of day.
			if (incident.FollowupDate == DateTime.MinValue &&
				SysConfig.Incident.Followup.Enabled &&
				SysConfig.Incident.Followup.Days > 0)
			{
				incident.FollowupDate = DateTime.Now.AddDays(SysConfig.Incident.Followup.Days);
			}

			// Only save customer name if it was changed from they way
			// incident was retrieved from the database.
			string customer = String.Concat(customerFirstName, " ", customerLastName);

			#region IsSystemCreated AuditHistory

			//---------------------
			// Is System Created
			//---------------------

			publicEntry = new HistoryEntryData();

			// The system-created entry takes the incident's created date and number, so it lines
			// up with the incident it describes.
			publicEntry.DateCreated = incident.CreatedDate;
			publicEntry.IncidentNumber = incident.Number;


			//set the audit message to new ticket
			string statusEntry = incident.Status.Label;
			// The type name is appended only when the label differs from it. A label "Waiting"
			// with type Open gives "Waiting (Open)", while a label "open" with type Open stays
			// "open".
			if (incident.Status.Label.ToLower().Trim() != incident.Status.Type.ToString().ToLower())
			{
				statusEntry = String.Concat(statusEntry, " (", incident.Status.Type, ")");
			}
			// The system-created entry records the creation source, the final priority and the
			// status text built above.
			publicEntry.Entry = String.Format("- New incident created. <b>From:</b> End User Desktop." +
				"\r\n- Set Priority <b>To:</b> {0}" +
				"\r\n- Set Status <b>To:</b> {1}",
				incident.Priority.ToString(),
				statusEntry);


			#endregion

			#region IsCustomerViewable AuditHistory

			//---------------------
			// Is Customer Viewable
			//---------------------

			HistoryEntryData customerEntry = new HistoryEntryData();

			// The customer-viewable entry copies the date and number from the system entry but
			// records only a plain creation line.
			customerEntry.DateCreated = publicEntry.DateCreated;
			customerEntry.IncidentNumber = publicEntry.IncidentNumber;

			//set the audit message to new ticket
			customerEntry.Entry = String.Format(
				"- New incident created.");

			//set the audit message to Customer Name
			if (((customerFirstName != null) && (customerFirstName.Length > 0)) ||
				((customerLastName != null) && (customerLastName.Length > 0)))
			{
				//add the Customer Name to the database update
				customer = customerFirstName;

				// The name is the first name, plus a space and the last name when a last name is
				// present. It is HTML-encoded before it goes into the system entry.
				if ((customerLastName != null) && (customerLastName.Length > 0))
				{
					customer += " " + customerLastName;
				}

				// Only the system-created entry records the customer name; the customer-viewable
				// entry does not include it.
				publicEntry.Entry +=
					String.Format("\r\n- Set Customer <b>To:</b> {0}",
					HttpUtility.HtmlEncode(customer));
			}

		    #endregion

            // Everything from here to Commit runs in one transaction, so a failure in the incident
            // save, history, notification or contract update rolls all of them back.
            try
            {
                // The transaction begins right before the incident save, and the steps after it
                // use the Identifier that the save assigns.
                TransactionManager.BeginTransaction();

                //add the incident to the database
                Fenvolia.cSupport.Services.IncidentService.Save(incident);

				#region Save History

				if (publicEntry != null)
				{
					// Each history entry is written through its own proxy instance, which is
					// disposed right after its single call.
					using (HistoryProxyService proxy = new HistoryProxyService())
					{
						proxy.SaveEntryToHistory(HistoryTypes.IncidentAudit, publicEntry);
					}
				}
				if (customerEntry != null)
				{
					using (HistoryProxyService proxy = new HistoryProxyService())
					{
						proxy.SaveEntryToHistory(HistoryTypes.IncidentAudit, customerEntry);
					}
				}

				#endregion

                // Queues the new-ticket-through-EUD notification for the saved incident inside the
                // same transaction.
                using (IncidentNotificationProxyService proxy = new IncidentNotificationProxyService())
                {
                    proxy.AddNotification(IncidentNotifcationEvent.NewTicketSubmittedThroughEUD, incident);
                }

				//update the service contract used count
				if (incident.ServiceContract.IsNew == false && incident.IsCourtesyTicket == false)
				{
					//Fixed Date/Used Time Notification
					if (incident.ServiceContract.ContractType != -1 &&
						incident.ServiceContract.ContractType != 0 &&
						(incident.ServiceContract.DurationCountType & 2) > 0)
					{
						// A contract notification is built only when the contract type is neither
						// -1 nor 0 and DurationCountType has bit value 2 set.
						ServiceContractNotification notify = new ServiceContractNotification();

						notify.Author = new SupportRepresentative();
						notify.DateCreated = DateTime.Now;
						notify.InitiatingSupportRep = new SupportRepresentative();
						notify.ServiceContract = new ServiceContract(incident.ServiceContract.Identifier);
						notify.ServiceContractEvent = ServiceContractNotificationEvent.DecrementContract;
						// The message pairs the entity type name with the new incident identifier,
						// for example "Incident:42".
						notify.Message = String.Format("{0}:{1}", EntityTypes.Incident.ToString(), incident.Identifier);

						// A fresh contract entity is loaded with the same span, so UsedCount is
						// incremented from its stored value. For example, 4 becomes 5.
						var sc = new ServiceContract(incident.ServiceContract.Identifier, incident.ServiceContract.LoadSpan);
						sc.UsedCount += 1;
						sc.ModifiedDate = DateTime.Now; //Needed so the Guid saved in notification does not become static
						sc.ModifiedBy = new SupportRepresentative();
						// The notification keeps the contract Guid as it stands before the
						// contract save below.
						notify.Guid = sc.Guid;
						ServiceContractService.Save(sc);
						// The incident's contract reference is swapped for the updated entity, so
						// the audit link below is built from it.
						incident.ServiceContract = sc;
						
						ServiceContractNotificationService.Save(notify);
					}
						

					/* Incident History */

					IncidentAuditHistory iah = new IncidentAuditHistory();

					iah.IncidentNumber = incident.Number;
					iah.CreatedDate = DateTime.Now;
					// This incident history line and the contract history entry below are written
					// for any existing contract on a non-courtesy ticket, whether or not a
					// notification was sent.
					iah.Entry = String.Format("- Applied against Service Contract: {0}.", ServiceContractService.GetServiceContractLink(incident.ServiceContract));

					IncidentAuditHistoryService.Save(iah);

					/* Service Contract Audit History. */

					ServiceContractAuditHistory scah = new ServiceContractAuditHistory();

					scah.CreatedDate = DateTime.Now;
					scah.Entry = String.Format("- Service Contract applied to Incident {0}.", Fenvolia.cSupport.Services.IncidentService.GetIncidentLink(incident));
					// The contract audit entry is owned by a representative with identifier 0.
					scah.Owner = new SupportRepresentative(0);
					scah.ServiceContract = new ServiceContract(incident.ServiceContract.Identifier);

					ServiceContractAuditHistoryService.Save(scah);
				}

                // Commits only after the contract updates, so the incident and all of its side
                // records become visible together.
                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception exc)
            {
                // Rolls back only while a transaction is still active, then rethrows so the web
                // method fails with the original exception.
                if (TransactionManager.InTransaction) TransactionManager.ActiveTransaction.Rollback(exc);
                throw;
            }

            // Returns the identifier assigned by the save inside the transaction.
            return incident.Identifier;
        }

		/// <summary>
		/// Save a new incident to the database based on the passed
		/// in criteria.
		/// </summary>
		/// <param name="incidentNumber"></param>
		/// <param name="incidentAltNumber"></param>
		/// <param name="selectedCategories"></param>
		/// <param name="fName"></param>
		/// <param name="lName"></param>
		/// <param name="company"></param>
		/// <param name="location"></param>
		/// <param name="phone"></param>
		/// <param name="email"></param>
		/// <param name="issueDescription"></param>
		/// <param name="shortDescription"></param>
		/// <param name="idTemplate"></param>
		/// <param name="eudURL"></param>
		/// <param name="idLocation"></param>
		/// <param name="idPriority"></param>
		/// <param name="assetId"></param>
		/// <param name="serviceContractId"></param>
		/// <param name="isCourtesyTicket"></param>
		/// <param name="configurationItems"></param>
		/// <param name="multiCompanyId"></param>
		/// <returns>The identifier of the saved incident.</returns>
		[WebMethod(Description = "Save a new or existing an incident.")]
		public int SaveIncident(
			string incidentNumber,
			string incidentAltNumber,
			int[] selectedCategories,
			string fName,
			string lName,
			string company,
			string location,
			string phone,
			string email,
			string issueDescription,
			string shortDescription,
			int idTemplate,
			string eudURL,
			int idLocation,
			int idPriority,
			int assetId,
			int serviceContractId,
			bool isCourtesyTicket,
			int[] configurationItems,
			int multiCompanyId)
		{
			// Builds an unsaved customer from the caller's details; it is used only to look up or
			// obtain a customer identifier.
			Customer customer = new Customer();
			Company cmp = new Company();
			int customerId = 0;

			customer.FirstName = fName;
			customer.LastName = lName;
			customer.Location = location;
			customer.Phone = phone;
			customer.EmailAddress = email;
			customer.ApprovedToAccessEUD = true;
			customer.Source = CustomerSource.EndUserDesktop;

			//Get all the customer list for this person email and name
			cmp.Name = company;
			// The company is passed by name only, on a new unsaved Company.
			customer.Company = cmp;

			// GetCustomerByFirstLastEmail resolves the details to a customer, and only its
			// Identifier is kept.
			customerId = Fenvolia.cSupport.Services.CustomerService.GetCustomerByFirstLastEmail(customer, true, true).Identifier;

			// Delegates everything else to SaveIncidentForCustomer, passing the given first and
			// last names for the audit entry.
			return SaveIncidentForCustomer(incidentNumber,
				incidentAltNumber, 
				selectedCategories,
				customerId,
				issueDescription, 
				shortDescription,
				idTemplate, 
				fName, 
				lName, 
				eudURL, 
				idLocation, 
				idPriority, 
				assetId, 
				serviceContractId, 
				isCourtesyTicket,
				 configurationItems,
				multiCompanyId);
		}

		/// <summary>
		/// Retrieves a collection of all the customers whose tickets may be viewed
		/// by the specified customer.
		/// </summary>
		/// <param name="currentUserIdentifier">The identifier of the customer who will be viewing the incidents
		/// and therefore determine the viewable customers.</param>
		/// <param name="eudIdentifier">The identifier of the EUD in which the incident resides.</param>
		/// <returns></returns>
		[WebMethod(Description = "Retrieves a collection of all customers whose tickets may be viewed by the specified customer.")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection GetCustomersWithIncidents(int currentUserIdentifier, int eudIdentifier)
		{
			// Queries the customers with incident work items on this EUD that the current user may
			// see.
			Fenvolia.cSupport.Entities.Collections.CustomerCollection collection = null;
			collection = CustomerCollectionService.GetCustomersWithEudWorkItems(eudIdentifier, currentUserIdentifier, EntityTypes.Incident);

			// Convert the entity collection to web service entities.
			Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection returnVal = new Fenvolia.cSupport.WebServices.Entities.Collections.CustomerCollection();
			// Each domain customer is cast to the web service Customer type before it goes into
			// the returned collection.
			foreach (Customer c in collection)
			{
				returnVal.Add((Fenvolia.cSupport.WebServices.Entities.Customer)c);
			}
			return returnVal;
		}

		[WebMethod(Description = "Retrieves a collection of incidents.")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCollection GetIncidentsForEud(int eudIdentifier, EntityQuery query)
		{
			// Ensure that we get all collections.

			Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan span = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan();
			// The span loads only the columns the list view shows: date, number, status labels,
			// customer name and description.
			span.CreatedDate.Load = true;
			span.Number.Load = true;
			span.Status.Label.Load = true;
			span.Status.LabelOnEud.Load = true;
			span.Customer.DisplayName.Load = true;
			span.IssueDescription.Load = true;

			Fenvolia.cSupport.Entities.Collections.IncidentCollection collection = null;
			// Filtering and paging come from the caller's query object together with the EUD
			// identifier.
			collection = IncidentCollectionService.GetIncidentsForEud(eudIdentifier, query, span);

			string description = null;

			// Convert the entity collection to web service entities.
			Fenvolia.cSupport.WebServices.Entities.Incident webService = null;
			Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCollection returnVal = new Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCollection();
			foreach (Incident item in collection)
			{
				// Converts the entity first, then rewrites the description on the web entity, so
				// the domain entity keeps its full text.
				webService = (Fenvolia.cSupport.WebServices.Entities.Incident)item;
				// Since issue description can get large for the list view, we'll trim it

				description = HtmlUtility.RemoveHtmlFromText(webService.IssueDescription, Server);

				// After the HTML is stripped, text longer than 500 characters is cut to its first
				// 499. A 600-character description comes back as 499 characters.
				if (description.Length > 500)
					description = description.Remove(499);

				webService.IssueDescription = description;

				returnVal.Add(webService);
			}
			return returnVal;
		}

		[WebMethod(Description = "Retrieves a count of incidents.")]
		public int GetIncidentsForEudCount(int eudIdentifier, EntityQuery query)
		{
			// Counts with the same EUD identifier and query as GetIncidentsForEud, so the two
			// results can be paired for paging.
			return IncidentCollectionService.GetIncidentsForEudCount(eudIdentifier, query);
		}

		[WebMethod(Description = "Retrieves a collection of incidents requiring a customers approval")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCollection GetIncidentsRequiringCustomerApproval(int customerId)
		{
			// A zero or negative customer identifier returns an empty collection without querying.
			if (customerId <= 0)
				return new Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCollection();

			// The span loads only number, created date and issue description for each pending
			// incident.
			IncidentLoadSpan span = new IncidentLoadSpan(false);
			span.Number.Load = true;
			span.CreatedDate.Load = true;
			span.IssueDescription.Load = true;                       

			Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCollection retVal = new Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCollection();
			Fenvolia.cSupport.Entities.Collections.IncidentCollection collection = IncidentCollectionService.GetIncidentsRequiringCustomerApproval(span, customerId);

			foreach (Incident item in collection)
			{
				retVal.Add((Fenvolia.cSupport.WebServices.Entities.Incident)item);
			}
			return retVal;
		}

		/// <summary>
		/// Saves a new attachment for the specified incident.
		/// </summary>
		/// <param name="incidentNumber">The number of the incident to which the attachment is related.</param>
		/// <param name="fileName"></param>
		/// <param name="fileType"></param>
		/// <param name="bytes">The data containing the attachment file.</param>
		/// <returns>The identifier of the saved attachment</returns>
		[WebMethod(Description = "Saves a new attachment for the specified incident.")]
		public int SaveIncidentAttachment(string incidentNumber,
			string fileName,
			string fileType,
			byte[] bytes)
		{
			// Wraps the uploaded bytes with their name and type for the proxy save.
			IncidentAttachmentData data = new IncidentAttachmentData();

			int id = 0;

			data.FileName = fileName;
			// The size is taken from the byte array length, so bytes has to be non-null.
			data.FileSize = bytes.Length;
			data.FileType = fileType;
			data.FileData = bytes;

			using (IncidentProxyService proxy = new IncidentProxyService())
			{
				// The proxy attaches the file to the incident by number and returns the identifier
				// of the new attachment.
				id = proxy.SaveAttachmentForIncident(incidentNumber, data);
			}

			return id;
		}

		/// <summary>
		/// Removes an attachment for the specified incident.
		/// </summary>
		/// <param name="identifier">The identifier of the attachment to be deleted.</param>
		[WebMethod(Description = "Removes an attachment for the specified incident.")]
		public void DeleteIncidentAttachment(int identifier)
		{
			using (IncidentProxyService proxy = new IncidentProxyService())
			{
				// Deletes by attachment identifier alone; no incident number is checked.
				proxy.DeleteAttachmentFromIncident(identifier);
			}
		}

		[WebMethod(Description = "Returns an incident object populated with defaults from the specified incident template.")]
		public WebServiceIncident GetDefaultsFromTemplate(int templateID, string incidentNumber, bool saveAttachments)
		{
			// Stays null when the template has no rows, so callers receive null for an unknown
			// template identifier.
			WebServiceIncident incident = null;
			DataSet templateData = null;

            using (var proxy = new IncidentTemplateProxyService())
            {
			    templateData = proxy.GetTemplateByID(templateID);
            }

		    if (DataProxyService.DataSetContainsRows(templateData))
			{
				incident = new WebServiceIncident();

				// Only the first row of the first table is read, because that table holds the
				// template itself.
				DataRow templateRow = templateData.Tables[0].Rows[0];

				//Table[0] is the template table only
				if (SysConfig.Incident.Categories.Enabled && !templateRow.IsNull("ID_CATEGORY"))
				{
					// The leaf category is set only when categories are enabled and the column is
					// not DBNull; otherwise LeafCategoryId keeps its default.
					incident.LeafCategoryId = (int)templateRow["ID_CATEGORY"];
				}

				// Problem, short description, header and footer all pass through
				// RemoveInvalidHexValues before being returned.
				incident.Problem = HtmlUtility.RemoveInvalidHexValues(templateRow["PROBLEM"].ToString());
				incident.ShortDescription = HtmlUtility.RemoveInvalidHexValues(templateRow["SHORT_DESCRIPTION"] != null ? templateRow["SHORT_DESCRIPTION"].ToString() : string.Empty);
				incident.Header = HtmlUtility.RemoveInvalidHexValues(templateRow["HEADER"] != null ? templateRow["HEADER"].ToString() : string.Empty);
				incident.Footer = HtmlUtility.RemoveInvalidHexValues(templateRow["FOOTER"] != null ? templateRow["FOOTER"].ToString() : string.Empty);

				// The template Guid is cast directly and is used to look up the template's
				// attachments.
				Guid templateGuid = (Guid)templateRow["GUID"];

				//get attachments
				incident.Attachments = GetIncidentAttachmentsFromIncidentTemplate(templateGuid, incidentNumber, saveAttachments);

				try
				{
					// A DBNull assignee reads as an empty string, which int.Parse rejects, so the
					// catch falls back to 0.
					incident.assigneeId = int.Parse(templateRow["ID_ASSIGNEE"].ToString());
				}
				catch
				{
					incident.assigneeId = 0;
				}
			}

			return incident;
		}

		[WebMethod(Description = "Returns category identifier of the specified incident template.")]
		public int GetTemplateCategory(int templateID)
		{
			DataSet templateData = null;

            using (var proxy = new IncidentTemplateProxyService())
            {
			    // Loads the template the same way GetDefaultsFromTemplate does, but reads only its
			    // category.
			    templateData = proxy.GetTemplateByID(templateID);
            }

		    if (DataProxyService.DataSetContainsRows(templateData))
			{
				//Table[0] is the template table only
				DataRow templateRow = templateData.Tables[0].Rows[0];

				if (SysConfig.Incident.Categories.Enabled && !templateRow.IsNull("ID_CATEGORY"))
				{
					return (int)templateRow["ID_CATEGORY"];
				}
			}

			// Returns 0 when the template has no rows, categories are disabled, or the category
			// column is DBNull.
			return 0;
		}

		[WebMethod(Description = "Returns an incident object from the specified id and number.")]
		public WebServiceIncident GetIncident(int id, string incidentNumber)
		{
			// Loads the incident by identifier, then returns it only when the stored number equals
			// the caller's number. A mismatch returns null, so the caller must know both values.
			WebServiceIncident incident = new WebServiceIncident(id);

			if (incident.Number == incidentNumber)
				return incident;
			else
				return null;
		}

		/// <summary>
		/// Sends an email update to reps.
		/// </summary>
		/// <param name="incidentID">The ID of the incident the update relates to</param>
		/// <param name="attachmentCount">The number of attachments provided.</param>
		/// <param name="update">The contents of the update.</param>
		/// <param name="customerName">Name of the customer.</param>
		/// <param name="customerEmail">The customer email.</param>
		/// <param name="eudUrl">The EUD URL.</param>
		[WebMethod(Description = "Sends an email update to the assignee regarding the specified incident.")]
		public void SendIncidentUpdateToAssignee(int incidentID,
			int attachmentCount,
			string update,
			string customerName,
			string customerEmail,
			string eudUrl)
		{
			// Get the end user desktop from the URL
			DomainObjects.EndUserDesktop endUserDesktop = EndUserDesktopService.FindByURL(eudUrl);

			// Stays null if the proxy finds nothing; the row checks below then skip all work.
			DataSet incidentData = null;

			using (IncidentProxyService proxy = new IncidentProxyService())
			{
				incidentData = proxy.GetIncidentByID(incidentID.ToString());
			}

			// Get details about the number of attachments
			string attachmentsMessage = attachmentCount > 0 ?
				String.Format(" with attachment{0} ",
				attachmentCount == 1 ? String.Empty : "s") : String.Empty;

			// Get details about the identity of the sender of the update,
			// for notification purposes.
			string customerInfo =
				customerName != String.Empty ? String.Format("{0}, {1}",
				customerName, customerEmail) : customerEmail;

			// Message to be recorded in the incident's audit history if update is successfully
			// sent via email to the assignee.
			string customerUpdateAuditMessage = String.Format("Update submitted by {0} via the End User Desktop{1}:\n{2}",
				customerInfo,
				attachmentsMessage,
				update);

			//if the incident does not exist in the db then return
			if (incidentData != null &&
				incidentData.Tables.Count > 0 &&
				incidentData.Tables[0].Rows.Count > 0)
			{
				// The work below runs only when the incident row exists and has an assignee.
				// Otherwise the method returns without writing history or sending mail.
				DataRow incidentRow = incidentData.Tables[0].Rows[0];

				int assigneeId = 0;

				string auditMessage = customerUpdateAuditMessage;

				if (incidentRow.IsNull("ID_ASSIGNEE") == false)
				{
					assigneeId = (int)incidentRow["ID_ASSIGNEE"];

					string incidentNumber = incidentRow["NUMBER"].ToString();
					// A null email server account on the incident means the system default
					// outbound account is used for both the From address and the sending.
					bool useSystemEmailAccout = false;

					if (incidentRow.IsNull("ID_EMAIL_SERVER_ACCOUNT")) useSystemEmailAccout = true;
					else useSystemEmailAccout = false;

					// Get the emails of the reps it has been routed to.  
					string emailRecipients = String.Empty;
					using (RepProxyService proxy = new RepProxyService())
					{
						// The assignee's email address becomes the recipient. An empty result
						// stops the method before any history is written.
						emailRecipients = proxy.GetRepEmail(assigneeId);
					}

					if (emailRecipients.Equals(String.Empty))
					{
						return;
					}

					// Note: We store the same message in the audit history for both
					// rep and customer forms of the incident.
					HistoryEntryData entry = new HistoryEntryData();

					entry.DateCreated = DateTime.Now;
					entry.IncidentNumber = incidentNumber;
					// Angle brackets are escaped and surrounding whitespace is trimmed before the
					// update text is stored as history.
					entry.Entry = auditMessage.Replace("<", "&lt;").Replace(">", "&gt;").Trim();

					try
					{
						// The history writes are committed before any mail goes out, so a later
						// send failure does not undo them.
						TransactionManager.BeginTransaction();
						using (HistoryProxyService proxy = new HistoryProxyService())
						{
							// The same entry object goes to SaveEntryToHistory twice inside this
							// one transaction, so a failure in either call rolls both back.
							proxy.SaveEntryToHistory(HistoryTypes.IncidentAudit, entry);
							proxy.SaveEntryToHistory(HistoryTypes.IncidentAudit, entry);
						}

						// Commits the history writes; the rest of the method only sends mail and
						// publishes errors.
						TransactionManager.ActiveTransaction.Commit();
					}
					catch (Exception exc)
					{
						if (TransactionManager.InTransaction) TransactionManager.ActiveTransaction.Rollback(exc);
						throw;
					}

					//Update a Custom Notification if it exists
					string subject = String.Empty;
					string message = String.Empty;

					// Looks for a custom notification for an EUD update addressed to the assigned
					// rep. When none exists, IsNew is true and the defaults below are used.
					IncidentCustomNotification notification = IncidentCustomNotificationService.
						GetForEventTypeAndRecipient(new IncidentCustomNotificationLoadSpan(true), IncidentNotifcationEvent.EUDIncidentUpdate, IncidentNotificationRecipient.AssignedSupportRep);

					//If Custom Notification Exists
					if (notification.IsNew == false)
					{
						using (CorrespondenceProxyService proxy = new CorrespondenceProxyService())
						{
							//get the notification subject
							subject = notification.Subject;
							//get the message
							message = notification.Message;

							//If there is a subject then parse for tokens
							if (subject.Trim().Length > 0)
							{
								// ReplaceTagsWithValues fills the subject's tokens from the
								// incident and the update text. A blank subject stays empty and
								// later falls back to the default subject.
								subject = proxy.ReplaceTagsWithValues(new Incident(incidentID), subject, update);
							}
							//If there is a message then parse for tokens.
							if (message.Trim().Length > 0)
							{
								// CRLFs in the template become break tags before the tokens are
								// replaced, so the message reads as HTML.
								message = message.Replace("\r\n", "<br />");
								message = proxy.ReplaceTagsWithValues(new Incident(incidentID), message, update);
							}
						}
					}

					//Else take the incident details and just send it
					//Append EUD html
					auditMessage += String.Format("<p>Click the following link to view this incident:" +
					"<br /><a href=\"{0}\">{0}</a>",
						SysConfig.Global.TechClientURL + "Incident/Default.aspx?ID=" + incidentID
						);

					Email email = new Email();

					// An empty custom subject or message falls back to the default subject and to
					// the audit message with its link.
					email.Subject = subject == String.Empty ? String.Format("Update regarding incident number {0}", incidentNumber) : subject;
					email.To = emailRecipients;
					email.Body = message == String.Empty ? auditMessage : message;

					// The sender is the customer's email when one was given. Otherwise it is the
					// incident account's reply-to address, or the system default when the incident
					// has no account.
					if (customerEmail == String.Empty)
					{
						if (useSystemEmailAccout == false)
						{
							// The account is read with a span that loads only its reply-to
							// address, because only From is needed here.
							int emailAcctId = (int)incidentRow["ID_EMAIL_SERVER_ACCOUNT"];
							var emailAcctLoadSpan = new EmailServerAccountLoadSpan(false);
							emailAcctLoadSpan.OutboundReplyToAddress.Load = true;
							EmailServerAccount emailAcct = EmailServerAccountService.Get(emailAcctId, emailAcctLoadSpan);

							email.From = emailAcct.OutboundReplyToAddress;
						}
						else
						{
							email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
						}
					}
					else
					{
						email.From = customerEmail;
					}

					// Attempt to send mail without any attachments
					try
					{
						// Send the actual message.
						if (useSystemEmailAccout == false)
						{
							// For sending, the incident's account is loaded again with a full span
							// and passed to EmailService.Send.
							int emailAcctId = (int)incidentRow["ID_EMAIL_SERVER_ACCOUNT"];
							var emailAcctLoadSpan = new EmailServerAccountLoadSpan(true);
							EmailServerAccount emailAcct = EmailServerAccountService.Get(emailAcctId, emailAcctLoadSpan);

							EmailService.Send(email, emailAcct);
						}
						else
						{
							EmailService.Send(email);
						}
					}
					catch (Exception exc)
					{
						// A failed send is published with the incident number and then swallowed,
						// so the web method still returns normally.
						ExceptionManager.Publish(new FenvoliaException("Incident Update from EUD notification Failed to send.", exc)
						{
							AdditionalInformation = { { "Incident Number", incidentNumber } }
						});
					}

					// The customer receipt needs the EUD to be found by URL and its update receipt
					// confirmation setting to be on.
					if (endUserDesktop != null)
					{
						if (endUserDesktop.Incident.EnableUpdateReceiptConfirmation)
						{
							// Submit notification for customer:
							subject = String.Empty;
							message = String.Empty;

							// The receipt looks for the same EUD update event, this time addressed
							// to the customer.
							notification = new IncidentCustomNotification();
							notification = IncidentCustomNotificationService.
								GetForEventTypeAndRecipient(new IncidentCustomNotificationLoadSpan(true), IncidentNotifcationEvent.EUDIncidentUpdate, IncidentNotificationRecipient.Customer);
							//If Custom Notification Exists
							if (notification.IsNew == false)
							{
								using (CorrespondenceProxyService proxy = new CorrespondenceProxyService())
								{
									//get the notification subject
									subject = notification.Subject;
									//get the message
									message = notification.Message;

									//If there is a subject then parse for tokens
									if (subject.Trim().Length > 0)
									{
										// Tokens are replaced exactly as for the rep message, from
										// the incident and the update text.
										subject = proxy.ReplaceTagsWithValues(new Incident(incidentID), subject, update);
									}
									//If there is a message then parse for tokens.
									if (message.Trim().Length > 0)
									{
										message = message.Replace("\r\n", "<br />");
										message = proxy.ReplaceTagsWithValues(new Incident(incidentID), message, update);
									}
								}
							}

							// The default receipt body lists the incident number, the opened date,
							// the issue description and the customer link from UriProvider.
							StringBuilder replyMessage = new StringBuilder(String.Empty);

							replyMessage.AppendFormat(
								"Your update to this incident has been submitted." +
								"<br /><br />" +
								"<b>Incident Details</b><br />");
							replyMessage.AppendFormat(
								"Incident Number: {0}<br />" +
								"Date/Time Opened: {1}<br /><br />",
								incidentNumber, incidentRow["DT_CREATED"]);

							replyMessage.AppendFormat("<b>Issue Description</b><br />{0}", incidentRow["PROBLEM"]);

							replyMessage.AppendFormat("<p>Click the following link to view this incident:<br /><a href=\"{0}\">{0}</a>", 
								UriProvider.GetUserIncidentUrl(incidentID.ToString(), incidentNumber)
								);

							// auditMessage is reused here as the customer's default body and is
							// not stored anywhere.
							auditMessage = replyMessage.ToString();

							email = new Email();

							// An empty custom subject falls back to a default subject that
							// contains the incident number.
							email.Subject = subject == String.Empty ? String.Format("[iSupport] Incident #{0} Updated", incidentNumber) : subject;
							email.To = customerEmail;
							email.Body = message == String.Empty ? auditMessage : message;

							// The receipt is sent only when a customer email was given. Its From
							// is always the account or system reply-to address, never the
							// customer.
							if (customerEmail != String.Empty)
							{
								if (useSystemEmailAccout == false)
								{
									int emailAcctId = (int)incidentRow["ID_EMAIL_SERVER_ACCOUNT"];
									var emailAcctLoadSpan = new EmailServerAccountLoadSpan(false);
									emailAcctLoadSpan.OutboundReplyToAddress.Load = true;
									EmailServerAccount emailAcct = EmailServerAccountService.Get(emailAcctId, emailAcctLoadSpan);

									email.From = emailAcct.OutboundReplyToAddress;
								}
								else
								{
									email.From = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress;
								}

								// Attempt to send mail without any attachments
								try
								{
									// Send the actual message.
									if (useSystemEmailAccout == false)
									{
										int emailAcctId = (int)incidentRow["ID_EMAIL_SERVER_ACCOUNT"];
										var emailAcctLoadSpan = new EmailServerAccountLoadSpan(true);
										EmailServerAccount emailAcct = EmailServerAccountService.Get(emailAcctId, emailAcctLoadSpan);

										EmailService.Send(email, emailAcct);
									}
									else
									{
										EmailService.Send(email);
									}
								}
								catch (Exception exc)
								{
									// A receipt send failure is published with the incident number
									// and swallowed, like the rep send.
									ExceptionManager.Publish(new FenvoliaException("Incident Update from EUD notification to Customer Failed to send.", exc)
									{
										AdditionalInformation = { { "Incident Number", incidentNumber } }
									});
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Retreives a file attachment form the specified id.
		/// </summary>
		/// <param name="id">The id number of the attachment to be retrieved.</param>
		/// <returns>An Incident Attachment</returns>
		[WebMethod(Description = "Retreives a file attachment form the specified id.")]
		public IncidentAttachment GetIncidentAttachment(int id)
		{
			// Stays null if the proxy returns nothing; the checks below then return null.
			DataSet data = null;

			using (IncidentProxyService proxy = new IncidentProxyService())
			{
				data = proxy.GetIncidentAttachment(id);
			}

			// If there are no rows, simply return null.
			if ((data == null) 
				|| (data.Tables == null)
				|| (data.Tables.Count < 1)
				|| (data.Tables[0].Rows == null)
				|| (data.Tables[0].Rows.Count < 1))
			{
				// A missing dataset, an empty table set or no rows all give null instead of an
				// exception.
				return null;
			}

			DataRow row = data.Tables[0].Rows[0];	

			IncidentAttachment attachment = new IncidentAttachment();

			// Each column is cast directly, so a DBNull in any of these four columns throws.
			attachment.FileBytes = (byte[])row["FILE_DATA"];
			attachment.FileName = (string)row["FILE_NAME"];
			attachment.FileSize = (int)row["FILE_SIZE"];
			attachment.FileType = (string)row["FILE_TYPE"];

			// Release the dataset
			data = null;

			return attachment;
		}

		

		#endregion


		#region Private Methods

		private IncidentAttachmentCollection GetIncidentAttachmentsFromIncidentTemplate(Guid guid, string incidentNumber, bool saveAttachments)
		{
			// The collection is tagged with the incident attachment type and the target incident
			// number.
			IncidentAttachmentCollection incidentAttachments = new IncidentAttachmentCollection(AttachmentType.Incident, incidentNumber);

			//Load a template using its guid
			IncidentTemplate template = new IncidentTemplate();
			// The template is identified only by its Guid when the attachment lookup below runs.
			template.Guid = guid;

			//Get incident template attachentments
			Fenvolia.cSupport.Entities.Collections.AttachmentCollection templateAttachments = new Fenvolia.cSupport.Entities.Collections.AttachmentCollection();
			// AttachmentService.GetAll loads the template's attachments; the empty collection
			// built on the line above is replaced.
			templateAttachments = AttachmentService.GetAll(template, true);

			//Use this to set the created date for the incident attachments being saved
			Incident tempIncident = new Incident();
			tempIncident.Number = incidentNumber;
            // One timestamp is shared by every copied attachment, so they all carry the same
            // created date.
            var dateTime = DateTime.Now;

			//If there are any attachments
			if (templateAttachments != null)
			{
				foreach (DomainObjects.Attachment attachment in templateAttachments)
				{
					// A new incident attachment entity is created per template attachment, even
					// when it will not be saved.
					Fenvolia.cSupport.Entities.IncidentAttachment incAttachment = new Fenvolia.cSupport.Entities.IncidentAttachment();

					if (saveAttachments == true)
					{
						//copy the attachment from template to incident
						incAttachment.FileName = attachment.Name;
						// Name, size, type and data are copied as they are, under the target
						// incident number.
						incAttachment.FileSize = attachment.Size;
						incAttachment.FileType = attachment.Type;
						incAttachment.FileData = attachment.Data;
						incAttachment.CreatedDate = dateTime;
						incAttachment.Number = incidentNumber;

						//Save the attachment to the database
						IncidentAttachmentService.Save(incAttachment);
					}

					//Add the data to the corresponding collection in the web service exposed entity.
					var incidentAttach = new IncidentAttachment();
					incidentAttach.FileName = attachment.Name;
					incidentAttach.FileSize = attachment.Size;
					incidentAttach.FileType = attachment.Type;
					// When saving, Id is the identifier the save assigned. When not saving, it
					// comes from the unsaved entity.
					incidentAttach.Id = incAttachment.Identifier;

					incidentAttachments.Add(incidentAttach);
					
					
				}
			}

			// Returns one entry per template attachment, in the order the service returned them;
			// with no template attachments the collection is empty.
			return incidentAttachments;
		}

		/// <summary>
		/// This method sets the values for templated rteps
		/// The problem description should be formed on the calling side so that
		/// it can be appended or prepended to the user supplied description
		/// </summary>
        private void SetValuesFromTemplate(Incident incident, int templateID)
        {
            // The template span loads everything, plus the open status's type and label and the
            // default mapping's impact, urgency and priority.
            var span = new IncidentTemplateLoadSpan(true);
            span.OpenStatus.Type.Load = true;
            span.OpenStatus.Label.Load = true;
            span.DefaultMapping.Impact.Load = true;
            span.DefaultMapping.Urgency.Load = true;
            span.DefaultMapping.Priority.Load = true;
            
            //Get Template
		    IncidentTemplate template = IncidentTemplateService.Get(templateID, span);

            // A template that is not found leaves the incident exactly as the caller built it.
            if (template.IsNew == false)
            {
                //Set Properties from the template
                incident.Status = template.OpenStatus;
                // Status and priority from the template override the EUD defaults and the caller's
                // idPriority.
                incident.Priority = template.Priority;

                // The template resolution replaces the empty resolution once invalid hex values
                // are removed.
                incident.IssueResolution = HtmlUtility.RemoveInvalidHexValues(template.IssueResolution);
                
                // The template short description fills in only when the caller left it empty and
                // the feature is on.
                if (SysConfig.Incident.Features.ShortDescriptionEnabled && string.IsNullOrEmpty(incident.ShortDescription))
                {
                    incident.ShortDescription = HtmlUtility.RemoveInvalidHexValues(template.ShortDescription);
                }

                // The template follow-up is used when days are positive, follow-up is enabled and
                // the template enables it. For example, 2 days gives midnight two days from today,
                // since .Date drops the time.
                if (template.DaysToFollowup > 0 && SysConfig.Incident.Followup.Enabled && template.FollowupEnabled)
                {
                    incident.FollowupDate = DateTime.Now.AddDays(template.DaysToFollowup).Date;
                }
                else if (SysConfig.Incident.Followup.Enabled && !template.FollowupEnabled)
                {
                    // When the template disables follow-up, the date is reset to
                    // DateTime.MinValue, which the caller's system default check treats as unset.
                    incident.FollowupDate = DateTime.MinValue;
                }

                // The template category replaces the caller's selection only when categories are
                // on and the template has one.
                if (SysConfig.Incident.Categories.Enabled && !template.Category.IsNew)
                {
                    incident.Category = template.Category;
                }

                // With mapping on, the template mapping overrides the priority set from the
                // template just above and also sets urgency and impact.
                if (SysConfig.Incident.Features.MappingEnabled)
                {
                    incident.Priority = template.DefaultMapping.Priority;
                    incident.Urgency = new Urgency(template.DefaultMapping.Urgency.Identifier);
                    incident.Impact = new Impact(template.DefaultMapping.Impact.Identifier);
                }

                //////////////////////////////////////
                //ESCALATION BASED ROUTING          //
                //////////////////////////////////////
                var routingService = new Facade.Services.IncidentRoutingService();
                // The assignee is reset to a new representative before routing, so any earlier
                // assignee is dropped.
                incident.Assignee = new SupportRepresentative();
                // The routing service may assign a rep from the template; if it does not, the
                // assignee stays new and the defaults below apply.
                routingService.SetIncidentAssigneeFromTemplate(template, incident);

                if (incident.Assignee.IsNew)
			    {
			        var supportRepSpan = new SupportRepresentativeLoadSpan(false);
			        supportRepSpan.DisplayName.Load = true;

			        var groupSpan = new GroupLoadSpan(false);
			        groupSpan.Name.Load = true;

			        // With OwnerType.Other, the configured default owner and owner group are used.
			        // Otherwise the current rep and that rep's default group are used.
			        if (SysConfig.Incident.Assignment.DefaultOwnerType == Data.Proxy.Config.OwnerType.Other)
			        {
			            incident.Assignee = new SupportRepresentative(
			                SysConfig.Incident.Assignment.DefaultOwnerID, supportRepSpan);
			            incident.Group = new Fenvolia.cSupport.Entities.Group(
			                SysConfig.Incident.Assignment.DefaultOwnerGroupID, groupSpan);
			        }
			        else
			        {
			            incident.Assignee = new SupportRepresentative(
			                CurrentRepProxyService.SupportRepresentative.Identifier, supportRepSpan);
			            incident.Group = new Fenvolia.cSupport.Entities.Group(
			                CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier, groupSpan);
			        }
			    }
            }
        }

		private void SetIncidentAssignee(Incident incident, int[] selectedCategories, DomainObjects.EndUserDesktop endUserDesktop, int idCustomer, int idLocation)
		{
			////////////////////////////////////
			//ESCALATION BASED ROUTING        //
			////////////////////////////////////
			if (endUserDesktop.Incident.RouteMethod != 0)
			{
				var routingService = new Facade.Services.IncidentRoutingService();

				// Each branch below fills idGroup and, for value 5, idRouteToLocation; an
				// unmatched method passes both as 0.
				int idGroup = 0;
				int idRouteToLocation = 0;

				int customerLocation = 0;

				if (endUserDesktop.Incident.RouteMethod == 2)
				{
					// Value 2 passes the EUD's LoadBalancedRouteGroup as idGroup.
					idGroup = endUserDesktop.Incident.LoadBalancedRouteGroup;
				}
				else if (endUserDesktop.Incident.RouteMethod == 3)
				{
					// Value 3 passes a location identifier as idGroup: the caller's idLocation
					// first, then the customer's location, then the EUD's
					// LoadBalancedRouteLocation.
					customerLocation = GetCustomerLocation(idCustomer);

					if (idLocation != 0)
					{
						idGroup = idLocation;
					}
					else if (customerLocation != 0)
					{
						idGroup = customerLocation;
					}
					else
					{
						idGroup = endUserDesktop.Incident.LoadBalancedRouteLocation;
					}
				}
				else if (endUserDesktop.Incident.RouteMethod == 4)
				{
					if (selectedCategories != null && selectedCategories.Length > 0)
					{
						// Value 4 passes the last selected category as idGroup; no selection
						// leaves it 0.
						idGroup = selectedCategories[selectedCategories.Length - 1];
					}
				}
				else if (endUserDesktop.Incident.RouteMethod == 5)
				{
					if (selectedCategories != null && selectedCategories.Length > 0)
					{
						// Value 5 needs a category. It passes the last one as idGroup and picks
						// the location in the same order as value 3: caller, then customer, then
						// EUD.
						idGroup = selectedCategories[selectedCategories.Length - 1];
						customerLocation = GetCustomerLocation(idCustomer);

						if (idLocation != 0)
						{
							idRouteToLocation = idLocation;
						}
						else if (customerLocation != 0)
						{
							idRouteToLocation = customerLocation;
						}
						else
						{
							idRouteToLocation = endUserDesktop.Incident.LoadBalancedRouteLocation;
						}
					}
				}

				// The candidates are requested for the chosen method with the computed group and
				// location and the incident itself.
				DataSet routingCandidatesDataSet =
					routingService.GetRoutingCandidates(endUserDesktop.Incident.RouteMethod,
					true,
					idGroup,
					idRouteToLocation,
					incident,
					//if action is Routed ignore route method of originator group
					true);

				if ((routingCandidatesDataSet != null) &&
					(routingCandidatesDataSet.Tables.Count > 0) &&
					(routingCandidatesDataSet.Tables[0].Rows.Count > 0))
				{
					// The first candidate row wins, and its ID and ID_GROUP become the assignee
					// and group.
					DataRow repRow = routingCandidatesDataSet.Tables[0].Rows[0];

					incident.Assignee = new SupportRepresentative((int)repRow["ID"]);
					incident.Group = new Fenvolia.cSupport.Entities.Group((int)repRow["ID_GROUP"]);
				}
			}

			//Couldn't route it, so set it to the EUD default assignees
			if (incident.Assignee.IsNew || incident.Group.IsNew)
			{
				// If either the assignee or the group is still new, both are replaced by the EUD
				// defaults. For example, a routed rep with no group still falls back.
				incident.Group = new Fenvolia.cSupport.Entities.Group(endUserDesktop.Incident.DefaultOwnerGroup);
				incident.Assignee = new SupportRepresentative(endUserDesktop.Incident.DefaultOwner);
			}

		}

		private int GetCustomerLocation(int idCustomer)
		{
			// Stays 0 when neither group has a location, which callers treat as "no customer
			// location".
			int idCustomerLocation = 0;

			// Load up the customer in order to attempted to route. First try primary group
			// and then the default group of the customer's company.
			var span = new CustomerLoadSpan(false);
			// Only the primary group location of the customer and of the customer's company are
			// marked for loading.
			span.PrimaryGroup.Location.Load = true;
			span.Company.PrimaryGroup.Location.Load = true;

			Customer customer = Fenvolia.cSupport.Services.CustomerService.Get(idCustomer, span);

			// The customer's own primary group location takes precedence over the company's.
			if (customer.PrimaryGroup.Location.IsNew == false)
			{
				idCustomerLocation = customer.PrimaryGroup.Location.Identifier;
			}
			else if (customer.Company.PrimaryGroup.Location.IsNew == false)
			{
				idCustomerLocation = customer.Company.PrimaryGroup.Location.Identifier;
			}

			return idCustomerLocation;
		}

		[WebMethod(Description = "Gets audit history for an existing incident.")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.IncidentAuditHistoryCollection GetAuditHistory(string incidentNumber)
		{
			// Each entry is loaded with only its created date and text, then cast to the web
			// entity.
			Fenvolia.cSupport.WebServices.Entities.Collections.IncidentAuditHistoryCollection retVal = new Fenvolia.cSupport.WebServices.Entities.Collections.IncidentAuditHistoryCollection();

			IncidentAuditHistoryLoadSpan span = new IncidentAuditHistoryLoadSpan(false);
			span.CreatedDate.Load = true;
			span.Entry.Load = true;

			IncidentAuditHistoryCollection collection = IncidentAuditHistoryCollectionService.Get(span, incidentNumber);
			foreach (IncidentAuditHistory item in collection)
			{
				retVal.Add((Fenvolia.cSupport.WebServices.Entities.IncidentAuditHistory)item);
			}
			return retVal;
		}

		[WebMethod(Description = "Gets audit history for an existing incident.")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.CustomerWorkHistoryCollection GetCustomerHistory(string incidentNumber)
        {
            EntityQuery query = new EntityQuery();
            // IsSystemCreated false selects the customer-visible work history entries for this
            // incident number.
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IsSystemCreated", EntityQuery.SearchFilterCondition.IsFalse, null));
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IncidentNumber", EntityQuery.SearchFilterCondition.Is, incidentNumber));

			Fenvolia.cSupport.WebServices.Entities.Collections.CustomerWorkHistoryCollection retVal = new Fenvolia.cSupport.WebServices.Entities.Collections.CustomerWorkHistoryCollection();

			CustomerWorkHistoryLoadSpan span = new CustomerWorkHistoryLoadSpan(false);
			span.CreatedDate.Load = true;
			span.Entry.Load = true;

			CustomerWorkHistoryCollection collection = CustomerWorkHistoryCollectionService.Get(query, span);
			foreach (CustomerWorkHistory item in collection)
			{
				retVal.Add((Fenvolia.cSupport.WebServices.Entities.CustomerWorkHistory)item);
			}
			return retVal;
		}

		[WebMethod(Description = "Gets audit history for an existing incident.")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.CustomerWorkHistoryCollection GetGenericCustomerWorkHistory(string incidentNumber)
		{
			EntityQuery query = new EntityQuery();
			// IsSystemCreated true selects the system-created entries for the same incident
			// number.
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IsSystemCreated", EntityQuery.SearchFilterCondition.IsTrue, null));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IncidentNumber", EntityQuery.SearchFilterCondition.Is, incidentNumber));

			Fenvolia.cSupport.WebServices.Entities.Collections.CustomerWorkHistoryCollection retVal = new Fenvolia.cSupport.WebServices.Entities.Collections.CustomerWorkHistoryCollection();


			CustomerWorkHistoryLoadSpan span = new CustomerWorkHistoryLoadSpan(false);
			span.CreatedDate.Load = true;
			span.Entry.Load = true;

			CustomerWorkHistoryCollection collection = CustomerWorkHistoryCollectionService.Get(query, span);
			foreach (CustomerWorkHistory item in collection)
			{
				retVal.Add((Fenvolia.cSupport.WebServices.Entities.CustomerWorkHistory)item);
			}
			return retVal;

		}


		[WebMethod(Description = "Gets correspondence history for an existing incident.")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCorrespondenceHistoryCollection GetCorrespondenceHistory(string incidentNumber)
		{
			Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCorrespondenceHistoryCollection retVal = new Fenvolia.cSupport.WebServices.Entities.Collections.IncidentCorrespondenceHistoryCollection();

			// As with the other histories, only the created date and entry text are loaded.
			IncidentCorrespondenceHistoryLoadSpan span = new IncidentCorrespondenceHistoryLoadSpan(false);
			span.CreatedDate.Load = true;
			span.Entry.Load = true;

			IncidentCorrespondenceHistoryCollection collection =
				IncidentCorrespondenceHistoryCollectionService.Get(span, incidentNumber);

			foreach (IncidentCorrespondenceHistory item in collection)
			{
				retVal.Add((Fenvolia.cSupport.WebServices.Entities.IncidentCorrespondenceHistory)item);
			}
			return retVal;
		}

		[WebMethod(Description = "Gets sla history for an existing incident.")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.IncidentSLAHistoryCollection GetSLAHistory(string incidentNumber)
		{
			Fenvolia.cSupport.WebServices.Entities.Collections.IncidentSLAHistoryCollection retVal = new Fenvolia.cSupport.WebServices.Entities.Collections.IncidentSLAHistoryCollection();

			// SLA history loads the same two fields for the incident number.
			IncidentSLAHistoryLoadSpan span = new IncidentSLAHistoryLoadSpan(false);
			span.CreatedDate.Load = true;
			span.Entry.Load = true;

			IncidentSLAHistoryCollection collection = IncidentSLAHistoryCollectionService.Get(span, incidentNumber);
			foreach (IncidentSLAHistory item in collection)
			{
				retVal.Add((Fenvolia.cSupport.WebServices.Entities.IncidentSLAHistory)item);
			}
			return retVal;
		}


		[WebMethod(Description = "Gets approval history for an existing incident.")]
		public Fenvolia.cSupport.WebServices.Entities.Collections.IncidentApprovalHistoryCollection GetApprovalHistory(string incidentNumber)
		{
			Fenvolia.cSupport.WebServices.Entities.Collections.IncidentApprovalHistoryCollection retVal = new Fenvolia.cSupport.WebServices.Entities.Collections.IncidentApprovalHistoryCollection();

			// Approval history loads the same two fields for the incident number.
			IncidentApprovalHistoryLoadSpan span = new IncidentApprovalHistoryLoadSpan(false);
			span.CreatedDate.Load = true;
			span.Entry.Load = true;

			IncidentApprovalHistoryCollection collection = IncidentApprovalHistoryCollectionService.Get(span, incidentNumber);
			foreach (IncidentApprovalHistory item in collection)
			{
				retVal.Add((Fenvolia.cSupport.WebServices.Entities.IncidentApprovalHistory)item);
			}
			return retVal;
		}


		[WebMethod(Description = "Returns true if the specified customer is a current approver for the specifed incident.")]
		public bool IsCurrentIncidentApprover(int incidentIdentifier, int customerIdentifier)
		{
			// Both entities are built from identifiers only; the approver list itself comes from
			// CustomerCollectionService.
			Incident incident = new Incident(incidentIdentifier);
			Customer customer = new Customer(customerIdentifier);

			// The current approvers are loaded with an empty span, and the result is a membership
			// test against the Customer built from the identifier.
			CustomerCollection customers = CustomerCollectionService.GetCurrentApprovers(incident, new CustomerLoadSpan(false));

			return customers.Contains(customer);
		}

		[WebMethod(Description = "Submits an approval action for the specified approver and incident.")]
		public void SubmitApprovalAction(int incidentIdentifier, int customerIdentifier, Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction action, string comment)
		{
			// Only the properties the approval service methods read are marked for loading.
			Incident incident = new Incident(incidentIdentifier);

			// Load all properties needed for IncidentService methods.
			incident.LoadSpan.Number.Load = true;
			incident.LoadSpan.Status.Label.Load = true;
			incident.LoadSpan.Status.Type.Load = true;
			incident.LoadSpan.ClosedDate.Load = true;
			incident.LoadSpan.Source.Load = true;
			incident.LoadSpan.IsPendingApproval.Load = true;
			incident.LoadSpan.CurrentWorkflowGroup.Load = true;
			incident.LoadSpan.CurrentApprovalWorkflowGuid.Load = true;
			incident.LoadSpan.CurrentApprovalCycle.Name.Load = true;
			incident.LoadSpan.CurrentApprovalCycle.CanceledStatus.Label.Load = true;
			// CurrentWorkflowGroup is marked a second time here; setting the flag again changes
			// nothing.
			incident.LoadSpan.CurrentWorkflowGroup.Load = true;

			Customer customer = new Customer(customerIdentifier);
			// The customer's display name is loaded for the approval record.
			customer.LoadSpan.DisplayName.Load = true;

			// An action outside these four cases does nothing. Approve and Decline pass null as
			// their third argument.
			switch (action)
			{
				case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Approve:
					Fenvolia.cSupport.Services.IncidentService.ApproveApproval(incident, customer, null, comment);
					break;
				case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Decline:
					Fenvolia.cSupport.Services.IncidentService.DeclineApproval(incident, customer, null, comment);
					break;
				case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Comment:
					Fenvolia.cSupport.Services.IncidentService.CommentOnApproval(incident, customer, comment);
					break;
				case Fenvolia.cSupport.WebServices.Entities.ApprovalRequestAction.Cancel:
					Fenvolia.cSupport.Services.IncidentService.CancelApproval(incident, customer, comment);
					break;
			}
		}

		/// <summary>
		/// Creates a customer and an incident
		/// </summary>
		/// <param name="problemNumber"></param>
		/// <param name="email"></param>
		/// <param name="fName"></param>
		/// <param name="lName"></param>
		/// <param name="company"></param>
		/// <param name="location"></param>
		/// <param name="phone"></param>
		/// <param name="eudURL"></param>
		/// <param name="description"></param>
		/// <returns></returns>
		[WebMethod(Description = "Will create a customer and then and incident from the specified problem")]
		public Fenvolia.cSupport.WebServices.Entities.Incident CreateIncidentFromProblem(string incidentNumber,
				string incidentAltNumber,
				int id_Problem,
				string problemNumber,
				string email,
				string fName,
				string lName, string company, string location, string phone,
				string eudURL,
				string description,
				string shortDescription,
				int idLocation,
				int idPriority,
				int idAsset,
				int serviceContractId,
				bool isCourtesyTicket,
				int[] configurationItems,
				int multiCompanyId)
		{
			// The proxy searches for an existing customer by email, first name and last name.
			CustomerProxyService proxy = new CustomerProxyService();
			DataSet results = proxy.GetCustomerByEmailAndName(email, fName, lName);
			Customer customerEntity = new Customer();

			int customerId = 0;

			//If the customer does not exist then save it
			if ((results == null)
				|| (results.Tables == null)
				|| (results.Tables.Count == 0)
				|| (results.Tables[0].Rows == null)
				|| (results.Tables[0].Rows.Count == 0))
			{
				//Get the company and save customer
				if (company.Length > 0)
				{
					Company cmp = null;
					try
					{
						// A company name that CompanyService does not find raises
						// EntryNotFoundException, and a new company with that name is then saved.
						// An empty name leaves the customer without a company.
						cmp = CompanyService.Get(company, new CompanyLoadSpan(false));
					}
					catch (EntryNotFoundException)
					{
						cmp = new Company();
						cmp.Guid = Guid.NewGuid();
						cmp.Name = company;
						CompanyService.Save(cmp);
					}
					customerEntity.Company = cmp;
				}

				customerEntity.FirstName = fName;
				customerEntity.LastName = lName;
				customerEntity.Location = location;
				customerEntity.Phone = phone;
				customerEntity.EmailAddress = email;
				customerEntity.ApprovedToAccessEUD = true;
				customerEntity.Source = CustomerSource.EndUserDesktop;
				// The new customer is flagged as approved for EUD access, sourced from the EUD,
				// and given a fresh Guid before it is saved.
				customerEntity.Guid = Guid.NewGuid();

				// Saving assigns the identifier that the incident is then created for.
				Fenvolia.cSupport.Services.CustomerService.Save(customerEntity);

				//Set the Is to the db customer
				customerId = customerEntity.Identifier;
			}
			else
			{
				//If the queried email is matched by the data then no need to save it
				//the data can be inserted db into into the issue

				//Get the suspected customer
				customerId = (int)results.Tables[0].Rows[0]["ID"];

				// For an existing customer, the first row's ID is used and the stored names
				// replace the caller's names for the audit entry.
				fName = results.Tables[0].Rows[0]["FNAME"].ToString();
				lName = results.Tables[0].Rows[0]["LNAME"].ToString();
			}

			//Get the incident and return the incident num
			return CreateIncidentForCustomerFromProblem(incidentNumber, incidentAltNumber, id_Problem, problemNumber, customerId, fName, lName, eudURL, description, shortDescription, idLocation, idPriority, idAsset, serviceContractId,isCourtesyTicket, configurationItems, multiCompanyId);
		}

		/// <summary>
		/// Creates an incident.
		/// </summary>
		/// <param name="incidentNumber"></param>
		/// <param name="id_Problem"></param>
		/// <param name="problemNumber"></param>
		/// <param name="id_Customer"></param>
		/// <param name="fName"></param>
		/// <param name="lName"></param>
		/// <param name="eudURL"></param>
		/// <param name="description"></param>
		/// <param name="idLocation"></param>
		/// <param name="idPriority"></param>
		/// <param name="idAsset"></param>
		/// <param name="serviceContractId"></param>
		/// <param name="isCourtesyTicket"></param>
		/// <param name="configurationItems"></param>
		/// <param name="multiCompanyId"></param>
		/// <returns></returns>
		[WebMethod(Description = "Will create a incident from a problem")]
		public Fenvolia.cSupport.WebServices.Entities.Incident CreateIncidentForCustomerFromProblem(
				string incidentNumber,
				string incidentAltNumber,
				int id_Problem,
				string problemNumber,
				int id_Customer,
				string fName,
				string lName, 
				string eudURL,
				string description,
				string shortDescription,
				int idLocation,
				int idPriority,
				int idAsset,
				int serviceContractId,
				bool isCourtesyTicket,
				int[] configurationItems,
				int multiCompanyId)
	
		{
			// Stays empty unless the problem check passes; on success only its Identifier is
			// filled.
			Fenvolia.cSupport.WebServices.Entities.Incident webEntry = new Fenvolia.cSupport.WebServices.Entities.Incident();

			//Get the problem by the problem id and verify its the same id
			ProblemLoadSpan span = GetProblemLoadSpan();
			// The problem is loaded with the span from GetProblemLoadSpan, which includes the
			// category, priority, impact, urgency and workaround copied below.
			Problem problem = ProblemService.Get(id_Problem, span);

			// The incident is created only when the stored problem number equals the caller's
			// number. A mismatch returns an empty entity without saving anything.
			if (problem.Number == problemNumber)
			{
				//Get the end user desktop from the URL
				DomainObjects.EndUserDesktop endUserDesktop = EndUserDesktopService.FindByURL(eudURL);

				//Retrive the Open Status for this EUD
				IncidentStatusLoadSpan statusSpan = new IncidentStatusLoadSpan(false);
				statusSpan.Label.Load = true;
				statusSpan.Type.Load = true;

				// Unlike SaveIncidentForCustomer, no template is applied here, and everything is
				// saved without an explicit transaction.
				Incident incident = new Incident();

				//Copy the category from the problem.
				incident.Category = new Category(problem.Category.Identifier);

				// Copy the priority from the problem
				incident.Priority = problem.Priority;
				// The problem's priority is kept unless idPriority is something other than -1.
				if (idPriority != -1)
					incident.Priority = (IncidentPriority)idPriority;

				// With mapping on, impact and urgency come from the problem rather than from an
				// EUD mapping.
				if (SysConfig.Incident.Features.MappingEnabled)
				{
					incident.Impact = new Impact(problem.Impact.Identifier);
					incident.Urgency = new Urgency(problem.Urgency.Identifier);
				}

				if (idAsset > 0)
				{
					incident.Assets.Add(new Asset(idAsset));
				}

				// configurationItems must be a non-null array here as well.
				if (configurationItems.Length > 0)
				{
					var configItemLoadSpan = new ConfigurationItemLoadSpan(false);
					configItemLoadSpan.Name.Load = true;
					foreach (int id in configurationItems)
					{
						incident.AssociatedConfigurationItems.Add(new ConfigurationItem(id, configItemLoadSpan));
					}
				}

				//Set the assignee based on the category's parent lineage.
				int[] categoryParentLinage = GetCategories(incident.Category);
				// Routing uses the category lineage from root to leaf, so the methods that read
				// the last element get the problem's own category.
				SetIncidentAssignee(incident, categoryParentLinage, endUserDesktop, id_Customer, idLocation);

				//the issue description should have been appended/prepended on the server
				//or mobile aspect of the code
				if (SysConfig.Incident.Features.ShortDescriptionEnabled)
				{
					incident.ShortDescription = shortDescription;
				}
				// Applies the same newline-to-break conversion as SaveIncidentForCustomer.
				incident.IssueDescription = description.Replace("\n ", "\n")
					.Replace("\n", "<br />\r\n");

				// The problem's workaround becomes the incident's initial resolution.
				incident.IssueResolution = problem.WorkAround;
				// One timestamp feeds the generated, created and modified dates.
				incident.GeneratedDate = DateTime.Now;
				incident.CreatedDate = incident.GeneratedDate;
				incident.ModifiedDate = incident.GeneratedDate;
				// ModifiedBy is a representative with identifier 0.
				incident.ModifiedBy = new SupportRepresentative(0);
				incident.Number = incidentNumber;
				incident.Guid = Guid.NewGuid();
				incident.Author = new SupportRepresentative();
				// The status comes from the EUD default, loading label and type for the audit
				// text.
				incident.Status = IncidentStatusService.Get(endUserDesktop.Incident.DefaultIncidentStatus , statusSpan);
				incident.Source = IncidentSource.EndUserDesktop;
				incident.LastEscalationDate = incident.CreatedDate;
				incident.Customer = new Customer(id_Customer);
				// A positive multiCompanyId overrides the customer's company, as in
				// SaveIncidentForCustomer.
				incident.Company = new Company(multiCompanyId > 0 ? multiCompanyId : incident.Customer.Company.Identifier);
				incident.IsCourtesyTicket = isCourtesyTicket;
				incident.ServiceContract = new ServiceContract(serviceContractId);
                incident.ServiceContract.LoadSpan.Name.Load = true;
				incident.CustomNumber = incidentAltNumber;

                // The same custom number rule applies: an enabled, auto-generating configuration
                // replaces the caller's alternate number.
                IncidentCustomNumberConfig config = IncidentCustomNumberConfigService.Get(1, new IncidentCustomNumberConfigLoadSpan(true));

		        if (config.Enable && config.AutoGenerate)
		        {
		            incident.CustomNumber = IncidentCustomNumberConfigService.GetIncidentCustomNumber();
		        }

                // The system follow-up default applies because nothing in this method sets a
                // follow-up date first.
                if (incident.FollowupDate == DateTime.MinValue &&
					SysConfig.Incident.Followup.Enabled &&
					SysConfig.Incident.Followup.Days > 0)
				{
					incident.FollowupDate = DateTime.Now.AddDays(SysConfig.Incident.Followup.Days);
				}

				//Make sure to eager fetch population when we retrieve the EffectiveSLA for future logic
				incident.LoadSpan.EffectiveSla.LoadAllProperties();
				// The same SLA and routing properties are marked for loading as in
				// SaveIncidentForCustomer, but the timeline events are not.
				incident.LoadSpan.SlaClosureNotificationStatus.Load = true;
				incident.LoadSpan.MissedEmergencyEscalationsCount.Load = true;
				incident.LoadSpan.EffectiveSla.Name.Load = true;
				incident.LoadSpan.AutoRouteLevel.Load = true;
				incident.LoadSpan.CurrentSlaMatrix.Load = true; //for (possibly) routing
				incident.LoadSpan.PreviousAssignee.Load = true; //For refreshing EscalationRoutingQueue when setting Assignee.

				// The problem did not get saved to the database with the incident, so it
				// is added to the collection
				incident.RelatedProblem.Add(problem);

                //Set status key
			    string statusEntry = incident.Status.Label;
                // Builds the status text the same way as in SaveIncidentForCustomer, for example
                // "Waiting (Open)".
                if (incident.Status.Label.ToLower().Trim() != incident.Status.Type.ToString().ToLower())
                {
                    statusEntry = String.Concat(statusEntry, " (", incident.Status.Type, ")");
                }

                // Save the History to the Incident AH
                IncidentAuditHistory publicEntry = new IncidentAuditHistory();
			    // The entry is stamped one second before the current time, placing it ahead of
			    // entries stamped with the current time when they are ordered by date.
			    publicEntry.CreatedDate = DateTime.Now.AddSeconds(-1);
			    // Includes a link to the source problem along with the priority and status set on
			    // creation.
			    publicEntry.Entry = String.Format(
			        "- New incident created " +
			        "<b>From:</b> Problem {0} via End User Desktop.\r\n" +
			        "- Set Priority <b>To:</b> {1}\r\n" +
			        "- Set Status <b>To:</b> {2}",
			        ProblemService.GetProblemLink(problem),
			        incident.Priority,
			        statusEntry);

                //set the audit message to Customer Name
                if (((fName != null) && (fName.Length > 0)) ||
                    ((lName != null) && (lName.Length > 0)))
                {
                    //add the Customer Name to the database update
                    string customer = fName;
                    // The name is the first name, plus a space and the last name when present; it
                    // is HTML-encoded into the entry.
                    if ((lName != null) && (lName.Length > 0)) customer += " " + lName;
                    publicEntry.Entry += String.Format("\r\n- Set Customer <b>To:</b> {0}", HttpUtility.HtmlEncode(customer));
                }
			    publicEntry.Owner = new SupportRepresentative();
			    publicEntry.IncidentNumber = incident.Number;
			    // The audit entry is saved before the incident, each in its own save.
			    IncidentAuditHistoryService.Save(publicEntry);
			    //Fire off the save of the incident
			    Fenvolia.cSupport.Services.IncidentService.Save(incident);

			    #region Problem Run Ticket

				//Save the associated Incident to the Problem audit history
				ProblemAuditHistory problemHistory = new ProblemAuditHistory();
				// Records on the problem's own history that an incident was created from it,
				// linking to the saved incident.
				problemHistory.CreatedDate = DateTime.Now;
				problemHistory.Entry = 
					String.Format("- Related incident {0} created from EUD.",Fenvolia.cSupport.Services.IncidentService.GetIncidentLink(incident));
				problemHistory.Owner = new SupportRepresentative();
				// Keyed by the problem number, which was checked against the caller's value above.
				problemHistory.ProblemNumber = problem.Number;
				
				ProblemAuditHistoryService.Save(problemHistory);
			    
				#endregion

				//Fill the web entity
			    webEntry.Identifier = incident.Identifier;
			    return webEntry;

			}
			else //If the problem id and number did not match return an empty incident
			{
				// The empty entity returned on a mismatch carries the default Identifier.
				return new Fenvolia.cSupport.WebServices.Entities.Incident();
			}
		}

		private int[] GetCategories(Category category)
		{
			// Collects category identifiers while walking up the parent chain.
			ArrayList list = new ArrayList();
			// A new category gives an empty array.
			if (category.IsNew == false)
			{
				Category curr = category;
				// The walk stops at the first parent that is new, which is the top of the lineage.
				while (curr.IsNew == false)
				{
					//Get all the data again
					curr.LoadSpan.Entry.Load = true;
					// The parent is marked for loading before Parent is read, so each step can
					// move one level up.
					curr.LoadSpan.Parent.Load = true;
					
					//Insert the identifier since it will be paristing down in backwards order
					list.Insert(0, curr.Identifier);
					// Inserting at index 0 keeps the list ordered root first. For example, leaf 12
					// with parent 7 and grandparent 3 gives [3, 7, 12].
					curr = curr.Parent;
				}
			}

			// The boxed integers are copied into an int array for SetIncidentAssignee.
			return (int[])list.ToArray(typeof(int));
		}


		private ProblemLoadSpan GetProblemLoadSpan()
		{
			// The span starts empty and marks only the problem fields that
			// CreateIncidentForCustomerFromProblem and its audit entries read.
			ProblemLoadSpan span = new ProblemLoadSpan(false);
			span.CreatedDate.Load = true;
			span.ClosedDate.Load = true;
			span.Category.Load = true;
			span.ShortDescription.Load = true;
			span.LongDescription.Load = true;
			span.WorkAround.Load = true;
			span.RootCause.Load = true;
			span.Resolution.Load = true;
			span.Priority.Load = true;
			// Only the EUD label of the status is loaded.
			span.Status.EudLabel.Load = true;

			span.Number.Load = true;
			span.Impact.Name.Load = true;
			span.Urgency.Name.Load = true;

			// The assignee is loaded along with the number, impact name and urgency name.
			span.Assignee.Load = true;

			return span;
		}
		#endregion
	}
}
