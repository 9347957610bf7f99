/*
 * Abstract field-only base for an urgency level with an integer identifier, a name and an integer
 * position.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class UrgencyBase
	{
		public int Identifier;

		public string Name;

		public int Position;
	}
}
