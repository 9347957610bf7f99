#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// The text of a knowledge entry as the end-user desktop shows it. Category stays null for an
	/// entry open to every group.
	/// </summary>
	public abstract class KnowledgeEntryBase
	{
		public int Identifier;

		public string Number;

		public string Problem;

		public string Resolution;

		public string Cause;

		public string ErrorMessage;

		public string SolutionSteps;

		public Category Category;
	}
}
