// The approval workflow that ApprovalWorkflowHostService starts for every approval run. It is
// Windows Workflow Foundation 3 code written without XOML or designer files. Under Mono 6.8,
// System.Workflow.* are empty shells: this compiles against the .NET Framework 4.8 reference
// assemblies, but it runs only on the .NET Framework's workflow runtime, not here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using Fenvolia.cSupport.Workflow.Entities;
using Fenvolia.cSupport.Workflow.LocalServcies;

namespace Fenvolia.cSupport.Workflow.Library
{
	/// <summary>
	/// Runs the approval cycles of one incident, change or purchase through
	/// <see cref="IApprovalWorkflowService"/>.
	/// </summary>
	/// <remarks>
	/// The workflow waits for <see cref="IApprovalWorkflowService.Initiated"/>, then runs the cycles
	/// in order. Each cycle is initialized and its approvers are invited: the first pending approver
	/// of a serial cycle, every approver of a concurrent one. The workflow then listens for
	/// answers until the cycle's verdict counts decide it. An approval that decides the cycle ends it
	/// as approved and the next cycle starts. A decline that decides it ends the whole run, and so
	/// does a cancellation. Appended cycles join the end of the queue. The activities only wait for
	/// events; the decisions are made in the handlers of <see cref="ApprovalServiceActivity"/>
	/// steps, which call the local service. The fields of the workflow are its state and are
	/// persisted with it while it is idle.
	/// </remarks>
	public sealed class ApprovalWorkflow : SequentialWorkflowActivity
	{
		/// <summary>
		/// How the counted answers stand for the current cycle.
		/// </summary>
		private enum Verdict
		{
			Pending,
			Approved,
			Declined
		}

		private List<ApprovalCycle> approvalCycles = new List<ApprovalCycle>();
		private int cycleIndex;
		private int approvals;
		private int declines;
		private bool isFinished;
		private ApprovalResponse response;

		/// <summary>
		/// Builds the activity tree: wait for the initiation, start the first cycle, answer events
		/// while the run lasts, then finalize.
		/// </summary>
		public ApprovalWorkflow()
		{
			CanModifyActivities = true;

			CodeCondition isRunning = new CodeCondition();
			isRunning.Condition += new EventHandler<ConditionalEventArgs>(IsRunning);

			ListenActivity waitForAnswer = new ListenActivity();
			waitForAnswer.Name = "waitForAnswer";
			waitForAnswer.Activities.Add(Branch("Approved", new EventHandler<ExternalDataEventArgs>(OnAnswered), new EventHandler<ApprovalServiceEventArgs>(ProcessApproval)));
			waitForAnswer.Activities.Add(Branch("Declined", new EventHandler<ExternalDataEventArgs>(OnAnswered), new EventHandler<ApprovalServiceEventArgs>(ProcessDecline)));
			waitForAnswer.Activities.Add(Branch("Commented", new EventHandler<ExternalDataEventArgs>(OnAnswered), new EventHandler<ApprovalServiceEventArgs>(ProcessComment)));
			waitForAnswer.Activities.Add(Branch("Canceled", new EventHandler<ExternalDataEventArgs>(OnAnswered), new EventHandler<ApprovalServiceEventArgs>(ProcessCancellation)));
			waitForAnswer.Activities.Add(Branch("ApprovalCyclesAppended", new EventHandler<ExternalDataEventArgs>(OnCyclesAppended), null));

			WhileActivity whileRunning = new WhileActivity("whileRunning");
			whileRunning.Condition = isRunning;
			whileRunning.Activities.Add(waitForAnswer);

			Activities.Add(Receive("Initiated", new EventHandler<ExternalDataEventArgs>(OnInitiated)));
			Activities.Add(Step("startFirstCycle", new EventHandler<ApprovalServiceEventArgs>(StartFirstCycle)));
			Activities.Add(whileRunning);
			Activities.Add(Step("finalize", new EventHandler<ApprovalServiceEventArgs>(FinalizeRun)));
			Name = "ApprovalWorkflow";
			CanModifyActivities = false;
		}

		#region Activity Tree

		/// <summary>
		/// Creates the activity that waits for the named event of the local service.
		/// </summary>
		private static HandleExternalEventActivity Receive(string eventName, EventHandler<ExternalDataEventArgs> invoked)
		{
			HandleExternalEventActivity receive = new HandleExternalEventActivity();
			receive.Name = "receive" + eventName;
			receive.InterfaceType = typeof(IApprovalWorkflowService);
			receive.EventName = eventName;
			receive.Invoked += invoked;
			return receive;
		}

		/// <summary>
		/// Creates the activity that hands the local service to a handler of the workflow.
		/// </summary>
		private static ApprovalServiceActivity Step(string name, EventHandler<ApprovalServiceEventArgs> invoking)
		{
			ApprovalServiceActivity step = new ApprovalServiceActivity();
			step.Name = name;
			step.Invoking += invoking;
			return step;
		}

