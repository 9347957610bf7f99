#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// Identifier and name only, the two members the entity's conversion reads back.
	/// </summary>
	public abstract class LocationBase
	{
		public int Identifier;

		public string Name;
	}
}
