/*
 * Records which IncidentStatus members are requested for loading, with one lazily created
 * LoadSpanProperty for each of its five members: Label, LabelOnEud, Position, PendingDeletion and
 * Type. There are no nested spans, so copying, merging and the checks work on flat flags and
 * states only. The copy constructor duplicates the span's own Load flag and each member's flag.
 * Merge ORs the incoming flags into this span's flags and then takes each member's state from the
 * incoming span. LoadProperties and IsBaseDirty report whether any member is requested or Dirty.
 */
using System;

using Fenvolia.cSupport.Entities;
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>Class to hold an element of load span information for the IncidentStatus class.</summary>	
	public abstract class IncidentStatusLoadSpanBase : LoadSpanBase
	{
		#region Fields
		
		/// <summary>
		/// Null until the matching getter first runs; the getter then creates a LoadSpanProperty
		/// bound to this span and returns that same object on later reads.
		/// </summary>
		private LoadSpanProperty label;
		private LoadSpanProperty labelOnEud;
		private LoadSpanProperty position;
		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty type;
		
		#endregion
        #region CtorsAndClone

        /// <summary>Constructor.</summary>
        /// <param name="loadSpan">Load span.</param>
        protected IncidentStatusLoadSpanBase(IncidentStatusLoadSpanBase loadSpan) : this(false, null)
		{
            // Chaining to this(false, null) builds the base with loadAllProperties false and no
            // instantiating span, so the member flags set here come from the source.
            Load = loadSpan.Load;

			this.Label.Load = loadSpan.Label.Load;
			this.LabelOnEud.Load = loadSpan.LabelOnEud.Load;
			this.Position.Load = loadSpan.Position.Load;
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			this.Type.Load = loadSpan.Type.Load;
		}

		/// <summary>Constructor.</summary>
		/// <param name="loadAllProperties">If true, all load span properties will be enabled (<see cref="LoadSpanProperty.Load" />).</param>
		/// <param name="instantiatingLoadSpan">Load span that instantiated this load span.</param>
		protected IncidentStatusLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion
        #region LoadSpanProperties
		public LoadSpanProperty Label
		{
			get { return label ?? (label = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty LabelOnEud
		{
			get { return labelOnEud ?? (labelOnEud = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty Position
		{
			get { return position ?? (position = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty PendingDeletion
		{
			get { return pendingDeletion ?? (pendingDeletion = new LoadSpanProperty(this)); }
		}
		public LoadSpanProperty Type
		{
			get { return type ?? (type = new LoadSpanProperty(this)); }
		}
        #endregion

		#region Internals

		internal virtual bool LoadProperties
		{
			get
			{
				// Only member flags count, so a span whose own Load is true but has no member
				// requested returns false.
				return (Label.Load || 
					LabelOnEud.Load || 
					Position.Load || 
					PendingDeletion.Load || 
					Type.Load);
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// True when at least one of the five states equals LoadSpanState.Dirty; evaluation
				// stops at the first match.
				return ((this.Label.State.Equals(LoadSpanState.Dirty)) ||
					(this.LabelOnEud.State.Equals(LoadSpanState.Dirty)) ||
					(this.Position.State.Equals(LoadSpanState.Dirty)) ||
					(this.PendingDeletion.State.Equals(LoadSpanState.Dirty)) ||
					(this.Type.State.Equals(LoadSpanState.Dirty)));
			}
		}

		internal virtual void Merge(Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan loadSpan)
		{
			// Flags are ORed, so merging never clears a request: Label false here and true
			// incoming becomes true, and true here stays true.
			this.Label.Load = this.Label.Load || loadSpan.Label.Load;
			this.LabelOnEud.Load = this.LabelOnEud.Load || loadSpan.LabelOnEud.Load;
			this.Position.Load = this.Position.Load || loadSpan.Position.Load;
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			this.Type.Load = this.Type.Load || loadSpan.Type.Load;

			// States are set from the incoming span only after all flags are combined, and this
			// happens for all five members whether or not they were requested.
			this.Label.SetState(loadSpan.Label.State);
			this.LabelOnEud.SetState(loadSpan.LabelOnEud.State);
			this.Position.SetState(loadSpan.Position.State);
			this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			this.Type.SetState(loadSpan.Type.State);
		}

		#endregion

        /// <summary>Loads all load span properties (<see cref="LoadSpanProperty.Load" />) with true.</summary>
        public override void LoadAllProperties()
		{
			// Sets the five Load flags and leaves each member's State alone.
			Label.Load = true;
			LabelOnEud.Load = true;
			Position.Load = true;
			PendingDeletion.Load = true;
			Type.Load = true;
		}
	}
}
