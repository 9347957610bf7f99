using System;
using System.Data.SqlClient;
using System.Text;
using System.Xml.Serialization;

using Fenvolia.Data;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Globalization;

namespace Fenvolia.cSupport.Entities
{
  public class CategoryTimelineEvent : Generated.CategoryTimelineEventBase, ITimelineEvent
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CategoryTimelineEvent"/> class.
    /// </summary>
    public CategoryTimelineEvent() : base(0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CategoryTimelineEvent"/> class.
    /// </summary>
    /// <param name="identifier">The unique identifier for this entity.</param>
    public CategoryTimelineEvent(int identifier) : base(identifier, new CategoryTimelineEventLoadSpan(false))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CategoryTimelineEvent"/> class.
    /// </summary>
    /// <param name="identifier">The unique identifier for this entity.</param>
    /// <param name="categoryTimelineEventLoadSpan">The load span.</param>
    public CategoryTimelineEvent(int identifier, CategoryTimelineEventLoadSpan categoryTimelineEventLoadSpan)
      : base(identifier, categoryTimelineEventLoadSpan)
    {
    }
    #endregion

    #region Internal methods
    internal override void SetReadOnly()
    {
      base.SetReadOnly();
    }
    #endregion

    #region ITimelineEvent Members

    public string Title
    {
      get
      {
        // "Uncategorized" appears when no saved category is linked.
        if (!this.Category.IsNew)
          return this.Category.DisplayName;
        else
          return "Uncategorized";
      }
    }

    public string GetEntry(DateTime endDate, SupportRepresentative rep)
    {
      // Both times are converted to the representative's time zone, so a null rep throws. The
      // output shape is "start - end: Title".
      return string.Format("{0} - {1}: {2}", WorldTimeZone.Convert(rep.TimeZone, this.CreatedDate).ToString(), WorldTimeZone.Convert(rep.TimeZone, endDate).ToString(), this.Title);
    }

    public IWorkItem WorkItem
    {
      get
      {
        IWorkItem workItem;

        // Incident takes precedence over Change. Problem is returned last even when it is unsaved,
        // so the result is never null.
        if (!this.Incident.IsNew)
        {
          workItem = this.Incident;
        }
        else if (!this.Change.IsNew)
        {
          workItem = this.Change;
        }
        else
        {
          workItem = this.Problem;
        }

        return workItem;
      }
      set
      {
        // Only a stub with the identifier is stored. A null value or another type is ignored, and
        // earlier links are not cleared.
        if (value is Incident)
        {
          this.Incident = new Incident(value.Identifier);
        }
        else if (value is Change)
        {
          this.Change = new Change(value.Identifier);
        }
        else if (value is Problem)
        {
          this.Problem = new Problem(value.Identifier);
        }
      }
    }

    #endregion
  }
}
