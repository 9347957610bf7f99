using System;
using System.Collections.Generic;
using System.ServiceModel;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Workflow.Entities;

namespace Fenvolia.cSupport.Workflow.ServiceModel
{
	/// <summary>
	/// Provides a WCF client for the workflow service
	/// </summary>
	[ServiceContract]
	public class WorkflowServiceClient : IWorkflowService
	{
		/// <summary>
		/// Executes the action using the service client
		/// </summary>
		/// <typeparam name="T">Service type</typeparam>
		/// <param name="action">Method that uses the channel</param>
		private static void UseServiceClient<T>(Action<T> action)
		{
			// Endpoint configuration name. ChannelFactory looks it up in the application config,
			// so it must match the entry there.
			var binding = "NetNamedPipeBinding_IWorkflowService";
			ChannelFactory<T> factory = null;
			T channel = default(T);

			try
			{
				// Each call builds its own factory and channel and closes both, so nothing is
				// shared between calls.
				factory = new ChannelFactory<T>(binding);
			}
			catch (Exception exception)
			{
				var message = string.Format("Unable to initialize client communication channel for binding {0}.", binding);
				throw new Exception(message, exception);
			}

			try
			{
				channel = factory.CreateChannel();
			}
			catch (Exception exception)
			{
				// The caller never receives the factory, so it is closed here before rethrowing.
				factory.Close();
				var message = string.Format("Unable to create client communication channel for binding {0}.", binding);
				throw new Exception(message, exception);
			}

			try
			{
				// Close runs only after the action succeeds. On any failure both objects are
				// aborted instead, because Close on a faulted channel throws.
				action(channel);
				((IClientChannel)channel).Close();
				factory.Close();
			}
			catch (Exception exception)
			{
				((IClientChannel)channel).Abort();
				factory.Abort();
				// Every failure reaches the caller as a plain Exception, with the original error
				// as the inner exception.
				var message = string.Format("Unable to perform client action for binding {0}.", binding);
				throw new Exception(message, exception);
			}
		}

		/// <summary>
		/// Intitializes a new workflow
		/// </summary>
		/// <param name="approvalCycles">Approval cycles</param>
		/// <returns>WorkflowId</returns>
		public Guid Initiate(ApprovalContext context, int contextId, List<ApprovalCycle> approvalCycles)
		{
			var result = Guid.Empty;
			// Service errors raised inside the action are published and swallowed, so the caller
			// gets Guid.Empty instead of an exception. Only channel setup or close failures
			// propagate.
			UseServiceClient<IWorkflowService>(client =>
				{
					try
					{
						result = client.Initiate(context, contextId, approvalCycles);
					}
					catch (Exception exception)
					{
						ExceptionManager.Publish(exception);
						result = Guid.Empty;
					}
				}
			);
			return result;
		}

		/// <summary>
		/// Appends more approval cycles to the already running workflow
		/// </summary>
		/// <param name="workflowId">Workflow id</param>
		/// <param name="approvalCycles"></param>
		public void AppendApprovalCycles(Guid workflowId, List<ApprovalCycle> approvalCycles)
		{
			// Service errors are only published, so the caller cannot tell whether the cycles were
			// appended.
			UseServiceClient<IWorkflowService>(client =>
				{
					try
					{
						client.AppendApprovalCycles(workflowId, approvalCycles);
					}
					catch (Exception exception)
					{
						ExceptionManager.Publish(exception);
					}
				}
			);
		}

		/// <summary>
		/// Sets the receipt that the current Approval state has been signed.
		/// </summary>
		/// <param name="workflowId">Workflow Id</param>
		public void Approve(Guid workflowId, Approver approver)
		{
			// The shorter overloads pass null for a missing overrider and an empty string for a
			// missing comment.
			Approve(workflowId, approver, null, string.Empty);
		}

		/// <summary>
		/// Sets the receipt that the current approval has been signed.
		/// </summary>
		/// <param name="workflowId">Workflow Id</param>
		public void Approve(Guid workflowId, Approver approver, Approver overrider)
		{
			Approve(workflowId, approver, overrider, string.Empty);
		}

		/// <summary>
		/// Sets the receipt that the current approval top of the stack has been signed.
		/// </summary>
		/// <param name="workflowId">WorkflowId</param>
		/// <param name="approver">Approver</param>
		/// <param name="comment">Comment</param>
		public void Approve(Guid workflowId, Approver approver, string comment)
		{
			Approve(workflowId, approver, null, comment);
		}

		/// <summary>
		/// Sets the receipt that the current approval top of the stack has been signed.
		/// </summary>
		/// <param name="workflowId">WorkflowId</param>
		/// <param name="approver">Approver</param>
		/// <param name="overrider">Overrider</param>
		/// <param name="comment">Comment</param>
		public void Approve(Guid workflowId, Approver approver, Approver overrider, string comment)
		{
			// Service errors are published, not rethrown, so a failed approval returns normally.
			UseServiceClient<IWorkflowService>(client =>
				{
					try
					{
						client.Approve(workflowId, approver, overrider, comment);
					}
					catch (Exception exception)
					{
						ExceptionManager.Publish(exception);
					}
				}
			);
		}

		/// <summary />
		public void Decline(Guid workflowId, Approver approver, string comment)
		{
			Decline(workflowId, approver, null, comment);
		}

		/// <summary />
		public void Decline(Guid workflowId, Approver approver, Approver overrider, string comment)
		{
			UseServiceClient<IWorkflowService>(client =>
				{
					try
					{
						client.Decline(workflowId, approver, overrider, comment);
					}
					catch (Exception exception)
					{
						ExceptionManager.Publish(exception);
					}
				}
			);
		}

		/// <summary />
		public void Comment(Guid workflowId, Approver approver, string comment)
		{
			UseServiceClient<IWorkflowService>(client =>
				{
					try
					{
						client.Comment(workflowId, approver, comment);
					}
					catch (Exception exception)
					{
						ExceptionManager.Publish(exception);
					}
				}
			);
		}

		/// <summary />
		public void Cancel(Guid workflowId, Approver approver, string comment)
		{
			UseServiceClient<IWorkflowService>(client =>
				{
					try
					{
						client.Cancel(workflowId, approver, comment);
					}
					catch (Exception exception)
					{
						ExceptionManager.Publish(exception);
					}
				}
			);
		}
	}
}
