using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cAsset.Data.Proxy;

namespace Fenvolia.cAsset.Framework.Scanners
{
	/// <summary>
	/// Writes scan results into the database.
	/// </summary>
	public class ScanWriter
	{
		public ScanWriter()
		{
		}
		
		/// <summary>
		/// Writes the scan object into the database.
		/// </summary>
		/// <param name="o"></param>
		public static void Write(object o)
		{
			// Anything other than a non-null Asset is ignored. Each call opens and disposes its
			// own proxy, so concurrent writers share none.
			if(o != null && o is Asset)
			{
				Asset scanResults = (Asset)o;

				using(InventoryScanProxyService proxy = new InventoryScanProxyService())
				{
					proxy.Insert(scanResults);
				}//using
			}//if
		}//method
	}//class ScanWriter
}//namespace
