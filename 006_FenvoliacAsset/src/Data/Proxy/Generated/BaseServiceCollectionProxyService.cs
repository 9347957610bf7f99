using Fenvolia.Data.Access;
using cNetSchema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	/// <summary>
	/// This class represents a Proxy class for the BASE_SERVICE_COLLECTION table in ASP_ASSET database.
	/// </summary>
	internal class BaseServiceCollectionProxyService :
		DataProxyService
	{
		#region constructor(s)

		public BaseServiceCollectionProxyService()
			: base()
		{ }

		#endregion

		#region command execution methods

		/// <summary>
		/// Insert a set of items (rows) into the table
		/// </summary>
		public void Insert(int containingTypeIdentifier, cNetSchema.Software.BaseServiceCollection collection)
		{
			// One proxy writes every row. Insert catches its own exceptions and its result is
			// discarded, so one failed service never stops the rest.
			using (var bases = new BaseServiceProxyService())
				foreach (cNetSchema.Software.BaseService baseService in collection)
					bases.Insert(containingTypeIdentifier, baseService);
		}

		#endregion
	}
}
