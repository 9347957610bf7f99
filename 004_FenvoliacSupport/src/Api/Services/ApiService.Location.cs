/*
 * Fetches locations through the core services with a span built from property names. It also lists
 * the locations that currently have representatives available for routing, by reading a DataSet
 * from the location data proxy. That routing list builds light Location objects that hold only an
 * identifier and a name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Fenvolia.cSupport.Api.Entities;
using DataSupport = Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Api.Services
{
	public partial class ApiService
	{
        public Location GetLocation(int identifier, List<string> propertiesToLoad)
        {
            LocationLoadSpan loadspan = new LocationLoadSpan();
            BuildLocationLoadSpan(loadspan, propertiesToLoad);
            return (Location) Fenvolia.cSupport.Services.LocationService.Get(identifier, loadspan);
        }

	    public List<Location> GetLocationCollection(EntityQuery query, List<string> propertiesToLoad)
	    {
	        LocationLoadSpan loadspan = new LocationLoadSpan();
	        BuildLocationLoadSpan(loadspan, propertiesToLoad);
	        return Fenvolia.cSupport.Entities.Collections.LocationCollection.ConvertToApiList(Fenvolia.cSupport.Services.LocationCollectionService.Get(query, loadspan));
	    }

	    /// <summary>
	    /// Counts the matches for the query without loading any properties.
	    /// </summary>
	    public int GetLocationCollectionCount(EntityQuery query)
	    {
	        return Fenvolia.cSupport.Services.LocationCollectionService.GetCount(query);
	    }

	    /// <summary>
        /// Bring back the locations where reps are currently available to work incidents. This is needed for routing.
        /// </summary>
        /// <param name="currentRep">Optional parameter for the rep looking for 
        ///     available locations, as the location they are at should be available</param>
        /// <returns>Location objects that have available reps currently</returns>
        public List<Location> GetLocationsWithRepsAvailableForRouting(SupportRepresentative currentRep)
        {
            DataSet locationsDS;
            List<Location> locations = new List<Location>();
            using (DataSupport.LocationProxyService locationsProxy = new DataSupport.LocationProxyService())
            {
                // A null rep selects the parameterless proxy overload; otherwise the rep's
                // identifier is passed.
                if (currentRep != null)
                {
                    locationsDS = locationsProxy.GetLocationsWithAvailableReps(currentRep.Identifier);
                }
                else
                {
                    locationsDS = locationsProxy.GetLocationsWithAvailableReps();
                }
                
            }

            // The proxy is already disposed at this point, but the DataSet it returned is read
            // from memory. If the DataSet has no rows, the empty list is returned rather than
            // null.
            if (Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(locationsDS))
            {
                Location tempLoc;
                // Only the first table is read, and each row becomes one Location.
                foreach (DataRow dataRow in locationsDS.Tables[0].Rows)
                {
                    tempLoc = new Location();
                    // ID is unboxed straight to Int32, so the column must hold an int.
                    // LOCATION_NAME goes through ToString, which gives an empty string for a
                    // DBNull value.
                    tempLoc.Identifier = (Int32) dataRow["ID"];
                    tempLoc.Name = dataRow["LOCATION_NAME"].ToString();
                    locations.Add(tempLoc);
                }
            }
            return locations;

        }

		/// <summary>
		/// Location spans have only the Name flag, which "ALL" sets; dotted names match nothing.
		/// </summary>
		public void BuildLocationLoadSpan(LocationLoadSpan loadspan, List<string> propertiesToLoad)
		{
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadLocationProperty(loadspan, "Name");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                {
                    LoadLocationProperty(loadspan, propertyToLoad);
                }
            }
		}

        private void LoadLocationProperty(LocationLoadSpan loadspan, string propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "Name":
                    loadspan.Name.Load = true;
                    break;
            }
        }
	}
}
