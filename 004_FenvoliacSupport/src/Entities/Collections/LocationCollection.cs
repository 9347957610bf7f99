/*
 * Holds Location entities in an EntityList and converts between this collection and List of
 * Api.Entities.Location. Each direction makes a new container and casts elements one at a time in
 * source order. For example, a three-item list yields a three-item collection.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class LocationCollection : EntityList<Location, LocationLoadSpan>
    {
        public LocationCollection() : base() { }

        public static LocationCollection ConvertFromApiList(List<Api.Entities.Location> apiLocationList)
        {
            LocationCollection LocationCollection = new LocationCollection();

            foreach (Api.Entities.Location apiLocation in apiLocationList)
            {
                LocationCollection.Add((Location)apiLocation);
            }

            return LocationCollection;
        }

        /// <summary>
        /// The parameter shadows the class name here. A null argument throws at the foreach instead
        /// of returning an empty list.
        /// </summary>
        public static List<Api.Entities.Location> ConvertToApiList(LocationCollection LocationCollection)
        {
            List<Api.Entities.Location> apiLocationList = new List<Api.Entities.Location>();

            foreach (Location location in LocationCollection)
            {
                // Each item goes through the entity's explicit conversion to its API type.
                apiLocationList.Add((Api.Entities.Location)location);
            }

            return apiLocationList;
        }

    }
}
