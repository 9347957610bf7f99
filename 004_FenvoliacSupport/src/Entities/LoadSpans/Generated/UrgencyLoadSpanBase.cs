/*
 * Records which properties of an urgency to load: Name, Position and PendingDeletion. Each is a
 * LoadSpanProperty created on first access and owned by this span. There are no nested spans, so
 * copying and merging only move flags and states between the three properties.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class UrgencyLoadSpanBase : LoadSpanBase
	{
		LoadSpanProperty name;
		LoadSpanProperty position;
		LoadSpanProperty pendingDeletion;

		#region Constructors...
		/// <summary>
		/// Copies the span-level Load flag and each property's Load flag onto a fresh parentless
		/// span. Property states are not copied here.
		/// </summary>
		protected UrgencyLoadSpanBase(UrgencyLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			Name.Load = loadSpan.Name.Load;
			Position.Load = loadSpan.Position.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;			
		}

		protected UrgencyLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)	{ }
		#endregion

		#region Property Definitions...
		#region Name
		public LoadSpanProperty Name
		{
			get
			{
				if (name == null)
				{
					name = new LoadSpanProperty(this);
				}
				return name;
			}
		}
		#endregion

		#region Position
		public LoadSpanProperty Position
		{
			get
			{
				if (position == null)
				{
					position = new LoadSpanProperty(this);
				}
				return position;
			}
		}
		#endregion

		#region PendingDeletion
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (pendingDeletion == null)
				{
					pendingDeletion = new LoadSpanProperty(this);
				}
				return pendingDeletion;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// True if any of the three properties is requested; the span's own Load flag is not
		/// included.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get { return (Name.Load || Position.Load || PendingDeletion.Load); }
		}

		internal bool IsBaseDirty
		{
			get
			{
				return (Name.State.Equals(LoadSpanState.Dirty) || Position.State.Equals(LoadSpanState.Dirty) || 
					PendingDeletion.State.Equals(LoadSpanState.Dirty));
			}
		}

		/// <summary>
		/// ORs each Load flag first, then overwrites each local state with the other span's state.
		/// For example, local Name dirty merged with a clean incoming Name takes the incoming
		/// state.
		/// </summary>
		internal virtual void Merge(UrgencyLoadSpan loadSpan)
		{
			Name.Load = Name.Load || loadSpan.Name.Load;
			Position.Load = Position.Load || loadSpan.Position.Load;
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			

			Name.SetState(loadSpan.Name.State);
			Position.SetState(loadSpan.Position.State);
			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
		}

		public override void LoadAllProperties()
		{
			Name.Load = true;
			Position.Load = true;
			PendingDeletion.Load = true;
		}
	}
}
