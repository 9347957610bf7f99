/*
 * Holds the stored values of a change record and the related entities it points to, and records
 * for each member, in a shared ChangeLoadSpan, whether the value is Unknown, Loaded or Dirty. When
 * an existing entity reads a member whose slot is still Unknown outside a load, the getter calls
 * ChangeService.Fill on the instance cast to Change, so the runtime object must be a Change.
 * Setters call VerifyIsEditable first. They then mark the slot Loaded while IsLoading is set, or
 * Dirty when the value changes or was never known, and only then store the value. Relationship
 * properties hand each child the matching slot of this span and make it read-only, and SetReadOnly
 * passes the same call on to every cached child.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	
	/// <summary>
	/// The base class for <see cref="Change"/>.
	/// </summary>
	public abstract class ChangeBase : EntityBase
	{
		#region Fields

		/// <summary>
		/// These counters and flags have no initializer, so they start at 0 and false. A new entity
		/// returns these defaults as they are. A persisted entity returns them only after the lazy
		/// path has called Fill for a slot that was still Unknown.
		/// </summary>
		protected int routeCount;
		protected int missedEmergencyEscalationsCount;
		protected bool slaPriorityWarningSent;
		protected bool slaAutoReassignmentWarningSent;
		protected bool isCurrentApprovalCycleAdHoc;
		protected bool scheduledConversionWarningSent;
		protected bool isCourtesyTicket;
		protected bool fromServiceCatalog;
		/// <summary>
		/// Written only while IsLoading is set, because the TotalTimeWorked setter throws
		/// InvalidOperationException at any other time.
		/// </summary>
		protected int totalTimeWorked;

		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="CustomChangeType"/> relationship type.
		/// </summary>
		protected CustomChangeType changeType;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="SupportRepresentative"/> relationship type.
		/// </summary>
		protected SupportRepresentative assignee;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="SupportRepresentative"/> relationship type.
		/// </summary>
		protected SupportRepresentative previousAssignee;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="SupportRepresentative"/> relationship type.
		/// </summary>
		protected SupportRepresentative author;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="SupportRepresentative"/> relationship type.
		/// </summary>
		protected SupportRepresentative modifiedBy;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="SupportRepresentative"/> relationship type.
		/// </summary>
		protected SupportRepresentative closedBy;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="SupportRepresentative"/> relationship type.
		/// </summary>
		protected SupportRepresentative authorizer;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Customer"/> relationship type.
		/// </summary>
		protected Customer customerAuthorizer;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Customer"/> relationship type.
		/// </summary>
		protected Customer customer;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Company"/> relationship type.
		/// </summary>
		protected Company company;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Category"/> relationship type.
		/// </summary>
		protected Category category;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Group"/> relationship type.
		/// </summary>
		protected Group group;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="ChangeStatus"/> relationship type.
		/// </summary>
		protected ChangeStatus status;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Incident"/> relationship type.
		/// </summary>
		protected Incident sourceIncident;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Problem"/> relationship type.
		/// </summary>
		protected Problem sourceProblem;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Purchase"/> relationship type.
		/// </summary>
		protected Purchase sourcePurchase;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Impact"/> relationship type.
		/// </summary>
		protected Impact impact;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="Urgency"/> relationship type.
		/// </summary>
		protected Urgency urgency;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="ChangeTemplate"/> relationship type.
		/// </summary>
		protected ChangeTemplate template;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="ChangeWorkflow"/> relationship type.
		/// </summary>
		protected ChangeWorkflow workflow;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="ServiceLevelAgreement"/> relationship type.
		/// </summary>
		protected ServiceLevelAgreement staticEffectiveSla;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="ApprovalCycle"/> relationship type.
		/// </summary>
		protected ApprovalCycle currentApprovalCycle;
		
		/// <summary>
		/// The cached entity object instance representing the value of the <see cref="ServiceContract"/> relationship type.
		/// </summary>
		protected ServiceContract serviceContract;
		/// <summary>
		/// Private span with one slot for each member. Each slot carries a State (Unknown, Loaded
		/// or Dirty, as used here) and a Load request flag. Every constructor assigns this field,
		/// SetLoadSpan can replace it with a span owned elsewhere, and the LoadSpan getter
		/// recreates it if it is null. The relationship slots inside it are also handed to the
		/// related entities.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan;

		/// <summary>
		/// Attribute values start at fixed defaults: an empty string, DateTime.MinValue,
		/// Guid.Empty, 0.00m or the enum's Null member. A new entity's getters return these,
		/// because IsNew skips Fill. String setters also store an empty string when they are given
		/// null.
		/// </summary>
		protected string number = string.Empty;
		protected System.DateTime createdDate = System.DateTime.MinValue;
		protected System.DateTime modifiedDate = System.DateTime.MinValue;
		/// <summary>
		/// An unset closed date keeps DateTime.MinValue, which compares earlier than every real
		/// date, so any ordering or range test on these dates puts unset ones first.
		/// </summary>
		protected System.DateTime closedDate = System.DateTime.MinValue;
		protected System.DateTime authorizationDate = System.DateTime.MinValue;
		protected System.DateTime scheduleImplementationDate = System.DateTime.MinValue;
		protected System.DateTime actualImplementationDate = System.DateTime.MinValue;
		protected System.DateTime reviewDate = System.DateTime.MinValue;
		protected System.DateTime dueDate = System.DateTime.MinValue;
		protected string reason = string.Empty;
		protected string description = string.Empty;
		protected string results = string.Empty;
		protected System.DateTime lastEscalationDate = System.DateTime.MinValue;
		/// <summary>
		/// Both Guid members start as Guid.Empty. CurrentWorkflowGroup keeps that value outside a
		/// load, since its setter rejects every write there.
		/// </summary>
		protected System.Guid currentApprovalWorkflowGuid = System.Guid.Empty;
		protected System.DateTime generatedDate = System.DateTime.MinValue;
		protected System.DateTime conversionDate = System.DateTime.MinValue;
		protected string customNumber = string.Empty;
		/// <summary>
		/// Decimal equality ignores scale, so a later write of 0m compares equal to this 0.00m and
		/// does not dirty a Loaded slot.
		/// </summary>
		protected decimal associatedCost = 0.00m;
		protected System.Guid currentWorkflowGroup = System.Guid.Empty;
		/// <summary>
		/// The enum members start at each enum's Null member, which is also what a new entity
		/// reports until a value is set.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentAutoRouteLevel autoRouteLevel = Fenvolia.cSupport.Entities.IncidentAutoRouteLevel.Null;
		protected Fenvolia.cSupport.Entities.IncidentPriority priority = Fenvolia.cSupport.Entities.IncidentPriority.Null;
		/// <summary>
		/// These three notification statuses share one enum type but have separate fields and
		/// slots, so a change to one marks only its own slot Dirty.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus scheduleImplementationExceededStatus = Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus.Null;
		protected Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus reviewExceededStatus = Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus.Null;
		protected Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus dueExceededStatus = Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus.Null;
		protected Fenvolia.cSupport.Entities.IncidentSource source = Fenvolia.cSupport.Entities.IncidentSource.Null;
		
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeBase" /> class.
		/// </summary>
		public ChangeBase() : this(0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeBase" /> class 
		/// identified by <paramref name="identifier"/>.
		/// </summary>
		/// <param name="identifier">The identity of the object instance to represent.</param>
		public ChangeBase(int identifier) : this(identifier, null)
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeBase" /> class 
		/// identified by <paramref name="identifier"/>, using a copy of <paramref name="changeLoadSpan"/>.
        /// </summary>
		/// <param name="identifier">The identity of the object instance to represent.</param>
		/// <param name="changeLoadSpan">The load span to copy, or null for a new one.</param>
		public ChangeBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan changeLoadSpan) : base(identifier)
		{
			// Without a span argument a fresh span is created. Otherwise a new ChangeLoadSpan is
			// built from the argument, so this.loadSpan is never the caller's object itself. The
			// parameterless constructor reaches this point with identifier 0 and a null span.
			if(changeLoadSpan == null)
			{
				// A freshly created span gets the false argument, the same one used when the
				// LoadSpan getter recreates a missing span.
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(false);
			}
			else
			{
				// Replacing or discarding the caller's span object afterwards does not change
				// which object this instance uses. SetLoadSpan, by contrast, keeps the very object
				// it is given.
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(changeLoadSpan);
			}
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the current state of the entity's information that has been loaded.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan LoadSpan
		{
			get
			{
				// The null guard lets every property go through LoadSpan and its slots without
				// checking for null. Each property reads this getter before it touches the field
				// directly.
				if(this.loadSpan == null)
				{
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		#endregion
			
		#region Properties that wrap attributes

        /// <summary>
        /// The Number
        /// </summary>
		public virtual string Number
		{
			get
			{
				// The lazy load runs only for a persisted entity (IsNew false), outside a load
				// (IsLoading false), and while the slot is still Unknown. The IsLoading check
				// stops reads made during a load from starting another Fill. A Loaded or Dirty
				// slot returns the field at once.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Number.State == LoadSpanState.Unknown)
				{
					// LogLazyLoad runs only on the first lazy read of this slot. The Load flag
					// then stays true, so later reads that still find the slot Unknown call Fill
					// again without logging again.
					if(!this.LoadSpan.Number.Load)
					{
						this.LogLazyLoad();
						// The LoadSpan getter has already run in the condition above, so the field
						// is non-null here and can be written directly.
						this.loadSpan.Number.Load = true;
					}
					
					// Fill receives the whole entity cast to Change, and that cast throws
					// InvalidCastException if the object is some other subclass of ChangeBase. The
					// value returned below is whatever number holds once Fill has returned. If
					// Fill leaves the slot Unknown, the next read comes through here again.
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.number;
			}
			set
			{
				// VerifyIsEditable comes first, so if it throws, neither the slot state nor the
				// field changes.
				this.VerifyIsEditable();
				// Before comparing, null becomes an empty string and surrounding whitespace is
				// trimmed. So "  CHG-7 " is stored as "CHG-7", and writing " CHG-7" over a Loaded
				// "CHG-7" is not counted as a change.
				string newValue = value == null ? string.Empty : value.Trim();
				if(this.IsLoading)
				{
					// During a load the value is taken as it arrives, so the slot becomes Loaded
					// whatever the value is, never Dirty.
					this.LoadSpan.Number.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Number.State == LoadSpanState.Unknown || this.number != newValue)
				{
					// Outside a load, an Unknown slot always becomes Dirty, even when the new
					// value equals the default, because the old value was never read. A Loaded
					// slot becomes Dirty only on a real change. Nothing here moves a Dirty slot
					// back to Loaded, so writing the original value back keeps it Dirty.
					this.LoadSpan.Number.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The field is assigned on every path, including the one where the slot state is
				// left as it was.
				this.number = newValue;
			}
		}

        /// <summary>
        /// The CreatedDate
        /// </summary>
		public virtual System.DateTime CreatedDate
		{
			get
			{
				// This follows the same lazy path as Number. For a new entity it returns
				// DateTime.MinValue until the date is set.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.CreatedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.createdDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.CreatedDate.State == LoadSpanState.Unknown || this.createdDate != newValue)
				{
					// DateTime equality compares ticks and ignores Kind. Writing the same instant
					// with a different Kind leaves a Loaded slot Loaded, while a value one tick
					// away dirties it.
					this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.createdDate = newValue;
			}
		}

        /// <summary>
        /// The ModifiedDate
        /// </summary>
		public virtual System.DateTime ModifiedDate
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ModifiedDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ModifiedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ModifiedDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.modifiedDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ModifiedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
					// Unlike the other date setters, this one has no Unknown or equality test. Any
					// write outside a load marks ModifiedDate Dirty, so assigning back the
					// timestamp that was just loaded still flags it as changed.
					this.LoadSpan.ModifiedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.modifiedDate = newValue;
			}
		}

        /// <summary>
        /// The ClosedDate
        /// </summary>
		public virtual System.DateTime ClosedDate
		{
			get
			{
				// A Dirty slot never triggers Fill, so once ClosedDate has been written outside a
				// load, this getter returns the written value and does not read the stored one
				// again.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ClosedDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ClosedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ClosedDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.closedDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ClosedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ClosedDate.State == LoadSpanState.Unknown || this.closedDate != newValue)
				{
					// Writing DateTime.MinValue over a loaded closed date counts as a change and
					// dirties the slot, even though MinValue is also the unset default.
					this.LoadSpan.ClosedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.closedDate = newValue;
			}
		}

        /// <summary>
        /// The AuthorizationDate
        /// </summary>
		[Auditable("Authorized", true, true, false, false, 20)]
		public virtual System.DateTime AuthorizationDate
		{
			get
			{
				// Each lazy getter calls Fill for the whole Change rather than asking for one
				// member. The Load flag set on this slot just before the call can be seen by Fill
				// through the entity's public LoadSpan.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.AuthorizationDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.AuthorizationDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AuthorizationDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.authorizationDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.AuthorizationDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.AuthorizationDate.State == LoadSpanState.Unknown || this.authorizationDate != newValue)
				{
					// Worked case: the slot is Loaded with time T. Writing T plus one hour makes
					// it Dirty, and writing T back afterwards leaves it Dirty, because no setter
					// clears that state.
					this.LoadSpan.AuthorizationDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.authorizationDate = newValue;
			}
		}

        /// <summary>
        /// The ScheduleImplementationDate
        /// </summary>
		[Auditable("Scheduled Implementation Date", true, true, true, false, 16)]
		public virtual System.DateTime ScheduleImplementationDate
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ScheduleImplementationDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ScheduleImplementationDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ScheduleImplementationDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.scheduleImplementationDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ScheduleImplementationDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ScheduleImplementationDate.State == LoadSpanState.Unknown || this.scheduleImplementationDate != newValue)
				{
					// Moving the scheduled implementation date does not touch
					// ScheduleImplementationExceededStatus. That status has its own field and slot
					// and is changed only through its own setter.
					this.LoadSpan.ScheduleImplementationDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.scheduleImplementationDate = newValue;
			}
		}

        /// <summary>
        /// The ActualImplementationDate
        /// </summary>
		[Auditable("Actual Implementation Date", true, true, true, false, 17)]
		public virtual System.DateTime ActualImplementationDate
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ActualImplementationDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ActualImplementationDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ActualImplementationDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.actualImplementationDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ActualImplementationDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ActualImplementationDate.State == LoadSpanState.Unknown || this.actualImplementationDate != newValue)
				{
					// Each setter changes only its own slot, so writing ActualImplementationDate
					// leaves the state of every other member, including
					// ScheduleImplementationDate, as it was.
					this.LoadSpan.ActualImplementationDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.actualImplementationDate = newValue;
			}
		}

        /// <summary>
        /// The ReviewDate
        /// </summary>
		[Auditable("Review Date", true, true, true, false, 18)]
		public virtual System.DateTime ReviewDate
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ReviewDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ReviewDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReviewDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.reviewDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ReviewDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ReviewDate.State == LoadSpanState.Unknown || this.reviewDate != newValue)
				{
					// The review date and ReviewExceededStatus are separate members, so setting a
					// new review date never resets or dirties that status.
					this.LoadSpan.ReviewDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.reviewDate = newValue;
			}
		}

        /// <summary>
        /// The DueDate
        /// </summary>
		[Auditable("Due Date", true, true, true, false, 19)]
		public virtual System.DateTime DueDate
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.DueDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.DueDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DueDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.dueDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.DueDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.DueDate.State == LoadSpanState.Unknown || this.dueDate != newValue)
				{
					// DueDate has no link to DueExceededStatus here. Updating one leaves the
					// other's value and slot state unchanged.
					this.LoadSpan.DueDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.dueDate = newValue;
			}
		}

        /// <summary>
        /// The Reason
        /// </summary>
		[Auditable("Reason", true, false, false, false, 1)]
		public virtual string Reason
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Reason.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Reason.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Reason.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.reason;
			}
			set
			{
				this.VerifyIsEditable();
				// String != is ordinal and case-sensitive, so changing only the case of a loaded
				// reason, such as "Urgent" to "urgent", dirties the slot.
				string newValue = value == null ? string.Empty : value.Trim();
				if(this.IsLoading)
				{
					this.LoadSpan.Reason.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Reason.State == LoadSpanState.Unknown || this.reason != newValue)
				{
					this.LoadSpan.Reason.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.reason = newValue;
			}
		}

        /// <summary>
        /// The Description
        /// </summary>
		[Auditable("Description", true, false, false, false, 2)]
		public virtual string Description
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Description.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Description.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Description.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.description;
			}
			set
			{
				this.VerifyIsEditable();
				// Trim removes only leading and trailing whitespace, including line breaks. So
				// "\nStep 1\nStep 2\n" is stored as "Step 1\nStep 2", and the inner break is kept.
				string newValue = value == null ? string.Empty : value.Trim();
				if(this.IsLoading)
				{
					this.LoadSpan.Description.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Description.State == LoadSpanState.Unknown || this.description != newValue)
				{
					this.LoadSpan.Description.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.description = newValue;
			}
		}

        /// <summary>
        /// The Results
        /// </summary>
		[Auditable("Results", true, false, false, false, 3)]
		public virtual string Results
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Results.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Results.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Results.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.results;
			}
			set
			{
				this.VerifyIsEditable();
				// A string of spaces trims to empty. Writing "   " over a Loaded empty result is
				// therefore no change, while writing it over "Done" dirties the slot and stores an
				// empty string.
				string newValue = value == null ? string.Empty : value.Trim();
				if(this.IsLoading)
				{
					this.LoadSpan.Results.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Results.State == LoadSpanState.Unknown || this.results != newValue)
				{
					this.LoadSpan.Results.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.results = newValue;
			}
		}

        /// <summary>
        /// The RouteCount
        /// </summary>
		public virtual int RouteCount
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.RouteCount.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.RouteCount.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RouteCount.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.routeCount;
			}
			set
			{
				this.VerifyIsEditable();
				// Any int is stored as given, with no range check. With a Loaded 2, writing 3
				// dirties the slot, while writing 2 leaves it Loaded.
				int newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.RouteCount.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.RouteCount.State == LoadSpanState.Unknown || this.routeCount != newValue)
				{
					this.LoadSpan.RouteCount.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.routeCount = newValue;
			}
		}

        /// <summary>
        /// The LastEscalationDate
        /// </summary>
		public virtual System.DateTime LastEscalationDate
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.LastEscalationDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.LastEscalationDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LastEscalationDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				// For a new entity this returns DateTime.MinValue, since IsNew skips the lazy
				// path. A persisted entity returns the date only after Fill for an Unknown slot.
				return this.lastEscalationDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.LastEscalationDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.LastEscalationDate.State == LoadSpanState.Unknown || this.lastEscalationDate != newValue)
				{
					this.LoadSpan.LastEscalationDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.lastEscalationDate = newValue;
			}
		}

        /// <summary>
        /// The MissedEmergencyEscalationsCount
        /// </summary>
		public virtual int MissedEmergencyEscalationsCount
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.MissedEmergencyEscalationsCount.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.MissedEmergencyEscalationsCount.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MissedEmergencyEscalationsCount.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.missedEmergencyEscalationsCount;
			}
			set
			{
				this.VerifyIsEditable();
				// The setter only stores the number. To add one, a caller first reads
				// MissedEmergencyEscalationsCount, which on an Unknown slot of a persisted entity
				// runs Fill before the new value is written here.
				int newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.MissedEmergencyEscalationsCount.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.MissedEmergencyEscalationsCount.State == LoadSpanState.Unknown || this.missedEmergencyEscalationsCount != newValue)
				{
					this.LoadSpan.MissedEmergencyEscalationsCount.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.missedEmergencyEscalationsCount = newValue;
			}
		}

        /// <summary>
        /// The SlaPriorityWarningSent
        /// </summary>
		public virtual bool SlaPriorityWarningSent
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SlaPriorityWarningSent.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.SlaPriorityWarningSent.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SlaPriorityWarningSent.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.slaPriorityWarningSent;
			}
			set
			{
				this.VerifyIsEditable();
				// For a flag, setting true over a Loaded false dirties the slot. Setting false
				// again afterwards leaves the slot Dirty rather than returning it to Loaded.
				bool newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.SlaPriorityWarningSent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.SlaPriorityWarningSent.State == LoadSpanState.Unknown || this.slaPriorityWarningSent != newValue)
				{
					this.LoadSpan.SlaPriorityWarningSent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.slaPriorityWarningSent = newValue;
			}
		}

        /// <summary>
        /// The SlaAutoReassignmentWarningSent
        /// </summary>
		public virtual bool SlaAutoReassignmentWarningSent
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SlaAutoReassignmentWarningSent.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.SlaAutoReassignmentWarningSent.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SlaAutoReassignmentWarningSent.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.slaAutoReassignmentWarningSent;
			}
			set
			{
				this.VerifyIsEditable();
				// This flag and SlaPriorityWarningSent have separate fields and slots, so setting
				// one never changes the other or its state.
				bool newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.SlaAutoReassignmentWarningSent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.SlaAutoReassignmentWarningSent.State == LoadSpanState.Unknown || this.slaAutoReassignmentWarningSent != newValue)
				{
					this.LoadSpan.SlaAutoReassignmentWarningSent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.slaAutoReassignmentWarningSent = newValue;
			}
		}

        /// <summary>
        /// The CurrentApprovalWorkflowGuid
        /// </summary>
		public virtual System.Guid CurrentApprovalWorkflowGuid
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.CurrentApprovalWorkflowGuid.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CurrentApprovalWorkflowGuid.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.currentApprovalWorkflowGuid;
			}
			set
			{
				this.VerifyIsEditable();
				// Guid equality is by value, so an equal Guid parsed from text leaves a Loaded
				// slot unchanged. Writing Guid.Empty over a loaded non-empty Guid is a change and
				// dirties it.
				System.Guid newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.CurrentApprovalWorkflowGuid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.Unknown || this.currentApprovalWorkflowGuid != newValue)
				{
					this.LoadSpan.CurrentApprovalWorkflowGuid.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.currentApprovalWorkflowGuid = newValue;
			}
		}

        /// <summary>
        /// The IsCurrentApprovalCycleAdHoc
        /// </summary>
		public virtual bool IsCurrentApprovalCycleAdHoc
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.IsCurrentApprovalCycleAdHoc.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IsCurrentApprovalCycleAdHoc.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.isCurrentApprovalCycleAdHoc;
			}
			set
			{
				this.VerifyIsEditable();
				// This flag is kept apart from CurrentApprovalCycle, so assigning a different
				// cycle through that property does not update this value.
				bool newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.IsCurrentApprovalCycleAdHoc.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.Unknown || this.isCurrentApprovalCycleAdHoc != newValue)
				{
					this.LoadSpan.IsCurrentApprovalCycleAdHoc.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.isCurrentApprovalCycleAdHoc = newValue;
			}
		}

        /// <summary>
        /// The ScheduledConversionWarningSent
        /// </summary>
		public virtual bool ScheduledConversionWarningSent
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ScheduledConversionWarningSent.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ScheduledConversionWarningSent.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ScheduledConversionWarningSent.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.scheduledConversionWarningSent;
			}
			set
			{
				this.VerifyIsEditable();
				bool newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ScheduledConversionWarningSent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ScheduledConversionWarningSent.State == LoadSpanState.Unknown || this.scheduledConversionWarningSent != newValue)
				{
					this.LoadSpan.ScheduledConversionWarningSent.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.scheduledConversionWarningSent = newValue;
			}
		}

        /// <summary>
        /// The GeneratedDate
        /// </summary>
		public virtual System.DateTime GeneratedDate
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.GeneratedDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.GeneratedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.GeneratedDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.generatedDate;
			}
			set
			{
				this.VerifyIsEditable();
				// DateTime comparison here is exact to the tick. A value rounded to whole seconds
				// differs from a loaded value that carries fractions of a second, so writing it
				// dirties the slot.
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.GeneratedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.GeneratedDate.State == LoadSpanState.Unknown || this.generatedDate != newValue)
				{
					this.LoadSpan.GeneratedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.generatedDate = newValue;
			}
		}

        /// <summary>
        /// The ConversionDate
        /// </summary>
		public virtual System.DateTime ConversionDate
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ConversionDate.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ConversionDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ConversionDate.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.conversionDate;
			}
			set
			{
				this.VerifyIsEditable();
				// A conversion date written outside a load goes through the same
				// Unknown-or-changed test. On a persisted entity whose slot is still Unknown, even
				// writing MinValue marks it Dirty.
				System.DateTime newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ConversionDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ConversionDate.State == LoadSpanState.Unknown || this.conversionDate != newValue)
				{
					this.LoadSpan.ConversionDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.conversionDate = newValue;
			}
		}

        /// <summary>
        /// The IsCourtesyTicket
        /// </summary>
		public virtual bool IsCourtesyTicket
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.IsCourtesyTicket.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.IsCourtesyTicket.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IsCourtesyTicket.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.isCourtesyTicket;
			}
			set
			{
				this.VerifyIsEditable();
				// The courtesy flag follows the usual rules: during a load it becomes Loaded, and
				// outside a load it becomes Dirty only when the slot is Unknown or the value
				// flips.
				bool newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.IsCourtesyTicket.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.IsCourtesyTicket.State == LoadSpanState.Unknown || this.isCourtesyTicket != newValue)
				{
					this.LoadSpan.IsCourtesyTicket.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.isCourtesyTicket = newValue;
			}
		}

        /// <summary>
        /// The CustomNumber
        /// </summary>
		[Auditable("Alternate Number", true, false, false, false, 26)]
		public virtual string CustomNumber
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CustomNumber.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.CustomNumber.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CustomNumber.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.customNumber;
			}
			set
			{
				this.VerifyIsEditable();
				// CustomNumber is normalised like Number, with null turned into empty and
				// whitespace trimmed. The two are separate members, so setting CustomNumber never
				// touches the Number slot.
				string newValue = value == null ? string.Empty : value.Trim();
				if(this.IsLoading)
				{
					this.LoadSpan.CustomNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.CustomNumber.State == LoadSpanState.Unknown || this.customNumber != newValue)
				{
					this.LoadSpan.CustomNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.customNumber = newValue;
			}
		}

        /// <summary>
        /// The FromServiceCatalog
        /// </summary>
		public virtual bool FromServiceCatalog
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FromServiceCatalog.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.FromServiceCatalog.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FromServiceCatalog.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.fromServiceCatalog;
			}
			set
			{
				this.VerifyIsEditable();
				// Like every bool member here, this flag is compared with != before the slot is
				// dirtied, so writing the loaded value again keeps the slot Loaded.
				bool newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.FromServiceCatalog.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.FromServiceCatalog.State == LoadSpanState.Unknown || this.fromServiceCatalog != newValue)
				{
					this.LoadSpan.FromServiceCatalog.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.fromServiceCatalog = newValue;
			}
		}

        /// <summary>
        /// The AssociatedCost
        /// </summary>
		[Auditable("Associated Cost", false, false, false, false, 28)]
		public virtual decimal AssociatedCost
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.AssociatedCost.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.AssociatedCost.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AssociatedCost.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.associatedCost;
			}
			set
			{
				this.VerifyIsEditable();
				// Decimal equality ignores scale. With a Loaded 12.5m, writing 12.50m keeps the
				// slot Loaded, while 12.51m dirties it. The field still takes the written value,
				// so a later read shows 12.50m.
				decimal newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.AssociatedCost.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.AssociatedCost.State == LoadSpanState.Unknown || this.associatedCost != newValue)
				{
					this.LoadSpan.AssociatedCost.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.associatedCost = newValue;
			}
		}

        /// <summary>
        /// The TotalTimeWorked
        /// </summary>
		public virtual int TotalTimeWorked
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.TotalTimeWorked.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.TotalTimeWorked.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TotalTimeWorked.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.totalTimeWorked;
			}
			// The setter is internal and accepts a write only while IsLoading is set. Outside a
			// load it throws InvalidOperationException after VerifyIsEditable has passed, so
			// TotalTimeWorked cannot be changed at any other time.
			internal set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if(this.IsLoading)
				{
					// This setter has no Dirty branch, so the only state it can give the slot is
					// Loaded.
					this.LoadSpan.TotalTimeWorked.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
				   // The throw comes before the assignment below, so a rejected write leaves both
				   // the old value and the slot state in place.
				   throw new System.InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
				}
				this.totalTimeWorked = newValue;
			}
		}

        /// <summary>
        /// The CurrentWorkflowGroup
        /// </summary>
		public virtual System.Guid CurrentWorkflowGroup
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CurrentWorkflowGroup.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.CurrentWorkflowGroup.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CurrentWorkflowGroup.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.currentWorkflowGroup;
			}
			// The same load-only rule as TotalTimeWorked applies here: outside a load, any write
			// throws, even one that repeats the current Guid.
			internal set
			{
				this.VerifyIsEditable();
				System.Guid newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.CurrentWorkflowGroup.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
				   throw new System.InvalidOperationException("A set operation on the property can only be performed when loading the entity object.");
				}
				this.currentWorkflowGroup = newValue;
			}
		}

        /// <summary>
        /// The AutoRouteLevel
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.IncidentAutoRouteLevel AutoRouteLevel
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.AutoRouteLevel.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.AutoRouteLevel.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AutoRouteLevel.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.autoRouteLevel;
			}
			set
			{
				this.VerifyIsEditable();
				// Enum values are compared by their underlying values and are not checked against
				// the defined members, so any value cast to the enum is stored as given.
				Fenvolia.cSupport.Entities.IncidentAutoRouteLevel newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.AutoRouteLevel.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.AutoRouteLevel.State == LoadSpanState.Unknown || this.autoRouteLevel != newValue)
				{
					this.LoadSpan.AutoRouteLevel.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.autoRouteLevel = newValue;
			}
		}

        /// <summary>
        /// The Priority
        /// </summary>
		[Auditable("Priority", true, false, 4)]
		public virtual Fenvolia.cSupport.Entities.IncidentPriority Priority
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Priority.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Priority.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Priority.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.priority;
			}
			set
			{
				this.VerifyIsEditable();
				// With a Loaded priority, choosing another member dirties the slot. Writing the
				// Null member over a loaded priority is also a change, even though Null is the
				// default of a new entity.
				Fenvolia.cSupport.Entities.IncidentPriority newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Priority.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Priority.State == LoadSpanState.Unknown || this.priority != newValue)
				{
					this.LoadSpan.Priority.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.priority = newValue;
			}
		}

        /// <summary>
        /// The ScheduleImplementationExceededStatus
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus ScheduleImplementationExceededStatus
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ScheduleImplementationExceededStatus.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ScheduleImplementationExceededStatus.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ScheduleImplementationExceededStatus.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.scheduleImplementationExceededStatus;
			}
			set
			{
				this.VerifyIsEditable();
				// Setting this status back to its Null member outside a load is a change like any
				// other, so the slot becomes Dirty if it held a different member.
				Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ScheduleImplementationExceededStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ScheduleImplementationExceededStatus.State == LoadSpanState.Unknown || this.scheduleImplementationExceededStatus != newValue)
				{
					this.LoadSpan.ScheduleImplementationExceededStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.scheduleImplementationExceededStatus = newValue;
			}
		}

        /// <summary>
        /// The ReviewExceededStatus
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus ReviewExceededStatus
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ReviewExceededStatus.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ReviewExceededStatus.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReviewExceededStatus.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.reviewExceededStatus;
			}
			set
			{
				this.VerifyIsEditable();
				// ReviewExceededStatus uses the same enum as the other two exceeded statuses but
				// is compared and dirtied only against its own field.
				Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ReviewExceededStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ReviewExceededStatus.State == LoadSpanState.Unknown || this.reviewExceededStatus != newValue)
				{
					this.LoadSpan.ReviewExceededStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.reviewExceededStatus = newValue;
			}
		}

        /// <summary>
        /// The DueExceededStatus
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus DueExceededStatus
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.DueExceededStatus.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.DueExceededStatus.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DueExceededStatus.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.dueExceededStatus;
			}
			set
			{
				this.VerifyIsEditable();
				// Writing DueExceededStatus during a load marks it Loaded without any comparison,
				// so a loaded Null member is recorded as Loaded, not left Unknown.
				Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.DueExceededStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.DueExceededStatus.State == LoadSpanState.Unknown || this.dueExceededStatus != newValue)
				{
					this.LoadSpan.DueExceededStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.dueExceededStatus = newValue;
			}
		}

        /// <summary>
        /// The Source
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.IncidentSource Source
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Source.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Source.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Source.Load = true;
					}
					
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				return this.source;
			}
			set
			{
				this.VerifyIsEditable();
				// Source is stored and dirtied like the other enum members. Nothing here links it
				// to SourceIncident, SourceProblem or SourcePurchase.
				Fenvolia.cSupport.Entities.IncidentSource newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Source.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Source.State == LoadSpanState.Unknown || this.source != newValue)
				{
					this.LoadSpan.Source.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.source = newValue;
			}
		}
		#endregion

		#region change type property
        /// <summary>
        /// The ChangeType
        /// </summary>
		[Auditable("Change Type", true, false, 5)]
		public virtual Fenvolia.cSupport.Entities.CustomChangeType ChangeType
		{
			get
			{
				// This is the same lazy path as the attribute members, except that the Load flag
				// is set through the LoadSpan getter rather than the field, which gives the same
				// result once the span exists.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeType.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ChangeType.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ChangeType.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// The getter never returns null. When nothing is cached, because the entity is
				// new, Fill left the field null, or null was set earlier, it creates an empty
				// CustomChangeType and returns that.
				if(this.changeType == null)
				{
					this.changeType = new CustomChangeType();
					// Merge runs while the new instance still carries its own span. SetLoadSpan
					// then gives it this change's ChangeType slot. Merge comes first so that it
					// receives the instance's original span rather than the slot itself.
					this.LoadSpan.ChangeType.Merge(this.changeType.LoadSpan);
					this.changeType.SetLoadSpan(this.LoadSpan.ChangeType);
					// The empty instance is marked read-only before it is returned, like any
					// attached value. Creating it does not change the slot state.
					this.changeType.SetReadOnly();
				}
					
				return this.changeType;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.CustomChangeType newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ChangeType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ChangeType.State == LoadSpanState.Unknown || this.changeType != newValue)
				{
					// CustomChangeType instances are compared with that type's != operator. An
					// Unknown slot becomes Dirty on any write outside a load, including a write of
					// null.
					this.LoadSpan.ChangeType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.changeType = newValue;
				
				// A null value is stored as null, and no span work is done. The next read then
				// creates a new empty instance without touching the slot state. So after null is
				// set on a Loaded slot, the slot is Dirty and ChangeType returns an empty
				// CustomChangeType.
				if(this.changeType != null)
				{
					// Spans are merged and reassigned only when the child's LoadSpan is not
					// already this slot. Setting the same object again skips the merge, but
					// SetReadOnly still runs.
					if(this.changeType.LoadSpan != this.LoadSpan.ChangeType)
					{
						this.LoadSpan.ChangeType.Merge(this.changeType.LoadSpan);
						this.changeType.SetLoadSpan(this.LoadSpan.ChangeType);
					}
						
					// Every attached type is made read-only, including one passed in during a
					// load.
					this.changeType.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region assignee property
        /// <summary>
        /// The Assignee
        /// </summary>
		[Auditable("Assignee", true, false, 6)]
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative Assignee
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Assignee.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Assignee.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Assignee.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// For a change with nothing cached, this returns an empty SupportRepresentative
				// rather than null, so a null test on Assignee cannot detect a missing assignee.
				if(this.assignee == null)
				{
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
				Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Assignee.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Assignee.State == LoadSpanState.Unknown || this.assignee != newValue)
				{
					// The comparison uses SupportRepresentative's != operator. If that type does
					// not overload it, a different instance for the same representative counts as
					// a change and dirties the slot.
					this.LoadSpan.Assignee.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.assignee = newValue;
				
				if(this.assignee != null)
				{
					// If the same instance is passed again, its LoadSpan already is this slot, so
					// Merge is skipped and only SetReadOnly runs.
					if(this.assignee.LoadSpan != this.LoadSpan.Assignee)
					{
						this.LoadSpan.Assignee.Merge(this.assignee.LoadSpan);
						this.assignee.SetLoadSpan(this.LoadSpan.Assignee);
					}
						
					this.assignee.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region previousAssignee property
        /// <summary>
        /// The PreviousAssignee
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative PreviousAssignee
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.PreviousAssignee.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.PreviousAssignee.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.PreviousAssignee.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// PreviousAssignee is read on its own slot. Reading or setting Assignee neither
				// fills nor changes it.
				if(this.previousAssignee == null)
				{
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
				Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.PreviousAssignee.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.PreviousAssignee.State == LoadSpanState.Unknown || this.previousAssignee != newValue)
				{
					this.LoadSpan.PreviousAssignee.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The two assignee properties are independent. Storing an object here does not
				// clear or alter Assignee, and moving a representative from one to the other takes
				// two separate sets.
				this.previousAssignee = newValue;
				
				if(this.previousAssignee != null)
				{
					if(this.previousAssignee.LoadSpan != this.LoadSpan.PreviousAssignee)
					{
						this.LoadSpan.PreviousAssignee.Merge(this.previousAssignee.LoadSpan);
						this.previousAssignee.SetLoadSpan(this.LoadSpan.PreviousAssignee);
					}
						
					this.previousAssignee.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region author property
        /// <summary>
        /// The Author
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative Author
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Author.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Author.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Author.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// Like the other relationship getters, a Loaded or Dirty slot with a null field
				// produces an empty SupportRepresentative locally and does not call Fill.
				if(this.author == null)
				{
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
				Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Author.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Author.State == LoadSpanState.Unknown || this.author != newValue)
				{
					this.LoadSpan.Author.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.author = newValue;
				
				if(this.author != null)
				{
					if(this.author.LoadSpan != this.LoadSpan.Author)
					{
						// If the same SupportRepresentative object was attached earlier as
						// Assignee, this merge and SetLoadSpan give it the Author slot instead.
						// The property set last decides which slot the object's LoadSpan reports.
						this.LoadSpan.Author.Merge(this.author.LoadSpan);
						this.author.SetLoadSpan(this.LoadSpan.Author);
					}
						
					this.author.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region modifiedBy property
        /// <summary>
        /// The ModifiedBy
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative ModifiedBy
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ModifiedBy.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ModifiedBy.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ModifiedBy.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				if(this.modifiedBy == null)
				{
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
				Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ModifiedBy.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else
				{
					// Like ModifiedDate, any write outside a load dirties this slot. There is no
					// equality check, so writing back the instance already held still flags it.
					this.LoadSpan.ModifiedBy.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// A null ModifiedBy is stored as null, and the next read replaces it with an
				// empty, read-only SupportRepresentative.
				this.modifiedBy = newValue;
				
				if(this.modifiedBy != null)
				{
					if(this.modifiedBy.LoadSpan != this.LoadSpan.ModifiedBy)
					{
						this.LoadSpan.ModifiedBy.Merge(this.modifiedBy.LoadSpan);
						this.modifiedBy.SetLoadSpan(this.LoadSpan.ModifiedBy);
					}
						
					this.modifiedBy.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region closedBy property
        /// <summary>
        /// The ClosedBy
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative ClosedBy
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ClosedBy.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ClosedBy.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ClosedBy.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// When the field holds nothing, ClosedBy returns an empty SupportRepresentative,
				// never null.
				if(this.closedBy == null)
				{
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
				Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ClosedBy.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ClosedBy.State == LoadSpanState.Unknown || this.closedBy != newValue)
				{
					// Replacing one closer with another dirties the slot, while setting the same
					// instance on a Loaded slot leaves it Loaded.
					this.LoadSpan.ClosedBy.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.closedBy = newValue;
				
				if(this.closedBy != null)
				{
					if(this.closedBy.LoadSpan != this.LoadSpan.ClosedBy)
					{
						this.LoadSpan.ClosedBy.Merge(this.closedBy.LoadSpan);
						this.closedBy.SetLoadSpan(this.LoadSpan.ClosedBy);
					}
						
					this.closedBy.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region authorizer property
        /// <summary>
        /// The Authorizer
        /// </summary>
		[Auditable("Authorizer", false, false, 21)]
		public virtual Fenvolia.cSupport.Entities.SupportRepresentative Authorizer
		{
			get
			{
				// The lazy path here runs only when the Authorizer slot is Unknown. A Dirty slot
				// set by an earlier write is returned without another Fill.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Authorizer.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Authorizer.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Authorizer.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				if(this.authorizer == null)
				{
					this.authorizer = new SupportRepresentative();
					this.LoadSpan.Authorizer.Merge(this.authorizer.LoadSpan);
					this.authorizer.SetLoadSpan(this.LoadSpan.Authorizer);
					this.authorizer.SetReadOnly();
				}
					
				return this.authorizer;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.SupportRepresentative newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Authorizer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Authorizer.State == LoadSpanState.Unknown || this.authorizer != newValue)
				{
					// Authorizer and CustomerAuthorizer are separate members of different types.
					// Setting one leaves the other and its slot unchanged, so both can hold a
					// value at the same time.
					this.LoadSpan.Authorizer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.authorizer = newValue;
				
				if(this.authorizer != null)
				{
					if(this.authorizer.LoadSpan != this.LoadSpan.Authorizer)
					{
						this.LoadSpan.Authorizer.Merge(this.authorizer.LoadSpan);
						this.authorizer.SetLoadSpan(this.LoadSpan.Authorizer);
					}
						
					this.authorizer.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region customerAuthorizer property
        /// <summary>
        /// The CustomerAuthorizer
        /// </summary>
		[Auditable("Authorizer", false, false, 22)]
		public virtual Fenvolia.cSupport.Entities.Customer CustomerAuthorizer
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CustomerAuthorizer.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.CustomerAuthorizer.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CustomerAuthorizer.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// The empty Customer created here goes into the CustomerAuthorizer slot, which is
				// separate from the Customer slot used by the Customer property.
				if(this.customerAuthorizer == null)
				{
					this.customerAuthorizer = new Customer();
					this.LoadSpan.CustomerAuthorizer.Merge(this.customerAuthorizer.LoadSpan);
					this.customerAuthorizer.SetLoadSpan(this.LoadSpan.CustomerAuthorizer);
					this.customerAuthorizer.SetReadOnly();
				}
					
				return this.customerAuthorizer;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.Customer newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.CustomerAuthorizer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.CustomerAuthorizer.State == LoadSpanState.Unknown || this.customerAuthorizer != newValue)
				{
					this.LoadSpan.CustomerAuthorizer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The same Customer object attached here and as Customer ends up holding whichever
				// slot it was given last, because each setter hands it its own slot when the spans
				// differ.
				this.customerAuthorizer = newValue;
				
				if(this.customerAuthorizer != null)
				{
					if(this.customerAuthorizer.LoadSpan != this.LoadSpan.CustomerAuthorizer)
					{
						this.LoadSpan.CustomerAuthorizer.Merge(this.customerAuthorizer.LoadSpan);
						this.customerAuthorizer.SetLoadSpan(this.LoadSpan.CustomerAuthorizer);
					}
						
					this.customerAuthorizer.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region customer property
        /// <summary>
        /// The Customer
        /// </summary>
		[Auditable("Customer", true, false, 15)]
		public virtual Fenvolia.cSupport.Entities.Customer Customer
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Customer.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Customer.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Customer.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// Reading Customer on a new change returns an empty, read-only Customer, so
				// callers that need to know whether a customer is set cannot rely on a null test.
				if(this.customer == null)
				{
					this.customer = new Customer();
					this.LoadSpan.Customer.Merge(this.customer.LoadSpan);
					this.customer.SetLoadSpan(this.LoadSpan.Customer);
					this.customer.SetReadOnly();
				}
					
				return this.customer;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.Customer newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Customer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Customer.State == LoadSpanState.Unknown || this.customer != newValue)
				{
					// Writing null over a loaded customer dirties the slot. The field becomes null
					// until the next read creates an empty instance.
					this.LoadSpan.Customer.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.customer = newValue;
				
				if(this.customer != null)
				{
					if(this.customer.LoadSpan != this.LoadSpan.Customer)
					{
						// Merge folds the incoming customer's own span into this change's Customer
						// slot before the customer is pointed at that slot, so nothing is lost
						// from the span it arrived with.
						this.LoadSpan.Customer.Merge(this.customer.LoadSpan);
						this.customer.SetLoadSpan(this.LoadSpan.Customer);
					}
						
					this.customer.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region company property
        /// <summary>
        /// The Company
        /// </summary>
		[Auditable("Company", false, false, 29)]
		public virtual Fenvolia.cSupport.Entities.Company Company
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Company.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Company.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Company.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// An empty Company is created when nothing is cached, including after Fill when
				// the record has no company, or when the slot is Loaded with a null field.
				if(this.company == null)
				{
					this.company = new Company();
					this.LoadSpan.Company.Merge(this.company.LoadSpan);
					this.company.SetLoadSpan(this.LoadSpan.Company);
					this.company.SetReadOnly();
				}
					
				return this.company;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.Company newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Company.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Company.State == LoadSpanState.Unknown || this.company != newValue)
				{
					// Company follows the same Unknown-or-changed test as the other relationships,
					// using Company's != operator.
					this.LoadSpan.Company.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.company = newValue;
				
				if(this.company != null)
				{
					if(this.company.LoadSpan != this.LoadSpan.Company)
					{
						this.LoadSpan.Company.Merge(this.company.LoadSpan);
						this.company.SetLoadSpan(this.LoadSpan.Company);
					}
						
					this.company.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region category property
        /// <summary>
        /// The Category
        /// </summary>
		[Auditable("Category", true, false, 7)]
		public virtual Fenvolia.cSupport.Entities.Category Category
		{
			get
			{
				// The Category slot is checked on its own, so a persisted change whose other slots
				// are already Loaded can still call Fill the first time Category is read.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Category.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Category.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Category.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// Reading Category on a persisted entity whose slot is Loaded or Dirty never calls
				// Fill, even when the field is null. An empty Category is created locally instead.
				if(this.category == null)
				{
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
				Fenvolia.cSupport.Entities.Category newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Category.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Category.State == LoadSpanState.Unknown || this.category != newValue)
				{
					this.LoadSpan.Category.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.category = newValue;
				
				if(this.category != null)
				{
					if(this.category.LoadSpan != this.LoadSpan.Category)
					{
						this.LoadSpan.Category.Merge(this.category.LoadSpan);
						this.category.SetLoadSpan(this.LoadSpan.Category);
					}
						
					this.category.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region group property
        /// <summary>
        /// The Group
        /// </summary>
		[Auditable("Group", true, false, 8)]
		public virtual Fenvolia.cSupport.Entities.Group Group
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Group.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Group.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Group.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// When nothing is cached, an empty Group is created, linked to the Group slot and
				// made read-only before it is returned.
				if(this.group == null)
				{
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
				Fenvolia.cSupport.Entities.Group newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Group.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Group.State == LoadSpanState.Unknown || this.group != newValue)
				{
					this.LoadSpan.Group.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Worked case: the slot is Loaded with group A. Setting group B marks it Dirty and
				// stores B. B is then merged into the Group slot and made read-only, while A keeps
				// whatever span and read-only state it already had.
				this.group = newValue;
				
				// Null skips the span handling, so a change with no group has no Group object
				// until the next read creates an empty one.
				if(this.group != null)
				{
					if(this.group.LoadSpan != this.LoadSpan.Group)
					{
						this.LoadSpan.Group.Merge(this.group.LoadSpan);
						this.group.SetLoadSpan(this.LoadSpan.Group);
					}
						
					this.group.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region status property
        /// <summary>
        /// The Status
        /// </summary>
		[Auditable("Status", true, false, 9)]
		public virtual Fenvolia.cSupport.Entities.ChangeStatus Status
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Status.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Status.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Status.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// Status returns an empty ChangeStatus when nothing is cached, so code that
				// branches on status must not expect null.
				if(this.status == null)
				{
					this.status = new ChangeStatus();
					this.LoadSpan.Status.Merge(this.status.LoadSpan);
					this.status.SetLoadSpan(this.LoadSpan.Status);
					this.status.SetReadOnly();
				}
					
				return this.status;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.ChangeStatus newValue = value;
				if(this.IsLoading)
				{
					// During a load the slot becomes Loaded whatever status is passed, including
					// null.
					this.LoadSpan.Status.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Status.State == LoadSpanState.Unknown || this.status != newValue)
				{
					this.LoadSpan.Status.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The new status is stored before its span is linked and it is made read-only, so
				// the field already holds it during those calls.
				this.status = newValue;
				
				if(this.status != null)
				{
					if(this.status.LoadSpan != this.LoadSpan.Status)
					{
						this.LoadSpan.Status.Merge(this.status.LoadSpan);
						this.status.SetLoadSpan(this.LoadSpan.Status);
					}
						
					this.status.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region sourceIncident property
        /// <summary>
        /// The SourceIncident
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.Incident SourceIncident
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SourceIncident.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.SourceIncident.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.SourceIncident.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// When nothing is cached, SourceIncident returns an empty, read-only Incident
				// rather than null.
				if(this.sourceIncident == null)
				{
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
				Fenvolia.cSupport.Entities.Incident newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.SourceIncident.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.SourceIncident.State == LoadSpanState.Unknown || this.sourceIncident != newValue)
				{
					this.LoadSpan.SourceIncident.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Nothing here ties SourceIncident, SourceProblem and SourcePurchase together. All
				// three can be set at once, and each has its own slot.
				this.sourceIncident = newValue;
				
				if(this.sourceIncident != null)
				{
					if(this.sourceIncident.LoadSpan != this.LoadSpan.SourceIncident)
					{
						this.LoadSpan.SourceIncident.Merge(this.sourceIncident.LoadSpan);
						this.sourceIncident.SetLoadSpan(this.LoadSpan.SourceIncident);
					}
						
					this.sourceIncident.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region sourceProblem property
        /// <summary>
        /// The SourceProblem
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.Problem SourceProblem
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SourceProblem.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.SourceProblem.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.SourceProblem.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// An empty Problem is created for a change with no cached source problem, linked
				// to the SourceProblem slot.
				if(this.sourceProblem == null)
				{
					this.sourceProblem = new Problem();
					this.LoadSpan.SourceProblem.Merge(this.sourceProblem.LoadSpan);
					this.sourceProblem.SetLoadSpan(this.LoadSpan.SourceProblem);
					this.sourceProblem.SetReadOnly();
				}
					
				return this.sourceProblem;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.Problem newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.SourceProblem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.SourceProblem.State == LoadSpanState.Unknown || this.sourceProblem != newValue)
				{
					this.LoadSpan.SourceProblem.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.sourceProblem = newValue;
				
				if(this.sourceProblem != null)
				{
					if(this.sourceProblem.LoadSpan != this.LoadSpan.SourceProblem)
					{
						this.LoadSpan.SourceProblem.Merge(this.sourceProblem.LoadSpan);
						this.sourceProblem.SetLoadSpan(this.LoadSpan.SourceProblem);
					}
						
					this.sourceProblem.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region sourcePurchase property
        /// <summary>
        /// The SourcePurchase
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.Purchase SourcePurchase
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SourcePurchase.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.SourcePurchase.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.SourcePurchase.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// SourcePurchase works like the other source links. A Loaded slot with a null
				// field gives an empty Purchase and does not call Fill.
				if(this.sourcePurchase == null)
				{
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
				Fenvolia.cSupport.Entities.Purchase newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.SourcePurchase.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.SourcePurchase.State == LoadSpanState.Unknown || this.sourcePurchase != newValue)
				{
					this.LoadSpan.SourcePurchase.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Setting a purchase does not change Source or either of the other source links.
				this.sourcePurchase = newValue;
				
				if(this.sourcePurchase != null)
				{
					if(this.sourcePurchase.LoadSpan != this.LoadSpan.SourcePurchase)
					{
						this.LoadSpan.SourcePurchase.Merge(this.sourcePurchase.LoadSpan);
						this.sourcePurchase.SetLoadSpan(this.LoadSpan.SourcePurchase);
					}
						
					this.sourcePurchase.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region impact property
        /// <summary>
        /// The Impact
        /// </summary>
		[Auditable("Impact", true, false, 10)]
		public virtual Fenvolia.cSupport.Entities.Impact Impact
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Impact.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Impact.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Impact.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// Impact returns an empty, read-only Impact when the field is null, which is the
				// case on a new change until one is set.
				if(this.impact == null)
				{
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
				Fenvolia.cSupport.Entities.Impact newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Impact.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Impact.State == LoadSpanState.Unknown || this.impact != newValue)
				{
					this.LoadSpan.Impact.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Setting Impact does not recompute Priority or touch Urgency. Each has its own
				// field and slot.
				this.impact = newValue;
				
				if(this.impact != null)
				{
					if(this.impact.LoadSpan != this.LoadSpan.Impact)
					{
						this.LoadSpan.Impact.Merge(this.impact.LoadSpan);
						this.impact.SetLoadSpan(this.LoadSpan.Impact);
					}
						
					this.impact.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region urgency property
        /// <summary>
        /// The Urgency
        /// </summary>
		[Auditable("Urgency", true, false, 11)]
		public virtual Fenvolia.cSupport.Entities.Urgency Urgency
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Urgency.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Urgency.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Urgency.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// The empty Urgency created here is linked to the Urgency slot, so later attaching
				// a real Urgency compares its span against that same slot.
				if(this.urgency == null)
				{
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
				Fenvolia.cSupport.Entities.Urgency newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Urgency.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Urgency.State == LoadSpanState.Unknown || this.urgency != newValue)
				{
					this.LoadSpan.Urgency.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Like Impact, Urgency has no effect on Priority here, and the caller must set
				// Priority separately.
				this.urgency = newValue;
				
				if(this.urgency != null)
				{
					if(this.urgency.LoadSpan != this.LoadSpan.Urgency)
					{
						this.LoadSpan.Urgency.Merge(this.urgency.LoadSpan);
						this.urgency.SetLoadSpan(this.LoadSpan.Urgency);
					}
						
					this.urgency.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region template property
        /// <summary>
        /// The Template
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.ChangeTemplate Template
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Template.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Template.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Template.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// Template returns an empty ChangeTemplate when nothing is cached, so
				// template-driven code must check the content, not null.
				if(this.template == null)
				{
					this.template = new ChangeTemplate();
					this.LoadSpan.Template.Merge(this.template.LoadSpan);
					this.template.SetLoadSpan(this.LoadSpan.Template);
					this.template.SetReadOnly();
				}
					
				return this.template;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.ChangeTemplate newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Template.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Template.State == LoadSpanState.Unknown || this.template != newValue)
				{
					this.LoadSpan.Template.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Replacing the template does not reset other members. Values already set on this
				// change keep both their fields and their slot states.
				this.template = newValue;
				
				if(this.template != null)
				{
					if(this.template.LoadSpan != this.LoadSpan.Template)
					{
						this.LoadSpan.Template.Merge(this.template.LoadSpan);
						this.template.SetLoadSpan(this.LoadSpan.Template);
					}
						
					this.template.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region workflow property
        /// <summary>
        /// The Workflow
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.ChangeWorkflow Workflow
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Workflow.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.Workflow.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.Workflow.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// Workflow lazily calls Fill only while its slot is Unknown. The empty
				// ChangeWorkflow is created only when the field is still null afterwards.
				if(this.workflow == null)
				{
					this.workflow = new ChangeWorkflow();
					this.LoadSpan.Workflow.Merge(this.workflow.LoadSpan);
					this.workflow.SetLoadSpan(this.LoadSpan.Workflow);
					this.workflow.SetReadOnly();
				}
					
				return this.workflow;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.ChangeWorkflow newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.Workflow.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.Workflow.State == LoadSpanState.Unknown || this.workflow != newValue)
				{
					this.LoadSpan.Workflow.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Changing Workflow does not update CurrentWorkflowGroup, which can be set only
				// during a load.
				this.workflow = newValue;
				
				if(this.workflow != null)
				{
					if(this.workflow.LoadSpan != this.LoadSpan.Workflow)
					{
						this.LoadSpan.Workflow.Merge(this.workflow.LoadSpan);
						this.workflow.SetLoadSpan(this.LoadSpan.Workflow);
					}
						
					this.workflow.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region staticEffectiveSla property
        /// <summary>
        /// The StaticEffectiveSla
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.ServiceLevelAgreement StaticEffectiveSla
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.StaticEffectiveSla.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.StaticEffectiveSla.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.StaticEffectiveSla.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// StaticEffectiveSla returns an empty ServiceLevelAgreement when nothing is
				// cached, linked to its slot and read-only.
				if(this.staticEffectiveSla == null)
				{
					this.staticEffectiveSla = new ServiceLevelAgreement();
					this.LoadSpan.StaticEffectiveSla.Merge(this.staticEffectiveSla.LoadSpan);
					this.staticEffectiveSla.SetLoadSpan(this.LoadSpan.StaticEffectiveSla);
					this.staticEffectiveSla.SetReadOnly();
				}
					
				return this.staticEffectiveSla;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.ServiceLevelAgreement newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.StaticEffectiveSla.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.StaticEffectiveSla.State == LoadSpanState.Unknown || this.staticEffectiveSla != newValue)
				{
					this.LoadSpan.StaticEffectiveSla.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The agreement is stored as given. Nothing here derives it from ServiceContract,
				// Customer or Company.
				this.staticEffectiveSla = newValue;
				
				if(this.staticEffectiveSla != null)
				{
					if(this.staticEffectiveSla.LoadSpan != this.LoadSpan.StaticEffectiveSla)
					{
						this.LoadSpan.StaticEffectiveSla.Merge(this.staticEffectiveSla.LoadSpan);
						this.staticEffectiveSla.SetLoadSpan(this.LoadSpan.StaticEffectiveSla);
					}
						
					this.staticEffectiveSla.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region currentApprovalCycle property
        /// <summary>
        /// The CurrentApprovalCycle
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.ApprovalCycle CurrentApprovalCycle
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.CurrentApprovalCycle.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.CurrentApprovalCycle.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// An empty ApprovalCycle is returned when none is cached.
				// IsCurrentApprovalCycleAdHoc and CurrentApprovalWorkflowGuid are separate members
				// and are not read here.
				if(this.currentApprovalCycle == null)
				{
					this.currentApprovalCycle = new ApprovalCycle();
					this.LoadSpan.CurrentApprovalCycle.Merge(this.currentApprovalCycle.LoadSpan);
					this.currentApprovalCycle.SetLoadSpan(this.LoadSpan.CurrentApprovalCycle);
					this.currentApprovalCycle.SetReadOnly();
				}
					
				return this.currentApprovalCycle;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.ApprovalCycle newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.CurrentApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Unknown || this.currentApprovalCycle != newValue)
				{
					this.LoadSpan.CurrentApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Assigning a cycle leaves IsCurrentApprovalCycleAdHoc and
				// CurrentApprovalWorkflowGuid as they were, so those must be set separately if
				// they should match.
				this.currentApprovalCycle = newValue;
				
				if(this.currentApprovalCycle != null)
				{
					if(this.currentApprovalCycle.LoadSpan != this.LoadSpan.CurrentApprovalCycle)
					{
						this.LoadSpan.CurrentApprovalCycle.Merge(this.currentApprovalCycle.LoadSpan);
						this.currentApprovalCycle.SetLoadSpan(this.LoadSpan.CurrentApprovalCycle);
					}
						
					this.currentApprovalCycle.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region serviceContract property
        /// <summary>
        /// The ServiceContract
        /// </summary>
		public virtual Fenvolia.cSupport.Entities.ServiceContract ServiceContract
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ServiceContract.State == LoadSpanState.Unknown)
				{
					if(!this.LoadSpan.ServiceContract.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ServiceContract.Load = true;
					}
	
					Fenvolia.cSupport.Services.ChangeService.Fill((Fenvolia.cSupport.Entities.Change)this);
				}
				
				// ServiceContract returns an empty ServiceContract when nothing is cached, after
				// the usual lazy Fill for an Unknown slot.
				if(this.serviceContract == null)
				{
					this.serviceContract = new ServiceContract();
					this.LoadSpan.ServiceContract.Merge(this.serviceContract.LoadSpan);
					this.serviceContract.SetLoadSpan(this.LoadSpan.ServiceContract);
					this.serviceContract.SetReadOnly();
				}
					
				return this.serviceContract;
			}
			set
			{
				this.VerifyIsEditable();
				Fenvolia.cSupport.Entities.ServiceContract newValue = value;
				if(this.IsLoading)
				{
					this.LoadSpan.ServiceContract.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if(this.LoadSpan.ServiceContract.State == LoadSpanState.Unknown || this.serviceContract != newValue)
				{
					this.LoadSpan.ServiceContract.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// With an Unknown slot outside a load, even writing null marks ServiceContract
				// Dirty.
				this.serviceContract = newValue;
				
				if(this.serviceContract != null)
				{
					if(this.serviceContract.LoadSpan != this.LoadSpan.ServiceContract)
					{
						this.LoadSpan.ServiceContract.Merge(this.serviceContract.LoadSpan);
						this.serviceContract.SetLoadSpan(this.LoadSpan.ServiceContract);
					}
						
					// The attached contract is made read-only whether or not the spans had to be
					// merged.
					this.serviceContract.SetReadOnly();
				}
			}
		}
		#endregion
		/// <summary>
		/// Lets other code make this change use a span it owns, the same way this class hands its
		/// own slots to related entities. Unlike the copying constructor, this stores the given
		/// object itself, so later SetState calls made by this change's setters land in the
		/// caller's span.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan)
		{
			// Null is rejected with ArgumentNullException, so the field stays non-null after the
			// call.
			if(loadSpan == null)
			{
				throw new System.ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

        /// <summary>
        /// Marks this change read-only through EntityBase, then passes the same call to every
        /// cached related entity that is not null. That covers all 23 relationship fields.
        /// </summary>
        internal override void SetReadOnly()
        {
            // The base call runs before the children, so this change is read-only before any of
            // its related entities are.
            base.SetReadOnly();

			// Null fields are skipped rather than filled, so this method never creates related
			// objects. An entity read later still comes back read-only, because the getters set
			// that themselves.
			if(this.changeType != null)
			{
				this.changeType.SetReadOnly();
			}
			if(this.assignee != null)
			{
				this.assignee.SetReadOnly();
			}
			if(this.previousAssignee != null)
			{
				this.previousAssignee.SetReadOnly();
			}
			if(this.author != null)
			{
				this.author.SetReadOnly();
			}
			if(this.modifiedBy != null)
			{
				this.modifiedBy.SetReadOnly();
			}
			if(this.closedBy != null)
			{
				this.closedBy.SetReadOnly();
			}
			// Both authorizer kinds are covered, since they are separate fields of different
			// types.
			if(this.authorizer != null)
			{
				this.authorizer.SetReadOnly();
			}
			if(this.customerAuthorizer != null)
			{
				this.customerAuthorizer.SetReadOnly();
			}
			if(this.customer != null)
			{
				this.customer.SetReadOnly();
			}
			if(this.company != null)
			{
				this.company.SetReadOnly();
			}
			if(this.category != null)
			{
				this.category.SetReadOnly();
			}
			if(this.group != null)
			{
				this.group.SetReadOnly();
			}
			if(this.status != null)
			{
				this.status.SetReadOnly();
			}
			// The three source links are handled one after another, so a change that holds more
			// than one of them passes the call to each.
			if(this.sourceIncident != null)
			{
				this.sourceIncident.SetReadOnly();
			}
			if(this.sourceProblem != null)
			{
				this.sourceProblem.SetReadOnly();
			}
			if(this.sourcePurchase != null)
			{
				this.sourcePurchase.SetReadOnly();
			}
			if(this.impact != null)
			{
				this.impact.SetReadOnly();
			}
			if(this.urgency != null)
			{
				this.urgency.SetReadOnly();
			}
			if(this.template != null)
			{
				this.template.SetReadOnly();
			}
			if(this.workflow != null)
			{
				this.workflow.SetReadOnly();
			}
			if(this.staticEffectiveSla != null)
			{
				this.staticEffectiveSla.SetReadOnly();
			}
			if(this.currentApprovalCycle != null)
			{
				this.currentApprovalCycle.SetReadOnly();
			}
			// The last cached relationship gets the same treatment. Any relationship field added
			// to the class also needs a line here, or its cached entity would stay editable after
			// SetReadOnly.
			if(this.serviceContract != null)
			{
				this.serviceContract.SetReadOnly();
			}
        }
    }
}
