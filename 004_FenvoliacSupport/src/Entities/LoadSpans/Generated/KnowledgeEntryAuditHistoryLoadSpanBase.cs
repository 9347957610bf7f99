/*
 * Records which KnowledgeEntryAuditHistory members are requested for loading. There are two plain
 * members, CreatedDate and Entry, and two nested spans, a support representative (Owner) and a
 * knowledge entry. Members are built lazily by their getters. The copy constructor clones a nested
 * span only if the source requests it. Merge ORs the plain flags, merges a nested span only when
 * the incoming one is requested, and then copies every member's state from the incoming span.
 */
using System;

using Fenvolia.cSupport.Entities;
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>Class to hold an element of load span information for the KnowledgeEntryAuditHistory class.</summary>	
	public abstract class KnowledgeEntryAuditHistoryLoadSpanBase : LoadSpanBase
	{
		#region Fields
		
		/// <summary>
		/// Null until the getter first runs. The two nested spans are also set by the copy
		/// constructor when the source requests them.
		/// </summary>
		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private SupportRepresentativeLoadSpan owner;
		private KnowledgeEntryLoadSpan knowledgeEntry;
		
		#endregion
        #region CtorsAndClone

        /// <summary>Constructor.</summary>
        /// <param name="loadSpan">Load span.</param>
        protected KnowledgeEntryAuditHistoryLoadSpanBase(KnowledgeEntryAuditHistoryLoadSpanBase loadSpan) : this(false, null)
		{
            Load = loadSpan.Load;

			// Chaining to this(false, null) means the copy starts with no instantiating span; the
			// flags come only from the source.
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			// Reading loadSpan.Owner and loadSpan.KnowledgeEntry creates them on the source if
			// they are absent. An unrequested source span is not cloned, which leaves the field
			// null for the getter to fill with a fresh span built with false and this.
			if (loadSpan.Owner.Load)
			{
				owner = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
			if (loadSpan.KnowledgeEntry.Load)
			{
				knowledgeEntry = new Fenvolia.cSupport.Entities.LoadSpans.KnowledgeEntryLoadSpan(loadSpan.KnowledgeEntry);
			}
		}

		/// <summary>Constructor.</summary>
		/// <param name="loadAllProperties">If true, all load span properties will be enabled (<see cref="LoadSpanProperty.Load" />).</param>
		/// <param name="instantiatingLoadSpan">Load span that instantiated this load span.</param>
		protected KnowledgeEntryAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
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

		public SupportRepresentativeLoadSpan Owner
		{
			get { return owner ?? (owner = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(false, this)); }
		}
		public KnowledgeEntryLoadSpan KnowledgeEntry
		{
			get { return knowledgeEntry ?? (knowledgeEntry = new Fenvolia.cSupport.Entities.LoadSpans.KnowledgeEntryLoadSpan(false, this)); }
		}
		#endregion

		#region Internals

		internal virtual bool LoadProperties
		{
			get
			{
				// Any one of the four being requested makes this true, and the span's own Load
				// flag plays no part. Evaluation stops at the first true, so later getters may not
				// run.
				return (CreatedDate.Load || 
					Entry.Load || 
					Owner.Load || 
					KnowledgeEntry.Load);
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// The two nested spans count only by their own State, not by the states of their
				// inner members.
				return ((this.CreatedDate.State.Equals(LoadSpanState.Dirty)) ||
					(this.Entry.State.Equals(LoadSpanState.Dirty)) ||
					(this.Owner.State.Equals(LoadSpanState.Dirty)) ||
					(this.KnowledgeEntry.State.Equals(LoadSpanState.Dirty)));
			}
		}

		internal virtual void Merge(Fenvolia.cSupport.Entities.LoadSpans.KnowledgeEntryAuditHistoryLoadSpan loadSpan)
		{
			// ORing keeps any request already made: CreatedDate true here and false incoming stays
			// true, and false here with true incoming becomes true.
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			// An unrequested incoming Owner or KnowledgeEntry is not merged, but the getter still
			// creates this span's nested object.
			if (loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}
			if (loadSpan.KnowledgeEntry.Load)
			{
				this.KnowledgeEntry.Merge(loadSpan.KnowledgeEntry);
			}

			// SetState runs for all four members, even when a nested merge above was skipped.
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.Owner.SetState(loadSpan.Owner.State);
			this.KnowledgeEntry.SetState(loadSpan.KnowledgeEntry.State);
		}

		#endregion

        /// <summary>Loads all load span properties (<see cref="LoadSpanProperty.Load" />) with true.</summary>
        public override void LoadAllProperties()
		{
            // The nested spans get only their own Load flag set; their LoadAllProperties is not
            // called.
            CreatedDate.Load = true;
			Entry.Load = true;
			Owner.Load = true;
			KnowledgeEntry.Load = true;
		}
	}
}
