/*
 * Holds SupportRepresentative entities in an EntityList and converts whole lists between this
 * collection and List of Api.Entities.SupportRepresentative. The two static methods are mirror
 * loops. Each creates a new container, casts every element once and adds it in source order,
 * leaving the input unchanged.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class SupportRepresentativeCollection : EntityList<SupportRepresentative, SupportRepresentativeLoadSpan>
    {
        public SupportRepresentativeCollection() : base() { }

        /// <summary>
        /// Null input throws at the foreach. An empty list returns a new empty collection. The
        /// local variable's name matches the class and shadows the type inside this method.
        /// </summary>
        public static SupportRepresentativeCollection ConvertFromApiList(List<Api.Entities.SupportRepresentative> apiSupportRepresentativeList)
        {
            SupportRepresentativeCollection SupportRepresentativeCollection = new SupportRepresentativeCollection();

            foreach (Api.Entities.SupportRepresentative apiSupportRepresentative in apiSupportRepresentativeList)
            {
                SupportRepresentativeCollection.Add((SupportRepresentative)apiSupportRepresentative);
            }

            return SupportRepresentativeCollection;
        }

        /// <summary>
        /// The parameter is named like the class, so the foreach reads from the argument. For
        /// example, a collection of two representatives yields a two-entry API list in the same
        /// order.
        /// </summary>
        public static List<Api.Entities.SupportRepresentative> ConvertToApiList(SupportRepresentativeCollection SupportRepresentativeCollection)
        {
            List<Api.Entities.SupportRepresentative> apiSupportRepresentativeList = new List<Api.Entities.SupportRepresentative>();

            foreach (SupportRepresentative supportRepresentative in SupportRepresentativeCollection)
            {
                // Each item goes through the entity's explicit conversion to its API type.
                apiSupportRepresentativeList.Add((Api.Entities.SupportRepresentative)supportRepresentative);
            }

            return apiSupportRepresentativeList;
        }

    }
}
