/*
 * Holds IncidentStatus entities in an EntityList and converts between this collection and List of
 * Api.Entities.IncidentStatus. Both static methods walk the source once and cast each element into
 * a newly created container, keeping the order. Neither method alters its input.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class IncidentStatusCollection : EntityList<IncidentStatus, IncidentStatusLoadSpan>
    {
        public IncidentStatusCollection() : base() { }

        /// <summary>
        /// A null list throws at the foreach. An empty list gives an empty collection. The local
        /// variable's name shadows the class name within this body.
        /// </summary>
        public static IncidentStatusCollection ConvertFromApiList(List<Api.Entities.IncidentStatus> apiIncidentStatusList)
        {
            IncidentStatusCollection IncidentStatusCollection = new IncidentStatusCollection();

            foreach (Api.Entities.IncidentStatus apiIncidentStatus in apiIncidentStatusList)
            {
                IncidentStatusCollection.Add((IncidentStatus)apiIncidentStatus);
            }

            return IncidentStatusCollection;
        }

        public static List<Api.Entities.IncidentStatus> ConvertToApiList(IncidentStatusCollection IncidentStatusCollection)
        {
            List<Api.Entities.IncidentStatus> apiIncidentStatusList = new List<Api.Entities.IncidentStatus>();

            foreach (IncidentStatus incidentStatus in IncidentStatusCollection)
            {
                // Each status is cast to its API type and appended, so index i of the result
                // matches the i-th item enumerated.
                apiIncidentStatusList.Add((Api.Entities.IncidentStatus)incidentStatus);
            }

            return apiIncidentStatusList;
        }
    }
}
