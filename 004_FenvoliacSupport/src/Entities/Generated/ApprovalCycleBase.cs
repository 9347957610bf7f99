/*
 * Holds the stored settings of an approval cycle: its name and description, verdict and reminder
 * counts, flags, a notification order, eight notification-recipient choices, and twelve status
 * references (four each of IncidentStatus, ChangeStatus and PurchaseStatus). Each property's load
 * and edit state is tracked by one ApprovalCycleLoadSpan, which has a sub-span per property. A
 * getter on an existing, non-loading entity whose sub-span is Unloaded first asks
 * ApprovalCycleService.Fill to populate the object. A setter passes VerifyIsEditable, then marks
 * its sub-span Loaded during loading or Dirty after a real change. Status references share the
 * parent's sub-span, and are made read-only along with the parent.
 */
using System;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// This class is responsible for abstracting information related to the ApprovalCycle 
	/// entity at its most basic. Much of the code contained in this class is automatically 
	/// generated so as to reduce subjective code variations. Any additional properties or methods 
	/// needded to supplement those found in this class will exist in the ApprovalCycle class.
	/// </summary>
	public abstract class ApprovalCycleBase : EntityBase
	{

		/// <summary>
		/// Defines the PendingDeletion field.
		/// </summary>
		protected bool pendingDeletion;

		/// <summary>
		/// Defines the NumberOfVerdictsToApprove field.
		/// </summary>
		protected int numberOfVerdictsToApprove;

		/// <summary>
		/// Defines the NumberOfVerdictsToDecline field.
		/// </summary>
		protected int numberOfVerdictsToDecline;

		/// <summary>
		/// Defines the IsAdHoc field.
		/// </summary>
		protected bool isAdHoc;

		/// <summary>
		/// Defines the RemindersEnabled field.
		/// </summary>
		protected bool remindersEnabled;

		/// <summary>
		/// Defines the MaxNumberOfReminders field.
		/// </summary>
		protected int maxNumberOfReminders;

		/// <summary>
		/// Defines the SendRemindersThreshold field.
		/// </summary>
		protected int sendRemindersThreshold;

		/// <summary>
		/// Defines the InitialStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentStatus initialStatus;

		/// <summary>
		/// Defines the FinalApprovalStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentStatus finalApprovalStatus;

		/// <summary>
		/// Defines the FinalDeclineStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentStatus finalDeclineStatus;

		/// <summary>
		/// Defines the CanceledStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentStatus canceledStatus;

		/// <summary>
		/// Defines the InitialChangeStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ChangeStatus initialChangeStatus;

		/// <summary>
		/// Defines the FinalApprovalChangeStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ChangeStatus finalApprovalChangeStatus;

		/// <summary>
		/// Defines the FinalDeclineChangeStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ChangeStatus finalDeclineChangeStatus;

		/// <summary>
		/// Defines the CanceledChangeStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ChangeStatus canceledChangeStatus;

		/// <summary>
		/// Defines the InitialPurchaseStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.PurchaseStatus initialPurchaseStatus;

		/// <summary>
		/// Defines the FinalApprovalPurchaseStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.PurchaseStatus finalApprovalPurchaseStatus;

		/// <summary>
		/// Defines the FinalDeclinePurchaseStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.PurchaseStatus finalDeclinePurchaseStatus;

		/// <summary>
		/// Defines the CanceledPurchaseStatus field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.PurchaseStatus canceledPurchaseStatus;

		/// <summary>
		/// Defines the load span.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan;

		/// <summary>
		/// The base constructor.
		/// </summary>
		public ApprovalCycleBase() : this(0)
		{
		}

		/// <summary>
		/// An all field constructor.
		/// </summary>
		/// <param name="identifier">The identifier of the ApprovalCycle.</param>
		public ApprovalCycleBase(int identifier) : this(identifier, null)
		{
		}

		/// <summary>
		/// Defines the Name field.
		/// </summary>
		protected string name = string.Empty;

		/// <summary>
		/// Defines the Description field.
		/// </summary>
		protected string description = string.Empty;

		/// <summary>
		/// Defines the NotificationOrderType field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType notificationOrderType = (Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType) (-1);

		/// <summary>
		/// Defines the WhoToNotifyOnInitiated field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentNotificationRecipient whoToNotifyOnInitiated = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient) 0;

		/// <summary>
		/// Defines the WhoToNotifyOnRequest field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentNotificationRecipient whoToNotifyOnRequest = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient) 0;

		/// <summary>
		/// Defines the WhoToNotifyOnRequestApproved field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentNotificationRecipient whoToNotifyOnRequestApproved = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient) 0;

		/// <summary>
		/// Defines the WhoToNotifyOnRequestDeclined field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentNotificationRecipient whoToNotifyOnRequestDeclined = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient) 0;

		/// <summary>
		/// Defines the WhoToNotifyOnFinalApproval field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentNotificationRecipient whoToNotifyOnFinalApproval = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient) 0;

		/// <summary>
		/// Defines the WhoToNotifyOnFinalDecline field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentNotificationRecipient whoToNotifyOnFinalDecline = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient) 0;

		/// <summary>
		/// Defines the WhoToNotifyOnCommentAdded field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentNotificationRecipient whoToNotifyOnCommentAdded = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient) 0;

		/// <summary>
		/// Defines the WhoToNotifyOnCanceled field.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentNotificationRecipient whoToNotifyOnCanceled = (Fenvolia.cSupport.Entities.IncidentNotificationRecipient) 0;

		/// <summary>
		/// An all field constructor.
		/// </summary>
		/// <param name="identifier">The identifier of the ApprovalCycle.</param>
		/// <param name="approvalCycleLoadSpan">The ApprovalCycleLoadSpan.</param>
		public ApprovalCycleBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan approvalCycleLoadSpan) : base(identifier)
		{
			// The two shorter constructors both reach this one: the parameterless one passes 0 and
			// null, and the identifier-only one passes null. A null span therefore covers a plain
			// new entity as well as a caller that supplied no span. A non-null span sends control
			// to the other branch.
			if (approvalCycleLoadSpan == null)
			{
				// With no span given, a new span is built from the constructor that takes false.
				// That constructor's sub-spans are what the property getters read.
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan(false);
			}
			else
			{
				// A new span object is built from the argument, so the field never holds the
				// caller's instance itself. SetLoadSpan differs: it stores the instance it is
				// given.
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan(approvalCycleLoadSpan);
			}
		}

		/// <summary>
		/// Gets the load span.
		/// </summary>
		/// <value>The load span.</value>
		public Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan LoadSpan
		{
			// Creates the span on first read if the field is null. The EntityBase constructor runs
			// before the body that assigns the field, so any read made that early would otherwise
			// find null. Every property reads through here, so none of them has to test for a
			// missing span.
			get
			{
				// The field is normally set by the constructor or by SetLoadSpan, and SetLoadSpan
				// rejects null. So this branch only matters before the constructor body has
				// finished.
				if (this.loadSpan == null)
				{
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan(false);
				}
				// Returns the live span, not a snapshot, so a caller that changes sub-span states
				// or Load flags through it changes how this entity loads and tracks edits.
				return this.loadSpan;
			}
		}

		/// <summary>
		/// Gets or sets the Name.
		/// </summary>
		/// <value>A System.String value.</value>
		public virtual string Name
		{
			// Every getter follows the same lazy-load path, shown in full here. The value is
			// returned straight from the field unless the entity is existing, not loading, and
			// this property's sub-span is still Unloaded. In that case Fill is called on the whole
			// entity before the field is read.
			get
			{
				// The IsLoading check keeps a read made while values are being populated from
				// calling Fill again. The IsNew check lets a new entity return its in-memory value
				// with no fill at all. Only the Unloaded state triggers a fill, so a Loaded or
				// Dirty field is read as it stands, and an edit that made it Dirty is not
				// overwritten by a reload.
				if (!this.IsLoading && !this.IsNew && LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The Load flag decides only whether the lazy load is logged and flagged.
					// While it stays true, later reads that still find the state Unloaded call
					// Fill again without logging again.
					if (!this.LoadSpan.Name.Load)
					{
						// Logging happens before Fill, so the record is written even if Fill
						// throws.
						this.LogLazyLoad();
						// The field is used directly here, not the LoadSpan property, because the
						// LoadSpan property was already read in the condition above, so the field
						// is non-null. The flag is set before Fill is called, so it is already
						// true while the fill runs.
						this.loadSpan.Name.Load = true;
					}
					// The cast needs the runtime object to be an ApprovalCycle; any other subclass
					// of this abstract base gets an InvalidCastException here. Fill receives the
					// whole entity, not just this property.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// For a new entity this is the initial string.Empty, or whatever was last
				// assigned, because no fill runs.
				return this.name;
			}
			// Every setter follows the same order: check editability, normalize the value, update
			// the sub-span state, then store. The state is decided by comparing against the old
			// field value, so it has to be set before the assignment below.
			set
			{
				// Runs before the value or any state is touched, so any exception it raises leaves
				// both unchanged.
				this.VerifyIsEditable();
				// Null becomes string.Empty and other input is trimmed, so the stored name is
				// never null. For example, "  Ops  " is stored as "Ops", and a later set of "Ops "
				// counts as no change.
				string candidateProposed = value == null ? String.Empty : value.Trim();
				// During loading the incoming value is taken to be the stored one, so the state is
				// Loaded whatever the old value was.
				if (this.IsLoading)
				{
					this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.name != candidateProposed)
				{
					// Dirty is set in two cases. One is that the field was never loaded; the
					// current value is not known to match the stored one, so even an equal value
					// counts as an edit. The other is that the trimmed value differs. For example,
					// Loaded "Ops" set to "Ops" stays Loaded, but set to "Help" it becomes Dirty.
					this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The assignment happens in every branch. Only the state update depends on the
				// branch, so a no-change set still overwrites the field with an equal string.
				this.name = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the Description.
		/// </summary>
		/// <value>A System.String value.</value>
		public virtual string Description
		{
			// Same lazy-load path as Name, keyed on the Description sub-span. Reading it may fill
			// the whole entity even when only the description was wanted.
			get
			{
				// A Dirty description is returned as edited, without a reload, because only
				// Unloaded triggers Fill.
				if (!this.IsLoading && !this.IsNew && LoadSpan.Description.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The log entry and the flag are written only while the Load flag is still
					// false.
					if (!this.LoadSpan.Description.Load)
					{
						// Called before the flag is set, so this field's first lazy load is logged
						// once while the flag stays true.
						this.LogLazyLoad();
						this.loadSpan.Description.Load = true;
					}
					// Fill gets the entity cast to ApprovalCycle, so only that runtime type
					// reaches it without an exception.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Never null for a new entity, because the field starts as string.Empty and the
				// setter turns null into string.Empty.
				return this.description;
			}
			// Setter for the description. It trims and normalizes null in the same way as Name.
			set
			{
				// Any exception raised by the editability check stops the set before
				// normalization.
				this.VerifyIsEditable();
				// A whitespace-only value such as "   " trims to string.Empty. If the stored value
				// was also empty and Loaded, the state stays Loaded.
				string candidateProposed = value == null ? String.Empty : value.Trim();
				// While loading, the sub-span becomes Loaded even though the value was never
				// compared.
				if (this.IsLoading)
				{
					// Marking Loaded here is what stops later getter calls from triggering another
					// Fill for this field.
					this.LoadSpan.Description.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Description.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.description != candidateProposed)
				{
					// Once Dirty, no setter call outside loading returns the state to Loaded.
					// Setting the original text back leaves it Dirty, because this branch is the
					// only other change of state.
					this.LoadSpan.Description.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The stored text is always the trimmed form, never the raw argument.
				this.description = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the PendingDeletion.
		/// </summary>
		/// <value>A System.Boolean value.</value>
		public virtual bool PendingDeletion
		{
			// Boolean lazy-load getter. It follows the same fill rule as the string properties,
			// keyed on the PendingDeletion sub-span.
			get
			{
				// For a new entity the field keeps its CLR default of false until it is set.
				if (!this.IsLoading && !this.IsNew && LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The Load flag is checked first so the lazy load is logged and flagged only
					// once while it stays true.
					if (!this.LoadSpan.PendingDeletion.Load)
					{
						// Writes the log entry before the fill.
						this.LogLazyLoad();
						// Set on the field; the LoadSpan read in the condition above already made
						// sure it is non-null.
						this.loadSpan.PendingDeletion.Load = true;
					}
					// Fills the whole entity, not only this flag.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Returns the flag as it stands after any fill.
				return this.pendingDeletion;
			}
			// Boolean setter. Value types skip the null handling and trimming used for strings.
			set
			{
				// Stops before any state change if the entity is not editable.
				this.VerifyIsEditable();
				// No normalization: the value is stored exactly as passed.
				bool candidateProposed = value;
				// Values arriving while loading mark the field Loaded.
				if (this.IsLoading)
				{
					// Loaded without comparing the value, because a value supplied during loading
					// is taken as the stored one.
					this.LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.pendingDeletion != candidateProposed)
				{
					// Stored false and Loaded: setting false leaves it Loaded, setting true makes
					// it Dirty, and setting false again keeps it Dirty.
					this.LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Stored after the state decision, which needed the old value.
				this.pendingDeletion = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the NumberOfVerdictsToApprove.
		/// </summary>
		/// <value>A System.Int32 value.</value>
		public virtual int NumberOfVerdictsToApprove
		{
			// Count getter with the same lazy-fill rule, keyed on its own sub-span. A new entity
			// reads 0 until it is set.
			get
			{
				// All three conditions must hold for a fill. A Loaded or Dirty count is returned
				// directly from the field.
				if (!this.IsLoading && !this.IsNew && LoadSpan.NumberOfVerdictsToApprove.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Controls only logging and the Load flag; the fill below runs whenever the
					// outer condition holds.
					if (!this.LoadSpan.NumberOfVerdictsToApprove.Load)
					{
						// One log entry per field while its Load flag stays true.
						this.LogLazyLoad();
						// The flag is set through the field, not the LoadSpan property.
						this.loadSpan.NumberOfVerdictsToApprove.Load = true;
					}
					// The cast to ApprovalCycle is needed because Fill takes that type.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// The returned count has no range guarantee: whatever was filled or set, zero or
				// negative included.
				return this.numberOfVerdictsToApprove;
			}
			// Setter with no bounds check: 0, negative values and int.MaxValue are all stored
			// unchanged.
			set
			{
				// The editability check comes first, as in every setter.
				this.VerifyIsEditable();
				// The integer is taken as passed.
				int candidateProposed = value;
				// During loading the Loaded state is set whatever the value.
				if (this.IsLoading)
				{
					// After this, reads return the field without calling Fill.
					this.LoadSpan.NumberOfVerdictsToApprove.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NumberOfVerdictsToApprove.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.numberOfVerdictsToApprove != candidateProposed)
				{
					// Example: Loaded with 2; setting 2 keeps it Loaded and setting 3 makes it
					// Dirty. If it was Unloaded, setting 2 still makes it Dirty.
					this.LoadSpan.NumberOfVerdictsToApprove.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The field changes after the state update.
				this.numberOfVerdictsToApprove = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the NumberOfVerdictsToDecline.
		/// </summary>
		/// <value>A System.Int32 value.</value>
		public virtual int NumberOfVerdictsToDecline
		{
			// Getter for the decline count. It follows the approve count's pattern on a separate
			// sub-span, so each count is tracked independently.
			get
			{
				// The fill runs only for an existing entity that is not loading and whose decline
				// sub-span is Unloaded.
				if (!this.IsLoading && !this.IsNew && LoadSpan.NumberOfVerdictsToDecline.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Only the first lazy load of this field writes a log entry, while its Load
					// flag stays true.
					if (!this.LoadSpan.NumberOfVerdictsToDecline.Load)
					{
						// Written before Fill, so a failing fill is still recorded.
						this.LogLazyLoad();
						// The flag stays set after Fill returns.
						this.loadSpan.NumberOfVerdictsToDecline.Load = true;
					}
					// The whole entity is populated, which may also fill the approve count and
					// other fields.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// No relation to the approve count is enforced; each value is returned as stored.
				return this.numberOfVerdictsToDecline;
			}
			// Setter with no range check and no comparison against NumberOfVerdictsToApprove.
			set
			{
				// Same editability guard as the other setters.
				this.VerifyIsEditable();
				// Stored as passed.
				int candidateProposed = value;
				// A value supplied during loading makes the field Loaded.
				if (this.IsLoading)
				{
					// Loaded state is set without comparing.
					this.LoadSpan.NumberOfVerdictsToDecline.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NumberOfVerdictsToDecline.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.numberOfVerdictsToDecline != candidateProposed)
				{
					// Assigning the same count to a Loaded field leaves it Loaded, so it does not
					// count as a change.
					this.LoadSpan.NumberOfVerdictsToDecline.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The assignment happens on every path.
				this.numberOfVerdictsToDecline = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the IsAdHoc.
		/// </summary>
		/// <value>A System.Boolean value.</value>
		public virtual bool IsAdHoc
		{
			// Boolean getter; it reads false for a new entity until it is set.
			get
			{
				// Only the Unloaded state triggers Fill, so a Dirty value is never overwritten by
				// a reload here.
				if (!this.IsLoading && !this.IsNew && LoadSpan.IsAdHoc.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The log and flag step runs only while the Load flag is false.
					if (!this.LoadSpan.IsAdHoc.Load)
					{
						// One log entry for this field while the Load flag stays set.
						this.LogLazyLoad();
						// Marks the field as requested before the fill.
						this.loadSpan.IsAdHoc.Load = true;
					}
					// Populates the entity through the service, cast to ApprovalCycle.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Returns the flag after any fill.
				return this.isAdHoc;
			}
			// Boolean setter with the shared dirty-tracking pattern.
			set
			{
				// The editability check runs before the value is read.
				this.VerifyIsEditable();
				// Copied into a local that the comparison and the assignment both use.
				bool candidateProposed = value;
				// Takes the loading branch first, so no Dirty mark appears while loading.
				if (this.IsLoading)
				{
					// A loaded value is recorded as Loaded.
					this.LoadSpan.IsAdHoc.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IsAdHoc.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.isAdHoc != candidateProposed)
				{
					// Toggling true to false and back still leaves the field Dirty, because only
					// the loading branch sets Loaded.
					this.LoadSpan.IsAdHoc.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store the new flag.
				this.isAdHoc = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the RemindersEnabled.
		/// </summary>
		/// <value>A System.Boolean value.</value>
		public virtual bool RemindersEnabled
		{
			// Reminder flag getter, with the same lazy fill as the other scalars.
			get
			{
				// A new entity reads false here until it is set.
				if (!this.IsLoading && !this.IsNew && LoadSpan.RemindersEnabled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Guards the one-time log and flag step.
					if (!this.LoadSpan.RemindersEnabled.Load)
					{
						// Records the lazy load once while the Load flag stays true.
						this.LogLazyLoad();
						// The flag is written through the field because it is non-null at this
						// point.
						this.loadSpan.RemindersEnabled.Load = true;
					}
					// Fill receives the whole entity as an ApprovalCycle.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// No link to MaxNumberOfReminders or SendRemindersThreshold is enforced when
				// returning.
				return this.remindersEnabled;
			}
			// Setting this does not change or check the other reminder fields.
			set
			{
				// Editability is checked first.
				this.VerifyIsEditable();
				// The boolean is kept as passed.
				bool candidateProposed = value;
				// The loading branch wins over the change test.
				if (this.IsLoading)
				{
					// The loaded value is marked Loaded.
					this.LoadSpan.RemindersEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RemindersEnabled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.remindersEnabled != candidateProposed)
				{
					// Dirty if the field was Unloaded or the flag actually changed.
					this.LoadSpan.RemindersEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Assigned in every branch.
				this.remindersEnabled = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the MaxNumberOfReminders.
		/// </summary>
		/// <value>A System.Int32 value.</value>
		public virtual int MaxNumberOfReminders
		{
			// Getter for the maximum reminder count; it reads 0 for a new entity.
			get
			{
				// Fill only for an existing entity that is not loading and whose sub-span is
				// Unloaded.
				if (!this.IsLoading && !this.IsNew && LoadSpan.MaxNumberOfReminders.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Logging and flagging happen only while the Load flag is false.
					if (!this.LoadSpan.MaxNumberOfReminders.Load)
					{
						// One log entry per field while the Load flag stays true.
						this.LogLazyLoad();
						// The flag is set before Fill.
						this.loadSpan.MaxNumberOfReminders.Load = true;
					}
					// Calls the service on the whole entity.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Returned as stored; it is not bounded here.
				return this.maxNumberOfReminders;
			}
			// No bounds check: negative and zero maxima are stored as given.
			set
			{
				// Any exception from the editability check leaves the field and state as they
				// were.
				this.VerifyIsEditable();
				// Stored without adjustment.
				int candidateProposed = value;
				// Loading marks the field Loaded.
				if (this.IsLoading)
				{
					// Set without comparing values.
					this.LoadSpan.MaxNumberOfReminders.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MaxNumberOfReminders.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.maxNumberOfReminders != candidateProposed)
				{
					// Dirty on an Unloaded field or a changed count. For example, Loaded 5 set to
					// 5 stays Loaded.
					this.LoadSpan.MaxNumberOfReminders.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The field is updated last.
				this.maxNumberOfReminders = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the SendRemindersThreshold.
		/// </summary>
		/// <value>A System.Int32 value.</value>
		public virtual int SendRemindersThreshold
		{
			// Getter for the reminder threshold. The unit of the number is not set here, and the
			// value is returned as stored.
			get
			{
				// The usual three-part fill condition on this field's sub-span.
				if (!this.IsLoading && !this.IsNew && LoadSpan.SendRemindersThreshold.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The first lazy load of the field is logged.
					if (!this.LoadSpan.SendRemindersThreshold.Load)
					{
						// The log entry is written before the fill.
						this.LogLazyLoad();
						// Keeps the flag true so later reads while still Unloaded skip logging.
						this.loadSpan.SendRemindersThreshold.Load = true;
					}
					// Fills through the service, cast to ApprovalCycle.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Reads 0 for a new entity that has not been set.
				return this.sendRemindersThreshold;
			}
			// Integer setter without validation.
			set
			{
				// Editability is checked first.
				this.VerifyIsEditable();
				// Taken as passed.
				int candidateProposed = value;
				// Loading branch first.
				if (this.IsLoading)
				{
					// Marks Loaded during population.
					this.LoadSpan.SendRemindersThreshold.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SendRemindersThreshold.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.sendRemindersThreshold != candidateProposed)
				{
					// Dirty if Unloaded or the number changed.
					this.LoadSpan.SendRemindersThreshold.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Stored after the state update.
				this.sendRemindersThreshold = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the NotificationOrderType.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType value.</value>
		public virtual Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType NotificationOrderType
		{
			// Enum getter. A new entity returns the enum value -1 from the field initializer, not
			// the enum's default of 0, until it is set or filled.
			get
			{
				// Fill runs only for an existing, non-loading entity whose sub-span is Unloaded.
				if (!this.IsLoading && !this.IsNew && LoadSpan.NotificationOrderType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The log and flag step is guarded by the Load flag.
					if (!this.LoadSpan.NotificationOrderType.Load)
					{
						// Logged once while the flag stays set.
						this.LogLazyLoad();
						// Marked before the fill.
						this.loadSpan.NotificationOrderType.Load = true;
					}
					// The whole entity is filled, cast to ApprovalCycle.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// The enum is returned as stored; an integer cast to it comes back unchanged,
				// whether or not it matches a named member.
				return this.notificationOrderType;
			}
			// Enum setter. The value is not checked against the defined members, so any integer
			// cast to the enum, -1 included, is stored.
			set
			{
				// Editability is checked before the value is used.
				this.VerifyIsEditable();
				// No Enum.IsDefined check or mapping is applied.
				Fenvolia.cSupport.Entities.ApprovalCycleNotificationOrderType candidateProposed = value;
				// Loading marks the field Loaded.
				if (this.IsLoading)
				{
					// Set without comparison.
					this.LoadSpan.NotificationOrderType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.NotificationOrderType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.notificationOrderType != candidateProposed)
				{
					// Enum values are compared by their underlying number, so assigning the same
					// member to a Loaded field leaves it Loaded.
					this.LoadSpan.NotificationOrderType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The field is assigned last.
				this.notificationOrderType = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the WhoToNotifyOnInitiated.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentNotificationRecipient value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentNotificationRecipient WhoToNotifyOnInitiated
		{
			// The first of eight recipient getters that share this pattern, each on its own
			// sub-span. A new entity reads the value cast from 0 in the field initializer.
			get
			{
				// A Dirty or Loaded recipient is returned without a fill.
				if (!this.IsLoading && !this.IsNew && LoadSpan.WhoToNotifyOnInitiated.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Logging is gated per field by the Load flag.
					if (!this.LoadSpan.WhoToNotifyOnInitiated.Load)
					{
						// The log entry is written before the service call.
						this.LogLazyLoad();
						// The flag stays true after this first lazy load.
						this.loadSpan.WhoToNotifyOnInitiated.Load = true;
					}
					// Fill populates the entity as an ApprovalCycle.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// The enum value is returned without checking it against the defined members.
				return this.whoToNotifyOnInitiated;
			}
			// Recipient setter. The enum value is stored without validation.
			set
			{
				// The editability check runs first.
				this.VerifyIsEditable();
				// The value is kept as passed.
				Fenvolia.cSupport.Entities.IncidentNotificationRecipient candidateProposed = value;
				// The loading path is checked before the change test.
				if (this.IsLoading)
				{
					// A value supplied during loading becomes Loaded.
					this.LoadSpan.WhoToNotifyOnInitiated.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnInitiated.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.whoToNotifyOnInitiated != candidateProposed)
				{
					// Changing to a different recipient value, or setting one while Unloaded,
					// marks it Dirty.
					this.LoadSpan.WhoToNotifyOnInitiated.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// The field is overwritten on every path.
				this.whoToNotifyOnInitiated = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the WhoToNotifyOnRequest.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentNotificationRecipient value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentNotificationRecipient WhoToNotifyOnRequest
		{
			// Same lazy getter, on the WhoToNotifyOnRequest sub-span.
			get
			{
				// Only the Unloaded state triggers Fill.
				if (!this.IsLoading && !this.IsNew && LoadSpan.WhoToNotifyOnRequest.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Only the first lazy load is logged while the flag stays true.
					if (!this.LoadSpan.WhoToNotifyOnRequest.Load)
					{
						// Logs before the fill.
						this.LogLazyLoad();
						// Sets the flag through the field.
						this.loadSpan.WhoToNotifyOnRequest.Load = true;
					}
					// Fills the whole entity.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Returns the stored recipient value.
				return this.whoToNotifyOnRequest;
			}
			// Setter for WhoToNotifyOnRequest.
			set
			{
				// The editability check runs first.
				this.VerifyIsEditable();
				// No transformation.
				Fenvolia.cSupport.Entities.IncidentNotificationRecipient candidateProposed = value;
				// Loading takes priority.
				if (this.IsLoading)
				{
					// Marks Loaded.
					this.LoadSpan.WhoToNotifyOnRequest.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnRequest.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.whoToNotifyOnRequest != candidateProposed)
				{
					// Dirty on an Unloaded field or a changed value.
					this.LoadSpan.WhoToNotifyOnRequest.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.whoToNotifyOnRequest = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the WhoToNotifyOnRequestApproved.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentNotificationRecipient value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentNotificationRecipient WhoToNotifyOnRequestApproved
		{
			// Getter for WhoToNotifyOnRequestApproved, following the shared pattern.
			get
			{
				// The fill condition for this property's sub-span.
				if (!this.IsLoading && !this.IsNew && LoadSpan.WhoToNotifyOnRequestApproved.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag check.
					if (!this.LoadSpan.WhoToNotifyOnRequestApproved.Load)
					{
						// One log entry for this field while the flag stays true.
						this.LogLazyLoad();
						// Flag set before Fill.
						this.loadSpan.WhoToNotifyOnRequestApproved.Load = true;
					}
					// Service fill of the whole entity.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Return the field.
				return this.whoToNotifyOnRequestApproved;
			}
			// Setter for WhoToNotifyOnRequestApproved.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// Value as given.
				Fenvolia.cSupport.Entities.IncidentNotificationRecipient candidateProposed = value;
				// Loading check.
				if (this.IsLoading)
				{
					// Loaded while loading.
					this.LoadSpan.WhoToNotifyOnRequestApproved.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnRequestApproved.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.whoToNotifyOnRequestApproved != candidateProposed)
				{
					// Dirty if Unloaded or changed.
					this.LoadSpan.WhoToNotifyOnRequestApproved.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store the value.
				this.whoToNotifyOnRequestApproved = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the WhoToNotifyOnRequestDeclined.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentNotificationRecipient value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentNotificationRecipient WhoToNotifyOnRequestDeclined
		{
			// Getter for WhoToNotifyOnRequestDeclined.
			get
			{
				// Fill only when Unloaded on an existing entity that is not loading.
				if (!this.IsLoading && !this.IsNew && LoadSpan.WhoToNotifyOnRequestDeclined.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Guards the one-time log.
					if (!this.LoadSpan.WhoToNotifyOnRequestDeclined.Load)
					{
						// Log the lazy load.
						this.LogLazyLoad();
						// Mark the flag.
						this.loadSpan.WhoToNotifyOnRequestDeclined.Load = true;
					}
					// Fill through the service.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Return the stored value.
				return this.whoToNotifyOnRequestDeclined;
			}
			// Setter for WhoToNotifyOnRequestDeclined.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// As given.
				Fenvolia.cSupport.Entities.IncidentNotificationRecipient candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Marks Loaded.
					this.LoadSpan.WhoToNotifyOnRequestDeclined.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnRequestDeclined.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.whoToNotifyOnRequestDeclined != candidateProposed)
				{
					// Dirty if Unloaded or changed.
					this.LoadSpan.WhoToNotifyOnRequestDeclined.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.whoToNotifyOnRequestDeclined = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the WhoToNotifyOnFinalApproval.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentNotificationRecipient value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentNotificationRecipient WhoToNotifyOnFinalApproval
		{
			// Getter for WhoToNotifyOnFinalApproval.
			get
			{
				// Same fill condition on its own sub-span.
				if (!this.IsLoading && !this.IsNew && LoadSpan.WhoToNotifyOnFinalApproval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.WhoToNotifyOnFinalApproval.Load)
					{
						// Log once while the flag stays true.
						this.LogLazyLoad();
						// Set the flag.
						this.loadSpan.WhoToNotifyOnFinalApproval.Load = true;
					}
					// Fill the entity.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Return the field.
				return this.whoToNotifyOnFinalApproval;
			}
			// Setter for WhoToNotifyOnFinalApproval.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// As given.
				Fenvolia.cSupport.Entities.IncidentNotificationRecipient candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.WhoToNotifyOnFinalApproval.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnFinalApproval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.whoToNotifyOnFinalApproval != candidateProposed)
				{
					// Dirty if Unloaded or changed.
					this.LoadSpan.WhoToNotifyOnFinalApproval.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.whoToNotifyOnFinalApproval = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the WhoToNotifyOnFinalDecline.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentNotificationRecipient value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentNotificationRecipient WhoToNotifyOnFinalDecline
		{
			// Getter for WhoToNotifyOnFinalDecline.
			get
			{
				// Same fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.WhoToNotifyOnFinalDecline.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.WhoToNotifyOnFinalDecline.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.loadSpan.WhoToNotifyOnFinalDecline.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Return.
				return this.whoToNotifyOnFinalDecline;
			}
			// Setter for WhoToNotifyOnFinalDecline.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// As given.
				Fenvolia.cSupport.Entities.IncidentNotificationRecipient candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.WhoToNotifyOnFinalDecline.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnFinalDecline.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.whoToNotifyOnFinalDecline != candidateProposed)
				{
					// Dirty if Unloaded or changed.
					this.LoadSpan.WhoToNotifyOnFinalDecline.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.whoToNotifyOnFinalDecline = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the WhoToNotifyOnCommentAdded.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentNotificationRecipient value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentNotificationRecipient WhoToNotifyOnCommentAdded
		{
			// Getter for WhoToNotifyOnCommentAdded.
			get
			{
				// Same fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.WhoToNotifyOnCommentAdded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.WhoToNotifyOnCommentAdded.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.loadSpan.WhoToNotifyOnCommentAdded.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Return.
				return this.whoToNotifyOnCommentAdded;
			}
			// Setter for WhoToNotifyOnCommentAdded.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// As given.
				Fenvolia.cSupport.Entities.IncidentNotificationRecipient candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.WhoToNotifyOnCommentAdded.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnCommentAdded.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.whoToNotifyOnCommentAdded != candidateProposed)
				{
					// Dirty if Unloaded or changed.
					this.LoadSpan.WhoToNotifyOnCommentAdded.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.whoToNotifyOnCommentAdded = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the WhoToNotifyOnCanceled.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentNotificationRecipient value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentNotificationRecipient WhoToNotifyOnCanceled
		{
			// Last of the eight recipient getters, for WhoToNotifyOnCanceled.
			get
			{
				// Same fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.WhoToNotifyOnCanceled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.WhoToNotifyOnCanceled.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.loadSpan.WhoToNotifyOnCanceled.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Return.
				return this.whoToNotifyOnCanceled;
			}
			// Setter for WhoToNotifyOnCanceled.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// As given.
				Fenvolia.cSupport.Entities.IncidentNotificationRecipient candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.WhoToNotifyOnCanceled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnCanceled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || this.whoToNotifyOnCanceled != candidateProposed)
				{
					// Dirty if Unloaded or changed.
					this.LoadSpan.WhoToNotifyOnCanceled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.whoToNotifyOnCanceled = candidateProposed;
			}
		}

		/// <summary>
		/// Gets or sets the InitialStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentStatus InitialStatus
		{
			// The first of twelve status-reference getters that share this pattern. It fills like
			// the scalars, but it never returns null. If the field is still null after any fill,
			// an empty read-only IncidentStatus is created and bound to this entity's
			// InitialStatus sub-span.
			get
			{
				// The fill condition is the same as for the scalars. The null check below runs
				// whether or not a fill happened.
				if (!this.IsLoading && !this.IsNew && LoadSpan.InitialStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The Load flag gates the one-time log.
					if (!this.LoadSpan.InitialStatus.Load)
					{
						// Logs before the fill.
						this.LogLazyLoad();
						// Reference getters set the flag through the LoadSpan property rather than
						// the field; the object reached is the same here.
						this.LoadSpan.InitialStatus.Load = true;
					}
					// After Fill, the field may hold a status or still be null.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Null here covers a new entity, a fill that supplied nothing, or an earlier set
				// to null.
				if (ReferenceEquals(this.initialStatus, null))
				{
					// The placeholder is an empty IncidentStatus, so callers can read its members
					// without a null check.
					this.initialStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					// The new object's own span is merged into the parent's sub-span before the
					// object is pointed at that sub-span. If the order were reversed, the merge
					// would take the sub-span into itself and whatever the new object's span held
					// would not be merged.
					this.LoadSpan.InitialStatus.Merge(this.initialStatus.LoadSpan);
					// From here on, the status and this entity share the sub-span, so load states
					// seen through either refer to the same object.
					this.initialStatus.SetLoadSpan(this.LoadSpan.InitialStatus);
					// The placeholder is read-only, so it cannot be edited through this getter.
					this.initialStatus.SetReadOnly();
				}
				// Always non-null.
				return this.initialStatus;
			}
			// Reference setter. Null is accepted and clears the field, and the next read returns a
			// new placeholder. A non-null status is bound to this entity's sub-span and made
			// read-only.
			set
			{
				// The editability check runs before the status object is touched, so any exception
				// it raises leaves the argument unchanged.
				this.VerifyIsEditable();
				// Held as a reference; the object passed is the one stored.
				Fenvolia.cSupport.Entities.IncidentStatus candidateProposed = value;
				// Loading takes priority over the change test.
				if (this.IsLoading)
				{
					// A status supplied during loading is marked Loaded.
					this.LoadSpan.InitialStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.InitialStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.initialStatus, candidateProposed))
				{
					// Objects are compared by reference, so a different IncidentStatus instance
					// with equal contents still marks the field Dirty. Re-setting the same
					// instance to a Loaded field keeps it Loaded.
					this.LoadSpan.InitialStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Stored before binding, so the binding below works on the field.
				this.initialStatus = candidateProposed;
				// A null assignment skips the binding and leaves the field null.
				if (!ReferenceEquals(this.initialStatus, null))
				{
					// Skipped when the object already shares this sub-span, for example when the
					// instance returned by the getter is set back. This avoids merging the
					// sub-span into itself.
					if (!ReferenceEquals(this.initialStatus.LoadSpan, this.LoadSpan.InitialStatus))
					{
						// Merge before rebinding, for the same reason as in the getter.
						this.LoadSpan.InitialStatus.Merge(this.initialStatus.LoadSpan);
						// The caller's status now uses this entity's sub-span.
						this.initialStatus.SetLoadSpan(this.LoadSpan.InitialStatus);
					}
					// The caller's object is made read-only as a side effect, even when it was
					// already bound.
					this.initialStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the FinalApprovalStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentStatus FinalApprovalStatus
		{
			// Same pattern as InitialStatus, on the FinalApprovalStatus sub-span.
			get
			{
				// Fill only for an existing, non-loading entity with this sub-span Unloaded.
				if (!this.IsLoading && !this.IsNew && LoadSpan.FinalApprovalStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard for the one-time log.
					if (!this.LoadSpan.FinalApprovalStatus.Load)
					{
						// Log before the fill.
						this.LogLazyLoad();
						// Set through the LoadSpan property.
						this.LoadSpan.FinalApprovalStatus.Load = true;
					}
					// Fill the entity as an ApprovalCycle.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Create a placeholder if no status is present.
				if (ReferenceEquals(this.finalApprovalStatus, null))
				{
					// Empty IncidentStatus.
					this.finalApprovalStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					// Merge its span first.
					this.LoadSpan.FinalApprovalStatus.Merge(this.finalApprovalStatus.LoadSpan);
					// Then bind it to the shared sub-span.
					this.finalApprovalStatus.SetLoadSpan(this.LoadSpan.FinalApprovalStatus);
					// The placeholder is read-only.
					this.finalApprovalStatus.SetReadOnly();
				}
				// Never null.
				return this.finalApprovalStatus;
			}
			// Setter for FinalApprovalStatus; null clears the field.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.IncidentStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded while loading.
					this.LoadSpan.FinalApprovalStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FinalApprovalStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.finalApprovalStatus, candidateProposed))
				{
					// A different instance, or an Unloaded field, marks it Dirty.
					this.LoadSpan.FinalApprovalStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store the reference.
				this.finalApprovalStatus = candidateProposed;
				// Bind only a non-null status.
				if (!ReferenceEquals(this.finalApprovalStatus, null))
				{
					// Skip when it is already bound to this sub-span.
					if (!ReferenceEquals(this.finalApprovalStatus.LoadSpan, this.LoadSpan.FinalApprovalStatus))
					{
						// Merge before rebinding.
						this.LoadSpan.FinalApprovalStatus.Merge(this.finalApprovalStatus.LoadSpan);
						// Bind to the shared sub-span.
						this.finalApprovalStatus.SetLoadSpan(this.LoadSpan.FinalApprovalStatus);
					}
					// The caller's instance becomes read-only.
					this.finalApprovalStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the FinalDeclineStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentStatus FinalDeclineStatus
		{
			// Getter for FinalDeclineStatus, the same pattern on its own sub-span.
			get
			{
				// The fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.FinalDeclineStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.FinalDeclineStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.FinalDeclineStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.finalDeclineStatus, null))
				{
					// New IncidentStatus.
					this.finalDeclineStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					// Merge first.
					this.LoadSpan.FinalDeclineStatus.Merge(this.finalDeclineStatus.LoadSpan);
					// Then bind.
					this.finalDeclineStatus.SetLoadSpan(this.LoadSpan.FinalDeclineStatus);
					// Read-only.
					this.finalDeclineStatus.SetReadOnly();
				}
				// Never null.
				return this.finalDeclineStatus;
			}
			// Setter for FinalDeclineStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.IncidentStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.FinalDeclineStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FinalDeclineStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.finalDeclineStatus, candidateProposed))
				{
					// Dirty on an Unloaded field or a different instance.
					this.LoadSpan.FinalDeclineStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.finalDeclineStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.finalDeclineStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.finalDeclineStatus.LoadSpan, this.LoadSpan.FinalDeclineStatus))
					{
						// Merge before rebinding.
						this.LoadSpan.FinalDeclineStatus.Merge(this.finalDeclineStatus.LoadSpan);
						// Bind.
						this.finalDeclineStatus.SetLoadSpan(this.LoadSpan.FinalDeclineStatus);
					}
					// Read-only.
					this.finalDeclineStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the CanceledStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.IncidentStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.IncidentStatus CanceledStatus
		{
			// Getter for CanceledStatus, the last of the four IncidentStatus references.
			get
			{
				// The fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.CanceledStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.CanceledStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.CanceledStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.canceledStatus, null))
				{
					// New IncidentStatus.
					this.canceledStatus = new Fenvolia.cSupport.Entities.IncidentStatus();
					// Merge first.
					this.LoadSpan.CanceledStatus.Merge(this.canceledStatus.LoadSpan);
					// Then bind.
					this.canceledStatus.SetLoadSpan(this.LoadSpan.CanceledStatus);
					// Read-only.
					this.canceledStatus.SetReadOnly();
				}
				// Never null.
				return this.canceledStatus;
			}
			// Setter for CanceledStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.IncidentStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.CanceledStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CanceledStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.canceledStatus, candidateProposed))
				{
					// Dirty if Unloaded or a different instance.
					this.LoadSpan.CanceledStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.canceledStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.canceledStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.canceledStatus.LoadSpan, this.LoadSpan.CanceledStatus))
					{
						// Merge first.
						this.LoadSpan.CanceledStatus.Merge(this.canceledStatus.LoadSpan);
						// Bind.
						this.canceledStatus.SetLoadSpan(this.LoadSpan.CanceledStatus);
					}
					// Read-only.
					this.canceledStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the InitialChangeStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.ChangeStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.ChangeStatus InitialChangeStatus
		{
			// The same reference pattern applied to ChangeStatus; the placeholder type here is
			// ChangeStatus.
			get
			{
				// The fill condition on the InitialChangeStatus sub-span.
				if (!this.IsLoading && !this.IsNew && LoadSpan.InitialChangeStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.InitialChangeStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.InitialChangeStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.initialChangeStatus, null))
				{
					// New ChangeStatus.
					this.initialChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					// Merge first.
					this.LoadSpan.InitialChangeStatus.Merge(this.initialChangeStatus.LoadSpan);
					// Then bind.
					this.initialChangeStatus.SetLoadSpan(this.LoadSpan.InitialChangeStatus);
					// Read-only.
					this.initialChangeStatus.SetReadOnly();
				}
				// Never null.
				return this.initialChangeStatus;
			}
			// Setter for InitialChangeStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.ChangeStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.InitialChangeStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.InitialChangeStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.initialChangeStatus, candidateProposed))
				{
					// Compared by reference.
					this.LoadSpan.InitialChangeStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.initialChangeStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.initialChangeStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.initialChangeStatus.LoadSpan, this.LoadSpan.InitialChangeStatus))
					{
						// Merge first.
						this.LoadSpan.InitialChangeStatus.Merge(this.initialChangeStatus.LoadSpan);
						// Bind.
						this.initialChangeStatus.SetLoadSpan(this.LoadSpan.InitialChangeStatus);
					}
					// Read-only.
					this.initialChangeStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the FinalApprovalChangeStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.ChangeStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.ChangeStatus FinalApprovalChangeStatus
		{
			// Getter for FinalApprovalChangeStatus.
			get
			{
				// The fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.FinalApprovalChangeStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.FinalApprovalChangeStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.FinalApprovalChangeStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.finalApprovalChangeStatus, null))
				{
					// New ChangeStatus.
					this.finalApprovalChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					// Merge first.
					this.LoadSpan.FinalApprovalChangeStatus.Merge(this.finalApprovalChangeStatus.LoadSpan);
					// Then bind.
					this.finalApprovalChangeStatus.SetLoadSpan(this.LoadSpan.FinalApprovalChangeStatus);
					// Read-only.
					this.finalApprovalChangeStatus.SetReadOnly();
				}
				// Never null.
				return this.finalApprovalChangeStatus;
			}
			// Setter for FinalApprovalChangeStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.ChangeStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.FinalApprovalChangeStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FinalApprovalChangeStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.finalApprovalChangeStatus, candidateProposed))
				{
					// Dirty if Unloaded or a different instance.
					this.LoadSpan.FinalApprovalChangeStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.finalApprovalChangeStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.finalApprovalChangeStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.finalApprovalChangeStatus.LoadSpan, this.LoadSpan.FinalApprovalChangeStatus))
					{
						// Merge first.
						this.LoadSpan.FinalApprovalChangeStatus.Merge(this.finalApprovalChangeStatus.LoadSpan);
						// Bind.
						this.finalApprovalChangeStatus.SetLoadSpan(this.LoadSpan.FinalApprovalChangeStatus);
					}
					// Read-only.
					this.finalApprovalChangeStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the FinalDeclineChangeStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.ChangeStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.ChangeStatus FinalDeclineChangeStatus
		{
			// Getter for FinalDeclineChangeStatus.
			get
			{
				// The fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.FinalDeclineChangeStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.FinalDeclineChangeStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.FinalDeclineChangeStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.finalDeclineChangeStatus, null))
				{
					// New ChangeStatus.
					this.finalDeclineChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					// Merge first.
					this.LoadSpan.FinalDeclineChangeStatus.Merge(this.finalDeclineChangeStatus.LoadSpan);
					// Then bind.
					this.finalDeclineChangeStatus.SetLoadSpan(this.LoadSpan.FinalDeclineChangeStatus);
					// Read-only.
					this.finalDeclineChangeStatus.SetReadOnly();
				}
				// Never null.
				return this.finalDeclineChangeStatus;
			}
			// Setter for FinalDeclineChangeStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.ChangeStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.FinalDeclineChangeStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FinalDeclineChangeStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.finalDeclineChangeStatus, candidateProposed))
				{
					// Dirty if Unloaded or a different instance.
					this.LoadSpan.FinalDeclineChangeStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.finalDeclineChangeStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.finalDeclineChangeStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.finalDeclineChangeStatus.LoadSpan, this.LoadSpan.FinalDeclineChangeStatus))
					{
						// Merge first.
						this.LoadSpan.FinalDeclineChangeStatus.Merge(this.finalDeclineChangeStatus.LoadSpan);
						// Bind.
						this.finalDeclineChangeStatus.SetLoadSpan(this.LoadSpan.FinalDeclineChangeStatus);
					}
					// Read-only.
					this.finalDeclineChangeStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the CanceledChangeStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.ChangeStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.ChangeStatus CanceledChangeStatus
		{
			// Getter for CanceledChangeStatus, the last ChangeStatus reference.
			get
			{
				// The fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.CanceledChangeStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.CanceledChangeStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.CanceledChangeStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.canceledChangeStatus, null))
				{
					// New ChangeStatus.
					this.canceledChangeStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					// Merge first.
					this.LoadSpan.CanceledChangeStatus.Merge(this.canceledChangeStatus.LoadSpan);
					// Then bind.
					this.canceledChangeStatus.SetLoadSpan(this.LoadSpan.CanceledChangeStatus);
					// Read-only.
					this.canceledChangeStatus.SetReadOnly();
				}
				// Never null.
				return this.canceledChangeStatus;
			}
			// Setter for CanceledChangeStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.ChangeStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.CanceledChangeStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CanceledChangeStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.canceledChangeStatus, candidateProposed))
				{
					// Dirty if Unloaded or a different instance.
					this.LoadSpan.CanceledChangeStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.canceledChangeStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.canceledChangeStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.canceledChangeStatus.LoadSpan, this.LoadSpan.CanceledChangeStatus))
					{
						// Merge first.
						this.LoadSpan.CanceledChangeStatus.Merge(this.canceledChangeStatus.LoadSpan);
						// Bind.
						this.canceledChangeStatus.SetLoadSpan(this.LoadSpan.CanceledChangeStatus);
					}
					// Read-only.
					this.canceledChangeStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the InitialPurchaseStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.PurchaseStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.PurchaseStatus InitialPurchaseStatus
		{
			// The same reference pattern for PurchaseStatus; the placeholder created here is a
			// PurchaseStatus.
			get
			{
				// The fill condition on the InitialPurchaseStatus sub-span.
				if (!this.IsLoading && !this.IsNew && LoadSpan.InitialPurchaseStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.InitialPurchaseStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.InitialPurchaseStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.initialPurchaseStatus, null))
				{
					// New PurchaseStatus.
					this.initialPurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus();
					// Merge first.
					this.LoadSpan.InitialPurchaseStatus.Merge(this.initialPurchaseStatus.LoadSpan);
					// Then bind.
					this.initialPurchaseStatus.SetLoadSpan(this.LoadSpan.InitialPurchaseStatus);
					// Read-only.
					this.initialPurchaseStatus.SetReadOnly();
				}
				// Never null.
				return this.initialPurchaseStatus;
			}
			// Setter for InitialPurchaseStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.PurchaseStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.InitialPurchaseStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.InitialPurchaseStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.initialPurchaseStatus, candidateProposed))
				{
					// Dirty if Unloaded or a different instance.
					this.LoadSpan.InitialPurchaseStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.initialPurchaseStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.initialPurchaseStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.initialPurchaseStatus.LoadSpan, this.LoadSpan.InitialPurchaseStatus))
					{
						// Merge first.
						this.LoadSpan.InitialPurchaseStatus.Merge(this.initialPurchaseStatus.LoadSpan);
						// Bind.
						this.initialPurchaseStatus.SetLoadSpan(this.LoadSpan.InitialPurchaseStatus);
					}
					// Read-only.
					this.initialPurchaseStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the FinalApprovalPurchaseStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.PurchaseStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.PurchaseStatus FinalApprovalPurchaseStatus
		{
			// Getter for FinalApprovalPurchaseStatus.
			get
			{
				// The fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.FinalApprovalPurchaseStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.FinalApprovalPurchaseStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.FinalApprovalPurchaseStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.finalApprovalPurchaseStatus, null))
				{
					// New PurchaseStatus.
					this.finalApprovalPurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus();
					// Merge first.
					this.LoadSpan.FinalApprovalPurchaseStatus.Merge(this.finalApprovalPurchaseStatus.LoadSpan);
					// Then bind.
					this.finalApprovalPurchaseStatus.SetLoadSpan(this.LoadSpan.FinalApprovalPurchaseStatus);
					// Read-only.
					this.finalApprovalPurchaseStatus.SetReadOnly();
				}
				// Never null.
				return this.finalApprovalPurchaseStatus;
			}
			// Setter for FinalApprovalPurchaseStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.PurchaseStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.FinalApprovalPurchaseStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FinalApprovalPurchaseStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.finalApprovalPurchaseStatus, candidateProposed))
				{
					// Dirty if Unloaded or a different instance.
					this.LoadSpan.FinalApprovalPurchaseStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.finalApprovalPurchaseStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.finalApprovalPurchaseStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.finalApprovalPurchaseStatus.LoadSpan, this.LoadSpan.FinalApprovalPurchaseStatus))
					{
						// Merge first.
						this.LoadSpan.FinalApprovalPurchaseStatus.Merge(this.finalApprovalPurchaseStatus.LoadSpan);
						// Bind.
						this.finalApprovalPurchaseStatus.SetLoadSpan(this.LoadSpan.FinalApprovalPurchaseStatus);
					}
					// Read-only.
					this.finalApprovalPurchaseStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the FinalDeclinePurchaseStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.PurchaseStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.PurchaseStatus FinalDeclinePurchaseStatus
		{
			// Getter for FinalDeclinePurchaseStatus.
			get
			{
				// The fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.FinalDeclinePurchaseStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.FinalDeclinePurchaseStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.FinalDeclinePurchaseStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.finalDeclinePurchaseStatus, null))
				{
					// New PurchaseStatus.
					this.finalDeclinePurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus();
					// Merge first.
					this.LoadSpan.FinalDeclinePurchaseStatus.Merge(this.finalDeclinePurchaseStatus.LoadSpan);
					// Then bind.
					this.finalDeclinePurchaseStatus.SetLoadSpan(this.LoadSpan.FinalDeclinePurchaseStatus);
					// Read-only.
					this.finalDeclinePurchaseStatus.SetReadOnly();
				}
				// Never null.
				return this.finalDeclinePurchaseStatus;
			}
			// Setter for FinalDeclinePurchaseStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.PurchaseStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.FinalDeclinePurchaseStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FinalDeclinePurchaseStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.finalDeclinePurchaseStatus, candidateProposed))
				{
					// Dirty if Unloaded or a different instance.
					this.LoadSpan.FinalDeclinePurchaseStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.finalDeclinePurchaseStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.finalDeclinePurchaseStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.finalDeclinePurchaseStatus.LoadSpan, this.LoadSpan.FinalDeclinePurchaseStatus))
					{
						// Merge first.
						this.LoadSpan.FinalDeclinePurchaseStatus.Merge(this.finalDeclinePurchaseStatus.LoadSpan);
						// Bind.
						this.finalDeclinePurchaseStatus.SetLoadSpan(this.LoadSpan.FinalDeclinePurchaseStatus);
					}
					// Read-only.
					this.finalDeclinePurchaseStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets the CanceledPurchaseStatus.
		/// </summary>
		/// <value>A Fenvolia.cSupport.Entities.PurchaseStatus value.</value>
		public virtual Fenvolia.cSupport.Entities.PurchaseStatus CanceledPurchaseStatus
		{
			// Getter for CanceledPurchaseStatus, the last of the twelve status references.
			get
			{
				// The fill condition.
				if (!this.IsLoading && !this.IsNew && LoadSpan.CanceledPurchaseStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// Load flag guard.
					if (!this.LoadSpan.CanceledPurchaseStatus.Load)
					{
						// Log.
						this.LogLazyLoad();
						// Set the flag.
						this.LoadSpan.CanceledPurchaseStatus.Load = true;
					}
					// Fill.
					Fenvolia.cSupport.Services.ApprovalCycleService.Fill(
						(Fenvolia.cSupport.Entities.ApprovalCycle) this);
				}
				// Placeholder when null.
				if (ReferenceEquals(this.canceledPurchaseStatus, null))
				{
					// New PurchaseStatus.
					this.canceledPurchaseStatus = new Fenvolia.cSupport.Entities.PurchaseStatus();
					// Merge first.
					this.LoadSpan.CanceledPurchaseStatus.Merge(this.canceledPurchaseStatus.LoadSpan);
					// Then bind.
					this.canceledPurchaseStatus.SetLoadSpan(this.LoadSpan.CanceledPurchaseStatus);
					// Read-only.
					this.canceledPurchaseStatus.SetReadOnly();
				}
				// Never null.
				return this.canceledPurchaseStatus;
			}
			// Setter for CanceledPurchaseStatus.
			set
			{
				// Editability first.
				this.VerifyIsEditable();
				// The reference as passed.
				Fenvolia.cSupport.Entities.PurchaseStatus candidateProposed = value;
				// Loading branch.
				if (this.IsLoading)
				{
					// Loaded.
					this.LoadSpan.CanceledPurchaseStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CanceledPurchaseStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || !ReferenceEquals(this.canceledPurchaseStatus, candidateProposed))
				{
					// Dirty if Unloaded or a different instance.
					this.LoadSpan.CanceledPurchaseStatus.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				// Store.
				this.canceledPurchaseStatus = candidateProposed;
				// Skip binding for null.
				if (!ReferenceEquals(this.canceledPurchaseStatus, null))
				{
					// Skip if already bound.
					if (!ReferenceEquals(this.canceledPurchaseStatus.LoadSpan, this.LoadSpan.CanceledPurchaseStatus))
					{
						// Merge first.
						this.LoadSpan.CanceledPurchaseStatus.Merge(this.canceledPurchaseStatus.LoadSpan);
						// Bind.
						this.canceledPurchaseStatus.SetLoadSpan(this.LoadSpan.CanceledPurchaseStatus);
					}
					// Read-only.
					this.canceledPurchaseStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Sets the load span value.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.ApprovalCycleLoadSpan loadSpan)
		{
			// Null is rejected so the field keeps the non-null span that the properties read.
			// Unlike the constructor, the given instance is stored as is, so the caller and this
			// entity then share one span.
			if (loadSpan == null)
			{
				// Thrown before any assignment, so the previous span stays in place.
				throw new System.ArgumentNullException("loadSpan");
			}
			// The sub-spans already shared with status objects are not rebound here. Those objects
			// keep pointing at the previous span's sub-spans.
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Sets the read-only state.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The entity itself is made read-only first, then the status references it holds.
			base.SetReadOnly();
			// The cascade covers only status fields that are currently non-null. An unset
			// reference is skipped and gets a read-only placeholder on its next read through its
			// getter.
			if (!ReferenceEquals(this.initialStatus, null))
			{
				// Made read-only directly, without going through the getter, so this call does not
				// trigger a lazy load.
				this.initialStatus.SetReadOnly();
			}
			// The next eleven checks repeat the same step for each remaining status field.
			if (!ReferenceEquals(this.finalApprovalStatus, null))
			{
				// Read-only.
				this.finalApprovalStatus.SetReadOnly();
			}
			// FinalDeclineStatus, if set.
			if (!ReferenceEquals(this.finalDeclineStatus, null))
			{
				// Read-only.
				this.finalDeclineStatus.SetReadOnly();
			}
			// CanceledStatus, if set.
			if (!ReferenceEquals(this.canceledStatus, null))
			{
				// Read-only.
				this.canceledStatus.SetReadOnly();
			}
			// The four ChangeStatus references start here.
			if (!ReferenceEquals(this.initialChangeStatus, null))
			{
				// Read-only.
				this.initialChangeStatus.SetReadOnly();
			}
			// FinalApprovalChangeStatus, if set.
			if (!ReferenceEquals(this.finalApprovalChangeStatus, null))
			{
				// Read-only.
				this.finalApprovalChangeStatus.SetReadOnly();
			}
			// FinalDeclineChangeStatus, if set.
			if (!ReferenceEquals(this.finalDeclineChangeStatus, null))
			{
				// Read-only.
				this.finalDeclineChangeStatus.SetReadOnly();
			}
			// CanceledChangeStatus, if set.
			if (!ReferenceEquals(this.canceledChangeStatus, null))
			{
				// Read-only.
				this.canceledChangeStatus.SetReadOnly();
			}
			// The four PurchaseStatus references start here.
			if (!ReferenceEquals(this.initialPurchaseStatus, null))
			{
				// Read-only.
				this.initialPurchaseStatus.SetReadOnly();
			}
			// FinalApprovalPurchaseStatus, if set.
			if (!ReferenceEquals(this.finalApprovalPurchaseStatus, null))
			{
				// Read-only.
				this.finalApprovalPurchaseStatus.SetReadOnly();
			}
			// FinalDeclinePurchaseStatus, if set.
			if (!ReferenceEquals(this.finalDeclinePurchaseStatus, null))
			{
				// Read-only.
				this.finalDeclinePurchaseStatus.SetReadOnly();
			}
			// CanceledPurchaseStatus, the last of the twelve.
			if (!ReferenceEquals(this.canceledPurchaseStatus, null))
			{
				// After this, every status object held by this entity is read-only.
				this.canceledPurchaseStatus.SetReadOnly();
			}
		}
	}
}
