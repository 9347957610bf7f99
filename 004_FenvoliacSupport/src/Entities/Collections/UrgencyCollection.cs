using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the Urgency object.
	/// </summary>
	public class UrgencyCollection : EntityList<Urgency, UrgencyLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public UrgencyCollection()
        {
        }

        /// <summary>
        /// Converts a collection of Api.Entities.Urgency objects to a collection of Entities.Urgency objects.
        /// </summary>
        public static UrgencyCollection ConvertFromApiList(List<ApiEntities.Urgency> apiUrgencyList)
        {
            UrgencyCollection c = new UrgencyCollection();

            // There is no null check first, so a null list fails at the foreach; an empty list
            // gives an empty UrgencyCollection.
            foreach (ApiEntities.Urgency obj in apiUrgencyList)
            {
                // Each item goes through the explicit conversion to Urgency, keeping input order
                // and count.
                c.Add((Urgency)obj);
            }

            return c;
        }

        /// <summary>
        /// Converts this Urgency collection to a List of Api.Entities.Urgency objects.
        /// </summary>
        public static List<ApiEntities.Urgency> ConvertToApiList(UrgencyCollection UrgencyCollection )
        {
            System.Collections.Generic.List<ApiEntities.Urgency> c = new System.Collections.Generic.List<ApiEntities.Urgency>();

            // Each Urgency maps to one API item in the same position.
            foreach (Urgency obj in UrgencyCollection)
            {
                c.Add((ApiEntities.Urgency)obj);
            }

            return c;
        }
	}
}
