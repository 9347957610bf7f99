/*
 * Concrete web service problem type that adds nothing to ProblemBase and defines no conversion
 * from a domain entity.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class Problem : ProblemBase
	{
	}
}
