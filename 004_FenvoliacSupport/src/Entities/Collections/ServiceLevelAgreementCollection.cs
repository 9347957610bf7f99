/*
 * Holds ServiceLevelAgreement entities in an EntityList and translates whole lists between this
 * collection and List of Api.Entities.ServiceLevelAgreement. ConvertFromApiList and
 * ConvertToApiList mirror each other. Each allocates a new container, walks the source once, casts
 * each element and adds it in order. The result therefore has exactly as many items as the source.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class ServiceLevelAgreementCollection : EntityList<ServiceLevelAgreement, ServiceLevelAgreementLoadSpan>
    {
        public ServiceLevelAgreementCollection() : base() { }

        /// <summary>
        /// A null list throws at the foreach. An empty list yields an empty collection. The local
        /// variable is named like the class and shadows it here.
        /// </summary>
        public static ServiceLevelAgreementCollection ConvertFromApiList(List<Api.Entities.ServiceLevelAgreement> apiServiceLevelAgreementList)
        {
            ServiceLevelAgreementCollection ServiceLevelAgreementCollection = new ServiceLevelAgreementCollection();

            foreach (Api.Entities.ServiceLevelAgreement apiServiceLevelAgreement in apiServiceLevelAgreementList)
            {
                ServiceLevelAgreementCollection.Add((ServiceLevelAgreement)apiServiceLevelAgreement);
            }

            return ServiceLevelAgreementCollection;
        }

        /// <summary>
        /// The parameter carries the class name, so the loop enumerates the argument. Passing null
        /// throws rather than returning an empty list.
        /// </summary>
        public static List<Api.Entities.ServiceLevelAgreement> ConvertToApiList(ServiceLevelAgreementCollection ServiceLevelAgreementCollection)
        {
            List<Api.Entities.ServiceLevelAgreement> apiServiceLevelAgreementList = new List<Api.Entities.ServiceLevelAgreement>();

            foreach (ServiceLevelAgreement serviceLevelAgreement in ServiceLevelAgreementCollection)
            {
                // Each item goes through the entity's explicit conversion to its API type.
                apiServiceLevelAgreementList.Add((Api.Entities.ServiceLevelAgreement)serviceLevelAgreement);
            }

            return apiServiceLevelAgreementList;
        }

    }
}
