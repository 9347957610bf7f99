/*
 * Carries an urgency level to service clients and builds one from the data-layer urgency entity.
 * It copies the identifier, then only the fields whose load span says they were requested or
 * loaded.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities {
	[DataContract( Namespace = Global.WebApplicationNamespace )]
	public class Urgency {
		private int _identifier;
		private string _name;
		private int _position;
		private bool _pendingDeletion;
		#region Properties
		[DataMember]
		public int Identifier {
			get { return _identifier; }
			set { _identifier = value; }
		}
		[DataMember]
		public string Name {
			get { return _name; }
			set { _name = value; }
		}
		[DataMember]
		public int Position {
			get { return _position; }
			set { _position = value; }
		}
		[DataMember]
		public bool PendingDeletion {
			get { return _pendingDeletion; }
			set { _pendingDeletion = value; }
		}
		#endregion

		#region Operators
		/// <summary>
		/// Name, Position and PendingDeletion are copied only when their span has Load set or a
		/// state other than NotLoaded; otherwise they stay null, 0 and false. A null entity throws
		/// a NullReferenceException at the Identifier read.
		/// </summary>
		public static explicit operator Urgency( Fenvolia.cSupport.Entities.Urgency urgencyEntity ) {
			Urgency urgency = new Urgency();

			urgency.Identifier = urgencyEntity.Identifier;

			if( urgencyEntity.LoadSpan.Name.Load || urgencyEntity.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) urgency.Name = urgencyEntity.Name;
			if( urgencyEntity.LoadSpan.Position.Load || urgencyEntity.LoadSpan.Position.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) urgency.Position = urgencyEntity.Position;
			if( urgencyEntity.LoadSpan.PendingDeletion.Load || urgencyEntity.LoadSpan.PendingDeletion.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ) urgency.PendingDeletion = urgencyEntity.PendingDeletion;

			return urgency;
		}
		#endregion
	}
}
