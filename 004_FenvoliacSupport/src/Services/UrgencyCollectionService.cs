namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type UrgencyCollection.
	/// </summary>
	public class UrgencyCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private UrgencyCollectionService() {}

		/// <summary>
		/// Gets a collection of Urgencies in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UrgencyLoadSpan"/>.</param>
		public static UrgencyCollection Get(UrgencyLoadSpan loadSpan)
		{
			// Urgencies pending deletion are excluded by default. Pass true to the two-argument
			// overload to include them.
			return Get(loadSpan, false);
		}

		/// <summary>
		/// Gets a collection of Urgencies in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UrgencyLoadSpan"/>.</param>
		/// <param name="includePendingDeletion"><c>True</c> to include Urgencies that are pending deletion, <c>False</c> to exclude them.</param>
		public static UrgencyCollection Get(UrgencyLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			// Every member of this class is static and the constructor is private. The load span
			// is validated before any provider is constructed.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(UrgencyCollectionProvider provider = new UrgencyCollectionProvider())
			{
				// The provider is disposed after the collection is returned, and also if Get
				// throws.
				return provider.Get(loadSpan, includePendingDeletion);
			}
		}

		/// <summary>
		/// Gets a collection of Urgencies in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UrgencyLoadSpan"/>.</param>
		public static UrgencyCollection Get(EntityQuery query, UrgencyLoadSpan loadSpan)
		{
			// The query overload uses the same default: urgencies pending deletion are left out.
			return Get(query, loadSpan, false);
		}

		/// <summary>
		/// Gets a collection of Urgencies in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="UrgencyLoadSpan"/>.</param>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="includePendingDeletion"><c>True</c> to include Urgency entities that are pending deletion, <c>False</c> to exclude them.</param>
		public static UrgencyCollection Get(EntityQuery query, UrgencyLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			// The query is rejected before the load span is checked, so with both null the
			// exception names query. This class has no count method.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(UrgencyCollectionProvider provider = new UrgencyCollectionProvider())
			{
				return provider.Get(query, loadSpan, includePendingDeletion);
			}
		}
	}
}
