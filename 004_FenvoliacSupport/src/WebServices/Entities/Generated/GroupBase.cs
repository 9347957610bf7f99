/*
 * Abstract field-only base for a group, holding an integer identifier and a name.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class GroupBase
	{
		public int Identifier;

		public string Name;
	}
}
