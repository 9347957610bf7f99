/*
 * Abstract field-only base for a problem record. It holds number and custom number, short and long
 * descriptions, root cause, workaround and resolution text, and created, modified and closed
 * dates. It also links to a category, status, source incident and purchase, impact, urgency and
 * attachments.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class ProblemBase
	{
		public int Identifier;

		public string Number;

		public string ShortDescription;

		public string LongDescription;

		public string RootCause;

		public string WorkAround;

		public string Resolution;

		public string CustomNumber;

		public DateTime CreatedDate = DateTime.MinValue;

		public DateTime ModifiedDate = DateTime.MinValue;

		public DateTime ClosedDate = DateTime.MinValue;

		public Category Category;

		public ProblemStatus Status;

		public Incident SourceIncident;

		public Purchase SourcePurchase;

		public Impact Impact;

		public Urgency Urgency;

		/// <summary>
		/// Uses the IncidentPriority enum and starts at its Null member.
		/// </summary>
		public IncidentPriority Priority = IncidentPriority.Null;

		public ProblemAttachmentCollection Attachments;
	}
}
