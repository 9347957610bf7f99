/*
 * Represents a priority change on a work item's timeline. It produces a title and an entry line
 * with times shifted into the rep's time zone, and resolves whether it belongs to an incident,
 * change or problem.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Globalization;

namespace Fenvolia.cSupport.Entities
{
    public class PriorityTimelineEvent : Fenvolia.cSupport.Entities.Generated.PriorityTimelineEventBase, ITimelineEvent
    {
        #region Constructors

        public PriorityTimelineEvent() : base(0) { }
        public PriorityTimelineEvent(int identifier) : base(identifier, new PriorityTimelineEventLoadSpan(false)) { }
        public PriorityTimelineEvent(int identifier, PriorityTimelineEventLoadSpan priorityTimelineEventLoadSpan) : base(identifier, priorityTimelineEventLoadSpan) { }

        #endregion Constructors

        #region Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        public string Title
        {
            get
            {
                // For a Priority whose ToString is High, this returns "High Priority".
                return string.Format("{0} Priority", this.Priority.ToString());
            }
        }

        public string GetEntry(DateTime endDate, SupportRepresentative rep)
        {
            // Both the created date and the given end date are converted into the rep's time zone
            // before being formatted with their default ToString.
            return string.Format("{0} - {1}: {2} Priority",
                WorldTimeZone.Convert(rep.TimeZone,this.CreatedDate).ToString(),
                WorldTimeZone.Convert(rep.TimeZone,endDate).ToString(),
                this.Priority.ToString());
        }
        
		public IWorkItem WorkItem
		{
			get 
			{
				// Checks Incident first, then Change. Problem is returned as the fallback even
				// when it is also new.
				if (!Incident.IsNew)
					return this.Incident;
				else if(!Change.IsNew)
					return this.Change;
				else
					return this.Problem;
			}
			set 
			{
				// Stores a fresh entity that holds only the identifier. Other types are ignored,
				// and the other two references are not cleared, so the getter's
				// Incident-then-Change order decides which one is returned.
				if (value is Incident)
					this.Incident = new Incident(value.Identifier);
				else if (value is Change)
					this.Change = new Change(value.Identifier);
				else if (value is Problem)
					this.Problem = new Problem(value.Identifier);
			}
		}
        #endregion Methods
    }
}
