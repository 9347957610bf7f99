/*
 * Inserts each software title of a collection under one containing identifier, using one
 * SoftwareTitleProxyService that is disposed after the loop.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Software;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class SoftwareTitleCollectionProxyService : DataProxyService
	{
		public SoftwareTitleCollectionProxyService()
		{
		}
		
		public void Insert(Int32 containingTypeIdentifier, SoftwareTitleCollection collection)
		{
			using (SoftwareTitleProxyService insertAs = new SoftwareTitleProxyService())
			{
				foreach (SoftwareTitle item in collection)
					insertAs.Insert(containingTypeIdentifier, item);
			}
		}
	}
}
