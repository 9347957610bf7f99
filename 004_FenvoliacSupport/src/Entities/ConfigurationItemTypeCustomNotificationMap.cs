using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
    /// Entity class for the ConfigurationItemTypeCustomNotificationMap data object.
	/// </summary>
    public class ConfigurationItemTypeCustomNotificationMap : ConfigurationItemTypeCustomNotificationMapBase
	{
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
        public ConfigurationItemTypeCustomNotificationMap() : base(0)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		public ConfigurationItemTypeCustomNotificationMap(int identifier) : base(identifier, new ConfigurationItemTypeCustomNotificationMapLoadSpan(false))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="identifier">The value for the Identifier.</param>
		/// <param name="configurationItemTypeCustomNotificationMapLoadSpan">Identifies what data to load.</param>
        public ConfigurationItemTypeCustomNotificationMap(int identifier, ConfigurationItemTypeCustomNotificationMapLoadSpan configurationItemTypeCustomNotificationMapLoadSpan) : base(identifier, configurationItemTypeCustomNotificationMapLoadSpan)
		{
		}

		/// <summary>
		/// Sets the Readonly property of all child objects.
		/// </summary>
		internal override void SetReadOnly()
		{
			// This class adds no children of its own, so read-only state comes entirely from the
			// base, which also covers the linked type and notification.
			base.SetReadOnly();
		}
	}
}
