/*
 * Lazily loads the change record shown by the change page and keeps it in a private cached field
 * for the rest of the request. The getter first blocks access when change management is turned off
 * globally. It then builds one load span that names every related record and field the page reads,
 * and fetches or creates the change through that span. On postbacks the change to load comes from
 * the hidden identifier field, and on the first request it comes from the ID query string. The
 * resolved identifier is written back to the hidden field, and any failure is published and ends
 * in a redirect to an error page.
 */
using System;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
	public partial class ChangePage : LicensedPageBase
	{
		/// <summary>
		/// Callers may read this property many times per request; only a read with an empty cache
		/// does the load, and later reads return that same instance.
		/// </summary>
		private Entities.Change CurrentChange
		{
			get
			{
				// This runs on every read, even when a change is already cached, so a disabled
				// module is never served. Passing true to Redirect ends the response here, and
				// because this sits outside the try block it never becomes an EntryNotFound error.
				if (!Data.Proxy.Config.SysConfig.Global.UseChangeManagement)
					Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=Change", true);

				if (_currentChange == null)
				{
					try
					{
						// Each flag set on this span marks a related record or field to fetch with
						// the change. Anything left unset is not requested here, so a control that
						// starts reading a new field needs a matching line in this list.
						Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan change_load_span = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(true);

						// These are the fields read for each incident linked to the change.
						change_load_span.AssociatedIncidents.Status.Load = true;
						change_load_span.AssociatedIncidents.Status.Type.Load = true;
						change_load_span.AssociatedIncidents.Customer.DisplayName.Load = true;
						change_load_span.AssociatedIncidents.Assignee.DisplayName.Load = true;
						change_load_span.AssociatedIncidents.Number.Load = true;
						change_load_span.AssociatedIncidents.CreatedDate.Load = true;
						change_load_span.AssociatedIncidents.Priority.Load = true;
						change_load_span.AssociatedIncidents.Status.Label.Load = true;
						change_load_span.AssociatedIncidents.IssueResolution.Load = true;
						change_load_span.AssociatedIncidents.CurrentSlaMatrix.Load = true;
						change_load_span.AssociatedIncidents.Author.Load = true;
						change_load_span.AssociatedIncidents.Category.Load = true;
						change_load_span.AssociatedIncidents.IssueDescription.Load = true;
						change_load_span.AssociatedIncidents.PreviousAssignee.Load = true;
						change_load_span.AssociatedIncidents.IsPendingApproval.Load = true;
						change_load_span.AssociatedIncidents.StatusTimelineEvents.Load = true;


						// Unlike the other association lists, the problem collection itself is
						// flagged here as well as its individual fields.
						change_load_span.AssociatedProblems.Load = true;
						change_load_span.AssociatedProblems.Number.Load = true;
						change_load_span.AssociatedProblems.Status.Type.Load = true;
						change_load_span.AssociatedProblems.Resolution.Load = true;
						change_load_span.AssociatedProblems.Status.Label.Load = true;
						change_load_span.AssociatedProblems.Author.Load = true;
						change_load_span.AssociatedProblems.Assignee.Load = true;
						change_load_span.AssociatedProblems.PreviousAssignee.Load = true;
						change_load_span.AssociatedProblems.SourcePurchase.Load = true;
						change_load_span.AssociatedProblems.StatusTimelineEvents.Load = true;
									
						// This goes one level deeper, to the incidents attached to each associated
						// problem.
						change_load_span.AssociatedProblems.AssociatedIncidents.Number.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.Status.Type.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.IssueResolution.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.Status.Label.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.IsPendingApproval.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.Author.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.Category.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.Assignee.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.Customer.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.IssueDescription.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.Priority.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.CreatedDate.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.PreviousAssignee.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.CurrentSlaMatrix.Load = true;
						change_load_span.AssociatedProblems.AssociatedIncidents.StatusTimelineEvents.Load = true;

						change_load_span.AssociatedPurchases.Status.Load = true;
						change_load_span.AssociatedPurchases.Status.Type.Load = true;
						change_load_span.AssociatedPurchases.Status.Label.Load = true;
						change_load_span.AssociatedPurchases.Number.Load = true;
						change_load_span.AssociatedPurchases.CreatedDate.Load = true;
						change_load_span.AssociatedPurchases.IsPendingApproval.Load = true;
						change_load_span.AssociatedPurchases.ApprovalState.Load = true;
						change_load_span.AssociatedPurchases.SourceIncident.Load = true;
						change_load_span.AssociatedPurchases.CustomerRecipient.DisplayName.Load = true;

						change_load_span.AssociatedChanges.Status.Load = true;
						change_load_span.AssociatedChanges.Status.Type.Load = true;
						change_load_span.AssociatedChanges.Customer.DisplayName.Load = true;
						change_load_span.AssociatedChanges.Assignee.DisplayName.Load = true;
						change_load_span.AssociatedChanges.Number.Load = true;
						change_load_span.AssociatedChanges.CreatedDate.Load = true;
						change_load_span.AssociatedChanges.Priority.Load = true;
						change_load_span.AssociatedChanges.Status.Label.Load = true;
						change_load_span.AssociatedChanges.SourcePurchase.Load = true;
						change_load_span.AssociatedChanges.SourceIncident.Load = true;
						change_load_span.SourceIncident.Load = true;
						change_load_span.SourcePurchase.Load = true;

						// Category group access properties are requested through a helper call
						// rather than single flags.
						change_load_span.Category.LoadGroupAccessProperties();
						change_load_span.Status.Type.Load = true;
						change_load_span.Status.Label.Load = true;

						change_load_span.Assignee.DefaultGroup.Name.Load = true;
						change_load_span.Assignee.DisplayName.Load = true;
						change_load_span.Assignee.Phone.Load = true;
						change_load_span.Assignee.EmailAddress.Load = true;
						change_load_span.Assignee.PagerAddress.Load = true;
						change_load_span.Authorizer.DisplayName.Load = true;
						change_load_span.CustomerAuthorizer.DisplayName.Load = true;

						change_load_span.Group.Name.Load = true;
						change_load_span.Group.GroupType.Load = true;
						change_load_span.Urgency.Name.Load = true;
						change_load_span.Impact.Name.Load = true;

						change_load_span.Customer.DisplayName.Load = true;
						change_load_span.Customer.EmailAddress.Load = true;
						change_load_span.Customer.Phone.Load = true;
						change_load_span.Company.DisplayName.Load = true;

						change_load_span.SourceProblem.Number.Load = true;
						change_load_span.ChangeType.Type.Load = true;
						change_load_span.ChangeType.Label.Load = true;
						// SLA names are requested at several levels, namely effective, category,
						// customer, company and template, so each is available on the loaded
						// change.
						change_load_span.EffectiveSla.Name.Load = true;
						change_load_span.EffectiveSla.ChangeApprovalRequired.Load = true;

						change_load_span.Category.ServiceLevelAgreement.Name.Load = true;

						change_load_span.Customer.ServiceLevelAgreement.Name.Load = true;
						change_load_span.Company.ServiceLevelAgreement.Name.Load = true;

						change_load_span.Template.Category.ServiceLevelAgreement.Name.Load = true;
						change_load_span.Template.ServiceLevelAgreement.Name.Load = true;
						change_load_span.Template.IsWorkflowTemplate.Load = true;
						change_load_span.Template.RouteMethod.Load = true;
						change_load_span.Template.LoadBalancedRouteGroup.Load = true;
						change_load_span.Template.LoadBalancedRouteLocation.Load = true;
						change_load_span.Template.Category.Load = true;
						change_load_span.Template.Assignee.Load = true;
						change_load_span.Template.AssigneeGroup.Load = true;
						change_load_span.Template.DefaultAssigneeOption.Load = true;

						change_load_span.Workflow.Workflow.Load = true;
						change_load_span.StaticEffectiveSla.Load = true;

						change_load_span.ChangeWorkflowGroups.WorkflowGroupGuid.Load = true;

						// The service contract takes every property, plus its duration count type
						// flagged separately.
						change_load_span.ServiceContract.LoadAllProperties();
						change_load_span.ServiceContract.DurationCountType.Load = true;

						change_load_span.Customer.ServiceContracts.Name.Load = true;
						change_load_span.Company.ServiceContracts.Name.Load = true;

						change_load_span.Assets.ServiceContracts.Name.Load = true;

						change_load_span.AssociatedConfigurationItems.Name.Load = true;
						change_load_span.AssociatedConfigurationItems.Type.Name.Load = true;

						change_load_span.Customer.Source.Load = true;
						change_load_span.Customer.SynchronizationKey.Load = true;
						change_load_span.Customer.Location.Load = true;
						change_load_span.Customer.Department.Load = true;
						change_load_span.Customer.CustomerID.Load = true;
						change_load_span.Customer.Company.DisplayName.Load = true;

						change_load_span.Number.Load = true;

						// On a postback, the identifier comes from the hidden field written on the
						// earlier request, not from the query string.
						if (Page.IsPostBack)
						{
							// int.Parse throws on an empty or non-numeric value. That exception is
							// caught below and leads to the EntryNotFound redirect.
							int identifier = int.Parse(uxHiddenField_Identifier.Value);

							// Identifier 0 marks an unsaved change, so a fresh entity is built
							// instead of asking the service for it. A page opened without an ID
							// stores "0", and each of its postbacks builds a new change again.
							if (identifier == 0)
							{
								_currentChange = new Entities.Change(identifier, change_load_span);
							}
							else
							{
								_currentChange = Services.ChangeService.Get(identifier, change_load_span);
							}
						}
						else if (Request.QueryString["ID"] != null)
						{
							// On a first request with ?ID=42, 42 is parsed and change 42 is
							// fetched with the full load span.
							int identifier = int.Parse(Request.QueryString["ID"]);
							_currentChange = Services.ChangeService.Get(identifier, change_load_span);
						}
						else
						{
							// With no postback and no ID, the page starts a new, unsaved change
							// with identifier 0.
							_currentChange = new Entities.Change(0, change_load_span);
						}

						// Writing the identifier back lets the next postback reload the same
						// record. For ID=42, the field becomes "42".
						uxHiddenField_Identifier.Value = _currentChange.Identifier.ToString();
					}
					catch (Exception ex)
					{
						// Whatever failed, such as a parse error or a lookup failure, is wrapped
						// together with the postback flag and the raw identifier text. The
						// published report then shows which input caused the failure.
						Exceptions.FenvoliaException exception = new Exceptions.FenvoliaException("Unable to get the specified Change", ex);

						exception.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
						if (Page.IsPostBack)
							exception.AdditionalInformation.Add("Change Identifier", uxHiddenField_Identifier.Value);
						else
							exception.AdditionalInformation.Add("Change Identifier", Request.QueryString["ID"]);

						Exceptions.ExceptionManager.Publish(exception);

						// Passing true ends the response here, so after a failure the return below
						// is not reached.
						Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
					}
				}

				// After the first successful load in this request, every call returns this same
				// cached instance.
				return _currentChange;
			}
			set
			{
				// Assigning null clears the cache so the next read loads again. In that case the
				// hidden field keeps its old value, so a reload on postback uses the previous
				// identifier.
				_currentChange = value;

				if (_currentChange != null)
				{
					// This keeps the hidden field in step with the assigned change, for instance
					// when its identifier differs from the stored one, so later postbacks fetch
					// the assigned record.
					uxHiddenField_Identifier.Value = _currentChange.Identifier.ToString();
				}
			}
		}
	}
}
