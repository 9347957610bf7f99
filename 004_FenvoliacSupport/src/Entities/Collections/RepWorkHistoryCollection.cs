/*
 * Holds RepWorkHistory entities in an EntityList and converts between this collection and List of
 * Api.Entities.RepWorkHistory. Both methods build a new container and cast each element once, in
 * enumeration order. The source is only read.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class RepWorkHistoryCollection : EntityList<RepWorkHistory, RepWorkHistoryLoadSpan>
    {
        public RepWorkHistoryCollection() : base() { }

        /// <summary>
        /// Null input throws at the foreach. An empty list returns an empty collection rather than
        /// null.
        /// </summary>
        public static RepWorkHistoryCollection ConvertFromApiList(List<Api.Entities.RepWorkHistory> apiRepWorkHistoryList)
        {
            RepWorkHistoryCollection repWorkHistoryCollection = new RepWorkHistoryCollection();

            foreach (Api.Entities.RepWorkHistory apiRepWorkHistory in apiRepWorkHistoryList)
            {
                repWorkHistoryCollection.Add((RepWorkHistory)apiRepWorkHistory);
            }

            return repWorkHistoryCollection;
        }

        public static List<Api.Entities.RepWorkHistory> ConvertToApiList(RepWorkHistoryCollection RepWorkHistoryCollection)
        {
            List<Api.Entities.RepWorkHistory> apiRepWorkHistoryList = new List<Api.Entities.RepWorkHistory>();

            foreach (RepWorkHistory repWorkHistory in RepWorkHistoryCollection)
            {
                // Each entry is cast to the API type and appended, so the output order follows the
                // collection's enumeration.
                apiRepWorkHistoryList.Add((Api.Entities.RepWorkHistory)repWorkHistory);
            }

            return apiRepWorkHistoryList;
        }
    }
}
