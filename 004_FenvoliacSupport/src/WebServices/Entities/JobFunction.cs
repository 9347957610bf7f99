/*
 * Converts a domain job function entity into the web service JobFunction through an explicit cast,
 * copying only the identifier and name, with no checks; a null entity throws on the first read.
 */
#region

using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class JobFunction : JobFunctionBase
	{
		#region Property Metadata

		public static explicit operator JobFunction(Fenvolia.cSupport.Entities.JobFunction jobFunctionEntity)
		{
			return new JobFunction
			       	{
			       		Identifier = jobFunctionEntity.Identifier,
			       		Name = jobFunctionEntity.Name
			       	};
		}

		#endregion
	}
}
