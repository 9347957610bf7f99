using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the UrgencyImpactMapping object.
	/// </summary>
	public class UrgencyImpactMappingCollection : EntityList<UrgencyImpactMapping, UrgencyImpactMappingLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public UrgencyImpactMappingCollection()
        {
        }

        /// <summary>
        /// Converts a collection of Api.Entities.UrgencyImpactMapping objects to a collection of Entities.UrgencyImpactMapping objects.
        /// </summary>
        public static UrgencyImpactMappingCollection ConvertFromApiList(List<ApiEntities.UrgencyImpactMapping> apiUrgencyImpactMappingList)
        {
            UrgencyImpactMappingCollection c = new UrgencyImpactMappingCollection();

            // A null list throws at the loop; an empty one returns an empty collection.
            foreach (ApiEntities.UrgencyImpactMapping obj in apiUrgencyImpactMappingList)
            {
                // The explicit conversion runs once per item, so order is kept and duplicate items
                // stay as separate entries.
                c.Add((UrgencyImpactMapping)obj);
            }

            return c;
        }

        /// <summary>
        /// Converts this UrgencyImpactMapping collection to a List of Api.Entities.UrgencyImpactMapping objects.
        /// </summary>
        public static List<ApiEntities.UrgencyImpactMapping> ConvertToApiList(UrgencyImpactMappingCollection UrgencyImpactMappingCollection )
        {
            // The result is a fresh List, so adding to it does not change the source collection.
            System.Collections.Generic.List<ApiEntities.UrgencyImpactMapping> c = new System.Collections.Generic.List<ApiEntities.UrgencyImpactMapping>();

            // A null argument throws here, since the loop enumerates it directly.
            foreach (UrgencyImpactMapping obj in UrgencyImpactMappingCollection)
            {
                c.Add((ApiEntities.UrgencyImpactMapping)obj);
            }

            return c;
        }
	}
}
