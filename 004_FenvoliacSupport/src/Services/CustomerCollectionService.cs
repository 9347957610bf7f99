#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.Services;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

#endregion

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This class is the 'CustomerCollection' service class.
	/// </summary>
	[ToolboxItem(false)]
	public class CustomerCollectionService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Declare private default constructor to prevent default constructor.
		/// </summary>
		private CustomerCollectionService()
		{
		}

		#endregion Constructors

		#region GetCount

		/// <summary>
		/// See <see cref="Fenvolia.cSupport.Providers.CustomerCollectionProvider.GetCollectionCount">CustomerCollectionProvider.GetCollectionCount</see> for more information.
		/// </summary>
		public static int GetCount()
		{
			// A null query and false are passed, so entities pending deletion are left out by
			// default.
			return GetCount(null, false);
		}

		/// <summary>
		/// See <see cref="Fenvolia.cSupport.Providers.CustomerCollectionProvider.GetCollectionCount">CustomerCollectionProvider.GetCollectionCount</see> for more information.
		/// </summary>
		public static int GetCount(bool includePendingDeletion)
		{
			// A null query is passed, so the only filter is the pending-deletion flag.
			return GetCount(null, includePendingDeletion);
		}

		/// <summary>
		/// See <see cref="Fenvolia.cSupport.Providers.CustomerCollectionProvider.GetCollectionCount">CustomerCollectionProvider.GetCollectionCount</see> for more information.
		/// </summary>
		public static int GetCount(EntityQuery query)
		{
			// Entities pending deletion are left out by default.
			return GetCount(query, false);
		}

		/// <summary>
		/// See <see cref="Fenvolia.cSupport.Providers.CustomerCollectionProvider.GetCollectionCount">CustomerCollectionProvider.GetCollectionCount</see> for more information.
		/// </summary>
		public static int GetCount(EntityQuery query, bool includePendingDeletion)
		{
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				// No arguments are checked for counts, and a null query goes to the provider as
				// given.
				return customerCollectionProvider.GetCollectionCount(query, includePendingDeletion);
			}
		}

		/// <summary>
		/// See <see cref="Fenvolia.cSupport.Providers.CustomerCollectionProvider.GetCountForCustomerSelect">CustomerCollectionProvider.GetCountForCustomerSelect</see> for more information.
		/// </summary>
		public static int GetCountForCustomerSelect(EntityQuery query)
		{
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetCountForCustomerSelect(query);
			}
		}

		#endregion

		#region Get

		/// <summary>
		/// Retrieves all the entities in the database.
		/// </summary>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(CustomerLoadSpan loadSpan)
		{
			// Entities pending deletion are left out by default.
			return Get(loadSpan, false);
		}

		/// <summary>
		/// Retrieves all the entities in the database.
		/// </summary>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <param name="includePendingDeletion">If true, will include entities that have pendingDeletion set to true.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(CustomerLoadSpan loadSpan, bool includePendingDeletion)
		{
			// The load span is checked before any provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.Get(loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Retrieves all the entities in the database.
		/// </summary>
		/// <param name="query">The query to use to filter entities.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="query"/> is null or <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(EntityQuery query, CustomerLoadSpan loadSpan)
		{
			// Entities pending deletion are left out by default.
			return Get(query, loadSpan, false);
		}

		/// <summary>
		/// Retrieves all the entities in the database.
		/// </summary>
		/// <param name="query">The query to use to filter entities.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <param name="includePendingDeletion">If true, will include entities that have PendingDeletion set to true.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="query"/> is null or <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(EntityQuery query, CustomerLoadSpan loadSpan, bool includePendingDeletion)
		{
			// The query is checked before the load span, so when both are null the error names
			// query.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.Get(query, loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Retrieves all <see cref="CustomerCollection"/> entities with <see cref="CustomerColumn.Guid"/> values in the <paramref name="identifiers"/> collection.
		/// </summary>
		/// <param name="identifiers">The collection of identifiers to use to retrieve the collection.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="identifiers"/> is null or <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(int[] identifiers, CustomerLoadSpan loadSpan)
		{
			// Only the load span is checked here. identifiers is passed to the provider as given.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.Get(identifiers, loadSpan);
			}
		}

		#region Company

		/// <summary>
		/// Retrieves all the entities from the database that relate to a <see cref="Fenvolia.cSupport.Entities.Company"/> entity.
		/// </summary>
		/// <param name="company">The <see cref="Fenvolia.cSupport.Entities.Company"/> key.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(Fenvolia.cSupport.Entities.Company company, CustomerLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				// Entities pending deletion are left out. Only the load span is checked, and
				// company is passed as given.
				return customerCollectionProvider.Get(company, loadSpan, false);
			}
		}

		/// <summary>
		/// Retrieves all the entities from the database that relate to a <see cref="Fenvolia.cSupport.Entities.Company"/> entity.
		/// </summary>
		/// <param name="company">The <see cref="Fenvolia.cSupport.Entities.Company"/> key.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <param name="includePendingDeletion">If true, will include entities that have PendingDeletion set to true.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(Fenvolia.cSupport.Entities.Company company, CustomerLoadSpan loadSpan, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.Get(company, loadSpan, includePendingDeletion);
			}
		}

		#endregion Company

		#region ApprovalCycle

		/// <summary>
		/// Retrieves all the entities from the database that relate to a <see cref="Fenvolia.cSupport.Entities.ApprovalCycle"/> entity.
		/// </summary>
		/// <param name="approvalCycle">The <see cref="Fenvolia.cSupport.Entities.ApprovalCycle"/> key.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(Fenvolia.cSupport.Entities.ApprovalCycle approvalCycle, CustomerLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				// Only the load span is checked. approvalCycle is passed as given, and this lookup
				// takes no pending-deletion flag.
				return customerCollectionProvider.Get(approvalCycle, loadSpan);
			}
		}

		#endregion ApprovalCycle


		/// <summary>
		/// Retrieves all the entities in the database where cType in (-1, cType).
		/// cType = -1 is always included.
		/// </summary>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <param name="query">The query to further filter the results.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="query"/> is null or <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan loadSpan, EntityQuery query)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				// The loadSpan-first argument order selects this overload over Get(query,
				// loadSpan), which calls a different provider method. Pending deletion is always
				// excluded here.
				return customerCollectionProvider.Get(loadSpan, query, false);
			}
		}

		/// <summary>
		/// Retrieves the entities returned by a stored procedure "sc_CustomerCollectionGetForCustomerSelect" in the database.
		/// </summary>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <param name="query">The query to further filter the results.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="query"/> is null or <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetForCustomerSelect(Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan loadSpan, EntityQuery query)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				// This goes to a provider method separate from Get, and it pairs with
				// GetCountForCustomerSelect for counts.
				return customerCollectionProvider.GetForCustomerSelect(loadSpan, query);
			}
		}

		/// <summary>
		/// Retrieves all the entities in the database where cType in (-1, cType).
		/// cType = -1 is always included.
		/// </summary>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <param name="query">The query to further filter the results.</param>
		/// <param name="commandTimeout">The command timeout.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="query"/> is null or <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection Get(Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan loadSpan, EntityQuery query, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				// This matches Get(loadSpan, query) with a command timeout added. Pending deletion
				// is always excluded.
				return customerCollectionProvider.Get(loadSpan, query, false, commandTimeout);
			}
		}

		/// <summary>
		/// Gets the customers that are members of a group. Ordered by LastName, FirstName, MiddleInitial.
		/// </summary>
		/// <param name="group">
		/// The <see cref="Group"/> to get the members of.
		/// </param>
		/// <param name="loadSpan">
		/// The load span.
		/// </param>
		/// <returns>
		/// A collection of <see cref="Customer"/> that are members of the group.
		/// </returns>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetGroupMembers(Fenvolia.cSupport.Entities.Group group, CustomerLoadSpan loadSpan)
		{
			// The group is checked before the load span, so a bad group is the one reported.
			ValidateEntity(group, "group");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetGroupMembers(group, loadSpan);
			}
		}

		/// <summary>
		/// Gets the customers that are members of a group for a company. Ordered by LastName, FirstName, MiddleInitial.
		/// </summary>
		/// <param name="group">
		/// The <see cref="Group"/> to get the members of.
		/// </param>
		/// <param name="company">
		/// The <see cref="Company"/> to get the members for.
		/// </param>
		/// <param name="loadSpan">
		/// The load span.
		/// </param>
		/// <returns>
		/// A collection of <see cref="Customer"/> that are member of the company are member of the group.
		/// </returns>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetGroupMembersForCompany(Fenvolia.cSupport.Entities.Group group, Fenvolia.cSupport.Entities.Company company, CustomerLoadSpan loadSpan)
		{
			// The group, the company and the load span are checked in that order, and the first
			// one that fails is the one reported.
			ValidateEntity(group, "group");
			ValidateEntity(company, "company");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				// Both flags are true here and both are false in GetNonGroupMembersForCompany.
				// That pair is the only difference between the two calls.
				return customerCollectionProvider.GetGroupMembersForCompany(group, company, true, loadSpan, true);
			}
		}

		/// <summary>
		/// Gets the customers that are not members of a group for a company. Ordered by LastName, FirstName, MiddleInitial.
		/// </summary>
		/// <param name="group">
		/// The <see cref="Group"/> to get the non members of.
		/// </param>
		/// <param name="company">
		/// The <see cref="Company"/> to get the non members for.
		/// </param>
		/// <param name="loadSpan">
		/// The load span.
		/// </param>
		/// <returns>
		/// A collection of <see cref="Customer"/> that are not member of the company are not member of the group.
		/// </returns>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetNonGroupMembersForCompany(Fenvolia.cSupport.Entities.Group group, Fenvolia.cSupport.Entities.Company company, CustomerLoadSpan loadSpan)
		{
			ValidateEntity(group, "group");
			ValidateEntity(company, "company");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				// This is the same provider method as GetGroupMembersForCompany, with both flags
				// false.
				return customerCollectionProvider.GetGroupMembersForCompany(group, company, false, loadSpan, false);
			}
		}



		/// <summary>
		/// Retrieves all the entities from the database that relate to a <see cref="Fenvolia.cSupport.Entities.IOthersToNotifyContainer"/> object (Incident, Change, Purchase etc.).
		/// </summary>
		/// <param name="othersToNotifyContainer">The <see cref="Fenvolia.cSupport.Entities.IOthersToNotifyContainer"/> key.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetOthersToNotify(Fenvolia.cSupport.Entities.IOthersToNotifyContainer othersToNotifyContainer, CustomerLoadSpan loadSpan)
		{
			// The as cast yields null for a container that is not an EntityBase, so such a
			// container reaches ValidateEntity as null.
			ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetOthersToNotify(othersToNotifyContainer, loadSpan);
			}
		}


		#region Incident

		/// <summary>
		/// Gets all the others to notify for the <see cref="Incident"/>. Includes the category, company and customer others to notify, as well.
		/// </summary>
		public static CustomerCollection GetAllOthersToNotify(Incident incident, CustomerLoadSpan loadSpan)
		{
			ValidateEntity(incident, "incident");
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The IsNew checks and merges below read Customer, Category and Company from the
			// incident, so those members are marked for loading first. The flags stay set on the
			// caller's incident after return.
			incident.LoadSpan.Guid.Load = true;
			incident.LoadSpan.Customer.Load = true;
			incident.LoadSpan.Category.Load = true;
			incident.LoadSpan.Company.Load = true;

			CustomerCollection customers = null;

			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				customers = provider.GetOthersToNotify(incident, loadSpan);
			}

			// Merge order is the incident's own list, then the customer and company lists, then
			// the whole category chain.
			if (!incident.Customer.IsNew)
			{
				// The incident's own company is passed rather than the customer's, so the company
				// list merged here follows the incident.
				customers.Merge(GetAllOthersToNotify(incident.Customer, incident.Company, loadSpan));
			}

			if (!incident.Category.IsNew)
			{
				// This merges every category up the parent chain, not only the incident's own
				// category.
				customers.Merge(GetAllOthersToNotify(incident.Category, loadSpan));
			}

			return customers;
		}

		#endregion

		#region Problem

		/// <summary>
		/// Gets all the others to notify for the <see cref="Problem"/>. Includes the category, as well.
		/// </summary>
		public static CustomerCollection GetAllOthersToNotify(Problem problem, CustomerLoadSpan loadSpan)
		{
			ValidateEntity(problem, "problem");
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A problem contributes only its own list and its category chain. No customer or
			// company list is merged.
			problem.LoadSpan.Category.Load = true;

			CustomerCollection customers = null;

			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				customers = provider.GetOthersToNotify(problem, loadSpan);
			}

			if (!problem.Category.IsNew)
			{
				customers.Merge(GetAllOthersToNotify(problem.Category, loadSpan));
			}

			return customers;
		}

		#endregion

		#region Change

		/// <summary>
		/// Gets all the others to notify for the <see cref="Change"/>. Includes the category, company and customer others to notify, as well.
		/// </summary>
		public static CustomerCollection GetAllOthersToNotify(Change change, CustomerLoadSpan loadSpan)
		{
			ValidateEntity(change, "change");
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A change merges the category chain before the customer and company lists, which is
			// the reverse of the incident order.
			change.LoadSpan.Category.Load = true;
			change.LoadSpan.Customer.Load = true;
			change.LoadSpan.Company.Load = true;

			CustomerCollection customers = null;

			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				customers = provider.GetOthersToNotify(change, loadSpan);
			}

			if (!change.Category.IsNew)
			{
				customers.Merge(GetAllOthersToNotify(change.Category, loadSpan));
			}

			if (!change.Customer.IsNew)
			{
				// The change's company is passed in place of the customer's own company.
				customers.Merge(GetAllOthersToNotify(change.Customer, change.Company, loadSpan));
			}

			return customers;
		}

		#endregion

		#region Purchase

		/// <summary>
		/// Gets all the others to notify for the <see cref="Purchase"/>. Includes the customer recipient others to notify, as well.
		/// </summary>
		public static CustomerCollection GetAllOthersToNotify(Purchase purchase, CustomerLoadSpan loadSpan)
		{
			ValidateEntity(purchase, "purchase");
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Starts empty, so a new recipient gives an empty collection rather than null. No
			// provider call is made for the purchase itself.
			CustomerCollection customers = new CustomerCollection();

			if (!purchase.CustomerRecipient.IsNew)
			{
				// The recipient's list already includes its company's list, through the
				// single-customer overload.
				customers = GetAllOthersToNotify(purchase.CustomerRecipient, loadSpan);
			}

			return customers;
		}

		#endregion

		#region ConfigurationItem

		/// <summary>
		/// Gets all the others to notify for the <see cref="ConfigurationItem"/>. Includes the customer others to notify, as well.
		/// </summary>
		public static CustomerCollection GetAllOthersToNotify(ConfigurationItem configurationItem, CustomerLoadSpan loadSpan)
		{
			ValidateEntity(configurationItem, "configurationItem");
			ValidateLoadSpan(loadSpan, "loadSpan");

			// No load flags are set and nothing is merged. The result is the provider's list for
			// the item alone.
			CustomerCollection customers = null;

			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				customers = provider.GetOthersToNotify(configurationItem, loadSpan);
			}

			return customers;
		}

		#endregion

		#region Customer

		/// <summary>
		/// Gets all the others to notify for the <see cref="Customer"/>. Includes the company others to notify, as well.
		/// </summary>
		public static CustomerCollection GetAllOthersToNotify(Customer customer, CustomerLoadSpan loadSpan)
		{
			ValidateEntity(customer, "customer");
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Marked so that customer.Company can be read for the IsNew check below. The flag
			// stays set on the caller's customer.
			customer.LoadSpan.Company.Load = true;

			CustomerCollection customers = null;

			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				customers = provider.GetOthersToNotify(customer, loadSpan);
				if (!customer.Company.IsNew)
				{
					// Both lookups share one provider, and both finish before it is disposed.
					customers.Merge(provider.GetOthersToNotify(customer.Company, loadSpan));
				}
			}

			return customers;
		}

		/// <summary>
		/// Gets all the others to notify for the <see cref="Customer"/>, including the company's others to notify.
		/// </summary>
		public static CustomerCollection GetAllOthersToNotify(Customer customer, Company company, CustomerLoadSpan loadSpan)
		{
			ValidateEntity(customer, "customer");
			// Only the customer and the load span are checked. company is not.
			ValidateLoadSpan(loadSpan, "loadSpan");

			customer.LoadSpan.Company.Load = true;

			CustomerCollection customers = null;

			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				customers = provider.GetOthersToNotify(customer, loadSpan);
				// The company argument is used instead of customer.Company, which lets a caller
				// supply the work item's company. company is read here with no check, so a null
				// company throws NullReferenceException.
				if (!company.IsNew)
				{
					customers.Merge(provider.GetOthersToNotify(company, loadSpan));
				}
			}

			return customers;
		}

		#endregion

		#region Category

		/// <summary>
		/// Gets all the others to notify for the <see cref="Category"/>. Includes up the chain.
		/// </summary>
		public static CustomerCollection GetAllOthersToNotify(Category category, CustomerLoadSpan loadSpan)
		{
			ValidateEntity(category, "category");
			ValidateLoadSpan(loadSpan, "loadSpan");

			// These flags are set on the caller's category and stay set after return, even though
			// the loop variable is reassigned.
			category.LoadSpan.Guid.Load = true;
			category.LoadSpan.Parent.Load = true;

			// Starts empty, so a category that is already new gives an empty collection and
			// GetOthersToNotify is never called.
			CustomerCollection customers = new CustomerCollection();

			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				// Walks up the parent chain and merges each level's list, from the given category
				// up to the top. For example, category C with parent B, whose parent A has a new
				// parent, makes three provider calls and merges C, then B, then A. The loop ends
				// only when it reaches a category whose IsNew is true.
				while (!category.IsNew)
				{
					customers.Merge(provider.GetOthersToNotify(category, loadSpan));
					category = category.Parent;
					// The flags are set again on each parent because the next loop test reads its
					// IsNew and the next pass reads its Parent. Only the starting category had
					// them set before the loop.
					category.LoadSpan.Parent.Load = true;
					category.LoadSpan.Guid.Load = true;
				}
			}

			return customers;
		}

		#endregion

		/// <summary>
		/// Retrieves all the entities from the database that relate to a <see cref="Fenvolia.cSupport.Entities.IOwnersContainer"/> object (Incident, Change, Purchase etc.).
		/// </summary>
		/// <param name="ownersContainer">The <see cref="Fenvolia.cSupport.Entities.IOwnersContainer"/> key.</param>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetOwners(Fenvolia.cSupport.Entities.IOwnersContainer ownersContainer, CustomerLoadSpan loadSpan)
		{
			// The as cast yields null for a container that is not an EntityBase, so such a
			// container reaches ValidateEntity as null.
			ValidateEntity(ownersContainer as EntityBase, "ownersContainer");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetOwners(ownersContainer, loadSpan);
			}
		}

		/// <summary>
		/// Not called from the database layer; utilized by the Load Manager on the UI level.
		/// </summary>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetCustomersByAccessToEUD(bool approvedToAccessEUD, CustomerLoadSpan loadSpan)
		{
			// Only the load span is checked. The access flag is passed through unchanged.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetCustomersByAccessToEUD(approvedToAccessEUD, loadSpan);
			}
		}

		#region GetCurrentApprovers

		/// <summary>
		/// Gets the list of <see cref="Customer"/>s that are the current approvers for an <see cref="Incident"/>.
		/// </summary>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetCurrentApprovers(Incident incident, Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan loadSpan)
		{
			// No arguments are checked here. The incident and the load span go to the provider as
			// given.
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetCurrentApprovers(incident, loadSpan);
			}
		}

		/// <summary>
		/// Gets the list of <see cref="Customer"/>s that are the current approvers for a <see cref="Change"/>.
		/// </summary>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetCurrentApprovers(Change change, Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan loadSpan)
		{
			// No arguments are checked here. The change and the load span go to the provider as
			// given.
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetCurrentApprovers(change, loadSpan);
			}
		}

		/// <summary>
		/// Gets the list of <see cref="Customer"/>s that are the current approvers for a <see cref="Purchase"/>.
		/// </summary>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetCurrentApprovers(Purchase purchase, Fenvolia.cSupport.Entities.LoadSpans.CustomerLoadSpan loadSpan)
		{
			// No arguments are checked here. The purchase and the load span go to the provider as
			// given.
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetCurrentApprovers(purchase, loadSpan);
			}
		}

		#endregion GetCurrentApprovers

		#region Active Directory / LDAP

		/// <summary>
		/// Tries to find the matching user based on GUID, and if there any not found, then it tries again searching based on the login ID.
		/// </summary>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetCustomersByAdSource(ActiveDirectoryDefinition activeDirectoryDefinition, CustomerLoadSpan loadSpan)
		{
			// No arguments are checked here. The definition and the load span go to the provider
			// as given.
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetCustomersByAdSource(activeDirectoryDefinition, loadSpan);
			}
		}

		/// <summary>
		/// Tries to find the matching user based on GUID, and if there any not found, then it tries again searching based on the login ID.
		/// </summary>
		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetCustomersByLdapSource(LdapDefinition ldapDefinition, CustomerLoadSpan loadSpan)
		{
			// No arguments are checked here. The definition and the load span go to the provider
			// as given.
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetCustomersByLdapSource(ldapDefinition, loadSpan);
			}
		}

		#endregion


		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetCustomersWithAssets(Customer currentCustomer, CustomerLoadSpan loadSpan)
		{
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetCustomersWithAssets(currentCustomer, loadSpan);
			}
		}

		public static CustomerCollection GetCustomersWithEudWorkItems(int eudUserDesktopIdentifier, int currentUserIdentifier, EntityTypes workItemType)
		{
			// fromServiceCatalog defaults to false.
			return GetCustomersWithEudWorkItems(eudUserDesktopIdentifier, currentUserIdentifier, workItemType, false);
		}


		public static CustomerCollection GetCustomersWithEudWorkItems(int eudUserDesktopIdentifier, int currentUserIdentifier, EntityTypes workItemType, bool fromServiceCatalog)
		{
			// A current user id of zero or less returns null, not an empty collection, and opens
			// no provider. Callers must handle null.
			if (currentUserIdentifier <= 0)
			{
				return null;
			}

			// The current user is loaded with only these members before being handed to the
			// provider: the four incident visibility flags, the department, the company and
			// companies display names, the location and the group names.
			CustomerLoadSpan loadSpan = new CustomerLoadSpan(false);
			loadSpan.AllowedToViewAssociatedGroupsIncidents.Load = true;
			loadSpan.AllowedToViewCompanyIncidents.Load = true;
			loadSpan.AllowedToViewDepartmentIncidents.Load = true;
			loadSpan.AllowedToViewLocationIncidents.Load = true;
			loadSpan.Department.Load = true;
			loadSpan.Company.DisplayName.Load = true;
			loadSpan.Companies.DisplayName.Load = true;
			loadSpan.Location.Load = true;
			loadSpan.Groups.Name.Load = true;

			// This lookup runs before and outside the provider's using block, as a separate fetch
			// from the one below.
			Customer currentUser = CustomerService.Get(currentUserIdentifier, loadSpan);

			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				return provider.GetCustomersWithEudWorkItems(eudUserDesktopIdentifier, currentUser, workItemType, fromServiceCatalog);
			}
		}

		/// <summary>
		/// Neither product nor preInsertIds is checked. Both go to the provider as given.
		/// </summary>
		public static CustomerCollection GetCustomerVendors(Product product, List<int> preInsertIds)
		{
			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				return provider.GetCustomerVendors(product, preInsertIds);
			}
		}

		public static CustomerCollection GetCustomerVendorsForAssetType(AssetType assetType)
		{
			// getAvailableToEUD defaults to false.
			return GetCustomerVendorsForAssetType(assetType, false);
		}

		public static CustomerCollection GetCustomerVendorsForAssetType(AssetType assetType, bool getAvailableToEUD)
		{
			using (CustomerCollectionProvider provider = new CustomerCollectionProvider())
			{
				return provider.GetCustomerVendorsForAssetType(assetType, getAvailableToEUD);
			}
		}

		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetServiceContractCustomers(ServiceContract serviceContract, CustomerLoadSpan loadSpan)
		{
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetServiceContractCustomers(serviceContract, loadSpan);
			}
		}

		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetServiceContractCustomerContacts(ServiceContract serviceContract, CustomerLoadSpan loadSpan, ServiceContractContactType serviceContractContactType)
		{
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetServiceContractCustomerContacts(serviceContract, loadSpan, serviceContractContactType);
			}
		}


		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetServiceContractTemplateCustomerContacts(ServiceContractTemplate serviceContractTemplate, CustomerLoadSpan loadSpan, ServiceContractContactType serviceContractContactType)
		{
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetServiceContractTemplateCustomerContacts(serviceContractTemplate, loadSpan, serviceContractContactType);
			}
		}

		public static Fenvolia.cSupport.Entities.Collections.CustomerCollection GetCompanysCustomers(Company company, CustomerLoadSpan loadSpan)
		{
			using (CustomerCollectionProvider customerCollectionProvider = new CustomerCollectionProvider())
			{
				return customerCollectionProvider.GetCompanysCustomers(company, loadSpan);
			}
		}

		#endregion Get
	}
}
