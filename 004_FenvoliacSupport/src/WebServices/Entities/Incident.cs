/*
 * Converts a domain incident entity into the web service Incident. Beyond the identifier, each
 * value is copied only when the entity's load span shows Load set or a nonzero State, so fields
 * that fail the check keep their defaults. The status is flattened into a display label and the
 * customer into a name, and the company goes through its own explicit cast.
 */
#region

using System;
using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Generated;
using Fenvolia.cSupport.WebServices.Entities.Collections;


#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class Incident : IncidentBase
	{
		private string _header;
		private string _footer;

		/// <summary>
		/// Set only by the conversion below; no base field backs it.
		/// </summary>
		public string StatusLabel { get; set; }

		/// <summary>
		/// Don't use. Use IssueDescription instead
		/// </summary>
		public string Info
		{
			get { return IssueDescription; }
			// Writes are discarded, and reads always return IssueDescription.
			set { }
		}

		public string Header
		{
			get { return _header; }
			set { _header = value; }
		}

		public string Footer
		{
			get { return _footer; }
			set { _footer = value; }
		}

		public string CustomerName = string.Empty;

		#region Property Metadata

		public static explicit operator Incident(Fenvolia.cSupport.Entities.Incident incidentEntity)
		{
			Incident incident = new Incident();
			incident.Identifier = incidentEntity.Identifier;

			if (incidentEntity.LoadSpan.CreatedDate.Load || incidentEntity.LoadSpan.CreatedDate.State != 0)
			{
				incident.CreatedDate = incidentEntity.CreatedDate;
			}
			if (incidentEntity.LoadSpan.Number.Load || incidentEntity.LoadSpan.Number.State != 0)
			{
				incident.Number = incidentEntity.Number;
			}
			if (incidentEntity.LoadSpan.CustomNumber.Load || incidentEntity.LoadSpan.CustomNumber.State != 0)
			{
				incident.CustomNumber = incidentEntity.CustomNumber;
			}
			if (incidentEntity.LoadSpan.IssueDescription.Load || incidentEntity.LoadSpan.IssueDescription.State != 0)
			{
				incident.IssueDescription = Fenvolia.Web.HtmlUtility.RemoveInvalidHexValues(incidentEntity.IssueDescription);
			}
			if (incidentEntity.LoadSpan.Priority.Load || incidentEntity.LoadSpan.Priority.State != 0)
			{
				incident.Priority = (IncidentPriority) (int)incidentEntity.Priority;
			}
			if (incidentEntity.LoadSpan.Status.LabelOnEud.Load || incidentEntity.LoadSpan.Status.LabelOnEud.State != 0)
			{
				if (incidentEntity.Status.IsNew == false)
				{
					// StatusLabel is set only for a loaded status that is not new. LabelOnEud wins
					// unless it is blank after trimming: "  " yields Status.Label, while "Open"
					// yields "Open".
					incident.StatusLabel = incidentEntity.Status.LabelOnEud.Trim().Length == 0
											? incidentEntity.Status.Label
											: incidentEntity.Status.LabelOnEud;
				}
			}
			// Load alone is enough here, and the IsNew test applies only on the State path.
			if (incidentEntity.LoadSpan.Customer.DisplayName.Load || (incidentEntity.LoadSpan.Customer.DisplayName.State != 0 && incidentEntity.Customer.IsNew == false))
			{
				incident.CustomerName = incidentEntity.Customer.DisplayName;
			}
			// Company ignores the Load flag; it needs a nonzero State and an existing company, or
			// it stays null. The Customer and Status fields from IncidentBase are never set by
			// this operator.
			if (incidentEntity.LoadSpan.Company.State != 0)
			{
				if (incidentEntity.Company.IsNew == false)
				{
					incident.Company = (Company) incidentEntity.Company;
				}
			}
			return incident;
		}

		#endregion
	}
}
