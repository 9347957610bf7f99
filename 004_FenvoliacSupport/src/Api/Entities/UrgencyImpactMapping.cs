/*
 * Maps a pair of urgency and impact to an incident priority for service clients. It is built from
 * the data-layer mapping entity by an explicit conversion that copies the identifier and each
 * field its load span marks as loaded or requested.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities {
	[DataContract( Namespace = Global.WebApplicationNamespace )]
	public class UrgencyImpactMapping {
		private int _identifier;
        /// <summary>
        /// Starts at IncidentPriority.Null, which the conversion leaves in place when Priority is
        /// not loaded.
        /// </summary>
        private IncidentPriority _priority = IncidentPriority.Null;
        private Urgency _urgency;
        private Impact _impact;

		#region Properties
		[DataMember]
		public int Identifier {
			get { return _identifier; }
			set { _identifier = value; }
		}
		[DataMember]
		public IncidentPriority Priority {
			get { return _priority; }
			set { _priority = value; }
		}
		[DataMember]
		public Urgency Urgency {
			get { return _urgency; }
			set { _urgency = value; }
		}
		[DataMember]
		public Impact Impact {
			get { return _impact; }
			set { _impact = value; }
		}
		#endregion

		#region Operators
		public static explicit operator UrgencyImpactMapping( Fenvolia.cSupport.Entities.UrgencyImpactMapping urgencyImpactMappingEntity ) {
			UrgencyImpactMapping urgencyImpactMapping = new UrgencyImpactMapping();

			urgencyImpactMapping.Identifier = urgencyImpactMappingEntity.Identifier;

			// Converts between the two priority enums through int, so their numeric values must
			// line up, and a value with no matching name passes through unchecked. Urgency goes
			// through the operator in Urgency, so its own span checks apply to the nested object.
			if( urgencyImpactMappingEntity.LoadSpan.Priority.Load || urgencyImpactMappingEntity.LoadSpan.Priority.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) urgencyImpactMapping.Priority = ( IncidentPriority )( int )urgencyImpactMappingEntity.Priority;
			if( urgencyImpactMappingEntity.LoadSpan.Urgency.Load || urgencyImpactMappingEntity.LoadSpan.Urgency.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) urgencyImpactMapping.Urgency = ( Urgency )urgencyImpactMappingEntity.Urgency;
			if( urgencyImpactMappingEntity.LoadSpan.Impact.Load || urgencyImpactMappingEntity.LoadSpan.Impact.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) urgencyImpactMapping.Impact = ( Impact )urgencyImpactMappingEntity.Impact;

			return urgencyImpactMapping;
		}
		#endregion
	}
}
