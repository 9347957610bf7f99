/*
 * Serves custom change types through the API. Each getter builds a CustomChangeTypeLoadSpan from
 * requested property names and fetches either one type by identifier or a queried collection,
 * converting the result to API entities. The public builder is also used for a change's ChangeType
 * span when the change is requested with "ChangeType." names.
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
using CustomChangeType = Fenvolia.cSupport.Api.Entities.CustomChangeType;

namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        #region GetCustomChangeType
        public CustomChangeType GetCustomChangeType(int identifier, List<string> propertiesToLoad)
        {
            CustomChangeTypeLoadSpan loadspan = new CustomChangeTypeLoadSpan();
            this.BuildCustomChangeTypeLoadSpan(loadspan, propertiesToLoad);

            // The cast converts the service's business entity into the API CustomChangeType.
            return (CustomChangeType)CustomChangeTypeService.Get(identifier, loadspan);
        }
        #endregion

        #region GetCustomChangeTypeCollection
        public List<CustomChangeType> GetCustomChangeTypeCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            CustomChangeTypeLoadSpan loadspan = new CustomChangeTypeLoadSpan();
            this.BuildCustomChangeTypeLoadSpan(loadspan, propertiesToLoad);

            return CustomChangeTypeCollection.ConvertToApiList
                (CustomChangeTypeCollectionService.Get(query, loadspan));
        }
        #endregion

        #region BuildCustomChangeTypeLoadSpan
        public void BuildCustomChangeTypeLoadSpan(CustomChangeTypeLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" turns on Label, Position and Type and skips all other names; otherwise each
            // name is applied in order. An empty list sets none of these flags, and a null list
            // throws at Contains.
            if (propertiesToLoad.Contains("ALL"))
            {
                this.LoadCustomChangeTypeProperty(loadspan, "Label");
                this.LoadCustomChangeTypeProperty(loadspan, "Position");
                this.LoadCustomChangeTypeProperty(loadspan, "Type");
            }
            else
            {
                foreach (string p in propertiesToLoad)
                {
                    this.LoadCustomChangeTypeProperty(loadspan, p);
                }
            }
        }
        #endregion

        #region LoadCustomChangeTypeProperty
        private void LoadCustomChangeTypeProperty(CustomChangeTypeLoadSpan loadspan, String propertyToLoad)
        {
            // Only exact, case-sensitive matches count. Any other name, including dotted ones such
            // as "Type.Label", is ignored without error.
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
