using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// This class leverages the generated AssetCustomNotificationBase and provides a
	/// location for adding custom methods, properties, etc.
	/// This class may be regenerated and code should NOT be added.
	/// </summary>
	public partial class AssetCustomNotification : Generated.AssetCustomNotificationBase, IAttachmentContainer
	{
		#region constructors
		/// <summary>
		/// Usable wherever an IAttachmentContainer is expected. Through the base chain this
		/// constructor gets identifier 0 and a span built with false.
		/// </summary>
		public AssetCustomNotification()
			:base() {}
		
		/// <summary>
		/// Passes a span built with false directly, matching the result of the base path for a null
		/// span.
		/// </summary>
		public AssetCustomNotification(int identifier)
			:base(identifier, new AssetCustomNotificationLoadSpan(false)) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetCustomNotification"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="assetCustomNotificationLoadSpan">A <see cref="AssetCustomNotificationLoadSpan"/> that specifies the properties to load.</param>
		public AssetCustomNotification(int identifier, AssetCustomNotificationLoadSpan assetCustomNotificationLoadSpan)
			: base(identifier, assetCustomNotificationLoadSpan) {}
		#endregion
		#region SetReadOnly
		/// <summary>
		/// Sets this entity ReadOnly.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Only delegates to the base override; no field of the notification needs extra
			// handling.
			base.SetReadOnly();
			
		}
		#endregion
	}
} //end of root namespace declaration
