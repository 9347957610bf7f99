/*
 * Hosts a single Windows Workflow Foundation runtime for approval workflows and exposes static
 * entry points for starting and driving them. A static constructor creates the one instance.
 * Execute builds the runtime, registers the ApprovalWorkflowService local service through an
 * ExternalDataExchangeService, adds SQL persistence, starts the runtime and then blocks until Stop
 * signals the shared wait handle. The static InitiateWorkflow, Approve, Decline, Comment, Cancel
 * and AppendApprovalCycles methods use the runtime and local service that Execute sets up, so
 * Execute must already be running on another thread when they are called. When a workflow
 * terminates with an exception, its incident, change or purchase is released from the approval and
 * a history note is written.
 */
using System;
using System.Collections.Generic;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using System.Collections.Specialized;
using System.Text;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Workflow.LocalServcies;
using Fenvolia.cSupport.Workflow.Library;
using ApprovalContext = Fenvolia.cSupport.Workflow.Entities.ApprovalContext;
using ApprovalCycle = Fenvolia.cSupport.Workflow.Entities.ApprovalCycle;
using Approver = Fenvolia.cSupport.Workflow.Entities.Approver;

namespace Fenvolia.cSupport.Services {
	public class ApprovalWorkflowHostService {

		/// <summary>
		/// Local service created in InitializeWorkflowHost; every static approval method forwards
		/// to it.
		/// </summary>
		private ApprovalWorkflowService approvalService;
		private WorkflowRuntime workflowRuntime;
		/// <summary>
		/// Static so that Stop can reach it without the instance; it stays null until a host is
		/// initialized, and until then Stop does nothing. Each initialization replaces it.
		/// </summary>
		private static AutoResetEvent waitHandle;
		
		private static ApprovalWorkflowHostService workflowService;

		/// <summary>
		/// The single host instance is created the first time the type is used, so all static
		/// methods share one runtime and one approval service.
		/// </summary>
		static ApprovalWorkflowHostService() {
			workflowService = new ApprovalWorkflowHostService();
		}

		#region Public Static Methods

		/// <summary>
		/// Blocks the calling thread until Stop is called.
		/// </summary>
		public static void Execute() {
			workflowService.InitializeWorkflowHost();
		}

		/// <summary>
		/// Signals the wait that Execute blocks on, so that the runtime is disposed and Execute returns.
		/// </summary>
		public static void Stop() {
			if (waitHandle != null) {
				waitHandle.Set();
			}
		}

		#endregion Public Static Methods

		#region Private Instance Methods
		
