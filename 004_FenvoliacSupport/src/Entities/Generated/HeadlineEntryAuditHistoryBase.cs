/*
 * Base class for an audit history record that ties a created date and entry text to a
 * SupportRepresentative owner and a Headline, all loaded on demand. The scalar properties use the
 * same lazy pattern as HeadlineBase: a saved, non-loading entity with an Empty span entry calls
 * HeadlineEntryAuditHistoryService.Fill before returning. The two entity references also share
 * load state with their targets. This span holds nested Owner and HeadlineEntry spans, and each
 * child's span is merged into the matching nested span, after which the child is pointed at it
 * through SetLoadSpan. Every child reached through this record is made read-only, and SetReadOnly
 * here propagates to both.
 */
using System;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// This code was automatically generated and should not be checked in or edited.
    /// </summary>
    public abstract class HeadlineEntryAuditHistoryBase : EntityBase
    {
		#region Members

        /// <summary>
        /// Holds the scalar entries plus the nested Owner and HeadlineEntry spans that the
        /// referenced entities are made to share.
        /// </summary>
        private HeadlineEntryAuditHistoryLoadSpan loadSpan;

        /// <summary>
        /// May be null until read; the Owner getter replaces null with a read-only placeholder.
        /// </summary>
        protected SupportRepresentative owner;

        protected Headline headlineEntry;

        #endregion
		#region Constructors

        /// <summary>
        /// Creates a new instance which is automatically assigned a new identifier when saved.
        /// </summary>
        public HeadlineEntryAuditHistoryBase() : this(0) { }

        /// <summary>
        /// Creates a new instance with the specified identifier as the identifier.
        /// </summary>
        /// <param name="identifier">The identifier to set.</param>
        public HeadlineEntryAuditHistoryBase(Int32 identifier) : this(identifier, (HeadlineEntryAuditHistoryLoadSpan)null) { }

        /// <summary>
        /// Initializers run before constructor bodies; CreatedDate stays at MinValue until set or
        /// filled.
        /// </summary>
        protected DateTime createdDate = DateTime.MinValue;

        protected String entry = String.Empty;

        /// <summary>
        /// Creates a new instance with the specified identifier and load span as the identifier and load span respectively.
        /// </summary>
        /// <param name="identifier">The identifier to set.</param>
        /// <param name="headlineEntryAuditHistoryLoadSpan">The load span to set.</param>
        public HeadlineEntryAuditHistoryBase(Int32 identifier, HeadlineEntryAuditHistoryLoadSpan headlineEntryAuditHistoryLoadSpan) : base(identifier)
        {
            // As in HeadlineBase, a non-null span is used to build a new span rather than being
            // stored.
            if (headlineEntryAuditHistoryLoadSpan == null)
            { this.loadSpan = new HeadlineEntryAuditHistoryLoadSpan(false); }
            else
            { this.loadSpan = new HeadlineEntryAuditHistoryLoadSpan(headlineEntryAuditHistoryLoadSpan); }
        }

		#endregion

		#region Properties

        public HeadlineEntryAuditHistoryLoadSpan LoadSpan
        {
            get
            {
                if (this.loadSpan == null)
                { this.loadSpan = new HeadlineEntryAuditHistoryLoadSpan(false); }
                return this.loadSpan;
            }
        }

        public virtual DateTime CreatedDate 
        {
            get
            {
                // Only saved entities outside a load with an Empty CreatedDate entry are filled;
                // the flag and log happen once, and Fill runs on each such read.
                if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Empty)
                {
                    if (!LoadSpan.CreatedDate.Load)
                    {
                        this.LogLazyLoad();
                        loadSpan.CreatedDate.Load = true;
                    }
                    HeadlineEntryAuditHistoryService.Fill((HeadlineEntryAuditHistory)this);
                }
                return this.createdDate;
            }
            set
            {
                VerifyIsEditable();
                
                DateTime _value = value;

                // Loaded during a load, Dirty on a first write or a changed date, otherwise
                // unchanged.
                if (IsLoading)
                { LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded); }
                else if (LoadSpan.CreatedDate.State == LoadSpanState.Empty || this.createdDate != _value)
                { LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty); }
                this.createdDate = _value;
            }
        }

        public virtual String Entry 
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Entry.State == LoadSpanState.Empty)
                {
                    if (!LoadSpan.Entry.Load)
                    {
                        this.LogLazyLoad();
                        loadSpan.Entry.Load = true;
                    }
                    HeadlineEntryAuditHistoryService.Fill((HeadlineEntryAuditHistory)this);
                }
                return this.entry;
            }
            set
            {
                VerifyIsEditable();
                
                // Entry text is trimmed and null is stored as empty, so " x " and "x" count as the
                // same value.
                String _value = value == null ? String.Empty : value.Trim();

                if (IsLoading)
                { LoadSpan.Entry.SetState(LoadSpanState.Loaded); }
                else if (LoadSpan.Entry.State == LoadSpanState.Empty || this.entry != _value)
                { LoadSpan.Entry.SetState(LoadSpanState.Dirty); }
                this.entry = _value;
            }
        }

        public virtual SupportRepresentative Owner
		{
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Owner.State == LoadSpanState.Empty)
                {
                    if (!LoadSpan.Owner.Load)
                    {
                        this.LogLazyLoad();
                        // Unlike the scalar getters, this goes through the LoadSpan property
                        // rather than the field; both reach the same span object.
                        LoadSpan.Owner.Load = true;
                    }
                    HeadlineEntryAuditHistoryService.Fill((HeadlineEntryAuditHistory)this);
                }
                // A null owner after filling is replaced by a fresh SupportRepresentative, so this
                // getter never returns null and callers cannot use null to detect a missing owner.
                if (this.owner == null)
                { 
                    this.owner = new SupportRepresentative(); 
                    // Merge runs before SetLoadSpan so the new child's span entries are folded
                    // into the nested Owner span; reversing the two would merge the nested span
                    // with itself.
                    this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
                    this.owner.SetLoadSpan(this.LoadSpan.Owner);
                    // The placeholder is locked, so setting its properties throws.
                    this.owner.SetReadOnly();
                }
                return this.owner;
            }
            set
            {
                VerifyIsEditable();

                SupportRepresentative _value = value;

                // Comparison uses != on SupportRepresentative, so reassigning an instance equal to
                // the current one leaves a Loaded entry Loaded.
                if (IsLoading)
                { LoadSpan.Owner.SetState(LoadSpanState.Loaded); }
                else if (LoadSpan.Owner.State == LoadSpanState.Empty || this.owner != _value)
                { LoadSpan.Owner.SetState(LoadSpanState.Dirty); }
                // Assigning null stores null, but the next read replaces it with a placeholder.
                this.owner = _value;
                if (this.owner != null)
                {
                    // Skips the merge when the child already uses this nested span, as an owner
                    // taken from this getter does.
                    if (this.owner.LoadSpan != this.LoadSpan.Owner)
                    {
                        this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
                        this.owner.SetLoadSpan(this.LoadSpan.Owner);
                    }
                    // The assigned object itself becomes read-only, so the caller's instance can
                    // no longer be edited after assignment.
                    this.owner.SetReadOnly();
                }
            }
        }

        public virtual Headline HeadlineEntry
		{
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.HeadlineEntry.State == LoadSpanState.Empty)
                {
                    if (!LoadSpan.HeadlineEntry.Load)
                    {
                        this.LogLazyLoad();
                        LoadSpan.HeadlineEntry.Load = true;
                    }
                    HeadlineEntryAuditHistoryService.Fill((HeadlineEntryAuditHistory)this);
                }
                // Same placeholder rule as Owner: a new Headline has its span merged into the
                // nested HeadlineEntry span, is pointed at that span and is locked.
                if (this.headlineEntry == null)
                { 
                    this.headlineEntry = new Headline(); 
                    this.LoadSpan.HeadlineEntry.Merge(this.headlineEntry.LoadSpan);
                    this.headlineEntry.SetLoadSpan(this.LoadSpan.HeadlineEntry);
                    this.headlineEntry.SetReadOnly();
                }
                return this.headlineEntry;
            }
            set
            {
                VerifyIsEditable();

                Headline _value = value;

                if (IsLoading)
                { LoadSpan.HeadlineEntry.SetState(LoadSpanState.Loaded); }
                else if (LoadSpan.HeadlineEntry.State == LoadSpanState.Empty || this.headlineEntry != _value)
                { LoadSpan.HeadlineEntry.SetState(LoadSpanState.Dirty); }
                this.headlineEntry = _value;
                if (this.headlineEntry != null)
                {
                    // Headline.SetLoadSpan stores the nested span itself, so afterwards the child
                    // and this record read and update the same HeadlineEntry entries.
                    if (this.headlineEntry.LoadSpan != this.LoadSpan.HeadlineEntry)
                    {
                        this.LoadSpan.HeadlineEntry.Merge(this.headlineEntry.LoadSpan);
                        this.headlineEntry.SetLoadSpan(this.LoadSpan.HeadlineEntry);
                    }
                    this.headlineEntry.SetReadOnly();
                }
            }
        }

		#endregion
        #region Public Methods

		/// <summary>
		/// Stores the span object as given, so an owning entity and this record share it; null
		/// throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(HeadlineEntryAuditHistoryLoadSpan loadSpan)
		{
			if (loadSpan == null) { throw new ArgumentNullException("loadSpan"); }

			this.loadSpan = loadSpan;
		}



		#region SetReadOnly
	
		/// <summary>
		/// Sets this entity's state to read only.
        /// An exception is thrown when attempting to change the properties of this entity or
        /// to alter its child collections
		/// </summary>
        internal override void SetReadOnly()
		{
			base.SetReadOnly();
            // Locks only children that already exist; null references are skipped here and get
            // locked placeholders later through the getters.
            if (this.owner != null)
            { this.owner.SetReadOnly(); }
            if (this.headlineEntry != null)
            { this.headlineEntry.SetReadOnly(); }
        }

		#endregion

		#endregion
	}
}
