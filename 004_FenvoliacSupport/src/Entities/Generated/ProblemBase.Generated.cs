namespace Fenvolia.cSupport.Entities.Generated
{
	using System;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// Defines the base implementation of the <see cref="Problem"/> class.
	/// </summary>
	public abstract class ProblemBase : EntityBase
	{
		/// <summary>
		/// Provides access to the value type <see cref="RouteCount"/> property.
		/// </summary>
		protected int routeCount;

		/// <summary>
		/// Provides access to the value type <see cref="TotalTimeWorked"/> property.
		/// </summary>
		protected int totalTimeWorked;

		#region Reference Types
		/// <summary>
		/// References the associated <see cref="SupportRepresentative"/> instance through the <see cref="Assignee"/> property.
		/// </summary>
		protected SupportRepresentative assignee;

		/// <summary>
		/// References the associated <see cref="SupportRepresentative"/> instance through the <see cref="PreviousAssignee"/> property.
		/// </summary>
		protected SupportRepresentative previousAssignee;

		/// <summary>
		/// References the associated <see cref="SupportRepresentative"/> instance through the <see cref="Author"/> property.
		/// </summary>
		protected SupportRepresentative author;

		/// <summary>
		/// References the associated <see cref="SupportRepresentative"/> instance through the <see cref="ModifiedBy"/> property.
		/// </summary>
		protected SupportRepresentative modifiedBy;

		/// <summary>
		/// References the associated <see cref="SupportRepresentative"/> instance through the <see cref="ClosedBy"/> property.
		/// </summary>
		protected SupportRepresentative closedBy;

		/// <summary>
		/// References the associated <see cref="Category"/> instance through the <see cref="Category"/> property.
		/// </summary>
		protected Category category;

		/// <summary>
		/// References the associated <see cref="Group"/> instance through the <see cref="Group"/> property.
		/// </summary>
		protected Group group;

		/// <summary>
		/// References the associated <see cref="ProblemStatus"/> instance through the <see cref="Status"/> property.
		/// </summary>
		protected ProblemStatus status;

		/// <summary>
		/// References the associated <see cref="Incident"/> instance through the <see cref="SourceIncident"/> property.
		/// </summary>
		protected Incident sourceIncident;

		/// <summary>
		/// References the associated <see cref="Purchase"/> instance through the <see cref="SourcePurchase"/> property.
		/// </summary>
		protected Purchase sourcePurchase;

		/// <summary>
		/// References the associated <see cref="Impact"/> instance through the <see cref="Impact"/> property.
		/// </summary>
		protected Impact impact;

		/// <summary>
		/// References the associated <see cref="Urgency"/> instance through the <see cref="Urgency"/> property.
		/// </summary>
		protected Urgency urgency;
		#endregion

		/// <summary>
		/// Provides access to the property load span.
		/// </summary>
		private ProblemLoadSpan loadSpan;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemBase"/> class.
		/// </summary>
		/// <remarks>
		/// An instance initialized using this constructor will be considered a
		/// <see cref="IntegratedObjectState.New"/> object and will have the next available
		/// number assigned to each primary key field upon save.
		/// </remarks>
		public ProblemBase() : this(0) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemBase"/> class.
		/// </summary>
		/// <param name="identifier">
		/// The System.Int32 identifier to initialize the property to.
		/// If the value is greater than zero the <see cref="ProblemBase"/> instance
		/// will be considered a <see cref="IntegratedObjectState.Clean"/> object.
		/// </param>
		public ProblemBase(int identifier) : this(identifier, null) { }

		/// <summary>
		/// Provides access to the <see cref="Number"/> property.
		/// </summary>
		protected string number = string.Empty;

		/// <summary>
		/// Provides access to the <see cref="CreatedDate"/> property.
		/// </summary>
		protected DateTime createdDate = DateTime.MinValue;

		/// <summary>
		/// Provides access to the <see cref="ModifiedDate"/> property.
		/// </summary>
		protected DateTime modifiedDate = DateTime.MinValue;

		/// <summary>
		/// Provides access to the <see cref="ClosedDate"/> property.
		/// </summary>
		protected DateTime closedDate = DateTime.MinValue;

		/// <summary>
		/// Provides access to the <see cref="ShortDescription"/> property.
		/// </summary>
		protected string shortDescription = string.Empty;

		/// <summary>
		/// Provides access to the <see cref="LongDescription"/> property.
		/// </summary>
		protected string longDescription = string.Empty;

		/// <summary>
		/// Provides access to the <see cref="RootCause"/> property.
		/// </summary>
		protected string rootCause = string.Empty;

		/// <summary>
		/// Provides access to the <see cref="WorkAround"/> property.
		/// </summary>
		protected string workAround = string.Empty;

		/// <summary>
		/// Provides access to the <see cref="Resolution"/> property.
		/// </summary>
		protected string resolution = string.Empty;

		/// <summary>
		/// Provides access to the <see cref="CustomNumber"/> property.
		/// </summary>
		protected string customNumber = string.Empty;

		/// <summary>
		/// Provides access to the <see cref="Priority"/> property.
		/// </summary>
		protected IncidentPriority priority = IncidentPriority.Null;

		/// <summary>
		/// Provides access to the <see cref="PublishedStatus"/> property.
		/// </summary>
		protected ProblemPublishedStatus publishedStatus = ProblemPublishedStatus.Null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProblemBase"/> class.
		/// </summary>
		/// <param name="identifier">
		/// The System.Int32 identifier to initialize the property to.
		/// If the value is greater than zero the <see cref="ProblemBase"/> instance
		/// will be considered a <see cref="IntegratedObjectState.Clean"/> object.
		/// </param>
		/// <param name="problemLoadSpan">
		/// An entity load span that defines the properties to load for the entity.
		/// </param>
		public ProblemBase(int identifier, ProblemLoadSpan problemLoadSpan) : base(identifier)
		{
			// A null argument gives a fresh span built with false. Otherwise a new span is built
			// from the one given, so this entity does not hold the caller's instance. The default
			// constructor passes identifier 0, which the documented rule treats as a new object.
			if (problemLoadSpan == null)
				this.loadSpan = new ProblemLoadSpan(false);
			else
				this.loadSpan = new ProblemLoadSpan(problemLoadSpan);
		}

		/// <summary>
		/// Gets the associated load span.
		/// </summary>
		public ProblemLoadSpan LoadSpan
		{
			get
			{
				// Rebuilds a span if the field is null, so this getter never returns null. Every
				// property relies on that before reading its field state.
				if (loadSpan == null)
					this.loadSpan = new ProblemLoadSpan(false);
				return this.loadSpan;
			}
		}

		/// <summary>
		/// Gets or sets the System.String value.
		/// </summary>
		public virtual string Number
		{
			get
			{
				// A store read happens only for a persisted entity that is not mid-load and whose
				// field state is still None. A new entity never reads the store and returns the
				// field default, here an empty string. The loading check stops Fill from
				// re-entering this getter while Fill itself is setting values.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Number.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Number.Load)
					{
						// The Load flag is set right after logging, so the lazy-load event fires
						// at most once per field. Fill still runs on every read that finds the
						// state None.
						this.LogLazyLoad();
						this.loadSpan.Number.Load = true;
					}
					// The cast requires the runtime object to be a Problem or derived from it. Any
					// other subclass of ProblemBase throws InvalidCastException on its first lazy
					// read.
					Services.ProblemService.Fill((Problem)this);
				}
				return this.number;
			}

			set
			{
				// The editability check comes before any state change. A read-only entity throws
				// here, leaving both the value and its span state untouched.
				this.VerifyIsEditable();

				//Trim the string value...
				var v = value == null ? string.Empty : value.Trim();

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.Number.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Number.State == LoadSpanState.None || this.number != v)
					this.LoadSpan.Number.SetState(LoadSpanState.Dirty);
				// The stored value is always trimmed and never null: null and "   " both become an
				// empty string. The comparison above uses the trimmed form. For example, setting "
				// A1 " over a loaded "A1" leaves the state unchanged.
				this.number = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.DateTime value.
		/// </summary>
		public virtual DateTime CreatedDate
		{
			get
			{
				// Same lazy-load rule as Number. A new entity returns DateTime.MinValue without a
				// store read.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.CreatedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.createdDate;
			}

			set
			{
				this.VerifyIsEditable();

				// Dates are stored as given, with no kind or range normalisation. A new entity
				// reads DateTime.MinValue until one is set.
				var v = value;

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.CreatedDate.State == LoadSpanState.None || this.createdDate != v)
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				this.createdDate = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.DateTime value.
		/// </summary>
		public virtual DateTime ModifiedDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ModifiedDate.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.ModifiedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ModifiedDate.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.modifiedDate;
			}

			set
			{
				this.VerifyIsEditable();

				// Unlike the other dates, any assignment outside loading marks this field Dirty,
				// even when the value equals the stored one. Writing the same time again still
				// counts as a change.
				var v = value;

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.ModifiedDate.SetState(LoadSpanState.Loaded);
				else
					this.LoadSpan.ModifiedDate.SetState(LoadSpanState.Dirty);
				this.modifiedDate = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.DateTime value.
		/// </summary>
		public virtual DateTime ClosedDate
		{
			get
			{
				// A new entity, or a loaded one with no close date, reads DateTime.MinValue here.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ClosedDate.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.ClosedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ClosedDate.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.closedDate;
			}

			set
			{
				this.VerifyIsEditable();

				// Equal values on a field already Loaded or Dirty leave its state as it is.
				var v = value;

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.ClosedDate.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.ClosedDate.State == LoadSpanState.None || this.closedDate != v)
					this.LoadSpan.ClosedDate.SetState(LoadSpanState.Dirty);
				this.closedDate = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.String value.
		/// </summary>
		[Auditable("Short Description", true, false, false, false, 1)]
		public virtual string ShortDescription
		{
			get
			{
				// Same lazy-load rule as Number. A new entity returns an empty string.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ShortDescription.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.ShortDescription.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ShortDescription.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.shortDescription;
			}

			set
			{
				this.VerifyIsEditable();

				//Trim the string value...
				var v = value == null ? string.Empty : value.Trim();

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.ShortDescription.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.ShortDescription.State == LoadSpanState.None || this.shortDescription != v)
					this.LoadSpan.ShortDescription.SetState(LoadSpanState.Dirty);
				this.shortDescription = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.String value.
		/// </summary>
		[Auditable("Long Description", true, false, false, false, 2)]
		public virtual string LongDescription
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LongDescription.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.LongDescription.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LongDescription.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.longDescription;
			}

			set
			{
				this.VerifyIsEditable();

				//Trim the string value...
				var v = value == null ? string.Empty : value.Trim();

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.LongDescription.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.LongDescription.State == LoadSpanState.None || this.longDescription != v)
					this.LoadSpan.LongDescription.SetState(LoadSpanState.Dirty);
				this.longDescription = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.String value.
		/// </summary>
		[Auditable("Root Cause", true, false, false, false, 3)]
		public virtual string RootCause
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RootCause.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.RootCause.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RootCause.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.rootCause;
			}

			set
			{
				this.VerifyIsEditable();

				//Trim the string value...
				var v = value == null ? string.Empty : value.Trim();

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.RootCause.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.RootCause.State == LoadSpanState.None || this.rootCause != v)
					this.LoadSpan.RootCause.SetState(LoadSpanState.Dirty);
				this.rootCause = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.String value.
		/// </summary>
		[Auditable("Workaround", true, false, false, false, 4)]
		public virtual string WorkAround
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.WorkAround.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.WorkAround.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WorkAround.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.workAround;
			}

			set
			{
				this.VerifyIsEditable();

				//Trim the string value...
				var v = value == null ? string.Empty : value.Trim();

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.WorkAround.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.WorkAround.State == LoadSpanState.None || this.workAround != v)
					this.LoadSpan.WorkAround.SetState(LoadSpanState.Dirty);
				this.workAround = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.String value.
		/// </summary>
		[Auditable("Resolution", true, false, false, false, 5)]
		public virtual string Resolution
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Resolution.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Resolution.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Resolution.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.resolution;
			}

			set
			{
				this.VerifyIsEditable();

				//Trim the string value...
				var v = value == null ? string.Empty : value.Trim();

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.Resolution.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Resolution.State == LoadSpanState.None || this.resolution != v)
					this.LoadSpan.Resolution.SetState(LoadSpanState.Dirty);
				this.resolution = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.Int32 value.
		/// </summary>
		public virtual int RouteCount
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RouteCount.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.RouteCount.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RouteCount.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.routeCount;
			}

			set
			{
				// No range check: any int, negative included, is stored and compared by value.
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.RouteCount.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.RouteCount.State == LoadSpanState.None || this.routeCount != v)
					this.LoadSpan.RouteCount.SetState(LoadSpanState.Dirty);
				this.routeCount = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.String value.
		/// </summary>
		[Auditable("Alternate Number", true, false, false, false, 21)]
		public virtual string CustomNumber
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CustomNumber.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.CustomNumber.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CustomNumber.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.customNumber;
			}

			set
			{
				this.VerifyIsEditable();

				//Trim the string value...
				var v = value == null ? string.Empty : value.Trim();

				//Manage the load span state to persist and reset changes...
				if (this.IsLoading)
					this.LoadSpan.CustomNumber.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.CustomNumber.State == LoadSpanState.None || this.customNumber != v)
					this.LoadSpan.CustomNumber.SetState(LoadSpanState.Dirty);
				this.customNumber = v;
			}
		}

		/// <summary>
		/// Gets or sets the System.Int32 value.
		/// </summary>
		public virtual int TotalTimeWorked
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.TotalTimeWorked.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.TotalTimeWorked.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TotalTimeWorked.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.totalTimeWorked;
			}

			// Only loading may write this value. Outside loading the setter throws
			// InvalidOperationException, after the editability check and before the field is
			// assigned. A failed set therefore leaves the stored total and its span state
			// unchanged.
			internal set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.TotalTimeWorked.SetState(LoadSpanState.Loaded);
				else
					throw new InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
				this.totalTimeWorked = v;
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.IncidentPriority value.
		/// </summary>
		[Auditable("Priority", true, false, 6)]
		public virtual IncidentPriority Priority
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Priority.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Priority.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Priority.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.priority;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				// No check that the value is a defined enum member. A new entity reads
				// IncidentPriority.Unassigned.
				if (this.IsLoading)
					this.LoadSpan.Priority.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Priority.State == LoadSpanState.None || this.priority != v)
					this.LoadSpan.Priority.SetState(LoadSpanState.Dirty);
				this.priority = v;
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.ProblemPublishedStatus value.
		/// </summary>
		[Auditable("Published Status", false, false, 7)]
		public virtual ProblemPublishedStatus PublishedStatus
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PublishedStatus.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.PublishedStatus.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PublishedStatus.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}
				return this.publishedStatus;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				// A new entity reads ProblemPublishedStatus.NA. Comparison is by enum value.
				if (this.IsLoading)
					this.LoadSpan.PublishedStatus.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.PublishedStatus.State == LoadSpanState.None || this.publishedStatus != v)
					this.LoadSpan.PublishedStatus.SetState(LoadSpanState.Dirty);
				this.publishedStatus = v;
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.SupportRepresentative value.
		/// </summary>
		[Auditable("Assignee", true, false, 8)]
		public virtual SupportRepresentative Assignee
		{
			get
			{
				// Same lazy-load rule as the value fields, but the read below never returns null.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Assignee.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Assignee.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Assignee.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.assignee == null)
				{
					// The default instance is stored in the field, so later reads return that same
					// object and never null. Creating it does not touch this field's span state,
					// so a read alone never marks the field Dirty. Its own span is merged into
					// this problem's Assignee span first, so nothing it already tracked is lost.
					// It then shares that span and is locked read-only, so it cannot be edited
					// through this problem.
					this.assignee = new SupportRepresentative();
					this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
					this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
					this.assignee.SetReadOnly();
				}
				return this.assignee;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				// While the state is None, any assignment marks Dirty, even null or the reference
				// already held. After that, only a value that differs by the type's != operator
				// does.
				if (this.IsLoading)
					this.LoadSpan.Assignee.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Assignee.State == LoadSpanState.None || this.assignee != v)
					this.LoadSpan.Assignee.SetState(LoadSpanState.Dirty);
				this.assignee = v;

				// Ensure the load spans match for readonly validation...
				if (this.assignee != null)
				{
					// Merge before sharing. The incoming entity's span state is folded into this
					// problem's Assignee span, and then the entity is pointed at that one span
					// object. After this the problem and the linked entity read and write the same
					// span. Skipping the merge would drop whatever the incoming span already
					// recorded.
					if (this.assignee.LoadSpan != this.LoadSpan.Assignee)
					{
						this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
						this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
					}
					// Assignment locks the caller's object. The instance passed in becomes
					// read-only even if it was editable before. Null is stored as null, and the
					// next read replaces it with a default instance.
					this.assignee.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.SupportRepresentative value.
		/// </summary>
		public virtual SupportRepresentative PreviousAssignee
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.PreviousAssignee.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.PreviousAssignee.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.PreviousAssignee.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.previousAssignee == null)
				{
					// Same default-instance rule as Assignee.
					this.previousAssignee = new SupportRepresentative();
					this.LoadSpan.PreviousAssignee.Merge(this.previousAssignee.LoadSpan);
					this.previousAssignee.SetLoadSpan(this.LoadSpan.PreviousAssignee);
					this.previousAssignee.SetReadOnly();
				}
				return this.previousAssignee;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.PreviousAssignee.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.PreviousAssignee.State == LoadSpanState.None || this.previousAssignee != v)
					this.LoadSpan.PreviousAssignee.SetState(LoadSpanState.Dirty);
				this.previousAssignee = v;

				// Ensure the load spans match for readonly validation...
				if (this.previousAssignee != null)
				{
					// Same span merge and share as Assignee.
					if (this.previousAssignee.LoadSpan != this.LoadSpan.PreviousAssignee)
					{
						this.LoadSpan.PreviousAssignee.Merge(this.previousAssignee.LoadSpan);
						this.previousAssignee.SetLoadSpan(this.LoadSpan.PreviousAssignee);
					}
					this.previousAssignee.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.SupportRepresentative value.
		/// </summary>
		public virtual SupportRepresentative Author
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Author.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Author.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Author.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.author == null)
				{
					// Same default-instance rule as Assignee.
					this.author = new SupportRepresentative();
					this.LoadSpan.Author.Merge(this.author.LoadSpan);
					this.author.SetLoadSpan(this.LoadSpan.Author);
					this.author.SetReadOnly();
				}
				return this.author;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.Author.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Author.State == LoadSpanState.None || this.author != v)
					this.LoadSpan.Author.SetState(LoadSpanState.Dirty);
				this.author = v;

				// Ensure the load spans match for readonly validation...
				if (this.author != null)
				{
					// Same span merge and share as Assignee.
					if (this.author.LoadSpan != this.LoadSpan.Author)
					{
						this.LoadSpan.Author.Merge(this.author.LoadSpan);
						this.author.SetLoadSpan(this.LoadSpan.Author);
					}
					this.author.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.SupportRepresentative value.
		/// </summary>
		public virtual SupportRepresentative ModifiedBy
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ModifiedBy.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.ModifiedBy.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ModifiedBy.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.modifiedBy == null)
				{
					// Same default-instance rule as Assignee.
					this.modifiedBy = new SupportRepresentative();
					this.LoadSpan.ModifiedBy.Merge(this.modifiedBy.LoadSpan);
					this.modifiedBy.SetLoadSpan(this.LoadSpan.ModifiedBy);
					this.modifiedBy.SetReadOnly();
				}
				return this.modifiedBy;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				// As with ModifiedDate, any assignment outside loading marks this field Dirty,
				// including the same reference or null. There is no equality check here.
				if (this.IsLoading)
					this.LoadSpan.ModifiedBy.SetState(LoadSpanState.Loaded);
				else
					this.LoadSpan.ModifiedBy.SetState(LoadSpanState.Dirty);
				this.modifiedBy = v;

				// Ensure the load spans match for readonly validation...
				if (this.modifiedBy != null)
				{
					// Shares one span with this problem, as in Assignee.
					if (this.modifiedBy.LoadSpan != this.LoadSpan.ModifiedBy)
					{
						this.LoadSpan.ModifiedBy.Merge(this.modifiedBy.LoadSpan);
						this.modifiedBy.SetLoadSpan(this.LoadSpan.ModifiedBy);
					}
					this.modifiedBy.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.SupportRepresentative value.
		/// </summary>
		public virtual SupportRepresentative ClosedBy
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.ClosedBy.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.ClosedBy.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ClosedBy.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.closedBy == null)
				{
					// Same default-instance rule as Assignee.
					this.closedBy = new SupportRepresentative();
					this.LoadSpan.ClosedBy.Merge(this.closedBy.LoadSpan);
					this.closedBy.SetLoadSpan(this.LoadSpan.ClosedBy);
					this.closedBy.SetReadOnly();
				}
				return this.closedBy;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.ClosedBy.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.ClosedBy.State == LoadSpanState.None || this.closedBy != v)
					this.LoadSpan.ClosedBy.SetState(LoadSpanState.Dirty);
				this.closedBy = v;

				// Ensure the load spans match for readonly validation...
				if (this.closedBy != null)
				{
					if (this.closedBy.LoadSpan != this.LoadSpan.ClosedBy)
					{
						this.LoadSpan.ClosedBy.Merge(this.closedBy.LoadSpan);
						this.closedBy.SetLoadSpan(this.LoadSpan.ClosedBy);
					}
					this.closedBy.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.Category value.
		/// </summary>
		[Auditable("Category", true, false, 10)]
		public virtual Category Category
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Category.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Category.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Category.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.category == null)
				{
					// Same default-instance rule as Assignee. Readers of Category never see null.
					this.category = new Category();
					this.LoadSpan.Category.Merge(this.category.LoadSpan);
					this.category.SetLoadSpan(this.LoadSpan.Category);
					this.category.SetReadOnly();
				}
				return this.category;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.Category.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Category.State == LoadSpanState.None || this.category != v)
					this.LoadSpan.Category.SetState(LoadSpanState.Dirty);
				this.category = v;

				// Ensure the load spans match for readonly validation...
				if (this.category != null)
				{
					if (this.category.LoadSpan != this.LoadSpan.Category)
					{
						// Merge before sharing, as in Assignee, so the incoming category's span
						// state is kept.
						this.LoadSpan.Category.Merge(this.category.LoadSpan);
						this.category.SetLoadSpan(this.LoadSpan.Category);
					}
					this.category.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.Group value.
		/// </summary>
		[Auditable("Group", true, false, 9)]
		public virtual Group Group
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Group.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Group.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Group.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.group == null)
				{
					// Same default-instance rule as Assignee.
					this.group = new Group();
					this.LoadSpan.Group.Merge(this.group.LoadSpan);
					this.group.SetLoadSpan(this.LoadSpan.Group);
					this.group.SetReadOnly();
				}
				return this.group;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.Group.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Group.State == LoadSpanState.None || this.group != v)
					this.LoadSpan.Group.SetState(LoadSpanState.Dirty);
				this.group = v;

				// Ensure the load spans match for readonly validation...
				if (this.group != null)
				{
					if (this.group.LoadSpan != this.LoadSpan.Group)
					{
						this.LoadSpan.Group.Merge(this.group.LoadSpan);
						this.group.SetLoadSpan(this.LoadSpan.Group);
					}
					this.group.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.ProblemStatus value.
		/// </summary>
		[Auditable("Status", true, false, 11)]
		public virtual ProblemStatus Status
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Status.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Status.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Status.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.status == null)
				{
					// Same default-instance rule as Assignee. A problem with no status reads a
					// default read-only ProblemStatus.
					this.status = new ProblemStatus();
					this.LoadSpan.Status.Merge(this.status.LoadSpan);
					this.status.SetLoadSpan(this.LoadSpan.Status);
					this.status.SetReadOnly();
				}
				return this.status;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.Status.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Status.State == LoadSpanState.None || this.status != v)
					this.LoadSpan.Status.SetState(LoadSpanState.Dirty);
				this.status = v;

				// Ensure the load spans match for readonly validation...
				if (this.status != null)
				{
					if (this.status.LoadSpan != this.LoadSpan.Status)
					{
						this.LoadSpan.Status.Merge(this.status.LoadSpan);
						this.status.SetLoadSpan(this.LoadSpan.Status);
					}
					this.status.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.Incident value.
		/// </summary>
		public virtual Incident SourceIncident
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SourceIncident.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.SourceIncident.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.SourceIncident.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.sourceIncident == null)
				{
					// Same default-instance rule as Assignee. A problem with no source incident
					// still returns an Incident object.
					this.sourceIncident = new Incident();
					this.LoadSpan.SourceIncident.Merge(this.sourceIncident.LoadSpan);
					this.sourceIncident.SetLoadSpan(this.LoadSpan.SourceIncident);
					this.sourceIncident.SetReadOnly();
				}
				return this.sourceIncident;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.SourceIncident.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.SourceIncident.State == LoadSpanState.None || this.sourceIncident != v)
					this.LoadSpan.SourceIncident.SetState(LoadSpanState.Dirty);
				this.sourceIncident = v;

				// Ensure the load spans match for readonly validation...
				if (this.sourceIncident != null)
				{
					if (this.sourceIncident.LoadSpan != this.LoadSpan.SourceIncident)
					{
						this.LoadSpan.SourceIncident.Merge(this.sourceIncident.LoadSpan);
						this.sourceIncident.SetLoadSpan(this.LoadSpan.SourceIncident);
					}
					this.sourceIncident.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.Purchase value.
		/// </summary>
		public virtual Purchase SourcePurchase
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SourcePurchase.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.SourcePurchase.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.SourcePurchase.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.sourcePurchase == null)
				{
					// Same default-instance rule as Assignee.
					this.sourcePurchase = new Purchase();
					this.LoadSpan.SourcePurchase.Merge(this.sourcePurchase.LoadSpan);
					this.sourcePurchase.SetLoadSpan(this.LoadSpan.SourcePurchase);
					this.sourcePurchase.SetReadOnly();
				}
				return this.sourcePurchase;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.SourcePurchase.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.SourcePurchase.State == LoadSpanState.None || this.sourcePurchase != v)
					this.LoadSpan.SourcePurchase.SetState(LoadSpanState.Dirty);
				this.sourcePurchase = v;

				// Ensure the load spans match for readonly validation...
				if (this.sourcePurchase != null)
				{
					if (this.sourcePurchase.LoadSpan != this.LoadSpan.SourcePurchase)
					{
						this.LoadSpan.SourcePurchase.Merge(this.sourcePurchase.LoadSpan);
						this.sourcePurchase.SetLoadSpan(this.LoadSpan.SourcePurchase);
					}
					this.sourcePurchase.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.Impact value.
		/// </summary>
		[Auditable("Impact", true, false, 12)]
		public virtual Impact Impact
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Impact.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Impact.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Impact.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.impact == null)
				{
					// Same default-instance rule as Assignee.
					this.impact = new Impact();
					this.LoadSpan.Impact.Merge(this.impact.LoadSpan);
					this.impact.SetLoadSpan(this.LoadSpan.Impact);
					this.impact.SetReadOnly();
				}
				return this.impact;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.Impact.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Impact.State == LoadSpanState.None || this.impact != v)
					this.LoadSpan.Impact.SetState(LoadSpanState.Dirty);
				this.impact = v;

				// Ensure the load spans match for readonly validation...
				if (this.impact != null)
				{
					if (this.impact.LoadSpan != this.LoadSpan.Impact)
					{
						this.LoadSpan.Impact.Merge(this.impact.LoadSpan);
						this.impact.SetLoadSpan(this.LoadSpan.Impact);
					}
					this.impact.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Fenvolia.cSupport.Entities.Urgency value.
		/// </summary>
		[Auditable("Urgency", true, false, 13)]
		public virtual Urgency Urgency
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Urgency.State == LoadSpanState.None)
				{
					//Raise the log lazy load event...
					if (!this.LoadSpan.Urgency.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Urgency.Load = true;
					}
					Services.ProblemService.Fill((Problem)this);
				}

				// Return a default object instance if no object is being referenced...
				if (this.urgency == null)
				{
					// Same default-instance rule as Assignee.
					this.urgency = new Urgency();
					this.LoadSpan.Urgency.Merge(this.urgency.LoadSpan);
					this.urgency.SetLoadSpan(this.LoadSpan.Urgency);
					this.urgency.SetReadOnly();
				}
				return this.urgency;
			}

			set
			{
				this.VerifyIsEditable();

				//Manage the load span state to persist and reset changes...
				var v = value;
				if (this.IsLoading)
					this.LoadSpan.Urgency.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Urgency.State == LoadSpanState.None || this.urgency != v)
					this.LoadSpan.Urgency.SetState(LoadSpanState.Dirty);
				this.urgency = v;

				// Ensure the load spans match for readonly validation...
				if (this.urgency != null)
				{
					if (this.urgency.LoadSpan != this.LoadSpan.Urgency)
					{
						this.LoadSpan.Urgency.Merge(this.urgency.LoadSpan);
						this.urgency.SetLoadSpan(this.LoadSpan.Urgency);
					}
					// The assigned urgency is locked read-only, as in Assignee.
					this.urgency.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Unlike the constructor, this keeps the given span by reference, so the caller and this
		/// entity share its state from then on. Null is rejected with ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ProblemLoadSpan loadSpan)
		{
			if (loadSpan == null) throw new ArgumentNullException("loadSpan");
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// The base entity is locked first, then every linked entity already held. Fields are used
		/// instead of properties, so no lazy store read or default instance is triggered. Links
		/// that are still null stay null and are locked later, when their getter or setter runs.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.assignee != null) this.assignee.SetReadOnly();
			if (this.previousAssignee != null) this.previousAssignee.SetReadOnly();
			if (this.author != null) this.author.SetReadOnly();
			if (this.modifiedBy != null) this.modifiedBy.SetReadOnly();
			if (this.closedBy != null) this.closedBy.SetReadOnly();
			if (this.category != null) this.category.SetReadOnly();
			if (this.group != null) this.group.SetReadOnly();
			if (this.status != null) this.status.SetReadOnly();
			if (this.sourceIncident != null) this.sourceIncident.SetReadOnly();
			if (this.sourcePurchase != null) this.sourcePurchase.SetReadOnly();
			if (this.impact != null) this.impact.SetReadOnly();
			if (this.urgency != null) this.urgency.SetReadOnly();
		}
	}
}
