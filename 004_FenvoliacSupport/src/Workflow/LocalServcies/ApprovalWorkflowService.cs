/*
 * Connects a workflow engine with the stored approval data for three kinds of work item:
 * incidents, changes and purchases. Inbound methods only raise the matching event with a null
 * sender and fresh event arguments, so the workflow subscribed to them can react; when no handler
 * is attached, nothing happens. Outbound methods are called by the workflow as a cycle moves on.
 * Each one branches on the cycle's ApprovalContext, reloads the work item by ContextId and the
 * stored cycle by Identifier, updates status, current approvers and history inside a transaction,
 * and sends notifications through shared private helpers. None of these methods reads any field
 * other than the events, so every call works from freshly loaded data.
 */
using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Workflow.LocalServcies;
using System.Diagnostics;
using System.Collections.Generic;

namespace Fenvolia.cSupport.Workflow.LocalServcies
{
  using Entities = Fenvolia.cSupport.Entities;
  using Approver = Fenvolia.cSupport.Workflow.Entities.Approver;
  using Approvers = Fenvolia.cSupport.Workflow.Entities.Approvers;
  using ApproverType = Fenvolia.cSupport.Workflow.Entities.ApproverType;
  using ApprovalMethod = Fenvolia.cSupport.Workflow.Entities.ApprovalMethod;
  using ApprovalContext = Fenvolia.cSupport.Workflow.Entities.ApprovalContext;
  using IApprover = Fenvolia.cSupport.Entities.IApprover;
  using ApprovalCycle = Fenvolia.cSupport.Workflow.Entities.ApprovalCycle;
  using ApprovalResponse = Fenvolia.cSupport.Workflow.Entities.ApprovalResponse;

  /// <summary>
  /// Every outbound method receives the workflow-side ApprovalCycle. Its ContextId is the work
  /// item's identifier and its Identifier is the stored approval cycle's identifier. Both are
  /// looked up again on each call rather than kept between calls, so two calls for the same cycle
  /// can see different stored states if the data changed in between.
  /// </summary>
  public class ApprovalWorkflowService : IApprovalWorkflowService
  {
    #region events raised by web service points
    /// <summary>
    /// Raised by Initiate with the workflow id read from the first cycle of the list and the whole
    /// list as payload. ApprovalCyclesAppended carries the same argument type, but the caller
    /// supplies the workflow id.
    /// </summary>
    public event EventHandler<ApprovalInitializeEventArgs> Initiated;
    public event EventHandler<ApprovalInitializeEventArgs> ApprovalCyclesAppended;
    /// <summary>
    /// Approved and Declined use the four-argument event constructor that carries an overrider.
    /// Commented and Canceled use the three-argument one, which has no overrider.
    /// </summary>
    public event EventHandler<ApprovalResponseEventArgs> Approved;
    public event EventHandler<ApprovalResponseEventArgs> Declined;
    public event EventHandler<ApprovalResponseEventArgs> Commented;
    public event EventHandler<ApprovalResponseEventArgs> Canceled; 
    #endregion

    private object syncObject = new object();

    #region IApprovalWorkflowService implementation
    #region inbound (web server)
    public void Initiate(List<ApprovalCycle> approval)
    {
      // The delegate is copied to a local before the null test, so a handler removed on another
      // thread between the test and the call cannot turn the call into a null dereference. Every
      // inbound method below uses the same pattern.
      EventHandler<ApprovalInitializeEventArgs> initiated = Initiated;
      // A null or empty list returns before anything is traced, so no workflow is started and no
      // event is raised.
      if (approval != null && approval.Count > 0)
      {
        // Only element 0 supplies the workflow id. Every cycle in the list is passed on under that
        // one id, so a mixed list would be reported as a single workflow.
        Guid workflowId = approval[0].WorkflowId;
        if (initiated != null)
        {
          Trace.TraceInformation("Workflow local service method (inbound) called: '{0}' for workflow: {1}", "Initiate", workflowId);
          initiated(null, new ApprovalInitializeEventArgs(workflowId, approval));
        }
      }
    }

    public void AppendApprovalCycles(Guid workflowId, List<ApprovalCycle> approvalCycles)
    {
      EventHandler<ApprovalInitializeEventArgs> acAppended = ApprovalCyclesAppended;
      // Unlike Initiate, this method takes the workflow id as a parameter. It still needs at least
      // one cycle and a subscriber, otherwise it does nothing and does not trace.
      if (approvalCycles != null && approvalCycles.Count > 0 && acAppended != null)
      {
        Trace.TraceInformation("Workflow local service method (inbound) called: '{0}' for workflow: {1}", "AppendApprovalCycles", workflowId);
        acAppended(null, new ApprovalInitializeEventArgs(workflowId, approvalCycles));
      }
    }

    public void Approve(Guid workflowId, Approver approver, Approver overrider, string comment)
    {
      EventHandler<ApprovalResponseEventArgs> approved = Approved;
      if (approved != null)
      {
        Trace.TraceInformation("Workflow local service method (inbound) called: '{0}' for workflow: {1}", "Approve", workflowId);
        // The response is forwarded unchanged. The comment and approver objects are not checked
        // here, so null values reach the handler as they are.
        approved(null, new ApprovalResponseEventArgs(workflowId, approver, overrider, comment));
      }
    }

    public void Decline(Guid workflowId, Approver approver, Approver overrider, string comment)
    {
      EventHandler<ApprovalResponseEventArgs> declined = Declined;
      if (declined != null)
      {
        Trace.TraceInformation("Workflow local service method (inbound) called: '{0}' for workflow: {1}", "Decline", workflowId);
        declined(null, new ApprovalResponseEventArgs(workflowId, approver, overrider, comment));
      }
    }

    public void Comment(Guid workflowId, Approver approver, string comment)
    {
      EventHandler<ApprovalResponseEventArgs> comment1 = Commented;
      if (comment1 != null)
      {
        Trace.TraceInformation("Workflow local service method (inbound) called: '{0}' for workflow: {1}", "Comment", workflowId);
        // Comments carry no overrider, so handlers must not rely on one being present for this
        // event.
        comment1(null, new ApprovalResponseEventArgs(workflowId, approver, comment));
      }
    }

    public void Cancel(Guid workflowId, Approver approver, string comment)
    {
      EventHandler<ApprovalResponseEventArgs> cancel = Canceled;
      if (cancel != null)
      {
        Trace.TraceInformation("Workflow local service method (inbound) called: '{0}' for workflow: {1}", "Cancel", workflowId);
        cancel(null, new ApprovalResponseEventArgs(workflowId, approver, comment));
      }
    } 
    #endregion

    #region oubound (to cSupport)
    /// <summary>
    /// approvalCycle is passed by ref so the context-specific initializer can fill in its name,
    /// verdict counts, approvers, pending approvers and DateInitialized, and the caller sees those
    /// values. An index of 0 marks the first cycle of a workflow: no approval history entry is
    /// written for it. A context other than the three handled leaves the cycle untouched.
    /// </summary>
    public void IntitializeApprovalCycle(ref ApprovalCycle approvalCycle, int index)
    {
      // The time is captured once and passed by ref, so the cycle's DateInitialized, the item's
      // ModifiedDate and the CreatedDate of the audit and history entries all carry the same
      // timestamp.
      DateTime now = DateTime.Now;
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}.", "IntitializeApprovalCycle", approvalCycle.WorkflowId);
      if (approvalCycle == null) return;
      // Each initializer commits its own transaction and then sends the ApprovalCycleInitiated
      // notification. An exception from one propagates out of this method after its rollback.
      if (approvalCycle.Context == ApprovalContext.Incident)
      {
        InitializeIncidentApprovalCycle(ref approvalCycle, index, ref now);
      }
      else if (approvalCycle.Context == ApprovalContext.Change)
      {
        InitializeChangeApprovalCycle(ref approvalCycle, index, ref now);
      }
      else if (approvalCycle.Context == ApprovalContext.Purchase)
      {
        InitializePurchaseApprovalCycle(ref approvalCycle, index, ref now);
      }
      Trace.WriteLine("Approval Cycle initialized.");
    }

    /// <summary>
    /// Sends one invitation call that covers every pending approver. A missing or empty pending
    /// list sends nothing. The response argument is null, so the notification helper uses a blank
    /// SupportRepresentative for both approver and overrider and an empty comment.
    /// </summary>
    public void SendConcurrentInvitations(ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}.  Invitations sent: {2}.", "SendConcurrentInvitations", approvalCycle.WorkflowId, approvalCycle.PendingApprovers.Count);
      if (approvalCycle == null || approvalCycle.PendingApprovers == null || approvalCycle.PendingApprovers.Count == 0) return;
      // Each workflow approver becomes an entity with only its email address set to load, which is
      // what the notification needs. An approver of unknown type becomes a null entry in this
      // list.
      List<IApprover> cSupportApprovers = GetIApproverEntities(approvalCycle.PendingApprovers);

