using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the MobileSearch object.
	/// </summary>
	public class MobileSearchCollection : EntityList<MobileSearch, MobileSearchLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public MobileSearchCollection()
        {
        }

        /// <summary>
        /// Converts a MobileSearch collection to a List of Api.Entities.MobileSearch objects, through the
        /// explicit conversion of each entity, in the same order.
        /// </summary>
        public static List<ApiEntities.MobileSearch> ConvertToApiList(MobileSearchCollection mobileSearchCollection)
        {
            List<ApiEntities.MobileSearch> c = new List<ApiEntities.MobileSearch>();

            foreach (MobileSearch obj in mobileSearchCollection)
            {
                c.Add((ApiEntities.MobileSearch)obj);
            }

            return c;
        }
	}
}
