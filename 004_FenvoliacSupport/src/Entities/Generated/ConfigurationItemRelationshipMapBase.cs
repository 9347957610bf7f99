/*
 * Holds a relationship map entry: the relationship kind, plus the parent and child configuration
 * items it links, each loaded lazily through its own load span part. When a persisted entity is
 * read and a part is NotLoaded, the getter flags that part, logs the first lazy load and calls
 * ConfigurationItemRelationshipMapService.Fill, then replaces a missing reference with an empty
 * read-only placeholder. Setters check editability, mark the part Loaded or Dirty, and bind the
 * assigned entity to this map's sub-span before making it read-only. Parent and child are both
 * ConfigurationItem but keep separate sub-spans.
 */
using System;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated 
{
	/// <summary>
	/// Base class for the <see cref="ConfigurationItemRelationshipMap"/> class.  This code generated class
	/// provides the following public members for each database
	/// column that exists on <see cref="gardenor_dbConfigurationItemRelationshipMap"/>:
	/// <list type="bullet">
	/// <item><description>Relationship property</description></item>
	/// <item><description>ParentConfigurationItem property</description></item>
	/// <item><description>ChildConfigurationItem property</description></item>
	/// </list>
	/// </summary>
	public abstract class ConfigurationItemRelationshipMapBase : EntityBase
	{
		#region MEMBERS

		/// <summary>
		/// Holds per-reference load state; the constructor sets it, and SetLoadSpan can replace it.
		/// </summary>
		private ConfigurationItemRelationshipMapLoadSpan loadSpan;
		protected ConfigurationItemRelationship relationship;
		/// <summary>
		/// Both ends have the same type; only the property used decides which end an item fills.
		/// </summary>
		protected ConfigurationItem parentConfigurationItem;
		protected ConfigurationItem childConfigurationItem;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Gets the load span.
		/// </summary>
		public ConfigurationItemRelationshipMapLoadSpan LoadSpan {
			get
			{
				if (loadSpan == null) {
					loadSpan = new ConfigurationItemRelationshipMapLoadSpan(false);
				}
				return loadSpan;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Relationship" />.
		/// </summary>
		public virtual ConfigurationItemRelationship Relationship
		{
			get
			{
				// Only a persisted entity that is not being loaded and whose Relationship part is
				// NotLoaded triggers a fill.
				if (!IsLoading && !IsNew && LoadSpan.Relationship.State == LoadSpanState.NotLoaded)
				{
					// The log entry is written only while the Load flag is still false, so reads
					// that fill again do not log again.
					if (!LoadSpan.Relationship.Load)
					{
						LogLazyLoad();
						LoadSpan.Relationship.Load = true;
					}
					// The service takes the concrete ConfigurationItemRelationshipMap type, so
					// this cast throws for any other subclass.
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipMapService.Fill((ConfigurationItemRelationshipMap)this);
				}
				if (relationship == null)
				{
					// The placeholder is built with identifier 0 by
					// ConfigurationItemRelationship's parameterless constructor, so this getter
					// never returns null.
					this.relationship = new Fenvolia.cSupport.Entities.ConfigurationItemRelationship();
					LoadSpan.Relationship.Merge(this.relationship.LoadSpan);
					this.relationship.SetLoadSpan(LoadSpan.Relationship);
					// On a ConfigurationItemRelationship, SetReadOnly also locks its Members
					// collection if that collection was already created.
					this.relationship.SetReadOnly();
				}
				return relationship;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItemRelationship compareValue = value;
				if (IsLoading)
				{
					LoadSpan.Relationship.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Relationship.State == LoadSpanState.NotLoaded || relationship != compareValue)
				{
					// The part becomes Dirty when it was never loaded or a different value is
					// assigned; reassigning the same value to a loaded part keeps its state.
					LoadSpan.Relationship.SetState(LoadSpanState.Dirty);
				}
				relationship = compareValue;
				if (relationship != null)
				{
					// Rebinding happens only when the relationship does not already use this
					// sub-span, which avoids merging twice.
					if (relationship.LoadSpan != LoadSpan.Relationship)
					{
						LoadSpan.Relationship.Merge(relationship.LoadSpan);
						relationship.SetLoadSpan(LoadSpan.Relationship);
					}
					// The caller's own object becomes read-only once it is assigned here.
					relationship.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="ParentConfigurationItem" />.
		/// </summary>
		public virtual ConfigurationItem ParentConfigurationItem
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ParentConfigurationItem.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ParentConfigurationItem.Load)
					{
						LogLazyLoad();
						LoadSpan.ParentConfigurationItem.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipMapService.Fill((ConfigurationItemRelationshipMap)this);
				}
				// Same placeholder pattern, bound to the ParentConfigurationItem sub-span.
				if (parentConfigurationItem == null)
				{
					this.parentConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem();
					LoadSpan.ParentConfigurationItem.Merge(this.parentConfigurationItem.LoadSpan);
					this.parentConfigurationItem.SetLoadSpan(LoadSpan.ParentConfigurationItem);
					this.parentConfigurationItem.SetReadOnly();
				}
				return parentConfigurationItem;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItem compareValue = value;
				if (IsLoading)
				{
					LoadSpan.ParentConfigurationItem.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ParentConfigurationItem.State == LoadSpanState.NotLoaded || parentConfigurationItem != compareValue)
				{
					LoadSpan.ParentConfigurationItem.SetState(LoadSpanState.Dirty);
				}
				parentConfigurationItem = compareValue;
				if (parentConfigurationItem != null)
				{
					// Merge folds the item's existing span into this map's ParentConfigurationItem
					// sub-span before the item is switched to that sub-span.
					if (parentConfigurationItem.LoadSpan != LoadSpan.ParentConfigurationItem)
					{
						LoadSpan.ParentConfigurationItem.Merge(parentConfigurationItem.LoadSpan);
						parentConfigurationItem.SetLoadSpan(LoadSpan.ParentConfigurationItem);
					}
					parentConfigurationItem.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="ChildConfigurationItem" />.
		/// </summary>
		public virtual ConfigurationItem ChildConfigurationItem
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ChildConfigurationItem.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ChildConfigurationItem.Load)
					{
						LogLazyLoad();
						LoadSpan.ChildConfigurationItem.Load = true;
					}
					Fenvolia.cSupport.Services.ConfigurationItemRelationshipMapService.Fill((ConfigurationItemRelationshipMap)this);
				}
				// The child placeholder gets its own sub-span, separate from the parent's, even
				// though both are ConfigurationItem.
				if (childConfigurationItem == null)
				{
					this.childConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem();
					LoadSpan.ChildConfigurationItem.Merge(this.childConfigurationItem.LoadSpan);
					this.childConfigurationItem.SetLoadSpan(LoadSpan.ChildConfigurationItem);
					this.childConfigurationItem.SetReadOnly();
				}
				return childConfigurationItem;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItem compareValue = value;
				if (IsLoading)
				{
					LoadSpan.ChildConfigurationItem.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ChildConfigurationItem.State == LoadSpanState.NotLoaded || childConfigurationItem != compareValue)
				{
					LoadSpan.ChildConfigurationItem.SetState(LoadSpanState.Dirty);
				}
				childConfigurationItem = compareValue;
				if (childConfigurationItem != null)
				{
					// Same merge-then-rebind order as the parent, on the ChildConfigurationItem
					// sub-span.
					if (childConfigurationItem.LoadSpan != LoadSpan.ChildConfigurationItem)
					{
						LoadSpan.ChildConfigurationItem.Merge(childConfigurationItem.LoadSpan);
						childConfigurationItem.SetLoadSpan(LoadSpan.ChildConfigurationItem);
					}
					childConfigurationItem.SetReadOnly();
				}
			}
		}

		#endregion

		#region METHODS

		internal void SetLoadSpan(ConfigurationItemRelationshipMapLoadSpan loadSpan)
		{
			// Null is rejected, and a supplied span is stored as given, so the caller and this map
			// share one span object.
			if (loadSpan == null) throw new ArgumentNullException("loadSpan");
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// This operation sets the entity in a read only state.  This means that the entity's properties and properties
		/// of any entity's that it contains cannot be modified.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			// Only references that already exist are locked; the others are locked when the
			// getters create them or the setters assign them.
			if (this.relationship != null) this.relationship.SetReadOnly();
			if (this.parentConfigurationItem != null) this.parentConfigurationItem.SetReadOnly();
			if (this.childConfigurationItem != null) this.childConfigurationItem.SetReadOnly();
		}

		#endregion

		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemRelationshipMap"/> class.
		/// </summary>
		public ConfigurationItemRelationshipMapBase() : this(0, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemRelationshipMap"/> class.
		/// </summary>
		/// <param name="identifier">The primary key value.</param>
		public ConfigurationItemRelationshipMapBase(System.Int32 identifier) : this(identifier, null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemRelationshipMap"/> class.
		/// </summary>
		/// <param name="identifier">The primary key value.</param>
		/// <param name="configurationItemRelationshipMapLoadSpan">The load span.</param>
		public ConfigurationItemRelationshipMapBase(System.Int32 identifier, ConfigurationItemRelationshipMapLoadSpan configurationItemRelationshipMapLoadSpan) : base(identifier)
		{
			// A null span gives a fresh span built with false; a supplied span is passed to a new
			// span's constructor instead of being shared.
			if (configurationItemRelationshipMapLoadSpan == null) {
				this.loadSpan = new ConfigurationItemRelationshipMapLoadSpan(false);
			} else {
				this.loadSpan = new ConfigurationItemRelationshipMapLoadSpan(configurationItemRelationshipMapLoadSpan);
			}
		}

		#endregion
	}
}
