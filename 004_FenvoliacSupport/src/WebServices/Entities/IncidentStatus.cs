using System;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.WebServices.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class IncidentStatus : IncidentStatusBase
	{
		#region Operators (1) 

		/// <summary>
		/// Copies each field whose span is loaded or not Unloaded. Type is converted by numeric
		/// value, so both enums must keep matching numbers; the entity's explicit conversion back
		/// relies on the same.
		/// </summary>
		public static explicit operator IncidentStatus(Fenvolia.cSupport.Entities.IncidentStatus incidentStatusEntity)
		{
			IncidentStatus retobj = new IncidentStatus();

			#region Simple Types

			retobj.Identifier = incidentStatusEntity.Identifier;
			if (incidentStatusEntity.LoadSpan.Label.Load || incidentStatusEntity.LoadSpan.Label.State != LoadSpanState.Unloaded)
				retobj.Label = incidentStatusEntity.Label;
			if (incidentStatusEntity.LoadSpan.LabelOnEud.Load || incidentStatusEntity.LoadSpan.LabelOnEud.State != LoadSpanState.Unloaded)
				retobj.LabelOnEud = incidentStatusEntity.LabelOnEud;
			if (incidentStatusEntity.LoadSpan.Position.Load || incidentStatusEntity.LoadSpan.Position.State != LoadSpanState.Unloaded)
				retobj.Position = incidentStatusEntity.Position;
			if (incidentStatusEntity.LoadSpan.Type.Load || incidentStatusEntity.LoadSpan.Type.State != LoadSpanState.Unloaded)
				retobj.Type = (IncidentStatusTypes)(int)incidentStatusEntity.Type;
			#endregion

			return retobj;
		}
		#endregion
	}
}
