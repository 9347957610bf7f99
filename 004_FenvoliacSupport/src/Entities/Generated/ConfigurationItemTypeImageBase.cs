/*
 * Generated base for an image entity with a name, raw image bytes and a default flag. Each of
 * these is loaded through ConfigurationItemTypeImageService.Fill when its load-span part is
 * NotLoaded and the entity is neither new nor loading. Setters record Loaded while loading and
 * Dirty otherwise, and SetLoadSpan can replace the whole span.
 */
using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base entity class for the ConfigurationItemTypeImage data object.
	/// </summary>
	public abstract class ConfigurationItemTypeImageBase : EntityBase
	{
		
		private ConfigurationItemTypeImageLoadSpan loadSpan = null;
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
        public ConfigurationItemTypeImageBase() : this(0)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		public ConfigurationItemTypeImageBase(int identifier) : this(identifier, (ConfigurationItemTypeImageLoadSpan)null)
		{
		}
		
		/// <summary>
		/// Name starts empty rather than null; imageData starts null and isDefault false until they
		/// are loaded or set.
		/// </summary>
		protected string name = string.Empty;
		protected byte[] imageData;
		protected bool isDefault;
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		/// <param name="configurationItemTypeImageLoadSpan">Identifies what data to load.</param>
		public ConfigurationItemTypeImageBase(int identifier, ConfigurationItemTypeImageLoadSpan configurationItemTypeImageLoadSpan) : base(identifier)
		{
			if (configurationItemTypeImageLoadSpan == null)
			{
				loadSpan = new ConfigurationItemTypeImageLoadSpan(false);
			}
			else
			{
				loadSpan = new ConfigurationItemTypeImageLoadSpan(configurationItemTypeImageLoadSpan);
			}
		}
		
		/// <summary>
		/// Gets the <see cref="Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeImageLoadSpan">LoadSpan</see> for this object.
		/// </summary>
		public ConfigurationItemTypeImageLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new ConfigurationItemTypeImageLoadSpan(false);
				}
				return loadSpan;
			}
		}
		
		public virtual string Name
		{
			get
			{
				// Fill runs only when the entity is not new, not mid-load and the Name part is
				// still NotLoaded.
				if (!IsLoading && !IsNew && LoadSpan.Name.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.Name.Load)
					{
						LogLazyLoad();
						loadSpan.Name.Load = true;
					}
					
					
					// The cast throws InvalidCastException if this object is not a
					// ConfigurationItemTypeImage.
					ConfigurationItemTypeImageService.Fill((ConfigurationItemTypeImage)this);
				}
				
				return name;
			}
            set
            {
				VerifyIsEditable();
				
				// Null becomes empty and other values are trimmed before the comparison. Example:
				// "  Disk " is stored as "Disk", and writing "Disk " over a loaded "Disk" does not
				// mark it Dirty.
				string c = value == null ? string.Empty : value.Trim();
				
				if (IsLoading)
				{
					LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Name.State == LoadSpanState.NotLoaded || this.name != c)
				{
					LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}
				
				this.name = c;
			}
		}
		
		public virtual byte[] ImageData
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ImageData.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.ImageData.Load)
					{
						LogLazyLoad();
						loadSpan.ImageData.Load = true;
					}
					
					
					ConfigurationItemTypeImageService.Fill((ConfigurationItemTypeImage)this);
				}
				
				return imageData;
			}
            set
            {
				VerifyIsEditable();
				
				byte[] c = value;
				
				if (IsLoading)
				{
					LoadSpan.ImageData.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ImageData.State == LoadSpanState.NotLoaded || this.imageData != c)
				{
					LoadSpan.ImageData.SetState(LoadSpanState.Dirty);
				}
				
				this.imageData = c;
			}
		}
		
		public virtual bool IsDefault
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IsDefault.State == LoadSpanState.NotLoaded)
				{
					if (!LoadSpan.IsDefault.Load)
					{
						LogLazyLoad();
						loadSpan.IsDefault.Load = true;
					}
					
					
					ConfigurationItemTypeImageService.Fill((ConfigurationItemTypeImage)this);
				}
				
				return isDefault;
			}
            set
            {
				VerifyIsEditable();
				
				bool c = value;
				
				if (IsLoading)
				{
					LoadSpan.IsDefault.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.IsDefault.State == LoadSpanState.NotLoaded || this.isDefault != c)
				{
					LoadSpan.IsDefault.SetState(LoadSpanState.Dirty);
				}
				
				this.isDefault = c;
			}
		}
		
		/// <summary>
		/// Replaces the span object outright; a null span throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ConfigurationItemTypeImageLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// Sets the Readonly property of all child objects.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
