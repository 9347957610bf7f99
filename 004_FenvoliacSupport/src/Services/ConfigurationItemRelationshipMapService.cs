/*
 * Loads, saves and deletes the map that ties one relationship to a parent and a child
 * configuration item. Get reads the map through a provider, then asks the relationship and
 * configuration item services to fill in each linked entity the load span wants in full. Save
 * checks the dirty load span, requires all three links on a new map, inserts or updates, and only
 * then resets the dirty statuses. Each method opens its own provider and disposes it before
 * returning.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ConfigurationItemRelationshipMapService : ServiceBase
	{
		#region Construction
		/// <summary>
		/// The private constructor keeps the class from being instantiated; every member is static.
		/// </summary>
		private ConfigurationItemRelationshipMapService() {}
		#endregion

		#region Public Static Methods
		/// <summary>
		/// The provider is disposed before the linked entities are filled, so each Fill call below
		/// opens its own provider.
		/// </summary>
		public static ConfigurationItemRelationshipMap Get(int identifier, ConfigurationItemRelationshipMapLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ConfigurationItemRelationshipMap configurationItemRelationshipMap = null;

			using (ConfigurationItemRelationshipMapProvider provider = new ConfigurationItemRelationshipMapProvider())
			{
				configurationItemRelationshipMap = provider.Get(identifier, loadSpan);
			}

			// A link is filled only when it was loaded, points to a stored entity rather than a
			// new one, and the span asks for its properties; otherwise it stays as the provider
			// returned it.
			if (configurationItemRelationshipMap.LoadSpan.Relationship.State == LoadSpanState.Loaded
				&& !configurationItemRelationshipMap.Relationship.IsNew
				&& configurationItemRelationshipMap.LoadSpan.Relationship.LoadProperties)
			{
				ConfigurationItemRelationshipService.Fill(configurationItemRelationshipMap.Relationship);
			}

			if (configurationItemRelationshipMap.LoadSpan.ParentConfigurationItem.State == LoadSpanState.Loaded
				&& !configurationItemRelationshipMap.ParentConfigurationItem.IsNew
				&& configurationItemRelationshipMap.LoadSpan.ParentConfigurationItem.LoadProperties)
			{
				ConfigurationItemService.Fill(configurationItemRelationshipMap.ParentConfigurationItem);
			}

			if (configurationItemRelationshipMap.LoadSpan.ChildConfigurationItem.State == LoadSpanState.Loaded
				&& !configurationItemRelationshipMap.ChildConfigurationItem.IsNew
				&& configurationItemRelationshipMap.LoadSpan.ChildConfigurationItem.LoadProperties)
			{
				ConfigurationItemService.Fill(configurationItemRelationshipMap.ChildConfigurationItem);
			}

			return configurationItemRelationshipMap;
		}

		/// <summary>
		/// Fills properties on a map the caller already holds, doing nothing when its span does not
		/// ask for them; it is internal so other services can call it the way Get calls the linked
		/// services' Fill.
		/// </summary>
		internal static void Fill(ConfigurationItemRelationshipMap configurationItemRelationshipMap)
		{
			ValidateEntity(configurationItemRelationshipMap, "configurationItemRelationshipMap");

			if (configurationItemRelationshipMap.LoadSpan.LoadProperties)
			{
				using (ConfigurationItemRelationshipMapProvider provider = new ConfigurationItemRelationshipMapProvider())
				{
					provider.Fill(configurationItemRelationshipMap);
				}
			}
		}

		public static void Save(ConfigurationItemRelationshipMap configurationItemRelationshipMap)
		{
			ValidateEntity(configurationItemRelationshipMap, "configurationItemRelationshipMap", false);

			// With nothing dirty there is nothing to write: no provider is opened and no status
			// changes.
			if (!configurationItemRelationshipMap.LoadSpan.IsDirty) return;

			// A new map must have all three links assigned, meaning dirty. On an existing map an
			// untouched link skips both this check and the null and IsNew checks below.
			if (configurationItemRelationshipMap.IsNew
				&& configurationItemRelationshipMap.LoadSpan.Relationship.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "Relationship");

			// An assigned link must be non-null and must not be new; an unsaved entity is rejected
			// with ArgumentOutOfRangeException.
			if (configurationItemRelationshipMap.LoadSpan.Relationship.State == LoadSpanState.Dirty)
			{
				if (configurationItemRelationshipMap.Relationship == null)
					throw new ArgumentNullException("configurationItemRelationshipMap.Relationship", "The parameter cannot be null.");

				if (configurationItemRelationshipMap.Relationship.IsNew)
					throw new ArgumentOutOfRangeException("configurationItemRelationshipMap.Relationship", configurationItemRelationshipMap.Relationship, "The value is not valid.");
			}

			if (configurationItemRelationshipMap.IsNew
				&& configurationItemRelationshipMap.LoadSpan.ParentConfigurationItem.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "ParentConfigurationItem");

			if (configurationItemRelationshipMap.LoadSpan.ParentConfigurationItem.State == LoadSpanState.Dirty)
			{
				if (configurationItemRelationshipMap.ParentConfigurationItem == null)
					throw new ArgumentNullException("configurationItemRelationshipMap.ParentConfigurationItem", "The parameter cannot be null.");

				if (configurationItemRelationshipMap.ParentConfigurationItem.IsNew)
					throw new ArgumentOutOfRangeException("configurationItemRelationshipMap.ParentConfigurationItem", configurationItemRelationshipMap.ParentConfigurationItem, "The value is not valid.");
			}

			if (configurationItemRelationshipMap.IsNew
				&& configurationItemRelationshipMap.LoadSpan.ChildConfigurationItem.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "ChildConfigurationItem");

			if (configurationItemRelationshipMap.LoadSpan.ChildConfigurationItem.State == LoadSpanState.Dirty)
			{
				if (configurationItemRelationshipMap.ChildConfigurationItem == null)
					throw new ArgumentNullException("configurationItemRelationshipMap.ChildConfigurationItem", "The parameter cannot be null.");

				if (configurationItemRelationshipMap.ChildConfigurationItem.IsNew)
					throw new ArgumentOutOfRangeException("configurationItemRelationshipMap.ChildConfigurationItem", configurationItemRelationshipMap.ChildConfigurationItem, "The value is not valid.");
			}

			using (ConfigurationItemRelationshipMapProvider provider = new ConfigurationItemRelationshipMapProvider())
			{
				// IsNew alone picks between Insert and Update.
				if (configurationItemRelationshipMap.IsNew)
					provider.Insert(configurationItemRelationshipMap);
				else
					provider.Update(configurationItemRelationshipMap);
			}

			// Statuses are reset only after the provider call returns, so if Insert or Update
			// throws, the span stays dirty and a later Save writes again.
			UpdateDirtyLoadSpanStatuses(configurationItemRelationshipMap.LoadSpan);
		}

		public static void Delete(ConfigurationItemRelationshipMap configurationItemRelationshipMap)
		{
			// Only the map itself is removed; there is no dirty check, and its relationship and
			// configuration items are not touched.
			ValidateEntity(configurationItemRelationshipMap, "configurationItemRelationshipMap");

			using (ConfigurationItemRelationshipMapProvider provider = new ConfigurationItemRelationshipMapProvider())
			{
				provider.Delete(configurationItemRelationshipMap);
			}
		}
		#endregion
	}
}
