/*
 * Fetches incident statuses, singly or by query, after turning the requested property names into
 * Load flags on an IncidentStatusLoadSpan. The incident builder also uses this builder for
 * "Status." sub-properties.
 */
using System;
using System.Collections.Generic;
using Entities = Fenvolia.cSupport.Api.Entities;
using SupportEntities =Fenvolia.cSupport.Entities;
using DataSupport = Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Api.Services
{
	public partial class ApiService
	{
		public Entities.IncidentStatus GetIncidentStatus(int identifier, System.Collections.Generic.List<string> propertiesToLoad)
		{
            IncidentStatusLoadSpan loadspan = new IncidentStatusLoadSpan();
			BuildIncidentStatusLoadSpan(loadspan, propertiesToLoad);
			// The core result is cast to the API IncidentStatus.
			return (Entities.IncidentStatus)Fenvolia.cSupport.Services.IncidentStatusService.Get(identifier, loadspan);
		}

        public List<Entities.IncidentStatus> GetIncidentStatusCollection(EntityQuery query, List<string> propertiesToLoad)
        {
            IncidentStatusLoadSpan loadspan = new IncidentStatusLoadSpan();
            BuildIncidentStatusLoadSpan(loadspan, propertiesToLoad);
            return Fenvolia.cSupport.Entities.Collections.IncidentStatusCollection.ConvertToApiList(Fenvolia.cSupport.Services.IncidentStatusCollectionService.Get(query, loadspan));
        }

		/// <summary>
		/// Status spans have no nested entities, so dotted names are ignored. "ALL" sets Label,
		/// Position and Type; otherwise each name is applied in turn.
		/// </summary>
		public void BuildIncidentStatusLoadSpan(IncidentStatusLoadSpan loadspan, System.Collections.Generic.List<string> propertiesToLoad)
		{
			if (propertiesToLoad.Contains("ALL"))
			{
				LoadIncidentStatusProperty(loadspan, "Label");
				LoadIncidentStatusProperty(loadspan, "Position");
				LoadIncidentStatusProperty(loadspan, "Type");
			}
			else
			{
				foreach (string propertyToLoad in propertiesToLoad)
				{
					LoadIncidentStatusProperty(loadspan, propertyToLoad);
				}
			}
        }
        /// <summary>
        /// Names other than Label, Position and Type fall through without effect, and matching is
        /// case-sensitive.
        /// </summary>
        private void LoadIncidentStatusProperty(IncidentStatusLoadSpan loadspan, string propertyToLoad)
		{
			switch (propertyToLoad)
			{
				case "Label": loadspan.Label.Load = true;
					break;
				case "Position": loadspan.Position.Load = true;
					break;
				case "Type": loadspan.Type.Load = true;
					break;
			}
		}
	}
}
