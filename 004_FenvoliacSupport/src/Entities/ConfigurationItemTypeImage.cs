using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
    /// Entity class for the ConfigurationItemTypeImage data object.
	/// </summary>
    public class ConfigurationItemTypeImage : ConfigurationItemTypeImageBase
	{
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
        public ConfigurationItemTypeImage() : base(0)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		public ConfigurationItemTypeImage(int identifier) : base(identifier, new ConfigurationItemTypeImageLoadSpan(false))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		/// <param name="configurationItemTypeImageLoadSpan">Identifies what data to load.</param>
        public ConfigurationItemTypeImage(int identifier, ConfigurationItemTypeImageLoadSpan configurationItemTypeImageLoadSpan) : base(identifier, configurationItemTypeImageLoadSpan)
		{
		}

		/// <summary>
		/// Sets the Readonly property of all child objects.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Forwards to the base; this class adds no children, so the image alone becomes
			// read-only.
			base.SetReadOnly();
		}
	}
}