		private void InitializeWorkflowHost() {
			// A second Execute while the runtime is already started returns at once instead of
			// building another runtime.
			if (workflowRuntime != null && workflowRuntime.IsStarted) {
				return;
			}

			// The using block disposes the runtime once WaitOne returns, which is how Stop shuts
			// the host down.
			using (workflowRuntime = new WorkflowRuntime()) {
				waitHandle = new AutoResetEvent(false);

				// Add event handles to the runtime
				workflowRuntime.Started += new EventHandler<WorkflowRuntimeEventArgs>(workflowRuntime_Started);
				workflowRuntime.ServicesExceptionNotHandled += new EventHandler<ServicesExceptionNotHandledEventArgs>(workflowRuntime_ServicesExceptionNotHandled);
				workflowRuntime.Stopped += new EventHandler<WorkflowRuntimeEventArgs>(workflowRuntime_Stopped);

				workflowRuntime.WorkflowCompleted += new EventHandler<WorkflowCompletedEventArgs>(workflowRuntime_WorkflowCompleted);
				workflowRuntime.WorkflowTerminated += new EventHandler<WorkflowTerminatedEventArgs>(workflowRuntime_WorkflowTerminated);

				workflowRuntime.WorkflowAborted += new EventHandler<WorkflowEventArgs>(workflowRuntime_WorkflowAborted);
				workflowRuntime.WorkflowCreated += new EventHandler<WorkflowEventArgs>(workflowRuntime_WorkflowCreated);
				workflowRuntime.WorkflowIdled += new EventHandler<WorkflowEventArgs>(workflowRuntime_WorkflowIdled);
				workflowRuntime.WorkflowLoaded += new EventHandler<WorkflowEventArgs>(workflowRuntime_WorkflowLoaded);
				workflowRuntime.WorkflowPersisted += new EventHandler<WorkflowEventArgs>(workflowRuntime_WorkflowPersisted);
				workflowRuntime.WorkflowResumed += new EventHandler<WorkflowEventArgs>(workflowRuntime_WorkflowResumed);
				workflowRuntime.WorkflowStarted += new EventHandler<WorkflowEventArgs>(workflowRuntime_WorkflowStarted);
				workflowRuntime.WorkflowSuspended += new EventHandler<WorkflowSuspendedEventArgs>(workflowRuntime_WorkflowSuspended);
				workflowRuntime.WorkflowUnloaded += new EventHandler<WorkflowEventArgs>(workflowRuntime_WorkflowUnloaded);

				ExternalDataExchangeService eds = new ExternalDataExchangeService();
				// The data exchange service has to be added to the runtime before local services
				// are registered on it.
				workflowRuntime.AddService(eds);

				approvalService = new Fenvolia.cSupport.Workflow.LocalServcies.ApprovalWorkflowService();
				// Handlers are attached before the local service is registered with the data
				// exchange service.
				approvalService.Initiated += new EventHandler<ApprovalInitializeEventArgs>(approvalService_Initiated);
				approvalService.Declined += new EventHandler<ApprovalResponseEventArgs>(approvalService_Rejected);
				approvalService.Commented += new EventHandler<ApprovalResponseEventArgs>(approvalService_Commented);
				approvalService.Approved += new EventHandler<ApprovalResponseEventArgs>(approvalService_Approved);
				approvalService.Canceled += new EventHandler<ApprovalResponseEventArgs>(approvalService_Canceled);

				eds.AddService(approvalService);

				// Setup the persistance service.
				string connectionString = Fenvolia.cSupport.Data.Proxy.WebConfigProxyService.WorkflowConnectionString;

				// Idle workflows are unloaded to the database, instance ownership never times out,
				// and the store is polled every two minutes for instances whose timers have
				// expired.
				SqlWorkflowPersistenceService sqlpersistance = new SqlWorkflowPersistenceService(connectionString, true, TimeSpan.MaxValue, new TimeSpan(0, 2, 0));
				workflowRuntime.AddService(sqlpersistance);

				workflowRuntime.StartRuntime();
				
				// Holds this thread, and keeps the runtime alive, until Stop sets the event.
				waitHandle.WaitOne();
			}
		}

		#endregion Private Instance Methods

		/// <summary>
		/// Creates and starts an ApprovalWorkflow, stamps each cycle with the new instance id, the
		/// context and the context id, and hands the cycles to the local service. The returned id
		/// is what the other static methods take as workflowId. approvalCycles must not be null,
		/// since ForEach is called on it.
		/// </summary>
		public static Guid InitiateWorkflow(ApprovalContext context, int contextId, List<ApprovalCycle> approvalCycles) {
			
			WorkflowInstance instance = workflowService.workflowRuntime.CreateWorkflow(typeof(ApprovalWorkflow));
			
			instance.Start();
			
			approvalCycles.ForEach(delegate(ApprovalCycle cycle) {
				cycle.WorkflowId = instance.InstanceId;
				cycle.Context = context;
				cycle.ContextId = contextId;
			});
			workflowService.approvalService.Initiate(approvalCycles);
			return instance.InstanceId;

		}

		public static void AppendApprovalCycles(Guid workflowId, List<ApprovalCycle> approvalCycles) {
			workflowService.approvalService.AppendApprovalCycles(workflowId, approvalCycles);
		}

		/// <summary>
		/// Where an Approve or Decline overload has no overrider it passes null, and an Approve
		/// overload without a comment passes an empty string.
		/// </summary>
		public static void Approve(Guid workflowId, Approver approver) {
			workflowService.approvalService.Approve(workflowId, approver, null, String.Empty);
		}
		
		public static void Approve(Guid workflowId, Approver approver, Approver overrider) {
			workflowService.approvalService.Approve(workflowId, approver, overrider, String.Empty);
		}

		public static void Approve(Guid workflowId, Approver approver, Approver overrider, string comments) {
			workflowService.approvalService.Approve(workflowId, approver, overrider, comments);
		}

