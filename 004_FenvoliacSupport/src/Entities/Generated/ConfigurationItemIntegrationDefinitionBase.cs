/*
 * Holds the settings of one configuration-item integration definition as lazily loaded properties,
 * each tracked by its own slot in a shared load span. A getter on a saved entity that is not being
 * loaded checks its slot. If the slot is still NotLoaded, the getter sets the slot's Load flag
 * once, logs, and calls ConfigurationItemIntegrationDefinitionService.Fill on this object. A
 * setter first checks that the entity is editable. It then marks the slot Loaded while the entity
 * is loading, or Dirty when the slot was unloaded or the value changed. The four related-entity
 * properties are made to share this entity's sub-span and are made read-only, so their load state
 * and editability follow this definition.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Abstract base, so callers work with a subclass; every getter casts this to
	/// ConfigurationItemIntegrationDefinition before passing it to Fill, and that cast only
	/// succeeds when the runtime object is that type.
	/// </summary>
	public abstract class ConfigurationItemIntegrationDefinitionBase :
		EntityBase
	{
		/// <summary>
		/// Chains to the identifier constructor with 0 and then to the full constructor with a null
		/// span, so a parameterless instance gets the same fresh span as passing null explicitly.
		/// </summary>
		public ConfigurationItemIntegrationDefinitionBase() : this(0)
		{
		}

		/// <summary>
		/// Passes a null span on, so the entity starts with a span built with false and no slot
		/// marked for loading by the caller.
		/// </summary>
		public ConfigurationItemIntegrationDefinitionBase(
			int identifier) : this(identifier, null)
		{
		}

		/// <summary>
		/// The identifier goes to EntityBase; only the load span is handled here.
		/// </summary>
		public ConfigurationItemIntegrationDefinitionBase(
			int identifier,
			ConfigurationItemIntegrationDefinitionLoadSpan configurationItemIntegrationDefinitionLoadSpan) : base(identifier)
		{
			// A null argument is allowed here, unlike SetLoadSpan, which throws on null.
			if (configurationItemIntegrationDefinitionLoadSpan == null)
			{
				// Falls back to a span constructed with false, the same fallback the LoadSpan
				// getter uses.
				this.loadSpan = new ConfigurationItemIntegrationDefinitionLoadSpan(false);
			}
			else
			{
				// Builds a new span from the caller's span instead of storing the caller's object.
				// Later slot changes on this entity therefore stay separate from the span that was
				// passed in.
				this.loadSpan = new ConfigurationItemIntegrationDefinitionLoadSpan(configurationItemIntegrationDefinitionLoadSpan);
			}
		}

		/// <summary>
		/// Every property reads its slot state through this getter, so the span exists before any
		/// slot is touched.
		/// </summary>
		public ConfigurationItemIntegrationDefinitionLoadSpan LoadSpan
		{
			get
			{
				// Recreates a default span if the field is null, so property code can dereference
				// LoadSpan without its own null check.
				if (loadSpan == null)
				{
					loadSpan = new ConfigurationItemIntegrationDefinitionLoadSpan(false);
				}
				return loadSpan;
			}
		}

		/// <summary>
		/// Every scalar property below repeats this getter and setter shape; only the field, the
		/// slot and the value normalisation differ.
		/// </summary>
		public virtual String Label
		{
			get
			{
				// No load is attempted while IsLoading is set; the value is returned as it stands,
				// so a fill in progress does not call Fill again through a getter.
				if (!IsLoading)
				{
					// A new entity has nothing stored to fetch, so its getters only return the
					// in-memory field.
					if (!IsNew)
					{
						// Only a NotLoaded slot triggers Fill. Loaded and Dirty slots both return
						// the field, so a value the caller has changed is not overwritten by a
						// later read.
						if (LoadSpan.Label.State == LoadSpanState.NotLoaded)
						{
							// The Load flag guards only the logging and the flag set itself; Fill
							// on the next line runs whenever the slot is NotLoaded, even if Load
							// was already true.
							if (!LoadSpan.Label.Load)
							{
								// Logs once per slot, before the flag is raised, so a later read
								// of the same unloaded slot skips this step.
								LogLazyLoad();
								// Sets the flag before Fill runs, so Fill can see this slot among
								// the requested ones.
								loadSpan.Label.Load = true;
							}
							// Loads into this same instance instead of returning a value; the
							// getter then reads the field that Fill may have set.
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				// If Fill leaves the field untouched, this still returns the field's initial
				// value, String.Empty.
				return label;
			}
			set
			{
				// Runs before any normalisation or state change, so a set on an entity that is not
				// editable changes neither the field nor the slot state.
				VerifyIsEditable();
				// Null becomes String.Empty and surrounding whitespace is removed; for example, "
				// Main  " is stored as "Main" and null as "". As a result the string fields
				// assigned through setters are not null.
				String newValue = value == null ? String.Empty : value.Trim();
				// Assignments made during loading are taken as the stored value and mark the slot
				// Loaded whatever the value, with no comparison.
				if (IsLoading)
				{
					LoadSpan.Label.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.Label.State == LoadSpanState.NotLoaded ||
						label != newValue)
				{
					// An unloaded slot becomes Dirty even when the new value equals the current
					// field, because the field does not yet hold the stored value. For example,
					// setting "" while the slot is NotLoaded still marks it Dirty. Nothing here
					// moves a Dirty slot back to Loaded, so setting the original value again
					// leaves the slot Dirty.
					LoadSpan.Label.SetState(LoadSpanState.Dirty);
				}
				// Assigned after the state change, so the comparison above saw the old value.
				label = newValue;
			}
		}

		/// <summary>
		/// Same load and dirty rules as Label; the setter trims the text, so leading and trailing
		/// spaces in the given string are not kept.
		/// </summary>
		public virtual String ConnectionString
		{
			get
			{
				// Reads within Fill itself run with IsLoading set, so they pass straight to the
				// return.
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.ConnectionString.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.ConnectionString.Load)
							{
								LogLazyLoad();
								loadSpan.ConnectionString.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return connectionString;
			}
			set
			{
				VerifyIsEditable();
				// Only whitespace at both ends is removed; spaces inside the string are kept
				// unchanged.
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.ConnectionString.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.ConnectionString.State == LoadSpanState.NotLoaded ||
						connectionString != newValue)
				{
					LoadSpan.ConnectionString.SetState(LoadSpanState.Dirty);
				}
				connectionString = newValue;
			}
		}

		/// <summary>
		/// A Boolean has no null or whitespace case, so the setter takes the value as is; the field
		/// starts at false.
		/// </summary>
		public virtual Boolean WindowsAuthentication
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.WindowsAuthentication.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.WindowsAuthentication.Load)
							{
								LogLazyLoad();
								loadSpan.WindowsAuthentication.Load = true;
							}
							// Fill receives this entity, so when it sets several fields during one
							// load, later getters find their slots no longer NotLoaded.
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return windowsAuthentication;
			}
			set
			{
				VerifyIsEditable();
				// The copy into newValue keeps the same shape as the string setters; no conversion
				// happens.
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.WindowsAuthentication.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.WindowsAuthentication.State == LoadSpanState.NotLoaded ||
						windowsAuthentication != newValue)
				{
					LoadSpan.WindowsAuthentication.SetState(LoadSpanState.Dirty);
				}
				windowsAuthentication = newValue;
			}
		}

		/// <summary>
		/// Same rules as Label; the text is trimmed, and null is stored as an empty string.
		/// </summary>
		public virtual String SQLQuery
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.SQLQuery.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.SQLQuery.Load)
							{
								LogLazyLoad();
								loadSpan.SQLQuery.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return sQLQuery;
			}
			set
			{
				VerifyIsEditable();
				// Whitespace at both ends of the text is dropped before it is stored or compared,
				// so "x" and " x " count as the same value for dirty tracking.
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.SQLQuery.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.SQLQuery.State == LoadSpanState.NotLoaded ||
						sQLQuery != newValue)
				{
					LoadSpan.SQLQuery.SetState(LoadSpanState.Dirty);
				}
				sQLQuery = newValue;
			}
		}

		/// <summary>
		/// Same pattern as Label; its slot is independent of Password's, so reading one does not
		/// mark the other for loading.
		/// </summary>
		public virtual String User
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.User.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.User.Load)
							{
								LogLazyLoad();
								loadSpan.User.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return user;
			}
			set
			{
				VerifyIsEditable();
				// Trimmed like the other strings, so " name " and "name" compare equal when
				// deciding Dirty.
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.User.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.User.State == LoadSpanState.NotLoaded ||
						user != newValue)
				{
					LoadSpan.User.SetState(LoadSpanState.Dirty);
				}
				user = newValue;
			}
		}

		/// <summary>
		/// Same pattern as Label, including trimming. A value set as " pw " is stored as "pw", so
		/// any leading or trailing spaces in the given value are lost.
		/// </summary>
		public virtual String Password
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.Password.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.Password.Load)
							{
								LogLazyLoad();
								loadSpan.Password.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return password;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes String.Empty, so clearing this property stores an empty string and
				// not null.
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.Password.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.Password.State == LoadSpanState.NotLoaded ||
						password != newValue)
				{
					LoadSpan.Password.SetState(LoadSpanState.Dirty);
				}
				password = newValue;
			}
		}

		/// <summary>
		/// Same lazy-load and dirty rules as Label; the value is a trimmed string with String.Empty
		/// as default.
		/// </summary>
		public virtual String ConfigurationItemNameColumn
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.ConfigurationItemNameColumn.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.ConfigurationItemNameColumn.Load)
							{
								LogLazyLoad();
								loadSpan.ConfigurationItemNameColumn.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return configurationItemNameColumn;
			}
			set
			{
				VerifyIsEditable();
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.ConfigurationItemNameColumn.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.ConfigurationItemNameColumn.State == LoadSpanState.NotLoaded ||
						configurationItemNameColumn != newValue)
				{
					LoadSpan.ConfigurationItemNameColumn.SetState(LoadSpanState.Dirty);
				}
				configurationItemNameColumn = newValue;
			}
		}

		/// <summary>
		/// Boolean slot with the same lazy-load and dirty rules; false until loaded or set.
		/// </summary>
		public virtual Boolean MapConfigurationItemType
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.MapConfigurationItemType.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.MapConfigurationItemType.Load)
							{
								LogLazyLoad();
								loadSpan.MapConfigurationItemType.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return mapConfigurationItemType;
			}
			set
			{
				VerifyIsEditable();
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.MapConfigurationItemType.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.MapConfigurationItemType.State == LoadSpanState.NotLoaded ||
						mapConfigurationItemType != newValue)
				{
					LoadSpan.MapConfigurationItemType.SetState(LoadSpanState.Dirty);
				}
				mapConfigurationItemType = newValue;
			}
		}

		/// <summary>
		/// Trimmed string slot; storing it does not depend on MapConfigurationItemType, because
		/// each property is set independently.
		/// </summary>
		public virtual String ConfigurationItemTypeColumn
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.ConfigurationItemTypeColumn.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.ConfigurationItemTypeColumn.Load)
							{
								LogLazyLoad();
								loadSpan.ConfigurationItemTypeColumn.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return configurationItemTypeColumn;
			}
			set
			{
				VerifyIsEditable();
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.ConfigurationItemTypeColumn.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.ConfigurationItemTypeColumn.State == LoadSpanState.NotLoaded ||
						configurationItemTypeColumn != newValue)
				{
					LoadSpan.ConfigurationItemTypeColumn.SetState(LoadSpanState.Dirty);
				}
				configurationItemTypeColumn = newValue;
			}
		}

		/// <summary>
		/// Boolean slot following the shared pattern; false by default.
		/// </summary>
		public virtual Boolean CreateType
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.CreateType.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.CreateType.Load)
							{
								LogLazyLoad();
								loadSpan.CreateType.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return createType;
			}
			set
			{
				VerifyIsEditable();
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.CreateType.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.CreateType.State == LoadSpanState.NotLoaded ||
						createType != newValue)
				{
					LoadSpan.CreateType.SetState(LoadSpanState.Dirty);
				}
				createType = newValue;
			}
		}

		/// <summary>
		/// Boolean slot following the shared pattern; false by default.
		/// </summary>
		public virtual Boolean MapConfigurationItemStatus
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.MapConfigurationItemStatus.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.MapConfigurationItemStatus.Load)
							{
								LogLazyLoad();
								loadSpan.MapConfigurationItemStatus.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return mapConfigurationItemStatus;
			}
			set
			{
				VerifyIsEditable();
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.MapConfigurationItemStatus.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.MapConfigurationItemStatus.State == LoadSpanState.NotLoaded ||
						mapConfigurationItemStatus != newValue)
				{
					LoadSpan.MapConfigurationItemStatus.SetState(LoadSpanState.Dirty);
				}
				mapConfigurationItemStatus = newValue;
			}
		}

		/// <summary>
		/// Trimmed string slot; null is stored as String.Empty.
		/// </summary>
		public virtual String ConfigurationItemStatusColumn
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.ConfigurationItemStatusColumn.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.ConfigurationItemStatusColumn.Load)
							{
								LogLazyLoad();
								loadSpan.ConfigurationItemStatusColumn.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return configurationItemStatusColumn;
			}
			set
			{
				VerifyIsEditable();
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.ConfigurationItemStatusColumn.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.ConfigurationItemStatusColumn.State == LoadSpanState.NotLoaded ||
						configurationItemStatusColumn != newValue)
				{
					LoadSpan.ConfigurationItemStatusColumn.SetState(LoadSpanState.Dirty);
				}
				configurationItemStatusColumn = newValue;
			}
		}

		/// <summary>
		/// Boolean slot following the shared pattern.
		/// </summary>
		public virtual Boolean CreateStatus
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.CreateStatus.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.CreateStatus.Load)
							{
								LogLazyLoad();
								loadSpan.CreateStatus.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return createStatus;
			}
			set
			{
				VerifyIsEditable();
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.CreateStatus.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.CreateStatus.State == LoadSpanState.NotLoaded ||
						createStatus != newValue)
				{
					LoadSpan.CreateStatus.SetState(LoadSpanState.Dirty);
				}
				createStatus = newValue;
			}
		}

		/// <summary>
		/// Boolean slot following the shared pattern; it is separate from the MapOwnerType slot.
		/// </summary>
		public virtual Boolean MapOwner
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.MapOwner.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.MapOwner.Load)
							{
								LogLazyLoad();
								loadSpan.MapOwner.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return mapOwner;
			}
			set
			{
				VerifyIsEditable();
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.MapOwner.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.MapOwner.State == LoadSpanState.NotLoaded ||
						mapOwner != newValue)
				{
					LoadSpan.MapOwner.SetState(LoadSpanState.Dirty);
				}
				mapOwner = newValue;
			}
		}

		/// <summary>
		/// Trimmed string slots like this one and the two after it each have their own slot, so
		/// each can be loaded or marked Dirty alone.
		/// </summary>
		public virtual String OwnerFirstNameColumn
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.OwnerFirstNameColumn.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.OwnerFirstNameColumn.Load)
							{
								LogLazyLoad();
								loadSpan.OwnerFirstNameColumn.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return ownerFirstNameColumn;
			}
			set
			{
				VerifyIsEditable();
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.OwnerFirstNameColumn.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.OwnerFirstNameColumn.State == LoadSpanState.NotLoaded ||
						ownerFirstNameColumn != newValue)
				{
					LoadSpan.OwnerFirstNameColumn.SetState(LoadSpanState.Dirty);
				}
				ownerFirstNameColumn = newValue;
			}
		}

		/// <summary>
		/// Trimmed string slot; null is stored as String.Empty.
		/// </summary>
		public virtual String OwnerLastNameColumn
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.OwnerLastNameColumn.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.OwnerLastNameColumn.Load)
							{
								LogLazyLoad();
								loadSpan.OwnerLastNameColumn.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return ownerLastNameColumn;
			}
			set
			{
				VerifyIsEditable();
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.OwnerLastNameColumn.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.OwnerLastNameColumn.State == LoadSpanState.NotLoaded ||
						ownerLastNameColumn != newValue)
				{
					LoadSpan.OwnerLastNameColumn.SetState(LoadSpanState.Dirty);
				}
				ownerLastNameColumn = newValue;
			}
		}

		/// <summary>
		/// Trimmed string slot; the text is stored as given apart from trimming, with no format
		/// check here.
		/// </summary>
		public virtual String OwnerEmailColumn
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.OwnerEmailColumn.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.OwnerEmailColumn.Load)
							{
								LogLazyLoad();
								loadSpan.OwnerEmailColumn.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return ownerEmailColumn;
			}
			set
			{
				VerifyIsEditable();
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.OwnerEmailColumn.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.OwnerEmailColumn.State == LoadSpanState.NotLoaded ||
						ownerEmailColumn != newValue)
				{
					LoadSpan.OwnerEmailColumn.SetState(LoadSpanState.Dirty);
				}
				ownerEmailColumn = newValue;
			}
		}

		/// <summary>
		/// Boolean slot following the shared pattern.
		/// </summary>
		public virtual Boolean CreateCustomerOwner
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.CreateCustomerOwner.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.CreateCustomerOwner.Load)
							{
								LogLazyLoad();
								loadSpan.CreateCustomerOwner.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return createCustomerOwner;
			}
			set
			{
				VerifyIsEditable();
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.CreateCustomerOwner.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.CreateCustomerOwner.State == LoadSpanState.NotLoaded ||
						createCustomerOwner != newValue)
				{
					LoadSpan.CreateCustomerOwner.SetState(LoadSpanState.Dirty);
				}
				createCustomerOwner = newValue;
			}
		}

		/// <summary>
		/// Stored as one trimmed string; any inner structure of the text is left to other code.
		/// </summary>
		public virtual String MappedColumns
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.MappedColumns.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.MappedColumns.Load)
							{
								LogLazyLoad();
								loadSpan.MappedColumns.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return mappedColumns;
			}
			set
			{
				VerifyIsEditable();
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.MappedColumns.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.MappedColumns.State == LoadSpanState.NotLoaded ||
						mappedColumns != newValue)
				{
					LoadSpan.MappedColumns.SetState(LoadSpanState.Dirty);
				}
				mappedColumns = newValue;
			}
		}

		/// <summary>
		/// Trimmed string slot, kept separate from MappedColumns in both storage and load state.
		/// </summary>
		public virtual String MappedCustomFieldColumns
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.MappedCustomFieldColumns.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.MappedCustomFieldColumns.Load)
							{
								LogLazyLoad();
								loadSpan.MappedCustomFieldColumns.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return mappedCustomFieldColumns;
			}
			set
			{
				VerifyIsEditable();
				String newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.MappedCustomFieldColumns.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.MappedCustomFieldColumns.State == LoadSpanState.NotLoaded ||
						mappedCustomFieldColumns != newValue)
				{
					LoadSpan.MappedCustomFieldColumns.SetState(LoadSpanState.Dirty);
				}
				mappedCustomFieldColumns = newValue;
			}
		}

		/// <summary>
		/// Boolean slot following the shared pattern; false until loaded or set.
		/// </summary>
		public virtual Boolean Active
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.Active.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.Active.Load)
							{
								LogLazyLoad();
								loadSpan.Active.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return active;
			}
			set
			{
				VerifyIsEditable();
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.Active.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.Active.State == LoadSpanState.NotLoaded ||
						active != newValue)
				{
					LoadSpan.Active.SetState(LoadSpanState.Dirty);
				}
				active = newValue;
			}
		}

		/// <summary>
		/// Int32 slot with no range check; negative values and zero are stored as given, and zero
		/// is the default before loading.
		/// </summary>
		public virtual Int32 AgentThreshold
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.AgentThreshold.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.AgentThreshold.Load)
							{
								LogLazyLoad();
								loadSpan.AgentThreshold.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return agentThreshold;
			}
			set
			{
				VerifyIsEditable();
				// Compared with the stored value by integer equality, so setting 5 over a Loaded 5
				// leaves the slot unchanged.
				Int32 newValue = value;
				if (IsLoading)
				{
					LoadSpan.AgentThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.AgentThreshold.State == LoadSpanState.NotLoaded ||
						agentThreshold != newValue)
				{
					LoadSpan.AgentThreshold.SetState(LoadSpanState.Dirty);
				}
				agentThreshold = newValue;
			}
		}

		/// <summary>
		/// DateTime slot; until loaded or set, the value is DateTime.MinValue.
		/// </summary>
		public virtual DateTime DateTimeLastSync
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.DateTimeLastSync.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.DateTimeLastSync.Load)
							{
								LogLazyLoad();
								loadSpan.DateTimeLastSync.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return dateTimeLastSync;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;
				if (IsLoading)
				{
					LoadSpan.DateTimeLastSync.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.DateTimeLastSync.State == LoadSpanState.NotLoaded ||
						dateTimeLastSync != newValue)
				{
					LoadSpan.DateTimeLastSync.SetState(LoadSpanState.Dirty);
				}
				dateTimeLastSync = newValue;
			}
		}

		/// <summary>
		/// Boolean slot following the shared pattern.
		/// </summary>
		public virtual Boolean OverrideSchedule
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.OverrideSchedule.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.OverrideSchedule.Load)
							{
								LogLazyLoad();
								loadSpan.OverrideSchedule.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return overrideSchedule;
			}
			set
			{
				VerifyIsEditable();
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.OverrideSchedule.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.OverrideSchedule.State == LoadSpanState.NotLoaded ||
						overrideSchedule != newValue)
				{
					LoadSpan.OverrideSchedule.SetState(LoadSpanState.Dirty);
				}
				overrideSchedule = newValue;
			}
		}

		/// <summary>
		/// Boolean slot following the shared pattern; only the field and the dirty state change
		/// here, since the setter calls nothing else.
		/// </summary>
		public virtual Boolean PendingDeletion
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.PendingDeletion.Load)
							{
								LogLazyLoad();
								loadSpan.PendingDeletion.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return pendingDeletion;
			}
			set
			{
				VerifyIsEditable();
				Boolean newValue = value;
				if (IsLoading)
				{
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded ||
						pendingDeletion != newValue)
				{
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}
				pendingDeletion = newValue;
			}
		}

		/// <summary>
		/// Enum slot defaulting to ConfigurationItemIntegrationFields.None; the setter stores any
		/// value of the type without checking it.
		/// </summary>
		public virtual ConfigurationItemIntegrationFields SyncFields
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.SyncFields.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.SyncFields.Load)
							{
								LogLazyLoad();
								loadSpan.SyncFields.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return syncFields;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItemIntegrationFields newValue = value;
				if (IsLoading)
				{
					LoadSpan.SyncFields.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.SyncFields.State == LoadSpanState.NotLoaded ||
						syncFields != newValue)
				{
					LoadSpan.SyncFields.SetState(LoadSpanState.Dirty);
				}
				syncFields = newValue;
			}
		}

		/// <summary>
		/// Enum slot that starts at default(EntityTypes), the member whose underlying value is
		/// zero.
		/// </summary>
		public virtual EntityTypes MapOwnerType
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.MapOwnerType.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.MapOwnerType.Load)
							{
								LogLazyLoad();
								loadSpan.MapOwnerType.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				return mapOwnerType;
			}
			set
			{
				VerifyIsEditable();
				EntityTypes newValue = value;
				if (IsLoading)
				{
					LoadSpan.MapOwnerType.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.MapOwnerType.State == LoadSpanState.NotLoaded ||
						mapOwnerType != newValue)
				{
					LoadSpan.MapOwnerType.SetState(LoadSpanState.Dirty);
				}
				mapOwnerType = newValue;
			}
		}

		/// <summary>
		/// Unlike the scalar properties, this getter does not return null: a missing customer is
		/// replaced by an empty placeholder tied to this entity's span.
		/// </summary>
		public virtual Customer DefaultCustomerOwner
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.DefaultCustomerOwner.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.DefaultCustomerOwner.Load)
							{
								LogLazyLoad();
								// Goes through the LoadSpan property where the scalar getters use
								// the field; after construction, both refer to the same span.
								LoadSpan.DefaultCustomerOwner.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				// Runs whether or not Fill was called, so a new entity, or one whose fill left the
				// field null, also gets the placeholder.
				if (defaultCustomerOwner == null)
				{
					// The placeholder is stored in the field, so later reads return the same
					// instance and do not build a new one.
					defaultCustomerOwner = new Customer();
					// Merges the customer's span into this entity's sub-span before the customer
					// is re-pointed, so the customer's slot settings are combined into the shared
					// span.
					LoadSpan.DefaultCustomerOwner.Merge(defaultCustomerOwner.LoadSpan);
					// From here on, the customer's load state lives in this definition's span; a
					// Fill of the definition and reads of the customer use one span object.
					defaultCustomerOwner.SetLoadSpan(LoadSpan.DefaultCustomerOwner);
					// The placeholder is made read-only, so it can be read but not edited through
					// this property.
					defaultCustomerOwner.SetReadOnly();
				}
				return defaultCustomerOwner;
			}
			set
			{
				// The check runs before the customer is touched, so a rejected set does not make
				// the given customer read-only.
				VerifyIsEditable();
				Customer newValue = value;
				if (IsLoading)
				{
					LoadSpan.DefaultCustomerOwner.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.DefaultCustomerOwner.State == LoadSpanState.NotLoaded ||
						defaultCustomerOwner != newValue)
				{
					LoadSpan.DefaultCustomerOwner.SetState(LoadSpanState.Dirty);
				}
				// Null is stored as given, but the next get replaces it with a placeholder, so
				// reads still return a customer.
				defaultCustomerOwner = newValue;
				if (defaultCustomerOwner != null)
				{
					// Merging is skipped when the customer already uses this sub-span, which
					// avoids merging a span into itself when the same customer is set again.
					if (defaultCustomerOwner.LoadSpan != LoadSpan.DefaultCustomerOwner)
					{
						LoadSpan.DefaultCustomerOwner.Merge(defaultCustomerOwner.LoadSpan);
						// The given customer is changed: its own span is replaced by this entity's
						// sub-span.
						defaultCustomerOwner.SetLoadSpan(LoadSpan.DefaultCustomerOwner);
					}
					// Runs on every non-null set, so any customer assigned here becomes read-only,
					// including the caller's own instance.
					defaultCustomerOwner.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same placeholder, span-sharing and read-only rules as DefaultCustomerOwner, applied to a
		/// SupportRepresentative.
		/// </summary>
		public virtual SupportRepresentative DefaultRepOwner
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.DefaultRepOwner.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.DefaultRepOwner.Load)
							{
								LogLazyLoad();
								LoadSpan.DefaultRepOwner.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				// A missing representative is replaced by a read-only empty one bound to the
				// DefaultRepOwner sub-span.
				if (defaultRepOwner == null)
				{
					defaultRepOwner = new SupportRepresentative();
					LoadSpan.DefaultRepOwner.Merge(defaultRepOwner.LoadSpan);
					defaultRepOwner.SetLoadSpan(LoadSpan.DefaultRepOwner);
					defaultRepOwner.SetReadOnly();
				}
				return defaultRepOwner;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if (IsLoading)
				{
					LoadSpan.DefaultRepOwner.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.DefaultRepOwner.State == LoadSpanState.NotLoaded ||
						defaultRepOwner != newValue)
				{
					LoadSpan.DefaultRepOwner.SetState(LoadSpanState.Dirty);
				}
				defaultRepOwner = newValue;
				if (defaultRepOwner != null)
				{
					// Shares the DefaultRepOwner sub-span with the given representative only when
					// it does not already use that span.
					if (defaultRepOwner.LoadSpan != LoadSpan.DefaultRepOwner)
					{
						LoadSpan.DefaultRepOwner.Merge(defaultRepOwner.LoadSpan);
						defaultRepOwner.SetLoadSpan(LoadSpan.DefaultRepOwner);
					}
					// The given representative becomes read-only as a side effect of being
					// assigned here.
					defaultRepOwner.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same placeholder, span-sharing and read-only rules as DefaultCustomerOwner, applied to a
		/// ConfigurationItemType.
		/// </summary>
		public virtual ConfigurationItemType DefaultConfigurationItemType
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.DefaultConfigurationItemType.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.DefaultConfigurationItemType.Load)
							{
								LogLazyLoad();
								LoadSpan.DefaultConfigurationItemType.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				// A missing type is replaced by a read-only empty type bound to the
				// DefaultConfigurationItemType sub-span.
				if (defaultConfigurationItemType == null)
				{
					defaultConfigurationItemType = new ConfigurationItemType();
					LoadSpan.DefaultConfigurationItemType.Merge(defaultConfigurationItemType.LoadSpan);
					defaultConfigurationItemType.SetLoadSpan(LoadSpan.DefaultConfigurationItemType);
					defaultConfigurationItemType.SetReadOnly();
				}
				return defaultConfigurationItemType;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItemType newValue = value;
				if (IsLoading)
				{
					LoadSpan.DefaultConfigurationItemType.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.DefaultConfigurationItemType.State == LoadSpanState.NotLoaded ||
						defaultConfigurationItemType != newValue)
				{
					LoadSpan.DefaultConfigurationItemType.SetState(LoadSpanState.Dirty);
				}
				defaultConfigurationItemType = newValue;
				if (defaultConfigurationItemType != null)
				{
					// Sharing the span is skipped when the given type already uses this sub-span.
					if (defaultConfigurationItemType.LoadSpan != LoadSpan.DefaultConfigurationItemType)
					{
						LoadSpan.DefaultConfigurationItemType.Merge(defaultConfigurationItemType.LoadSpan);
						defaultConfigurationItemType.SetLoadSpan(LoadSpan.DefaultConfigurationItemType);
					}
					defaultConfigurationItemType.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same placeholder, span-sharing and read-only rules as DefaultCustomerOwner, applied to a
		/// ConfigurationItemStatus.
		/// </summary>
		public virtual ConfigurationItemStatus DefaultConfigurationItemStatus
		{
			get
			{
				if (!IsLoading)
				{
					if (!IsNew)
					{
						if (LoadSpan.DefaultConfigurationItemStatus.State == LoadSpanState.NotLoaded)
						{
							if (!LoadSpan.DefaultConfigurationItemStatus.Load)
							{
								LogLazyLoad();
								LoadSpan.DefaultConfigurationItemStatus.Load = true;
							}
							ConfigurationItemIntegrationDefinitionService.Fill((ConfigurationItemIntegrationDefinition)this);
						}
					}
				}
				// A missing status is replaced by a read-only empty status bound to the
				// DefaultConfigurationItemStatus sub-span.
				if (defaultConfigurationItemStatus == null)
				{
					defaultConfigurationItemStatus = new ConfigurationItemStatus();
					LoadSpan.DefaultConfigurationItemStatus.Merge(defaultConfigurationItemStatus.LoadSpan);
					defaultConfigurationItemStatus.SetLoadSpan(LoadSpan.DefaultConfigurationItemStatus);
					defaultConfigurationItemStatus.SetReadOnly();
				}
				return defaultConfigurationItemStatus;
			}
			set
			{
				VerifyIsEditable();
				ConfigurationItemStatus newValue = value;
				if (IsLoading)
				{
					LoadSpan.DefaultConfigurationItemStatus.SetState(LoadSpanState.Loaded);
				}
				else if (
					LoadSpan.DefaultConfigurationItemStatus.State == LoadSpanState.NotLoaded ||
						defaultConfigurationItemStatus != newValue)
				{
					LoadSpan.DefaultConfigurationItemStatus.SetState(LoadSpanState.Dirty);
				}
				defaultConfigurationItemStatus = newValue;
				if (defaultConfigurationItemStatus != null)
				{
					// Merges and re-points the span only when the given status still has its own
					// span.
					if (defaultConfigurationItemStatus.LoadSpan != LoadSpan.DefaultConfigurationItemStatus)
					{
						LoadSpan.DefaultConfigurationItemStatus.Merge(defaultConfigurationItemStatus.LoadSpan);
						defaultConfigurationItemStatus.SetLoadSpan(LoadSpan.DefaultConfigurationItemStatus);
					}
					defaultConfigurationItemStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Unlike the constructor, this stores the given span itself, so changes through this
		/// entity and through any other holder of that span affect the same object. This is how a
		/// parent entity's sub-span can become this entity's span.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			// Rejecting null keeps the field set, so the LoadSpan getter's fallback is not reached
			// through this method.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Extends the base read-only switch to the four related entities, so making this
		/// definition read-only also covers whichever of them are already present.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base call runs first, before the related entities are handled.
			base.SetReadOnly();
			// Reads the fields and not the properties, so no lazy load runs and no placeholder is
			// created here; a null related entity stays null and is skipped.
			if (defaultCustomerOwner != null)
			{
				defaultCustomerOwner.SetReadOnly();
			}
			if (defaultRepOwner != null)
			{
				defaultRepOwner.SetReadOnly();
			}
			if (defaultConfigurationItemType != null)
			{
				defaultConfigurationItemType.SetReadOnly();
			}
			if (defaultConfigurationItemStatus != null)
			{
				defaultConfigurationItemStatus.SetReadOnly();
			}
		}

		/// <summary>
		/// Each string field starts as String.Empty, matching what the setters store for null, so
		/// an unloaded string read returns "" and not null.
		/// </summary>
		protected String label = String.Empty;
		protected String connectionString = String.Empty;
		/// <summary>
		/// Value-type fields without an initialiser start at their type's default: false, or 0 for
		/// agentThreshold.
		/// </summary>
		protected Boolean windowsAuthentication;
		protected String sQLQuery = String.Empty;
		protected String user = String.Empty;
		protected String password = String.Empty;
		protected String configurationItemNameColumn = String.Empty;
		protected Boolean mapConfigurationItemType;
		protected String configurationItemTypeColumn = String.Empty;
		protected Boolean createType;
		protected Boolean mapConfigurationItemStatus;
		protected String configurationItemStatusColumn = String.Empty;
		protected Boolean createStatus;
		protected Boolean mapOwner;
		protected String ownerFirstNameColumn = String.Empty;
		protected String ownerLastNameColumn = String.Empty;
		protected String ownerEmailColumn = String.Empty;
		protected Boolean createCustomerOwner;
		protected String mappedColumns = String.Empty;
		protected String mappedCustomFieldColumns = String.Empty;
		protected Boolean active;
		protected Int32 agentThreshold;
		/// <summary>
		/// MinValue is the starting value until a load or a set replaces it.
		/// </summary>
		protected DateTime dateTimeLastSync = DateTime.MinValue;
		protected Boolean overrideSchedule;
		protected Boolean pendingDeletion;
		/// <summary>
		/// Starts at the None member until a load or a set replaces it.
		/// </summary>
		protected ConfigurationItemIntegrationFields syncFields = ConfigurationItemIntegrationFields.None;
		protected EntityTypes mapOwnerType = default(EntityTypes);
		/// <summary>
		/// The related-entity fields start null; their getters fill them with placeholders on first
		/// read.
		/// </summary>
		protected Customer defaultCustomerOwner;
		protected SupportRepresentative defaultRepOwner;
		protected ConfigurationItemType defaultConfigurationItemType;
		protected ConfigurationItemStatus defaultConfigurationItemStatus;

		/// <summary>
		/// Private storage behind LoadSpan. The scalar getters write to its slots directly, while
		/// the related-entity getters go through the property. Once a constructor has run, both
		/// point to the same span.
		/// </summary>
		private ConfigurationItemIntegrationDefinitionLoadSpan loadSpan;
	}
}
