/*
 * Inserts each serial port of a collection under one containing identifier, delegating to a single
 * SerialPortProxyService that is disposed when the loop ends.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Schema.Hardware;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	internal class SerialPortCollectionProxyService : DataProxyService
	{
		public SerialPortCollectionProxyService()
		{
		}
		
		public void Insert(Int32 containingTypeIdentifier, SerialPortCollection collection)
		{
			using (SerialPortProxyService insertAs = new SerialPortProxyService())
			{
				foreach (SerialPort item in collection)
					insertAs.Insert(containingTypeIdentifier, item);
			}
		}
	}
}
