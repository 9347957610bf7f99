namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// Recipients of an asset type's maintenance, warranty and low-unit notices, as flags of the
	/// type's WhoToNotify values (the Owner value of AssetNotificationRecipient).
	/// </summary>
	[System.Flags]
	public enum ToNotify
	{
		/// <summary>The asset's owners.</summary>
		ASSET_OWNER = 1
	}
}
