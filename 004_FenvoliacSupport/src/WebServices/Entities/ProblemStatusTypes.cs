using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.ProblemStatusTypes; ProblemStatus casts through int.
	/// </summary>
	public enum ProblemStatusTypes
	{
		None = 0,
		Open = 1,
		Closed = 2
	}
}
