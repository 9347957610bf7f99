#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class Location : LocationBase
	{
		#region Property Metadata

		/// <summary>
		/// Copies the identifier and the name. The entity must not be null, because its members are
		/// read directly.
		/// </summary>
		public static explicit operator Location(Fenvolia.cSupport.Entities.Location locationEntity)
		{
			return new Location
			       	{
			       		Identifier = locationEntity.Identifier,
			       		Name = locationEntity.Name
			       	};
		}

		#endregion
	}
}
