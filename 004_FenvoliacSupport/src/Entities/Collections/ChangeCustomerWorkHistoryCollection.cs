using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ChangeCustomerWorkHistory object.
	/// </summary>
	public class ChangeCustomerWorkHistoryCollection : EntityList<ChangeCustomerWorkHistory, ChangeCustomerWorkHistoryLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeCustomerWorkHistoryCollection()
        {
        }

        /// <summary>
        /// Converts a ChangeCustomerWorkHistory collection to a List of Api.Entities.ChangeCustomerWorkHistory objects, through the
        /// explicit conversion of each entity, in the same order.
        /// </summary>
        public static List<ApiEntities.ChangeCustomerWorkHistory> ConvertToApiList(ChangeCustomerWorkHistoryCollection changeCustomerWorkHistoryCollection)
        {
            List<ApiEntities.ChangeCustomerWorkHistory> c = new List<ApiEntities.ChangeCustomerWorkHistory>();

            foreach (ChangeCustomerWorkHistory obj in changeCustomerWorkHistoryCollection)
            {
                c.Add((ApiEntities.ChangeCustomerWorkHistory)obj);
            }

            return c;
        }
	}
}
