/*
 * Converts a domain group entity into the web service Group through an explicit cast. The
 * identifier is always copied, and Name is copied only when the entity's load span marks it.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class Group : GroupBase
	{
		#region Property Metadata

		public static explicit operator Group(Fenvolia.cSupport.Entities.Group groupEntity)
		{
			Group group = new Group();
			group.Identifier = groupEntity.Identifier;

			// If Load is false and State is zero, Name stays null.
			if (groupEntity.LoadSpan.Name.Load || groupEntity.LoadSpan.Name.State != 0)
			{
				group.Name = groupEntity.Name;
			}	

			return group;
		}

		#endregion
	}
}
