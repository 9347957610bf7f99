/*
 * Holds a pending approval request's scalar fields and its three related objects: an
 * ApprovalCycle, a Customer and a SupportRepresentative. Load and change state for each field is
 * tracked in a PendingApprovalRequestLoadSpan. Reading a field of a saved entity whose slot is
 * NotLoaded flags that slot and calls PendingApprovalRequestService.Fill on the whole object;
 * setters mark slots Loaded while loading and Dirty otherwise. LastReminderDate and
 * RemindersSentCount become Dirty on every set outside loading, while the other properties do so
 * only when the slot is unloaded or the value changes. The related objects share sub-spans of this
 * object's span, are never returned as null and are kept read-only, and SetReadOnly cascades to
 * them.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// PendingApprovalRequestBase implements a strongly typed object for the 
	/// entity which also provides lazy loading, load spanning, as 
	/// well as Dirty state checking. It also provides support for 
	/// the piping of Input Validation into the operations for 
	/// the object.
	/// </summary>
	public abstract class PendingApprovalRequestBase : EntityBase
    {
        #region Instance Fields

        /// <summary>
        /// DateTime.MinValue is the value seen before any load or assignment; the setter does no
        /// comparison, so this default plays no part in dirty checks.
        /// </summary>
        protected System.DateTime lastReminderDate = System.DateTime.MinValue;

        /// <summary>
        /// Any set outside loading marks this slot Dirty, even when the number is unchanged.
        /// </summary>
        protected int remindersSentCount;

        /// <summary>
        /// Unlike remindersSentCount, this field is marked Dirty only when its slot is unloaded or
        /// the number changes.
        /// </summary>
        protected int reminderDeliveryMethod;

        /// <summary>
        /// Paired with entityPendingApprovalType, but the two are separate slots that are loaded
        /// and dirtied independently.
        /// </summary>
        protected int entityPendingApprovalIdentifier;

        /// <summary>
        /// Starts at the enum's zero value, which is what a new or unloaded entity reports.
        /// </summary>
        protected EntityTypes entityPendingApprovalType = 0;

        /// <summary>
        /// The related objects below each stay null until a set or until their getter puts in a
        /// read-only placeholder bound to the matching slot of this object's span.
        /// </summary>
        protected ApprovalCycle approvalCycle;

        protected Customer customerRecipient;

        protected SupportRepresentative repRecipient;

        /// <summary>
        /// <para>This field holds the LoadSpan for the PendingApprovalRequest object.</para> 
        /// </summary>
        private PendingApprovalRequestLoadSpan loadSpan;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PendingApprovalRequestBase class.
        /// </summary>
        public PendingApprovalRequestBase() : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PendingApprovalRequestBase class.
        /// </summary>
        public PendingApprovalRequestBase(int identifier) : this(identifier, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PendingApprovalRequestBase class.
        /// </summary>
        public PendingApprovalRequestBase(int identifier, PendingApprovalRequestLoadSpan pendingApprovalRequestLoadSpan) : base(identifier)
        {                   
            // Setup up the LoadSpan
            if (pendingApprovalRequestLoadSpan == null)
            {
                // With no supplied span, including through both shorter constructors, the entity
                // builds its own span with false.
                loadSpan = new PendingApprovalRequestLoadSpan(false);
            }
            else
            {
                // Builds a new span from the supplied one instead of storing the caller's object.
                loadSpan = new PendingApprovalRequestLoadSpan(pendingApprovalRequestLoadSpan);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// This property provides access to the LoadSpan instance for the PendingApprovalRequest object.
        /// </summary>
        public PendingApprovalRequestLoadSpan LoadSpan
        {
            get
            {
                // Rebuilds a default span if the field is null, so callers always get an instance.
                if(loadSpan == null)
                {
                    loadSpan = new PendingApprovalRequestLoadSpan(false);
                }
                return loadSpan;
            }
        }
        public virtual System.DateTime LastReminderDate
        {
            // Saved entities that are not loading and whose slot is NotLoaded are filled on first
            // read. The Load flag is set once, with a log entry, and Fill repeats on each such
            // read until the slot leaves NotLoaded, as the setter does when called while
            // IsLoading.
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.LastReminderDate.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.LastReminderDate.Load)
                    {
                        LogLazyLoad();
                        loadSpan.LastReminderDate.Load = true;
                    }
                    // Fill runs on the whole entity, and the cast needs the runtime type to be
                    // PendingApprovalRequest.
                    PendingApprovalRequestService.Fill((PendingApprovalRequest)this);
                }

                return lastReminderDate; 
            }
            // Unlike most setters here, this one has no comparison: outside loading, every
            // assignment sets the slot Dirty. Writing back the already loaded date therefore still
            // marks it Dirty.
            set
            {
                VerifyIsEditable();
                System.DateTime newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.LastReminderDate.SetState(LoadSpanState.Loaded);
	          }
                else
                {
	          	LoadSpan.LastReminderDate.SetState(LoadSpanState.Dirty);
	          }
		  lastReminderDate = newValue; 
            }
        }		

        public virtual int RemindersSentCount
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.RemindersSentCount.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.RemindersSentCount.Load)
                    {
                        LogLazyLoad();
                        loadSpan.RemindersSentCount.Load = true;
                    }
                    PendingApprovalRequestService.Fill((PendingApprovalRequest)this);
                }

                return remindersSentCount; 
            }
            // Same unconditional Dirty marking as LastReminderDate. For example, with a loaded
            // count of 2, setting 2 again marks the slot Dirty; setting ReminderDeliveryMethod to
            // its current value would leave that slot's state as it was.
            set
            {
                VerifyIsEditable();
                int newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.RemindersSentCount.SetState(LoadSpanState.Loaded);
	          }
                else
                {
	          	LoadSpan.RemindersSentCount.SetState(LoadSpanState.Dirty);
	          }
		  remindersSentCount = newValue; 
            }
        }		

        public virtual int ReminderDeliveryMethod
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.ReminderDeliveryMethod.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.ReminderDeliveryMethod.Load)
                    {
                        LogLazyLoad();
                        loadSpan.ReminderDeliveryMethod.Load = true;
                    }
                    PendingApprovalRequestService.Fill((PendingApprovalRequest)this);
                }

                return reminderDeliveryMethod; 
            }
            // Marked Dirty only when the slot was never loaded or the number differs; during
            // loading it is only marked Loaded.
            set
            {
                VerifyIsEditable();
                int newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.ReminderDeliveryMethod.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.ReminderDeliveryMethod.State == LoadSpanState.NotLoaded || (reminderDeliveryMethod != newValue))
                {
	          	LoadSpan.ReminderDeliveryMethod.SetState(LoadSpanState.Dirty);
	          }
		  reminderDeliveryMethod = newValue; 
            }
        }		

        public virtual int EntityPendingApprovalIdentifier
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.EntityPendingApprovalIdentifier.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.EntityPendingApprovalIdentifier.Load)
                    {
                        LogLazyLoad();
                        loadSpan.EntityPendingApprovalIdentifier.Load = true;
                    }
                    PendingApprovalRequestService.Fill((PendingApprovalRequest)this);
                }

                return entityPendingApprovalIdentifier; 
            }
            // Same comparison rule as ReminderDeliveryMethod; changing the identifier does not
            // touch the EntityPendingApprovalType slot.
            set
            {
                VerifyIsEditable();
                int newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.EntityPendingApprovalIdentifier.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.EntityPendingApprovalIdentifier.State == LoadSpanState.NotLoaded || (entityPendingApprovalIdentifier != newValue))
                {
	          	LoadSpan.EntityPendingApprovalIdentifier.SetState(LoadSpanState.Dirty);
	          }
		  entityPendingApprovalIdentifier = newValue; 
            }
        }		

        public virtual EntityTypes EntityPendingApprovalType
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.EntityPendingApprovalType.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.EntityPendingApprovalType.Load)
                    {
                        LogLazyLoad();
                        loadSpan.EntityPendingApprovalType.Load = true;
                    }
                    PendingApprovalRequestService.Fill((PendingApprovalRequest)this);
                }

                return entityPendingApprovalType; 
            }
            // Enum values are compared with !=, so reassigning the current type to a loaded slot
            // leaves its state unchanged.
            set
            {
                VerifyIsEditable();
                EntityTypes newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.EntityPendingApprovalType.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.EntityPendingApprovalType.State == LoadSpanState.NotLoaded || (entityPendingApprovalType != newValue))
                {
	          	LoadSpan.EntityPendingApprovalType.SetState(LoadSpanState.Dirty);
	          }
		  entityPendingApprovalType = newValue; 
            }
        }		

        public virtual ApprovalCycle ApprovalCycle
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.ApprovalCycle.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.ApprovalCycle.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.ApprovalCycle.Load = true;
                    }
                    PendingApprovalRequestService.Fill((PendingApprovalRequest)this);
                }

                // After any fill, a null cycle is replaced with an empty read-only ApprovalCycle,
                // so this getter never returns null. Its span is merged into the ApprovalCycle
                // slot, and the object is then rebound to share that slot.
                if (approvalCycle == null)
                {      
                	approvalCycle = new ApprovalCycle();        			                
                	LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);                                                                                 		
                	approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle); 
		    approvalCycle.SetReadOnly();
                }            

                return approvalCycle; 
            }
            // Dirty tracking compares references with !=. Null may be assigned, after which the
            // next read produces a placeholder.
            set
            {
                VerifyIsEditable();
                ApprovalCycle newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.ApprovalCycle.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.ApprovalCycle.State == LoadSpanState.NotLoaded || (approvalCycle != newValue))
                {
	          	LoadSpan.ApprovalCycle.SetState(LoadSpanState.Dirty);
	          }
		  	approvalCycle = newValue;   		  
	        if(approvalCycle != null)
	        {
		        // Objects already bound to this slot are left as they are; any other object has
		        // its span merged into the slot and is rebound to it before being made read-only.
		        if(approvalCycle.LoadSpan != LoadSpan.ApprovalCycle)
		        {
			        LoadSpan.ApprovalCycle.Merge(approvalCycle.LoadSpan);
			        approvalCycle.SetLoadSpan(LoadSpan.ApprovalCycle);
		        }
			  approvalCycle.SetReadOnly();
	        }
            }
        }		

        public virtual Customer CustomerRecipient
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.CustomerRecipient.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.CustomerRecipient.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.CustomerRecipient.Load = true;
                    }
                    PendingApprovalRequestService.Fill((PendingApprovalRequest)this);
                }

                // Same placeholder rule as ApprovalCycle: a null recipient becomes an empty
                // read-only Customer bound to the CustomerRecipient slot.
                if (customerRecipient == null)
                {      
                	customerRecipient = new Customer();        			                
                	LoadSpan.CustomerRecipient.Merge(customerRecipient.LoadSpan);                                                                                 		
                	customerRecipient.SetLoadSpan(LoadSpan.CustomerRecipient); 
		    customerRecipient.SetReadOnly();
                }            

                return customerRecipient; 
            }
            set
            {
                VerifyIsEditable();
                Customer newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.CustomerRecipient.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.CustomerRecipient.State == LoadSpanState.NotLoaded || (customerRecipient != newValue))
                {
	          	LoadSpan.CustomerRecipient.SetState(LoadSpanState.Dirty);
	          }
		  	customerRecipient = newValue;   		  
	        if(customerRecipient != null)
	        {
		        // Merge comes before rebinding so the slot picks up the incoming object's span
		        // before the object starts sharing the slot.
		        if(customerRecipient.LoadSpan != LoadSpan.CustomerRecipient)
		        {
			        LoadSpan.CustomerRecipient.Merge(customerRecipient.LoadSpan);
			        customerRecipient.SetLoadSpan(LoadSpan.CustomerRecipient);
		        }
			  customerRecipient.SetReadOnly();
	        }
            }
        }		

        public virtual SupportRepresentative RepRecipient
        {
            get
            {
                // Lazy Loading
                if (!this.IsLoading && !IsNew && this.LoadSpan.RepRecipient.State == LoadSpanState.NotLoaded)
                {                    
                    if (!this.LoadSpan.RepRecipient.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.RepRecipient.Load = true;
                    }
                    PendingApprovalRequestService.Fill((PendingApprovalRequest)this);
                }

                // A null representative becomes an empty read-only SupportRepresentative sharing
                // the RepRecipient slot, so readers never get null.
                if (repRecipient == null)
                {      
                	repRecipient = new SupportRepresentative();        			                
                	LoadSpan.RepRecipient.Merge(repRecipient.LoadSpan);                                                                                 		
                	repRecipient.SetLoadSpan(LoadSpan.RepRecipient); 
		    repRecipient.SetReadOnly();
                }            

                return repRecipient; 
            }
            set
            {
                VerifyIsEditable();
                SupportRepresentative newValue = value;

	          if(IsLoading)
	          {
		          LoadSpan.RepRecipient.SetState(LoadSpanState.Loaded);
	          }
                else if (this.LoadSpan.RepRecipient.State == LoadSpanState.NotLoaded || (repRecipient != newValue))
                {
	          	LoadSpan.RepRecipient.SetState(LoadSpanState.Dirty);
	          }
		  	repRecipient = newValue;   		  
	        if(repRecipient != null)
	        {
		        // Same merge-then-rebind step as the other relations, skipped when the object
		        // already uses this slot.
		        if(repRecipient.LoadSpan != LoadSpan.RepRecipient)
		        {
			        LoadSpan.RepRecipient.Merge(repRecipient.LoadSpan);
			        repRecipient.SetLoadSpan(LoadSpan.RepRecipient);
		        }
			  repRecipient.SetReadOnly();
	        }
            }
        }		


        #endregion		

        #region Other Supporting Methods
        /// <summary>
        /// Replaces the span outright, without the copy the constructor makes; null throws
        /// ArgumentNullException. This matches the binding step the relation setters perform
        /// through each related type's SetLoadSpan.
        /// </summary>
        internal void SetLoadSpan(PendingApprovalRequestLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// Marks this entity read-only and cascades to each related object that is set, skipping
        /// any null ones; placeholders created later are made read-only by their getters.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
		if(approvalCycle != null)
		{
				approvalCycle.SetReadOnly();
		}
		if(customerRecipient != null)
		{
				customerRecipient.SetReadOnly();
		}
		if(repRecipient != null)
		{
				repRecipient.SetReadOnly();
		}
        }
        #endregion
    }
}
