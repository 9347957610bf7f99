using Fenvolia.Data.Access;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	/// <summary>
	/// This class represents a Proxy class for the ASSET_TYPE_COLLECTION table in ASP_ASSET database.
	/// </summary>
	internal class AssetTypeProxyService :
		EnumProxyServiceBase
	{
		#region constructor(s)

		public AssetTypeProxyService()
			: base()
		{ }

		#endregion

		#region command execution methods

		/// <summary>
		/// Insert a single item (row) into the table
		/// </summary>
		public void Insert(int parentIdentifier, Facade.Schema.AssetType enumValue)
		{
			// The asset identifier fills both the parent argument and the last argument of the
			// INSERT_ASSET_TYPE call.
			base.Insert(
				parentIdentifier,
				enumValue,
				typeof(Facade.Schema.AssetType),
				"ASSET",
				"INSERT_ASSET_TYPE",
				parentIdentifier);
		}

		#endregion
	}
}
