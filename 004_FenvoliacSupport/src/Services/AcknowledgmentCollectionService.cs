using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This service provides methods to get Acknowledgments.
	/// </summary>
	public class AcknowledgmentCollectionService : ServiceBase
	{
        /// <summary>
        /// Prevents a default instance of the AcknowledgmentCollectionService class from being created.
        /// </summary>
        private AcknowledgmentCollectionService() { }

		/// <summary>
		/// Get the default lookup for Acknowledgments.
		/// </summary>
		public static AcknowledgmentCollection Get(AcknowledgmentLoadSpan loadSpan)
		{
			// The load span is validated before any provider is created. The using block disposes
			// the provider even when Get throws.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (AcknowledgmentCollectionProvider provider = new AcknowledgmentCollectionProvider())
				return provider.Get(loadSpan);
		}

		/// <summary>
		/// Gets a list of acknowledgments given the EntityQuery.
		/// </summary>
		public static AcknowledgmentCollection Get(EntityQuery query, AcknowledgmentLoadSpan loadSpan)
		{
			// A null query is rejected here rather than passed on to the provider.
			if (query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (AcknowledgmentCollectionProvider provider = new AcknowledgmentCollectionProvider())
				return provider.Get(query, loadSpan);
		}
    }
}