		public static void Approve(Guid workflowId, Approver approver, string comment) {
			workflowService.approvalService.Approve(workflowId, approver, null, comment);
		}

		public static void Decline(Guid workflowId, Approver approver, string comment) {
			workflowService.approvalService.Decline(workflowId, approver, null, comment);
		}

		public static void Decline(Guid workflowId, Approver approver, Approver overrider, string comment) {
			workflowService.approvalService.Decline(workflowId, approver, overrider, comment);
		}

		/// <summary>
		/// Comment and Cancel forward without an overrider argument.
		/// </summary>
		public static void Comment(Guid workflowId, Approver approver, string comment) {
			workflowService.approvalService.Comment(workflowId, approver, comment);
		}

		public static void Cancel(Guid workflowId, Approver approver, string comment) {
			workflowService.approvalService.Cancel(workflowId, approver, comment);
		}

		/// <summary>
		/// This and the other lifecycle handlers, apart from ServicesExceptionNotHandled and
		/// WorkflowTerminated, have empty bodies, as do the approval service handlers.
		/// </summary>
		private void workflowRuntime_Stopped(object sender, WorkflowRuntimeEventArgs e) {
			
		}

		/// <summary>
		/// Logs at error level and adds the built exception message when the event carries one.
		/// </summary>
		private void workflowRuntime_ServicesExceptionNotHandled(object sender, ServicesExceptionNotHandledEventArgs e) {
			if (e.Exception != null) {
				LoggingManager.Publish(
					String.Format(
						"Workflow runtime event raised: 'workflowRuntime_ServicesExceptionNotHandled'.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(e.Exception)
					),
					LogEntryLevel.Error
				);
			} else {
				LoggingManager.Publish(
					"Workflow runtime event raised: 'workflowRuntime_ServicesExceptionNotHandled'.",
					LogEntryLevel.Error
				);
			}
		}

		private void workflowRuntime_Started(object sender, WorkflowRuntimeEventArgs e) {
			
		}

		private void workflowRuntime_WorkflowCompleted(object sender, WorkflowCompletedEventArgs e) {
			
		}

