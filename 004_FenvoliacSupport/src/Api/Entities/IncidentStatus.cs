/*
 * Converts an incident status entity into a serializable API object with identifier, label,
 * position and status type. Members other than the identifier are copied only when the entity's
 * LoadSpan requests them or reports a state other than NotLoaded. Incident's conversion operator
 * also calls this one for its Status member.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Api.Entities
{
	[DataContract(Namespace = "http://fenvolia.com/")]
	public class IncidentStatus
	{
		#region Explicit conversion

		public static explicit operator IncidentStatus(Fenvolia.cSupport.Entities.IncidentStatus incidentStatusEntity)
		{
			IncidentStatus apiIncidentStatus = new IncidentStatus();
			apiIncidentStatus.Identifier = incidentStatusEntity.Identifier;
			if (incidentStatusEntity.LoadSpan.Label.Load || incidentStatusEntity.LoadSpan.Label.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentStatus.Label = incidentStatusEntity.Label;
			if (incidentStatusEntity.LoadSpan.Position.Load || incidentStatusEntity.LoadSpan.Position.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentStatus.Position = incidentStatusEntity.Position;
			// The type is mapped through int, so both enums must share numeric values; an
			// unmatched number yields an undefined API enum value without error.
			if (incidentStatusEntity.LoadSpan.Type.Load || incidentStatusEntity.LoadSpan.Type.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
				apiIncidentStatus.Type = (IncidentStatusTypes)(int)incidentStatusEntity.Type;

			return apiIncidentStatus;
		}

		#endregion

		#region Fields and accessors

		private int _identifier;
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}
		
		private string _label;
		[DataMember]
		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		/// <summary>
		/// An unloaded position stays 0.
		/// </summary>
		private int _position;
		[DataMember]
		public int Position
		{
			get { return _position; }
			set { _position = value; }
		}

		private IncidentStatusTypes _type;
		[DataMember]
		public IncidentStatusTypes Type
		{
			get { return _type; }
			set { _type = value; }
		}

		#endregion
	}
}
