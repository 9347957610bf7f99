using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using System;

namespace Fenvolia.cSupport.Entities {

	/// <summary>
	/// Custom entity
	/// </summary>
	public class ConfigurationItemNotification : ConfigurationItemNotificationBase {
		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemNotification"/> class.
		/// </summary>
		public ConfigurationItemNotification() : base(0) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemNotification"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		public ConfigurationItemNotification(Int32 identifier) : base(identifier, new ConfigurationItemNotificationLoadSpan(false)) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationItemNotification"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="configurationItemNotificationLoadSpan">The load span.</param>
		public ConfigurationItemNotification(Int32 identifier, ConfigurationItemNotificationLoadSpan configurationItemNotificationLoadSpan) : base(identifier, configurationItemNotificationLoadSpan) { }


		#endregion

		#region METHODS

		/// <summary>
		/// This operation sets the entity in a read only state.  This means that the entity's properties and properties
		/// of any entity's that it contains cannot be modified.
		/// </summary>
		internal override void SetReadOnly() {
			// Adds nothing to the base, which already locks any nested item, support rep and
			// previous status. The base getters cast to this class before calling Fill, so this is
			// the type to instantiate.
			base.SetReadOnly();
		}

		#endregion
	}
}