		/// <summary>
		/// Logs every termination, but cleans up the owning record and publishes the exception only
		/// when the event carries an exception. The owner is looked up as an incident first. It is
		/// looked up as a change only if no incident came back, and as a purchase only if no change
		/// came back. For a found record, the approval workflow and cycle are cleared so it becomes
		/// editable, its cycles and approvers are cleared, and a note is saved. Each step has its
		/// own try, so a failure in one does not stop the rest.
		/// </summary>
		private static void workflowRuntime_WorkflowTerminated(object sender, WorkflowTerminatedEventArgs e) {

			// Stays empty when the event has no instance, so the log line and the error details
			// then carry no id.
			string workflowInstanceId = string.Empty;
			if (e.WorkflowInstance != null) {
				workflowInstanceId = e.WorkflowInstance.InstanceId.ToString();
			}

			LoggingManager.Publish(
				"Workflow runtime event raised: 'workflowRuntime_WorkflowTerminated' for workflow: " + workflowInstanceId,
				LogEntryLevel.Error
			);

			if (e.Exception != null) {
				NameValueCollection additionalError = new NameValueCollection();
				additionalError.Add("Workflow Instace Identifier", workflowInstanceId);
				// With no instance or an empty id there is nothing to look up, and only the
				// exception with the id entry is published.
				if (e.WorkflowInstance != null && e.WorkflowInstance.InstanceId != Guid.Empty) {
					
					#region Incident
					
					IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
					incidentLoadSpan.Number.Load = true;
					incidentLoadSpan.CurrentApprovalCycle.Name.Load = true;

					Incident incident = IncidentService.GetApprovalWorkflowIncident(e.WorkflowInstance.InstanceId, incidentLoadSpan);
					// Only a found record that is not new is listed in the error details and
					// cleaned up.
					if (incident != null && !incident.IsNew) {
						additionalError.Add("Incident Number", incident.Number);

						//if the currently processing approval workflow aborts abnormaly
						//the current approval workflow should be cleared
						//so that the incident becomes editable.

						incident.CurrentApprovalWorkflowGuid = Guid.Empty;
						incident.CurrentApprovalCycle = null;
						incident.IsCurrentApprovalCycleAdHoc = false;

						// The record is updated before its cycles and approvers are cleared, and
						// each call is wrapped separately so the later clean-up still runs if the
						// update throws.
						IncidentProvider incidentProvider = null;
						try {
							incidentProvider = new IncidentProvider(); ;
							incidentProvider.Update(incident);
						} catch {
							//incident Update should never throw any exception but anyways
						}

						try {
							ApprovalCycleService.ClearCurrentIncidentApprovalCycles(incident);
						} catch {
							//this service should never throw any exception but anyways
						}
						try {
							ApproverService.ClearCurrentApprovers(incident);
						} catch {
							//this service should never throw any exception but anyways
						}

						//append appruval note
						try {
							IncidentApprovalHistory note = new IncidentApprovalHistory();
							note.CreatedDate = DateTime.Now;
							note.IncidentNumber = incident.Number;
							// The note owner is a freshly constructed SupportRepresentative, not
							// one loaded from storage.
							note.Owner = new SupportRepresentative();

							StringBuilder sb = new StringBuilder();
							// The note names the approval cycle when it is not new, otherwise it
							// uses a generic line; both end with a pointer to the event log.
							if (!incident.CurrentApprovalCycle.IsNew) {
								sb.AppendFormat("- {0} approval process terminated abnormally.{1}", 
									incident.CurrentApprovalCycle.Name,
									Environment.NewLine
								);
							} else {
								sb.AppendLine("- The approval process terminated abnormally.");
							}
							sb.Append("- See the c.Support event log for details.");
							
							note.Entry = sb.ToString();

							IncidentApprovalHistoryService.Save(note);
						} catch {
							//probably not the right odjust but we need some what transactional integrity.
						}
					}
					#endregion Incident
					#region Change
					// The change lookup runs only when the incident lookup returned null; an
					// incident that was returned but is new stops the search here.
					if (incident == null) {
						ChangeLoadSpan changeLoadSpan = new ChangeLoadSpan(false);
						changeLoadSpan.Number.Load = true;
						changeLoadSpan.CurrentApprovalCycle.Name.Load = true;

						// The change branch repeats the incident clean-up step for step, with
						// change-specific providers and services.
						Change change = ChangeService.GetApprovalWorkflowChange(e.WorkflowInstance.InstanceId, changeLoadSpan);
						if (change != null && !change.IsNew) {
							additionalError.Add("Change Number", change.Number);

							//if the currently processing approval workflow aborts abnormaly
							//the current approval workflow should be cleared
							//so that the change becomes editable.

							change.CurrentApprovalWorkflowGuid = Guid.Empty;
							change.CurrentApprovalCycle = null;
							change.IsCurrentApprovalCycleAdHoc = false;

							ChangeProvider changeProvider = null;
							try {
								changeProvider = new ChangeProvider(); ;
								changeProvider.Update(change);
							} catch {
								//change Update should never throw any exception but anyways
							}

							try {
								ApprovalCycleService.ClearCurrentChangeApprovalCycles(change);
							} catch {
								//this service should never throw any exception but anyways
							}
							try {
								ApproverService.ClearCurrentApprovers(change);
							} catch {
								//this service should never throw any exception but anyways
							}

							//append appruval note
							try {
								ChangeApprovalHistory note = new ChangeApprovalHistory();
								note.CreatedDate = DateTime.Now;
								note.ChangeNumber = change.Number;
								note.Owner = new SupportRepresentative();

								StringBuilder sb = new StringBuilder();
								if (!change.CurrentApprovalCycle.IsNew) {
									sb.AppendFormat("- {0} approval process terminated abnormally.{1}", 
										change.CurrentApprovalCycle.Name,
										Environment.NewLine
									);
								} else {
									sb.AppendLine("- The approval process terminated abnormally.");
								}
								sb.Append("- See the c.Support event log for details.");
								
								note.Entry = sb.ToString();

								ChangeApprovalHistoryService.Save(note);
							} catch {
								//probably not the right odjust but we need some what transactional integrity.
							}
						}
						#region Purchase
						// Likewise, only a null change leads to the purchase lookup.
						if (change == null) {
							PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan(false);
							purchaseLoadSpan.Number.Load = true;
							purchaseLoadSpan.CurrentApprovalCycle.Name.Load = true;

							// The purchase branch repeats the same clean-up with purchase-specific
							// providers and services.
							Purchase purchase = PurchaseService.GetApprovalWorkflowPurchase(e.WorkflowInstance.InstanceId, purchaseLoadSpan);
							if (purchase != null && !purchase.IsNew) {
								additionalError.Add("Purchase Number", purchase.Number);

								//if the currently processing approval workflow aborts abnormaly
								//the current approval workflow should be cleared
								//so that the purchase becomes editable.

								purchase.CurrentApprovalWorkflowGuid = Guid.Empty;
								purchase.CurrentApprovalCycle = null;
								purchase.IsCurrentApprovalCycleAdHoc = false;

								PurchaseProvider purchaseProvider = null;
								try {
									purchaseProvider = new PurchaseProvider(); ;
									purchaseProvider.Update(purchase);
								} catch {
									//purchase Update should never throw any exception but anyways
								}

								try {
									ApprovalCycleService.ClearCurrentPurchaseApprovalCycles(purchase);
								} catch {
									//this service should never throw any exception but anyways
								}
								try {
									ApproverService.ClearCurrentApprovers(purchase);
								} catch {
									//this service should never throw any exception but anyways
								}

								//append appruval note
								try {
									PurchaseApprovalHistory note = new PurchaseApprovalHistory();
									note.CreatedDate = DateTime.Now;
									note.PurchaseNumber = purchase.Number;
									note.Owner = new SupportRepresentative();

									StringBuilder sb = new StringBuilder();
									if (!purchase.CurrentApprovalCycle.IsNew) {
										sb.AppendFormat("- {0} approval process terminated abnormally.{1}", 
											purchase.CurrentApprovalCycle.Name,
											Environment.NewLine
										);
									} else {
										sb.AppendLine("- The approval process terminated abnormally.");
									}
									sb.Append("- See the c.Support event log for details.");

									note.Entry = sb.ToString();

									PurchaseApprovalHistoryService.Save(note);
								} catch {
									//probably not the right odjust but we need some what transactional integrity.
								}
							}
						}
						#endregion Purchase
					}
					#endregion Change
				}
				// Published for every terminated workflow that carries an exception, with
				// whichever record numbers were found added to the details.
				ExceptionManager.Publish(
					new FenvoliaException("Approval Workflow Terminated", additionalError, e.Exception)
				);
			}
		}

