/*
 * Defines the abstract base for a software license entity holding text, number, date, flag and
 * enum values, several of them settings for a notification email. Each value is tracked by a slot
 * in a SoftwareLicenseLoadSpan, and every property follows one pattern. A read on an entity that
 * is neither new nor loading, whose slot is Empty, logs a lazy load once per flag and calls
 * SoftwareLicenseService.Fill. A write calls VerifyIsEditable, then marks the slot Loaded during
 * loading, or Dirty for a first or changed value. String inputs are stored trimmed and never null.
 * The class holds no references to other entities, so its SetReadOnly adds nothing beyond the
 * base.
 */
using System;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Base class for the SoftwareLicense entity.
	/// </summary>
	public abstract class SoftwareLicenseBase : EntityBase
	{
				
		
		/// <summary>
		/// Per-property load state. SoftwareLicenseAuditHistoryBase and SoftwareTitleBase replace
		/// it through SetLoadSpan with their own nested slot when a license is attached to them.
		/// </summary>
		private SoftwareLicenseLoadSpan loadSpan;
		
		/// <summary>
		/// Chains to identifier 0 and then to a null span, so the three-argument constructor
		/// supplies a default span built with false.
		/// </summary>
		public SoftwareLicenseBase(): this(0)
		{
		}
		
		public SoftwareLicenseBase(int identifier): this(identifier, null)
		{
		}
			
		/// <summary>
		/// Strings start empty rather than null, which matches what the string setters store.
		/// </summary>
		protected string name = string.Empty;
		protected string description = string.Empty;
		protected string comments = string.Empty;
		/// <summary>
		/// The numbers and the flag start at their type defaults of 0 and false, and the date
		/// starts at DateTime.MinValue. These values stand until a load or an assignment replaces
		/// them.
		/// </summary>
		protected int quantity;
		protected bool notificationEnabled;
		protected string notificationToAddresses = string.Empty;
		protected string notificationCcAddresses = string.Empty;
		protected string notificationBccAddresses = string.Empty;
		protected string notificationSubject = string.Empty;
		protected string notificationBody = string.Empty;
		protected int acualQuantity;
		protected DateTime lastEvaluationDate = DateTime.MinValue;
		/// <summary>
		/// Both enum fields start at -1 cast to the enum type. That value stands until a load or an
		/// assignment replaces it.
		/// </summary>
		protected MatchingType condition = (MatchingType) (-1);
		protected EmailPriority nofificationPriority = (EmailPriority) (-1);
		public SoftwareLicenseBase(int identifier, SoftwareLicenseLoadSpan softwareLicenseLoadSpan) : base(identifier)
		{	
			if (softwareLicenseLoadSpan == null)
			{
				this.loadSpan = new SoftwareLicenseLoadSpan(false);
			}
			else
			{
				// The given span is not stored directly; a new SoftwareLicenseLoadSpan is built
				// from it. SetLoadSpan, by contrast, keeps the instance it is passed.
				this.loadSpan = new SoftwareLicenseLoadSpan(softwareLicenseLoadSpan);
			}
		
		}
		
		/// <summary>
        /// The LoadSpan property structure.
        /// </summary>

		public SoftwareLicenseLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new SoftwareLicenseLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		
		
		/// <summary>
		/// Each property carrying Auditable has the same get and set logic as AcualQuantity and
		/// LastEvaluationDate, which lack the attribute.
		/// </summary>
		[Auditable( "Name", true, false, false, false, 1 )]
		public virtual string Name
		{
			get
			{
				// Read path shared by every property here: the first read on an Empty slot sets
				// its Load flag and logs. Each read while the slot stays Empty calls Fill with
				// this object cast to SoftwareLicense. That cast throws InvalidCastException for
				// any other subclass of this base.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Name.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Name.Load) 
					{
						LogLazyLoad();
						this.loadSpan.Name.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.name;
			}
			set
			{
				VerifyIsEditable();
				
				
				// Null becomes string.Empty and whitespace is trimmed, so a value assigned here is
				// never null and has no surrounding spaces.
				string value2 = value == null ? string.Empty : value.Trim();
				
				// While loading, the slot becomes Loaded whatever the value. Otherwise it turns
				// Dirty when still Empty or when the trimmed text differs by ordinal,
				// case-sensitive comparison. For example, a Loaded "Office" set to "Office " stays
				// Loaded, while "office" makes it Dirty.
				if (this.IsLoading)
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Name.State == LoadSpanState.Empty || this.name != value2)
					this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
				
				this.name = value2;
			}
		}
		
		
		[Auditable( "Description", true, false, false, false, 2 )]
		public virtual string Description
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Description.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Description.Load) 
					{
						LogLazyLoad();
						this.loadSpan.Description.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.description;
			}
			set
			{
				VerifyIsEditable();
				
				
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.Description.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Description.State == LoadSpanState.Empty || this.description != value2)
					this.LoadSpan.Description.SetState(LoadSpanState.Dirty);
				
				this.description = value2;
			}
		}
		
		
		[Auditable( "Comments", true, false, false, false, 3 )]
		public virtual string Comments
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Comments.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Comments.Load) 
					{
						LogLazyLoad();
						this.loadSpan.Comments.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.comments;
			}
			set
			{
				VerifyIsEditable();
				
				
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.Comments.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Comments.State == LoadSpanState.Empty || this.comments != value2)
					this.LoadSpan.Comments.SetState(LoadSpanState.Dirty);
				
				this.comments = value2;
			}
		}
		
		
		[Auditable( "Quantity", true, false, false, false, 5 )]
		public virtual int Quantity
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Quantity.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Quantity.Load) 
					{
						LogLazyLoad();
						this.loadSpan.Quantity.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.quantity;
			}
			set
			{
				VerifyIsEditable();
				
			
				// Integers are stored as given, with no range check. Setting 0 on an Empty slot
				// still marks it Dirty, because an Empty slot turns Dirty whatever the value.
				int value2 = value;
				
				if (this.IsLoading)
					this.LoadSpan.Quantity.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Quantity.State == LoadSpanState.Empty || this.quantity != value2)
					this.LoadSpan.Quantity.SetState(LoadSpanState.Dirty);
				
				this.quantity = value2;
			}
		}
		
		
		[Auditable( "Flagged Profile Notification Enabled", true, false, false, false, 7 )]
		public virtual bool NotificationEnabled
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotificationEnabled.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.NotificationEnabled.Load) 
					{
						LogLazyLoad();
						this.loadSpan.NotificationEnabled.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.notificationEnabled;
			}
			set
			{
				VerifyIsEditable();
				
			
				// Assigning false over a loaded false leaves the slot Loaded; over an Empty slot
				// it becomes Dirty.
				bool value2 = value;
				
				if (this.IsLoading)
					this.LoadSpan.NotificationEnabled.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.NotificationEnabled.State == LoadSpanState.Empty || this.notificationEnabled != value2)
					this.LoadSpan.NotificationEnabled.SetState(LoadSpanState.Dirty);
				
				this.notificationEnabled = value2;
			}
		}
		
		
		[Auditable( "To", true, false, false, false, 8 )]
		public virtual string NotificationToAddresses
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotificationToAddresses.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.NotificationToAddresses.Load) 
					{
						LogLazyLoad();
						this.loadSpan.NotificationToAddresses.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.notificationToAddresses;
			}
			set
			{
				VerifyIsEditable();
				
				
				// The address text is only trimmed here; nothing in this setter splits or checks
				// individual addresses.
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.NotificationToAddresses.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.NotificationToAddresses.State == LoadSpanState.Empty || this.notificationToAddresses != value2)
					this.LoadSpan.NotificationToAddresses.SetState(LoadSpanState.Dirty);
				
				this.notificationToAddresses = value2;
			}
		}
		
		
		[Auditable( "Cc", true, false, false, false, 9 )]
		public virtual string NotificationCcAddresses
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotificationCcAddresses.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.NotificationCcAddresses.Load) 
					{
						LogLazyLoad();
						this.loadSpan.NotificationCcAddresses.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.notificationCcAddresses;
			}
			set
			{
				VerifyIsEditable();
				
				
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.NotificationCcAddresses.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.NotificationCcAddresses.State == LoadSpanState.Empty || this.notificationCcAddresses != value2)
					this.LoadSpan.NotificationCcAddresses.SetState(LoadSpanState.Dirty);
				
				this.notificationCcAddresses = value2;
			}
		}
		
		
		[Auditable( "Bcc", true, false, false, false, 10 )]
		public virtual string NotificationBccAddresses
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotificationBccAddresses.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.NotificationBccAddresses.Load) 
					{
						LogLazyLoad();
						this.loadSpan.NotificationBccAddresses.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.notificationBccAddresses;
			}
			set
			{
				VerifyIsEditable();
				
				
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.NotificationBccAddresses.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.NotificationBccAddresses.State == LoadSpanState.Empty || this.notificationBccAddresses != value2)
					this.LoadSpan.NotificationBccAddresses.SetState(LoadSpanState.Dirty);
				
				this.notificationBccAddresses = value2;
			}
		}
		
		
		[Auditable( "Subject", true, false, false, false, 12 )]
		public virtual string NotificationSubject
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotificationSubject.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.NotificationSubject.Load) 
					{
						LogLazyLoad();
						this.loadSpan.NotificationSubject.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.notificationSubject;
			}
			set
			{
				VerifyIsEditable();
				
				
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.NotificationSubject.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.NotificationSubject.State == LoadSpanState.Empty || this.notificationSubject != value2)
					this.LoadSpan.NotificationSubject.SetState(LoadSpanState.Dirty);
				
				this.notificationSubject = value2;
			}
		}
		
		
		[Auditable( "Body", true, false, false, false, 13 )]
		public virtual string NotificationBody
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NotificationBody.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.NotificationBody.Load) 
					{
						LogLazyLoad();
						this.loadSpan.NotificationBody.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.notificationBody;
			}
			set
			{
				VerifyIsEditable();
				
				
				string value2 = value == null ? string.Empty : value.Trim();
				
				if (this.IsLoading)
					this.LoadSpan.NotificationBody.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.NotificationBody.State == LoadSpanState.Empty || this.notificationBody != value2)
					this.LoadSpan.NotificationBody.SetState(LoadSpanState.Dirty);
				
				this.notificationBody = value2;
			}
		}
		
		
		public virtual int AcualQuantity
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.AcualQuantity.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.AcualQuantity.Load) 
					{
						LogLazyLoad();
						this.loadSpan.AcualQuantity.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.acualQuantity;
			}
			set
			{
				VerifyIsEditable();
				
			
				int value2 = value;
				
				if (this.IsLoading)
					this.LoadSpan.AcualQuantity.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.AcualQuantity.State == LoadSpanState.Empty || this.acualQuantity != value2)
					this.LoadSpan.AcualQuantity.SetState(LoadSpanState.Dirty);
				
				this.acualQuantity = value2;
			}
		}
		
		
		public virtual DateTime LastEvaluationDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.LastEvaluationDate.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.LastEvaluationDate.Load) 
					{
						LogLazyLoad();
						this.loadSpan.LastEvaluationDate.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.lastEvaluationDate;
			}
			set
			{
				VerifyIsEditable();
				
			
				// DateTime != compares ticks only, so two dates that differ only in Kind count as
				// equal and leave a Loaded slot Loaded.
				DateTime value2 = value;
				
				if (this.IsLoading)
					this.LoadSpan.LastEvaluationDate.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.LastEvaluationDate.State == LoadSpanState.Empty || this.lastEvaluationDate != value2)
					this.LoadSpan.LastEvaluationDate.SetState(LoadSpanState.Dirty);
				
				this.lastEvaluationDate = value2;
			}
		}
		
		
		[Auditable( "Flag Condition", true, false, 4 )]
		public virtual MatchingType Condition
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Condition.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.Condition.Load) 
					{
						LogLazyLoad();
						this.loadSpan.Condition.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.condition;
			}
			set
			{
				VerifyIsEditable();
				
				
				// Enum values compare by their underlying number, so a value that is not a named
				// member, such as the initial -1, is assigned and compared like any other.
				MatchingType value2 = value;
				
				if (this.IsLoading)
					this.LoadSpan.Condition.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.Condition.State == LoadSpanState.Empty || this.condition != value2)
					this.LoadSpan.Condition.SetState(LoadSpanState.Dirty);
				
				this.condition = value2;
			}
		}
		
		
		[Auditable( "Priority", true, false, 14 )]
		public virtual EmailPriority NofificationPriority
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.NofificationPriority.State == LoadSpanState.Empty)
				{
					if (!this.LoadSpan.NofificationPriority.Load) 
					{
						LogLazyLoad();
						this.loadSpan.NofificationPriority.Load = true;
					}
					SoftwareLicenseService.Fill((SoftwareLicense)this);
				}	
				
				return this.nofificationPriority;
			}
			set
			{
				VerifyIsEditable();
				
				
				// Example: assigning -1 cast to EmailPriority over an Empty slot marks it Dirty,
				// even though it equals the initial field value.
				EmailPriority value2 = value;
				
				if (this.IsLoading)
					this.LoadSpan.NofificationPriority.SetState(LoadSpanState.Loaded);
				else if (this.LoadSpan.NofificationPriority.State == LoadSpanState.Empty || this.nofificationPriority != value2)
					this.LoadSpan.NofificationPriority.SetState(LoadSpanState.Dirty);
				
				this.nofificationPriority = value2;
			}
		}
		

        /// <summary>
        /// Sets the LoadSpan property structure to the given value.
        /// </summary>
        /// <param name="loadSpan">The new load span.</param>
        /// <exception cref="ArgumentNullException">Thrown when load span value is NULL.</exception>

		internal void SetLoadSpan(SoftwareLicenseLoadSpan loadSpan)
		{
			// Stores the span object itself. SoftwareTitleBase and SoftwareLicenseAuditHistoryBase
			// call this to make an attached license use their nested slot, so the license and its
			// parent then read and update one shared span.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// The parent classes that hold a license call this after attaching it, and from their own
		/// SetReadOnly.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

		}
	}
}
