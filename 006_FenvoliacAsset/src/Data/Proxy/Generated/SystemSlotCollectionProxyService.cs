/*
 * Inserts every system slot of a collection under one containing identifier, reusing a single
 * SystemSlotProxyService that is disposed once the loop ends.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class SystemSlotCollectionProxyService : DataProxyService
	{
		public SystemSlotCollectionProxyService()
		{
		}
		
		public void Insert(Int32 containingTypeIdentifier, SystemSlotCollection collection)
		{
			using (SystemSlotProxyService insertAs = new SystemSlotProxyService())
			{
				foreach (SystemSlot item in collection)
					insertAs.Insert(containingTypeIdentifier, item);
			}
		}
	}
}
