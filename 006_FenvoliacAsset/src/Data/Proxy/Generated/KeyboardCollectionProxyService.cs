using System;

using Fenvolia.Data.Access;
using Schema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
    /// <summary>
    /// The KeyboardCollectionProxyService class provides services for data access
    /// operations over the KEYBOARD table.
    /// </summary>
    internal class KeyboardCollectionProxyService : DataProxyService
    {
        public KeyboardCollectionProxyService()
            : base()
            {
            }

        /// <summary>
        /// Insert a collection of Keyboard.
        /// </summary>
        /// /// <param name="containingTypeIdentifier">
        ///   The containing type identifier
        /// </param>
        /// <param name="collection">
        ///   The type instance collection to insert.
        /// </param>
        public void Insert(Int32 containingTypeIdentifier, Schema.Hardware.KeyboardCollection collection)
        {
			// One keyboard proxy serves every item and is disposed when the loop ends, even if an
			// item throws.
			using (KeyboardProxyService proxyService = new KeyboardProxyService())
			{
				// An empty collection makes no database calls.
				foreach (Schema.Hardware.Keyboard collectionType in collection)
				{
					// Each returned row id is ignored, so a failed keyboard does not stop the
					// rest.
					proxyService.Insert(containingTypeIdentifier, collectionType);
				}
			}

        }
    }
}
