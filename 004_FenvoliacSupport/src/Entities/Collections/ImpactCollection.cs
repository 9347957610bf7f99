using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the Impact object.
	/// </summary>
	public class ImpactCollection : EntityList<Impact, ImpactLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ImpactCollection()
        {
        }

        /// <summary>
        /// Converts an Impact collection to a List of Api.Entities.Impact objects, through the
        /// explicit conversion of each entity, in the same order.
        /// </summary>
        public static List<ApiEntities.Impact> ConvertToApiList(ImpactCollection impactCollection)
        {
            List<ApiEntities.Impact> c = new List<ApiEntities.Impact>();

            foreach (Impact obj in impactCollection)
            {
                c.Add((ApiEntities.Impact)obj);
            }

            return c;
        }
	}
}
