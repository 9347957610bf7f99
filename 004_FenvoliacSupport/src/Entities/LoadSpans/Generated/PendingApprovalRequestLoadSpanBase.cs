/*
 * Records which parts of a pending approval request to load. It covers five scalar values as
 * LoadSpanProperty flags and three nested spans: one for the approval cycle, one for the customer
 * recipient and one for the support-representative recipient. A span is built empty or copied from
 * another span. Flags are then raised individually or together through LoadAllProperties.
 * LoadProperties and IsBaseDirty each reduce the flags or states to a single boolean. Merge first
 * ORs another span's flags into this one, then merges each nested span whose incoming counterpart
 * is marked, and finally hands every incoming state to SetState.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    #region namespaces


    #endregion namespaces

    ///<summary>
    /// A class representing a PendingApprovalRequest LoadSpan for populating PendingApprovalRequest properties.
    ///</summary>
	public abstract class PendingApprovalRequestLoadSpanBase : LoadSpanBase
	{

		#region Private Fields

		/// <summary>
		/// Each field stays null until its property getter first runs, so members read them only
		/// through the properties.
		/// </summary>
		private LoadSpanProperty lastReminderDate;
		private LoadSpanProperty remindersSentCount;
		private LoadSpanProperty reminderDeliveryMethod;
		private LoadSpanProperty entityPendingApprovalIdentifier;
		private LoadSpanProperty entityPendingApprovalType;
		/// <summary>
		/// Each nested span is null until its getter builds one with a false load-all flag and this
		/// span as its instantiating span, or until the copy constructor copies it from the source.
		/// </summary>
		private ApprovalCycleLoadSpan approvalCycle;
		private CustomerLoadSpan customerRecipient;
		private SupportRepresentativeLoadSpan repRecipient;

		#endregion Private Fields

		#region Constructors


		#region PendingApprovalRequestLoadSpan copy constructor
        ///<summary> Create a new PendingApprovalRequestLoadSpanBase by copying all properties of another PendingApprovalRequestLoadSpan.
        ///</summary>
		protected PendingApprovalRequestLoadSpanBase(PendingApprovalRequestLoadSpanBase loadSpan)
			: 
			this
			(
				false, 
				null
			)
		{
			// Chains to the two-argument constructor with false and no instantiating span, then
			// copies the span's own Load flag and the five scalar flags. Getters on both sides
			// create any missing objects.
			this.Load = loadSpan.Load;

			this.LastReminderDate.Load = loadSpan.LastReminderDate.Load;
			this.RemindersSentCount.Load = loadSpan.RemindersSentCount.Load;
			this.ReminderDeliveryMethod.Load = loadSpan.ReminderDeliveryMethod.Load;
			this.EntityPendingApprovalIdentifier.Load = loadSpan.EntityPendingApprovalIdentifier.Load;
			this.EntityPendingApprovalType.Load = loadSpan.EntityPendingApprovalType.Load;

			// Each nested span is copied only when the source marks it for loading. An unmarked
			// child stays null here, and a later getter call replaces it with a fresh, unmarked
			// child linked to this span.
			if (loadSpan.ApprovalCycle.Load)
			{
				this.approvalCycle = new ApprovalCycleLoadSpan(loadSpan.ApprovalCycle);
			}

			if (loadSpan.CustomerRecipient.Load)
			{
				this.customerRecipient = new CustomerLoadSpan(loadSpan.CustomerRecipient);
			}

			if (loadSpan.RepRecipient.Load)
			{
				this.repRecipient = new SupportRepresentativeLoadSpan(loadSpan.RepRecipient);
			}
		}

		#endregion PendingApprovalRequestLoadSpan copy constructor


		#region PendingApprovalRequest generated base constructor
        ///<summary> Create a new PendingApprovalRequestLoadSpanBase indicating whether or not all properties should be loaded.
        ///</summary>
		protected PendingApprovalRequestLoadSpanBase(
			bool loadAllProperties, 
			LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion PendingApprovalRequest generated base constructor

		#endregion Constructors

		#region Properties

		public LoadSpanProperty LastReminderDate
		{
			get
			{
				if (this.lastReminderDate == null)
				{
					this.lastReminderDate = new LoadSpanProperty(this);
				}

				return this.lastReminderDate;
			}
		}

		public LoadSpanProperty RemindersSentCount
		{
			get
			{
				if (this.remindersSentCount == null)
				{
					this.remindersSentCount = new LoadSpanProperty(this);
				}

				return this.remindersSentCount;
			}
		}

		public LoadSpanProperty ReminderDeliveryMethod
		{
			get
			{
				if (this.reminderDeliveryMethod == null)
				{
					this.reminderDeliveryMethod = new LoadSpanProperty(this);
				}

				return this.reminderDeliveryMethod;
			}
		}

		public LoadSpanProperty EntityPendingApprovalIdentifier
		{
			get
			{
				if (this.entityPendingApprovalIdentifier == null)
				{
					this.entityPendingApprovalIdentifier = new LoadSpanProperty(this);
				}

				return this.entityPendingApprovalIdentifier;
			}
		}

		public LoadSpanProperty EntityPendingApprovalType
		{
			get
			{
				if (this.entityPendingApprovalType == null)
				{
					this.entityPendingApprovalType = new LoadSpanProperty(this);
				}

				return this.entityPendingApprovalType;
			}
		}


		/// <summary>
		/// The three nested getters follow the same pattern: they build their span on the first
		/// read and return that same instance afterwards.
		/// </summary>
		public ApprovalCycleLoadSpan ApprovalCycle
		{
			get
			{
				if (this.approvalCycle == null)
				{
					this.approvalCycle = new ApprovalCycleLoadSpan
					(
						false, 
						this
					);
				}

				return this.approvalCycle;
			}
		}


		public CustomerLoadSpan CustomerRecipient
		{
			get
			{
				if (this.customerRecipient == null)
				{
					this.customerRecipient = new CustomerLoadSpan
					(
						false, 
						this
					);
				}

				return this.customerRecipient;
			}
		}


		public SupportRepresentativeLoadSpan RepRecipient
		{
			get
			{
				if (this.repRecipient == null)
				{
					this.repRecipient = new SupportRepresentativeLoadSpan
					(
						false, 
						this
					);
				}

				return this.repRecipient;
			}
		}

		#endregion Properties

		#region Methods

		#region LoadProperties

		internal virtual bool LoadProperties
		{
			get
			{
				// The OR stops at the first true flag. For example, with only
				// CustomerRecipient.Load set, the five scalars and ApprovalCycle are read as
				// false, and the result is true before RepRecipient is read. Nested spans count by
				// their own Load flag alone, and this span's own Load is not read.
				return 
					this.LastReminderDate.Load || 					this.RemindersSentCount.Load || 					this.ReminderDeliveryMethod.Load || 					this.EntityPendingApprovalIdentifier.Load || 					this.EntityPendingApprovalType.Load || 
					this.ApprovalCycle.Load || 
					this.CustomerRecipient.Load || 
					this.RepRecipient.Load				;
			}
		}

		#endregion LoadProperties

		#region IsBaseDirty

		/// <summary>
		/// Returns true as soon as any scalar property or nested span reports LoadSpanState.Dirty.
		/// When none does, all eight getters run and create any missing objects.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{	
				return 
					this.LastReminderDate.State.Equals(LoadSpanState.Dirty) || 					this.RemindersSentCount.State.Equals(LoadSpanState.Dirty) || 					this.ReminderDeliveryMethod.State.Equals(LoadSpanState.Dirty) || 					this.EntityPendingApprovalIdentifier.State.Equals(LoadSpanState.Dirty) || 					this.EntityPendingApprovalType.State.Equals(LoadSpanState.Dirty) || 
					this.ApprovalCycle.State.Equals(LoadSpanState.Dirty) || 
					this.CustomerRecipient.State.Equals(LoadSpanState.Dirty) || 
					this.RepRecipient.State.Equals(LoadSpanState.Dirty)				;
			}
		}

		#endregion IsBaseDirty

		#region Merge

		/// <summary>
		/// Flags only widen. For example, if this span loads LastReminderDate and the incoming span
		/// loads RemindersSentCount, both are loaded afterwards. A flag already true is never
		/// cleared. A null loadSpan throws NullReferenceException at the first read.
		/// </summary>
		internal virtual void Merge(PendingApprovalRequestLoadSpan loadSpan)
		{
			this.LastReminderDate.Load = this.LastReminderDate.Load || loadSpan.LastReminderDate.Load; 
			this.RemindersSentCount.Load = this.RemindersSentCount.Load || loadSpan.RemindersSentCount.Load; 
			this.ReminderDeliveryMethod.Load = this.ReminderDeliveryMethod.Load || loadSpan.ReminderDeliveryMethod.Load; 
			this.EntityPendingApprovalIdentifier.Load = this.EntityPendingApprovalIdentifier.Load || loadSpan.EntityPendingApprovalIdentifier.Load; 
			this.EntityPendingApprovalType.Load = this.EntityPendingApprovalType.Load || loadSpan.EntityPendingApprovalType.Load; 

			// Each nested merge runs only when the incoming child is marked for loading. The three
			// checks are independent, so any mix of them can apply.
			if (loadSpan.ApprovalCycle.Load)
			{
				this.ApprovalCycle.Merge(loadSpan.ApprovalCycle);
			}

			if (loadSpan.CustomerRecipient.Load)
			{
				this.CustomerRecipient.Merge(loadSpan.CustomerRecipient);
			}

			if (loadSpan.RepRecipient.Load)
			{
				this.RepRecipient.Merge(loadSpan.RepRecipient);
			}

			// States are passed on only after all flags and nested merges are complete, for all
			// eight members whether or not they are marked.
			this.LastReminderDate.SetState(loadSpan.LastReminderDate.State); 
			this.RemindersSentCount.SetState(loadSpan.RemindersSentCount.State); 
			this.ReminderDeliveryMethod.SetState(loadSpan.ReminderDeliveryMethod.State); 
			this.EntityPendingApprovalIdentifier.SetState(loadSpan.EntityPendingApprovalIdentifier.State); 
			this.EntityPendingApprovalType.SetState(loadSpan.EntityPendingApprovalType.State); 
			this.ApprovalCycle.SetState(loadSpan.ApprovalCycle.State); 
			this.CustomerRecipient.SetState(loadSpan.CustomerRecipient.State); 
			this.RepRecipient.SetState(loadSpan.RepRecipient.State); 		}

		#endregion Merge

		#region LoadAllProperties

		/// <summary>
		/// Sets each scalar flag and each nested span's own Load flag. The nested spans' inner
		/// properties stay as they were.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.LastReminderDate.Load = true; 
			this.RemindersSentCount.Load = true; 
			this.ReminderDeliveryMethod.Load = true; 
			this.EntityPendingApprovalIdentifier.Load = true; 
			this.EntityPendingApprovalType.Load = true; 
			this.ApprovalCycle.Load = true; 
			this.CustomerRecipient.Load = true; 
			this.RepRecipient.Load = true; 		}

		#endregion LoadAllProperties

		#endregion Methods
	}
}
