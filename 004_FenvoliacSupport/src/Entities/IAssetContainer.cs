using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface for an entity that contains zero or more assets.
	/// </summary>
	public interface IAssetContainer
	{
		#region Properties
		/// <summary>
		/// Gets a value indicating the ID of this container.
		/// </summary>
		int Identifier { get;}
		/// <summary>
		/// Gets the assets that are to be associated with the container.
		/// </summary>
		AssetCollection Assets {get;}
		/// <summary>
		/// Gets a delimited string of asset guids from the assets to reverse collection.
		/// </summary>
		string AssetsToReverse {get;}
		#endregion
	}
}
