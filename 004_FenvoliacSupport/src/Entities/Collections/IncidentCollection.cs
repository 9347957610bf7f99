/*
 * Holds Incident entities in an EntityList and converts whole lists between this collection and
 * List of Api.Entities.Incident. Each direction allocates a fresh container and casts items one by
 * one in enumeration order. The output has exactly one entry per input item.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class IncidentCollection : EntityList<Incident, IncidentLoadSpan>
    {
        public IncidentCollection() : base() { }

        public static IncidentCollection ConvertFromApiList(List<Api.Entities.Incident> apiIncidentList)
        {
            IncidentCollection IncidentCollection = new IncidentCollection();

            foreach (Api.Entities.Incident apiIncident in apiIncidentList)
            {
                IncidentCollection.Add((Incident)apiIncident);
            }

            return IncidentCollection;
        }

        /// <summary>
        /// The parameter is named like the class, so inside this method IncidentCollection refers
        /// to the argument. A null argument throws at the foreach.
        /// </summary>
        public static List<Api.Entities.Incident> ConvertToApiList(IncidentCollection IncidentCollection)
        {
            List<Api.Entities.Incident> apiIncidentList = new List<Api.Entities.Incident>();

            foreach (Incident incident in IncidentCollection)
            {
                // Each item goes through the entity's explicit conversion to its API type.
                apiIncidentList.Add((Api.Entities.Incident)incident);
            }

            return apiIncidentList;
        }

    }
}
