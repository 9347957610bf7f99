/*
 * Builds a web-service ConfigurationItem from a core entity by copying its identifier, name and
 * description. It attaches the converted type only when that type was loaded and is not a new,
 * unsaved entity.
 */
using System;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using GE = Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// ConfigurationItem structure
	/// </summary>
	public class ConfigurationItem : ConfigurationItemBase
	{
		public static explicit operator ConfigurationItem(GE.ConfigurationItem configurationItemEntity)
		{
			// Simple Properties
			ConfigurationItem configurationItem = new ConfigurationItem();
			configurationItem.Identifier = configurationItemEntity.Identifier;
			configurationItem.Name = configurationItemEntity.Name;
			configurationItem.Description = configurationItemEntity.Description;

			// Both checks must pass, otherwise Type stays null. A loaded type whose IsNew is true
			// is treated as absent.
			if (configurationItemEntity.LoadSpan.Type.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
				!configurationItemEntity.Type.IsNew)
				configurationItem.Type = (ConfigurationItemType)configurationItemEntity.Type;

			return configurationItem;
		}
	}
}
