using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeWorkHistory object.
	/// </summary>
	public class ChangeWorkHistoryCollection : EntityList<ChangeWorkHistory, ChangeWorkHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeWorkHistoryCollection()
        {
        }

        /// <summary>
        /// Converts a ChangeWorkHistory collection to a List of Api.Entities.ChangeWorkHistory objects, through the
        /// explicit conversion of each entity, in the same order.
        /// </summary>
        public static List<ApiEntities.ChangeWorkHistory> ConvertToApiList(ChangeWorkHistoryCollection changeWorkHistoryCollection)
        {
            List<ApiEntities.ChangeWorkHistory> c = new List<ApiEntities.ChangeWorkHistory>();

            foreach (ChangeWorkHistory obj in changeWorkHistoryCollection)
            {
                c.Add((ApiEntities.ChangeWorkHistory)obj);
            }

            return c;
        }
	}
}
