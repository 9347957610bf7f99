/*
 * Reads and saves purchase approval history entries in the same way as the mobile search methods.
 * A PurchaseApprovalHistoryLoadSpan is built from property names before each Get, and the count
 * uses only the query. Save converts the API object to the core entity and returns that entity's
 * identifier after saving. Owner is the only nested entity, loaded through the support
 * representative builder.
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
        public PurchaseApprovalHistory GetPurchaseApprovalHistory(int identifier, List<string> propertiesToLoad)
        {
            PurchaseApprovalHistoryLoadSpan loadspan = new PurchaseApprovalHistoryLoadSpan();
            BuildPurchaseApprovalHistoryLoadSpan(loadspan, propertiesToLoad);
            // The core result is cast to the API type.
            return (PurchaseApprovalHistory)Fenvolia.cSupport.Services.PurchaseApprovalHistoryService.Get(identifier, loadspan);
        }

        public List<PurchaseApprovalHistory> GetPurchaseApprovalHistoryCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            PurchaseApprovalHistoryLoadSpan loadspan = new PurchaseApprovalHistoryLoadSpan();
            BuildPurchaseApprovalHistoryLoadSpan(loadspan, propertiesToLoad);
            return Fenvolia.cSupport.Entities.Collections.PurchaseApprovalHistoryCollection.ConvertToApiList(Fenvolia.cSupport.Services.PurchaseApprovalHistoryCollectionService.Get(query, loadspan));
        }

        public int GetPurchaseApprovalHistoryCollectionCount(EntityQuery query)
        {
            // The count needs no span, since nothing is loaded.
            return Fenvolia.cSupport.Services.PurchaseApprovalHistoryCollectionService.GetCount(query);
        }

        public int SavePurchaseApprovalHistory(PurchaseApprovalHistory purchaseApprovalHistory)
        {
            Fenvolia.cSupport.Entities.PurchaseApprovalHistory p = (Fenvolia.cSupport.Entities.PurchaseApprovalHistory)purchaseApprovalHistory;
            Fenvolia.cSupport.Services.PurchaseApprovalHistoryService.Save(p);
            // The identifier is read after Save, so the caller receives any identifier Save sets
            // on the converted entity.
            return p.Identifier;
        }

        public void BuildPurchaseApprovalHistoryLoadSpan(PurchaseApprovalHistoryLoadSpan loadspan,
            List<string> propertiesToLoad)
        {
            // "ALL" sets CreatedDate, Entry and Owner; dotted "Owner." entries are still scanned
            // below to fill the owner's span.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadPurchaseApprovalHistoryProperty(loadspan, "CreatedDate");
                LoadPurchaseApprovalHistoryProperty(loadspan, "Entry");
                LoadPurchaseApprovalHistoryProperty(loadspan, "Owner");
            }
            else
            {
                foreach (string propertyToLoad in propertiesToLoad)
                {
                    LoadPurchaseApprovalHistoryProperty(loadspan, propertyToLoad);
                }
            }


            List<string> ownerProperties = new List<string>();

            foreach (string propertyToLoad in propertiesToLoad)
            {
                if (propertyToLoad.StartsWith("Owner."))
                {
                    // For "Owner.Name" the remainder "Name" is collected; a bare "Owner" sets only
                    // the top-level flag.
                    ownerProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
            }

            // With no owner sub-properties, the owner span is left as it is.
            if (ownerProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.Owner, ownerProperties);
            }

        }

        /// <summary>
        /// Unmatched names, dotted ones included, fall through the switch with no effect.
        /// </summary>
        private void LoadPurchaseApprovalHistoryProperty(PurchaseApprovalHistoryLoadSpan loadspan, string propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "CreatedDate": loadspan.CreatedDate.Load = true;
                    break;
                case "Entry": loadspan.Entry.Load = true;
                    break;
                case "Owner": loadspan.Owner.Load = true;
                    break;
            }
        }

    }
}
