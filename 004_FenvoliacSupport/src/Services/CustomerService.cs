using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides methods to communicate with the <see cref="cSupport"/> backend datastore for the <see cref="Customer"/> object.
	/// </summary>
	public class CustomerService
		: ServiceBase
	{
		#region ctor

		/// <summary>
		/// All members are static; the private constructor prevents instances.
		/// </summary>
		private CustomerService()
			: base()
		{
		}

		#endregion

		#region Get

		/// <summary>
		/// Gets the <see cref="Fenvolia.cSupport.Entities.Customer"/> object with the information contained in the data store for the specified identifier.
		/// </summary>
		/// <param name="identifier">The identifier to use to retrieve the data store information.</param>
		/// <param name="loadSpan">The parameters that control how much of the object to fill.</param>
		/// <returns>Returns an instance of the specified object with the objects fields filled with the data store information.
		/// <para>Returns <c>null</c> if entry is not found for the given identifier.</para></returns>
		public static Customer Get(int identifier, CustomerLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Customer customer = null;

			using (CustomerProvider provider = new CustomerProvider())
			{
				// Each single reference below (company, SLA, avatar, cost center, job function) is
				// filled through its own service only when three things hold. The span marked it
				// loaded, it points to a stored row rather than a new one, and its own properties
				// were requested.
				customer = provider.Get(identifier, loadSpan);
			}

			//if the companies exists and didn't have to be loaded, load them
			if (customer.LoadSpan.Company.State == LoadSpanState.Loaded && !customer.Company.IsNew && customer.LoadSpan.Company.LoadProperties)
			{
				CompanyService.Fill(customer.Company);
			}

			//if the service level agreements exists and didn't have to be loaded, load them
			if (customer.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Loaded && !customer.ServiceLevelAgreement.IsNew && customer.LoadSpan.ServiceLevelAgreement.LoadProperties)
			{
				ServiceLevelAgreementService.Fill(customer.ServiceLevelAgreement);
			}

			//if the avatar image exists and didn't have to be loaded, load it
			if (customer.LoadSpan.AvatarImage.State == LoadSpanState.Loaded && !customer.AvatarImage.IsNew && customer.LoadSpan.AvatarImage.LoadProperties)
			{
				UserAvatarImageService.Fill(customer.AvatarImage);
			}

			//if groups have to be loaded, load them
			if (customer.LoadSpan.Groups.Load)
			{
				// Each collection assignment is made between SetLoadingStatus(true) and
				// SetLoadingStatus(false). Save writes a collection only when its state is Dirty.
				customer.SetLoadingStatus(true);
				customer.Groups = GroupCollectionService.GetGroupsForMember(customer, customer.LoadSpan.Groups);
				customer.SetLoadingStatus(false);
			}

			//if other customers have to be loaded, load them
			if (customer.LoadSpan.OtherCustomersToNotify.Load)
			{
				customer.SetLoadingStatus(true);
				customer.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(customer, customer.LoadSpan.OtherCustomersToNotify);
				customer.SetLoadingStatus(false);
			}

			//if other support reps have to be loaded, load them
			if (customer.LoadSpan.OtherRepsToNotify.Load)
			{
				customer.SetLoadingStatus(true);
				customer.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(customer, customer.LoadSpan.OtherRepsToNotify);
				customer.SetLoadingStatus(false);
			}

			//if assets have to be loaded, load them
			if (customer.LoadSpan.Assets.Load)
			{
				customer.SetLoadingStatus(true);
				customer.Assets = AssetCollectionService.GetAssetsForWorkItem(customer, customer.LoadSpan.Assets);
				customer.SetLoadingStatus(false);
			}

			//if service contracts have to be loaded, load them
			if (customer.LoadSpan.ServiceContracts.Load)
			{
				customer.SetLoadingStatus(true);
				customer.ServiceContracts = ServiceContractCollectionService.GetForContainer(customer, customer.LoadSpan.ServiceContracts);
				customer.SetLoadingStatus(false);
			}

			//if companies have to be loaded, load them
			if (customer.LoadSpan.Companies.Load)
			{
				customer.SetLoadingStatus(true);
				customer.Companies = CompanyCollectionService.GetCustomersCompanies(customer, customer.LoadSpan.Companies);
				customer.SetLoadingStatus(false);
			}

			//if the cost center exists and didn't have to be loaded, load it
			if (customer.LoadSpan.CostCenter.State == LoadSpanState.Loaded && !customer.CostCenter.IsNew && customer.LoadSpan.CostCenter.LoadProperties)
			{
				CostCenterService.Fill(customer.CostCenter);
			}

			//if the job function exists and didn't have to be loaded, load it
			if (customer.LoadSpan.JobFunction.State == LoadSpanState.Loaded && !customer.JobFunction.IsNew && customer.LoadSpan.JobFunction.LoadProperties)
			{
				JobFunctionService.Fill(customer.JobFunction);
			}
			return customer;
		}

		/// <summary>
		/// Refreshes the <see cref="Fenvolia.cSupport.Entities.Customer"/> object with the information contained in the data store for the existing entry.
		/// </summary>
		/// <param name="customer">The customer to refresh.</param>
		internal static void Fill(Customer customer)
		{
			ValidateEntity(customer, "customer");

			// When the span asks for no properties, nothing is refreshed, collections included.
			if (customer.LoadSpan.LoadProperties)
			{
				using (CustomerProvider provider = new CustomerProvider())
				{
					provider.Fill(customer);
				}

				//if groups have to be loaded, load them
				if (customer.LoadSpan.Groups.Load && customer.LoadSpan.Groups.State != LoadSpanState.Dirty)
				{
					// A collection marked Dirty holds unsaved edits and is not reloaded, so a
					// refresh never discards them.
					customer.SetLoadingStatus(true);
					customer.Groups = GroupCollectionService.GetGroupsForMember(customer, customer.LoadSpan.Groups);
					customer.SetLoadingStatus(false);
				}

				//if other customers have to be loaded, load them
				if (customer.LoadSpan.OtherCustomersToNotify.Load && customer.LoadSpan.OtherCustomersToNotify.State != LoadSpanState.Dirty)
				{
					customer.SetLoadingStatus(true);
					customer.OtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(customer, customer.LoadSpan.OtherCustomersToNotify);
					customer.SetLoadingStatus(false);
				}

				//if other support reps have to be loaded, load them
				if (customer.LoadSpan.OtherRepsToNotify.Load && customer.LoadSpan.OtherRepsToNotify.State != LoadSpanState.Dirty)
				{
					customer.SetLoadingStatus(true);
					customer.OtherRepsToNotify = SupportRepresentativeCollectionService.GetOthersToNotify(customer, customer.LoadSpan.OtherRepsToNotify);
					customer.SetLoadingStatus(false);
				}

				//if assets have to be loaded, load them
				if (customer.LoadSpan.Assets.Load && customer.LoadSpan.Assets.State != LoadSpanState.Dirty)
				{
					customer.SetLoadingStatus(true);
					customer.Assets = AssetCollectionService.GetAssetsForWorkItem(customer, customer.LoadSpan.Assets);
					customer.SetLoadingStatus(false);
				}

				//if service contracts have to be loaded, load them
				if (customer.LoadSpan.ServiceContracts.Load && customer.LoadSpan.ServiceContracts.State != LoadSpanState.Dirty)
				{
					customer.SetLoadingStatus(true);
					customer.ServiceContracts = ServiceContractCollectionService.GetForContainer(customer, customer.LoadSpan.ServiceContracts);
					customer.SetLoadingStatus(false);
				}

				//if companies have to be loaded, load them
				if (customer.LoadSpan.Companies.Load && customer.LoadSpan.Companies.State != LoadSpanState.Dirty)
				{
					customer.SetLoadingStatus(true);
					customer.Companies = CompanyCollectionService.GetCustomersCompanies(customer, customer.LoadSpan.Companies);
					customer.SetLoadingStatus(false);
				}
			}
		}

		#endregion

		#region Save

		/// <summary>
		/// Saves the <see cref="Customer"/> object to the data store.
		/// </summary>
		/// <param name="customer">The instance of the <see cref="Customer"/> to save.</param>
		public static void Save(Customer customer)
		{
			bool UserCheckFormatLogin = false;
			bool UserCheckFormatLoginSecondary = false;

			ValidateEntity(customer, "customer", false);

			// Nothing changed: return without validating required fields, auditing or opening a
			// transaction.
			if (customer.LoadSpan.IsDirty == false)
				return;

			// The name and e-mail duplicate check runs for every new customer. For an existing
			// customer it runs whenever first name, last name or e-mail changed. All three fields
			// are used together even if only one changed.
			bool customerCheckDupes = customer.IsNew;
			Customer dupEntity = null;
			Customer dupLoginEntry = null;
			Customer dupSecondaryLoginEntry = null;

			// Validate Guid
			if (customer.IsNew)
			{
				// A new customer must have Guid, FirstName, LastName, EmailAddress and Source all
				// assigned. For an existing customer only the fields that changed are checked.
				if (customer.LoadSpan.Guid.State != LoadSpanState.Dirty)
					throw new ArgumentException("The field is required and must be assigned a value.", "customer.Guid");
			}

			if (customer.LoadSpan.Guid.State == LoadSpanState.Dirty)
			{
				// Checked whenever the Guid is assigned, for new and existing customers alike;
				// Guid.Empty is never accepted.
				if (customer.Guid == Guid.Empty)
					throw new ArgumentOutOfRangeException("customer.Guid", customer.Guid, "The value is not valid.");
			}

			// Validate FirstName
			if (customer.IsNew)
			{
				if (customer.LoadSpan.FirstName.State != LoadSpanState.Dirty)
					throw new ArgumentException("The field is required and must be assigned a value.", "customer.FirstName");
			}

			if (customer.LoadSpan.FirstName.State == LoadSpanState.Dirty)
			{
				customerCheckDupes = true;
			}

			// Validate LastName
			if (customer.IsNew)
			{
				if (customer.LoadSpan.LastName.State != LoadSpanState.Dirty)
					throw new ArgumentException("The field is required and must be assigned a value.", "customer.LastName");
			}

			if (customer.LoadSpan.LastName.State == LoadSpanState.Dirty)
			{
				customerCheckDupes = true;
			}

			// Validate EmailAddress
			if (customer.IsNew)
			{
				if (customer.LoadSpan.EmailAddress.State != LoadSpanState.Dirty)
					throw new ArgumentException("The field is required and must be assigned a value.", "customer.EmailAddress");
			}

			if (customer.LoadSpan.EmailAddress.State == LoadSpanState.Dirty)
			{
				// A changed e-mail must be neither null nor empty.
				if (customer.EmailAddress == null)
					throw new ArgumentNullException("customer.EmailAddress", "The parameter cannot be null.");

				if (customer.EmailAddress == string.Empty)
					throw new ArgumentOutOfRangeException("customer.EmailAddress", customer.EmailAddress, "The value is not valid.");
			}

			if (customer.LoadSpan.EmailAddress.State == LoadSpanState.Dirty)
			{
				customerCheckDupes = true;
			}

			// Validate Source
			if (customer.IsNew)
			{
				if (customer.LoadSpan.Source.State != LoadSpanState.Dirty)
					throw new ArgumentException("The field is required and must be assigned a value.", "Source");
			}

			if (customer.LoadSpan.Source.State == LoadSpanState.Dirty)
			{
				// Only -1 is rejected for Source; every other value passes.
				if (customer.Source == -1)
					throw new ArgumentOutOfRangeException("customer.Source", customer.Source, "The value is not valid.");
			}

			// A login is checked for duplicates only when it changed to a non-empty value, so
			// clearing it skips the check. The secondary login follows the same rule.
			if (customer.LoadSpan.Login.State == LoadSpanState.Dirty)
				UserCheckFormatLogin = customer.Login != string.Empty;

			if (customer.LoadSpan.SecondaryLogin.State == LoadSpanState.Dirty)
				UserCheckFormatLoginSecondary = customer.SecondaryLogin != string.Empty;

			try
			{
				// Create audit
				CustomerAuditHistory history = new CustomerAuditHistory(0, new CustomerAuditHistoryLoadSpan(true));
				history.CreatedDate = System.DateTime.Now;
				// The audit entry is taken before the insert or update and before dirty states are
				// reset, while the changed fields can still be seen.
				history.Entry = AuditService.Audit(customer);

				SupportRepresentativeLoadSpan spanRep = new SupportRepresentativeLoadSpan(false);
				spanRep.DisplayName.Load = true;

				try
				{
					// If the current support rep cannot be resolved, any exception is swallowed
					// and the history owner falls back to identifier 0, so building the audit
					// never stops the save.
					history.Owner = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, spanRep);
				}
				catch (Exception)
				{
					history.Owner = new SupportRepresentative(0, spanRep);
				}

				// The transaction starts only after validation and audit preparation. Errors in
				// those steps leave no transaction open, which is why the catch checks
				// InTransaction.
				TransactionManager.BeginTransaction();

				using (CustomerProvider provider = new CustomerProvider())
				{
					// Loads no properties; only whether a match comes back is used below.
					CustomerLoadSpan spanCustomer = new CustomerLoadSpan(false);

					if (customerCheckDupes == true)
					{
						customer.LoadSpan.FirstName.Load = true;
						customer.LoadSpan.LastName.Load = true;
						customer.LoadSpan.EmailAddress.Load = true;
						dupEntity = provider.GetDuplicateEntity(customer, spanCustomer);
					}

					if (UserCheckFormatLogin == true)
					{
						customer.LoadSpan.Login.Load = true;
						dupLoginEntry = provider.GetDuplicateLoginEntry(customer, spanCustomer);
					}

					if (UserCheckFormatLoginSecondary == true)
					{
						customer.LoadSpan.SecondaryLogin.Load = true;
						dupSecondaryLoginEntry = provider.GetDuplicateSecondaryLoginEntry(customer, spanCustomer);
					}

					// All the duplicate lookups run first, but only one duplicate is reported. The
					// order is name and e-mail, then login, then secondary login.
					if (dupEntity != null)
					{
						string message = string.Format("A customer with the name \"{0} {1}\" and email address \"{2}\" already exists.",
										customer.FirstName.ToString(),
										customer.LastName.ToString(),
										customer.EmailAddress.ToString());
						throw new DuplicateEntryException(message)
						{
							Parameters =
								{
									{ "FirstName", customer.FirstName.ToString() },
									{ "LastName", customer.LastName.ToString() },
									{ "EmailAddress", customer.EmailAddress.ToString() }
								},
						};
					}
					else if (dupLoginEntry != null)
					{
						string message = string.Format("A customer with the EUD user name \"{0}\" already exists.", customer.Login);
						throw new DuplicateEntryException(message)
						{
							Parameters =
								{
									{ "User Name", customer.Login.ToString() },
								},
						};
					}
					else if (dupSecondaryLoginEntry != null)
					{
						string message = string.Format("A customer with the EUD secondary user name \"{0}\" already exists.", customer.SecondaryLogin);
						throw new DuplicateEntryException(message)
						{
							Parameters =
								{
									{ "Secondary User Name", customer.SecondaryLogin.ToString() },
								},
						};
					}

					// If a company is set, make the customer part of that company only,
					// so that the customer will not have multi level company association.
					if (!SysConfig.Global.UseMultiLevelCompanies && customer.LoadSpan.Company.State == LoadSpanState.Dirty
						&& !customer.Company.IsNew)
					{
						customer.LoadSpan.Companies.Load = true;
						customer.Companies.Clear();
						customer.Companies.Add(new Entities.Company(customer.Company.Identifier));
					}

					if (customer.IsNew == true)
						provider.Insert(customer);
					else
						provider.Update(customer);

					// Built after the insert or update so it refers to the customer's identifier
					// as it stands after the write. An empty audit entry writes no history row,
					// but the customer is still saved.
					history.Customer = new Customer(customer.Identifier);
					if (string.IsNullOrEmpty(history.Entry) == false)
						CustomerAuditHistoryService.Save(history);
				}

				//if groups have been changed, save them
				if (customer.LoadSpan.Groups.State == LoadSpanState.Dirty)
				{
					GroupService.SaveGroupsForMember(customer);
				}

				//if other customers have been changed, save them
				if (customer.LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Dirty)
				{
					SaveOthersToNotify(customer);
				}

				//if other support reps have been changed, save them
				if (customer.LoadSpan.OtherRepsToNotify.State == LoadSpanState.Dirty)
				{
					SupportRepresentativeService.SaveOthersToNotify(customer);
				}

				//if assets have been changed, save them
				if (customer.LoadSpan.Assets.State == LoadSpanState.Dirty)
				{
					AssetService.SaveAssetsForWorkItem(customer);
				}

				//if service contracts have been changed, save them
				if (customer.LoadSpan.ServiceContracts.State == LoadSpanState.Dirty)
				{
					SaveServiceContracts(customer);
				}

				// if companies have been changed, save them
				if (customer.LoadSpan.Companies.State == LoadSpanState.Dirty)
				{
					SaveCompanies(customer);
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception e)
			{
				// Whatever the error, an open transaction is rolled back and the exception is
				// rethrown. A duplicate is rolled back without the exception; any other error is
				// handed to Rollback.
				if (TransactionManager.InTransaction)
				{
					if (e is DuplicateEntryException)
						TransactionManager.ActiveTransaction.Rollback();
					else
						TransactionManager.ActiveTransaction.Rollback(e);
				}
				throw;
			}

			// Dirty states are reset only after a successful commit. On any exception this line is
			// skipped, so the span still shows the same fields as dirty and a retried Save writes
			// them again.
			UpdateDirtyLoadSpanStatuses(customer.LoadSpan);
		}

		#endregion

		#region Delete

		/// <summary>
		/// Deletes the specified instance of the <see cref="Customer"/> from the data store.
		/// </summary>
		/// <param name="customer">The instance of the <see cref="Customer"/> to delete.</param>
		public static void Delete(Customer customer)
		{
			ValidateEntity(customer, "customer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				try
				{
					TransactionManager.BeginTransaction();

					// A constraint failure on delete is taken to mean the customer is still
					// referenced, so the customer is flagged as pending deletion instead. Its load
					// span is swapped for an empty one so the nested Save writes only
					// PendingDeletion and Source. The original span is then restored so the
					// caller's other unsaved edits stay marked dirty. A customer already pending
					// deletion is left as is, and the transaction commits with no change.
					try
					{
						//remove ourselves from other customers' others to notify collections
						provider.RemoveCustomerFromOthersToNotify(customer);

						//actually delete the customer
						provider.Delete(customer);
					}
					catch (FenvoliaConstraintException)
					{
						//customer must have pending incidents so say it is pending deletion now
						customer.LoadSpan.PendingDeletion.Load = true;

						//if the customer is not already pending deletion
						if (!customer.PendingDeletion)
						{
							//remember its load span
							CustomerLoadSpan spanCustomer = customer.LoadSpan;

							//get rid of its load span
							customer.SetLoadSpan(new CustomerLoadSpan(false));

							//say it is pending deletion
							customer.PendingDeletion = true;

							//save the source property so it can be cleared on commit which fires the audit
							customer.LoadSpan.Source.Load = true;

							//save the customer with only the pending deletion and source fields marked
							Save(customer);

							//the pending delete load span will already be dirty
							//so set it to loaded so that it will be available to other calling methods after this method is complete
							spanCustomer.PendingDeletion.SetState(LoadSpanState.Loaded);

							//set the load span to that which we remembered
							customer.SetLoadSpan(spanCustomer);
						}
					}

					// Commits either the delete or the pending-deletion flag.
					TransactionManager.ActiveTransaction.Commit();
				}
				catch (Exception e)
				{
					if (TransactionManager.InTransaction)
					{
						if (e is DuplicateEntryException)
							TransactionManager.ActiveTransaction.Rollback();
						else
							TransactionManager.ActiveTransaction.Rollback(e);
					}
					throw;
				}
			}
		}

		#endregion

		#region Others To Notify

		/// <summary>
		/// Saves the others to notify to the data store.
		/// </summary>
		/// <param name="othersToNotifyContainer">The others notify container to save.</param>
		public static void SaveOthersToNotify(IOthersToNotifyContainer othersToNotifyContainer)
		{
			// A container that is not an EntityBase reaches ValidateEntity as null.
			ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");

			//get the current collection of others to be notified of changes in this object
			CustomerCollection currentOtherCustomersToNotify = CustomerCollectionService.GetOthersToNotify(othersToNotifyContainer, new CustomerLoadSpan(false));

			// Reconciles the stored list with the in-memory one. For example, stored {A, B} and
			// wanted {B, C} removes A, adds C and leaves B alone. Removed entries are also dropped
			// from the stored copy before the add pass compares against it.
			CustomerCollection toDelete = new CustomerCollection();

			//figure out which, if any, are in the current collection but not the new collection
			foreach (Customer otherToNotify in currentOtherCustomersToNotify)
			{
				if (!othersToNotifyContainer.OtherCustomersToNotify.Contains(otherToNotify))
				{
					toDelete.Add(otherToNotify);
				}
			}

			//remove any that are in the current collection but not the new one
			using (CustomerProvider provider = new CustomerProvider())
			{
				foreach (Customer otherToNotify in toDelete)
				{
					provider.RemoveOtherToNotify(othersToNotifyContainer, otherToNotify);
					currentOtherCustomersToNotify.Remove(otherToNotify);
				}

				//now go through the others in the new collection and add any that aren't currently in the old
				foreach (Customer otherToNotify in othersToNotifyContainer.OtherCustomersToNotify)
				{
					if (!currentOtherCustomersToNotify.Contains(otherToNotify))
					{
						provider.AddOtherToNotify(othersToNotifyContainer, otherToNotify);
					}
				}
			}
		}

		/// <summary>
		/// Removes all others to notify for the specified container it the instance of the data store.
		/// </summary>
		/// <param name="othersToNotifyContainer">The 'others' container to delete.</param>
		internal static void RemoveOthersToNotify(IOthersToNotifyContainer othersToNotifyContainer)
		{
			ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				provider.RemoveOthersToNotify(othersToNotifyContainer);
			}
		}

		#endregion

		#region Other

		/// <summary>
		/// Handles the SLA change on the customer by potentially changing the effective SLAs of open and pending incidents.
		/// </summary>
		/// <param name="customer">The customer that has the potential for SLA changes on its open and pending incidents.</param>
		public static void HandleSlaChange(Customer customer)
		{
			//initialize a load span to be used to get the incidents we may need to update
			IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
			// An incident is re-saved only when it follows the customer's SLA, or the customer has
			// none, and its current SLA matrix now gives a different effective SLA. The re-save is
			// recorded with a blank support rep, the current time and the EffectiveSlaChanged
			// event.
			loadSpan.CurrentSlaMatrix.LoadAllProperties();
			loadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
			loadSpan.Number.Load = true;
			loadSpan.LastEscalationDate.Load = true;
			loadSpan.ModifiedBy.Load = true;
			loadSpan.ModifiedDate.Load = true;
			loadSpan.CreatedDate.Load = true;
			loadSpan.EffectiveSla.LoadAllProperties();
			loadSpan.EscalationEvent.Load = true;
			loadSpan.AutoRouteLevel.Load = true;
			loadSpan.Priority.Load = true;
			loadSpan.Customer.ServiceLevelAgreement.Name.Load = true;
			loadSpan.SlaClosureNotificationStatus.Load = true;
			loadSpan.Source.Load = true;
			loadSpan.MissedEmergencyEscalationsCount.Load = true;
			loadSpan.EffectiveSla.Name.Load = true;
			loadSpan.Status.Type.Load = true;
			loadSpan.Status.Label.Load = true;
			loadSpan.Assignee.Load = true;

			//create the load span which will get what we are looking for
			IncidentStatusTypes loadSpanStatusTypes = 0;

			// The statuses are flags combined with OR, so resolved incidents are fetched along
			// with open and pending ones.
			loadSpanStatusTypes |= IncidentStatusTypes.Open;
			loadSpanStatusTypes |= IncidentStatusTypes.Pending;
			loadSpanStatusTypes |= IncidentStatusTypes.Resolved;

			//grab the incidents for the customer
			IncidentCollection incidents = IncidentCollectionService.Get(loadSpan, loadSpanStatusTypes, customer);

			//for each incident...
			foreach (Incident incident in incidents)
			{
				//make sure that if a customer SLA is being used that it is no longer valid and must be checked against
				if (incident.Customer.ServiceLevelAgreement == incident.EffectiveSla || incident.Customer.ServiceLevelAgreement.IsNew)
				{
					//make sure that the effective SLA has changed
					if (incident.EffectiveSla != incident.CurrentSlaMatrix.EffectiveSla)
					{
						//set who modified the incident to the blank support rep
						incident.ModifiedBy = new SupportRepresentative();

						//set when the incident was modified
						incident.ModifiedDate = System.DateTime.Now;

						//set the effective level changed escalation event
						incident.EscalationEvent = EscalationEvents.EffectiveSlaChanged;

						//save the incident
						IncidentService.Save(incident);
					}
				}
			}
		}

		/// <summary>
		/// Handles the company change on the customer by potentially changing the effective SLAs of open and pending incidents.
		/// </summary>
		/// <param name="customer">The customer that has the potential for company changes on its open and pending incidents.</param>
		public static void HandleCompanyChange(Customer customer)
		{
			//initialize a load span to be used to get the incidents we may need to update
			IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
			// Same rule as for an SLA change, but keyed on the company's SLA and recorded with the
			// CompanyChanged event. The company SLA name is loaded for that comparison.
			loadSpan.CurrentSlaMatrix.LoadAllProperties();
			loadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
			loadSpan.Number.Load = true;
			loadSpan.LastEscalationDate.Load = true;
			loadSpan.ModifiedBy.Load = true;
			loadSpan.ModifiedDate.Load = true;
			loadSpan.CreatedDate.Load = true;
			loadSpan.EffectiveSla.LoadAllProperties();
			loadSpan.EscalationEvent.Load = true;
			loadSpan.AutoRouteLevel.Load = true;
			loadSpan.Priority.Load = true;
			loadSpan.Customer.ServiceLevelAgreement.Name.Load = true;
			loadSpan.Company.ServiceLevelAgreement.Name.Load = true;
			loadSpan.SlaClosureNotificationStatus.Load = true;
			loadSpan.Source.Load = true;
			loadSpan.MissedEmergencyEscalationsCount.Load = true;
			loadSpan.EffectiveSla.Name.Load = true;
			loadSpan.Status.Type.Load = true;
			loadSpan.Status.Label.Load = true;
			loadSpan.Assignee.Load = true;

			//create the load span which will get what we are looking for
			IncidentStatusTypes loadSpanStatusTypes = 0;

			loadSpanStatusTypes |= IncidentStatusTypes.Open;
			loadSpanStatusTypes |= IncidentStatusTypes.Pending;
			loadSpanStatusTypes |= IncidentStatusTypes.Resolved;

			//grab the incidents for the customer
			IncidentCollection incidents = IncidentCollectionService.Get(loadSpan, loadSpanStatusTypes, customer);

			//for each incident...
			foreach (Incident incident in incidents)
			{
				//make sure that if a company SLA is being used that it is no longer valid and must be checked against
				if (incident.Company.ServiceLevelAgreement == incident.EffectiveSla || incident.Company.ServiceLevelAgreement.IsNew)
				{
					//make sure that the effective SLA has changed
					if (incident.EffectiveSla != incident.CurrentSlaMatrix.EffectiveSla)
					{
						//set who modified the incident to the blank support rep
						incident.ModifiedBy = new SupportRepresentative();

						//set when the incident was modified
						incident.ModifiedDate = System.DateTime.Now;

						//set the company changed escalation event
						incident.EscalationEvent = EscalationEvents.CompanyChanged;

						//save the incident
						IncidentService.Save(incident);
					}
				}
			}
		}

		/// <summary>
		/// This method will find or optionally create a 
		/// customer based on the passed in first, last and email address.
		/// </summary>
		/// <param name="customer">The customer values to search for.</param>
		/// <param name="createNew">If true and no customer is found, save the passed in object to the datastore.</param>
		/// <returns>Returns a customer that was found or created.</returns>
		public static Customer GetCustomerByFirstLastEmail(Customer customer, bool createNew)
		{
			// Same as calling with createCompany false.
			return GetCustomerByFirstLastEmail(customer, createNew, false);
		}

		/// <summary>
		/// This method will find or optionally create a
		/// customer based on the passed in first, last and email address.
		/// </summary>
		/// <param name="customer">The customer values to search for.</param>
		/// <param name="createNew">If true and no customer is found, save the passed in object to the datastore.</param>
		/// <param name="createCompany">If createNew is true, check if the Company is new also, and create, default is false</param>
		/// <returns>Returns a customer that was found or created.</returns>
		public static Customer GetCustomerByFirstLastEmail(Customer customer, bool createNew, bool createCompany)
		{
			ValidateEntity(customer, "customer", false);

			Customer result = null;

			using (CustomerProvider provider = new CustomerProvider())
			{
				result = provider.GetCustomerByFirstLastEmail(customer);
			}

			// A result with IsNew set means no stored customer matched. If createNew is off, or
			// first name, last name or e-mail is empty, that unsaved instance is returned as is.
			if (result.IsNew)
			{
				if (createNew && !string.IsNullOrEmpty(customer.FirstName) && !string.IsNullOrEmpty(customer.LastName) && !string.IsNullOrEmpty(customer.EmailAddress))
				{
					string companyName = customer.Company.Name;

					// The company is looked up by name and created with a fresh Guid if it is not
					// found. With createCompany false, the customer's Company is kept as given.
					if (createCompany && companyName.Length > 0)
					{
						Company company = null;

						try
						{
							company = CompanyService.Get(companyName, new CompanyLoadSpan(false));
						}
						catch (EntryNotFoundException)
						{
							company = new Company();
							company.Guid = Guid.NewGuid();
							company.Name = companyName;
							CompanyService.Save(company);
						}

						customer.Company = company;
					}

					// A fresh Guid is needed because Save rejects a new customer without one.
					customer.Guid = Guid.NewGuid();
					Save(customer);

					result = customer;
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the customer configurations (EUD Home Layout Preferences) for the specified customer and EUD ID
		/// </summary>
		/// <param name="customer">The customer that has configurations.</param>
		/// <param name="eudID">The EUD ID that there is a layout for.</param>
		/// <returns>Returns the EUD Home Layout Preference  if there is one.  If not a new one is created</returns>
		public static EudHomePageLayoutPreference GetEudHomePageLayout(Customer customer, int eudID)
		{
			EudHomePageLayoutPreferenceCollection configCollection = EudHomePageLayoutPreferenceCollectionService.Get(
				new EntityQuery()
				{
					SearchFilters =
					{
						new EntityQuery.SearchFilterCriteria ( "EudID", EntityQuery.SearchFilterCondition.Is, eudID ),
						new EntityQuery.SearchFilterCriteria ( "CustomerID", EntityQuery.SearchFilterCondition.Is, customer.Identifier ),
					}
				}, new EudHomePageLayoutPreferenceLoadSpan(true));

			// Only the first match is used. With no match a new, unsaved preference is returned
			// and nothing is written.
			if (configCollection.Count > 0)
				return configCollection[0];

			return (new EudHomePageLayoutPreference());
		}


		#region Service Contracts

		/// <summary>
		/// Adds the <see cref="Customer"/> to the <see cref="ServiceContract"/>
		/// </summary>
		/// <param name="serviceContract">The <see cref="ServiceContract"/> to add the <see cref="Customer"/> to.</param>
		/// <param name="customer">The <see cref="Customer"/> to add to the <see cref="ServiceContract"/></param>
		public static void AddServiceContractCustomer(ServiceContract serviceContract, Customer customer)
		{
			ValidateEntity(serviceContract, "serviceContract");
			ValidateEntity(customer, "customer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				provider.AddServiceContractCustomer(serviceContract, customer);
			}
		}

		/// <summary>
		/// Removes the <see cref="Customer"/> from the <see cref="ServiceContract"/>
		/// </summary>
		/// <param name="serviceContract">The <see cref="ServiceContract"/> to remove the <see cref="Customer"/> from.</param>
		/// <param name="customer">The <see cref="Customer"/> to remove from the <see cref="ServiceContract"/></param>
		public static void RemoveServiceContractCustomer(ServiceContract serviceContract, Customer customer)
		{
			ValidateEntity(serviceContract, "serviceContract");
			ValidateEntity(customer, "customer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				provider.RemoveServiceContractCustomer(serviceContract, customer);
			}
		}

		/// <summary>
		/// Adds the <see cref="Customer"/> as the specified <see cref="ServiceContractContactType"/> to the <see cref="ServiceContract"/>
		/// </summary>
		/// <param name="serviceContract">The <see cref="ServiceContract"/> to add the <see cref="Customer"/> to.</param>
		/// <param name="customer">The <see cref="Customer"/> to add to the <see cref="ServiceContract"/></param>
		/// <param name="serviceContractContactType">The <see cref="ServiceContractContactType"/> of the contact.</param>
		public static void AddServiceContractCustomerContact(ServiceContract serviceContract, Customer customer, ServiceContractContactType serviceContractContactType)
		{
			ValidateEntity(serviceContract, "serviceContract");
			ValidateEntity(customer, "customer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				provider.AddServiceContractCustomerContact(serviceContract, customer, serviceContractContactType);
			}
		}

		/// <summary>
		/// Removes the <see cref="Customer"/> as the specified <see cref="ServiceContractContactType"/> from the <see cref="ServiceContract"/>
		/// </summary>
		/// <param name="serviceContract">The <see cref="ServiceContract"/> to remove the <see cref="Customer"/> from.</param>
		/// <param name="customer">The <see cref="Customer"/> to remove from the <see cref="ServiceContract"/></param>
		/// <param name="serviceContractContactType">The <see cref="ServiceContractContactType"/> of the contact.</param>
		public static void RemoveServiceContractCustomerContact(ServiceContract serviceContract, Customer customer, ServiceContractContactType serviceContractContactType)
		{
			ValidateEntity(serviceContract, "serviceContract");
			ValidateEntity(customer, "customer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				provider.RemoveServiceContractCustomerContact(serviceContract, customer, serviceContractContactType);
			}
		}

		/// <summary>
		/// Adds the <see cref="Customer"/> as the specified <see cref="ServiceContractContactType"/> to the <see cref="ServiceContractTemplate"/>
		/// </summary>
		/// <param name="serviceContractTemplate">The <see cref="ServiceContractTemplate"/> to add the <see cref="Customer"/> to.</param>
		/// <param name="customer">The <see cref="Customer"/> to add to the <see cref="ServiceContractTemplate"/></param>
		/// <param name="serviceContractContactType">The <see cref="ServiceContractContactType"/> of the contact.</param>
		public static void AddServiceContractTemplateCustomerContact(ServiceContractTemplate serviceContractTemplate, Customer customer, ServiceContractContactType serviceContractContactType)
		{
			ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
			ValidateEntity(customer, "customer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				provider.AddServiceContractTemplateCustomerContact(serviceContractTemplate, customer, serviceContractContactType);
			}
		}

		/// <summary>
		/// Removes the <see cref="Customer"/> as the specified <see cref="ServiceContractContactType"/> from the <see cref="ServiceContractTemplate"/>
		/// </summary>
		/// <param name="serviceContractTemplate">The <see cref="ServiceContractTemplate"/> to remove the <see cref="Customer"/> from.</param>
		/// <param name="customer">The <see cref="Customer"/> to remove from the <see cref="ServiceContractTemplate"/></param>
		/// <param name="serviceContractContactType">The <see cref="ServiceContractContactType"/> of the contact.</param>
		public static void RemoveServiceContractTemplateCustomerContact(ServiceContractTemplate serviceContractTemplate, Customer customer, ServiceContractContactType serviceContractContactType)
		{
			ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
			ValidateEntity(customer, "customer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				provider.RemoveServiceContractTemplateCustomerContact(serviceContractTemplate, customer, serviceContractContactType);
			}
		}

		/// <summary>
		/// Saves the <see cref="ServiceContract"/>es for the specified <see cref="Customer"/>.
		/// </summary>
		/// <param name="customer">The <see cref="Customer"/> to save the <see cref="ServiceContract"/>es for.</param>
		private static void SaveServiceContracts(Customer customer)
		{
			//get the current collection of Service Contracts for this customer from the datastore
			ServiceContractCollection currentServiceContracts = ServiceContractCollectionService.GetForContainer(customer, new ServiceContractLoadSpan(false));
			// Same reconciliation as for others to notify. For example, stored {X, Y} and wanted
			// {Y, Z} removes the customer from X and adds it to Z. Each removal and addition opens
			// its own provider.
			ServiceContractCollection toDelete = new ServiceContractCollection();

			//figure out which, if any, are in the current collection but not the new collection
			foreach (ServiceContract serviceContract in currentServiceContracts)
			{
				if (!customer.ServiceContracts.Contains(serviceContract))
				{
					toDelete.Add(serviceContract);
				}
			}
			foreach (ServiceContract serviceContract in toDelete)
			{
				RemoveServiceContractCustomer(serviceContract, customer);
				currentServiceContracts.Remove(serviceContract);
			}

			//now go through the ServiceContracts in the new collection and add any that aren't currently in the old
			foreach (ServiceContract serviceContract in customer.ServiceContracts)
			{
				if (!currentServiceContracts.Contains(serviceContract))
				{
					AddServiceContractCustomer(serviceContract, customer);
				}
			}
		}
		#endregion


		#region Companies

		/// <summary>
		/// Adds a <see cref="Customer"/> to a <see cref="Company"/>
		/// </summary>
		/// <param name="company">The <see cref="Company"/> to add the <see cref="Customer"/> to.</param>
		/// <param name="customer">The <see cref="Customer"/> to add to the <see cref="Company"/></param>
		public static void AddCompanyCustomer(Company company, Customer customer)
		{
			ValidateEntity(company, "company");
			ValidateEntity(customer, "customer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				provider.AddCompanyCustomer(company, customer);
			}
		}

		/// <summary>
		/// Removes a <see cref="Customer"/> from the specified <see cref="Company"/>
		/// </summary>
		/// <param name="company">The <see cref="Company"/> to remove the <see cref="Customer"/> from.</param>
		/// <param name="customer">The <see cref="Customer"/> to remove from the <see cref="Company"/></param>
		public static void RemoveCompanyCustomer(Company company, Customer customer)
		{
			ValidateEntity(company, "company");
			ValidateEntity(customer, "customer");

			using (CustomerProvider provider = new CustomerProvider())
			{
				provider.RemoveCompanyCustomer(company, customer);
			}
		}

		/// <summary>
		/// Saves companies to a <see cref="Customer"/>.
		/// </summary>
		/// <param name="customer">The <see cref="Customer"/> to save the companies for.</param>
		private static void SaveCompanies(Customer customer)
		{
			//get the current collection of companies for this customer
			CompanyCollection currentCompanies = CompanyCollectionService.GetCustomersCompanies(customer, new CompanyLoadSpan(false));
			// Same reconciliation for company links: links absent from customer.Companies are
			// removed first, then new ones are added.
			CompanyCollection toDelete = new CompanyCollection();

			//figure out which, if any, are in the current collection but not the new collection
			foreach (Company company in currentCompanies)
			{
				if (!customer.Companies.Contains(company))
				{
					toDelete.Add(company);
				}
			}

			foreach (Company company in toDelete)
			{
				CompanyService.RemoveCustomerCompany(customer, company);
				currentCompanies.Remove(company);
			}

			//now go through the Companies in the new collection and add any that aren't currently in the old
			foreach (Company company in customer.Companies)
			{
				if (!currentCompanies.Contains(company))
				{
					CompanyService.AddCustomerCompany(customer, company);
				}
			}
		}

		#endregion

		#endregion
	}
}
