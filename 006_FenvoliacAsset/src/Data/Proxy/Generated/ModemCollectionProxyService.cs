using System;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The ModemCollectionProxyService class provides services for data access
    /// operations over the MODEM table.
    /// </summary>
    internal class ModemCollectionProxyService : DataProxyService
    {
        public ModemCollectionProxyService()
            : base()
            {
            }

        /// <summary>
        /// Insert a collection of Modem.
        /// </summary>
        /// /// <param name="containingTypeIdentifier">
        ///   The containing type identifier
        /// </param>
        /// <param name="collection">
        ///   The type instance collection to insert.
        /// </param>
        public void Insert(Int32 containingTypeIdentifier, Schema.Hardware.ModemCollection collection)
        {
			// One modem proxy handles the whole collection and is disposed after the last item.
			using (ModemProxyService proxyService = new ModemProxyService())
			{
				foreach (Schema.Hardware.Modem collectionType in collection)
				{
					// The id returned for each modem is ignored; a failure does not stop the loop,
					// and an empty collection writes nothing.
					proxyService.Insert(containingTypeIdentifier, collectionType);
				}
			}

        }
    }
}
