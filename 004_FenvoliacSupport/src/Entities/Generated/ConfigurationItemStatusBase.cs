using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.cSupport.Utilities;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// BusOrg status. Used to describe the current status of a member of the ConfigurationItemType enumeration such as Repaired.
	/// </summary>
	public abstract class ConfigurationItemStatusBase : EntityBase
	{
		#region Variables

		/// <summary>
		/// Indicates whether the object has been marked as pending deletion.
		/// </summary>
		protected bool pendingDeletion = false;
		/// <summary>
		/// The load span that describes what has been loaded onto the object.
		/// </summary>
		private ConfigurationItemStatusLoadSpan loadSpan = null;

		protected string label = String.Empty;
		protected string labelOnEud = String.Empty;

		#endregion

		#region Constructors
		
		public ConfigurationItemStatusBase()
			: this(0)
		{
		}

		public ConfigurationItemStatusBase(int identifier)
			: this(identifier, null)
		{
		}

		public ConfigurationItemStatusBase(int identifier, ConfigurationItemStatusLoadSpan configurationItemStatusLoadSpan)
			: base(identifier)
		{
			// A missing span becomes a new all-unloaded span. A given span is never kept as is; a
			// new span is built from it.
			if (configurationItemStatusLoadSpan == null)
			{
				this.loadSpan = new ConfigurationItemStatusLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ConfigurationItemStatusLoadSpan(configurationItemStatusLoadSpan);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// The load span that describes what has been loaded onto the object.
		/// </summary>
		public ConfigurationItemStatusLoadSpan LoadSpan
		{
			get
			{
				// Created on demand, so callers never get a null span.
				if (this.loadSpan == null)
				{
					this.loadSpan = new ConfigurationItemStatusLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		#endregion

		#region Laziness

		public virtual string Label
		{
			get
			{
				// Only saved objects outside a load fetch on demand. New objects and objects being
				// loaded return the field as it is.
				if (!IsLoading && IsNew == false && this.LoadSpan.Label.State == LoadSpanState.NotLoaded)
				{
					// The member is flagged for loading, and the lazy load logged, only the first
					// time. The fill below runs whenever the state is still NotLoaded.
					if (this.LoadSpan.Label.Load == false)
					{
						LogLazyLoad();
						// The LoadSpan read above has already ensured the field is set.
						this.loadSpan.Label.Load = true;
					}
					// The fill works on this object, so every instance must really be a
					// ConfigurationItemStatus or the cast throws.
					ConfigurationItemStatusService.Fill((ConfigurationItemStatus)this);
				}
				return this.label;
			}

			set
			{
				VerifyIsEditable();
				// Never assign null
				string newValue = value == null ? String.Empty : value.Trim();
				// Values set during a load count as Loaded. Any other set marks Dirty, even when
				// the value is unchanged.
				if (IsLoading)
				{
					this.LoadSpan.Label.SetState(LoadSpanState.Loaded);
				}
				else
				{
					this.LoadSpan.Label.SetState(LoadSpanState.Dirty);
				}
				this.label = newValue;
			}
		}

		public virtual string LabelOnEud
		{
			get
			{
				if (!IsLoading && IsNew == false && this.LoadSpan.LabelOnEud.State == LoadSpanState.NotLoaded)
				{
					if (this.LoadSpan.LabelOnEud.Load == false)
					{
						LogLazyLoad();
						this.loadSpan.LabelOnEud.Load = true;
					}
					ConfigurationItemStatusService.Fill((ConfigurationItemStatus)this);
				}
				return this.labelOnEud;
			}

			set
			{
				VerifyIsEditable();
				// Never assign null
				string newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					this.LoadSpan.LabelOnEud.SetState(LoadSpanState.Loaded);
				}
				else
				{
					this.LoadSpan.LabelOnEud.SetState(LoadSpanState.Dirty);
				}
				this.labelOnEud = newValue;
			}
		}

		public virtual bool PendingDeletion
		{
			get
			{
				if (!IsLoading && IsNew == false && this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded)
				{
					if (this.LoadSpan.PendingDeletion.Load == false)
					{
						LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}
					ConfigurationItemStatusService.Fill((ConfigurationItemStatus)this);
				}
				return this.pendingDeletion;
			}

			set
			{
				VerifyIsEditable();
				if (IsLoading)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Unlike the labels, a repeated equal value does not mark the member Dirty
					// once it has been loaded.
					if (this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || this.pendingDeletion != value)
					{
						this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
					}
				}
				this.pendingDeletion = value;
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// The given span is used as it is, not copied as in the constructor.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemStatusLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Sets the ConfigurationItemStatus into a readonly state.
		/// This method should not be called by the developer.  Instead, n-tier reads will load objects as read only.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		#endregion
	}
}
