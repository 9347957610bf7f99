/*
 * Extends the generated base with three lazily loaded child collections, a conversion from the
 * web-service entity, and a read-only cascade. Each collection getter calls
 * ConfigurationItemTypeService.Fill when the matching load-span part is still NotLoaded and the
 * entity is neither new nor loading. If no collection was filled in, the getter then creates an
 * empty one. Each child collection is handed the matching sub-span of this entity's load span, so
 * entity and collection share one load-state object. Setters mark the part Loaded during a load
 * and Dirty otherwise, and SetReadOnly pushes read-only onto collections that already exist.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Entity class for the ConfigurationItemType data object.
	/// </summary>
	public class ConfigurationItemType : ConfigurationItemTypeBase
	{
		/// <summary>
		/// Backing fields, null until Fill or a setter assigns a collection or a getter creates an
		/// empty one.
		/// </summary>
		protected ConfigurationItemStatusCollection statuses = null;
		protected ConfigurationItemRelationshipCollection relationships = null;
		protected ConfigurationItemTypeCustomNotificationMapCollection customNotifications = null;
		
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
        public ConfigurationItemType() : base(0)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		public ConfigurationItemType(int identifier) : base(identifier, new ConfigurationItemTypeLoadSpan(false))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		/// <param name="configurationItemTypeLoadSpan">Identifies what data to load.</param>
		public ConfigurationItemType(int identifier, ConfigurationItemTypeLoadSpan configurationItemTypeLoadSpan) : base(identifier, configurationItemTypeLoadSpan)
		{
		}

		/// <summary>Initializes a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemType"/> from a <see cref="Fenvolia.cSupport.WebServices.Entities.ConfigurationItemType"/> entity.</summary>
		/// <param name="webServiceConfigurationItemType">The <see cref="Fenvolia.cSupport.WebServices.Entities.ConfigurationItemType"/> entity.</param>
		public static explicit operator ConfigurationItemType(global::Fenvolia.cSupport.WebServices.Entities.ConfigurationItemType webServiceConfigurationItemType)
		{
			// Only Identifier and Name are taken from the web-service entity; other data is
			// reached later through this entity's getters.
			return new ConfigurationItemType(webServiceConfigurationItemType.Identifier)
			{
				Name = webServiceConfigurationItemType.Name
			};
		}
		
        public ConfigurationItemStatusCollection Statuses
		{
			get
			{
				// Fill runs only for an entity that is not new and not mid-load and whose statuses
				// part is still NotLoaded; once Fill or a setter moves the state on, reads skip
				// this branch.
				if (!IsLoading && !IsNew && LoadSpan.Statuses.State == LoadSpanState.NotLoaded)
				{
					// The Load flag is turned on before Fill is called, and LogLazyLoad runs only
					// when the flag was still off.
					if (!LoadSpan.Statuses.Load)
					{
						LogLazyLoad();
						LoadSpan.Statuses.Load = true;
					}

			        ConfigurationItemTypeService.Fill(this);
				}

				// Fill may leave the field null and a setter may store null, so an empty
				// collection is made here and the getter never returns null. Example: after
				// Statuses = null the state is Dirty, so the next read skips Fill and returns a
				// new empty collection.
				if (statuses == null)
				{
					statuses = new ConfigurationItemStatusCollection();
					// Merge is given the new collection's own span before that span is replaced by
					// the entity's sub-span, after which both refer to the same object.
					LoadSpan.Statuses.Merge(statuses.LoadSpan);
					statuses.LoadSpan = LoadSpan.Statuses;
					
					// Items are always read-only; the collection itself is read-only only when
					// this entity is.
					statuses.IsListItemsReadOnly = true;
					
					if (IsReadOnly)
					{
						statuses.IsReadOnly = true;
					}
				}

				return statuses;
			}
			set
			{
				VerifyIsEditable();
				
				ConfigurationItemStatusCollection c = value;
				
				// During a load the part is recorded as Loaded; otherwise assigning over a
				// NotLoaded part, or assigning a different collection reference, marks it Dirty.
				// Reassigning the same reference after loading leaves the state unchanged.
				if (IsLoading)
				{
					LoadSpan.Statuses.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Statuses.State == LoadSpanState.NotLoaded || this.statuses != c)
				{
					LoadSpan.Statuses.SetState(LoadSpanState.Dirty);
				}

				this.statuses = c;

				// Set the loadspan of our immediate children
				if (statuses != null)
				{
					// The span is swapped only when the assigned collection does not already share
					// the entity's sub-span, so a span is never merged into itself.
					if (statuses.LoadSpan != LoadSpan.Statuses)
					{
						LoadSpan.Statuses.Merge(statuses.LoadSpan);
						statuses.LoadSpan = LoadSpan.Statuses;
					}

					statuses.IsListItemsReadOnly = true;
					
					if (IsReadOnly)
					{
						statuses.IsReadOnly = true;
					}
				}
			}
		}

        public ConfigurationItemRelationshipCollection Relationships
		{
			get
			{
				// Same load pattern as Statuses, driven by the relationships part of the load
				// span.
				if (!IsLoading && !IsNew && LoadSpan.Relationships.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Relationships.Load)
					{
						LogLazyLoad();
						LoadSpan.Relationships.Load = true;
					}

			        ConfigurationItemTypeService.Fill(this);
				}

				if (relationships == null)
				{
					relationships = new ConfigurationItemRelationshipCollection();
					LoadSpan.Relationships.Merge(relationships.LoadSpan);
					relationships.LoadSpan = LoadSpan.Relationships;
					
					relationships.IsListItemsReadOnly = true;
					
					if (IsReadOnly)
					{
						relationships.IsReadOnly = true;
					}
				}

				return relationships;
			}
			set
			{
				VerifyIsEditable();
				
				ConfigurationItemRelationshipCollection c = value;
				
				if (IsLoading)
				{
					LoadSpan.Relationships.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Relationships.State == LoadSpanState.NotLoaded || this.relationships != c)
				{
					LoadSpan.Relationships.SetState(LoadSpanState.Dirty);
				}

				this.relationships = c;

				// Set the loadspan of our immediate children
				if (relationships != null)
				{
					if (relationships.LoadSpan != LoadSpan.Relationships)
					{
						LoadSpan.Relationships.Merge(relationships.LoadSpan);
						relationships.LoadSpan = LoadSpan.Relationships;
					}

					relationships.IsListItemsReadOnly = true;
					
					if (IsReadOnly)
					{
						relationships.IsReadOnly = true;
					}
				}
			}
		}

        public ConfigurationItemTypeCustomNotificationMapCollection CustomNotifications
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CustomNotifications.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.CustomNotifications.Load)
					{
						LogLazyLoad();
						LoadSpan.CustomNotifications.Load = true;
					}

			        ConfigurationItemTypeService.Fill(this);
				}

				// Unlike the other two collections, items here are not set read-only, in this
				// getter or in the setter; only the collection follows IsReadOnly.
				if (customNotifications == null)
				{
					customNotifications = new ConfigurationItemTypeCustomNotificationMapCollection();
					LoadSpan.CustomNotifications.Merge(customNotifications.LoadSpan);
					customNotifications.LoadSpan = LoadSpan.CustomNotifications;
					
					if (IsReadOnly)
					{
						customNotifications.IsReadOnly = true;
					}
				}

				return customNotifications;
			}
			set
			{
				VerifyIsEditable();
				
				ConfigurationItemTypeCustomNotificationMapCollection c = value;
				
				if (IsLoading)
				{
					LoadSpan.CustomNotifications.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.CustomNotifications.State == LoadSpanState.NotLoaded || this.customNotifications != c)
				{
					LoadSpan.CustomNotifications.SetState(LoadSpanState.Dirty);
				}

				this.customNotifications = c;

				// Set the loadspan of our immediate children
				if (customNotifications != null)
				{
					if (customNotifications.LoadSpan != LoadSpan.CustomNotifications)
					{
						LoadSpan.CustomNotifications.Merge(customNotifications.LoadSpan);
						customNotifications.LoadSpan = LoadSpan.CustomNotifications;
					}

					
					if (IsReadOnly)
					{
						customNotifications.IsReadOnly = true;
					}
				}
			}
		}

		/// <summary>
		/// Sets the Readonly property of all child objects.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Only collections that already exist are marked; ones created later pick up
			// IsReadOnly in their getter or setter.
			base.SetReadOnly();

			if (statuses != null)
			{
				statuses.IsReadOnly = true;
			}
			if (relationships != null)
			{
				relationships.IsReadOnly = true;
			}
			if (customNotifications != null)
			{
				customNotifications.IsReadOnly = true;
			}
		}

		// Use the user-friendly "Name" property, since the base class has no properties to print
		public override string ToString()
		{
			return Name;
		}
	}
}
