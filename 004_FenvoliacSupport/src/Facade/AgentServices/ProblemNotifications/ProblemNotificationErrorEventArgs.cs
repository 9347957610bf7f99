/*
 * Carries a problem notification and the exception raised while handling it, as the payload of an
 * error event. Both values are set once by the constructor and exposed only through read-only
 * properties; neither is checked for null.
 */
#region Using Directives

using System;
using Fenvolia.cSupport.Entities;

#endregion

namespace Fenvolia.cSupport.Facade.AgentServices.ProblemNotifications
{
    public class ProblemNotificationErrorEventArgs : EventArgs
    {
        #region Fields

        readonly ProblemNotification _problemNotification;
        readonly Exception _exception;

        #endregion Fields

        #region Constructors

        public ProblemNotificationErrorEventArgs(ProblemNotification problemNotification, Exception exception)
        {
            _problemNotification = problemNotification;
            _exception = exception;
        }

        #endregion Constructors

        #region Properties

        public ProblemNotification ProblemNotification
        {
            get { return _problemNotification; }
        }

        public Exception Exception
        {
            get { return _exception; }
        }

        #endregion
    }
}
