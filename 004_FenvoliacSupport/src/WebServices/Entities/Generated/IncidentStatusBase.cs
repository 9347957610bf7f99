#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// Same shape as ProblemStatusBase, with the end-user label named LabelOnEud as on the entity.
	/// </summary>
	public abstract class IncidentStatusBase
	{
		public int Identifier;

		public string Label;

		public string LabelOnEud;

		public int Position;

		/// <summary>
		/// Type has no initializer, so it starts at None.
		/// </summary>
		public IncidentStatusTypes Type;
	}
}
