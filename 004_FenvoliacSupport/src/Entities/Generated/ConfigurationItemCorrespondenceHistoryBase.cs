/*
 * Generated base for the correspondence-history entity. It stores a created date, an entry, an
 * owner and a configuration item, each with a state in the load span. Reading a field of a saved,
 * not-loading entity that is still Uninitialized asks
 * ConfigurationItemCorrespondenceHistoryService.Fill for the data. Setters record Loaded during
 * loading and Dirty for a first or changed outside write. Related entities are bound to this
 * entity's span and made read-only.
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
	/// The base implementation of a ConfigurationItemCorrespondenceHistory.
	///	This class should never be modified. Instead extend the class
	///	Fenvolia.cSupport.Entities.ConfigurationItemCorrespondenceHistory.
	/// </summary>
    public abstract class ConfigurationItemCorrespondenceHistoryBase : EntityBase
    {
		#region Member Variables
		/// <summary>
		/// Left null until set or read; a read puts a read-only empty placeholder here.
		/// </summary>
		protected SupportRepresentative owner;
		protected ConfigurationItem configurationItem;
		protected DateTime createdDate = DateTime.MinValue;
		protected string entry = String.Empty;
		private ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan;
		#endregion

		#region Constructors
		public ConfigurationItemCorrespondenceHistoryBase() : this(0) { }
		public ConfigurationItemCorrespondenceHistoryBase(Int32 identifier) : this(identifier, null) { }
		/// <summary>
		/// Without a span a default built with false is used; with one, a fresh span is built from
		/// it rather than keeping the caller's object.
		/// </summary>
		public ConfigurationItemCorrespondenceHistoryBase(Int32 identifier, ConfigurationItemCorrespondenceHistoryLoadSpan configurationItemCorrespondenceHistoryLoadSpan) : base(identifier)
		{
			if(configurationItemCorrespondenceHistoryLoadSpan == null)
			{
				this.loadSpan = new ConfigurationItemCorrespondenceHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ConfigurationItemCorrespondenceHistoryLoadSpan(configurationItemCorrespondenceHistoryLoadSpan);
			}
		}
		#endregion

		#region LoadSpan Property
		/// <summary>
		/// Returns the span, building a default one only if the field is null.
		/// </summary>
		public ConfigurationItemCorrespondenceHistoryLoadSpan LoadSpan
		{
			get
			{
				if(this.loadSpan == null)
				{
					this.loadSpan = new ConfigurationItemCorrespondenceHistoryLoadSpan(false);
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
				// A new entity or one being loaded skips the service and returns the field as
				// held, here DateTime.MinValue until set.
				if ((this.IsLoading == false) && (this.IsNew == false) && (this.LoadSpan.CreatedDate.State == LoadSpanState.Uninitialized))
				{
					// The fill was not requested up front, so it is logged as a lazy load and the
					// field's Load flag is turned on first.
					if(this.LoadSpan.CreatedDate.Load == false)
					{
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					ConfigurationItemCorrespondenceHistoryService.Fill(this as ConfigurationItemCorrespondenceHistory);
				}
				return this.createdDate;
			}
			set
			{
				this.VerifyIsEditable();
				DateTime newValue = value;
				// During loading the field is marked Loaded, ending lazy fills for it; otherwise
				// it becomes Dirty when never initialised or when the new date differs.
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
					ConfigurationItemCorrespondenceHistoryService.Fill(this as ConfigurationItemCorrespondenceHistory);
				}
				return this.entry;
			}
			set
			{
				this.VerifyIsEditable();
				// Null is stored as empty and other text trimmed, so " reply" and "reply" count as
				// the same value.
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
					ConfigurationItemCorrespondenceHistoryService.Fill(this as ConfigurationItemCorrespondenceHistory);
				}
				// The placeholder owner merges its span into this entity's Owner span, takes that
				// span and is read-only, so reads of an absent owner do not return null.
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
				// Owner and parent end up on one shared span; the merge runs only when the owner
				// still has a span of its own.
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
					ConfigurationItemCorrespondenceHistoryService.Fill(this as ConfigurationItemCorrespondenceHistory);
				}
				// Mirrors the Owner placeholder: an empty read-only ConfigurationItem on this
				// entity's span.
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
		/// Stores the given span itself, as done for the owner and configuration item here; null
		/// throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemCorrespondenceHistoryLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// The base is made read-only first, then the owner and configuration item if either is
		/// held.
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
