/*
 * Tracks which members of an IncidentSLAHistory load are requested, as one Load flag per member,
 * along with each member's state; the owner is held as a nested support-representative load span.
 * Each member object is created by its getter on first use, so the copy constructor, Merge,
 * LoadProperties, IsBaseDirty and LoadAllProperties all work through the getters and never see a
 * null. Merge ORs the incoming flags in, merges the owner only when the incoming owner is
 * requested, and then copies every member's state from the incoming span.
 */
using System;

using Fenvolia.cSupport.Entities;
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>Class to hold an element of load span information for the IncidentSLAHistory class.</summary>	
	public abstract class IncidentSLAHistoryLoadSpanBase : LoadSpanBase
	{
		#region Fields
		
		/// <summary>
		/// Each field stays null until its getter first runs; the getter then creates the object
		/// bound to this span and keeps it.
		/// </summary>
		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private LoadSpanProperty incidentNumber;
		private SupportRepresentativeLoadSpan owner;
		
		#endregion
        #region CtorsAndClone

        /// <summary>Constructor.</summary>
        /// <param name="loadSpan">Load span.</param>
        protected IncidentSLAHistoryLoadSpanBase(IncidentSLAHistoryLoadSpanBase loadSpan) : this(false, null)
		{
            Load = loadSpan.Load;

			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			this.IncidentNumber.Load = loadSpan.IncidentNumber.Load;
			// Reading loadSpan.Owner creates the source's owner span if it had none. When the
			// source owner is not requested, owner stays null here, and the getter later builds a
			// fresh unrequested span rather than a copy.
			if (loadSpan.Owner.Load)
			{
				owner = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
		}

		/// <summary>Constructor.</summary>
		/// <param name="loadAllProperties">If true, all load span properties will be enabled (<see cref="LoadSpanProperty.Load" />).</param>
		/// <param name="instantiatingLoadSpan">Load span that instantiated this load span.</param>
		protected IncidentSLAHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion
        #region LoadSpanProperties
		public LoadSpanProperty CreatedDate
		{
			get { return createdDate ?? (createdDate = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty Entry
		{
			get { return entry ?? (entry = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty IncidentNumber
		{
			get { return incidentNumber ?? (incidentNumber = new LoadSpanProperty(this)); }
		}

		public SupportRepresentativeLoadSpan Owner
		{
			get { return owner ?? (owner = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false, this)); }
		}
		#endregion

		#region Internals

		internal virtual bool LoadProperties
		{
			get
			{
				// True if any member, the owner included, is requested; the span's own Load flag
				// is not consulted. Because || stops at the first true, only the getters up to
				// that point run and create objects.
				return (CreatedDate.Load || 
					Entry.Load || 
					IncidentNumber.Load || 
					Owner.Load);
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return ((this.CreatedDate.State.Equals(LoadSpanState.Dirty)) ||
					(this.Entry.State.Equals(LoadSpanState.Dirty)) ||
					(this.IncidentNumber.State.Equals(LoadSpanState.Dirty)) ||
					(this.Owner.State.Equals(LoadSpanState.Dirty)));
			}
		}

		internal virtual void Merge(Fenvolia.cSupport.Entities.LoadSpans.IncidentSLAHistoryLoadSpan loadSpan)
		{
			// OR only ever widens the requested set: false here and true incoming gives true, and
			// true here stays true whatever arrives.
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			this.IncidentNumber.Load = this.IncidentNumber.Load || loadSpan.IncidentNumber.Load;
			if (loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}

			// States are copied for all four members, the owner too, even when the owner merge
			// above was skipped.
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.IncidentNumber.SetState(loadSpan.IncidentNumber.State);
			this.Owner.SetState(loadSpan.Owner.State);
		}

		#endregion

        /// <summary>Loads all load span properties (<see cref="LoadSpanProperty.Load" />) with true.</summary>
        public override void LoadAllProperties()
		{
            CreatedDate.Load = true;
			Entry.Load = true;
			IncidentNumber.Load = true;
			// Only the owner span's own flag is set here; its LoadAllProperties is not called.
			Owner.Load = true;
		}
	}
}
