/*
 * Fields for web-service asset types: identifier and type text.
 */
using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class AssetTypeBase
	{
		public int Identifier;
		public string Type;
	}
}
