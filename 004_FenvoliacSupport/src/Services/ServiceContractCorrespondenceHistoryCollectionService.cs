using System;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides functionality for services related to Fenvolia.cSupport.DomainObjects.ServiceContractCorrespondenceHistoryDomainObject domain objects.
    /// </summary>
    public class ServiceContractCorrespondenceHistoryCollectionService : ServiceBase
    {
        #region Private Constructors

        /// <summary>
        /// All members are static, and the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private ServiceContractCorrespondenceHistoryCollectionService() { }

        #endregion

        #region Public Static Methods

        #region Get Methods

        /// <summary>
        /// Gets a Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection collection.
        /// </summary>
        /// <param name="loadSpan">Predefinition of the Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCorrespondenceHistoryLoadSpan.</param>
        /// <returns>A properly loaded Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection.</returns>
        public static ServiceContractCorrespondenceHistoryCollection Get(ServiceContractCorrespondenceHistoryLoadSpan loadSpan)
        {
            // Validation runs before the provider is created. The using block disposes the
            // provider after Get returns.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ServiceContractCorrespondenceHistoryCollectionProvider mgr = new ServiceContractCorrespondenceHistoryCollectionProvider())
            {
                return mgr.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection collection.
        /// </summary>
        /// <param name="query">Specified search query criteria.</param>
        /// <param name="loadSpan">Predefinition of the Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCorrespondenceHistoryLoadSpan.</param>
        /// <returns>A properly loaded Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection.</returns>
        public static ServiceContractCorrespondenceHistoryCollection Get(EntityQuery query, ServiceContractCorrespondenceHistoryLoadSpan loadSpan)
        {
            // A null query is rejected here, while the count path below accepts null.
            if (query == null) throw new ArgumentNullException("query");
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ServiceContractCorrespondenceHistoryCollectionProvider mgr = new ServiceContractCorrespondenceHistoryCollectionProvider())
            {
                return mgr.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets a Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection collection.
        /// </summary>
        /// <param name="serviceContractSpan">Predefinition of the Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCorrespondenceHistoryLoadSpan.</param>
        /// <param name="entryID">Specified service contract correspondence history unique identifier.</param>
        /// <returns>A properly loaded Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection.</returns>
        public static ServiceContractCorrespondenceHistoryCollection Get(ServiceContractCorrespondenceHistoryLoadSpan serviceContractSpan, int entryID)
        {
            // entryID is not range-checked here, so 0 or a negative value reaches the provider as
            // given.
            ValidateLoadSpan(serviceContractSpan, "loadSpan");

            using (ServiceContractCorrespondenceHistoryCollectionProvider mgr = new ServiceContractCorrespondenceHistoryCollectionProvider())
            {
                return mgr.Get(serviceContractSpan,entryID);
            }
        }

        #endregion

        #region GetCount Methods

        /// <summary>
        /// Gets the total count of the Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection.
        /// </summary>
        /// <returns>The total number of Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection items.</returns>
        public static int GetCount()
        {
            // A null query asks the provider for the unfiltered total.
            return GetCount(null);
        }

        /// <summary>
        /// Gets the total count of the Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection.
        /// </summary>
        /// <returns>The total number of Fenvolia.cSupport.Entities.Collections.ServiceContractCorrespondenceHistoryCollection items per the specified search query criteria.</returns>
        public static int GetCount(EntityQuery query)
        {
            // No arguments are checked here, so the query goes to the provider unchanged, null
            // included.
            using (ServiceContractCorrespondenceHistoryCollectionProvider mgr = new ServiceContractCorrespondenceHistoryCollectionProvider())
            {
                return mgr.GetCollectionCount(query);
            }
        }

        #endregion

        #endregion
    }
}