		/// <summary>
		/// Creates a branch of the answer listener: the event, then the step that acts on it, if any.
		/// </summary>
		private static EventDrivenActivity Branch(string eventName, EventHandler<ExternalDataEventArgs> invoked, EventHandler<ApprovalServiceEventArgs> process)
		{
			EventDrivenActivity branch = new EventDrivenActivity("on" + eventName);
			branch.Activities.Add(Receive(eventName, invoked));
			if (process != null)
			{
				branch.Activities.Add(Step("process" + eventName, process));
			}
			return branch;
		}

		#endregion

		#region Events Received

		private void OnInitiated(object sender, ExternalDataEventArgs e)
		{
			approvalCycles.AddRange(((ApprovalInitializeEventArgs)e).ApprovalCycles);
		}

		private void OnCyclesAppended(object sender, ExternalDataEventArgs e)
		{
			approvalCycles.AddRange(((ApprovalInitializeEventArgs)e).ApprovalCycles);
		}

		/// <summary>
		/// Keeps the answer for the step that follows the event.
		/// </summary>
		private void OnAnswered(object sender, ExternalDataEventArgs e)
		{
			response = ((ApprovalResponseEventArgs)e).Response;
		}

		private void IsRunning(object sender, ConditionalEventArgs e)
		{
			e.Result = !isFinished;
		}

		#endregion

		#region Steps

		private void StartFirstCycle(object sender, ApprovalServiceEventArgs e)
		{
			StartCycle(e.Service);
		}

		/// <summary>
		/// Counts an approval. The deciding one ends the cycle as approved and starts the next;
		/// otherwise the pending approvers are updated and, in a serial cycle, the next one invited.
		/// </summary>
		private void ProcessApproval(object sender, ApprovalServiceEventArgs e)
		{
			ApprovalCycle cycle = CurrentCycle;
			int position = RemovePendingApprover(cycle, response.Approver);
			if (position < 0)
			{
				return;
			}
			approvals++;

			Verdict verdict = Decide(cycle);
			if (verdict == Verdict.Approved)
			{
				e.Service.PerformFinalApprovalActions(response, cycle);
				e.Service.PerformApprovalFinalization(cycle);
				cycleIndex++;
				StartCycle(e.Service);
			}
			else if (verdict == Verdict.Declined)
			{
				// Approval can no longer be reached, because too few approvers are left.
				e.Service.PerformFinalDeclineActions(response, cycle);
				e.Service.PerformDeclineFinalization(cycle);
				isFinished = true;
			}
			else
			{
				e.Service.PerformApprovalActions(response, cycle);
				if (cycle.NotificationOrderType == ApprovalMethod.Serial && position == 0)
				{
					e.Service.SendSerialInvitation(cycle);
				}
			}
		}

		/// <summary>
		/// Counts a decline. The deciding one ends the cycle and the run as declined.
		/// </summary>
		private void ProcessDecline(object sender, ApprovalServiceEventArgs e)
		{
			ApprovalCycle cycle = CurrentCycle;
			if (RemovePendingApprover(cycle, response.Approver) < 0)
			{
				return;
			}
			declines++;

			if (Decide(cycle) == Verdict.Declined)
			{
				e.Service.PerformFinalDeclineActions(response, cycle);
				e.Service.PerformDeclineFinalization(cycle);
				isFinished = true;
			}
			else
			{
				e.Service.PerformDeclineActions(response, cycle);
			}
		}

		private void ProcessComment(object sender, ApprovalServiceEventArgs e)
		{
			e.Service.PerformCommentActions(response, CurrentCycle);
		}

		/// <summary>
		/// A cancellation ends the run, whatever the answers so far.
		/// </summary>
		private void ProcessCancellation(object sender, ApprovalServiceEventArgs e)
		{
			ApprovalCycle cycle = CurrentCycle;
			e.Service.PerformCancellationActions(response, cycle);
			e.Service.PerformCancelFinalization(cycle);
			isFinished = true;
		}

		private void FinalizeRun(object sender, ApprovalServiceEventArgs e)
		{
			e.Service.PerformFinalization();
		}

		#endregion

		#region Cycles

		/// <summary>
		/// Gets the cycle being run; null once every cycle has run.
		/// </summary>
		private ApprovalCycle CurrentCycle
		{
			get { return cycleIndex < approvalCycles.Count ? approvalCycles[cycleIndex] : null; }
		}

