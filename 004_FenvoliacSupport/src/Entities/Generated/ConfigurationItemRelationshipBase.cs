using System;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated 
{
	/// <summary>
	/// Base class for the <see cref="ConfigurationItemRelationship"/> class.  This code generated class
	/// provides the following public members for each database
	/// column that exists on <see cref="gardenor_dbConfigurationItemRelationship"/>:
	/// <list type="bullet">
	/// <item><description>Label property</description></item>
	/// <item><description>OppositeLabel property</description></item>
	/// <item><description>LineColor property</description></item>
	/// <item><description>OppositeLineColor property</description></item>
	/// <item><description>LineStyle property</description></item>
	/// <item><description>OppositeLineStyle property</description></item>
	/// <item><description>PendingDeletion property</description></item>
	/// </list>
	/// </summary>
	public abstract class ConfigurationItemRelationshipBase : EntityBase
	{
		#region MEMBERS

		/// <summary>
		/// This span is replaced by SetLoadSpan when the relationship is nested in a map, so the
		/// map and the relationship then share one span.
		/// </summary>
		private ConfigurationItemRelationshipLoadSpan loadSpan;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Gets the load span.
		/// </summary>
		public ConfigurationItemRelationshipLoadSpan LoadSpan {
			get
			{
				if (loadSpan == null) {
					loadSpan = new ConfigurationItemRelationshipLoadSpan(false);
				}
				return loadSpan;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Label" />.
		/// </summary>
		public virtual System.String Label
		{
			get
			{
				// Same lazy-load rule as the other entities: no fetch during a load or for a new
				// entity, and a field no longer NotLoaded is never fetched again.
				if (!IsLoading && !IsNew && LoadSpan.Label.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Label.Load)
					{
						LogLazyLoad();
						// The field can be used directly because the LoadSpan read in the
						// condition has already created it.
						loadSpan.Label.Load = true;
					}
					// The cast requires the instance to be a ConfigurationItemRelationship; any
					// other subclass would throw InvalidCastException.
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipService.Fill((ConfigurationItemRelationship)this);
				}
				return label;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes empty and whitespace is trimmed, so " parent-child " is stored as
				// "parent-child".
				System.String compareValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.Label.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Unlike PendingDeletion, the string and integer setters do not compare
					// against the old value. Any write outside a load marks the field Dirty, even
					// if the value is unchanged.
					LoadSpan.Label.SetState(LoadSpanState.Dirty);
				}
				label = compareValue;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="OppositeLabel" />.
		/// </summary>
		public virtual System.String OppositeLabel
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.OppositeLabel.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.OppositeLabel.Load)
					{
						LogLazyLoad();
						loadSpan.OppositeLabel.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipService.Fill((ConfigurationItemRelationship)this);
				}
				return oppositeLabel;
			}
			set
			{
				VerifyIsEditable();
				System.String compareValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.OppositeLabel.SetState(LoadSpanState.Loaded);
				}
				else
				{
					LoadSpan.OppositeLabel.SetState(LoadSpanState.Dirty);
				}
				oppositeLabel = compareValue;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="LineColor" />.
		/// </summary>
		public virtual System.String LineColor
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.LineColor.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.LineColor.Load)
					{
						LogLazyLoad();
						loadSpan.LineColor.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipService.Fill((ConfigurationItemRelationship)this);
				}
				return lineColor;
			}
			set
			{
				VerifyIsEditable();
				System.String compareValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.LineColor.SetState(LoadSpanState.Loaded);
				}
				else
				{
					LoadSpan.LineColor.SetState(LoadSpanState.Dirty);
				}
				lineColor = compareValue;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="OppositeLineColor" />.
		/// </summary>
		public virtual System.String OppositeLineColor
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.OppositeLineColor.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.OppositeLineColor.Load)
					{
						LogLazyLoad();
						loadSpan.OppositeLineColor.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipService.Fill((ConfigurationItemRelationship)this);
				}
				return oppositeLineColor;
			}
			set
			{
				VerifyIsEditable();
				System.String compareValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.OppositeLineColor.SetState(LoadSpanState.Loaded);
				}
				else
				{
					LoadSpan.OppositeLineColor.SetState(LoadSpanState.Dirty);
				}
				oppositeLineColor = compareValue;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="LineStyle" />.
		/// </summary>
		public virtual System.Int32 LineStyle
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.LineStyle.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.LineStyle.Load)
					{
						LogLazyLoad();
						loadSpan.LineStyle.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipService.Fill((ConfigurationItemRelationship)this);
				}
				return lineStyle;
			}
			set
			{
				VerifyIsEditable();
				System.Int32 compareValue = value;
				if (IsLoading)
				{
					LoadSpan.LineStyle.SetState(LoadSpanState.Loaded);
				}
				else
				{
					LoadSpan.LineStyle.SetState(LoadSpanState.Dirty);
				}
				lineStyle = compareValue;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="OppositeLineStyle" />.
		/// </summary>
		public virtual System.Int32 OppositeLineStyle
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.OppositeLineStyle.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.OppositeLineStyle.Load)
					{
						LogLazyLoad();
						loadSpan.OppositeLineStyle.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipService.Fill((ConfigurationItemRelationship)this);
				}
				return oppositeLineStyle;
			}
			set
			{
				VerifyIsEditable();
				System.Int32 compareValue = value;
				if (IsLoading)
				{
					LoadSpan.OppositeLineStyle.SetState(LoadSpanState.Loaded);
				}
				else
				{
					LoadSpan.OppositeLineStyle.SetState(LoadSpanState.Dirty);
				}
				oppositeLineStyle = compareValue;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="PendingDeletion" />.
		/// </summary>
		public virtual System.Boolean PendingDeletion
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.PendingDeletion.Load)
					{
						LogLazyLoad();
						loadSpan.PendingDeletion.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipService.Fill((ConfigurationItemRelationship)this);
				}
				return pendingDeletion;
			}
			set
			{
				VerifyIsEditable();
				System.Boolean compareValue = value;
				if (IsLoading)
				{
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || pendingDeletion != compareValue)
				{
					// Only a changed value, or a write to a field that was never loaded, marks
					// PendingDeletion Dirty. Setting the same loaded value leaves it clean.
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}
				pendingDeletion = compareValue;
			}
		}

		#endregion

		#region METHODS

		/// <summary>
		/// Stores the given span by reference. Null is rejected, so the LoadSpan getter's fallback
		/// never silently replaces a shared span.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemRelationshipLoadSpan loadSpan)
		{
			if (loadSpan == null) throw new ArgumentNullException("loadSpan");
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// This operation sets the entity in a read only state.  This means that the entity's properties and properties
		/// of any entity's that it contains cannot be modified.
		/// </summary>
		internal override void SetReadOnly()
		{
			// This base holds no nested entities. ConfigurationItemRelationship locks its Members
			// collection after this call.
			base.SetReadOnly();
		}

		#endregion

		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemRelationship"/> class.
		/// </summary>
		public ConfigurationItemRelationshipBase() : this(0, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemRelationship"/> class.
		/// </summary>
		/// <param name="identifier">The primary key value.</param>
		public ConfigurationItemRelationshipBase(System.Int32 identifier) : this(identifier, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemRelationship"/> class.
		/// </summary>
		/// <param name="identifier">The primary key value.</param>
		/// <param name="configurationItemRelationshipLoadSpan">The load span.</param>
		public ConfigurationItemRelationshipBase(System.Int32 identifier, ConfigurationItemRelationshipLoadSpan configurationItemRelationshipLoadSpan) : base(identifier)
		{
			if (configurationItemRelationshipLoadSpan == null) {
				this.loadSpan = new ConfigurationItemRelationshipLoadSpan(false);
			} else {
				// Builds a new span from the one passed instead of keeping the caller's instance.
				this.loadSpan = new ConfigurationItemRelationshipLoadSpan(configurationItemRelationshipLoadSpan);
			}
		}

		#endregion

		#region MEMBERS

		protected System.String label = string.Empty;
		protected System.String oppositeLabel = string.Empty;
		protected System.String lineColor = string.Empty;
		protected System.String oppositeLineColor = string.Empty;
		/// <summary>
		/// A new relationship has line styles of zero until they are set. The relationship class
		/// documents zero as meaning the line is not drawn.
		/// </summary>
		protected System.Int32 lineStyle = 0;
		protected System.Int32 oppositeLineStyle = 0;
		protected System.Boolean pendingDeletion = false;

		#endregion
	}
}
