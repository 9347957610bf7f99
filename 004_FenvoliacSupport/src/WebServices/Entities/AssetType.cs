/*
 * Web-service asset type whose explicit conversion copies only the identifier and type text from
 * the domain asset type.
 */
using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web service representation of an asset type.
	/// </summary>
	public class AssetType : Generated.AssetTypeBase
	{
		#region Static Methods

		public static explicit operator AssetType(Fenvolia.cSupport.Entities.AssetType assetTypeEntity)
		{
			AssetType assetType = new AssetType();
			assetType.Identifier = assetTypeEntity.Identifier;
			assetType.Type = assetTypeEntity.Type;

			return assetType;
		}

		#endregion Static Methods
	}
}