		/// <summary>
		/// Initializes the cycle at <see cref="cycleIndex"/> and sends its invitations. A cycle
		/// without approvers cannot be answered, so it is approved at once and the next one started.
		/// With no cycle left the run is finished.
		/// </summary>
		private void StartCycle(IApprovalWorkflowService service)
		{
			while (cycleIndex < approvalCycles.Count)
			{
				ApprovalCycle cycle = approvalCycles[cycleIndex];
				approvals = 0;
				declines = 0;
				service.IntitializeApprovalCycle(ref cycle, cycleIndex);
				approvalCycles[cycleIndex] = cycle;

				if (cycle.PendingApprovers.Count > 0)
				{
					if (cycle.NotificationOrderType == ApprovalMethod.Serial)
					{
						service.SendSerialInvitation(cycle);
					}
					else
					{
						service.SendConcurrentInvitations(cycle);
					}
					return;
				}

				Trace.TraceWarning("Approval workflow {0}: cycle {1} has no approvers and is approved without answers.", cycle.WorkflowId, cycle.Identifier);
				service.PerformFinalApprovalActions(new ApprovalResponse(), cycle);
				service.PerformApprovalFinalization(cycle);
				cycleIndex++;
			}
			isFinished = true;
		}

		/// <summary>
		/// Removes the approver from the cycle's pending approvers.
		/// </summary>
		/// <returns>The approver's position in the pending list, or -1 when the approver was not
		/// pending (an answer given twice, or by someone this cycle did not ask); such an answer is
		/// not counted.</returns>
		private static int RemovePendingApprover(ApprovalCycle cycle, Approver approver)
		{
			if (cycle != null && approver != null)
			{
				for (int i = 0; i < cycle.PendingApprovers.Count; i++)
				{
					Approver pending = cycle.PendingApprovers[i];
					if (pending.Id == approver.Id && pending.Type == approver.Type)
					{
						cycle.PendingApprovers.RemoveAt(i);
						return i;
					}
				}
			}
			Trace.TraceWarning("Approval workflow: an answer from an approver who is not pending was ignored.");
			return -1;
		}

		/// <summary>
		/// Decides the cycle from the answers counted. The verdict counts are kept between one and
		/// the number of approvers; a serial cycle needs every approver and one decline. The cycle is
		/// declined as well when the approvers left cannot bring the approvals to their count.
		/// </summary>
		private Verdict Decide(ApprovalCycle cycle)
		{
			int count = Math.Max(cycle.Approvers.Count, 1);
			int toApprove = Math.Min(Math.Max(cycle.NumberOfVerdictsToApprove, 1), count);
			int toDecline = Math.Min(Math.Max(cycle.NumberOfVerdictsToDecline, 1), count);

			if (approvals >= toApprove)
			{
				return Verdict.Approved;
			}
			if (declines >= toDecline || approvals + cycle.PendingApprovers.Count < toApprove)
			{
				return Verdict.Declined;
			}
			return Verdict.Pending;
		}

		#endregion
	}

	/// <summary>
	/// A step of <see cref="ApprovalWorkflow"/>: raises <see cref="Invoking"/> with the workflow's
	/// <see cref="IApprovalWorkflowService"/>, as <see cref="CallExternalMethodActivity"/> finds it,
	/// so that the handler can make several calls and decide between them.
	/// </summary>
	public sealed class ApprovalServiceActivity : Activity
	{
		/// <summary>
		/// The dependency property of <see cref="Invoking"/>.
		/// </summary>
		public static readonly DependencyProperty InvokingEvent = DependencyProperty.Register("Invoking", typeof(EventHandler<ApprovalServiceEventArgs>), typeof(ApprovalServiceActivity));

		/// <summary>
		/// Raised when the step runs.
		/// </summary>
		public event EventHandler<ApprovalServiceEventArgs> Invoking
		{
			add { AddHandler(InvokingEvent, value); }
			remove { RemoveHandler(InvokingEvent, value); }
		}

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			IApprovalWorkflowService service = executionContext.GetService<IApprovalWorkflowService>();
			if (service == null)
			{
				throw new InvalidOperationException("The approval workflow service is not registered with the workflow runtime's ExternalDataExchangeService.");
			}
			RaiseGenericEvent<ApprovalServiceEventArgs>(InvokingEvent, this, new ApprovalServiceEventArgs(service));
			return ActivityExecutionStatus.Closed;
		}
	}

	/// <summary>
	/// Event data of <see cref="ApprovalServiceActivity.Invoking"/>: the local service to call.
	/// </summary>
	public sealed class ApprovalServiceEventArgs : EventArgs
	{
		private readonly IApprovalWorkflowService service;

		public ApprovalServiceEventArgs(IApprovalWorkflowService service)
		{
			this.service = service;
		}

		/// <summary>
		/// Gets the local service the workflow runtime holds.
		/// </summary>
		public IApprovalWorkflowService Service
		{
			get { return service; }
		}
	}
}
