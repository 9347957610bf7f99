using System;
using System.Collections;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This class provides the services that should be used to manage
	/// ServiceContractTemplates. All services that apply to ServiceContractTemplates are
	/// implemented in this class.
	/// </summary>
	public class ServiceContractTemplateService : ServiceBase
	{
		#region Private Class Initialization
		/// <summary>
		/// Private constructor; the class exposes only static members.
		/// </summary>
		private ServiceContractTemplateService()
		{
		}
		#endregion // Private Class Initialization

		#region Public Members
		/// <summary>
		/// Gets a <see cref="ServiceContractTemplate"/> value based on the specified identifier.
		/// </summary>
		/// <param name="identifier">The unique <see cref="ServiceContractTemplate"/> identifier.</param>
		/// <param name="loadSpan">A <see cref="ServiceContractTemplateLoadSpan"/> instance indicating which properties to load on the instance. Interdependent properties are loaded automatically.</param>
		/// <returns><see cref="ServiceContractTemplate"/> entity.</returns>
		public static ServiceContractTemplate Get(
			int identifier, ServiceContractTemplateLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ServiceContractTemplate serviceContractTemplate;
			using(ServiceContractTemplateProvider provider =
				new ServiceContractTemplateProvider())
			{
				serviceContractTemplate = provider.Get(identifier, loadSpan);
			}

			//fill referenced ServiceContractStatus if directed
			if(serviceContractTemplate.LoadSpan.Status.State == LoadSpanState.Loaded
				&& (! serviceContractTemplate.Status.IsNew)
				&& serviceContractTemplate.LoadSpan.Status.LoadProperties)
			{
				ServiceContractStatusService.Fill(serviceContractTemplate.Status);
			}

			if(serviceContractTemplate.LoadSpan.CustomerInternalContacts.Load)
			{
				// The loading flag brackets the assignment and is cleared right after, so the
				// collection is set as a load rather than a caller's edit. The same bracket
				// repeats for each collection below.
				serviceContractTemplate.SetLoadingStatus(true);
				serviceContractTemplate.CustomerInternalContacts =
					CustomerCollectionService.GetServiceContractTemplateCustomerContacts(serviceContractTemplate,
					serviceContractTemplate.LoadSpan.CustomerInternalContacts,
					ServiceContractContactType.Internal);
				serviceContractTemplate.SetLoadingStatus(false);
			}

			if(serviceContractTemplate.LoadSpan.CustomerExternalContacts.Load)
			{
				serviceContractTemplate.SetLoadingStatus(true);
				serviceContractTemplate.CustomerExternalContacts =
					CustomerCollectionService.GetServiceContractTemplateCustomerContacts(serviceContractTemplate,
					serviceContractTemplate.LoadSpan.CustomerExternalContacts,
					ServiceContractContactType.External);
				serviceContractTemplate.SetLoadingStatus(false);
			}

			if(serviceContractTemplate.LoadSpan.CompanyInternalContacts.Load)
			{
				serviceContractTemplate.SetLoadingStatus(true);
				serviceContractTemplate.CompanyInternalContacts =
					CompanyCollectionService.GetServiceContractTemplateCompanyContacts(serviceContractTemplate,
					serviceContractTemplate.LoadSpan.CompanyInternalContacts,
					ServiceContractContactType.Internal);
				serviceContractTemplate.SetLoadingStatus(false);
			}

			if(serviceContractTemplate.LoadSpan.CompanyExternalContacts.Load)
			{
				serviceContractTemplate.SetLoadingStatus(true);
				serviceContractTemplate.CompanyExternalContacts =
					CompanyCollectionService.GetServiceContractTemplateCompanyContacts(serviceContractTemplate,
					serviceContractTemplate.LoadSpan.CompanyExternalContacts,
					ServiceContractContactType.External);
				serviceContractTemplate.SetLoadingStatus(false);
			}

			if(serviceContractTemplate.LoadSpan.SupportRepresentativeInternalContacts.Load)
			{
				serviceContractTemplate.SetLoadingStatus(true);
				serviceContractTemplate.SupportRepresentativeInternalContacts =
					SupportRepresentativeCollectionService.GetServiceContractTemplateRepContacts
					(serviceContractTemplate,
					serviceContractTemplate.LoadSpan.SupportRepresentativeInternalContacts,
					ServiceContractContactType.Internal);
				serviceContractTemplate.SetLoadingStatus(false);
			}

			if(serviceContractTemplate.LoadSpan.SupportRepresentativeExternalContacts.Load)
			{
				serviceContractTemplate.SetLoadingStatus(true);
				serviceContractTemplate.SupportRepresentativeExternalContacts =
					SupportRepresentativeCollectionService.GetServiceContractTemplateRepContacts
					(serviceContractTemplate,
					serviceContractTemplate.LoadSpan.SupportRepresentativeExternalContacts,
					ServiceContractContactType.External);
				serviceContractTemplate.SetLoadingStatus(false);
			}

			// Get loads blocked dates when asked; Fill never does.
			if(serviceContractTemplate.LoadSpan.BlockedDates.Load)
			{
				serviceContractTemplate.SetLoadingStatus(true);
				serviceContractTemplate.BlockedDates = GetBlockedDates(serviceContractTemplate);
				serviceContractTemplate.SetLoadingStatus(false);
			}

			return serviceContractTemplate;
		}
		#endregion // Public Members

		#region Friend Members
		/// <summary>
		/// Fills in only those unset properties marked for loading in
		/// the specified <see cref="ServiceContractTemplate"/> instance. 
		/// </summary>
		internal static void Fill(ServiceContractTemplate serviceContractTemplate)
		{
			ValidateEntity(serviceContractTemplate, "serviceContractTemplate");

			// A span that does not ask for properties skips the provider and every collection.
			if(serviceContractTemplate.LoadSpan.LoadProperties)
			{
				//Fill in the bulk data.
				using(ServiceContractTemplateProvider provider =
					new ServiceContractTemplateProvider())
				{
					provider.Fill(serviceContractTemplate);
				}

				// A collection already Dirty holds the caller's unsaved changes. It is skipped so
				// the database copy does not replace it, and the same rule holds for each
				// collection below.
				if(serviceContractTemplate.LoadSpan.CustomerInternalContacts.Load
					&& serviceContractTemplate.LoadSpan.CustomerInternalContacts.State != LoadSpanState.Dirty)
				{
					serviceContractTemplate.SetLoadingStatus(true);
					serviceContractTemplate.CustomerInternalContacts =
						CustomerCollectionService.GetServiceContractTemplateCustomerContacts(serviceContractTemplate,
						serviceContractTemplate.LoadSpan.CustomerInternalContacts,
						ServiceContractContactType.Internal);
					serviceContractTemplate.SetLoadingStatus(false);
				}

				if(serviceContractTemplate.LoadSpan.CustomerExternalContacts.Load
					&& serviceContractTemplate.LoadSpan.CustomerExternalContacts.State != LoadSpanState.Dirty)
				{
					serviceContractTemplate.SetLoadingStatus(true);
					serviceContractTemplate.CustomerExternalContacts =
						CustomerCollectionService.GetServiceContractTemplateCustomerContacts(serviceContractTemplate,
						serviceContractTemplate.LoadSpan.CustomerExternalContacts,
						ServiceContractContactType.External);
					serviceContractTemplate.SetLoadingStatus(false);
				}

				if(serviceContractTemplate.LoadSpan.CompanyInternalContacts.Load
					&& serviceContractTemplate.LoadSpan.CompanyInternalContacts.State != LoadSpanState.Dirty)
				{
					serviceContractTemplate.SetLoadingStatus(true);
					serviceContractTemplate.CompanyInternalContacts =
						CompanyCollectionService.GetServiceContractTemplateCompanyContacts(serviceContractTemplate,
						serviceContractTemplate.LoadSpan.CompanyInternalContacts,
						ServiceContractContactType.Internal);
					serviceContractTemplate.SetLoadingStatus(false);
				}

				if(serviceContractTemplate.LoadSpan.CompanyExternalContacts.Load
					&& serviceContractTemplate.LoadSpan.CompanyExternalContacts.State != LoadSpanState.Dirty)
				{
					serviceContractTemplate.SetLoadingStatus(true);
					serviceContractTemplate.CompanyExternalContacts =
						CompanyCollectionService.GetServiceContractTemplateCompanyContacts(serviceContractTemplate,
						serviceContractTemplate.LoadSpan.CompanyExternalContacts,
						ServiceContractContactType.External);
					serviceContractTemplate.SetLoadingStatus(false);
				}

				if(serviceContractTemplate.LoadSpan.SupportRepresentativeInternalContacts.Load
					&& serviceContractTemplate.LoadSpan.SupportRepresentativeInternalContacts.State != LoadSpanState.Dirty)
				{
					serviceContractTemplate.SetLoadingStatus(true);
					serviceContractTemplate.SupportRepresentativeInternalContacts =
						SupportRepresentativeCollectionService.GetServiceContractTemplateRepContacts
						(serviceContractTemplate,
						serviceContractTemplate.LoadSpan.SupportRepresentativeInternalContacts,
						ServiceContractContactType.Internal);
					serviceContractTemplate.SetLoadingStatus(false);
				}

				if(serviceContractTemplate.LoadSpan.SupportRepresentativeExternalContacts.Load
					&& serviceContractTemplate.LoadSpan.SupportRepresentativeExternalContacts.State != LoadSpanState.Dirty)
				{
					serviceContractTemplate.SetLoadingStatus(true);
					serviceContractTemplate.SupportRepresentativeExternalContacts =
						SupportRepresentativeCollectionService.GetServiceContractTemplateRepContacts
						(serviceContractTemplate,
						serviceContractTemplate.LoadSpan.SupportRepresentativeExternalContacts,
						ServiceContractContactType.External);
					serviceContractTemplate.SetLoadingStatus(false);
				}
			}
		}
		#endregion // Friend Members

		#region Public Members

		/// <summary>
		/// Saves the <see cref="ServiceContractTemplate"/> instance to the database.
		/// </summary>
		/// <remarks>The save operation will update all properties regardless of whether
		/// or not they are marked as dirty or nondirty but some properties may
		/// not be overwritten due to loadspan restrictions.</remarks>
		public static void Save(ServiceContractTemplate serviceContractTemplate)
		{
			// Passing null leaves blocked dates untouched.
			Save(serviceContractTemplate, null);
		}

		/// <summary>
		/// Saves the <see cref="ServiceContractTemplate"/> instance to the database.
		/// </summary>
		/// <remarks>The save operation will update all properties regardless of whether
		/// or not they are marked as dirty or nondirty but some properties may
		/// not be overwritten due to loadspan restrictions.</remarks>
		public static void Save(ServiceContractTemplate serviceContractTemplate, List<DateTime> blockedDates)
		{
			// Validate the object.
			ValidateEntity(serviceContractTemplate, "serviceContractTemplate", false);

			// If not dirty, just return.
			if(! serviceContractTemplate.LoadSpan.IsDirty)
				return;

			// New templates are always checked for duplicates; existing ones only when Name was
			// changed.
			bool checkForDuplicates = serviceContractTemplate.IsNew;

			ServiceContractTemplate otherServiceContractTemplate = null;

			//make sure all required properties are present
			if(serviceContractTemplate.IsNew
				&& serviceContractTemplate.LoadSpan.Name.State != LoadSpanState.Dirty)
			{
				// A new template must have Name and ContractType assigned; an existing one may
				// leave them untouched.
				throw new ArgumentException("The field is required and must be assigned a value.", "serviceContractTemplate.Name");
			}

			if(serviceContractTemplate.LoadSpan.Name.State == LoadSpanState.Dirty)
				checkForDuplicates = true;

			if(serviceContractTemplate.IsNew
				&& serviceContractTemplate.LoadSpan.ContractType.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "ContractType");
			}

			using(ServiceContractTemplateProvider provider =
				new ServiceContractTemplateProvider())
			{
				//check for duplicate
				if(checkForDuplicates)
				{
					// Name is marked for loading before the lookup. The lookup span loads nothing
					// more since only whether a match exists is used.
					serviceContractTemplate.LoadSpan.Name.Load = true;
					ServiceContractTemplateLoadSpan loadSpan = new ServiceContractTemplateLoadSpan(false);
					otherServiceContractTemplate =
						provider.GetDuplicateEntity(serviceContractTemplate, loadSpan);
				}

				// Nothing has been written yet when this throws. The exception carries the
				// clashing Name under the key Name.
				if(otherServiceContractTemplate != null)
				{
					//duplicate found
					throw new DuplicateEntryException("Duplicate entry found.") { Parameters = { { "Name", serviceContractTemplate.Name.ToString() } } };
				}

				// The template is inserted or updated before the contact and blocked-date writes
				// below, so a new template is stored before any links to it are added. Each
				// contact collection is then synced only when its own span state is Dirty.
				// Collections that were only loaded or never assigned are left as stored.
				if(serviceContractTemplate.IsNew)
					provider.Insert(serviceContractTemplate);
				else
					provider.Update(serviceContractTemplate);
			}

			//all contacts
			if(serviceContractTemplate.LoadSpan.CustomerInternalContacts.State == LoadSpanState.Dirty)
				SaveCustomerInternalContacts(serviceContractTemplate);
			if(serviceContractTemplate.LoadSpan.CustomerExternalContacts.State == LoadSpanState.Dirty)
				SaveCustomerExternalContacts(serviceContractTemplate);
			if(serviceContractTemplate.LoadSpan.CompanyInternalContacts.State == LoadSpanState.Dirty)
				SaveCompanyInternalContacts(serviceContractTemplate);
			if(serviceContractTemplate.LoadSpan.CompanyExternalContacts.State == LoadSpanState.Dirty)
				SaveCompanyExternalContacts(serviceContractTemplate);
			if(serviceContractTemplate.LoadSpan.SupportRepresentativeInternalContacts.State == LoadSpanState.Dirty)
				SaveSupportRepresentativeInternalContacts(serviceContractTemplate);
			if(serviceContractTemplate.LoadSpan.SupportRepresentativeExternalContacts.State == LoadSpanState.Dirty)
				SaveSupportRepresentativeExternalContacts(serviceContractTemplate);

			// A null list, as passed by the one-argument Save, leaves stored blocked dates as they
			// are, while an empty list deletes them all. This step is reached only when the
			// template span was dirty: a clean template returns earlier even when a list is given.
			if(blockedDates != null)
				SaveBlockedDates(serviceContractTemplate, blockedDates);

			//update load span status
			UpdateDirtyLoadSpanStatuses(serviceContractTemplate.LoadSpan);
		}

		/// <summary>
		/// Saves the internal customer contacts of the specified <see cref="ServiceContractTemplate"/>.
		/// </summary>
		private static void SaveCustomerInternalContacts(ServiceContractTemplate serviceContractTemplate)
		{
			//first remove all customers that are not in the specified serviceContractTemplate
			CustomerCollection dbCustomerCollection =
				CustomerCollectionService.GetServiceContractTemplateCustomerContacts(serviceContractTemplate, new CustomerLoadSpan(false),
				ServiceContractContactType.Internal);

			// Sync rule shared by all six contact savers: a contact in the database but not in the
			// entity is removed, one in the entity but not in the database is added, and one in
			// both is left alone. Example: stored {A, B} and entity {B, C} removes A, adds C and
			// keeps B. The database read uses a span built with false because only membership is
			// compared.
			CustomerCollection removeCustomerCollection = new CustomerCollection();

			//compare collections
			foreach(Customer customer in dbCustomerCollection)
			{
				if(! serviceContractTemplate.CustomerInternalContacts.Contains(customer))
				{
					// Collected rather than removed here, because removing from
					// dbCustomerCollection inside its own foreach would break the enumeration.
					removeCustomerCollection.Add(customer);
				}
			}

			//remove customers that are not in the new serviceContractTemplate.CustomerInternalContacts collection
			foreach(Customer removeCustomer in removeCustomerCollection)
			{
				CustomerService.RemoveServiceContractTemplateCustomerContact(serviceContractTemplate, removeCustomer, ServiceContractContactType.Internal);
				// Keeps the database copy in step with what is now stored before the add pass
				// checks it.
				dbCustomerCollection.Remove(removeCustomer);
			}

			//now add the new customers
			foreach(Customer addCustomer in serviceContractTemplate.CustomerInternalContacts)
			{
				// Only contacts absent from the stored set are added, so saving an unchanged
				// collection writes nothing.
				if(! dbCustomerCollection.Contains(addCustomer))
				{
					CustomerService.AddServiceContractTemplateCustomerContact(serviceContractTemplate, addCustomer, ServiceContractContactType.Internal);
				}
			}
		}

		/// <summary>
		/// Saves the external customer contacts of the specified <see cref="ServiceContractTemplate"/>.
		/// </summary>
		private static void SaveCustomerExternalContacts(ServiceContractTemplate serviceContractTemplate)
		{
			//first remove all customers that are not in the specified serviceContractTemplate
			CustomerCollection dbCustomerCollection =
				CustomerCollectionService.GetServiceContractTemplateCustomerContacts(serviceContractTemplate, new CustomerLoadSpan(false),
				ServiceContractContactType.External);

			// Same sync as the internal customer contacts, limited to the External contact type.
			CustomerCollection removeCustomerCollection = new CustomerCollection();

			//compare collections
			foreach(Customer customer in dbCustomerCollection)
			{
				if(! serviceContractTemplate.CustomerExternalContacts.Contains(customer))
				{
					removeCustomerCollection.Add(customer);
				}
			}

			//remove customers that are not in the new serviceContractTemplate.CustomerExternalContacts collection
			foreach(Customer removeCustomer in removeCustomerCollection)
			{
				CustomerService.RemoveServiceContractTemplateCustomerContact(serviceContractTemplate, removeCustomer, ServiceContractContactType.External);
				dbCustomerCollection.Remove(removeCustomer);
			}

			//now add the new customers
			foreach(Customer addCustomer in serviceContractTemplate.CustomerExternalContacts)
			{
				if(! dbCustomerCollection.Contains(addCustomer))
				{
					CustomerService.AddServiceContractTemplateCustomerContact(serviceContractTemplate, addCustomer, ServiceContractContactType.External);
				}
			}
		}

		/// <summary>
		/// Saves the internal company contacts of the specified <see cref="ServiceContractTemplate"/>.
		/// </summary>
		private static void SaveCompanyInternalContacts(ServiceContractTemplate serviceContractTemplate)
		{
			//first remove all companies that are not in the specified serviceContractTemplate
			CompanyCollection dbCompanyCollection =
				CompanyCollectionService.GetServiceContractTemplateCompanyContacts(serviceContractTemplate, new CompanyLoadSpan(false),
				ServiceContractContactType.Internal);

			// Same sync as the customer contacts, for companies of the Internal contact type.
			CompanyCollection removeCompanyCollection = new CompanyCollection();

			//compare collections
			foreach(Company company in dbCompanyCollection)
			{
				if(! serviceContractTemplate.CompanyInternalContacts.Contains(company))
				{
					removeCompanyCollection.Add(company);
				}
			}

			//remove companies that are not in the new serviceContractTemplate.CompanyInternalContacts collection
			foreach(Company removeCompany in removeCompanyCollection)
			{
				CompanyService.RemoveServiceContractTemplateCompanyContact(serviceContractTemplate, removeCompany, ServiceContractContactType.Internal);
				dbCompanyCollection.Remove(removeCompany);
			}

			//now add the new companies
			foreach(Company addCompany in serviceContractTemplate.CompanyInternalContacts)
			{
				if(! dbCompanyCollection.Contains(addCompany))
				{
					CompanyService.AddServiceContractTemplateCompanyContact(serviceContractTemplate, addCompany, ServiceContractContactType.Internal);
				}
			}
		}

		/// <summary>
		/// Saves the external company contacts of the specified <see cref="ServiceContractTemplate"/>.
		/// </summary>
		private static void SaveCompanyExternalContacts(ServiceContractTemplate serviceContractTemplate)
		{
			//first remove all companies that are not in the specified serviceContractTemplate
			CompanyCollection dbCompanyCollection =
				CompanyCollectionService.GetServiceContractTemplateCompanyContacts(serviceContractTemplate, new CompanyLoadSpan(false),
				ServiceContractContactType.External);

			// Same sync as the customer contacts, for companies of the External contact type.
			CompanyCollection removeCompanyCollection = new CompanyCollection();

			//compare collections
			foreach(Company company in dbCompanyCollection)
			{
				if(! serviceContractTemplate.CompanyExternalContacts.Contains(company))
				{
					removeCompanyCollection.Add(company);
				}
			}

			//remove companies that are not in the new serviceContractTemplate.CompanyExternalContacts collection
			foreach(Company removeCompany in removeCompanyCollection)
			{
				CompanyService.RemoveServiceContractTemplateCompanyContact(serviceContractTemplate, removeCompany, ServiceContractContactType.External);
				dbCompanyCollection.Remove(removeCompany);
			}

			//now add the new companies
			foreach(Company addCompany in serviceContractTemplate.CompanyExternalContacts)
			{
				if(! dbCompanyCollection.Contains(addCompany))
				{
					CompanyService.AddServiceContractTemplateCompanyContact(serviceContractTemplate, addCompany, ServiceContractContactType.External);
				}
			}
		}

		/// <summary>
		/// Saves the internal contacts of the specified <see cref="ServiceContractTemplate"/>.
		/// </summary>
		private static void SaveSupportRepresentativeInternalContacts(ServiceContractTemplate serviceContractTemplate)
		{
			//first remove all supportRepresentatives that are not in the specified serviceContractTemplate
			SupportRepresentativeCollection dbSupportRepresentativeCollection =
				SupportRepresentativeCollectionService.GetServiceContractTemplateRepContacts(serviceContractTemplate, new SupportRepresentativeLoadSpan(false),
				ServiceContractContactType.Internal);

			// Same sync as the customer contacts, for support representatives of the Internal
			// contact type.
			SupportRepresentativeCollection removeSupportRepresentativeCollection = new SupportRepresentativeCollection();

			//compare collections
			foreach(SupportRepresentative supportRepresentative in dbSupportRepresentativeCollection)
			{
				if(! serviceContractTemplate.SupportRepresentativeInternalContacts.Contains(supportRepresentative))
				{
					removeSupportRepresentativeCollection.Add(supportRepresentative);
				}
			}

			//remove supportRepresentatives that are not in the new serviceContractTemplate.SupportRepresentativeInternalContacts collection
			foreach(SupportRepresentative removeSupportRepresentative in removeSupportRepresentativeCollection)
			{
				SupportRepresentativeService.RemoveServiceContractTemplateRepContact(serviceContractTemplate, removeSupportRepresentative, ServiceContractContactType.Internal);
				dbSupportRepresentativeCollection.Remove(removeSupportRepresentative);
			}

			//now add the new supportRepresentatives
			foreach(SupportRepresentative addSupportRepresentative in serviceContractTemplate.SupportRepresentativeInternalContacts)
			{
				if(! dbSupportRepresentativeCollection.Contains(addSupportRepresentative))
				{
					SupportRepresentativeService.AddServiceContractTemplateRepContact(serviceContractTemplate, addSupportRepresentative, ServiceContractContactType.Internal);
				}
			}
		}

		/// <summary>
		/// Saves the external contacts of the specified <see cref="ServiceContractTemplate"/>.
		/// </summary>
		private static void SaveSupportRepresentativeExternalContacts(ServiceContractTemplate serviceContractTemplate)
		{
			//first remove all supportRepresentatives that are not in the specified serviceContractTemplate
			SupportRepresentativeCollection dbSupportRepresentativeCollection =
				SupportRepresentativeCollectionService.GetServiceContractTemplateRepContacts(serviceContractTemplate, new SupportRepresentativeLoadSpan(false),
				ServiceContractContactType.External);

			// Same sync as the customer contacts, for support representatives of the External
			// contact type.
			SupportRepresentativeCollection removeSupportRepresentativeCollection = new SupportRepresentativeCollection();

			//compare collections
			foreach(SupportRepresentative supportRepresentative in dbSupportRepresentativeCollection)
			{
				if(! serviceContractTemplate.SupportRepresentativeExternalContacts.Contains(supportRepresentative))
				{
					removeSupportRepresentativeCollection.Add(supportRepresentative);
				}
			}

			//remove supportRepresentatives that are not in the new serviceContractTemplate.SupportRepresentativeExternalContacts collection
			foreach(SupportRepresentative removeSupportRepresentative in removeSupportRepresentativeCollection)
			{
				SupportRepresentativeService.RemoveServiceContractTemplateRepContact(serviceContractTemplate, removeSupportRepresentative, ServiceContractContactType.External);
				dbSupportRepresentativeCollection.Remove(removeSupportRepresentative);
			}

			//now add the new supportRepresentatives
			foreach(SupportRepresentative addSupportRepresentative in serviceContractTemplate.SupportRepresentativeExternalContacts)
			{
				if(! dbSupportRepresentativeCollection.Contains(addSupportRepresentative))
				{
					SupportRepresentativeService.AddServiceContractTemplateRepContact(serviceContractTemplate, addSupportRepresentative, ServiceContractContactType.External);
				}
			}
		}

		/// <summary>
		/// Sets the Blocked Dates on the specified Service Contract Template.
		/// </summary>
		private static bool SaveBlockedDates(ServiceContractTemplate serviceContractTemplate, List<DateTime> blockedDates)
		{
			// Blocked dates are replaced as a whole. Every stored date is deleted first, then each
			// given date is added, each step through its own provider.
			DeleteBlockedDates(serviceContractTemplate);

			foreach(DateTime date in blockedDates)
			{
				// A date whose insert throws is skipped and the loop goes on. The earlier deletion
				// is not undone, so that date ends up absent. Repeated dates in the list are each
				// passed on to AddBlockedDate.
				try
				{
					AddBlockedDate(serviceContractTemplate, date);
				}
				catch
				{
					continue;
				}
			}

			// The result is always false, and Save does not read it.
			return false;
		}

		/// <summary>
		/// Deletes all blocked dates of the specified ServiceContractTemplate.
		/// </summary>
		private static void DeleteBlockedDates(ServiceContractTemplate serviceContractTemplate)
		{
			ValidateEntity(serviceContractTemplate, "serviceContractTemplate");

			using(ServiceContractTemplateProvider provider =
				new ServiceContractTemplateProvider())
			{
				provider.DeleteBlockedDates(serviceContractTemplate);
			}
		}

		/// <summary>
		/// Adds a specified blocked date to the specified serviceContractTemplate.
		/// </summary>
		private static void AddBlockedDate(ServiceContractTemplate serviceContractTemplate, DateTime date)
		{
			ValidateEntity(serviceContractTemplate, "serviceContractTemplate");

			using(ServiceContractTemplateProvider provider =
				new ServiceContractTemplateProvider())
			{
				provider.AddBlockedDate(serviceContractTemplate, date);
			}
		}

		/// <summary>
		/// Retrieves the blocked dates for the specified serviceContractTemplate.
		/// </summary>
		private static ArrayList GetBlockedDates(ServiceContractTemplate serviceContractTemplate)
		{
			ValidateEntity(serviceContractTemplate, "serviceContractTemplate");

			using(ServiceContractTemplateProvider provider =
				new ServiceContractTemplateProvider())
			{
				return provider.GetBlockedDates(serviceContractTemplate);
			}
		}

		#endregion

		#region Public Static Members
		/// <summary>
		/// Deletes a specific <see cref="ServiceContractTemplate"/> entity.
		/// </summary>
		/// <param name="serviceContractTemplate">The <see cref="ServiceContractTemplate"/> entity to delete.</param>
		public static void Delete(ServiceContractTemplate serviceContractTemplate)
		{
			ValidateEntity(serviceContractTemplate, "serviceContractTemplate");

			using(ServiceContractTemplateProvider provider =
				new ServiceContractTemplateProvider())
			{
				// Unlike the status Delete, a constraint failure here is not caught and reaches
				// the caller, and no pending-deletion flag is set.
				provider.Delete(serviceContractTemplate);
			}
		}
		#endregion
	}
}
