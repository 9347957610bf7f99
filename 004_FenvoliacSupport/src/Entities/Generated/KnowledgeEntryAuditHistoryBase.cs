/*
 * Base entity for an audit history record: a creation date, an entry text, an owning
 * SupportRepresentative and a KnowledgeEntry, each loaded on demand. Each member keeps its own
 * state in a KnowledgeEntryAuditHistoryLoadSpan. Reading an Unloaded member of a persisted entity
 * outside of loading calls KnowledgeEntryAuditHistoryService.Fill. Setters mark a member Loaded
 * while loading, and Dirty when it was Unloaded or its value changes. Related entities set through
 * the setters, or created as placeholders, get a sub-span of this entity's span and are made
 * read-only.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class KnowledgeEntryAuditHistoryBase: EntityBase
	{
		/// <summary>
		/// Chains to identifier 0, then on to the three-argument constructor with a null span.
		/// </summary>
		public KnowledgeEntryAuditHistoryBase()
			: this(0)
		{
		}
		
		public KnowledgeEntryAuditHistoryBase(int identifier)
			: this(identifier, null)
		{
		}
		
		public KnowledgeEntryAuditHistoryBase(int identifier, KnowledgeEntryAuditHistoryLoadSpan knowledgeEntryAuditHistoryLoadSpan)
			: base(identifier)
		{
			// A null span gives a fresh span built with false. A given span is passed to the
			// constructor of a new span, so the entity never holds the caller's own span object.
			if (knowledgeEntryAuditHistoryLoadSpan == null)
			{
				loadSpan = new KnowledgeEntryAuditHistoryLoadSpan(false);
			}
			else
			{
				loadSpan = new KnowledgeEntryAuditHistoryLoadSpan(knowledgeEntryAuditHistoryLoadSpan);
			}
		}
#region LoadSpan
		private KnowledgeEntryAuditHistoryLoadSpan loadSpan;
		public KnowledgeEntryAuditHistoryLoadSpan LoadSpan
		{
			// Recreates a span when the field is null, so LoadSpan never returns null. Some
			// getters then write through the field directly, which relies on this property having
			// run first in the same condition.
			get { if (loadSpan == null) { loadSpan = new KnowledgeEntryAuditHistoryLoadSpan(false); } return loadSpan; }
		}
		/// <summary>
		/// Unlike the constructor, this stores the given instance itself, so caller and entity
		/// share it. The relation properties use this to make a related entity track its state
		/// inside a sub-span of this entity's span. Null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(KnowledgeEntryAuditHistoryLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}

			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Reaches the related entities through the fields, not the properties, so no lazy load or
		/// placeholder creation is started. A relation that is still null is skipped.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.owner != null)
			{
			this.owner.SetReadOnly();
			}
			if (this.knowledgeEntry != null)
			{
			this.knowledgeEntry.SetReadOnly();
			}
		}
#endregion //LoadSpan

#region Properties
		#region CreatedDate
        /// <summary>
        /// A new or never-filled record reports DateTime.MinValue until a value is set.
        /// </summary>
        protected System.DateTime createdDate = System.DateTime.MinValue;
        public virtual System.DateTime CreatedDate
		{
			get
			{
				// Only a persisted entity outside of loading, with this member still Unloaded,
				// loads lazily. LogLazyLoad and the Load flag change happen only the first time
				// the flag is found false. Fill runs on every such read while the state stays
				// Unloaded.
				if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						loadSpan.CreatedDate.Load = true;
					}
					// The cast throws InvalidCastException unless the runtime type is
					// KnowledgeEntryAuditHistory.
					KnowledgeEntryAuditHistoryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntryAuditHistory) this);
				}
				return createdDate;
			}
			set
			{
				// If VerifyIsEditable throws, neither the field nor its state has changed. While
				// loading, the state becomes Loaded whatever the value. Otherwise, writing an
				// equal value to a Loaded member leaves it Loaded.
				this.VerifyIsEditable();
				System.DateTime value2 = value;
				if (this.IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CreatedDate.State == LoadSpanState.Unloaded || this.createdDate != value2)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				this.createdDate = value2;
			}
		}
		#endregion

		#region Entry
        protected string entry = string.Empty;
        public virtual string Entry
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Entry.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Entry.Load)
					{
						LogLazyLoad();
						loadSpan.Entry.Load = true;
					}
					KnowledgeEntryAuditHistoryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntryAuditHistory) this);
				}
				return entry;
			}
			set
			{
				this.VerifyIsEditable();
				// Null becomes an empty string and other input is trimmed before the comparison.
				// So writing "  text " to a Loaded entry holding "text" keeps it Loaded.
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Entry.State == LoadSpanState.Unloaded || this.entry != value2)
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				}
				this.entry = value2;
			}
		}
		#endregion

		#region SupportRepresentative
		protected SupportRepresentative owner;
		public virtual SupportRepresentative Owner
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Owner.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Owner.Load)
					{
						LogLazyLoad();
						LoadSpan.Owner.Load = true;
					}
					KnowledgeEntryAuditHistoryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntryAuditHistory) this);
				}
				// After any Fill, a still-null owner is replaced by a blank read-only
				// SupportRepresentative. Its span is first merged into LoadSpan.Owner, then
				// replaced by it, so this getter never returns null.
				if (owner == null)
				{
					owner = new SupportRepresentative();
					LoadSpan.Owner.Merge(owner.LoadSpan);
					owner.SetLoadSpan(LoadSpan.Owner);
					owner.SetReadOnly();
				}
				return owner;
			}
			set
			{
				VerifyIsEditable();
				
				SupportRepresentative _object = value;
				
				if (this.IsLoading)
				{
					this.LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Owner.State == LoadSpanState.Unloaded || this.owner != _object)
				{
					this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				}
				
				// Null may be stored; the next read then substitutes a placeholder instead of
				// returning null.
				owner = value;
				
				if (owner != null)
				{
					// An entity already attached to this sub-span is left as is. Otherwise its
					// span is merged in before the sub-span replaces it. In both cases it ends
					// read-only.
					if (owner.LoadSpan != this.LoadSpan.Owner)
					{
						this.LoadSpan.Owner.Merge(owner.LoadSpan);
						owner.SetLoadSpan(this.LoadSpan.Owner);
					}
				
					owner.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region KnowledgeEntry
		protected KnowledgeEntry knowledgeEntry;
		public virtual KnowledgeEntry KnowledgeEntry
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.KnowledgeEntry.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.KnowledgeEntry.Load)
					{
						LogLazyLoad();
						LoadSpan.KnowledgeEntry.Load = true;
					}
					KnowledgeEntryAuditHistoryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntryAuditHistory) this);
				}
				// Same placeholder rule as Owner, using LoadSpan.KnowledgeEntry, so a read never
				// yields null.
				if (knowledgeEntry == null)
				{
					knowledgeEntry = new KnowledgeEntry();
					LoadSpan.KnowledgeEntry.Merge(knowledgeEntry.LoadSpan);
					knowledgeEntry.SetLoadSpan(LoadSpan.KnowledgeEntry);
					knowledgeEntry.SetReadOnly();
				}
				return knowledgeEntry;
			}
			set
			{
				VerifyIsEditable();
				
				KnowledgeEntry _object = value;
				
				if (this.IsLoading)
				{
					this.LoadSpan.KnowledgeEntry.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.KnowledgeEntry.State == LoadSpanState.Unloaded || this.knowledgeEntry != _object)
				{
					this.LoadSpan.KnowledgeEntry.SetState(LoadSpanState.Dirty);
				}
				
				knowledgeEntry = value;
				
				if (knowledgeEntry != null)
				{
					// Attachment follows the Owner setter: merge the incoming span, share
					// LoadSpan.KnowledgeEntry, then make the entry read-only.
					if (knowledgeEntry.LoadSpan != this.LoadSpan.KnowledgeEntry)
					{
						this.LoadSpan.KnowledgeEntry.Merge(knowledgeEntry.LoadSpan);
						knowledgeEntry.SetLoadSpan(this.LoadSpan.KnowledgeEntry);
					}
				
					knowledgeEntry.SetReadOnly();
				}
			}
		}
		#endregion

#endregion //Properties
	}
}
