/*
 * Supplies asset types to a data-bound page, in the same way as the profile source: one type by
 * identifier, or all types copied from the service collection into a List. With no sort expression
 * the list is ordered by Type. Otherwise the expression, such as "Type DESC", is passed to
 * ObjectDataSourceUtilities, which sorts the list in place.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

using Fenvolia.cSupport.Web.UI.AssetPages;

namespace Fenvolia.cSupport.Web.UI.AssetPages
{
    public class AssetTypeObjectDataSource
    {
        public static AssetType GetAssetType(int identifier)
        {
            AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(true);
            return AssetTypeService.Get(identifier, loadSpan);
        }

        public static List<AssetType> GetAssetTypes()
        {
            return GetAssetTypes(String.Empty);
        }

        public static List<AssetType> GetAssetTypes(string sortExpression)
        {
            AssetTypeLoadSpan loadSpan = new AssetTypeLoadSpan(true);
            AssetTypeCollection collection = AssetTypeCollectionService.Get(loadSpan);
            List<AssetType> list = new List<AssetType>();
            foreach (var item in collection)
            {
                list.Add(item);
            }

            // Without this default the empty expression would leave the collection's order
            // unchanged.
            if (sortExpression == String.Empty)
            {
                sortExpression = "Type";
            }

            ObjectDataSourceUtilities<AssetType>.Sort(sortExpression, list);

            return list;
        }//EOM 

    }//EOC  
}
