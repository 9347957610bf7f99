/*
 * Exposes change statuses through the API. Each getter turns a list of property names into a
 * ChangeStatusLoadSpan, then asks the business service for either one status by identifier or a
 * queried collection, and converts the result to API entities. BuildChangeStatusLoadSpan is public
 * so other builders can reuse it; the change builder calls it for a change's nested Status span.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Data.Proxy;
using ChangeStatus = Fenvolia.cSupport.Api.Entities.ChangeStatus;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region GetChangeStatus
        public ChangeStatus GetChangeStatus(int identifier, List<string> propertiesToLoad)
        {
            ChangeStatusLoadSpan loadspan = new ChangeStatusLoadSpan();
            this.BuildChangeStatusLoadSpan(loadspan, propertiesToLoad);

            // The cast turns the business entity returned by the service into the API
            // ChangeStatus.
            return (ChangeStatus)ChangeStatusService.Get(identifier, loadspan);
        }
        #endregion

        #region GetChangeStatusCollection
        public List<ChangeStatus> GetChangeStatusCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            ChangeStatusLoadSpan loadspan = new ChangeStatusLoadSpan();
            this.BuildChangeStatusLoadSpan(loadspan, propertiesToLoad);

            return ChangeStatusCollection.ConvertToApiList
                (ChangeStatusCollectionService.Get(query, loadspan));
        }
        #endregion

        #region BuildChangeStatusLoadSpan
        public void BuildChangeStatusLoadSpan(ChangeStatusLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // If "ALL" appears anywhere in the list, Label, Position and Type are all switched on
            // and every other name is ignored; otherwise each name is applied one at a time. A
            // null list throws at Contains, and an empty list leaves the span as it was
            // constructed.
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadChangeStatusProperty(loadspan, "Label");
                this.LoadChangeStatusProperty(loadspan, "Position");
                this.LoadChangeStatusProperty(loadspan, "Type");
            }
            else
            {
                foreach (string p in propertiesToLoad)
                {
                    this.LoadChangeStatusProperty(loadspan, p);
                }
            }
        }
        #endregion

        #region LoadChangeStatusProperty
        private void LoadChangeStatusProperty(ChangeStatusLoadSpan loadspan, String propertyToLoad)
        {
            // Names must match exactly, including case. A name with no case here, such as "label"
            // or "Status.Label", is ignored without error. Setting the same flag twice has no
            // further effect.
            switch (propertyToLoad)
            {
                case "Label":
                    loadspan.Label.Load = true;
                    break;
                case "Position":
                    loadspan.Position.Load = true;
                    break;
                case "Type":
                    loadspan.Type.Load = true;
                    break;
            }
        }
        #endregion
    }
}
