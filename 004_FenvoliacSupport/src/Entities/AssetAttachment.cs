using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// This class leverages the generated AssetAttachmentBase and provides a
	/// location for adding custom methods, properties, etc.
	/// This class may be regenerated and code should NOT be added.
	/// </summary>
	public partial class AssetAttachment : Generated.AssetAttachmentBase
	{
		#region constructors
		/// <summary>
		/// Runs the base chain with identifier 0 and no span, which ends in a span built with
		/// false.
		/// </summary>
		public AssetAttachment()
			:base() {}
		
		/// <summary>
		/// Passes a span built with false directly, giving the same result as the base path that
		/// receives a null span.
		/// </summary>
		public AssetAttachment(int identifier)
			:base(identifier, new AssetAttachmentLoadSpan(false)) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetAttachment"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="assetAttachmentLoadSpan">A <see cref="AssetAttachmentLoadSpan"/> that specifies the properties to load.</param>
		public AssetAttachment(int identifier, AssetAttachmentLoadSpan assetAttachmentLoadSpan)
			: base(identifier, assetAttachmentLoadSpan) {}
		#endregion
		#region SetReadOnly
		/// <summary>
		/// Sets this entity ReadOnly.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Only delegates to the base override; no field here needs extra handling.
			base.SetReadOnly();
			
		}
		#endregion
	}
} //end of root namespace declaration
