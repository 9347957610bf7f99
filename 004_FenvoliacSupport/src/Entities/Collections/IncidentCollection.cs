using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class IncidentCollection : EntityList<Incident, IncidentLoadSpan>
    {
        public IncidentCollection() : base() { }

        /// <summary>
        /// Returns a new collection in the same order as the input. A null input throws when the
        /// loop starts.
        /// </summary>
        public static IncidentCollection ConvertFromApiList(List<Api.Entities.Incident> apiIncidentList)
        {
            IncidentCollection IncidentCollection = new IncidentCollection();

            foreach (Api.Entities.Incident apiIncident in apiIncidentList)
            {
                IncidentCollection.Add(apiIncident);
            }

            return IncidentCollection;
        }

        public static List<Api.Entities.Incident> ConvertToApiList(IncidentCollection IncidentCollection)
        {
            List<Api.Entities.Incident> apiIncidentList = new List<Api.Entities.Incident>();

            foreach (Incident incident in IncidentCollection)
            {
                // Incident must convert implicitly to Api.Entities.Incident for this Add to
                // compile.
                apiIncidentList.Add(incident);
            }

            return apiIncidentList;
        }

    }
}
