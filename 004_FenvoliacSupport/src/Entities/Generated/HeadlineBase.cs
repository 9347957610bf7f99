/*
 * Base class for the Headline entity, holding its message, details, expiration date and audience,
 * each loaded on demand. Each property getter checks that property's entry in the
 * HeadlineLoadSpan. When the entity is not new, not mid-load and the entry is Empty, the getter
 * calls HeadlineService.Fill on itself before returning the backing field. Setters go through
 * VerifyIsEditable, then mark the entry Loaded while IsLoading is set, or Dirty on a first write
 * or a changed value. SetLoadSpan lets an owning entity swap in a span object it also holds, and
 * SetReadOnly only defers to EntityBase.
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
    public abstract class HeadlineBase : EntityBase
    {
		#region Members

        /// <summary>
        /// Per-property load state; the constructors never leave it null and SetLoadSpan rejects
        /// null.
        /// </summary>
        private HeadlineLoadSpan loadSpan;

        #endregion
		#region Constructors

        /// <summary>
        /// Creates a new instance which is automatically assigned a new identifier when saved.
        /// </summary>
        public HeadlineBase() : this(0) { }

        /// <summary>
        /// Creates a new instance with the specified identifier as the identifier.
        /// </summary>
        /// <param name="identifier">The identifier to set.</param>
        public HeadlineBase(Int32 identifier) : this(identifier, (HeadlineLoadSpan)null) { }

        /// <summary>
        /// Field initializers run before any constructor body even though they sit between
        /// constructors; a new entity's getters return these defaults without fetching.
        /// </summary>
        protected String message = String.Empty;

        protected String details = String.Empty;

        /// <summary>
        /// Starts at DateTime.MinValue until set or filled.
        /// </summary>
        protected DateTime expirationDate = DateTime.MinValue;

        /// <summary>
        /// Starts as -1 cast to HeadlineAudience until set or filled.
        /// </summary>
        protected HeadlineAudience audience = ((HeadlineAudience)((-1)));

        /// <summary>
        /// Creates a new instance with the specified identifier and load span as the identifier and load span respectively.
        /// </summary>
        /// <param name="identifier">The identifier to set.</param>
        /// <param name="headlineLoadSpan">The load span to set.</param>
        public HeadlineBase(Int32 identifier, HeadlineLoadSpan headlineLoadSpan) : base(identifier)
        {
            // A passed span is not stored directly; a new HeadlineLoadSpan is built from it,
            // whereas SetLoadSpan stores the given object itself.
            if (headlineLoadSpan == null)
            { this.loadSpan = new HeadlineLoadSpan(false); }
            else
            { this.loadSpan = new HeadlineLoadSpan(headlineLoadSpan); }
        }

		#endregion

		#region Properties

        public HeadlineLoadSpan LoadSpan
        {
            get
            {
                // Fallback so the getters' LoadSpan checks never hit null.
                if (this.loadSpan == null)
                { this.loadSpan = new HeadlineLoadSpan(false); }
                return this.loadSpan;
            }
        }

        [Auditable("Headline Message", true, false, false, false, 3)]
        public virtual String Message
        {
            get
            {
                // New entities have nothing to fetch and loading ones are being filled already, so
                // only a settled, saved entity with an Empty Message entry triggers Fill.
                if (!IsLoading && !IsNew && LoadSpan.Message.State == LoadSpanState.Empty)
                {
                    // The lazy-load log and Load flag happen once per entry, while Fill runs on
                    // every read that still finds the entry Empty.
                    if (!LoadSpan.Message.Load)
                    {
                        this.LogLazyLoad();
                        // Using the field directly is fine because the LoadSpan getter above has
                        // already ensured it is non-null.
                        loadSpan.Message.Load = true;
                    }
                    // The cast throws unless the runtime instance is a Headline.
                    HeadlineService.Fill((Headline)this);
                }
                return this.message;
            }
            set
            {
                VerifyIsEditable();

                // Null becomes empty and whitespace is trimmed, so "  Hi " is stored as "Hi" and
                // the comparison below uses the trimmed form.
                String _value = value == null ? String.Empty : value.Trim();

                // A write during loading marks Loaded; otherwise a first write or a changed value
                // marks Dirty, and rewriting the same value to a Loaded entry leaves it Loaded.
                if (IsLoading)
                { LoadSpan.Message.SetState(LoadSpanState.Loaded); }
                else if (LoadSpan.Message.State == LoadSpanState.Empty || this.message != _value)
                { LoadSpan.Message.SetState(LoadSpanState.Dirty); }
                this.message = _value;
            }
        }

        [Auditable("Headline Details", true, false, false, false, 4)]
        public virtual String Details
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Details.State == LoadSpanState.Empty)
                {
                    if (!LoadSpan.Details.Load)
                    {
                        this.LogLazyLoad();
                        loadSpan.Details.Load = true;
                    }
                    HeadlineService.Fill((Headline)this);
                }
                return this.details;
            }
            set
            {
                VerifyIsEditable();

                String _value = value == null ? String.Empty : value.Trim();

                if (IsLoading)
                { LoadSpan.Details.SetState(LoadSpanState.Loaded); }
                else if (LoadSpan.Details.State == LoadSpanState.Empty || this.details != _value)
                { LoadSpan.Details.SetState(LoadSpanState.Dirty); }
                this.details = _value;
            }
        }

        [Auditable("Expiration Date", true, true, false, false, 2)]
        public virtual DateTime ExpirationDate
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ExpirationDate.State == LoadSpanState.Empty)
                {
                    if (!LoadSpan.ExpirationDate.Load)
                    {
                        this.LogLazyLoad();
                        loadSpan.ExpirationDate.Load = true;
                    }
                    HeadlineService.Fill((Headline)this);
                }
                return this.expirationDate;
            }
            set
            {
                VerifyIsEditable();

                DateTime _value = value;

                // Dates are not trimmed or adjusted; an equal DateTime rewritten to a Loaded entry
                // keeps it Loaded.
                if (IsLoading)
                { LoadSpan.ExpirationDate.SetState(LoadSpanState.Loaded); }
                else if (LoadSpan.ExpirationDate.State == LoadSpanState.Empty || this.expirationDate != _value)
                { LoadSpan.ExpirationDate.SetState(LoadSpanState.Dirty); }
                this.expirationDate = _value;
            }
        }

        [Auditable("Audience", true, false, 1)]
        public virtual HeadlineAudience Audience
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Audience.State == LoadSpanState.Empty)
                {
                    if (!LoadSpan.Audience.Load)
                    {
                        this.LogLazyLoad();
                        loadSpan.Audience.Load = true;
                    }
                    HeadlineService.Fill((Headline)this);
                }
                return this.audience;
            }
            set
            {
                VerifyIsEditable();

                HeadlineAudience _value = value;

                if (IsLoading)
                { LoadSpan.Audience.SetState(LoadSpanState.Loaded); }
                else if (LoadSpan.Audience.State == LoadSpanState.Empty || this.audience != _value)
                { LoadSpan.Audience.SetState(LoadSpanState.Dirty); }
                this.audience = _value;
            }
        }

		#endregion
        #region Public Methods

		/// <summary>
		/// Unlike the constructor, this stores the span object itself, so caller and entity share
		/// it; HeadlineEntryAuditHistoryBase uses this to point a child Headline at its nested
		/// HeadlineEntry span.
		/// </summary>
		internal void SetLoadSpan(HeadlineLoadSpan loadSpan)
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
			// Headline has no child entity fields to propagate to, so only its own state is
			// locked.
			base.SetReadOnly();
        }

		#endregion

		#endregion
	}
}
