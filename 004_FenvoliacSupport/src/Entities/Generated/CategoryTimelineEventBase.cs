/*
 * CategoryTimelineEventBase keeps a timeline event's created date and its links to an Incident,
 * Category, Problem and Change. Each of these is lazily loaded through
 * CategoryTimelineEventService.Fill when its entry in the event's CategoryTimelineEventLoadSpan is
 * still Unloaded. Setters record Loaded while the entity is loading and Dirty when a value changes
 * afterwards. Every related entity, whether created as a placeholder or assigned, is bound to the
 * matching sub-span and marked read-only.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Data;

namespace Fenvolia.cSupport.Entities.Generated
{
  public abstract class CategoryTimelineEventBase : EntityBase
  {
    #region Fields
    /// <summary>
    /// These fields stay null until a getter creates an empty placeholder or a setter assigns a
    /// value. Because of the placeholders, callers such as CategoryTimelineEvent test IsNew instead
    /// of null.
    /// </summary>
    protected Incident incident;
    protected Category category;
    protected Problem problem;
    protected Change change;
    #endregion

    #region Private Members
    /// <summary>
    /// This is set by the constructors or replaced by SetLoadSpan. The LoadSpan getter also
    /// recreates it if it is null.
    /// </summary>
    private CategoryTimelineEventLoadSpan loadSpan;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CategoryTimelineEventBase"/> class.
    /// </summary>
    public CategoryTimelineEventBase() : this(0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CategoryTimelineEventBase"/> class.
    /// </summary>
    /// <param name="identifier">The unique identifier for this entity.</param>
    public CategoryTimelineEventBase(int identifier) : this(identifier, null)
    {
    }

    /// <summary>
    /// DateTime.MinValue stands for "no date". The getter returns it unchanged if loading does not
    /// set the field.
    /// </summary>
    protected DateTime createdDate = DateTime.MinValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="CategoryTimelineEventBase"/> class.
    /// </summary>
    /// <param name="identifier">The unique identifier for this entity.</param>
    /// <param name="categoryTimelineEventLoadSpan">The load span.</param>
    public CategoryTimelineEventBase(int identifier, CategoryTimelineEventLoadSpan categoryTimelineEventLoadSpan) : base(identifier)
    {
      // A null span yields a fresh span constructed with false. A supplied span is passed to the
      // CategoryTimelineEventLoadSpan constructor instead of being stored directly.
      if (categoryTimelineEventLoadSpan == null)
      {
        loadSpan = new CategoryTimelineEventLoadSpan(false);
      }
      else
      {
        loadSpan = new CategoryTimelineEventLoadSpan(categoryTimelineEventLoadSpan);
      }
    }
    #endregion

    #region Properties
    #region LoadSpan
    /// <summary>
    /// Gets the load span.
    /// </summary>
    /// <value>The load span.</value>
    public CategoryTimelineEventLoadSpan LoadSpan
    {
      get
      {
        if (loadSpan == null)
        {
          loadSpan = new CategoryTimelineEventLoadSpan(false);
        }

        return loadSpan;
      }
    }
    #endregion

    #region CreatedDate
    /// <summary>
    /// For a persisted event that is not loading, an Unloaded CreatedDate entry triggers Fill.
    /// LogLazyLoad runs only when the field had not already been requested.
    /// </summary>
    public virtual DateTime CreatedDate
    {
      get
      {
        if (!IsLoading && !IsNew)
        {
          if (this.LoadSpan.CreatedDate.State == LoadSpanState.Unloaded)
          {
            if (!LoadSpan.CreatedDate.Load)
            {
              LogLazyLoad();

              loadSpan.CreatedDate.Load = true;
            }

            // The cast means Fill is reached only when the runtime type is CategoryTimelineEvent.
            // Any other subclass would get an InvalidCastException here.
            CategoryTimelineEventService.Fill((CategoryTimelineEvent)this);
          }
        }

        return createdDate;
      }
      set
      {
        VerifyIsEditable();
        DateTime newval = value;

        if (IsLoading)
        {
          LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
        }
        else
        {
          // Comparing the date values means that setting the already-loaded date again leaves the
          // state unchanged. Any different date, or any assignment while the entry is Unloaded,
          // marks it Dirty.
          if (LoadSpan.CreatedDate.State == LoadSpanState.Unloaded || createdDate != newval)
          {
            LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
          }
        }

        createdDate = newval;
      }
    }
    #endregion

    #region Incident
    /// <summary>
    /// This uses the same lazy-load path as CreatedDate. If no Incident is available afterwards, an
    /// empty Incident is created, bound to our Incident sub-span after its own span is merged in,
    /// and marked read-only.
    /// </summary>
    public virtual Incident Incident
    {
      get
      {
        if (!IsLoading && !IsNew)
        {
          if (this.LoadSpan.Incident.State == LoadSpanState.Unloaded)
          {
            if (!LoadSpan.Incident.Load)
            {
              LogLazyLoad();

              LoadSpan.Incident.Load = true;
            }

            CategoryTimelineEventService.Fill((CategoryTimelineEvent)this);
          }
        }

        if (incident == null)
        {
          incident = new Incident();
          this.LoadSpan.Incident.Merge(incident.LoadSpan);
          incident.SetLoadSpan(this.LoadSpan.Incident);

          incident.SetReadOnly();
        }

        return incident;
      }
      // While loading, the entry becomes Loaded. Otherwise it becomes Dirty when it was Unloaded
      // or the value differs by !=. A non-null value is re-bound to our sub-span only when it uses
      // a different span, and it is always marked read-only.
      set
      {
        VerifyIsEditable();
        Incident newval = value;

        if (IsLoading)
        {
          LoadSpan.Incident.SetState(LoadSpanState.Loaded);
        }
        else
        {
          if (LoadSpan.Incident.State == LoadSpanState.Unloaded || incident != newval)
          {
            LoadSpan.Incident.SetState(LoadSpanState.Dirty);
          }
        }

        incident = newval;

        if (incident != null)
        {
          if (incident.LoadSpan != LoadSpan.Incident)
          {
            LoadSpan.Incident.Merge(incident.LoadSpan);
            incident.SetLoadSpan(LoadSpan.Incident);
          }

          incident.SetReadOnly();
        }
      }
    }
    #endregion

    #region Category
    /// <summary>
    /// This follows the Incident pattern for Category: lazy Fill while Unloaded, a read-only
    /// placeholder when nothing was loaded, and sub-span binding.
    /// </summary>
    public virtual Category Category
    {
      get
      {
        if (!IsLoading && !IsNew)
        {
          if (this.LoadSpan.Category.State == LoadSpanState.Unloaded)
          {
            if (!LoadSpan.Category.Load)
            {
              LogLazyLoad();

              LoadSpan.Category.Load = true;
            }

            CategoryTimelineEventService.Fill((CategoryTimelineEvent)this);
          }
        }

        if (category == null)
        {
          category = new Category();
          this.LoadSpan.Category.Merge(category.LoadSpan);
          category.SetLoadSpan(this.LoadSpan.Category);

          category.SetReadOnly();
        }

        return category;
      }
      set
      {
        VerifyIsEditable();
        Category newval = value;

        if (IsLoading)
        {
          LoadSpan.Category.SetState(LoadSpanState.Loaded);
        }
        else
        {
          if (LoadSpan.Category.State == LoadSpanState.Unloaded || category != newval)
          {
            LoadSpan.Category.SetState(LoadSpanState.Dirty);
          }
        }

        category = newval;

        if (category != null)
        {
          if (category.LoadSpan != LoadSpan.Category)
          {
            LoadSpan.Category.Merge(category.LoadSpan);
            category.SetLoadSpan(LoadSpan.Category);
          }

          category.SetReadOnly();
        }
      }
    }
    #endregion

    #region Problem
    /// <summary>
    /// This follows the Incident pattern for Problem, including the empty read-only placeholder and
    /// the Loaded or Dirty rules in the setter.
    /// </summary>
    public virtual Problem Problem
    {
      get
      {
        if (!IsLoading && !IsNew)
        {
          if (this.LoadSpan.Problem.State == LoadSpanState.Unloaded)
          {
            if (!LoadSpan.Problem.Load)
            {
              LogLazyLoad();

              LoadSpan.Problem.Load = true;
            }

            CategoryTimelineEventService.Fill((CategoryTimelineEvent)this);
          }
        }

        if (problem == null)
        {
          problem = new Problem();
          this.LoadSpan.Problem.Merge(problem.LoadSpan);
          problem.SetLoadSpan(this.LoadSpan.Problem);

          problem.SetReadOnly();
        }

        return problem;
      }
      set
      {
        VerifyIsEditable();
        Problem newval = value;

        if (IsLoading)
        {
          LoadSpan.Problem.SetState(LoadSpanState.Loaded);
        }
        else
        {
          if (LoadSpan.Problem.State == LoadSpanState.Unloaded || problem != newval)
          {
            LoadSpan.Problem.SetState(LoadSpanState.Dirty);
          }
        }

        problem = newval;

        if (problem != null)
        {
          if (problem.LoadSpan != LoadSpan.Problem)
          {
            LoadSpan.Problem.Merge(problem.LoadSpan);
            problem.SetLoadSpan(LoadSpan.Problem);
          }

          problem.SetReadOnly();
        }
      }
    }
    #endregion

    #region Change
    /// <summary>
    /// This follows the Incident pattern for Change, including the empty read-only placeholder and
    /// the Loaded or Dirty rules in the setter.
    /// </summary>
    public virtual Change Change
    {
      get
      {
        if (!IsLoading && !IsNew)
        {
          if (this.LoadSpan.Change.State == LoadSpanState.Unloaded)
          {
            if (!LoadSpan.Change.Load)
            {
              LogLazyLoad();

              LoadSpan.Change.Load = true;
            }

            CategoryTimelineEventService.Fill((CategoryTimelineEvent)this);
          }
        }

        if (change == null)
        {
          change = new Change();
          this.LoadSpan.Change.Merge(change.LoadSpan);
          change.SetLoadSpan(this.LoadSpan.Change);

          change.SetReadOnly();
        }

        return change;
      }
      set
      {
        VerifyIsEditable();
        Change newval = value;

        if (IsLoading)
        {
          LoadSpan.Change.SetState(LoadSpanState.Loaded);
        }
        else
        {
          if (LoadSpan.Change.State == LoadSpanState.Unloaded || change != newval)
          {
            LoadSpan.Change.SetState(LoadSpanState.Dirty);
          }
        }

        change = newval;

        if (change != null)
        {
          if (change.LoadSpan != LoadSpan.Change)
          {
            LoadSpan.Change.Merge(change.LoadSpan);
            change.SetLoadSpan(LoadSpan.Change);
          }

          change.SetReadOnly();
        }
      }
    }
    #endregion

    #endregion

    #region Public methods
    /// <summary>
    /// The given span is stored as-is rather than passed through the constructor, so the event and
    /// the caller share the same span object. Null is rejected with ArgumentNullException.
    /// </summary>
    internal void SetLoadSpan(CategoryTimelineEventLoadSpan loadSpan)
    {
      // set the load span here.
      if (loadSpan == null)
      {
        throw new ArgumentNullException("loadSpan");
      }

      // set load span doesn't hit the database
      this.loadSpan = loadSpan;
    }
    #endregion

    #region Internal methods
    /// <summary>
    /// Sets the read only attribute all properties that implement IEntity.
    /// </summary>
    internal override void SetReadOnly()
    {
      // Read-only is pushed only to related entities that already exist. Placeholders created
      // later are marked read-only by their getters.
      base.SetReadOnly();

      if (this.incident != null)
      {
        incident.SetReadOnly();
      }

      if (this.category != null)
      {
        category.SetReadOnly();
      }

      if (this.problem != null)
      {
        problem.SetReadOnly();
      }

      if (this.change != null)
      {
        change.SetReadOnly();
      }
    }
    #endregion
  }
}
