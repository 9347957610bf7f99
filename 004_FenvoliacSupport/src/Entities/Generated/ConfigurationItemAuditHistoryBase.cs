/*
 * Generated base for the audit-history entity, holding a created date, entry text, owner and
 * configuration item, each tracked by its own field in the load span. On a saved entity, a getter
 * whose field is still Uninitialized flags that field and calls
 * ConfigurationItemAuditHistoryService.Fill. Setters mark a field Loaded during loading, and Dirty
 * on an outside write that is first or changes the value. The owner and configuration item share
 * their load spans with this entity's span and are kept read-only.
 */
using System;
using System.Data.SqlTypes;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// The base implementation of a ConfigurationItemAuditHistory.
	///	This class should never be modified. Instead extend the class
	///	Fenvolia.cSupport.Entities.ConfigurationItemAuditHistory.
	/// </summary>
    public abstract class ConfigurationItemAuditHistoryBase : EntityBase
    {
		#region Member Variables
		/// <summary>
		/// May be null until read; the getter then stores a read-only empty placeholder here.
		/// </summary>
		protected SupportRepresentative owner;
		protected ConfigurationItem configurationItem;
		protected DateTime createdDate = DateTime.MinValue;
		protected string entry = String.Empty;
		private ConfigurationItemAuditHistoryLoadSpan loadSpan;
		#endregion

		#region Constructors
		public ConfigurationItemAuditHistoryBase() : this(0) { }
		public ConfigurationItemAuditHistoryBase(Int32 identifier) : this(identifier, null) { }
		/// <summary>
		/// A null span gives a default one built with false; otherwise a new span is built from the
		/// given one, so the caller's instance is not kept.
		/// </summary>
		public ConfigurationItemAuditHistoryBase(Int32 identifier, ConfigurationItemAuditHistoryLoadSpan configurationItemAuditHistoryLoadSpan) : base(identifier)
		{
			if(configurationItemAuditHistoryLoadSpan == null)
			{
				this.loadSpan = new ConfigurationItemAuditHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ConfigurationItemAuditHistoryLoadSpan(configurationItemAuditHistoryLoadSpan);
			}
		}
		#endregion

		#region LoadSpan Property
		public ConfigurationItemAuditHistoryLoadSpan LoadSpan
		{
			get
			{
				if(this.loadSpan == null)
				{
					this.loadSpan = new ConfigurationItemAuditHistoryLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		#endregion

		#region Public Properties
		public virtual DateTime CreatedDate
		{
			get
			{
				// Only a saved entity that is not mid-load and whose date was never set goes to
				// the service; a new entity just returns DateTime.MinValue.
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.CreatedDate.State == LoadSpanState.Uninitialized))
				{
					// The load span did not ask for this field, so the read is logged as lazy and
					// the field is flagged before the fill.
					if(this.LoadSpan.CreatedDate.Load == false)
					{
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					ConfigurationItemAuditHistoryService.Fill(this as ConfigurationItemAuditHistory);
				}
				return this.createdDate;
			}
			set
			{
				this.VerifyIsEditable();
				DateTime newValue = value;
				// Writes made while IsLoading mark the field Loaded, which keeps later reads from
				// filling again; other writes mark it Dirty only when it was Uninitialized or the
				// value differs.
				if(this.IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.CreatedDate.State == LoadSpanState.Uninitialized) || (this.createdDate != newValue))
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				this.createdDate = newValue;
			}
		}
		public virtual string Entry
		{
			get
			{
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.Entry.State == LoadSpanState.Uninitialized))
				{
					if(this.LoadSpan.Entry.Load == false)
					{
						this.LogLazyLoad();
						this.loadSpan.Entry.Load = true;
					}
					ConfigurationItemAuditHistoryService.Fill(this as ConfigurationItemAuditHistory);
				}
				return this.entry;
			}
			set
			{
				this.VerifyIsEditable();
				// Null becomes empty and text is trimmed before the compare, so writing "note "
				// over a loaded "note" leaves the state as it was.
				string newValue = value == null ? String.Empty : value.Trim();
				if(this.IsLoading)
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Entry.State == LoadSpanState.Uninitialized) || (this.entry != newValue))
				{
					this.LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				}
				this.entry = newValue;
			}
		}
		public virtual SupportRepresentative Owner
		{
			get
			{
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.Owner.State == LoadSpanState.Uninitialized))
				{
					if(this.LoadSpan.Owner.Load == false)
					{
						this.LogLazyLoad();
						this.LoadSpan.Owner.Load = true;
					}
					ConfigurationItemAuditHistoryService.Fill(this as ConfigurationItemAuditHistory);
				}
				// When no owner is present after any fill, a new SupportRepresentative stands in
				// so callers never get null. It first merges its own span into this entity's Owner
				// span, then takes that span, and is read-only.
				if(this.owner == null)
				{
					this.owner = new SupportRepresentative();
					this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
					this.owner.SetLoadSpan(this.LoadSpan.Owner);
					this.owner.SetReadOnly();
				}
				return this.owner;
			}
			set
			{
				this.VerifyIsEditable();
				SupportRepresentative newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.Owner.State == LoadSpanState.Uninitialized) || (this.owner != newValue))
				{
					this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				}
				this.owner = newValue;
				// A non-null owner is made to share this entity's Owner span, with its own span
				// merged in when they differ, and is set read-only. A null value is stored as is,
				// and the next read returns a placeholder.
				if(this.owner != null)
				{
					if(this.owner.LoadSpan != this.LoadSpan.Owner)
					{
						this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
						this.owner.SetLoadSpan(this.LoadSpan.Owner);
					}
					this.owner.SetReadOnly();
				}
			}
		}
		public virtual ConfigurationItem ConfigurationItem
		{
			get
			{
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.ConfigurationItem.State == LoadSpanState.Uninitialized))
				{
					if(this.LoadSpan.ConfigurationItem.Load == false)
					{
						this.LogLazyLoad();
						this.LoadSpan.ConfigurationItem.Load = true;
					}
					ConfigurationItemAuditHistoryService.Fill(this as ConfigurationItemAuditHistory);
				}
				// Same placeholder rule as Owner: an empty read-only ConfigurationItem sharing
				// this entity's span.
				if(this.configurationItem == null)
				{
					this.configurationItem = new ConfigurationItem();
					this.LoadSpan.ConfigurationItem.Merge(this.configurationItem.LoadSpan);
					this.configurationItem.SetLoadSpan(this.LoadSpan.ConfigurationItem);
					this.configurationItem.SetReadOnly();
				}
				return this.configurationItem;
			}
			set
			{
				this.VerifyIsEditable();
				ConfigurationItem newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ConfigurationItem.SetState(LoadSpanState.Loaded);
				}
				else if ((this.LoadSpan.ConfigurationItem.State == LoadSpanState.Uninitialized) || (this.configurationItem != newValue))
				{
					this.LoadSpan.ConfigurationItem.SetState(LoadSpanState.Dirty);
				}
				this.configurationItem = newValue;
				if(this.configurationItem != null)
				{
					if(this.configurationItem.LoadSpan != this.LoadSpan.ConfigurationItem)
					{
						this.LoadSpan.ConfigurationItem.Merge(this.configurationItem.LoadSpan);
						this.configurationItem.SetLoadSpan(this.LoadSpan.ConfigurationItem);
					}
					this.configurationItem.SetReadOnly();
				}
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Keeps the given instance itself, as Owner and ConfigurationItem do when they hand their
		/// spans to those entities; null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemAuditHistoryLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// Read-only cascades to the owner and configuration item when present.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if(this.owner != null)
			{
				this.owner.SetReadOnly();
			}
			if(this.configurationItem != null)
			{
				this.configurationItem.SetReadOnly();
			}
		}
		#endregion

    }
}
