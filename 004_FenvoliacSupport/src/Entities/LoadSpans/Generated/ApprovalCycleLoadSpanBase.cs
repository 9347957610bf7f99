/*
 * Holds the load selections for an approval cycle: eighteen scalar fields, each a
 * LoadSpanProperty, and twelve nested status spans, four each of the incident, change and purchase
 * kinds. Every member is created lazily by its getter, with this span as owner. The copy
 * constructor, LoadProperties, IsBaseDirty, Merge and LoadAllProperties each walk the same list by
 * hand. A member added here must be added to each of them, or it will be skipped when copying,
 * checking, merging or selecting all. ApprovalCycleLoadSpan extends it with the approver span.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	using System;

	/// <summary>
	/// The Merge parameter and override points are shaped for ApprovalCycleLoadSpan, which adds
	/// Approvers and overrides LoadProperties, Merge and LoadAllProperties.
	/// </summary>
	public abstract class ApprovalCycleLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// These backing fields stay null until first read through the matching property. A null
		/// here means the member was never accessed, not that it is unselected, so read through the
		/// properties.
		/// </summary>
		private LoadSpanProperty name;
		private LoadSpanProperty description;
		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty numberOfVerdictsToApprove;
		private LoadSpanProperty numberOfVerdictsToDecline;
		private LoadSpanProperty isAdHoc;
		private LoadSpanProperty remindersEnabled;
		private LoadSpanProperty maxNumberOfReminders;
		private LoadSpanProperty sendRemindersThreshold;
		private LoadSpanProperty notificationOrderType;
		private LoadSpanProperty whoToNotifyOnInitiated;
		private LoadSpanProperty whoToNotifyOnRequest;
		private LoadSpanProperty whoToNotifyOnRequestApproved;
		private LoadSpanProperty whoToNotifyOnRequestDeclined;
		private LoadSpanProperty whoToNotifyOnFinalApproval;
		private LoadSpanProperty whoToNotifyOnFinalDecline;
		private LoadSpanProperty whoToNotifyOnCommentAdded;
		private LoadSpanProperty whoToNotifyOnCanceled;
		/// <summary>
		/// Nested spans are grouped by kind and then by stage: initial, final approval, final
		/// decline, canceled. Each is a full span with its own fields, but this class touches only
		/// its Load, State, SetState and Merge.
		/// </summary>
		private IncidentStatusLoadSpan initialStatus;
		private IncidentStatusLoadSpan finalApprovalStatus;
		private IncidentStatusLoadSpan finalDeclineStatus;
		private IncidentStatusLoadSpan canceledStatus;
		private ChangeStatusLoadSpan initialChangeStatus;
		private ChangeStatusLoadSpan finalApprovalChangeStatus;
		private ChangeStatusLoadSpan finalDeclineChangeStatus;
		private ChangeStatusLoadSpan canceledChangeStatus;
		private PurchaseStatusLoadSpan initialPurchaseStatus;
		private PurchaseStatusLoadSpan finalApprovalPurchaseStatus;
		private PurchaseStatusLoadSpan finalDeclinePurchaseStatus;
		private PurchaseStatusLoadSpan canceledPurchaseStatus;

		/// <summary>
		/// Copies another span's selections. It chains to the main constructor with no parent, then
		/// copies the span's own Load and each scalar flag. Only Load flags move; each property's
		/// State stays as a new LoadSpanProperty starts.
		/// </summary>
		protected ApprovalCycleLoadSpanBase(ApprovalCycleLoadSpanBase loadSpan) : this(false, null)
		{
			// Load is the span's own flag from LoadSpanBase, separate from the per-field flags, so
			// the copy is selected as a whole exactly when the source is.
			Load = loadSpan.Load;
			Name.Load = loadSpan.Name.Load;
			Description.Load = loadSpan.Description.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			NumberOfVerdictsToApprove.Load = loadSpan.NumberOfVerdictsToApprove.Load;
			NumberOfVerdictsToDecline.Load = loadSpan.NumberOfVerdictsToDecline.Load;
			IsAdHoc.Load = loadSpan.IsAdHoc.Load;
			RemindersEnabled.Load = loadSpan.RemindersEnabled.Load;
			MaxNumberOfReminders.Load = loadSpan.MaxNumberOfReminders.Load;
			SendRemindersThreshold.Load = loadSpan.SendRemindersThreshold.Load;
			NotificationOrderType.Load = loadSpan.NotificationOrderType.Load;
			WhoToNotifyOnInitiated.Load = loadSpan.WhoToNotifyOnInitiated.Load;
			WhoToNotifyOnRequest.Load = loadSpan.WhoToNotifyOnRequest.Load;
			WhoToNotifyOnRequestApproved.Load = loadSpan.WhoToNotifyOnRequestApproved.Load;
			WhoToNotifyOnRequestDeclined.Load = loadSpan.WhoToNotifyOnRequestDeclined.Load;
			WhoToNotifyOnFinalApproval.Load = loadSpan.WhoToNotifyOnFinalApproval.Load;
			WhoToNotifyOnFinalDecline.Load = loadSpan.WhoToNotifyOnFinalDecline.Load;
			WhoToNotifyOnCommentAdded.Load = loadSpan.WhoToNotifyOnCommentAdded.Load;
			WhoToNotifyOnCanceled.Load = loadSpan.WhoToNotifyOnCanceled.Load;
			// A nested span is cloned with its type's copy constructor only when the source
			// selects it, so the copy holds a new object rather than the source's reference. An
			// unselected one stays null here, and its getter later creates a fresh span owned by
			// this copy.
			if (loadSpan.InitialStatus.Load)
			{
				this.initialStatus = new IncidentStatusLoadSpan(loadSpan.InitialStatus);
			}
			if (loadSpan.FinalApprovalStatus.Load)
			{
				this.finalApprovalStatus = new IncidentStatusLoadSpan(loadSpan.FinalApprovalStatus);
			}
			if (loadSpan.FinalDeclineStatus.Load)
			{
				this.finalDeclineStatus = new IncidentStatusLoadSpan(loadSpan.FinalDeclineStatus);
			}
			if (loadSpan.CanceledStatus.Load)
			{
				this.canceledStatus = new IncidentStatusLoadSpan(loadSpan.CanceledStatus);
			}
			if (loadSpan.InitialChangeStatus.Load)
			{
				this.initialChangeStatus = new ChangeStatusLoadSpan(loadSpan.InitialChangeStatus);
			}
			if (loadSpan.FinalApprovalChangeStatus.Load)
			{
				this.finalApprovalChangeStatus = new ChangeStatusLoadSpan(loadSpan.FinalApprovalChangeStatus);
			}
			if (loadSpan.FinalDeclineChangeStatus.Load)
			{
				this.finalDeclineChangeStatus = new ChangeStatusLoadSpan(loadSpan.FinalDeclineChangeStatus);
			}
			if (loadSpan.CanceledChangeStatus.Load)
			{
				this.canceledChangeStatus = new ChangeStatusLoadSpan(loadSpan.CanceledChangeStatus);
			}
			if (loadSpan.InitialPurchaseStatus.Load)
			{
				this.initialPurchaseStatus = new PurchaseStatusLoadSpan(loadSpan.InitialPurchaseStatus);
			}
			if (loadSpan.FinalApprovalPurchaseStatus.Load)
			{
				this.finalApprovalPurchaseStatus = new PurchaseStatusLoadSpan(loadSpan.FinalApprovalPurchaseStatus);
			}
			if (loadSpan.FinalDeclinePurchaseStatus.Load)
			{
				this.finalDeclinePurchaseStatus = new PurchaseStatusLoadSpan(loadSpan.FinalDeclinePurchaseStatus);
			}
			if (loadSpan.CanceledPurchaseStatus.Load)
			{
				this.canceledPurchaseStatus = new PurchaseStatusLoadSpan(loadSpan.CanceledPurchaseStatus);
			}
		}

		/// <summary>
		/// Main constructor. loadAllProperties and the parent span go to LoadSpanBase, and no
		/// member is created here. The copy constructor reaches this with false and null.
		/// </summary>
		protected ApprovalCycleLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Each scalar getter creates its LoadSpanProperty on first read, with this span as owner,
		/// and returns the same instance afterwards. Even a read that only tests Load therefore
		/// allocates the property.
		/// </summary>
		public LoadSpanProperty Name
		{
			get
			{
				if (name == null)
				{
					name = new LoadSpanProperty(this);
				}
				return name;
			}
		}

		public LoadSpanProperty Description
		{
			get
			{
				if (description == null)
				{
					description = new LoadSpanProperty(this);
				}
				return description;
			}
		}

		/// <summary>
		/// PendingDeletion is an ordinary selection flag here; nothing in this class filters on it.
		/// </summary>
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if (pendingDeletion == null)
				{
					pendingDeletion = new LoadSpanProperty(this);
				}
				return pendingDeletion;
			}
		}

		public LoadSpanProperty NumberOfVerdictsToApprove
		{
			get
			{
				if (numberOfVerdictsToApprove == null)
				{
					numberOfVerdictsToApprove = new LoadSpanProperty(this);
				}
				return numberOfVerdictsToApprove;
			}
		}

		public LoadSpanProperty NumberOfVerdictsToDecline
		{
			get
			{
				if (numberOfVerdictsToDecline == null)
				{
					numberOfVerdictsToDecline = new LoadSpanProperty(this);
				}
				return numberOfVerdictsToDecline;
			}
		}

		/// <summary>
		/// ApprovalCycleLoadSpan sets this flag whenever its IsAdHocDisplayValue handler runs, so
		/// it can become selected without being set directly.
		/// </summary>
		public LoadSpanProperty IsAdHoc
		{
			get
			{
				if (isAdHoc == null)
				{
					isAdHoc = new LoadSpanProperty(this);
				}
				return isAdHoc;
			}
		}

		public LoadSpanProperty RemindersEnabled
		{
			get
			{
				if (remindersEnabled == null)
				{
					remindersEnabled = new LoadSpanProperty(this);
				}
				return remindersEnabled;
			}
		}

		/// <summary>
		/// MaxNumberOfReminders and SendRemindersThreshold are selected apart from
		/// RemindersEnabled; loading one does not load the others.
		/// </summary>
		public LoadSpanProperty MaxNumberOfReminders
		{
			get
			{
				if (maxNumberOfReminders == null)
				{
					maxNumberOfReminders = new LoadSpanProperty(this);
				}
				return maxNumberOfReminders;
			}
		}

		public LoadSpanProperty SendRemindersThreshold
		{
			get
			{
				if (sendRemindersThreshold == null)
				{
					sendRemindersThreshold = new LoadSpanProperty(this);
				}
				return sendRemindersThreshold;
			}
		}

		/// <summary>
		/// NotificationOrderType is a single flag; it does not select any of the WhoToNotifyOn
		/// fields.
		/// </summary>
		public LoadSpanProperty NotificationOrderType
		{
			get
			{
				if (notificationOrderType == null)
				{
					notificationOrderType = new LoadSpanProperty(this);
				}
				return notificationOrderType;
			}
		}

		/// <summary>
		/// The eight WhoToNotifyOn flags below are separate from each other. Merge, the copy
		/// constructor and LoadAllProperties each list every one of them by hand.
		/// </summary>
		public LoadSpanProperty WhoToNotifyOnInitiated
		{
			get
			{
				if (whoToNotifyOnInitiated == null)
				{
					whoToNotifyOnInitiated = new LoadSpanProperty(this);
				}
				return whoToNotifyOnInitiated;
			}
		}

		public LoadSpanProperty WhoToNotifyOnRequest
		{
			get
			{
				if (whoToNotifyOnRequest == null)
				{
					whoToNotifyOnRequest = new LoadSpanProperty(this);
				}
				return whoToNotifyOnRequest;
			}
		}

		public LoadSpanProperty WhoToNotifyOnRequestApproved
		{
			get
			{
				if (whoToNotifyOnRequestApproved == null)
				{
					whoToNotifyOnRequestApproved = new LoadSpanProperty(this);
				}
				return whoToNotifyOnRequestApproved;
			}
		}

		public LoadSpanProperty WhoToNotifyOnRequestDeclined
		{
			get
			{
				if (whoToNotifyOnRequestDeclined == null)
				{
					whoToNotifyOnRequestDeclined = new LoadSpanProperty(this);
				}
				return whoToNotifyOnRequestDeclined;
			}
		}

		public LoadSpanProperty WhoToNotifyOnFinalApproval
		{
			get
			{
				if (whoToNotifyOnFinalApproval == null)
				{
					whoToNotifyOnFinalApproval = new LoadSpanProperty(this);
				}
				return whoToNotifyOnFinalApproval;
			}
		}

		public LoadSpanProperty WhoToNotifyOnFinalDecline
		{
			get
			{
				if (whoToNotifyOnFinalDecline == null)
				{
					whoToNotifyOnFinalDecline = new LoadSpanProperty(this);
				}
				return whoToNotifyOnFinalDecline;
			}
		}

		public LoadSpanProperty WhoToNotifyOnCommentAdded
		{
			get
			{
				if (whoToNotifyOnCommentAdded == null)
				{
					whoToNotifyOnCommentAdded = new LoadSpanProperty(this);
				}
				return whoToNotifyOnCommentAdded;
			}
		}

		public LoadSpanProperty WhoToNotifyOnCanceled
		{
			get
			{
				if (whoToNotifyOnCanceled == null)
				{
					whoToNotifyOnCanceled = new LoadSpanProperty(this);
				}
				return whoToNotifyOnCanceled;
			}
		}


		
		/// <summary>
		/// Nested getters create the span with loadAllProperties false and this as the
		/// instantiating span. Because a copy either clones or creates its own nested spans, a
		/// nested getter on a copy never returns the source's object.
		/// </summary>
		public IncidentStatusLoadSpan InitialStatus
		{
			get
			{
				if (initialStatus == null)
				{
					initialStatus = new IncidentStatusLoadSpan(false, this);
				}
				return initialStatus;
			}

		}

		public IncidentStatusLoadSpan FinalApprovalStatus
		{
			get
			{
				if (finalApprovalStatus == null)
				{
					finalApprovalStatus = new IncidentStatusLoadSpan(false, this);
				}
				return finalApprovalStatus;
			}

		}

		public IncidentStatusLoadSpan FinalDeclineStatus
		{
			get
			{
				if (finalDeclineStatus == null)
				{
					finalDeclineStatus = new IncidentStatusLoadSpan(false, this);
				}
				return finalDeclineStatus;
			}

		}

		public IncidentStatusLoadSpan CanceledStatus
		{
			get
			{
				if (canceledStatus == null)
				{
					canceledStatus = new IncidentStatusLoadSpan(false, this);
				}
				return canceledStatus;
			}

		}

		/// <summary>
		/// Change-status spans follow the same lazy pattern with ChangeStatusLoadSpan. The three
		/// kinds are not interchangeable, since the copy constructor and Merge call the matching
		/// type's constructor or Merge.
		/// </summary>
		public ChangeStatusLoadSpan InitialChangeStatus
		{
			get
			{
				if (initialChangeStatus == null)
				{
					initialChangeStatus = new ChangeStatusLoadSpan(false, this);
				}
				return initialChangeStatus;
			}

		}

		public ChangeStatusLoadSpan FinalApprovalChangeStatus
		{
			get
			{
				if (finalApprovalChangeStatus == null)
				{
					finalApprovalChangeStatus = new ChangeStatusLoadSpan(false, this);
				}
				return finalApprovalChangeStatus;
			}

		}

		public ChangeStatusLoadSpan FinalDeclineChangeStatus
		{
			get
			{
				if (finalDeclineChangeStatus == null)
				{
					finalDeclineChangeStatus = new ChangeStatusLoadSpan(false, this);
				}
				return finalDeclineChangeStatus;
			}

		}

		public ChangeStatusLoadSpan CanceledChangeStatus
		{
			get
			{
				if (canceledChangeStatus == null)
				{
					canceledChangeStatus = new ChangeStatusLoadSpan(false, this);
				}
				return canceledChangeStatus;
			}

		}

		/// <summary>
		/// Purchase-status spans, the last group, use PurchaseStatusLoadSpan the same way.
		/// </summary>
		public PurchaseStatusLoadSpan InitialPurchaseStatus
		{
			get
			{
				if (initialPurchaseStatus == null)
				{
					initialPurchaseStatus = new PurchaseStatusLoadSpan(false, this);
				}
				return initialPurchaseStatus;
			}

		}

		public PurchaseStatusLoadSpan FinalApprovalPurchaseStatus
		{
			get
			{
				if (finalApprovalPurchaseStatus == null)
				{
					finalApprovalPurchaseStatus = new PurchaseStatusLoadSpan(false, this);
				}
				return finalApprovalPurchaseStatus;
			}

		}

		public PurchaseStatusLoadSpan FinalDeclinePurchaseStatus
		{
			get
			{
				if (finalDeclinePurchaseStatus == null)
				{
					finalDeclinePurchaseStatus = new PurchaseStatusLoadSpan(false, this);
				}
				return finalDeclinePurchaseStatus;
			}

		}

		public PurchaseStatusLoadSpan CanceledPurchaseStatus
		{
			get
			{
				if (canceledPurchaseStatus == null)
				{
					canceledPurchaseStatus = new PurchaseStatusLoadSpan(false, this);
				}
				return canceledPurchaseStatus;
			}

		}


		/// <summary>
		/// True when any scalar flag or any nested span's own Load is set; a nested span's inner
		/// fields are not consulted. The || chain stops at the first true term, so if Name.Load is
		/// set no later member is created. On a span with nothing selected, all thirty getters run
		/// and allocate. The property is virtual so ApprovalCycleLoadSpan can add Approvers.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return Name.Load || Description.Load || PendingDeletion.Load || NumberOfVerdictsToApprove.Load || NumberOfVerdictsToDecline.Load || IsAdHoc.Load || RemindersEnabled.Load || MaxNumberOfReminders.Load || SendRemindersThreshold.Load || NotificationOrderType.Load || WhoToNotifyOnInitiated.Load || WhoToNotifyOnRequest.Load || WhoToNotifyOnRequestApproved.Load || WhoToNotifyOnRequestDeclined.Load || WhoToNotifyOnFinalApproval.Load || WhoToNotifyOnFinalDecline.Load || WhoToNotifyOnCommentAdded.Load || WhoToNotifyOnCanceled.Load || InitialStatus.Load || FinalApprovalStatus.Load || FinalDeclineStatus.Load || CanceledStatus.Load || InitialChangeStatus.Load || FinalApprovalChangeStatus.Load || FinalDeclineChangeStatus.Load || CanceledChangeStatus.Load || InitialPurchaseStatus.Load || FinalApprovalPurchaseStatus.Load || FinalDeclinePurchaseStatus.Load || CanceledPurchaseStatus.Load;
			}
		}

		/// <summary>
		/// True if any of the thirty States equals LoadSpanState.Dirty, with nested spans judged by
		/// their own State. It is not virtual: the derived IsDirty combines it with the Approvers
		/// state instead. Like LoadProperties, it allocates each member it reaches.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return (Name.State.Equals(LoadSpanState.Dirty) || Description.State.Equals(LoadSpanState.Dirty) || PendingDeletion.State.Equals(LoadSpanState.Dirty) || NumberOfVerdictsToApprove.State.Equals(LoadSpanState.Dirty) || NumberOfVerdictsToDecline.State.Equals(LoadSpanState.Dirty) || IsAdHoc.State.Equals(LoadSpanState.Dirty) || RemindersEnabled.State.Equals(LoadSpanState.Dirty) || MaxNumberOfReminders.State.Equals(LoadSpanState.Dirty) || SendRemindersThreshold.State.Equals(LoadSpanState.Dirty) || NotificationOrderType.State.Equals(LoadSpanState.Dirty) || WhoToNotifyOnInitiated.State.Equals(LoadSpanState.Dirty) || WhoToNotifyOnRequest.State.Equals(LoadSpanState.Dirty) || WhoToNotifyOnRequestApproved.State.Equals(LoadSpanState.Dirty) || WhoToNotifyOnRequestDeclined.State.Equals(LoadSpanState.Dirty) || WhoToNotifyOnFinalApproval.State.Equals(LoadSpanState.Dirty) || WhoToNotifyOnFinalDecline.State.Equals(LoadSpanState.Dirty) || WhoToNotifyOnCommentAdded.State.Equals(LoadSpanState.Dirty) || WhoToNotifyOnCanceled.State.Equals(LoadSpanState.Dirty) || InitialStatus.State.Equals(LoadSpanState.Dirty) || FinalApprovalStatus.State.Equals(LoadSpanState.Dirty) || FinalDeclineStatus.State.Equals(LoadSpanState.Dirty) || CanceledStatus.State.Equals(LoadSpanState.Dirty) || InitialChangeStatus.State.Equals(LoadSpanState.Dirty) || FinalApprovalChangeStatus.State.Equals(LoadSpanState.Dirty) || FinalDeclineChangeStatus.State.Equals(LoadSpanState.Dirty) || CanceledChangeStatus.State.Equals(LoadSpanState.Dirty) || InitialPurchaseStatus.State.Equals(LoadSpanState.Dirty) || FinalApprovalPurchaseStatus.State.Equals(LoadSpanState.Dirty) || FinalDeclinePurchaseStatus.State.Equals(LoadSpanState.Dirty) || CanceledPurchaseStatus.State.Equals(LoadSpanState.Dirty));
			}
		}

		/// <summary>
		/// Folds another span's selections into this one in three passes: OR the scalar Load flags,
		/// merge the nested spans the source selects, then copy every State from the source. For
		/// example, Name.Load false here and true in the source becomes true, while true here and
		/// false there stays true, so Merge never clears a scalar selection.
		/// </summary>
		internal virtual void Merge(ApprovalCycleLoadSpan loadSpan)
		{
			Name.Load = (Name.Load || loadSpan.Name.Load);
			Description.Load = (Description.Load || loadSpan.Description.Load);
			PendingDeletion.Load = (PendingDeletion.Load || loadSpan.PendingDeletion.Load);
			NumberOfVerdictsToApprove.Load = (NumberOfVerdictsToApprove.Load || loadSpan.NumberOfVerdictsToApprove.Load);
			NumberOfVerdictsToDecline.Load = (NumberOfVerdictsToDecline.Load || loadSpan.NumberOfVerdictsToDecline.Load);
			IsAdHoc.Load = (IsAdHoc.Load || loadSpan.IsAdHoc.Load);
			RemindersEnabled.Load = (RemindersEnabled.Load || loadSpan.RemindersEnabled.Load);
			MaxNumberOfReminders.Load = (MaxNumberOfReminders.Load || loadSpan.MaxNumberOfReminders.Load);
			SendRemindersThreshold.Load = (SendRemindersThreshold.Load || loadSpan.SendRemindersThreshold.Load);
			NotificationOrderType.Load = (NotificationOrderType.Load || loadSpan.NotificationOrderType.Load);
			WhoToNotifyOnInitiated.Load = (WhoToNotifyOnInitiated.Load || loadSpan.WhoToNotifyOnInitiated.Load);
			WhoToNotifyOnRequest.Load = (WhoToNotifyOnRequest.Load || loadSpan.WhoToNotifyOnRequest.Load);
			WhoToNotifyOnRequestApproved.Load = (WhoToNotifyOnRequestApproved.Load || loadSpan.WhoToNotifyOnRequestApproved.Load);
			WhoToNotifyOnRequestDeclined.Load = (WhoToNotifyOnRequestDeclined.Load || loadSpan.WhoToNotifyOnRequestDeclined.Load);
			WhoToNotifyOnFinalApproval.Load = (WhoToNotifyOnFinalApproval.Load || loadSpan.WhoToNotifyOnFinalApproval.Load);
			WhoToNotifyOnFinalDecline.Load = (WhoToNotifyOnFinalDecline.Load || loadSpan.WhoToNotifyOnFinalDecline.Load);
			WhoToNotifyOnCommentAdded.Load = (WhoToNotifyOnCommentAdded.Load || loadSpan.WhoToNotifyOnCommentAdded.Load);
			WhoToNotifyOnCanceled.Load = (WhoToNotifyOnCanceled.Load || loadSpan.WhoToNotifyOnCanceled.Load);
			// A nested span is merged only when the source selects it; otherwise this side's
			// nested span keeps its selections. This method assigns no nested Load here, so any
			// change to it comes from that type's Merge. The getter on this side creates the
			// target span if it was still null.
			if (loadSpan.InitialStatus.Load)
			{
				this.InitialStatus.Merge(loadSpan.InitialStatus);
			}
			if (loadSpan.FinalApprovalStatus.Load)
			{
				this.FinalApprovalStatus.Merge(loadSpan.FinalApprovalStatus);
			}
			if (loadSpan.FinalDeclineStatus.Load)
			{
				this.FinalDeclineStatus.Merge(loadSpan.FinalDeclineStatus);
			}
			if (loadSpan.CanceledStatus.Load)
			{
				this.CanceledStatus.Merge(loadSpan.CanceledStatus);
			}
			if (loadSpan.InitialChangeStatus.Load)
			{
				this.InitialChangeStatus.Merge(loadSpan.InitialChangeStatus);
			}
			if (loadSpan.FinalApprovalChangeStatus.Load)
			{
				this.FinalApprovalChangeStatus.Merge(loadSpan.FinalApprovalChangeStatus);
			}
			if (loadSpan.FinalDeclineChangeStatus.Load)
			{
				this.FinalDeclineChangeStatus.Merge(loadSpan.FinalDeclineChangeStatus);
			}
			if (loadSpan.CanceledChangeStatus.Load)
			{
				this.CanceledChangeStatus.Merge(loadSpan.CanceledChangeStatus);
			}
			if (loadSpan.InitialPurchaseStatus.Load)
			{
				this.InitialPurchaseStatus.Merge(loadSpan.InitialPurchaseStatus);
			}
			if (loadSpan.FinalApprovalPurchaseStatus.Load)
			{
				this.FinalApprovalPurchaseStatus.Merge(loadSpan.FinalApprovalPurchaseStatus);
			}
			if (loadSpan.FinalDeclinePurchaseStatus.Load)
			{
				this.FinalDeclinePurchaseStatus.Merge(loadSpan.FinalDeclinePurchaseStatus);
			}
			if (loadSpan.CanceledPurchaseStatus.Load)
			{
				this.CanceledPurchaseStatus.Merge(loadSpan.CanceledPurchaseStatus);
			}
			// States are applied after the nested merges, so for each nested span this SetState is
			// the last change this method makes to its State. It runs for every member, whether
			// the source selected it or not. As a result, both spans end up with all thirty
			// members created.
			Name.SetState(loadSpan.Name.State);
			Description.SetState(loadSpan.Description.State);
			PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			NumberOfVerdictsToApprove.SetState(loadSpan.NumberOfVerdictsToApprove.State);
			NumberOfVerdictsToDecline.SetState(loadSpan.NumberOfVerdictsToDecline.State);
			IsAdHoc.SetState(loadSpan.IsAdHoc.State);
			RemindersEnabled.SetState(loadSpan.RemindersEnabled.State);
			MaxNumberOfReminders.SetState(loadSpan.MaxNumberOfReminders.State);
			SendRemindersThreshold.SetState(loadSpan.SendRemindersThreshold.State);
			NotificationOrderType.SetState(loadSpan.NotificationOrderType.State);
			WhoToNotifyOnInitiated.SetState(loadSpan.WhoToNotifyOnInitiated.State);
			WhoToNotifyOnRequest.SetState(loadSpan.WhoToNotifyOnRequest.State);
			WhoToNotifyOnRequestApproved.SetState(loadSpan.WhoToNotifyOnRequestApproved.State);
			WhoToNotifyOnRequestDeclined.SetState(loadSpan.WhoToNotifyOnRequestDeclined.State);
			WhoToNotifyOnFinalApproval.SetState(loadSpan.WhoToNotifyOnFinalApproval.State);
			WhoToNotifyOnFinalDecline.SetState(loadSpan.WhoToNotifyOnFinalDecline.State);
			WhoToNotifyOnCommentAdded.SetState(loadSpan.WhoToNotifyOnCommentAdded.State);
			WhoToNotifyOnCanceled.SetState(loadSpan.WhoToNotifyOnCanceled.State);
			InitialStatus.SetState(loadSpan.InitialStatus.State);
			FinalApprovalStatus.SetState(loadSpan.FinalApprovalStatus.State);
			FinalDeclineStatus.SetState(loadSpan.FinalDeclineStatus.State);
			CanceledStatus.SetState(loadSpan.CanceledStatus.State);
			InitialChangeStatus.SetState(loadSpan.InitialChangeStatus.State);
			FinalApprovalChangeStatus.SetState(loadSpan.FinalApprovalChangeStatus.State);
			FinalDeclineChangeStatus.SetState(loadSpan.FinalDeclineChangeStatus.State);
			CanceledChangeStatus.SetState(loadSpan.CanceledChangeStatus.State);
			InitialPurchaseStatus.SetState(loadSpan.InitialPurchaseStatus.State);
			FinalApprovalPurchaseStatus.SetState(loadSpan.FinalApprovalPurchaseStatus.State);
			FinalDeclinePurchaseStatus.SetState(loadSpan.FinalDeclinePurchaseStatus.State);
			CanceledPurchaseStatus.SetState(loadSpan.CanceledPurchaseStatus.State);
		}

		/// <summary>
		/// Selects all thirty members. Nested spans get only their own Load set; their
		/// LoadAllProperties is not called, and this span's own Load from LoadSpanBase is left
		/// unchanged. The derived override calls this first, then selects Approvers.
		/// </summary>
		public override void LoadAllProperties()
		{
			Name.Load = true;
			Description.Load = true;
			PendingDeletion.Load = true;
			NumberOfVerdictsToApprove.Load = true;
			NumberOfVerdictsToDecline.Load = true;
			IsAdHoc.Load = true;
			RemindersEnabled.Load = true;
			MaxNumberOfReminders.Load = true;
			SendRemindersThreshold.Load = true;
			NotificationOrderType.Load = true;
			WhoToNotifyOnInitiated.Load = true;
			WhoToNotifyOnRequest.Load = true;
			WhoToNotifyOnRequestApproved.Load = true;
			WhoToNotifyOnRequestDeclined.Load = true;
			WhoToNotifyOnFinalApproval.Load = true;
			WhoToNotifyOnFinalDecline.Load = true;
			WhoToNotifyOnCommentAdded.Load = true;
			WhoToNotifyOnCanceled.Load = true;
			// Setting Load on a nested span is enough for LoadProperties, whose nested terms read
			// only Load.
			InitialStatus.Load = true;
			FinalApprovalStatus.Load = true;
			FinalDeclineStatus.Load = true;
			CanceledStatus.Load = true;
			InitialChangeStatus.Load = true;
			FinalApprovalChangeStatus.Load = true;
			FinalDeclineChangeStatus.Load = true;
			CanceledChangeStatus.Load = true;
			InitialPurchaseStatus.Load = true;
			FinalApprovalPurchaseStatus.Load = true;
			FinalDeclinePurchaseStatus.Load = true;
			CanceledPurchaseStatus.Load = true;
		}
	}
}
