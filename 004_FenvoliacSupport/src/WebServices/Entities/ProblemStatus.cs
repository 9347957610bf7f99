/*
 * Converts a data-layer problem status into the web-service status with one explicit cast that
 * copies identifier, labels and position as they are.
 */
using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class ProblemStatus : ProblemStatusBase
	{
		#region Operators (1) 

		public static explicit operator ProblemStatus(Fenvolia.cSupport.Entities.ProblemStatus problemStatusEntity)
		{
			ProblemStatus retobj = new ProblemStatus();

			#region Simple Types

			retobj.Identifier = problemStatusEntity.Identifier;
			retobj.Label = problemStatusEntity.Label;
			retobj.Position = problemStatusEntity.Position;
			retobj.EudLabel = problemStatusEntity.EudLabel;
			// The type enum is converted by its numeric value, not by member name.
			retobj.Type = (ProblemStatusTypes)(int)problemStatusEntity.Type;
			#endregion

			return retobj;
		}
		#endregion
	}
}