		private void workflowRuntime_WorkflowSuspended(object sender, WorkflowSuspendedEventArgs e) {
			
		}

		private void workflowRuntime_WorkflowStarted(object sender, WorkflowEventArgs e) {
			
		}

		private void workflowRuntime_WorkflowResumed(object sender, WorkflowEventArgs e) {
			
		}

		private void workflowRuntime_WorkflowPersisted(object sender, WorkflowEventArgs e) {
			
		}

		private void workflowRuntime_WorkflowLoaded(object sender, WorkflowEventArgs e) {
			
		}

		private void workflowRuntime_WorkflowIdled(object sender, WorkflowEventArgs e) {
			
		}

		private void workflowRuntime_WorkflowCreated(object sender, WorkflowEventArgs e) {
			
		}

		private void workflowRuntime_WorkflowAborted(object sender, WorkflowEventArgs e) {
			
		}

		private void workflowRuntime_WorkflowUnloaded(object sender, WorkflowEventArgs e) {
		}

		private static void approvalService_Initiated(object sender, ApprovalInitializeEventArgs e) {
			
		}

		private static void approvalService_Rejected(object sender, ApprovalResponseEventArgs e) {
		}

		private static void approvalService_Commented(object sender, ApprovalResponseEventArgs e) {
		}

		private static void approvalService_Approved(object sender, ApprovalResponseEventArgs e) {
		}

		private static void approvalService_Canceled(object sender, ApprovalResponseEventArgs e) {
		}

		private static void approvalService_OnGetApproval(object sender, ApprovalResponseEventArgs e) {
		}
	}
}
