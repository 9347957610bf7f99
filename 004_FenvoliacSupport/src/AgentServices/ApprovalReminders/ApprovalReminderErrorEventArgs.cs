/*
 * Carries one pending approval request and the exception raised while reminding about it, as the
 * payload of the reminder handler's error event. Both values are set once in the constructor and
 * exposed read-only; neither is checked for null.
 */
#region Using Directives

using System;
using Fenvolia.cSupport.Entities;

#endregion

namespace Fenvolia.cSupport.AgentServices.ApprovalReminders
{
    public class ApprovalReminderErrorEventArgs : EventArgs
    {
        #region Fields

        private readonly PendingApprovalRequest pendingRequest;
        private readonly Exception exception;

        #endregion

        #region Constructors

        public ApprovalReminderErrorEventArgs(PendingApprovalRequest pendingRequest, Exception exception)
        {
            this.pendingRequest = pendingRequest;
            this.exception = exception;
        }

        #endregion

        #region Properties

        public PendingApprovalRequest PendingRequest
        {
            get { return pendingRequest; }
        }

        public Exception Exception
        {
            get { return exception; }
        }

        #endregion
    }
}
