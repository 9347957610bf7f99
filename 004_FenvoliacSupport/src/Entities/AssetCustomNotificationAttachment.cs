using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// This class leverages the generated AssetCustomNotificationAttachmentBase and provides a
	/// location for adding custom methods, properties, etc.
	/// This class may be regenerated and code should NOT be added.
	/// </summary>
	public partial class AssetCustomNotificationAttachment : Generated.AssetCustomNotificationAttachmentBase
	{
		#region constructors
		/// <summary>
		/// Runs the base chain with identifier 0 and no span, which ends in a span built with
		/// false.
		/// </summary>
		public AssetCustomNotificationAttachment()
			:base() {}
		
		/// <summary>
		/// Passes a span built with false directly; the result equals the base path that receives a
		/// null span.
		/// </summary>
		public AssetCustomNotificationAttachment(int identifier)
			:base(identifier, new AssetCustomNotificationAttachmentLoadSpan(false)) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetCustomNotificationAttachment"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="assetCustomNotificationAttachmentLoadSpan">A <see cref="AssetCustomNotificationAttachmentLoadSpan"/> that specifies the properties to load.</param>
		public AssetCustomNotificationAttachment(int identifier, AssetCustomNotificationAttachmentLoadSpan assetCustomNotificationAttachmentLoadSpan)
			: base(identifier, assetCustomNotificationAttachmentLoadSpan) {}
		#endregion
		#region SetReadOnly
		/// <summary>
		/// Sets this entity ReadOnly.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Only delegates to the base override; no attachment field needs extra handling when
			// the entity becomes read-only.
			base.SetReadOnly();
			
		}
		#endregion
	}
} //end of root namespace declaration
