using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// ChangeConfigurationCollection Services
	/// </summary>
	public class ChangeConfigurationCollectionService : ServiceBase
    {
		/// <summary>
		/// Prevent Instantiation of ChangeConfigurationCollectionService class
        /// </summary>
        private ChangeConfigurationCollectionService() { }

		/// <summary>
		/// Get ChangeConfigurationCollection of all ChangeConfigurations using the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeConfigurationLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeConfigurationCollection Get(Fenvolia.cSupport.Entities.LoadSpans.ChangeConfigurationLoadSpan loadSpan)
		{
			// Each call owns a provider only for its duration. The using block disposes it on
			// return or exception, after the load span has been validated.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeConfigurationCollectionProvider changeConfigurationCollectionProvider = new ChangeConfigurationCollectionProvider())
			{
				return changeConfigurationCollectionProvider.Get(loadSpan);
			}
		}

        /// <summary>
		/// Get a filtered ChangeConfigurationCollection using the specified load span.
        /// </summary>
		/// <param name="query">Filter used to apply criteria to the ChangeConfiguration Assembler.</param>
		/// <param name="loadSpan">Specification of data to be loaded.</param>
		/// <remarks>Use ChangeConfigurationLoadSpan static properties to specify deep or shallow load.</remarks>
		public static Fenvolia.cSupport.Entities.Collections.ChangeConfigurationCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.ChangeConfigurationLoadSpan loadSpan)
		{
			// A null query is rejected before the load span is checked, so it is the error
			// reported when both arguments are bad.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (ChangeConfigurationCollectionProvider changeConfigurationCollectionProvider = new ChangeConfigurationCollectionProvider())
			{
				return changeConfigurationCollectionProvider.Get(query, loadSpan);
            }
        }
	}
}
