/*
 * Reads and saves mobile searches. The Get methods build a MobileSearchLoadSpan from property
 * names and pass it to the core services. Saving converts the API object to the core entity and
 * returns that entity's identifier. The span builder sets top-level flags from the list, or all
 * six on "ALL". It then passes "Owner."-prefixed names to the support representative builder.
 */
#region namespaces

using System;
using System.Collections.Generic;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        public MobileSearch GetMobileSearch(int identifier, List<string> propertiesToLoad)
        {
            MobileSearchLoadSpan loadspan = new MobileSearchLoadSpan();
            BuildMobileSearchLoadSpan(loadspan, propertiesToLoad);
            return (MobileSearch)Fenvolia.cSupport.Services.MobileSearchService.Get(identifier, loadspan);
        }

        public List<MobileSearch> GetMobileSearchCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            MobileSearchLoadSpan loadspan = new MobileSearchLoadSpan();
            BuildMobileSearchLoadSpan(loadspan, propertiesToLoad);
            return Fenvolia.cSupport.Entities.Collections.MobileSearchCollection.ConvertToApiList(Fenvolia.cSupport.Services.MobileSearchCollectionService.Get(query, loadspan));
        }

        public int GetMobileSearchCollectionCount(EntityQuery query)
        {
            return Fenvolia.cSupport.Services.MobileSearchCollectionService.GetCount(query);
        }

        public int SaveMobileSearch(MobileSearch mobileSearch)
        {
            Fenvolia.cSupport.Entities.MobileSearch m = (Fenvolia.cSupport.Entities.MobileSearch)mobileSearch;
            Fenvolia.cSupport.Services.MobileSearchService.Save(m);
            // The identifier is read from the converted entity after Save, so any value Save
            // assigns to it is what the caller receives. The caller's API object is not read
            // again.
            return m.Identifier;
        }

        public void BuildMobileSearchLoadSpan(MobileSearchLoadSpan loadspan,
            List<string> propertiesToLoad)
        {
            // "ALL" covers the six top-level names; an "Owner." entry is still needed to load the
            // owner's own properties.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadMobileSearchProperty(loadspan, "Name");
                LoadMobileSearchProperty(loadspan, "SearchFilters");
                LoadMobileSearchProperty(loadspan, "DefaultSortPropertyName");
                LoadMobileSearchProperty(loadspan, "SortAscending");
                LoadMobileSearchProperty(loadspan, "EntityType");
                LoadMobileSearchProperty(loadspan, "Owner");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                {
                    LoadMobileSearchProperty(loadspan, propertyToLoad);
                }
            }


            List<string> ownerProperties = new List<string>();

            foreach (string propertyToLoad in propertiesToLoad)
            {
                if (propertyToLoad.StartsWith("Owner."))
                {
                    // Everything after the first dot is kept, so "Owner.Name" becomes "Name" for
                    // the representative span.
                    ownerProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
            }

            // The owner's span is changed only when a sub-property was requested.
            if (ownerProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.Owner, ownerProperties);
            }

        }

        /// <summary>
        /// Any name outside the six cases, dotted ones included, is ignored. Setting a flag twice
        /// has no further effect.
        /// </summary>
        private void LoadMobileSearchProperty(MobileSearchLoadSpan loadspan, string propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "Name": loadspan.Name.Load = true;
                    break;
                case "SearchFilters": loadspan.SearchFilters.Load = true;
                    break;
                case "DefaultSortPropertyName": loadspan.DefaultSortPropertyName.Load = true;
                    break;
                case "SortAscending": loadspan.SortAscending.Load = true;
                    break;
                case "EntityType": loadspan.EntityType.Load = true;
                    break;
                case "Owner": loadspan.Owner.Load = true;
                    break;
            }
        }

    }
}
