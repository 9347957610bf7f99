/*
 * Inserts each video controller of a collection under one containing identifier, through a single
 * VideoControllerProxyService disposed after the loop.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class VideoControllerCollectionProxyService : DataProxyService
	{
		public VideoControllerCollectionProxyService()
		{
		}
		
		public void Insert(Int32 containingTypeIdentifier, VideoControllerCollection collection)
		{
			using (VideoControllerProxyService insertAs = new VideoControllerProxyService())
			{
				foreach (VideoController item in collection)
					insertAs.Insert(containingTypeIdentifier, item);
			}
		}
	}
}
