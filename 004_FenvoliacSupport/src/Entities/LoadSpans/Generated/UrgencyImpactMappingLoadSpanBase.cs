/*
 * Describes which parts of an urgency-impact mapping are to be loaded. It tracks two plain
 * properties, PendingDeletion and Priority, and two nested spans, Urgency and Impact. Each member
 * is created lazily on first access, with this span passed as its owner. The copy constructor and
 * Merge carry load flags from another span, and LoadProperties and IsBaseDirty collapse the
 * members into single answers.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class UrgencyImpactMappingLoadSpanBase : LoadSpanBase
	{
		LoadSpanProperty pendingDeletion;
		LoadSpanProperty priority;

		UrgencyLoadSpan urgency;
		ImpactLoadSpan impact;

		#region Constructors...
		/// <summary>
		/// Chains to the (false, null) constructor, so the copy has no instantiating parent. A
		/// nested span is deep-copied only when the source marks it for loading. Otherwise the
		/// field stays null and the getter later builds a fresh one owned by this copy. Reading
		/// loadSpan.Urgency also creates that child on the source if it had none.
		/// </summary>
		protected UrgencyImpactMappingLoadSpanBase(UrgencyImpactMappingLoadSpanBase loadSpan) : this(false, null)
		{
			Load = loadSpan.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			Priority.Load = loadSpan.Priority.Load;
			if (loadSpan.Urgency.Load)
			{
				urgency = new UrgencyLoadSpan(loadSpan.Urgency);
			}
			if (loadSpan.Impact.Load)
			{
				impact = new ImpactLoadSpan(loadSpan.Impact);
			}
		}

		protected UrgencyImpactMappingLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)	{ }
		#endregion

		#region Property Definitions...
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

		#region Priority
		public LoadSpanProperty Priority
		{
			get
			{
				if (priority == null)
				{
					priority = new LoadSpanProperty(this);
				}
				return priority;
			}
		}
		#endregion

		#region Urgency
		public UrgencyLoadSpan Urgency
		{
			get
			{
				if (urgency == null)
				{
					urgency = new UrgencyLoadSpan(false, this);
				}
				return urgency;
			}
		}
		#endregion

		#region Impact
		public ImpactLoadSpan Impact
		{
			get
			{
				if (impact == null)
				{
					impact = new ImpactLoadSpan(false, this);
				}
				return impact;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// True when at least one member is requested. This span's own Load flag is not consulted,
		/// and for Urgency and Impact only their own Load flag counts, not their inner properties.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get { return (PendingDeletion.Load || Priority.Load || Urgency.Load || Impact.Load); }
		}

		internal bool IsBaseDirty
		{
			get
			{
				return (PendingDeletion.State.Equals(LoadSpanState.Dirty) || Priority.State.Equals(LoadSpanState.Dirty) || 
					Urgency.State.Equals(LoadSpanState.Dirty) || Impact.State.Equals(LoadSpanState.Dirty));
			}
		}

		/// <summary>
		/// Load flags are combined with OR, so a request is never dropped. For example, this
		/// {Priority} merged with other {PendingDeletion, Urgency} ends with all three requested,
		/// and Urgency is merged recursively. States are then copied from the other span for every
		/// member, even members it did not request.
		/// </summary>
		internal virtual void Merge(UrgencyImpactMappingLoadSpan loadSpan)
		{
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			Priority.Load = Priority.Load || loadSpan.Priority.Load;
			if (loadSpan.Urgency.Load)
			{
				Urgency.Merge(loadSpan.Urgency);
			}
			if (loadSpan.Impact.Load)
			{
				Impact.Merge(loadSpan.Impact);
			}


			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			Priority.SetState(loadSpan.Priority.State);
			Urgency.SetState(loadSpan.Urgency.State);
			Impact.SetState(loadSpan.Impact.State);
		}

		/// <summary>
		/// Sets only the nested spans' own Load flags; it does not call LoadAllProperties on
		/// Urgency or Impact.
		/// </summary>
		public override void LoadAllProperties()
		{
			PendingDeletion.Load = true;
			Priority.Load = true;
			Urgency.Load = true;
			Impact.Load = true;
		}
	}
}
