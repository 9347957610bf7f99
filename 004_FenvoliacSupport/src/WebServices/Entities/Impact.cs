/*
 * Converts a domain impact entity into the web service Impact through an explicit cast, copying
 * identifier, name and position one-to-one with no checks. A null entity throws on the first
 * property read.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class Impact : ImpactBase
	{
		#region Property Metadata

		public static explicit operator Impact(Fenvolia.cSupport.Entities.Impact impactEntity)
		{
			return new Impact
			       	{
			       		Identifier = impactEntity.Identifier,
			       		Name = impactEntity.Name,
			       		Position = impactEntity.Position
			       	};
		}

		#endregion
	}
}
