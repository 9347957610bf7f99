using System;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides functionality for services related to Fenvolia.cSupport.Entities.Collections.ServiceContractConfigurationCollection types.
    /// </summary>
    public class ServiceContractConfigurationCollectionService : ServiceBase
    {
        #region Private Constructors

        /// <summary>
        /// All members are static, and the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private ServiceContractConfigurationCollectionService() { }

        #endregion

        #region Public Static Methods

        #region Get Methods

        /// <summary>
        /// Gets a Fenvolia.cSupport.Entities.Collections.ServiceContractConfigurationCollection collection.
        /// </summary>
        /// <param name="loadSpan">Predefinition of the Fenvolia.cSupport.Entities.LoadSpans.ServiceContractConfigurationLoadSpan.</param>
        /// <returns>A properly loaded Fenvolia.cSupport.Entities.Collections.ServiceContractConfigurationCollection.</returns>
        public static ServiceContractConfigurationCollection Get(ServiceContractConfigurationLoadSpan loadSpan)
        {
            // The span is validated before the provider is opened. The using block disposes the
            // provider once Get returns.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (Providers.ServiceContractConfigurationCollectionProvider mgr = new Providers.ServiceContractConfigurationCollectionProvider())
            {
                return mgr.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a Fenvolia.cSupport.Entities.Collections.ServiceContractConfigurationCollection collection.
        /// </summary>
        /// <param name="query">Specified search query criteria.</param>
        /// <param name="loadSpan">Predefinition of the Fenvolia.cSupport.Entities.LoadSpans.ServiceContractConfigurationLoadSpan.</param>
        /// <returns>A properly loaded Fenvolia.cSupport.Entities.Collections.ServiceContractConfigurationCollection.</returns>
        public static ServiceContractConfigurationCollection Get(EntityQuery query, ServiceContractConfigurationLoadSpan loadSpan)
        {
            // A null query is rejected here, while the count overload below accepts null.
            if (query == null) throw new ArgumentNullException("query");
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ServiceContractConfigurationCollectionProvider mgr = new ServiceContractConfigurationCollectionProvider())
            {
                return mgr.Get(query, loadSpan);
            }
        }

        #endregion
        #region GetCount Methods

        /// <summary>
        /// Gets the total count of the Fenvolia.cSupport.Entities.Collections.ServiceContractConfigurationCollection.
        /// </summary>
        /// <returns>The total number of Fenvolia.cSupport.Entities.Collections.ServiceContractConfigurationCollection items.</returns>
        public static int GetCount()
        {
            // This passes a null query to the provider for the unfiltered total.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the total count of the Fenvolia.cSupport.Entities.Collections.ServiceContractConfigurationCollection.
        /// </summary>
        /// <returns>The total number of Fenvolia.cSupport.Entities.Collections.ServiceContractConfigurationCollection items per the specified search query criteria.</returns>
        public static int GetCount(EntityQuery query)
        {
            // No arguments are checked here, so the provider receives the query as is, null
            // included.
            using (ServiceContractConfigurationCollectionProvider mgr = new ServiceContractConfigurationCollectionProvider())
            {
                return mgr.GetCollectionCount(query);
            }
        }
        #endregion
        #endregion
    }
}
