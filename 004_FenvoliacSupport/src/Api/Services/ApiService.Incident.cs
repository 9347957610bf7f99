/*
 * Exposes incident approval actions and incident load-span building on the API service. The four
 * approval methods reduce the caller's API entities to their identifiers and forward them to
 * IncidentService, so only the identifiers reach that service. BuildIncidentLoadSpan turns a list
 * of property names into Load flags on an IncidentLoadSpan. Plain names set flags through
 * LoadIncidentProperty. Dotted names such as "Customer.Name" are grouped by their first segment
 * and handed to the builder for that related entity's span. The top-level flags are set first and
 * the nested spans afterwards, and each nested builder receives the sub-span the incident span
 * already holds.
 */
namespace Fenvolia.cSupport.Api.Services
{
	using System;
	using System.Collections.Generic;
	using Entities = Fenvolia.cSupport.Api.Entities;
	using SupportEntities =Fenvolia.cSupport.Entities;
	using DataSupport=Fenvolia.cSupport.Data.Proxy;

	public partial class ApiService
	{
		/// <summary>
		/// Approves the incident approval.
		/// </summary>
		/// <param name="approver">The approver.</param>
		public void ApproveIncidentApproval(Entities.Incident incident, Entities.SupportRepresentative approver, string comment)
		{
			// A new core Incident and SupportRepresentative are built from the identifiers alone,
			// so no other values set on the API objects are passed on. Both incident and approver
			// must be non-null, or the Identifier reads throw. The third argument is passed as
			// null here.
			Fenvolia.cSupport.Services.IncidentService.ApproveApproval(new SupportEntities.Incident(incident.Identifier)
														, new Fenvolia.cSupport.Entities.SupportRepresentative(approver.Identifier)
														, null, comment);
		}

		/// <summary>
		/// Declines the incident approval.
		/// </summary>
		/// <param name="approver">The approver.</param>
		public void DeclineIncidentApproval(Entities.Incident incident, Entities.SupportRepresentative approver, string comment)
		{
			// Same shape as approval: only the two identifiers are forwarded, with null for the
			// third argument and the comment last.
			Fenvolia.cSupport.Services.IncidentService.DeclineApproval(new SupportEntities.Incident(incident.Identifier)
														, new Fenvolia.cSupport.Entities.SupportRepresentative(approver.Identifier)
														, null
														, comment);
		}

		/// <summary>
		/// Comments the incident approval.
		/// </summary>
		/// <param name="approver">The approver.</param>
		public void CommentOnIncidentApproval(Entities.Incident incident, Entities.SupportRepresentative approver, string comment)
		{
			// Unlike approve and decline, CommentOnApproval takes just the incident, the
			// representative and the comment, with no third argument.
			Fenvolia.cSupport.Services.IncidentService.CommentOnApproval(new SupportEntities.Incident(incident.Identifier)
														, new SupportEntities.SupportRepresentative(approver.Identifier)
														, comment);
		}

