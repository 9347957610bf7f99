/*
 * Holds IncidentAuditHistory entities in an EntityList and moves them to and from a plain List of
 * the Api.Entities type of the same name. ConvertFromApiList and ConvertToApiList are mirror
 * loops. Each creates a new container, casts every element and adds it in source order, so the
 * input is left as it was.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class IncidentAuditHistoryCollection : EntityList<IncidentAuditHistory, IncidentAuditHistoryLoadSpan>
    {
        public IncidentAuditHistoryCollection() : base() { }

        /// <summary>
        /// Passing null throws at the foreach. An empty input returns a new empty collection. The
        /// local variable shares the class name and shadows the type inside this method.
        /// </summary>
        public static IncidentAuditHistoryCollection ConvertFromApiList(List<Api.Entities.IncidentAuditHistory> apiIncidentAuditHistoryList)
        {
            IncidentAuditHistoryCollection IncidentAuditHistoryCollection = new IncidentAuditHistoryCollection();

            foreach (Api.Entities.IncidentAuditHistory apiIncidentAuditHistory in apiIncidentAuditHistoryList)
            {
                IncidentAuditHistoryCollection.Add((IncidentAuditHistory)apiIncidentAuditHistory);
            }

            return IncidentAuditHistoryCollection;
        }

        /// <summary>
        /// Here the parameter carries the class name, so the foreach reads from the argument rather
        /// than naming the type.
        /// </summary>
        public static List<Api.Entities.IncidentAuditHistory> ConvertToApiList(IncidentAuditHistoryCollection IncidentAuditHistoryCollection)
        {
            List<Api.Entities.IncidentAuditHistory> apiIncidentAuditHistoryList = new List<Api.Entities.IncidentAuditHistory>();

            foreach (IncidentAuditHistory incidentAuditHistory in IncidentAuditHistoryCollection)
            {
                // Each item goes through the entity's explicit conversion to its API type.
                apiIncidentAuditHistoryList.Add((Api.Entities.IncidentAuditHistory)incidentAuditHistory);
            }

            return apiIncidentAuditHistoryList;
        }

    }
}
