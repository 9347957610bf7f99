/*
 * Defines the abstract base for an audit history entry that holds a date, a text entry, an owning
 * SupportRepresentative and a SoftwareLicense, each tracked by its own slot in a
 * SoftwareLicenseAuditHistoryLoadSpan. A property read on an entity that is neither new nor
 * loading, whose slot is still Empty, logs a lazy load the first time and calls
 * SoftwareLicenseAuditHistoryService.Fill before returning the backing field. Setters first call
 * VerifyIsEditable. They then mark the slot Loaded while the entity is loading, or Dirty when the
 * slot was Empty or the value changed. The two reference properties attach the referenced entity
 * to this entity's nested span slot and make it read-only.
 */
using System;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base class for the SoftwareLicenseAuditHistory entity.
	/// </summary>
	public abstract class SoftwareLicenseAuditHistoryBase : EntityBase
	{
				
		/// <summary>
		/// Backing fields for the reference properties. They can stay null until the getters put a
		/// placeholder in their place.
		/// </summary>
		protected SupportRepresentative owner;
		protected SoftwareLicense softwareLicense;
		
		private SoftwareLicenseAuditHistoryLoadSpan loadSpan;
		
		public SoftwareLicenseAuditHistoryBase(): this(0)
		{
		}
		
		public SoftwareLicenseAuditHistoryBase(int identifier): this(identifier, null)
		{
		}
			
		protected DateTime createdDate = DateTime.MinValue;
		protected string entry = string.Empty;
		/// <summary>
		/// The shorter constructors chain here with identifier 0 and a null span. A span passed in
		/// is not kept: a new SoftwareLicenseAuditHistoryLoadSpan is built from it instead.
		/// </summary>
		public SoftwareLicenseAuditHistoryBase(int identifier, SoftwareLicenseAuditHistoryLoadSpan softwareLicenseAuditHistoryLoadSpan) : base(identifier)
		{	
			if (softwareLicenseAuditHistoryLoadSpan == null)
			{
				this.loadSpan = new SoftwareLicenseAuditHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new SoftwareLicenseAuditHistoryLoadSpan(softwareLicenseAuditHistoryLoadSpan);
			}
		
		}
		
		/// <summary>
        /// The LoadSpan property structure.
        /// </summary>

		public SoftwareLicenseAuditHistoryLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new SoftwareLicenseAuditHistoryLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		
		
		public virtual DateTime CreatedDate
		{
			get
			{
				// Lazy loading runs only when the entity is neither loading nor new and this slot
				// is Empty. The Load flag makes LogLazyLoad fire only while the flag is unset, but
				// Fill runs on every read that still finds the slot Empty.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					SoftwareLicenseAuditHistoryService.Fill((SoftwareLicenseAuditHistory)this);
				}	
				
				return this.createdDate;
			}
			set
			{
				VerifyIsEditable();
				
			
				DateTime value2 = value;
				
				// Example: on a Loaded slot, assigning the same date leaves it Loaded and a
				// different date makes it Dirty. Any assignment to an Empty slot makes it Dirty,
				// even one equal to DateTime.MinValue.
				if (this.IsLoading)
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.CreatedDate.State == LoadSpanState.Empty || this.createdDate != value2)
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				
				this.createdDate = value2;
			}
		}
		
		
		public virtual string Entry
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Entry.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Entry.Load) 
					{
						LogLazyLoad();
						this.loadSpan.Entry.Load = true;
					}
					SoftwareLicenseAuditHistoryService.Fill((SoftwareLicenseAuditHistory)this);
				}	
				
				return this.entry;
			}
			set
			{
				VerifyIsEditable();
				
				
				// Null becomes string.Empty and surrounding whitespace is trimmed before the
				// comparison. So assigning " note " over a loaded "note" leaves the slot Loaded.
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Entry.State == LoadSpanState.Empty || this.entry != value2)
					this.LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				
				this.entry = value2;
			}
		}
		
		public virtual SupportRepresentative Owner
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Owner.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Owner.Load) 
					{
						this.LogLazyLoad();
						this.LoadSpan.Owner.Load = true;
					}
					SoftwareLicenseAuditHistoryService.Fill((SoftwareLicenseAuditHistory)this);
				}
				
				// If the field is still null after the lazy load, a new read-only
				// SupportRepresentative is created and given this entity's Owner slot. As a result
				// this getter never returns null.
				if (this.owner == null)
				{
					this.owner = new SupportRepresentative();
					// Merge with the child's current span runs before SetLoadSpan swaps the child
					// over to the Owner slot, while that span is still reachable through the
					// child.
					this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
					this.owner.SetLoadSpan(this.LoadSpan.Owner);
					this.owner.SetReadOnly();
				}

				return this.owner;

			}
			set
			{
				VerifyIsEditable();
				
				SupportRepresentative value2 = value;
				
				// Assigning null is allowed and stored. The next read of Owner then creates a
				// fresh placeholder.
				if (this.IsLoading)
					this.LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Owner.State == LoadSpanState.Empty || this.owner != value2)
					this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				
				this.owner = value2;
				
				if (this.owner != null)
				{
					// The merge and swap are skipped when the child already uses this Owner slot,
					// as the getter's placeholder does, so a slot is never merged into itself.
					if (this.owner.LoadSpan != LoadSpan.Owner)
					{
						this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
						this.owner.SetLoadSpan(LoadSpan.Owner);
					}
					this.owner.SetReadOnly();
				}

			}
		}
		
		public virtual SoftwareLicense SoftwareLicense
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SoftwareLicense.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.SoftwareLicense.Load) 
					{
						this.LogLazyLoad();
						this.LoadSpan.SoftwareLicense.Load = true;
					}
					SoftwareLicenseAuditHistoryService.Fill((SoftwareLicenseAuditHistory)this);
				}
				
				if (this.softwareLicense == null)
				{
					this.softwareLicense = new SoftwareLicense();
					this.LoadSpan.SoftwareLicense.Merge(this.softwareLicense.LoadSpan);
					this.softwareLicense.SetLoadSpan(this.LoadSpan.SoftwareLicense);
					this.softwareLicense.SetReadOnly();
				}

				return this.softwareLicense;

			}
			set
			{
				VerifyIsEditable();
				
				SoftwareLicense value2 = value;
				
				if (this.IsLoading)
					this.LoadSpan.SoftwareLicense.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.SoftwareLicense.State == LoadSpanState.Empty || this.softwareLicense != value2)
					this.LoadSpan.SoftwareLicense.SetState(LoadSpanState.Dirty);
				
				this.softwareLicense = value2;
				
				if (this.softwareLicense != null)
				{
					if (this.softwareLicense.LoadSpan != LoadSpan.SoftwareLicense)
					{
						this.LoadSpan.SoftwareLicense.Merge(this.softwareLicense.LoadSpan);
						this.softwareLicense.SetLoadSpan(LoadSpan.SoftwareLicense);
					}
					this.softwareLicense.SetReadOnly();
				}

			}
		}
		

        /// <summary>
        /// Sets the LoadSpan property structure to the given value.
        /// </summary>
        /// <param name="loadSpan">The new load span.</param>
        /// <exception cref="ArgumentNullException">Thrown when load span value is NULL.</exception>

		internal void SetLoadSpan(SoftwareLicenseAuditHistoryLoadSpan loadSpan)
		{
			// Unlike the constructor, this keeps the given instance itself. It refuses null, so
			// the field stays set.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();

			// The cascade goes through the fields, not the properties, so a reference that was
			// never read stays null and no lazy load or placeholder is triggered here.
			if (this.owner != null)
			{
				this.owner.SetReadOnly();
			}
			if (this.softwareLicense != null)
			{
				this.softwareLicense.SetReadOnly();
			}
		}
	}
}
