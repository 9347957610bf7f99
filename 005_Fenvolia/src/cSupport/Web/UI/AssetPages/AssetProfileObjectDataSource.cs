/*
 * Supplies asset profiles to a data-bound page, either one profile by identifier or the whole
 * collection. Both paths build an AssetProfileLoadSpan with true before calling the service. The
 * list path copies the service collection into a List and, when no sort expression is given,
 * orders it by ProfileName, sorting in place through ObjectDataSourceUtilities.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Fenvolia.cSupport.Entities;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.AssetPages
{
    public class AssetProfileObjectDataSource
    {
        public static AssetProfile GetAssetProfile(int identifier)
        {
            AssetProfileLoadSpan loadSpan = new AssetProfileLoadSpan(true);
            return AssetProfileService.Get(identifier, loadSpan);
        }//EOM 


        public static List<AssetProfile> GetAssetProfiles()
        {
            // An empty expression falls through to the ProfileName default in the overload below.
            return GetAssetProfiles(String.Empty);
        }//EOM

        public static List<AssetProfile> GetAssetProfiles(string sortExpression)
        {
            AssetProfileLoadSpan loadSpan = new AssetProfileLoadSpan(true);
            AssetProfileCollection collection = AssetProfileCollectionService.Get(loadSpan);
            List<AssetProfile> list = new List<AssetProfile>();
            foreach (var item in collection)
	        {
                list.Add(item);
	        }

            // Sort skips empty expressions, so without this default the list would keep the
            // collection's own order.
            if (sortExpression == String.Empty)
            {
                sortExpression = "ProfileName";
            }

            ObjectDataSourceUtilities<AssetProfile>.Sort(sortExpression, list);

            return list; 
        }//EOM 

    }//EOC
}
