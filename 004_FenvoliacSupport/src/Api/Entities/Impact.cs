using System;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities
{
	/// <summary>
	/// A selectable impact level, ordered by Position. This type does not filter out entries marked
	/// PendingDeletion itself.
	/// </summary>
	[DataContract(Namespace = "http://csupport.example/")]
	public class Impact
	{
		private int _identifier;
		private string _name;
		private int _position;
		/// <summary>
		/// An unloaded PendingDeletion converts to false, so the item reads as active.
		/// </summary>
		private bool _pendingDeletion;
		
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		/// <summary>A descriptive name for the impact.
		/// </summary>
		[DataMember]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>Relative order to display this object in a list.
		/// </summary>
		[DataMember]
		public int Position
		{
			get { return _position; }
			set { _position = value; }
		}

		/// <summary>If true, do not allow this setting to be assigned to any new objects, nor show it in any user interface elements.
		/// </summary>
		[DataMember]
		public bool PendingDeletion
		{
			get { return _pendingDeletion; }
			set { _pendingDeletion = value; }
		}
		
		/// <summary>
		/// Converter
		/// </summary>
		public static explicit operator Impact(Fenvolia.cSupport.Entities.Impact impactEntity)
		{
		    // The entity must be non-null because its Identifier is read first. Name, Position and
		    // PendingDeletion are copied only when loaded or set, and otherwise stay null, 0 and
		    // false.
		    Impact impact = new Impact();
		    impact.Identifier = impactEntity.Identifier;
		    if (impactEntity.LoadSpan.Name.Load ||
		        impactEntity.LoadSpan.Name.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        impact.Name = impactEntity.Name;
		    if (impactEntity.LoadSpan.Position.Load ||
		        impactEntity.LoadSpan.Position.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        impact.Position = impactEntity.Position;
		    if (impactEntity.LoadSpan.PendingDeletion.Load ||
		        impactEntity.LoadSpan.PendingDeletion.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        impact.PendingDeletion = impactEntity.PendingDeletion;
		    return impact;
		}			
	}
}
