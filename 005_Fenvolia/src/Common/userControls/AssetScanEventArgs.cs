/*
 * Declares the handler signature for asset scan selection events, which pass an
 * AssetScanSelectEventArgs.
 */
namespace Fenvolia.Common.userControls
{
	public delegate void AssetScanSelectHandler(object sender,AssetScanSelectEventArgs e);

}
