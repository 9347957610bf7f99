using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeStatus object.
	/// </summary>
	public class ChangeStatusCollection : EntityList<ChangeStatus, ChangeStatusLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeStatusCollection()
        {
        }

        /// <summary>
        /// Converts a ChangeStatus collection to a List of Api.Entities.ChangeStatus objects, through the
        /// explicit conversion of each entity, in the same order.
        /// </summary>
        public static List<ApiEntities.ChangeStatus> ConvertToApiList(ChangeStatusCollection changeStatusCollection)
        {
            List<ApiEntities.ChangeStatus> c = new List<ApiEntities.ChangeStatus>();

            foreach (ChangeStatus obj in changeStatusCollection)
            {
                c.Add((ApiEntities.ChangeStatus)obj);
            }

            return c;
        }
	}
}
