#region Using Directives

using System;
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
	/// This class is the 'CustomerWorkHistoryCollection' service class.
	/// </summary>
	[ToolboxItem(false)]
	public class CustomerWorkHistoryCollectionService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Declare private default constructor to prevent default constructor.
		/// </summary>
		private CustomerWorkHistoryCollectionService()
		{
		}

		#endregion Constructors

		#region Get

		/// <summary>
		/// Retrieves all the entities in the database.
		/// </summary>
		/// <param name="loadSpan">The load span to retrieve.</param>
		/// <returns>The collection of entities.</returns>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="loadSpan"/> is null.</exception>
		/// <seealso cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerWorkHistoryLoadSpan"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.Collections.CustomerWorkHistoryCollection"/>
		/// <seealso cref="Fenvolia.cSupport.Entities.CustomerWorkHistoryCollection"/>
		public static Fenvolia.cSupport.Entities.Collections.CustomerWorkHistoryCollection Get(CustomerWorkHistoryLoadSpan loadSpan)
		{
			// The load span is checked before the provider is created.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerWorkHistoryCollectionProvider customerWorkHistoryCollectionProvider = new CustomerWorkHistoryCollectionProvider())
			{
				return customerWorkHistoryCollectionProvider.Get(loadSpan);
			}
		}

		/// <summary>
		/// See <see cref="Fenvolia.cSupport.Providers.CustomerWorkHistoryCollectionProvider.Get"/> for more information.
		/// </summary>
		public static CustomerWorkHistoryCollection Get(EntityQuery query, CustomerWorkHistoryLoadSpan loadSpan)
		{
			// The query is checked before the load span, so when both are null the error names
			// query.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerWorkHistoryCollectionProvider customerWorkHistoryCollectionProvider = new CustomerWorkHistoryCollectionProvider())
			{
                return customerWorkHistoryCollectionProvider.Get(query, loadSpan);
			}
		}


		/// <summary>
		/// See <see cref="Fenvolia.cSupport.Providers.CustomerWorkHistoryCollectionProvider.Get"/> for more information.
		/// </summary>
		public static CustomerWorkHistoryCollection Get(CustomerWorkHistoryLoadSpan loadSpan, string incidentNumber)
		{
			// Only the load span is checked. incidentNumber goes to the provider as given.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CustomerWorkHistoryCollectionProvider customerWorkHistoryCollectionProvider = new CustomerWorkHistoryCollectionProvider())
			{
				return customerWorkHistoryCollectionProvider.Get(loadSpan, incidentNumber);
			}
		}

		#endregion Get

		#region GetCount

		/// <summary>
		/// See <see cref="Fenvolia.cSupport.Providers.CustomerWorkHistoryCollectionProvider.GetCollectionCount">CustomerWorkHistoryCollectionProvider.GetCollectionCount</see> for more information.
		/// </summary>
		public static int GetCount()
		{
			// A null query is passed on, and no argument is checked for counts.
			return GetCount(null);
		}

		/// <summary>
		/// See <see cref="Fenvolia.cSupport.Providers.CustomerWorkHistoryCollectionProvider.GetCollectionCount">CustomerWorkHistoryCollectionProvider.GetCollectionCount</see> for more information.
		/// </summary>
		public static int GetCount(EntityQuery query)
		{
			// A count takes no load span, so nothing is validated before the provider call.
			using (CustomerWorkHistoryCollectionProvider customerWorkHistoryCollectionProvider = new CustomerWorkHistoryCollectionProvider())
			{
				return customerWorkHistoryCollectionProvider.GetCollectionCount(query);
			}
		}

		#endregion
	}
}
