/*
 * Plain public fields shared by web-service assets; unset ones default to zero or null.
 */
namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class AssetBase
	{
		public int Identifier;
		public string Name;
		public string TagNumber;
		public string SerialNumber;
	}
}