		/// <summary>
		/// Cancels the incident approval.
		/// </summary>
		/// <param name="approver">The approver.</param>
		public void CancelIncidentApproval(Entities.Incident incident, Entities.SupportRepresentative approver, string comment)
		{
			// Cancelling also forwards only the two identifiers and the comment.
			Fenvolia.cSupport.Services.IncidentService.CancelApproval(new SupportEntities.Incident(incident.Identifier)
														, new SupportEntities.SupportRepresentative(approver.Identifier)
														, comment);
		}

		
		/// <summary>
		/// Fills the given span in place rather than returning a new one. propertiesToLoad must be
		/// non-null, and an empty list leaves every flag untouched. Names are matched exactly and
		/// case-sensitively, and unknown names are skipped without error.
		/// </summary>
		public void BuildIncidentLoadSpan(SupportEntities.LoadSpans.IncidentLoadSpan loadspan,
			List<string> propertiesToLoad)
		{
			// "ALL" replaces the per-name pass with the fixed set of top-level names below, so
			// other plain names in the list add nothing. Dotted names are still picked up by the
			// prefix loop further down. For example, ["ALL", "Status.Label"] sets every top-level
			// flag and also the Label flag on the status sub-span.
			if (propertiesToLoad.Contains("ALL"))
			{
				LoadIncidentProperty(loadspan, "ClosedDate");
				LoadIncidentProperty(loadspan, "CreatedDate");
				LoadIncidentProperty(loadspan, "FollowupDate");
				LoadIncidentProperty(loadspan, "ModifiedDate");
				LoadIncidentProperty(loadspan, "Number");
				LoadIncidentProperty(loadspan, "CustomNumber");
				LoadIncidentProperty(loadspan, "IssueDescription");
				// IssueDescriptionTruncated has no flag of its own; LoadIncidentProperty maps it
				// to the IssueDescription flag, so this line repeats the one above.
				LoadIncidentProperty(loadspan, "IssueDescriptionTruncated");
				LoadIncidentProperty(loadspan, "IssueResolution");
				LoadIncidentProperty(loadspan, "ShortDescription");
				LoadIncidentProperty(loadspan, "Priority");
				LoadIncidentProperty(loadspan, "Source");
				LoadIncidentProperty(loadspan, "Assignee");
				LoadIncidentProperty(loadspan, "PreviousAssignee");
				LoadIncidentProperty(loadspan, "Author");
				LoadIncidentProperty(loadspan, "ModifiedBy");
				LoadIncidentProperty(loadspan, "ClosedBy");
				LoadIncidentProperty(loadspan, "Customer");
				LoadIncidentProperty(loadspan, "Company");
				LoadIncidentProperty(loadspan, "Category");
				LoadIncidentProperty(loadspan, "Group");
				LoadIncidentProperty(loadspan, "Status");
				LoadIncidentProperty(loadspan, "CurrentAcknowledgment");
				LoadIncidentProperty(loadspan, "StaticEffectiveSla");
				LoadIncidentProperty(loadspan, "Impact");
				LoadIncidentProperty(loadspan, "Urgency");
				LoadIncidentProperty(loadspan, "IsPendingApproval");
				LoadIncidentProperty(loadspan, "CustomFields");
			}
			else
			{
				// Each entry goes through the switch as it is. A dotted entry such as
				// "Assignee.Name" matches no case there, so it does not by itself set the Assignee
				// flag on the incident span.
				foreach (string propertyToLoad in propertiesToLoad)
				{
					LoadIncidentProperty(loadspan, propertyToLoad);
				}
			}


			// There is one list per related entity that has its own span builder. Company, the
			// dates and the other scalar names have no list, so dotted names under them are
			// dropped.
			List<string> assigneeProperties = new List<string>();
			List<string> previousassigneeProperties = new List<string>();
			List<string> authorProperties = new List<string>();
			List<string> modifiedbyProperties = new List<string>();
			List<string> closedbyProperties = new List<string>();
			List<string> customerProperties = new List<string>();
			List<string> categoryProperties = new List<string>();
			List<string> groupProperties = new List<string>();
			List<string> statusProperties = new List<string>();
			List<string> currentacknowledgmentProperties = new List<string>();
			List<string> staticeffectiveslaProperties = new List<string>();
			List<string> impactProperties = new List<string>();
			List<string> urgencyProperties = new List<string>();
			List<string> customfieldsProperties = new List<string>();
            

			foreach (string propertyToLoad in propertiesToLoad)
			{
				if (propertyToLoad.StartsWith("Assignee."))
				{
					// The text after the first dot is kept, so "Assignee.Name" adds "Name" and
					// "Assignee.Group.Name" adds "Group.Name" to the assignee list. The prefixes
					// include the trailing dot, so a plain "Assignee" entry lands in no list. No
					// prefix begins another, so each entry matches at most one.
					assigneeProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
                }
                if (propertyToLoad.StartsWith("PreviousAssignee."))
				{
					previousassigneeProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("Author."))
				{
					authorProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("ModifiedBy."))
				{
					modifiedbyProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("ClosedBy."))
				{
					closedbyProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("Customer."))
				{
					customerProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("Category."))
				{
					categoryProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("Group."))
				{
					groupProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("Status."))
				{
					statusProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("CurrentAcknowledgment."))
				{
					currentacknowledgmentProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("StaticEffectiveSla."))
				{
					staticeffectiveslaProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("Impact."))
				{
					impactProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("Urgency."))
				{
					urgencyProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
				if (propertyToLoad.StartsWith("CustomFields."))
				{
					customfieldsProperties.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
			}

			// A nested builder runs only when at least one sub-property was requested for it. Each
			// builder receives the sub-span the incident span already owns, so its flags are set
			// on that object. The five representative fields all share
			// BuildSupportRepresentativeLoadSpan.
			if (assigneeProperties.Count > 0)
			{
				BuildSupportRepresentativeLoadSpan(loadspan.Assignee, assigneeProperties);
			}
			if (previousassigneeProperties.Count > 0)
			{
				BuildSupportRepresentativeLoadSpan(loadspan.PreviousAssignee, previousassigneeProperties);
			}
			if (authorProperties.Count > 0)
			{
				BuildSupportRepresentativeLoadSpan(loadspan.Author, authorProperties);
			}
			if (modifiedbyProperties.Count > 0)
			{
				BuildSupportRepresentativeLoadSpan(loadspan.ModifiedBy, modifiedbyProperties);
			}
			if (closedbyProperties.Count > 0)
			{
				BuildSupportRepresentativeLoadSpan(loadspan.ClosedBy, closedbyProperties);
			}
			if (customerProperties.Count > 0)
			{
				BuildCustomerLoadSpan(loadspan.Customer, customerProperties);
			}
			if (categoryProperties.Count > 0)
			{
				BuildCategoryLoadSpan(loadspan.Category, categoryProperties);
			}
			if (groupProperties.Count > 0)
			{
				BuildGroupLoadSpan(loadspan.Group, groupProperties);
			}
			if (statusProperties.Count > 0)
			{
				BuildIncidentStatusLoadSpan(loadspan.Status, statusProperties);
			}
			if (currentacknowledgmentProperties.Count > 0)
			{
				BuildAcknowledgmentLoadSpan(loadspan.CurrentAcknowledgment, currentacknowledgmentProperties);
			}
			if (staticeffectiveslaProperties.Count > 0)
			{
				BuildServiceLevelAgreementLoadSpan(loadspan.StaticEffectiveSla, staticeffectiveslaProperties);
			}
			if (impactProperties.Count > 0)
			{
				BuildImpactLoadSpan(loadspan.Impact, impactProperties);
			}
			if (urgencyProperties.Count > 0)
			{
				BuildUrgencyLoadSpan(loadspan.Urgency, urgencyProperties);
			}
			if (customfieldsProperties.Count > 0)
			{
				BuildCustomFieldValueLoadSpan(loadspan.CustomFields, customfieldsProperties);
            }

        }
        /// <summary>
        /// Maps one name to one Load flag on the incident span. Setting a flag twice has no further
        /// effect, so duplicate names are harmless. A name without a case falls through the switch
        /// with no effect.
        /// </summary>
        private void LoadIncidentProperty(SupportEntities.LoadSpans.IncidentLoadSpan loadspan, string propertyToLoad)
		{
			switch (propertyToLoad)
			{
				case "ClosedDate": loadspan.ClosedDate.Load = true;
					break;
				case "CreatedDate": loadspan.CreatedDate.Load = true;
					break;
				case "FollowupDate": loadspan.FollowupDate.Load = true;
					break;
				case "ModifiedDate": loadspan.ModifiedDate.Load = true;
					break;
				case "Number": loadspan.Number.Load = true;
					break;
				case "CustomNumber": loadspan.CustomNumber.Load = true;
					break;
				case "IssueDescription":
				// Both names set the same IssueDescription flag.
				case "IssueDescriptionTruncated": loadspan.IssueDescription.Load = true;
					break;
				case "IssueResolution": loadspan.IssueResolution.Load = true;
					break;
				case "ShortDescription": loadspan.ShortDescription.Load = true;
					break;
				case "Priority": loadspan.Priority.Load = true;
					break;
				case "Source": loadspan.Source.Load = true;
					break;
				case "Assignee": loadspan.Assignee.Load = true;
					break;
				case "PreviousAssignee": loadspan.PreviousAssignee.Load = true;
					break;
				case "Author": loadspan.Author.Load = true;
					break;
				case "ModifiedBy": loadspan.ModifiedBy.Load = true;
					break;
				case "ClosedBy": loadspan.ClosedBy.Load = true;
					break;
				case "Customer": loadspan.Customer.Load = true;
					break;
				case "Company": loadspan.Company.Load = true;
					break;
				case "Category": loadspan.Category.Load = true;
					break;
				case "Group": loadspan.Group.Load = true;
					break;
				case "Status": loadspan.Status.Load = true;
					break;
				case "CurrentAcknowledgment": loadspan.CurrentAcknowledgment.Load = true;
					break;
				case "StaticEffectiveSla": loadspan.StaticEffectiveSla.Load = true;
					break;
				case "Impact": loadspan.Impact.Load = true;
					break;
				case "Urgency": loadspan.Urgency.Load = true;
					break;
				case "IsPendingApproval": loadspan.IsPendingApproval.Load = true;
					break;
				case "CustomFields": loadspan.CustomFields.Load = true;
					break;
			}
		}
	}
}
