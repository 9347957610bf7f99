/*
 * Abstract field-only base for an incident. It holds the identifier, number, custom number, issue
 * description and creation date, the linked customer and company, the status, and a priority
 * starting at IncidentPriority.Null.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class IncidentBase
	{
		public int Identifier;

		public string Number;

		public string IssueDescription;

		public string CustomNumber;

		public DateTime CreatedDate = DateTime.MinValue;

		public Customer Customer;

		public Company Company;

		public IncidentStatus Status;

		public IncidentPriority Priority = IncidentPriority.Null;
	}
}
