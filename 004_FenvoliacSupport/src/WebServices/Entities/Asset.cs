/*
 * Web-service asset with a conversion that copies identity, name, tag, serial and type display
 * name from the domain asset. TypeDisplayName starts empty rather than null.
 */
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.cSupport.WebServices.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class Asset : AssetBase
	{
		public static explicit operator Asset(Fenvolia.cSupport.Entities.Asset assetEntity)
		{
			Asset asset = new Asset();
			asset.Identifier = assetEntity.Identifier;
			asset.Name = assetEntity.Name;
			asset.TagNumber = assetEntity.TagNumber;
			asset.SerialNumber = assetEntity.SerialNumber;
 
			asset.TypeDisplayName = assetEntity.TypeDisplayName;

			return asset;
		}

		public string TypeDisplayName = string.Empty;

	}
}
