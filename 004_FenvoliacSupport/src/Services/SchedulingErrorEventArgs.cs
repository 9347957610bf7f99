using System;

using Fenvolia.cSupport.Entities;

using ChangeEntity = Fenvolia.cSupport.Entities.Change;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides additional information when a scheduling error occurs.
    /// </summary>
    public class SchedulingErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Each constructor sets only one of incident and change, and the other stays null.
        /// Handlers tell an incident error from a change error by which property is non-null.
        /// </summary>
        private readonly Incident incident = null;
        private readonly ChangeEntity change = null;
        private readonly Exception exception = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulingErrorEventArgs"/> class for an incident.
        /// </summary>
        /// <param name="incident"></param>
        /// <param name="exception"></param>
        public SchedulingErrorEventArgs(Incident incident, Exception exception)
        {
            // Change is left null on this path.
            this.incident = incident;
            this.exception = exception;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulingErrorEventArgs"/> class for a change.
        /// </summary>
        /// <param name="change"></param>
        /// <param name="exception"></param>
        public SchedulingErrorEventArgs(ChangeEntity change, Exception exception)
        {
            // Incident is left null on this path.
            this.change = change;
            this.exception = exception;
        }

        #region Accessors
        /// <summary>
        /// Gets the incident when scheduling error occurs.
        /// </summary>
        /// <value>The incident.</value>
        public Incident Incident
        {
            get { return this.incident; }
        }

        /// <summary>
        /// Gets the change when scheduling error occurs.
        /// </summary>
        /// <value>The change.</value>
        public ChangeEntity Change
        {
            get { return this.change; }
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        public Exception Exception
        {
            // Both constructors set this. It is null only if the caller passed null.
            get { return this.exception; }
        }
        #endregion
    }
}
