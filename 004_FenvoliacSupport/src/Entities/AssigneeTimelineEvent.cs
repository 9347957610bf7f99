namespace Fenvolia.cSupport.Entities
{
   using System;
   using Fenvolia.cSupport.Entities.Generated;
   using Fenvolia.cSupport.Entities.LoadSpans;
   using Fenvolia.Globalization;

   /// <summary>
   /// A timeline event that's used to track the reassignment or unassignment of a work item
   /// </summary>
   public class AssigneeTimelineEvent : AssigneeTimelineEventBase, ITimelineEvent
   {
       #region Constructors
      public AssigneeTimelineEvent() : base(0)
      {
      }

      public AssigneeTimelineEvent(int identifier) : base(identifier, new AssigneeTimelineEventLoadSpan(false))
      {
      }

      public AssigneeTimelineEvent(int identifier, AssigneeTimelineEventLoadSpan assigneeTimelineEventLoadSpan) : base(identifier, assigneeTimelineEventLoadSpan)
      {
      }
       #endregion

       internal override void SetReadOnly()
      {
         base.SetReadOnly();
      }

       #region ITimelineEvent Members

       /// <summary>
       /// The string to show for this point on the timeline.
       /// </summary>
       public String Title
       {
           // Assignee is never null. An unassigned event holds a blank representative, which IsNew
           // detects.
           get { return this.Assignee.IsNew ? "Unassigned" : this.Assignee.DisplayName; }
       }

       /// <summary>
       /// Returns display string for the selected point on the timeline. If it is the final point, then the end date provided will 
       /// be used (instead of there being no end date).
       /// </summary>
       /// <param name="endDate">The end datetime to show for the selected time period.</param>
       /// <param name="rep">The support representative whose time zone is used for the displayed times.</param>
       public String GetEntry(DateTime endDate, SupportRepresentative rep)
       {
           // Output is "start - end: title". Both times are converted to rep's time zone, so rep
           // must not be null. Reading CreatedDate can trigger a fill.
           return String.Format("{0} - {1}: {2}", 
                                WorldTimeZone.Convert(rep.TimeZone, CreatedDate).ToString(),
                                WorldTimeZone.Convert(rep.TimeZone, endDate).ToString(), 
                                this.Title);

       }

       /// <summary>
       /// The work item which is relevant to this point on the timeline
       /// </summary>
       public IWorkItem WorkItem
       {
           // Precedence is Incident, then Change, then Problem. Problem is returned even when it
           // is new too.
           get { return
               !Incident.IsNew
                      ? (IWorkItem)Incident
                      : (!Change.IsNew ? (IWorkItem)Change : (IWorkItem)Problem); }

           set
           {
               // Only the identifier is kept, in a fresh entity. Other link slots are left
               // unchanged, and any other IWorkItem type is ignored.
               if (value is Incident)
               {
                   Incident = new Incident(value.Identifier);
               }
               else if (value is Change)
               {
                   Change = new Change(value.Identifier);
               }
               else if (value is Problem)
               {
                   Problem = new Problem(value.Identifier);
               }
           }
       }

       #endregion
   }
}