      if (approvalCycle.Context == ApprovalContext.Incident)
      {
        SendNotifications(approvalCycle, null, cSupportApprovers, IncidentNotifcationEvent.ApprovalCycleConcurrentInvite);
      }
      else if (approvalCycle.Context == ApprovalContext.Change)
      {
        SendChangeNotifications(approvalCycle, null, cSupportApprovers, ChangeNotificationEvent.ApprovalCycleConcurrentInvite);
      }
      else if (approvalCycle.Context == ApprovalContext.Purchase)
      {
        SendPurchaseNotifications(approvalCycle, null, cSupportApprovers, PurchaseNotificationEvent.ApprovalCycleConcurrentInvite);
      }
    }

    /// <summary>
    /// Invites only the head of PendingApprovers. Initialization copies approvers in Sequence
    /// order, because GetApprovalCycleEntity sorts them, so index 0 is the next approver in the
    /// serial chain. For example, pending [B, C] invites B alone.
    /// </summary>
    public void SendSerialInvitation(ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}.  Invitations sent: 1.", "SendSerialInvitation", approvalCycle.WorkflowId);
      if (approvalCycle == null || approvalCycle.PendingApprovers == null || approvalCycle.PendingApprovers.Count == 0) return;
      // The single-approver overload wraps the one converted entity in a one-element list, so the
      // notification helpers can take the same list type for serial and concurrent sends.
      List<IApprover> cSupportApprovers = GetIApproverEntities(approvalCycle.PendingApprovers[0]);

      if (approvalCycle.Context == ApprovalContext.Incident)
      {
        SendNotifications(approvalCycle, null, cSupportApprovers, IncidentNotifcationEvent.ApprovalCycleConcurrentInvite);
      }
      else if (approvalCycle.Context == ApprovalContext.Change)
      {
        SendChangeNotifications(approvalCycle, null, cSupportApprovers, ChangeNotificationEvent.ApprovalCycleConcurrentInvite);
      }
      else if (approvalCycle.Context == ApprovalContext.Purchase)
      {
        SendPurchaseNotifications(approvalCycle, null, cSupportApprovers, PurchaseNotificationEvent.ApprovalCycleConcurrentInvite);
      }
    }

    /// <summary>
    /// Runs after an individual approval that does not end the cycle. It first notifies all of the
    /// cycle's approvers with IndividualApproval, then replaces the item's current approvers with
    /// PendingApprovers exactly as the workflow passes them in, and finally clears the responder's
    /// pending requests. In serial mode PendingApprovers[0] is indexed directly, so the list must
    /// hold at least one entry or an ArgumentOutOfRangeException results.
    /// </summary>
    public void PerformApprovalActions(ApprovalResponse response, ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}", "PerformApprovalActions", approvalCycle.WorkflowId);
      if (approvalCycle == null || response == null) return;
      if (approvalCycle.Context == ApprovalContext.Incident)
      {
        // The notification reloads the incident itself, so it is built from the item's state
        // before the current approvers are changed below.
        SendNotifications(approvalCycle, response, IncidentNotifcationEvent.IndividualApproval);

        // Update the pending approvers
        Incident incident = GetIncidentEntity(approvalCycle.ContextId);

        if (approvalCycle.NotificationOrderType == ApprovalMethod.Serial)
        {
          // Serial mode makes exactly one approver current. With pending [B, C], B becomes the
          // sole current approver, and C waits until a later call moves it to the head.
          IApprover pendingApprover = GetIApproverEntity(approvalCycle.PendingApprovers[0]);
          Services.ApproverService.SetCurrentApprover(incident, pendingApprover);
        }
        else
        {
          // Concurrent mode makes every pending approver current at once, replacing whatever set
          // was there before.
          List<IApprover> pendingApprovers = new List<IApprover>();
          foreach (Fenvolia.cSupport.Workflow.Entities.IApprover a in approvalCycle.PendingApprovers)
          {
            IApprover pendingApprover = GetIApproverEntity(a);
            pendingApprovers.Add(pendingApprover);
          }
          Services.ApproverService.SetCurrentApprovers(incident, pendingApprovers);
        }
      }
      else if (approvalCycle.Context == ApprovalContext.Change)
      {
        SendChangeNotifications(approvalCycle, response, ChangeNotificationEvent.IndividualApproval);

        // Update the pending approvers
        Change change = GetChangeEntity(approvalCycle.ContextId);

        if (approvalCycle.NotificationOrderType == ApprovalMethod.Serial)
        {
          IApprover pendingApprover = GetIApproverEntity(approvalCycle.PendingApprovers[0]);
          Services.ApproverService.SetCurrentApprover(change, pendingApprover);
        }
        else
        {
          List<IApprover> pendingApprovers = new List<IApprover>();
          foreach (Fenvolia.cSupport.Workflow.Entities.IApprover a in approvalCycle.PendingApprovers)
          {
            IApprover pendingApprover = GetIApproverEntity(a);
            pendingApprovers.Add(pendingApprover);
          }
          Services.ApproverService.SetCurrentApprovers(change, pendingApprovers);
        }
      }
      else if (approvalCycle.Context == ApprovalContext.Purchase)
      {
        SendPurchaseNotifications(approvalCycle, response, PurchaseNotificationEvent.IndividualApproval);

        // Update the pending approvers
        Purchase purchase = GetPurchaseEntity(approvalCycle.ContextId);

        if (approvalCycle.NotificationOrderType == ApprovalMethod.Serial)
        {
          IApprover pendingApprover = GetIApproverEntity(approvalCycle.PendingApprovers[0]);
          Services.ApproverService.SetCurrentApprover(purchase, pendingApprover);
        }
        else
        {
          List<IApprover> pendingApprovers = new List<IApprover>();
          foreach (Fenvolia.cSupport.Workflow.Entities.IApprover a in approvalCycle.PendingApprovers)
          {
            IApprover pendingApprover = GetIApproverEntity(a);
            pendingApprovers.Add(pendingApprover);
          }
          Services.ApproverService.SetCurrentApprovers(purchase, pendingApprovers);
        }
      }

      // Clear pending requests for current approver
      Services.PendingApprovalRequestService.ClearRequestsForApprover(GetApproverEntity(response.Approver), GetWorkItemEntity(approvalCycle.Context, approvalCycle.ContextId));
    }

    /// <summary>
    /// Handles the approval that completes a cycle. All pending requests for the work item are
    /// cleared first, then the final-approval status and history are committed, and only then are
    /// notifications sent. Because the update method rethrows after rolling back, a failed update
    /// means no FinalApproval notification goes out. The cleared requests, however, are not
    /// restored.
    /// </summary>
    public void PerformFinalApprovalActions(ApprovalResponse response, ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}", "PerformFinalApprovalActions", approvalCycle.WorkflowId);
      if (approvalCycle == null || response == null) return;

      // Clears requests for every approver of the item, not just the responder, since no further
      // verdicts are expected once the cycle has ended.
      Services.PendingApprovalRequestService.ClearRequestsForWorkItem(GetWorkItemEntity(approvalCycle.Context, approvalCycle.ContextId));

      if (approvalCycle.Context == ApprovalContext.Incident)
      {
        // true selects FinalApprovalStatus from the item's current cycle. The notification that
        // follows reloads the item, so it sees the committed status.
        UpdateIncidentForFinalAction(approvalCycle, response, true);
        SendNotifications(approvalCycle, response, IncidentNotifcationEvent.FinalApproval);
      }
      else if (approvalCycle.Context == ApprovalContext.Change)
      {
        UpdateChangeForFinalAction(approvalCycle, response, true);
        SendChangeNotifications(approvalCycle, response, ChangeNotificationEvent.FinalApproval);
      }
      else if (approvalCycle.Context == ApprovalContext.Purchase)
      {
        UpdatePurchaseForFinalAction(approvalCycle, response, true);
        SendPurchaseNotifications(approvalCycle, response, PurchaseNotificationEvent.FinalApproval);
      }
    }

    /// <summary>
    /// Handles a decline that does not end the cycle. Current approvers are refreshed only for
    /// concurrent cycles; in serial mode the current approver is left as it was. In both modes the
    /// responder's own pending requests are cleared at the end.
    /// </summary>
    public void PerformDeclineActions(ApprovalResponse response, ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}", "SendDeclineNotifications", approvalCycle.WorkflowId);
      if (approvalCycle == null || response == null) return;

      if (approvalCycle.Context == ApprovalContext.Incident)
      {
        SendNotifications(approvalCycle, response, IncidentNotifcationEvent.IndividualDecline);

        // Update the pending approvers
        Incident incident = GetIncidentEntity(approvalCycle.ContextId);

        // For concurrent cycles, the declining approver drops out of the current set once the
        // workflow has removed it from PendingApprovers. The new set is rebuilt entirely from that
        // list.
        if (approvalCycle.NotificationOrderType == ApprovalMethod.Concurrent)
        {
          List<IApprover> pendingApprovers = new List<IApprover>();
          foreach (Fenvolia.cSupport.Workflow.Entities.IApprover a in approvalCycle.PendingApprovers)
          {
            IApprover pendingApprover = GetIApproverEntity(a);
            pendingApprovers.Add(pendingApprover);
          }
          Services.ApproverService.SetCurrentApprovers(incident, pendingApprovers);
        }
      }
      else if (approvalCycle.Context == ApprovalContext.Change)
      {
        SendChangeNotifications(approvalCycle, response, ChangeNotificationEvent.IndividualDecline);

        // Update the pending approvers
        Change change = GetChangeEntity(approvalCycle.ContextId);

        if (approvalCycle.NotificationOrderType == ApprovalMethod.Concurrent)
        {
          List<IApprover> pendingApprovers = new List<IApprover>();
          foreach (Fenvolia.cSupport.Workflow.Entities.IApprover a in approvalCycle.PendingApprovers)
          {
            IApprover pendingApprover = GetIApproverEntity(a);
            pendingApprovers.Add(pendingApprover);
          }
          Services.ApproverService.SetCurrentApprovers(change, pendingApprovers);
        }
      }
      else if (approvalCycle.Context == ApprovalContext.Purchase)
      {
        SendPurchaseNotifications(approvalCycle, response, PurchaseNotificationEvent.IndividualDecline);

        // Update the pending approvers
        Purchase purchase = GetPurchaseEntity(approvalCycle.ContextId);

        if (approvalCycle.NotificationOrderType == ApprovalMethod.Concurrent)
        {
          List<IApprover> pendingApprovers = new List<IApprover>();
          foreach (Fenvolia.cSupport.Workflow.Entities.IApprover a in approvalCycle.PendingApprovers)
          {
            IApprover pendingApprover = GetIApproverEntity(a);
            pendingApprovers.Add(pendingApprover);
          }
          Services.ApproverService.SetCurrentApprovers(purchase, pendingApprovers);
        }
      }

      // Clear pending requests for current approver
      Services.PendingApprovalRequestService.ClearRequestsForApprover(GetApproverEntity(response.Approver), GetWorkItemEntity(approvalCycle.Context, approvalCycle.ContextId));
    }

    /// <summary>
    /// Mirrors PerformFinalApprovalActions with false, which selects FinalDeclineStatus (or the
    /// change and purchase equivalents) as the item's new status and writes "final decline" into
    /// the history text.
    /// </summary>
    public void PerformFinalDeclineActions(ApprovalResponse response, ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}", "SendFinalDeclineNotifications", approvalCycle.WorkflowId);
      if (approvalCycle == null || response == null) return;

      Services.PendingApprovalRequestService.ClearRequestsForWorkItem(GetWorkItemEntity(approvalCycle.Context, approvalCycle.ContextId));

      if (approvalCycle.Context == ApprovalContext.Incident)
      {
        UpdateIncidentForFinalAction(approvalCycle, response, false);
        SendNotifications(approvalCycle, response, IncidentNotifcationEvent.FinalDecline);
      }
      else if (approvalCycle.Context == ApprovalContext.Change)
      {
        UpdateChangeForFinalAction(approvalCycle, response, false);
        SendChangeNotifications(approvalCycle, response, ChangeNotificationEvent.FinalDecline);
      }
      else if (approvalCycle.Context == ApprovalContext.Purchase)
      {
        UpdatePurchaseForFinalAction(approvalCycle, response, false);
        SendPurchaseNotifications(approvalCycle, response, PurchaseNotificationEvent.FinalDecline);
      }
    }

    /// <summary>
    /// Only sends an ApprovalCycleComment notification to every approver of the cycle. It changes
    /// no status, no current approvers and no pending requests.
    /// </summary>
    public void PerformCommentActions(ApprovalResponse response, ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}", "SendCommentNotifications", approvalCycle.WorkflowId);
      if (approvalCycle == null || response == null) return;

      if (approvalCycle.Context == ApprovalContext.Incident)
      {
        SendNotifications(approvalCycle, response, IncidentNotifcationEvent.ApprovalCycleComment);
      }
      else if (approvalCycle.Context == ApprovalContext.Change)
      {
        SendChangeNotifications(approvalCycle, response, ChangeNotificationEvent.ApprovalCycleComment);
      }
      else if (approvalCycle.Context == ApprovalContext.Purchase)
      {
        SendPurchaseNotifications(approvalCycle, response, PurchaseNotificationEvent.ApprovalCycleComment);
      }
    }

    /// <summary>
    /// Each branch first checks that the work item still exists by loading it with a default load
    /// span. If EntryNotFoundException is thrown, the method returns at once, skipping both the
    /// notification and the request cleanup, so cancelling the cycle of a deleted item ends
    /// quietly. Any other exception propagates.
    /// </summary>
    public void PerformCancellationActions(ApprovalResponse response, ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}", "PerformCancellationActions", approvalCycle.WorkflowId);
      if (approvalCycle == null || response == null) return;

      if (approvalCycle.Context == ApprovalContext.Incident)
      {
        try
        {
          // The loaded item is discarded; only the presence or absence of the not-found exception
          // matters here.
          Services.IncidentService.Get(approvalCycle.ContextId, new Entities.LoadSpans.IncidentLoadSpan());
        }
        catch (Exceptions.EntryNotFoundException)
        {
          return;
        }

        SendNotifications(approvalCycle, response, IncidentNotifcationEvent.ApprovalCancelled);
      }
      else if (approvalCycle.Context == ApprovalContext.Change)
      {
        try
        {
          Services.ChangeService.Get(approvalCycle.ContextId, new Entities.LoadSpans.ChangeLoadSpan());
        }
        catch (Exceptions.EntryNotFoundException)
        {
          return;
        }

        SendChangeNotifications(approvalCycle, response, ChangeNotificationEvent.ApprovalCancelled);
      }
      else if (approvalCycle.Context == ApprovalContext.Purchase)
      {
        try
        {
          Services.PurchaseService.Get(approvalCycle.ContextId, new Entities.LoadSpans.PurchaseLoadSpan());
        }
        catch (Exceptions.EntryNotFoundException)
        {
          return;
        }

        SendPurchaseNotifications(approvalCycle, response, PurchaseNotificationEvent.ApprovalCancelled);
      }
      // Runs after the notification for all three contexts. For an unmatched context it still
      // runs, and GetWorkItemEntity loads an incident by ContextId.
      Services.PendingApprovalRequestService.ClearRequestsForWorkItem(GetWorkItemEntity(approvalCycle.Context, approvalCycle.ContextId));
    }

    /// <summary>
    /// The finalization methods only write a trace line and change no data.
    /// </summary>
    public void PerformApprovalFinalization(ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}", "PerformApprovalFinalization", approvalCycle.WorkflowId);
    }

    public void PerformDeclineFinalization(ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}", "PerformDeclineFinalization", approvalCycle.WorkflowId);
    }

    public void PerformCancelFinalization(ApprovalCycle approvalCycle)
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}' for workflow: {1}", "PerformCancelFinalization", approvalCycle.WorkflowId);
    }

    public void PerformFinalization()
    {
      Trace.TraceInformation("Workflow local service method (outbound) called: '{0}'", "PerformFinalization");
    }
    #endregion

    #region auxillary methods
    /// <summary>
    /// Commits the end of an incident's approval cycle. It works out the target status from the
    /// item's current cycle, builds an audit entry when the status changes and an approval history
    /// entry every time, and detaches the incident from the workflow. If the new status is Closed,
    /// it runs closure handling. Then, in one transaction, it saves the SLA matrix, the incident,
    /// the audit entry, the timeline, the history entries, removes the cycle, clears approvers and
    /// updates child incidents. Any exception rolls back and is rethrown.
    /// </summary>
    private void UpdateIncidentForFinalAction(ApprovalCycle approvalCycle, ApprovalResponse response, bool isFinalApproval)
    {
      Incident incident = GetIncidentEntityForFinalAction(approvalCycle.ContextId);
      // Loaded by the workflow cycle's identifier and used only at the end, when it is passed to
      // RemoveCurrentIncidentApprovalCycle.
      Entities.ApprovalCycle appCycle = GetApprovalCycleEntity(approvalCycle.Identifier);

      // Keep a copy of the SLA with which we entered this method for history about Escalation Exceptions that may be recognized
      // after an approval.
      Incident origIncident = (Incident)incident.Clone();

      // The target status takes its identifier from the current cycle's FinalApprovalStatus or
      // FinalDeclineStatus and reuses the current status's LoadSpan. These values must be read
      // here, before the CurrentApprovalCycle assignment further down replaces the cycle with an
      // empty one.
      IncidentStatus status = isFinalApproval ? new IncidentStatus(incident.CurrentApprovalCycle.FinalApprovalStatus.Identifier, incident.Status.LoadSpan) : new IncidentStatus(incident.CurrentApprovalCycle.FinalDeclineStatus.Identifier, incident.Status.LoadSpan);
      string action = isFinalApproval ? "final approval" : "final decline";

      DateTime now = DateTime.Now;

      // statusChanged drives the audit entry, the second history line, the SLA save, the timeline
      // events and the closure check. When the final status equals the current one, only the
      // approval history entry and the cycle cleanup are written.
      bool statusChanged = incident.Status != status;

      // Check if we need to close the incident
      bool wasIncidentClosed = false;

      // Create audit history entry if status changed
      IncidentAuditHistory auditEntry = new IncidentAuditHistory();
      if (statusChanged)
      {
        auditEntry.CreatedDate = now;
        auditEntry.IncidentNumber = incident.Number;
        auditEntry.Owner = new SupportRepresentative();
        // Labels are inserted with their HTML bold markup kept in the stored text, for example "-
        // Changed Status <b>From:</b> Awaiting Approval <b>To:</b> Closed."
        auditEntry.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.", incident.Status.Label, status.Label);
      }

      // Update approval history
      IncidentApprovalHistory historyEntry = new IncidentApprovalHistory();
      historyEntry.CreatedDate = now;
      historyEntry.IncidentNumber = incident.Number;
      historyEntry.Owner = new SupportRepresentative();
      System.Text.StringBuilder entry = new System.Text.StringBuilder();
      // For a cycle named "Manager" that ends in final approval with a status change to Closed,
      // the entry holds two lines: "- Manager approval process final approval." and "- Status
      // changed <b>To:</b> Closed due to final approval.", each ending with Environment.NewLine.
      entry.AppendFormat("- {0} approval process {1}.{2}", incident.CurrentApprovalCycle.Name, action, Environment.NewLine);
      if (statusChanged) entry.AppendFormat("- Status changed <b>To:</b> {0} due to {1}.{2}", status.Label, action, Environment.NewLine);
      historyEntry.Entry = entry.ToString();

      // Update the incident
      incident.ModifiedDate = now;
      // Owner and ModifiedBy use the parameterless SupportRepresentative constructor, as does
      // every entry this class writes on its own behalf rather than for a responding user.
      incident.ModifiedBy = new SupportRepresentative();
      incident.Status = status;
      // Clearing the workflow guid, assigning a new unsaved ApprovalCycle and resetting the ad hoc
      // flag detach the incident from the finished workflow. These values reach storage through
      // provider.Update inside the transaction.
      incident.CurrentApprovalWorkflowGuid = Guid.Empty;
      incident.CurrentApprovalCycle = new Entities.ApprovalCycle();
      incident.IsCurrentApprovalCycleAdHoc = false;

      // Closure handling runs before the transaction starts. It receives auditEntry and the
      // response, so it can act on the entry before it is saved. The wasIncidentClosed flag later
      // gates the child incident handling.
      if (statusChanged && incident.Status.Type == IncidentStatusTypes.Closed)
      {
        Services.IncidentService.HandleSystemActionClosingIncident(incident, auditEntry, response);
        wasIncidentClosed = true;
      }

      try
      {
        Fenvolia.Data.Access.TransactionManager.BeginTransaction();

        // The SLA matrix is recalculated only when the status changed and the incident has a saved
        // effective SLA. origIncident, cloned before any change, holds the earlier state for
        // SaveForApprovals to compare against.
        if (statusChanged && !incident.EffectiveSla.IsNew)
        {
          incident.CurrentSlaMatrix = Services.ServiceLevelAgreementMatrixService.SaveForApprovals(incident, origIncident);
        }

        using (Providers.IncidentProvider provider = new Providers.IncidentProvider())
        {
          provider.Update(incident);
        }

        if (statusChanged)
        {
          Services.IncidentAuditHistoryService.Save(auditEntry);

          // StatusTimelineEvents is switched on in the incident's load span before
          // RecordTimelineEvents runs, so that call sees that part of the incident as loaded.
          incident.LoadSpan.StatusTimelineEvents.Load = true;
          Services.WorkItemService.RecordTimelineEvents(incident, false, false, true, false);
        }

        Services.IncidentApprovalHistoryService.Save(historyEntry);

        // Receives the workflow-side cycle and the history entry, which has just been saved and so
        // now has its identifier.
        Services.WorkItemService.RecordFinalApprovalHistoryEntry(approvalCycle, isFinalApproval, incident, historyEntry);

        Services.ApprovalCycleService.RemoveCurrentIncidentApprovalCycle(incident, appCycle);
        Services.ApproverService.ClearCurrentApprovers(incident);

        if (wasIncidentClosed)
        {
          // Child handling happens only when this call closed the incident and the proxy reports
          // open children. A workflow parent cancels its children's approvals, closes them and
          // rebuilds the SLA matrices of the hierarchy. A workflow child updates its dependencies
          // instead.
          using (Data.Proxy.IncidentProxyService service = new Data.Proxy.IncidentProxyService())
          {
            if (service.DoesIncidentHaveOpenChildren(incident.Identifier))
            {
              if (Services.IncidentRelationshipService.IsWorkflowParent(incident))
              {
                Services.IncidentService.CancelApprovalForChildIncidents(incident);

                // A representative's Id is passed as the closing user. For a customer approver 0
                // is passed, since a customer id is not a representative id.
                if (response.Approver.Type == ApproverType.SupportRepresentative)
                {
                  service.CloseAllOpenChildIncidents(incident.Identifier, response.Approver.Id, incident.IssueResolution, incident.Status, true);
                }
                else
                {
                  service.CloseAllOpenChildIncidents(incident.Identifier, 0, incident.IssueResolution, incident.Status, true);
                }
                Services.IncidentService.GenerateHierarchySlaMatricesAndAcknowledgments(incident);
              }
              else if (Services.IncidentRelationshipService.IsWorkflowChild(incident))
              {
                Services.IncidentService.UpdateWorkflowDependencies(incident, true);
              }
            }
          }
        }

        // Commit happens only after every save above has succeeded. Any exception before it rolls
        // the transaction back, if one is still active, and is rethrown, so the caller's final
        // notification is skipped.
        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
      }
      catch (Exception ex)
      {
        if (Fenvolia.Data.Access.TransactionManager.InTransaction) Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);
        throw;
      }
    }

    /// <summary>
    /// Same flow as the incident version, with these differences: it does no SLA matrix save, it
    /// records who authorized the change on final approval, and for a change this call closed it
    /// generates workflow changes instead of closing child items. The approval cycle is removed and
    /// current approvers are cleared after that generation step, inside the same transaction.
    /// </summary>
    private void UpdateChangeForFinalAction(ApprovalCycle approvalCycle, ApprovalResponse response, bool isFinalApproval)
    {
      Change change = GetChangeEntityForFinalAction(approvalCycle.ContextId);
      Entities.ApprovalCycle appCycle = GetApprovalCycleEntity(approvalCycle.Identifier);

      Change origChange = (Change)change.Clone();

      // The target status identifier comes from FinalApprovalChangeStatus or
      // FinalDeclineChangeStatus on the current cycle, read before CurrentApprovalCycle is
      // replaced below.
      ChangeStatus status = isFinalApproval ? new ChangeStatus(change.CurrentApprovalCycle.FinalApprovalChangeStatus.Identifier, change.Status.LoadSpan) : new ChangeStatus(change.CurrentApprovalCycle.FinalDeclineChangeStatus.Identifier, change.Status.LoadSpan);
      string action = isFinalApproval ? "final approval" : "final decline";

      DateTime now = DateTime.Now;

      bool statusChanged = change.Status != status;

      bool wasChangeClosed = false;

      // Create audit history entry if status changed
      ChangeAuditHistory auditEntry = new ChangeAuditHistory();
      if (statusChanged)
      {
        auditEntry.CreatedDate = now;
        auditEntry.ChangeNumber = change.Number;
        auditEntry.Owner = new SupportRepresentative();
        auditEntry.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.", change.Status.Label, status.Label);
      }

      // Update approval history
      ChangeApprovalHistory historyEntry = new ChangeApprovalHistory();
      historyEntry.CreatedDate = now;
      historyEntry.ChangeNumber = change.Number;
      historyEntry.Owner = new SupportRepresentative();
      System.Text.StringBuilder entry = new System.Text.StringBuilder();
      entry.AppendFormat("- {0} approval process {1}.{2}", change.CurrentApprovalCycle.Name, action, Environment.NewLine);
      if (statusChanged) entry.AppendFormat("- Status changed <b>To:</b> {0} due to {1}.{2}", status.Label, action, Environment.NewLine);
      historyEntry.Entry = entry.ToString();

      // Update the change
      change.ModifiedDate = now;
      change.ModifiedBy = new SupportRepresentative();
      change.Status = status;
      change.CurrentApprovalWorkflowGuid = Guid.Empty;
      change.CurrentApprovalCycle = new Entities.ApprovalCycle();
      change.IsCurrentApprovalCycleAdHoc = false;
      // Only a final approval sets authorization. AuthorizationDate is the shared timestamp, and
      // the responder goes into Authorizer when it is a representative and into CustomerAuthorizer
      // otherwise. A final decline leaves both fields untouched.
      if (isFinalApproval)
      {
        change.AuthorizationDate = now;

        if (response.Approver.Type == ApproverType.SupportRepresentative)
        {
          change.Authorizer = new SupportRepresentative(response.Approver.Id);
        }
        else
        {
          change.CustomerAuthorizer = new Customer(response.Approver.Id);
        }
      }

      if (statusChanged && change.Status.Type == ChangeStatusTypes.Closed)
      {
        Services.ChangeService.HandleSystemActionClosingChange(change, auditEntry, response);
        wasChangeClosed = true;
      }

      try
      {
        Fenvolia.Data.Access.TransactionManager.BeginTransaction();

        using (Providers.ChangeProvider provider = new Providers.ChangeProvider())
        {
          provider.Update(change);
        }

        if (statusChanged)
        {
          Services.ChangeAuditHistoryService.Save(auditEntry);

          change.LoadSpan.StatusTimelineEvents.Load = true;
          Services.WorkItemService.RecordTimelineEvents(change, false, false, true, false);
        }

        Services.ChangeApprovalHistoryService.Save(historyEntry);

        Services.WorkItemService.RecordFinalApprovalHistoryEntry(approvalCycle, isFinalApproval, change, historyEntry);

        if (wasChangeClosed)
        {
          // A representative approver is passed on by Id. Any other type is passed as a
          // parameterless SupportRepresentative.
          if (response.Approver.Type == ApproverType.SupportRepresentative)
          {
            Services.ChangeService.GenerateWorkflowChangesForApprovals(change, new SupportRepresentative(response.Approver.Id));
          }
          else
          {
            Services.ChangeService.GenerateWorkflowChangesForApprovals(change, new SupportRepresentative());
          }
        }

        Services.ApprovalCycleService.RemoveCurrentChangeApprovalCycle(change, appCycle);
        Services.ApproverService.ClearCurrentApprovers(change);

        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
      }
      catch (Exception e)
      {
        if (Fenvolia.Data.Access.TransactionManager.InTransaction) Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
        throw;
      }
    }

    /// <summary>
    /// The purchase version writes no SLA matrix, no timeline events and no post-closure step. It
    /// does record the outcome in ApprovalState, and its audit and history entries are saved inside
    /// the same transaction as the item update.
    /// </summary>
    private void UpdatePurchaseForFinalAction(ApprovalCycle approvalCycle, ApprovalResponse response, bool isFinalApproval)
    {
      Purchase purchase = GetPurchaseEntityForFinalAction(approvalCycle.ContextId);
      Entities.ApprovalCycle appCycle = GetApprovalCycleEntity(approvalCycle.Identifier);

      Purchase origPurchase = (Purchase)purchase.Clone();

      // The target status comes from FinalApprovalPurchaseStatus or FinalDeclinePurchaseStatus on
      // the current cycle, which the final-action load span fetches.
      PurchaseStatus status = isFinalApproval ? new PurchaseStatus(purchase.CurrentApprovalCycle.FinalApprovalPurchaseStatus.Identifier, purchase.Status.LoadSpan) : new PurchaseStatus(purchase.CurrentApprovalCycle.FinalDeclinePurchaseStatus.Identifier, purchase.Status.LoadSpan);
      string action = isFinalApproval ? "final approval" : "final decline";

      DateTime now = DateTime.Now;

      bool statusChanged = purchase.Status != status;

      // Create audit history entry if status changed
      PurchaseAuditHistory auditEntry = new PurchaseAuditHistory();
      if (statusChanged)
      {
        auditEntry.CreatedDate = now;
        auditEntry.PurchaseNumber = purchase.Number;
        auditEntry.Owner = new SupportRepresentative();
        auditEntry.Entry = string.Format("- Purchased Status <b>From:</b> {0} <b>To:</b> {1}.", purchase.Status.Label, status.Label);
      }

      // Update approval history
      PurchaseApprovalHistory historyEntry = new PurchaseApprovalHistory();
      historyEntry.CreatedDate = now;
      historyEntry.PurchaseNumber = purchase.Number;
      historyEntry.Owner = new SupportRepresentative();
      System.Text.StringBuilder entry = new System.Text.StringBuilder();
      entry.AppendFormat("- {0} approval process {1}.{2}", purchase.CurrentApprovalCycle.Name, action, Environment.NewLine);
      if (statusChanged) entry.AppendFormat("- Status changed <b>To:</b> {0} due to {1}.{2}", status.Label, action, Environment.NewLine);
      historyEntry.Entry = entry.ToString();

      // Update the purchase
      purchase.ModifiedDate = now;
      purchase.ModifiedBy = new SupportRepresentative();
      purchase.Status = status;
      purchase.CurrentApprovalWorkflowGuid = Guid.Empty;
      purchase.CurrentApprovalCycle = new Entities.ApprovalCycle();
      purchase.IsCurrentApprovalCycleAdHoc = false;
      // ApprovalState stores the verdict itself, Approve or Decline, whether or not the status
      // changed.
      purchase.ApprovalState = isFinalApproval ? Fenvolia.cSupport.Entities.ApprovalRequestAction.Approve : Fenvolia.cSupport.Entities.ApprovalRequestAction.Decline;

      // Closure handling runs before the transaction with the audit entry and the response,
      // exactly as in the incident and change versions.
      if (statusChanged && purchase.Status.Type == PurchaseStatusTypes.Closed)
      {
        Services.PurchaseService.HandleSystemActionClosingPurchase(purchase, auditEntry, response);
      }

      try
      {
        Fenvolia.Data.Access.TransactionManager.BeginTransaction();

        using (Providers.PurchaseProvider provider = new Providers.PurchaseProvider())
        {
          provider.Update(purchase);
        }

        if (statusChanged)
        {
          Services.PurchaseAuditHistoryService.Save(auditEntry);
        }

        Services.PurchaseApprovalHistoryService.Save(historyEntry);

        Services.WorkItemService.RecordFinalApprovalHistoryEntry(approvalCycle, isFinalApproval, purchase, historyEntry);

        Services.ApprovalCycleService.RemoveCurrentPurchaseApprovalCycle(purchase, appCycle);
        Services.ApproverService.ClearCurrentApprovers(purchase);

        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
      }
      catch (Exception e)
      {
        if (Fenvolia.Data.Access.TransactionManager.InTransaction) Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(e);
        throw;
      }
    }

    /// <summary>
    /// Writes a single incident approval history line stamped with the current time and saves it
    /// immediately. No transaction is started here, so the entry belongs to whatever transaction
    /// the caller has active, if any.
    /// </summary>
    private void AddHistoryEntry(Incident incident, string message)
    {
      IncidentApprovalHistory entry = new IncidentApprovalHistory();
      entry.CreatedDate = DateTime.Now;
      entry.IncidentNumber = incident.Number;
      entry.Owner = new SupportRepresentative();
      entry.Entry = message;

      Services.IncidentApprovalHistoryService.Save(entry);
    }

    /// <summary>
    /// Notifies every approver configured on the cycle (cycle.Approvers), not just those still
    /// pending, by converting them and delegating to the list overload.
    /// </summary>
    private void SendNotifications(ApprovalCycle cycle, ApprovalResponse response, IncidentNotifcationEvent notifyEvent)
    {
      List<IApprover> approverList = GetIApproverEntities(cycle.Approvers);
      SendNotifications(cycle, response, approverList, notifyEvent);
    }

    /// <summary>
    /// Reloads the incident with the notification span and maps the order type. It takes the
    /// approver and overrider from the response when present, and blank representatives otherwise,
    /// reloads the stored cycle, builds the notification for the event and sends it. Failures of
    /// the send are logged rather than thrown.
    /// </summary>
    private void SendNotifications(ApprovalCycle cycle, ApprovalResponse response, List<IApprover> approverList, IncidentNotifcationEvent notifyEvent)
    {
      Incident incident = GetIncidentEntity(cycle.ContextId);

      // Serial maps to Serial; every other method maps to Concurrent.
      ApprovalCycleNotificationOrderType orderType = GetApprovalCycleType(cycle.NotificationOrderType);

      IApprover approver = null;
      // Invitations and initiation pass a null response, so the acting approver becomes a
      // parameterless SupportRepresentative.
      if (response != null && response.Approver != null)
      {
        approver = GetIApproverEntity(response.Approver);
      }
      else
      {
        approver = new SupportRepresentative();
      }

      SupportRepresentative overrider = null;
      if (response != null && response.Overrider != null)
      {
        // The overrider is always built as a SupportRepresentative from its Id, whatever Type it
        // carries in the response.
        overrider = new SupportRepresentative(response.Overrider.Id);
      }
      else
      {
        overrider = new SupportRepresentative();
      }

      Entities.ApprovalCycle appCycle = GetApprovalCycleEntity(cycle.Identifier);

      // An empty or null comment becomes string.Empty, so the notification builder never receives
      // null.
      string comment = string.Empty;
      if (response != null && !string.IsNullOrEmpty(response.Comment))
      {
        comment = response.Comment;
      }

      Services.IncidentNotificationService notificationService = new Services.IncidentNotificationService();
      Data.Proxy.IncidentNotification notification = notificationService.GetApprovalNotification(incident, notifyEvent, orderType, approver, overrider, appCycle, comment, approverList);
      // A FenvoliaException with code NoNotificationsGenerated, meaning nothing matched for
      // sending, is logged as a warning. Any other FenvoliaException is published. Neither is
      // rethrown, so a failed send never aborts the approval action that called it. Other
      // exception types still propagate.
      try
      {
        notificationService.SendNotification(notification);
      }
      catch (Exceptions.FenvoliaException ex)
      {
        if (ex.ExceptionCode == Exceptions.ExceptionCodes.NoNotificationsGenerated)
        {
          LoggingManagement.LoggingManager.Publish(ex.Message, LoggingManagement.LogEntryLevel.Warning);
        }
        else
        {
          Exceptions.ExceptionManager.Publish(ex);
        }
      }
    }

    /// <summary>
    /// Change counterpart of SendNotifications: it sends to every configured approver of the cycle.
    /// </summary>
    private void SendChangeNotifications(ApprovalCycle cycle, ApprovalResponse response, ChangeNotificationEvent notifyEvent)
    {
      List<IApprover> approverList = GetIApproverEntities(cycle.Approvers);
      SendChangeNotifications(cycle, response, approverList, notifyEvent);
    }

    /// <summary>
    /// Same steps as the incident version, using the change notification service and the change
    /// loaded with the notification span.
    /// </summary>
    private void SendChangeNotifications(ApprovalCycle cycle, ApprovalResponse response, List<IApprover> approverList, ChangeNotificationEvent notifyEvent)
    {
      Change change = GetChangeEntity(cycle.ContextId);

      ApprovalCycleNotificationOrderType orderType = GetApprovalCycleType(cycle.NotificationOrderType);

      IApprover approver = null;
      // A null response gives a blank representative as the acting approver, as in the incident
      // path.
      if (response != null && response.Approver != null)
      {
        approver = GetIApproverEntity(response.Approver);
      }
      else
      {
        approver = new SupportRepresentative();
      }

      SupportRepresentative overrider = null;
      if (response != null && response.Overrider != null)
      {
        overrider = new SupportRepresentative(response.Overrider.Id);
      }
      else
      {
        overrider = new SupportRepresentative();
      }

      Entities.ApprovalCycle appCycle = GetApprovalCycleEntity(cycle.Identifier);

      string comment = string.Empty;
      if (response != null && !string.IsNullOrEmpty(response.Comment))
      {
        comment = response.Comment;
      }

      Services.ChangeNotificationService notificationService = new Services.ChangeNotificationService();
      Entities.ChangeNotification notification = notificationService.GetApprovalNotification(change, notifyEvent, orderType, approver, overrider, appCycle, comment, approverList);
      // The send-failure handling matches the incident path: a no-notification code is logged as a
      // warning, other FenvoliaExceptions are published, and neither is rethrown.
      try
      {
        notificationService.SendNotification(notification);
      }
      catch (Exceptions.FenvoliaException ex)
      {
        if (ex.ExceptionCode == Exceptions.ExceptionCodes.NoNotificationsGenerated)
        {
          LoggingManagement.LoggingManager.Publish(ex.Message, LoggingManagement.LogEntryLevel.Warning);
        }
        else
        {
          Exceptions.ExceptionManager.Publish(ex);
        }
      }
    }

    /// <summary>
    /// Purchase counterpart: it sends to every configured approver of the cycle.
    /// </summary>
    private void SendPurchaseNotifications(ApprovalCycle cycle, ApprovalResponse response, PurchaseNotificationEvent notifyEvent)
    {
      List<IApprover> approverList = GetIApproverEntities(cycle.Approvers);
      SendPurchaseNotifications(cycle, response, approverList, notifyEvent);
    }

    /// <summary>
    /// Same steps as the incident version, using the purchase notification service and the purchase
    /// loaded with the notification span.
    /// </summary>
    private void SendPurchaseNotifications(ApprovalCycle cycle, ApprovalResponse response, List<IApprover> approverList, PurchaseNotificationEvent notifyEvent)
    {
      Purchase purchase = GetPurchaseEntity(cycle.ContextId);

      ApprovalCycleNotificationOrderType orderType = GetApprovalCycleType(cycle.NotificationOrderType);

      IApprover approver = null;
      if (response != null && response.Approver != null)
      {
        approver = GetIApproverEntity(response.Approver);
      }
      else
      {
        approver = new SupportRepresentative();
      }

      SupportRepresentative overrider = null;
      if (response != null && response.Overrider != null)
      {
        overrider = new SupportRepresentative(response.Overrider.Id);
      }
      else
      {
        overrider = new SupportRepresentative();
      }

      Entities.ApprovalCycle appCycle = GetApprovalCycleEntity(cycle.Identifier);

      string comment = string.Empty;
      if (response != null && !string.IsNullOrEmpty(response.Comment))
      {
        comment = response.Comment;
      }

      Services.PurchaseNotificationService notificationService = new Services.PurchaseNotificationService();
      Entities.PurchaseNotification notification = notificationService.GetApprovalNotification(purchase, notifyEvent, orderType, approver, overrider, appCycle, comment, approverList);
      // The send-failure handling matches the other two paths, so a purchase approval action also
      // continues after a failed send.
      try
      {
        notificationService.SendNotification(notification);
      }
      catch (Exceptions.FenvoliaException ex)
      {
        if (ex.ExceptionCode == Exceptions.ExceptionCodes.NoNotificationsGenerated)
        {
          LoggingManagement.LoggingManager.Publish(ex.Message, LoggingManagement.LogEntryLevel.Warning);
        }
        else
        {
          Exceptions.ExceptionManager.Publish(ex);
        }
      }
    }

    /// <summary>
    /// Copies the stored cycle into the workflow cycle: identifier, order type, verdict thresholds,
    /// name and approvers. Approvers are appended to the workflow cycle's existing list rather than
    /// replacing it, so mapping the same cycle twice would list every approver twice. Their order
    /// follows the stored list, which GetApprovalCycleEntity has already sorted by Sequence.
    /// </summary>
    private void MapApprovalCycle(Entities.ApprovalCycle approvalCycleEntity, ref ApprovalCycle approvalCycle)
    {
      approvalCycle.Identifier = approvalCycleEntity.Identifier;
      // Concurrent cycles keep the stored thresholds. For example, with 5 approvers, approve 3 and
      // decline 2, the workflow finishes as soon as either count is reached.
      if (approvalCycleEntity.NotificationOrderType == Entities.ApprovalCycleNotificationOrderType.Concurrent)
      {
        approvalCycle.NotificationOrderType = ApprovalMethod.Concurrent;
        approvalCycle.NumberOfVerdictsToApprove = approvalCycleEntity.NumberOfVerdictsToApprove;
        approvalCycle.NumberOfVerdictsToDecline = approvalCycleEntity.NumberOfVerdictsToDecline;
      }
      else
      {
        // All must approver so # of approvers is the # of verdicts to approve and only 1 decline causes denial.
        approvalCycle.NotificationOrderType = ApprovalMethod.Serial;
        // In serial mode the thresholds are derived rather than stored. With 3 approvers, 3
        // approvals are needed to pass and 1 decline ends the cycle.
        approvalCycle.NumberOfVerdictsToApprove = approvalCycleEntity.Approvers.Count;
        approvalCycle.NumberOfVerdictsToDecline = 1;
      }

      approvalCycle.Name = approvalCycleEntity.Name;

      foreach (Entities.Approver a in approvalCycleEntity.Approvers)
      {
        Approver approver = new Approver();
        approver.Id = a.Entity.Identifier;
        // The workflow type is taken from the entity's runtime type: a Customer maps to Customer,
        // and anything else is treated as a SupportRepresentative.
        if (a.Entity is Entities.Customer)
        {
          approver.Type = ApproverType.Customer;
        }
        else
        {
          approver.Type = ApproverType.SupportRepresentative;
        }

        approvalCycle.Approvers.Add(approver);
      }
    }

    /// <summary>
    /// Builds a new entity from the id with a load span that has only EmailAddress switched on,
    /// enough for notifications. No service call happens here. An approver whose Type is neither
    /// known value yields null, which callers add to their lists unchanged.
    /// </summary>
    private IApprover GetIApproverEntity(Fenvolia.cSupport.Workflow.Entities.IApprover approver)
    {
      if (approver.Type == ApproverType.SupportRepresentative)
      {
        Entities.LoadSpans.SupportRepresentativeLoadSpan span = new Entities.LoadSpans.SupportRepresentativeLoadSpan(false);
        span.EmailAddress.Load = true;
        return new Entities.SupportRepresentative(approver.Id, span);
      }
      else if (approver.Type == ApproverType.Customer)
      {
        Entities.LoadSpans.CustomerLoadSpan span = new Entities.LoadSpans.CustomerLoadSpan(false);
        span.EmailAddress.Load = true;
        return new Entities.Customer(approver.Id, span);
      }
      return null;
    }

    /// <summary>
    /// Converts every approver in order, keeping one output entry per input entry, null entries
    /// included.
    /// </summary>
    private List<IApprover> GetIApproverEntities(Approvers approvers)
    {
      List<IApprover> iApprovers = new List<IApprover>();
      foreach (Approver a in approvers)
      {
        IApprover iApprover = GetIApproverEntity(a);
        iApprovers.Add(iApprover);
      }
      return iApprovers;
    }

    /// <summary>
    /// Wraps a single converted approver in a list, so serial invitations can use the same
    /// notification overloads as concurrent ones.
    /// </summary>
    private List<IApprover> GetIApproverEntities(Fenvolia.cSupport.Workflow.Entities.IApprover approver)
    {
      List<IApprover> iApprovers = new List<IApprover>();
      IApprover iApprover = GetIApproverEntity(approver);
      iApprovers.Add(iApprover);
      return iApprovers;
    }

    /// <summary>
    /// Any ApprovalMethod other than Serial becomes Concurrent.
    /// </summary>
    private Entities.ApprovalCycleNotificationOrderType GetApprovalCycleType(ApprovalMethod approvalMethod)
    {
      if (approvalMethod == ApprovalMethod.Serial)
      {
        return Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType.Serial;
      }
      else
      {
        return Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType.Concurrent;
      }
    }

    /// <summary>
    /// Loads the work item with the notification span for the given context. An unmatched context
    /// falls back to an incident lookup with the same id.
    /// </summary>
    private Entities.IWorkItem GetWorkItemEntity(ApprovalContext approvalContext, int id)
    {
      if (approvalContext == ApprovalContext.Incident)
      {
        return GetIncidentEntity(id);
      }
      else if (approvalContext == ApprovalContext.Change)
      {
        return GetChangeEntity(id);
      }
      else if (approvalContext == ApprovalContext.Purchase)
      {
        return GetPurchaseEntity(id);
      }

      return GetIncidentEntity(id);
    }

    /// <summary>
    /// The span starts with nothing loaded (false) and switches on only the status, number, SLA and
    /// workflow fields that the notification builder and approver updates read.
    /// </summary>
    private Entities.Incident GetIncidentEntity(int id)
    {
      // Get the Incident with spans necessary for sending notifications.
      Entities.LoadSpans.IncidentLoadSpan span = new Entities.LoadSpans.IncidentLoadSpan(false);
      span.CurrentApprovalWorkflowGuid.Load = true;
      span.Status.Load = true;
      span.Status.Label.Load = true;
      span.EffectiveSla.Load = true;
      span.Number.Load = true;
      span.CurrentWorkflowGroup.Load = true;
      span.CurrentApprovalCycle.Load = true;
      return Services.IncidentService.Get(id, span);
    }

    private Entities.Change GetChangeEntity(int id)
    {
      // Get the Change with spans necessary for sending notifications.
      Entities.LoadSpans.ChangeLoadSpan span = new Entities.LoadSpans.ChangeLoadSpan(false);
      span.CurrentApprovalWorkflowGuid.Load = true;
      span.Status.Load = true;
      span.Status.Label.Load = true;
      span.EffectiveSla.Load = true;
      span.Number.Load = true;
      span.CurrentApprovalWorkflowGuid.Load = true;
      span.CurrentWorkflowGroup.Load = true;
      span.CurrentApprovalCycle.Load = true;
      return Services.ChangeService.Get(id, span);
    }

    /// <summary>
    /// Unlike incidents and changes, no effective SLA is loaded, but ApprovalState is.
    /// </summary>
    private Entities.Purchase GetPurchaseEntity(int id)
    {
      // Get the Purchase with spans necessary for sending notifications.
      Entities.LoadSpans.PurchaseLoadSpan span = new Entities.LoadSpans.PurchaseLoadSpan(false);
      span.CurrentApprovalWorkflowGuid.Load = true;
      span.Status.Load = true;
      span.Status.Label.Load = true;
      span.Number.Load = true;
      span.ApprovalState.Load = true;
      span.CurrentApprovalWorkflowGuid.Load = true;
      span.CurrentApprovalCycle.Load = true;
      span.CurrentWorkflowGroup.Load = true;
      return Services.PurchaseService.Get(id, span);
    }

    /// <summary>
    /// A wider span than the notification one. It covers the final approval and decline statuses,
    /// the status type for the Closed check, the current SLA matrix and effective SLA fields for
    /// SaveForApprovals, IssueResolution for closing child incidents, and the workflow guid and
    /// group for the parent and child checks.
    /// </summary>
    private Entities.Incident GetIncidentEntityForFinalAction(int id)
    {
      // Get the Incident with spans necessary for sending notifications.
      Entities.LoadSpans.IncidentLoadSpan span = new Entities.LoadSpans.IncidentLoadSpan(false);
      span.Status.Load = true;
      span.EffectiveSla.Load = true;
      span.Number.Load = true;
      span.CurrentSlaMatrix.LoadAllProperties();
      span.CurrentApprovalCycle.Load = true;
      span.CurrentApprovalCycle.Name.Load = true;
      span.Status.Type.Load = true;
      span.Status.Label.Load = true;
      span.CurrentApprovalCycle.FinalApprovalStatus.Load = true;
      span.CurrentApprovalCycle.FinalDeclineStatus.Load = true;
      span.LastEscalationDate.Load = true;
      span.CreatedDate.Load = true;
      span.EffectiveSla.ClosureExceededThreshold.Load = true;
      span.EffectiveSla.Name.Load = true;
      span.EffectiveSla.BlockedDates.Load = true;
      span.EffectiveSla.EscalationType.Load = true;
      span.EffectiveSla.DaysOpen.Load = true;
      span.CreatedDate.Load = true;
      span.Source.Load = true;
      span.CurrentSlaMatrix.EffectiveSla.Name.Load = true;

      // Completedness for closure
      span.IssueResolution.Load = true;

      // For child incidents
      span.CurrentApprovalWorkflowGuid.Load = true;
      span.CurrentWorkflowGroup.Load = true;
      span.CurrentApprovalCycle.Load = true;
      return Services.IncidentService.Get(id, span);
    }

    /// <summary>
    /// Loads the final change statuses, the status type and label, the SLA fields, Results and the
    /// workflow links used when a change is closed and workflow changes are generated.
    /// </summary>
    private Entities.Change GetChangeEntityForFinalAction(int id)
    {
      // Get the Change with spans necessary for sending notifications.
      Entities.LoadSpans.ChangeLoadSpan span = new Entities.LoadSpans.ChangeLoadSpan(false);
      span.CurrentApprovalWorkflowGuid.Load = true;
      span.Status.Load = true;
      span.EffectiveSla.Load = true;
      span.Number.Load = true;
      span.CurrentApprovalCycle.Load = true;
      span.CurrentApprovalCycle.Name.Load = true;
      span.Status.Type.Load = true;
      span.Status.Label.Load = true;
      span.CurrentApprovalCycle.FinalApprovalChangeStatus.Load = true;
      span.CurrentApprovalCycle.FinalDeclineChangeStatus.Load = true;
      span.LastEscalationDate.Load = true;
      span.CreatedDate.Load = true;
      span.EffectiveSla.ClosureExceededThreshold.Load = true;
      span.EffectiveSla.Name.Load = true;
      span.EffectiveSla.BlockedDates.Load = true;
      span.EffectiveSla.EscalationType.Load = true;
      span.EffectiveSla.DaysOpen.Load = true;
      span.CreatedDate.Load = true;

      // Completedness for closure
      span.Results.Load = true;

      // For child Changes
      span.CurrentWorkflowGroup.Load = true;
      span.CurrentApprovalCycle.Load = true;
      span.Workflow.Workflow.Load = true;

      return Services.ChangeService.Get(id, span);
    }

    /// <summary>
    /// Loads the cycle name, the final purchase statuses and the status type and label needed for
    /// the closure check and the history text. No SLA fields are loaded, because the purchase path
    /// saves no SLA matrix.
    /// </summary>
    private Entities.Purchase GetPurchaseEntityForFinalAction(int id)
    {
      // Get the Purchase with spans necessary for sending notifications.
      Entities.LoadSpans.PurchaseLoadSpan span = new Entities.LoadSpans.PurchaseLoadSpan(false);
      span.CurrentApprovalWorkflowGuid.Load = true;
      span.Status.Load = true;
      span.Number.Load = true;
      span.CurrentApprovalCycle.Load = true;
      span.CurrentApprovalCycle.Name.Load = true;
      span.Status.Type.Load = true;
      span.Status.Label.Load = true;
      span.CurrentApprovalCycle.FinalApprovalPurchaseStatus.Load = true;
      span.CurrentApprovalCycle.FinalDeclinePurchaseStatus.Load = true;
      span.CreatedDate.Load = true;
      span.CurrentWorkflowGroup.Load = true;
      span.CurrentApprovalCycle.Load = true;

      return Services.PurchaseService.Get(id, span);
    }

    /// <summary>
    /// Loads the stored cycle with its approvers, verdict thresholds, order type and the initial
    /// status for all three item kinds. Each caller then reads only the initial status that fits
    /// its context.
    /// </summary>
    private Entities.ApprovalCycle GetApprovalCycleEntity(int id)
    {
      Entities.LoadSpans.ApprovalCycleLoadSpan span = new Entities.LoadSpans.ApprovalCycleLoadSpan(false);
      span.Approvers.Load = true;
      span.Name.Load = true;
      span.NumberOfVerdictsToApprove.Load = true;
      span.NumberOfVerdictsToDecline.Load = true;
      span.NotificationOrderType.Load = true;
      span.InitialStatus.Load = true;
      span.InitialStatus.Label.Load = true;
      span.InitialChangeStatus.Load = true;
      span.InitialChangeStatus.Label.Load = true;
      span.InitialPurchaseStatus.Load = true;
      span.InitialPurchaseStatus.Label.Load = true;

      Entities.ApprovalCycle appCycle = Services.ApprovalCycleService.Get(id, span);
      // Sorting by Sequence is what makes Approvers[0] the first serial approver in the
      // initializers, and what fixes the order in which MapApprovalCycle fills Approvers and
      // PendingApprovers.
      appCycle.Approvers.Sort("Sequence");
      return appCycle;
    }

    /// <summary>
    /// Unlike GetIApproverEntity, this fetches the approver through its service with an empty load
    /// span, and it throws instead of returning null for an unknown type. Its result is used only
    /// to clear pending requests.
    /// </summary>
    private Entities.IApprover GetApproverEntity(Fenvolia.cSupport.Workflow.Entities.IApprover approver)
    {
      if (approver.Type == ApproverType.Customer)
      {
        return Services.CustomerService.Get(approver.Id, new Entities.LoadSpans.CustomerLoadSpan(false));
      }
      else if (approver.Type == ApproverType.SupportRepresentative)
      {
        return Services.SupportRepresentativeService.Get(approver.Id, new Entities.LoadSpans.SupportRepresentativeLoadSpan(false));
      }
      else
      {
        throw new Exceptions.FenvoliaException("Workflow approver type is unknown. Expected a customer or a support representative.");
      }
    }

    /// <summary>
    /// Starts an incident approval cycle. In order, it maps the stored cycle into the workflow
    /// cycle and seeds PendingApprovers, records history for any different cycle that was current,
    /// points the incident at the new cycle and workflow, sets the current approvers, and moves the
    /// status to the cycle's InitialStatus if it differs. From the second cycle on (index not 0) it
    /// builds a history entry. It then commits all of this in one transaction and afterwards sends
    /// the ApprovalCycleInitiated notification.
    /// </summary>
    private void InitializeIncidentApprovalCycle(ref ApprovalCycle approvalCycle, int index, ref DateTime modifiedDateTime)
    {
      // Add a load span entries for the data you want the reload to fetch..

      // Used for sending notifications in the first approval cycle.
      Incident incident = GetIncidentEntity(approvalCycle.ContextId);

      // Extra incident for updating the sla matrix
      Incident origIncident = (Incident)incident.Clone();

      Entities.ApprovalCycle appCycle = GetApprovalCycleEntity(approvalCycle.Identifier);

      // Because approvalCycle is a ref parameter, the mapped name, thresholds and approvers reach
      // IntitializeApprovalCycle's caller.
      MapApprovalCycle(appCycle, ref approvalCycle);

      approvalCycle.DateInitialized = modifiedDateTime;

      // PendingApprovers starts as a copy of every approver in Sequence order. AddRange appends,
      // so any entries already present stay in front of the copied ones.
      approvalCycle.PendingApprovers.AddRange(approvalCycle.Approvers.ToArray());

      Entities.WorkflowApprovalCycle backHistory = null;
      // True only when the incident has a saved current cycle with a different identifier. For
      // example, current 7 and new 9 gives true; current 7 and new 7, or no saved current cycle,
      // gives false.
      bool previousApprovalCycleExists = !incident.CurrentApprovalCycle.IsNew && incident.CurrentApprovalCycle.Identifier != approvalCycle.Identifier;
      if (previousApprovalCycleExists)
      {
        // Record the previous approval history
        backHistory = Services.WorkItemService.RecordPreviousApprovalHistoryEntry(incident, backHistory);
      }

      // Update the current approval cycle
      incident.CurrentApprovalCycle = new Entities.ApprovalCycle(approvalCycle.Identifier);
      incident.CurrentApprovalWorkflowGuid = approvalCycle.WorkflowId;
      incident.ModifiedDate = modifiedDateTime;
      incident.ModifiedBy = new Entities.SupportRepresentative();

      if (approvalCycle.NotificationOrderType == ApprovalMethod.Serial)
      {
        // Serial cycles make only the first approver in Sequence current. An empty approver list
        // would make this index throw.
        Entities.IApprover pendingApprover = appCycle.Approvers[0].Entity;
        Services.ApproverService.SetCurrentApprover(incident, pendingApprover);
      }
      else
      {
        // Concurrent cycles make every configured approver current at once.
        List<Entities.IApprover> pendingApprovers = new List<Entities.IApprover>();
        foreach (Entities.Approver a in appCycle.Approvers)
        {
          pendingApprovers.Add(a.Entity);
        }

        Services.ApproverService.SetCurrentApprovers(incident, pendingApprovers);
      }

      // Get the initial and current statuses of the incident
      bool updateStatus = incident.Status != appCycle.InitialStatus;

      Entities.IncidentAuditHistory auditEntry = null;
      if (updateStatus)
      {
        // Update status and create the audit history entry
        auditEntry = new Entities.IncidentAuditHistory();
        auditEntry.CreatedDate = modifiedDateTime;
        auditEntry.IncidentNumber = incident.Number;
        auditEntry.Owner = new Entities.SupportRepresentative();
        auditEntry.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.", incident.Status.Label, appCycle.InitialStatus.Label);

        incident.Status = appCycle.InitialStatus;
      }

      // Generate the approval history entry.
      Entities.IncidentApprovalHistory historyEntry = null;

      // Don't create an Approval History entry for the initial approval cycle
      Entities.WorkflowApprovalCycleHistory nextHistory = null;
      // Index 0 is the first cycle of the workflow: no approval history entry is created, and
      // therefore no link to a previous cycle is saved either.
      if (index != 0)
      {
        historyEntry = new Entities.IncidentApprovalHistory();
        historyEntry.CreatedDate = modifiedDateTime;
        historyEntry.IncidentNumber = incident.Number;
        historyEntry.Owner = new Entities.SupportRepresentative();
        // For a second cycle named "Finance" that changes the status to "Pending", the entry reads
        // "- Finance approval cycle initiated." followed by "- Status changed <b>To:</b> Pending
        // due to initiation.", each line ending with Environment.NewLine.
        string entry = string.Format("- {0} approval cycle initiated.{1}", appCycle.Name, Environment.NewLine);
        if (updateStatus)
        {
          entry += string.Format("- Status changed <b>To:</b> {0} due to initiation.{1}", appCycle.InitialStatus.Label, Environment.NewLine);
        }
        historyEntry.Entry = entry;

        if (previousApprovalCycleExists)
        {
          Services.WorkItemService.RecordNewApprovalCycleInfo(incident);
        }
      }

      try
      {
        Fenvolia.Data.Access.TransactionManager.BeginTransaction();

        // The SLA matrix is recalculated only when the status moved and the incident has a saved
        // effective SLA, comparing against the clone taken at load time.
        if (updateStatus && !incident.EffectiveSla.IsNew)
        {
          incident.CurrentSlaMatrix = Services.ServiceLevelAgreementMatrixService.SaveForApprovals(incident, origIncident);
        }

        using (Providers.IncidentProvider provider = new Providers.IncidentProvider())
        {
          provider.Update(incident);
        }

        if (updateStatus)
        {
          Services.IncidentAuditHistoryService.Save(auditEntry);

          incident.LoadSpan.StatusTimelineEvents.Load = true;
          Services.WorkItemService.RecordTimelineEvents(incident, false, false, true, false);
        }

        if (historyEntry != null)
        {
          // The history entry is saved before the link is built, because the link needs the
          // identifier the save assigns.
          Services.IncidentApprovalHistoryService.Save(historyEntry);

          if (previousApprovalCycleExists && backHistory != null)
          {
            nextHistory = new Entities.WorkflowApprovalCycleHistory();
            // The link ties the new cycle's history entry to the previous cycle's record, with
            // IsAfter set to true and Synopsis set to "Approved".
            nextHistory.IncidentApprovalHistoryEntry = new Entities.IncidentApprovalHistory(historyEntry.Identifier);
            nextHistory.IsAfter = true;
            nextHistory.Synopsis = "Approved";
            nextHistory.WorkflowApprovalCycle = new Entities.WorkflowApprovalCycle(backHistory.Identifier);
            Services.WorkflowApprovalCycleHistoryService.Save(nextHistory);
          }
        }
        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();

        // The notification runs only after the commit, so a rolled-back initialization sends
        // nothing. It goes to every configured approver with a null response.
        SendNotifications(approvalCycle, null, IncidentNotifcationEvent.ApprovalCycleInitiated);
      }
      catch (Exception ex)
      {
        if (Fenvolia.Data.Access.TransactionManager.InTransaction) Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);
        throw;
      }
    }

    /// <summary>
    /// Same sequence as the incident initializer, using the change's InitialChangeStatus, but with
    /// no SLA matrix save.
    /// </summary>
    private void InitializeChangeApprovalCycle(ref ApprovalCycle approvalCycle, int index, ref DateTime modifiedDateTime)
    {
      // Add a load span entries for the data you want the reload to fetch..
      Change change = GetChangeEntity(approvalCycle.ContextId);
      Change origChange = (Change)change.Clone();

      Entities.ApprovalCycle appCycle = GetApprovalCycleEntity(approvalCycle.Identifier);

      MapApprovalCycle(appCycle, ref approvalCycle);

      approvalCycle.DateInitialized = modifiedDateTime;

      approvalCycle.PendingApprovers.AddRange(approvalCycle.Approvers.ToArray());

      Entities.WorkflowApprovalCycle backHistory = null;
      // As for incidents: true only when a saved current cycle exists and has a different
      // identifier from the one being initialized.
      bool previousApprovalCycleExists = !change.CurrentApprovalCycle.IsNew && change.CurrentApprovalCycle.Identifier != approvalCycle.Identifier;
      if (previousApprovalCycleExists)
      {
        // Record the previous approval history
        backHistory = Services.WorkItemService.RecordPreviousApprovalHistoryEntry(change, backHistory);
      }

      // Update the current approval cycle
      change.CurrentApprovalCycle = new Entities.ApprovalCycle(approvalCycle.Identifier);
      change.CurrentApprovalWorkflowGuid = approvalCycle.WorkflowId;
      change.ModifiedDate = modifiedDateTime;
      change.ModifiedBy = new Entities.SupportRepresentative();

      if (approvalCycle.NotificationOrderType == ApprovalMethod.Serial)
      {
        // Serial cycles make the first approver by Sequence current; concurrent cycles make all of
        // them current.
        Entities.IApprover pendingApprover = appCycle.Approvers[0].Entity;
        Services.ApproverService.SetCurrentApprover(change, pendingApprover);
      }
      else
      {
        List<Entities.IApprover> pendingApprovers = new List<Entities.IApprover>();
        foreach (Entities.Approver a in appCycle.Approvers)
        {
          pendingApprovers.Add(a.Entity);
        }
        Services.ApproverService.SetCurrentApprovers(change, pendingApprovers);
      }

      // Get the initial and current statuses of the change
      bool updateStatus = change.Status != appCycle.InitialChangeStatus;

      Entities.ChangeAuditHistory auditEntry = null;
      if (updateStatus)
      {
        // Update status and create the audit history entry
        auditEntry = new Entities.ChangeAuditHistory();
        auditEntry.CreatedDate = modifiedDateTime;
        auditEntry.ChangeNumber = change.Number;
        auditEntry.Owner = new Entities.SupportRepresentative();
        auditEntry.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.", change.Status.Label, appCycle.InitialChangeStatus.Label);

        change.Status = appCycle.InitialChangeStatus;
      }

      // Generate the approval history entry.
      Entities.ChangeApprovalHistory historyEntry = null;

      // Don't create an Approval History entry for the initial approval cycle
      Entities.WorkflowApprovalCycleHistory nextHistory = null;
      // No history entry for the first cycle, so no link to a previous cycle is written either.
      if (index != 0)
      {
        historyEntry = new Entities.ChangeApprovalHistory();
        historyEntry.CreatedDate = modifiedDateTime;
        historyEntry.ChangeNumber = change.Number;
        historyEntry.Owner = new Entities.SupportRepresentative();
        string entry = string.Format("- {0} approval cycle initiated.{1}", appCycle.Name, Environment.NewLine);
        if (updateStatus)
        {
          entry += string.Format("- Status changed <b>To:</b> {0} due to initiation.{1}", appCycle.InitialChangeStatus.Label, Environment.NewLine);
        }
        historyEntry.Entry = entry;

        if (previousApprovalCycleExists)
        {
          Services.WorkItemService.RecordNewApprovalCycleInfo(change);
        }
      }

      try
      {
        Fenvolia.Data.Access.TransactionManager.BeginTransaction();

        using (Providers.ChangeProvider provider = new Providers.ChangeProvider())
        {
          provider.Update(change);
        }

        if (updateStatus)
        {
          Services.ChangeAuditHistoryService.Save(auditEntry);

          change.LoadSpan.StatusTimelineEvents.Load = true;
          Services.WorkItemService.RecordTimelineEvents(change, false, false, true, false);
        }

        if (historyEntry != null)
        {
          Services.ChangeApprovalHistoryService.Save(historyEntry);

          // The link to the previous cycle's record is saved only when that record was returned
          // and the new history entry already has its identifier.
          if (previousApprovalCycleExists && backHistory != null)
          {
            nextHistory = new Entities.WorkflowApprovalCycleHistory();
            nextHistory.ChangeApprovalHistoryEntry = new Entities.ChangeApprovalHistory(historyEntry.Identifier);
            nextHistory.IsAfter = true;
            nextHistory.Synopsis = "Approved";
            nextHistory.WorkflowApprovalCycle = new Entities.WorkflowApprovalCycle(backHistory.Identifier);
            Services.WorkflowApprovalCycleHistoryService.Save(nextHistory);
          }
        }
        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();

        // Sent after the commit, to every configured approver with a null response.
        SendChangeNotifications(approvalCycle, null, ChangeNotificationEvent.ApprovalCycleInitiated);
      }
      catch (Exception ex)
      {
        if (Fenvolia.Data.Access.TransactionManager.InTransaction) Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);
        throw;
      }
    }

    /// <summary>
    /// Same sequence as the incident initializer, using InitialPurchaseStatus, but with no SLA
    /// matrix save and no timeline events.
    /// </summary>
    private void InitializePurchaseApprovalCycle(ref ApprovalCycle approvalCycle, int index, ref DateTime modifiedDateTime)
    {
      // Add a load span entries for the data you want the reload to fetch..
      Purchase purchase = GetPurchaseEntity(approvalCycle.ContextId);
      Purchase origPurchase = (Purchase)purchase.Clone();

      Entities.ApprovalCycle appCycle = GetApprovalCycleEntity(approvalCycle.Identifier);

      MapApprovalCycle(appCycle, ref approvalCycle);

      approvalCycle.DateInitialized = modifiedDateTime;

      approvalCycle.PendingApprovers.AddRange(approvalCycle.Approvers.ToArray());

      Entities.WorkflowApprovalCycle backHistory = null;
      // True only when the purchase has a saved current cycle that is not the one being
      // initialized.
      bool previousApprovalCycleExists = !purchase.CurrentApprovalCycle.IsNew && purchase.CurrentApprovalCycle.Identifier != approvalCycle.Identifier;
      if (previousApprovalCycleExists)
      {
        // Record the previous approval history
        backHistory = Services.WorkItemService.RecordPreviousApprovalHistoryEntry(purchase, backHistory);
      }

      // Update the current approval cycle
      purchase.CurrentApprovalCycle = new Entities.ApprovalCycle(approvalCycle.Identifier);
      purchase.CurrentApprovalWorkflowGuid = approvalCycle.WorkflowId;
      purchase.ModifiedDate = modifiedDateTime;
      purchase.ModifiedBy = new Entities.SupportRepresentative();

      if (approvalCycle.NotificationOrderType == ApprovalMethod.Serial)
      {
        // Serial cycles make the first approver by Sequence current; concurrent cycles make all of
        // them current.
        Entities.IApprover pendingApprover = appCycle.Approvers[0].Entity;
        Services.ApproverService.SetCurrentApprover(purchase, pendingApprover);
      }
      else
      {
        List<Entities.IApprover> pendingApprovers = new List<Entities.IApprover>();
        foreach (Entities.Approver a in appCycle.Approvers)
        {
          pendingApprovers.Add(a.Entity);
        }
        Services.ApproverService.SetCurrentApprovers(purchase, pendingApprovers);
      }

      // Get the initial and current statuses of the purchase
      bool updateStatus = purchase.Status != appCycle.InitialPurchaseStatus;

      Entities.PurchaseAuditHistory auditEntry = null;
      if (updateStatus)
      {
        // Update status and create the audit history entry
        auditEntry = new Entities.PurchaseAuditHistory();
        auditEntry.CreatedDate = modifiedDateTime;
        auditEntry.PurchaseNumber = purchase.Number;
        auditEntry.Owner = new Entities.SupportRepresentative();
        auditEntry.Entry = string.Format("- Changed Status <b>From:</b> {0} <b>To:</b> {1}.", purchase.Status.Label, appCycle.InitialPurchaseStatus.Label);

        purchase.Status = appCycle.InitialPurchaseStatus;
      }

      // Generate the approval history entry.
      Entities.PurchaseApprovalHistory historyEntry = null;

      // Don't create an Approval History entry for the initial approval cycle
      Entities.WorkflowApprovalCycleHistory nextHistory = null;
      // Index 0 skips the history entry and therefore the link to any previous cycle.
      if (index != 0)
      {
        historyEntry = new Entities.PurchaseApprovalHistory();
        historyEntry.CreatedDate = modifiedDateTime;
        historyEntry.PurchaseNumber = purchase.Number;
        historyEntry.Owner = new Entities.SupportRepresentative();
        string entry = string.Format("- {0} approval cycle initiated.{1}", appCycle.Name, Environment.NewLine);
        if (updateStatus)
        {
          entry += string.Format("- Status changed <b>To:</b> {0} due to initiation.{1}", appCycle.InitialPurchaseStatus.Label, Environment.NewLine);
        }
        historyEntry.Entry = entry;

        if (previousApprovalCycleExists)
        {
          Services.WorkItemService.RecordNewApprovalCycleInfo(purchase);
        }
      }

      try
      {
        Fenvolia.Data.Access.TransactionManager.BeginTransaction();

        using (Providers.PurchaseProvider provider = new Providers.PurchaseProvider())
        {
          provider.Update(purchase);
        }

        if (updateStatus)
        {
          Services.PurchaseAuditHistoryService.Save(auditEntry);
        }

        if (historyEntry != null)
        {
          Services.PurchaseApprovalHistoryService.Save(historyEntry);

          // The link to the previous cycle's record is saved only after the new history entry has
          // its identifier.
          if (previousApprovalCycleExists && backHistory != null)
          {
            nextHistory = new Entities.WorkflowApprovalCycleHistory();
            nextHistory.PurchaseApprovalHistoryEntry = new Entities.PurchaseApprovalHistory(historyEntry.Identifier);
            nextHistory.IsAfter = true;
            nextHistory.Synopsis = "Approved";
            nextHistory.WorkflowApprovalCycle = new Entities.WorkflowApprovalCycle(backHistory.Identifier);
            Services.WorkflowApprovalCycleHistoryService.Save(nextHistory);
          }
        }
        Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();

        // Sent after the commit, to every configured approver, with a blank representative as the
        // acting approver.
        SendPurchaseNotifications(approvalCycle, null, PurchaseNotificationEvent.ApprovalCycleInitiated);
      }
      catch (Exception ex)
      {
        if (Fenvolia.Data.Access.TransactionManager.InTransaction) Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(ex);
        throw;
      }
    }
    #endregion
    #endregion
  }
}
