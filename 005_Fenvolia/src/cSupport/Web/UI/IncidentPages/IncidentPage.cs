/*
 * Lazily builds and caches the incident this page edits, loading it with a wide load span that
 * requests the related groups, people, SLA data, templates and linked records the page shows. The
 * getter first blocks access when the license is asset-management-only, then picks the source of
 * the incident: the hidden identifier field on postback, the ID query string on a first request,
 * or a new unsaved incident with identifier 0. After a load it writes the identifier back to the
 * hidden field so later postbacks reload the same record. A failed load is published as an
 * exception and sent to an error page, unless a Number query string matches an archived incident.
 * The setter replaces the cached incident and keeps the hidden field in step.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
    public partial class IncidentPage : LicensedPageBase
    {
        private Incident CurrentIncident
        {
            // The license check runs on every read, even when an incident is already cached, so no
            // code path returns an incident under that license. Redirect with endResponse true
            // stops the request instead of returning.
            get
            {
                //The incident pages should not be accessible when the Asset Management Only license has been enabled.
                if (Data.Proxy.Config.SysConfig.License.IsAssetManagementOnly) Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=Incident", true);
                
                // The load span and database fetch happen only on the first read in a request;
                // later reads return the cached object unchanged.
                if (_currentIncident == null)
                {
                    //We need an expanded load span since we need more properties then the default span returns. We are justy
                    //using Load(); on each of them instead of IncidentLoadSpan.LoadEntireEntity which loads all child properties
                    //also
                    IncidentLoadSpan loadSpan;

                    // Any exception thrown while building the span, parsing an identifier or
                    // fetching the incident goes to the catch block below.
                    try
                    {
						loadSpan = new IncidentLoadSpan(true);
						loadSpan.Group.Name.Load = true;
						loadSpan.Group.GroupType.Load = true;
						loadSpan.Author.DefaultGroup.Load = true;
						loadSpan.Assets.Name.Load = true;
						loadSpan.Assignee.Location.Load = true;
						loadSpan.Assignee.DisplayName.Load = true;					
						loadSpan.Assignee.DefaultGroup.Name.Load = true;
						loadSpan.Assignee.Phone.Load = true; 
						loadSpan.Assignee.EmailAddress.Load = true;
						loadSpan.Assignee.PagerAddress.Load = true; 
						loadSpan.PreviousAssignee.Location.Load = true;
						loadSpan.Author.DisplayName.Load = true;
						loadSpan.ModifiedBy.DisplayName.Load = true;
						loadSpan.Parent.Number.Load = true;
						loadSpan.Parent.IssueDescription.Load = true;
						loadSpan.ImmediateChildren.Number.Load = true;
						loadSpan.ImmediateChildren.IssueDescription.Load = true;

						// LoadAllProperties covers the SLA and schedule themselves; the two lines
						// after it still set the start and close status labels, one level deeper,
						// explicitly.
						loadSpan.EffectiveSla.LoadAllProperties();
						loadSpan.Schedule.LoadAllProperties();
						loadSpan.Schedule.StartStatus.Label.Load = true;
						loadSpan.Schedule.CloseStatus.Label.Load = true;

						loadSpan.Customer.DisplayName.Load = true;
						loadSpan.Customer.CustomerID.Load = true;
						loadSpan.Customer.EmailAddress.Load = true;
						loadSpan.Customer.Location.Load = true;					
						loadSpan.Customer.Department.Load = true;
						loadSpan.Customer.Phone.Load = true;
						loadSpan.Customer.Source.Load = true;
						loadSpan.Customer.SynchronizationKey.Load = true;
						loadSpan.Customer.Company.DisplayName.Load = true;

						loadSpan.Company.DisplayName.Load = true;
						
						loadSpan.Template.DisplayCallScript.Load = true;
						loadSpan.Template.AutoClose.Load = true;
						loadSpan.Template.Name.Load = true;
						loadSpan.Template.RouteMethod.Load = true;
						loadSpan.Template.Assignee.Load = true;
						loadSpan.Template.AssigneeGroup.Load = true;
						loadSpan.Template.LoadBalancedRouteGroup.Load = true;
						loadSpan.Template.LoadBalancedRouteLocation.Load = true;

						loadSpan.Template.Category.Load = true;
						loadSpan.Category.CallScript.Load = true;
						loadSpan.Category.Entry.Load = true;
						loadSpan.Category.GroupsWithAccess.Load = true;
						loadSpan.Category.GroupsWithAccess.GroupType.Load = true;
						loadSpan.Category.Parent.GroupsWithAccess.Load = true;
						loadSpan.Category.Parent.GroupsWithAccess.GroupType.Load = true;
						loadSpan.Category.Parent.Load = true;
						loadSpan.Category.ServiceLevelAgreement.Name.Load = true;

						loadSpan.ChangeMessage.Load = true;

						loadSpan.AutoRouteLevel.Load = true;
						loadSpan.EscalationEvent.Load = true;

						loadSpan.Customer.ServiceLevelAgreement.Name.Load = true;
						loadSpan.Company.ServiceLevelAgreement.Name.Load = true;
						loadSpan.Template.Category.ServiceLevelAgreement.Name.Load = true;
						loadSpan.SlaClosureNotificationStatus.Load = true;

						loadSpan.CurrentSlaMatrix.NextEscalationDate.Load = true;
						loadSpan.CurrentSlaMatrix.NextEscalationEvent.Load = true;
						loadSpan.CurrentSlaMatrix.EscalationCount.Load = true;
						loadSpan.CurrentSlaMatrix.EscalationType.Load = true;
						loadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
						loadSpan.CurrentSlaMatrix.ClosureActual.Load = true;

						loadSpan.CurrentSlaMatrix.Load = true;

						loadSpan.AllSlaMatrices.EscalationCount.Load = true;
						loadSpan.AllSlaMatrices.ClosureActual.Load = true;
						loadSpan.AllSlaMatrices.EffectiveSla.Name.Load = true;
						loadSpan.AllSlaMatrices.EscalationType.Load = true;
						loadSpan.AllSlaMatrices.CreatedDate.Load = true;

						loadSpan.MissedEmergencyEscalationsCount.Load = true;
						loadSpan.EffectiveSla.Name.Load = true;
						loadSpan.Source.Load = true;

						loadSpan.Status.Type.Load = true;
						loadSpan.Status.Label.Load = true;
						loadSpan.Number.Load = true;
						loadSpan.ClosedDate.Load = true;

						loadSpan.CurrentAcknowledgment.LoadAllProperties();

						loadSpan.AssociatedChanges.Status.Load = true;
						loadSpan.AssociatedChanges.Status.Type.Load = true;
						loadSpan.AssociatedChanges.Customer.DisplayName.Load = true;
						loadSpan.AssociatedChanges.Assignee.DisplayName.Load = true;
						loadSpan.AssociatedChanges.Number.Load = true;
						loadSpan.AssociatedChanges.CreatedDate.Load = true;
						loadSpan.AssociatedChanges.Priority.Load = true;
						loadSpan.AssociatedChanges.Status.Label.Load = true;
						loadSpan.AssociatedChanges.SourceIncident.Load = true;
						loadSpan.AssociatedChanges.SourcePurchase.Load = true;


						loadSpan.RelatedProblem.Status.Load = true;
						loadSpan.RelatedProblem.Status.Type.Load = true;
						loadSpan.RelatedProblem.Assignee.DisplayName.Load = true;
						loadSpan.RelatedProblem.Number.Load = true;
						loadSpan.RelatedProblem.CreatedDate.Load = true;
						loadSpan.RelatedProblem.Priority.Load = true;
						loadSpan.RelatedProblem.Status.Label.Load = true;
						loadSpan.RelatedProblem.SourceIncident.Load = true;
						loadSpan.RelatedProblem.SourcePurchase.Load = true;

						loadSpan.AssociatedPurchases.Status.Load = true;
						loadSpan.AssociatedPurchases.Status.Type.Load = true;
						loadSpan.AssociatedPurchases.Status.Label.Load = true;
						loadSpan.AssociatedPurchases.Number.Load = true;
						loadSpan.AssociatedPurchases.CreatedDate.Load = true;
						loadSpan.AssociatedPurchases.IsPendingApproval.Load = true;
						loadSpan.AssociatedPurchases.SourceIncident.Load = true;
						loadSpan.AssociatedPurchases.ApprovalState.Load = true;
						loadSpan.AssociatedPurchases.CustomerRecipient.DisplayName.Load = true;
						loadSpan.IncidentWorkflowGroups.WorkflowGroupGuid.Load = true;

						loadSpan.ServiceContract.LoadAllProperties();
						loadSpan.ServiceContract.DurationCountType.Load = true;

						loadSpan.Customer.ServiceContracts.Name.Load = true;
						loadSpan.Company.ServiceContracts.Name.Load = true;
						loadSpan.Assets.ServiceContracts.Name.Load = true;

						loadSpan.AssociatedConfigurationItems.Name.Load = true;
						loadSpan.AssociatedConfigurationItems.Type.Name.Load = true;

                        // On postback the hidden field is used rather than the query string, so
                        // the incident saved or created during an earlier request is reloaded even
                        // if the URL still has no ID.
                        if (Page.IsPostBack)
                        {
                            //We need to use the incident from the loadspan
                            int id = int.Parse(this.uxHiddenField_Identifier.Value);

                            // Identifier 0 marks an incident not yet saved, so it is built in
                            // memory with the span instead of being requested from the service.
                            if (id == 0)
                            {
                                _currentIncident = new Incident(id, loadSpan);
                            }
                            else
                            {
                                _currentIncident = IncidentService.Get(id, loadSpan);
                            }
                        }
                        else if (Request.QueryString["ID"] != null)
                        {
							// A non-numeric ID, for example ID=abc, makes int.Parse throw and goes
							// to the catch block.
							_currentIncident = IncidentService.Get(int.Parse(Request.QueryString["ID"]), loadSpan);
                        }
                        else
                        {
                            // With no postback and no ID, the page starts a new incident; writing
                            // 0 into the hidden field below keeps later postbacks on the
                            // new-incident branch.
                            _currentIncident = new Incident(0, loadSpan);
                        }

                        // Storing the identifier here ties the next postback to this record: a
                        // first request with ID=42 leaves "42" in the field, and the postback then
                        // calls IncidentService.Get(42, loadSpan).
                        this.uxHiddenField_Identifier.Value = _currentIncident.Identifier.ToString();
                    }
                    catch (Exception e)
                    {
                        // A Number query string lets the page try the archive before reporting a
                        // failure.
                        if (!String.IsNullOrEmpty(Request.QueryString["Number"]))
                        {
                            //see if they got here from an email which can happen if the incident is closed.
                            using (Data.Proxy.ArchiveProxyService service = new Data.Proxy.ArchiveProxyService())
                            {
                                int id = service.GetArchivedIncidentID(Request.QueryString["Number"]);

                                // Only a positive archived id redirects; zero or a negative value
                                // falls through to publishing the error.
                                if (id > 0) Response.Redirect("~/Archive/dialogs/ArchivedIncident.aspx?ID=" + id, true);
                            }
                        }


                        // The original exception is wrapped so the published entry keeps its stack
                        // and message, with the details added below.
                        FenvoliaException ex = new FenvoliaException("Unable to get the specified Incident", e);
                        ex.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());
                        // The identifier is recorded from whichever source the getter used, hidden
                        // field on postback or query string otherwise, so the logged value matches
                        // the one that failed.
                        if(Page.IsPostBack)
                        {
                            ex.AdditionalInformation.Add("Incident Identifier", this.uxHiddenField_Identifier.Value);
                        }
                        else
                        {
                            ex.AdditionalInformation.Add("Incident Identifier", Request.QueryString["ID"]);
                        }

                        Fenvolia.Exceptions.ExceptionManager.Publish(ex);

                        // This redirect ends the response, so a failed load never reaches the
                        // return with a null incident.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                // Reached with a loaded or new incident, or with the incident cached earlier in
                // the same request.
                return _currentIncident;
            }
            set
            {
                // Assigning here skips the license check and the load span, so the caller decides
                // which properties the incident has loaded.
                _currentIncident = value;

                // Assigning null clears the cache but leaves the hidden field as it was, so the
                // next read on a postback reloads the incident from the old identifier.
                if (_currentIncident != null)
                {
                    this.uxHiddenField_Identifier.Value = _currentIncident.Identifier.ToString();
                }
            }
        }
    }
}
