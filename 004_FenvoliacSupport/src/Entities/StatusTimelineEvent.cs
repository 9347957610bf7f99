/*
 * Implements ITimelineEvent over the generated status timeline entity, which holds separate
 * incident, problem and change references for both the status and the work item. The interface
 * members pick whichever reference is not new and expose it through a single property. GetEntry
 * formats the event for a representative's time zone.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.Globalization;
using System;

namespace Fenvolia.cSupport.Entities
{
    public class StatusTimelineEvent : Fenvolia.cSupport.Entities.Generated.StatusTimelineEventBase, ITimelineEvent
    {
        #region Constructors

        public StatusTimelineEvent()
            : base(0)
        {
        }

        public StatusTimelineEvent(int identifier)
            : base(identifier, new LoadSpans.StatusTimelineEventLoadSpan(false))
        {
        }

        public StatusTimelineEvent(int identifier, LoadSpans.StatusTimelineEventLoadSpan statusTimelineEventLoadSpan)
            : base(identifier, statusTimelineEventLoadSpan)
        {
        }

        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #region ITimelineEvent Members

        public IStatus Status
        {
            // Checks the incident status first, then the problem status, and falls back to the
            // change status even when that one is also new.
            get { return !IncidentStatus.IsNew ? (IStatus)IncidentStatus : !ProblemStatus.IsNew ? (IStatus)ProblemStatus : (IStatus)ChangeStatus; }
            set
            {
                // A value of any other type, including null, is ignored and leaves all three
                // references unchanged.
                if (value is IncidentStatus)
                    IncidentStatus = value as IncidentStatus;
                else if (value is ProblemStatus)
                    ProblemStatus = value as ProblemStatus;
                else if (value is ChangeStatus)
                    ChangeStatus = value as ChangeStatus;
            }
        }
        
        public string Title
        {
            get { return Status.Display;  }
        }

        public string GetEntry(DateTime endDate, SupportRepresentative rep)
        {
            // Both times are converted to rep's time zone, so rep must not be null. The result
            // reads "start - end: title".
            return String.Format("{0} - {1}: {2}",
                WorldTimeZone.Convert(rep.TimeZone, CreatedDate).ToString(),
                WorldTimeZone.Convert(rep.TimeZone, endDate).ToString(),
                Title);
        }

        public IWorkItem WorkItem
        {
            // The order here is incident, change, then problem, which differs from the status
            // order. The setter stores a new entity built from the identifier, not the passed
            // object.
            get { return !Incident.IsNew ? (IWorkItem)Incident : !Change.IsNew ? (IWorkItem)Change : (IWorkItem)Problem; }
            set 
            {
                if (value is Incident)
                    Incident = new Incident(value.Identifier);
                else if (value is Change)
                    Change = new Change(value.Identifier);
                else if (value is Problem)
                    Problem = new Problem(value.Identifier);
            }
        }

        #endregion
    }
}
