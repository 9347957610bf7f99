/*
 * Abstract field-only base for an impact level with an identifier, a name and an integer position.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class ImpactBase
	{
		public int Identifier;

		public string Name;

		public int Position;
	}
}
