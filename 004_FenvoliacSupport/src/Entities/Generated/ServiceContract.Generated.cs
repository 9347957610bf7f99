/*
 * Defines an abstract service-contract entity in which every property has a protected backing
 * field and its own entry in a ServiceContractLoadSpan, and that entry records whether the value
 * is NotLoaded, Loaded or Dirty. On a persisted instance that is not loading, reading a property
 * whose entry is still NotLoaded calls ServiceContractService.Fill with the whole entity, and the
 * first such read of each field is logged. Setters first call VerifyIsEditable, then trim strings,
 * then mark the entry Loaded during a load, or Dirty when the value was never loaded or has
 * changed. The four reference properties share their sub-span with the child entity and make the
 * child read-only, and SetReadOnly also cascades to these children.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Implements the ServiceContract DTO. This type should never be instantiated or directly referenced,
	/// it merely provides a base for types that extend the DTO. Properties should be overriden in
	/// the type used by the application. For Example 
	/// class User : UserBase
	/// </summary>
	public abstract class ServiceContractBase : Fenvolia.cSupport.Entities.EntityBase
	{
		/// <summary>
		/// Because these fields are protected, a deriving type can read them without the lazy load
		/// the public getters perform, and can write them without the editability check or
		/// load-span bookkeeping that the setters do.
		/// </summary>
		protected Guid guid = Guid.Empty;
		/// <summary>
		/// Strings start empty, which matches what the setters store for null, so this class's own
		/// code never hands back a null string.
		/// </summary>
		protected string number = string.Empty;
		protected string customNumber = string.Empty;
		protected string comments = string.Empty;
		/// <summary>
		/// Dates start at DateTime.MinValue, and a new instance returns that value unchanged
		/// because its getters skip Fill while IsNew is true.
		/// </summary>
		protected DateTime durationStart = DateTime.MinValue;
		protected DateTime durationEnd = DateTime.MinValue;
		protected string contractID = string.Empty;
		protected string name = string.Empty;
		/// <summary>
		/// Counters and the day-time values start at 0.
		/// </summary>
		protected int usedCount;
		protected int durationCount;
		/// <summary>
		/// The start and end of each day are separate plain ints, and nothing in this class checks
		/// them against a range or against each other. An end smaller than its start is stored
		/// exactly as given.
		/// </summary>
		protected int sundayStartTime;
		protected int sundayEndTime;
		protected int mondayStartTime;
		protected int mondayEndTime;
		protected int tuesdayStartTime;
		protected int tuesdayEndTime;
		protected int wednesdayStartTime;
		protected int wednesdayEndTime;
		protected int thursdayStartTime;
		protected int thursdayEndTime;
		protected int fridayStartTime;
		protected int fridayEndTime;
		protected int saturdayStartTime;
		protected int saturdayEndTime;
		protected DateTime createdDate = DateTime.MinValue;
		protected DateTime modifiedDate = DateTime.MinValue;
		protected DateTime expiredDate = DateTime.MinValue;
		/// <summary>
		/// The reminder settings default to 0 and false.
		/// </summary>
		protected bool enableAutomatedReminder;
		protected int reminderValueOne;
		protected int reminderValueTwo;
		protected bool reminderOneSent;
		protected bool reminderTwoSent;
		/// <summary>
		/// Enum fields start at 0, except contractType, which starts at -1 cast to
		/// ServiceContractType. A new contract's type therefore differs from the zero value that
		/// the other enums get.
		/// </summary>
		protected WeekDays daysOpen = 0;
		protected ServiceContractType contractType = (ServiceContractType) (-1);
		protected IncidentNotificationRecipient whoToNotifyOnInitialSave = 0;
		protected IncidentNotificationRecipient whoToNotifyOnDurationChange = 0;
		protected IncidentNotificationRecipient whoToNotifyOnContractDecremented = 0;
		protected IncidentNotificationRecipient whoToNotifyOnStatusChange = 0;
		protected IncidentNotificationRecipient whoToNotifyOnAutomatedReminder = 0;
		protected DurationCountType durationCountType = 0;
		/// <summary>
		/// Reference fields start null, but their getters never return null; they put an empty
		/// read-only placeholder in its place.
		/// </summary>
		protected ServiceContractStatus status;
		protected SupportRepresentative author;
		protected SupportRepresentative modifiedBy;
		protected ServiceContractTemplate template;

		/// <summary>
		/// Holds one state entry and one Load flag per property, plus sub-spans for the reference
		/// properties. It is private, so the only way to replace it from outside is SetLoadSpan,
		/// which rejects null.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan loadSpan;

		/// <summary>
		/// Chains to identifier 0 and a null span, so an instance created without arguments gets a
		/// fresh ServiceContractLoadSpan(false).
		/// </summary>
		public ServiceContractBase()
			: this(0)
		{
		}

		/// <summary>
		/// Passes a null span, so this overload also ends up with a fresh default span.
		/// </summary>
		public ServiceContractBase(int identifier)
			: this(identifier, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the ServiceContractBase class.
		/// </summary>
		public ServiceContractBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan serviceContractLoadSpan)
			: base(identifier)
		{
			// When no span is supplied, a new one is built with false as its argument. What that
			// flag means is defined in ServiceContractLoadSpan.
			if (serviceContractLoadSpan == null)
			{
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan(false);
			}
			else
			{
				// A supplied span is passed to the ServiceContractLoadSpan constructor. This
				// instance therefore holds a newly constructed span object and not the caller's
				// reference, and later state changes made here go to that new object.
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan(serviceContractLoadSpan);
			}
		}

		/// <summary>
		/// Instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan"/>.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan LoadSpan
		{
			// Recreates a default span if the field is ever null, so every property can
			// dereference LoadSpan without its own null check.
			get
			{
				if (loadSpan == null)
				{
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan(false);
				}
				return loadSpan;
			}
		}

		/// <summary>
		/// Gets or sets Guid of the ServiceContract.
		/// </summary>
		public virtual System.Guid Guid
		{
			// The same lazy-load pattern is repeated in every getter below: it checks IsLoading
			// and IsNew, then the field's state, then its Load flag, then calls Fill, and finally
			// returns the backing field.
			get
			{
				// During a load, or for an instance that IsNew, the getter returns the field
				// directly and never calls Fill. Only a persisted instance outside a load can
				// trigger a fetch.
				if(!IsLoading && !IsNew)
				{
					// Only a NotLoaded entry leads to Fill. Loaded and Dirty entries return the
					// field as it stands, so a value set locally is returned without a Fill call
					// from this getter.
					if(LoadSpan.Guid.State == LoadSpanState.NotLoaded)
					{
						// The Load flag is set before Fill runs, so LogLazyLoad is called only
						// while the flag is still false. Fill itself is called on every read for
						// as long as the state stays NotLoaded.
						if(!LoadSpan.Guid.Load)
						{
							LogLazyLoad();
							// This uses the field directly, because the LoadSpan getter in the
							// state check has already made sure it is not null.
							loadSpan.Guid.Load = true;
						}
						// The cast requires the runtime type to be ServiceContract or a type
						// derived from it; for any other subclass of this base it throws
						// InvalidCastException. Fill receives the whole entity, not just this one
						// property.
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				// The field is read after Fill, so the caller sees whatever Fill assigned.
				return guid;
			}
			set
			{
				// Runs before any load-span state change or assignment, in this setter and in
				// every setter below.
				VerifyIsEditable();
				Guid newValue = value;
				// During a load the entry is marked Loaded whatever the value is, even if the
				// value equals the field's default.
				if(IsLoading)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Guid.State == LoadSpanState.NotLoaded || this.guid != newValue)
				{
					// Reached outside a load when the entry was NotLoaded or the value differs.
					// Setting an equal value on a Loaded entry leaves it Loaded, while a Dirty
					// entry stays Dirty even if it is set back to its original value, because no
					// branch resets it.
					LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}
				// The assignment comes after the state update in every branch, so the state is
				// never updated without the value being stored as well.
				this.guid = newValue;
			}
		}

		/// <summary>
		/// Gets or sets Number of the ServiceContract.
		/// </summary>
		public virtual string Number
		{
			get
			{
				// Same guard as in Guid: when loading or new, the field is returned without a
				// fetch.
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.Number.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.Number.Load)
						{
							LogLazyLoad();
							loadSpan.Number.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return number;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes empty and surrounding whitespace is trimmed before the comparison.
				// For example, assigning "  A1 " to an entity loaded with "A1" stores "A1" and
				// leaves the entry Loaded.
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.Number.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Number.State == LoadSpanState.NotLoaded || this.number != newValue)
				{
					LoadSpan.Number.SetState(LoadSpanState.Dirty);
				}
				this.number = newValue;
			}
		}

		/// <summary>
		/// Gets or sets CustomNumber of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Alternate Number", true, false, false, false, 41)]
		public virtual string CustomNumber
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.CustomNumber.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.CustomNumber.Load)
						{
							LogLazyLoad();
							loadSpan.CustomNumber.Load = true;
						}
						// Like every getter, this fills the whole entity through the service even
						// though only CustomNumber was requested.
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return customNumber;
			}
			set
			{
				VerifyIsEditable();
				// The comparison uses the trimmed value with string !=, which is ordinal and
				// case-sensitive, so changing "abc" to "ABC" marks the entry Dirty.
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.CustomNumber.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.CustomNumber.State == LoadSpanState.NotLoaded || this.customNumber != newValue)
				{
					LoadSpan.CustomNumber.SetState(LoadSpanState.Dirty);
				}
				this.customNumber = newValue;
			}
		}

		/// <summary>
		/// Gets or sets EnableAutomatedReminder of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Expiration Reminder Enabled", false, false, false, false, 5)]
		public virtual bool EnableAutomatedReminder
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.EnableAutomatedReminder.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.EnableAutomatedReminder.Load)
						{
							LogLazyLoad();
							loadSpan.EnableAutomatedReminder.Load = true;
						}
						// Each property has its own Load flag, so the first lazy read of this
						// field is logged even if another field has already been logged.
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return enableAutomatedReminder;
			}
			set
			{
				VerifyIsEditable();
				// Booleans need no normalization. Switching from false to true and back to false
				// outside a load still leaves the entry Dirty, since nothing here resets it to
				// Loaded.
				bool newValue = value;
				if(IsLoading)
				{
					LoadSpan.EnableAutomatedReminder.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.EnableAutomatedReminder.State == LoadSpanState.NotLoaded || this.enableAutomatedReminder != newValue)
				{
					LoadSpan.EnableAutomatedReminder.SetState(LoadSpanState.Dirty);
				}
				this.enableAutomatedReminder = newValue;
			}
		}

		/// <summary>
		/// Gets or sets Comments of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Comments", false, false, false, false, 13)]
		public virtual string Comments
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.Comments.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.Comments.Load)
						{
							LogLazyLoad();
							loadSpan.Comments.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return comments;
			}
			set
			{
				VerifyIsEditable();
				// Trimming applies to the whole text, so leading spaces and trailing newlines of
				// multi-line comments are removed before they are stored or compared.
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.Comments.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Comments.State == LoadSpanState.NotLoaded || this.comments != newValue)
				{
					LoadSpan.Comments.SetState(LoadSpanState.Dirty);
				}
				this.comments = newValue;
			}
		}

		/// <summary>
		/// Gets or sets UsedCount of the ServiceContract.
		/// </summary>
		public virtual int UsedCount
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.UsedCount.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.UsedCount.Load)
						{
							LogLazyLoad();
							loadSpan.UsedCount.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return usedCount;
			}
			set
			{
				VerifyIsEditable();
				// No bounds are enforced. Negative values and zero are stored and compared like
				// any other int.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.UsedCount.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.UsedCount.State == LoadSpanState.NotLoaded || this.usedCount != newValue)
				{
					LoadSpan.UsedCount.SetState(LoadSpanState.Dirty);
				}
				this.usedCount = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DurationCount of the ServiceContract.
		/// </summary>
		public virtual int DurationCount
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.DurationCount.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.DurationCount.Load)
						{
							LogLazyLoad();
							loadSpan.DurationCount.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return durationCount;
			}
			set
			{
				VerifyIsEditable();
				// Setting 0 on a NotLoaded entry outside a load still marks it Dirty, because the
				// NotLoaded test is checked before the value comparison, even though 0 is also the
				// field's default.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.DurationCount.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.DurationCount.State == LoadSpanState.NotLoaded || this.durationCount != newValue)
				{
					LoadSpan.DurationCount.SetState(LoadSpanState.Dirty);
				}
				this.durationCount = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DurationStart of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Duration Start", true, true, true, false, 3)]
		public virtual System.DateTime DurationStart
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.DurationStart.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.DurationStart.Load)
						{
							LogLazyLoad();
							loadSpan.DurationStart.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return durationStart;
			}
			set
			{
				VerifyIsEditable();
				// DateTime != compares ticks only, so a value that differs only in Kind, for
				// example Utc against Local with the same ticks, counts as equal and does not mark
				// the entry Dirty.
				DateTime newValue = value;
				if(IsLoading)
				{
					LoadSpan.DurationStart.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.DurationStart.State == LoadSpanState.NotLoaded || this.durationStart != newValue)
				{
					LoadSpan.DurationStart.SetState(LoadSpanState.Dirty);
				}
				this.durationStart = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DurationEnd of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Duration End", true, true, true, false, 4)]
		public virtual System.DateTime DurationEnd
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.DurationEnd.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.DurationEnd.Load)
						{
							LogLazyLoad();
							loadSpan.DurationEnd.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return durationEnd;
			}
			set
			{
				VerifyIsEditable();
				// Nothing here checks that DurationEnd comes after DurationStart; each date is
				// tracked and made Dirty on its own.
				DateTime newValue = value;
				if(IsLoading)
				{
					LoadSpan.DurationEnd.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.DurationEnd.State == LoadSpanState.NotLoaded || this.durationEnd != newValue)
				{
					LoadSpan.DurationEnd.SetState(LoadSpanState.Dirty);
				}
				this.durationEnd = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ContractID of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Contract ID", false, false, false, false, 12)]
		public virtual string ContractID
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ContractID.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ContractID.Load)
						{
							LogLazyLoad();
							loadSpan.ContractID.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return contractID;
			}
			set
			{
				VerifyIsEditable();
				// A ContractID made only of whitespace becomes an empty string, which is the same
				// as passing null.
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.ContractID.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.ContractID.State == LoadSpanState.NotLoaded || this.contractID != newValue)
				{
					LoadSpan.ContractID.SetState(LoadSpanState.Dirty);
				}
				this.contractID = newValue;
			}
		}

		/// <summary>
		/// Gets or sets Name of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Name", true, false, false, false, 1)]
		public virtual string Name
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.Name.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.Name.Load)
						{
							LogLazyLoad();
							loadSpan.Name.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return name;
			}
			set
			{
				VerifyIsEditable();
				// Example: setting null on an entity loaded with the name "Gold" stores an empty
				// string and marks the entry Dirty, since "" differs from "Gold".
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Name.State == LoadSpanState.NotLoaded || this.name != newValue)
				{
					LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}
				this.name = newValue;
			}
		}

		/// <summary>
		/// Gets or sets SundayStartTime of the ServiceContract.
		/// </summary>
		public virtual int SundayStartTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					// The start and end of each day have separate entries, so reading
					// SundayStartTime can call Fill even when SundayEndTime is already Loaded.
					if(LoadSpan.SundayStartTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.SundayStartTime.Load)
						{
							LogLazyLoad();
							loadSpan.SundayStartTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return sundayStartTime;
			}
			set
			{
				VerifyIsEditable();
				// Any int is accepted. This class does not define a unit or a range for the day
				// times.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.SundayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.SundayStartTime.State == LoadSpanState.NotLoaded || this.sundayStartTime != newValue)
				{
					LoadSpan.SundayStartTime.SetState(LoadSpanState.Dirty);
				}
				this.sundayStartTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets SundayEndTime of the ServiceContract.
		/// </summary>
		public virtual int SundayEndTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.SundayEndTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.SundayEndTime.Load)
						{
							LogLazyLoad();
							loadSpan.SundayEndTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return sundayEndTime;
			}
			set
			{
				VerifyIsEditable();
				// Setting the start and end of one day produces two separate Dirty entries;
				// nothing links the two values.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.SundayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.SundayEndTime.State == LoadSpanState.NotLoaded || this.sundayEndTime != newValue)
				{
					LoadSpan.SundayEndTime.SetState(LoadSpanState.Dirty);
				}
				this.sundayEndTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets MondayStartTime of the ServiceContract.
		/// </summary>
		public virtual int MondayStartTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.MondayStartTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.MondayStartTime.Load)
						{
							LogLazyLoad();
							loadSpan.MondayStartTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return mondayStartTime;
			}
			set
			{
				VerifyIsEditable();
				// As with every scalar setter, the dirty check compares only this field with its
				// own previous value.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.MondayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.MondayStartTime.State == LoadSpanState.NotLoaded || this.mondayStartTime != newValue)
				{
					LoadSpan.MondayStartTime.SetState(LoadSpanState.Dirty);
				}
				this.mondayStartTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets MondayEndTime of the ServiceContract.
		/// </summary>
		public virtual int MondayEndTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.MondayEndTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.MondayEndTime.Load)
						{
							LogLazyLoad();
							loadSpan.MondayEndTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return mondayEndTime;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.MondayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.MondayEndTime.State == LoadSpanState.NotLoaded || this.mondayEndTime != newValue)
				{
					LoadSpan.MondayEndTime.SetState(LoadSpanState.Dirty);
				}
				this.mondayEndTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets TuesdayStartTime of the ServiceContract.
		/// </summary>
		public virtual int TuesdayStartTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.TuesdayStartTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.TuesdayStartTime.Load)
						{
							LogLazyLoad();
							loadSpan.TuesdayStartTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return tuesdayStartTime;
			}
			set
			{
				VerifyIsEditable();
				// Writing during a load marks this entry Loaded, even when the value being written
				// is 0.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.TuesdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.TuesdayStartTime.State == LoadSpanState.NotLoaded || this.tuesdayStartTime != newValue)
				{
					LoadSpan.TuesdayStartTime.SetState(LoadSpanState.Dirty);
				}
				this.tuesdayStartTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets TuesdayEndTime of the ServiceContract.
		/// </summary>
		public virtual int TuesdayEndTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.TuesdayEndTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.TuesdayEndTime.Load)
						{
							LogLazyLoad();
							loadSpan.TuesdayEndTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return tuesdayEndTime;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.TuesdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.TuesdayEndTime.State == LoadSpanState.NotLoaded || this.tuesdayEndTime != newValue)
				{
					LoadSpan.TuesdayEndTime.SetState(LoadSpanState.Dirty);
				}
				this.tuesdayEndTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets WednesdayStartTime of the ServiceContract.
		/// </summary>
		public virtual int WednesdayStartTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.WednesdayStartTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.WednesdayStartTime.Load)
						{
							LogLazyLoad();
							loadSpan.WednesdayStartTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return wednesdayStartTime;
			}
			set
			{
				VerifyIsEditable();
				// Outside a load, writing the value the field already holds to a Loaded entry
				// changes nothing but the assignment itself.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.WednesdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.WednesdayStartTime.State == LoadSpanState.NotLoaded || this.wednesdayStartTime != newValue)
				{
					LoadSpan.WednesdayStartTime.SetState(LoadSpanState.Dirty);
				}
				this.wednesdayStartTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets WednesdayEndTime of the ServiceContract.
		/// </summary>
		public virtual int WednesdayEndTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.WednesdayEndTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.WednesdayEndTime.Load)
						{
							LogLazyLoad();
							loadSpan.WednesdayEndTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return wednesdayEndTime;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.WednesdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.WednesdayEndTime.State == LoadSpanState.NotLoaded || this.wednesdayEndTime != newValue)
				{
					LoadSpan.WednesdayEndTime.SetState(LoadSpanState.Dirty);
				}
				this.wednesdayEndTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ThursdayStartTime of the ServiceContract.
		/// </summary>
		public virtual int ThursdayStartTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ThursdayStartTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ThursdayStartTime.Load)
						{
							LogLazyLoad();
							loadSpan.ThursdayStartTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return thursdayStartTime;
			}
			set
			{
				VerifyIsEditable();
				// Uses the same editability check and dirty rule as the other day times.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.ThursdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.ThursdayStartTime.State == LoadSpanState.NotLoaded || this.thursdayStartTime != newValue)
				{
					LoadSpan.ThursdayStartTime.SetState(LoadSpanState.Dirty);
				}
				this.thursdayStartTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ThursdayEndTime of the ServiceContract.
		/// </summary>
		public virtual int ThursdayEndTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ThursdayEndTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ThursdayEndTime.Load)
						{
							LogLazyLoad();
							loadSpan.ThursdayEndTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return thursdayEndTime;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.ThursdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.ThursdayEndTime.State == LoadSpanState.NotLoaded || this.thursdayEndTime != newValue)
				{
					LoadSpan.ThursdayEndTime.SetState(LoadSpanState.Dirty);
				}
				this.thursdayEndTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets FridayStartTime of the ServiceContract.
		/// </summary>
		public virtual int FridayStartTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.FridayStartTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.FridayStartTime.Load)
						{
							LogLazyLoad();
							loadSpan.FridayStartTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return fridayStartTime;
			}
			set
			{
				VerifyIsEditable();
				// Friday's pair follows the same rule: each entry goes Dirty on its own.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.FridayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.FridayStartTime.State == LoadSpanState.NotLoaded || this.fridayStartTime != newValue)
				{
					LoadSpan.FridayStartTime.SetState(LoadSpanState.Dirty);
				}
				this.fridayStartTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets FridayEndTime of the ServiceContract.
		/// </summary>
		public virtual int FridayEndTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.FridayEndTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.FridayEndTime.Load)
						{
							LogLazyLoad();
							loadSpan.FridayEndTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return fridayEndTime;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.FridayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.FridayEndTime.State == LoadSpanState.NotLoaded || this.fridayEndTime != newValue)
				{
					LoadSpan.FridayEndTime.SetState(LoadSpanState.Dirty);
				}
				this.fridayEndTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets SaturdayStartTime of the ServiceContract.
		/// </summary>
		public virtual int SaturdayStartTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.SaturdayStartTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.SaturdayStartTime.Load)
						{
							LogLazyLoad();
							loadSpan.SaturdayStartTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return saturdayStartTime;
			}
			set
			{
				VerifyIsEditable();
				// Saturday's values are stored without any check against DaysOpen.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.SaturdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.SaturdayStartTime.State == LoadSpanState.NotLoaded || this.saturdayStartTime != newValue)
				{
					LoadSpan.SaturdayStartTime.SetState(LoadSpanState.Dirty);
				}
				this.saturdayStartTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets SaturdayEndTime of the ServiceContract.
		/// </summary>
		public virtual int SaturdayEndTime
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.SaturdayEndTime.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.SaturdayEndTime.Load)
						{
							LogLazyLoad();
							loadSpan.SaturdayEndTime.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return saturdayEndTime;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.SaturdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.SaturdayEndTime.State == LoadSpanState.NotLoaded || this.saturdayEndTime != newValue)
				{
					LoadSpan.SaturdayEndTime.SetState(LoadSpanState.Dirty);
				}
				this.saturdayEndTime = newValue;
			}
		}

		/// <summary>
		/// Gets or sets CreatedDate of the ServiceContract.
		/// </summary>
		public virtual System.DateTime CreatedDate
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.CreatedDate.Load)
						{
							LogLazyLoad();
							loadSpan.CreatedDate.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return createdDate;
			}
			set
			{
				VerifyIsEditable();
				// CreatedDate goes through the same editability check and dirty tracking as any
				// other field, and nothing in this class sets it automatically.
				DateTime newValue = value;
				if(IsLoading)
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || this.createdDate != newValue)
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				this.createdDate = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ModifiedDate of the ServiceContract.
		/// </summary>
		public virtual System.DateTime ModifiedDate
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ModifiedDate.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ModifiedDate.Load)
						{
							LogLazyLoad();
							loadSpan.ModifiedDate.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return modifiedDate;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;
				if(IsLoading)
				{
					LoadSpan.ModifiedDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Unlike most setters, any write outside a load marks ModifiedDate Dirty. This
					// happens even when the new value equals the current one and the entry is
					// already Loaded, so assigning the same timestamp still flags it.
					LoadSpan.ModifiedDate.SetState(LoadSpanState.Dirty);
				}
				this.modifiedDate = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ExpiredDate of the ServiceContract.
		/// </summary>
		public virtual System.DateTime ExpiredDate
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ExpiredDate.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ExpiredDate.Load)
						{
							LogLazyLoad();
							loadSpan.ExpiredDate.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return expiredDate;
			}
			set
			{
				VerifyIsEditable();
				// Compared by ticks like the other dates. DateTime.MinValue can be assigned, and
				// it marks the entry Dirty only if it differs from the current value or the entry
				// was NotLoaded.
				DateTime newValue = value;
				if(IsLoading)
				{
					LoadSpan.ExpiredDate.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.ExpiredDate.State == LoadSpanState.NotLoaded || this.expiredDate != newValue)
				{
					LoadSpan.ExpiredDate.SetState(LoadSpanState.Dirty);
				}
				this.expiredDate = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ReminderValueOne of the ServiceContract.
		/// </summary>
		public virtual int ReminderValueOne
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ReminderValueOne.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ReminderValueOne.Load)
						{
							LogLazyLoad();
							loadSpan.ReminderValueOne.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return reminderValueOne;
			}
			set
			{
				VerifyIsEditable();
				// ReminderValueOne and ReminderValueTwo are separate ints, and nothing here checks
				// their order or range relative to each other.
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.ReminderValueOne.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.ReminderValueOne.State == LoadSpanState.NotLoaded || this.reminderValueOne != newValue)
				{
					LoadSpan.ReminderValueOne.SetState(LoadSpanState.Dirty);
				}
				this.reminderValueOne = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ReminderValueTwo of the ServiceContract.
		/// </summary>
		public virtual int ReminderValueTwo
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ReminderValueTwo.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ReminderValueTwo.Load)
						{
							LogLazyLoad();
							loadSpan.ReminderValueTwo.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return reminderValueTwo;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.ReminderValueTwo.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.ReminderValueTwo.State == LoadSpanState.NotLoaded || this.reminderValueTwo != newValue)
				{
					LoadSpan.ReminderValueTwo.SetState(LoadSpanState.Dirty);
				}
				this.reminderValueTwo = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ReminderOneSent of the ServiceContract.
		/// </summary>
		public virtual bool ReminderOneSent
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ReminderOneSent.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ReminderOneSent.Load)
						{
							LogLazyLoad();
							loadSpan.ReminderOneSent.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return reminderOneSent;
			}
			set
			{
				VerifyIsEditable();
				// The sent flags are ordinary booleans here; nothing in this class clears them
				// when the reminder values or dates change.
				bool newValue = value;
				if(IsLoading)
				{
					LoadSpan.ReminderOneSent.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.ReminderOneSent.State == LoadSpanState.NotLoaded || this.reminderOneSent != newValue)
				{
					LoadSpan.ReminderOneSent.SetState(LoadSpanState.Dirty);
				}
				this.reminderOneSent = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ReminderTwoSent of the ServiceContract.
		/// </summary>
		public virtual bool ReminderTwoSent
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ReminderTwoSent.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ReminderTwoSent.Load)
						{
							LogLazyLoad();
							loadSpan.ReminderTwoSent.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return reminderTwoSent;
			}
			set
			{
				VerifyIsEditable();
				// Same rule as ReminderOneSent: it is Dirty only on a change or when the entry was
				// never loaded.
				bool newValue = value;
				if(IsLoading)
				{
					LoadSpan.ReminderTwoSent.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.ReminderTwoSent.State == LoadSpanState.NotLoaded || this.reminderTwoSent != newValue)
				{
					LoadSpan.ReminderTwoSent.SetState(LoadSpanState.Dirty);
				}
				this.reminderTwoSent = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DaysOpen of the ServiceContract.
		/// </summary>
		public virtual WeekDays DaysOpen
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.DaysOpen.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.DaysOpen.Load)
						{
							LogLazyLoad();
							loadSpan.DaysOpen.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return daysOpen;
			}
			set
			{
				VerifyIsEditable();
				// Any value of the WeekDays type is stored, including numeric values with no named
				// member, because no validity check is made. The comparison is on the underlying
				// number.
				WeekDays newValue = value;
				if(IsLoading)
				{
					LoadSpan.DaysOpen.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.DaysOpen.State == LoadSpanState.NotLoaded || this.daysOpen != newValue)
				{
					LoadSpan.DaysOpen.SetState(LoadSpanState.Dirty);
				}
				this.daysOpen = newValue;
			}
		}

		/// <summary>
		/// Gets or sets ContractType of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Contract Type", true, false, 6)]
		public virtual ServiceContractType ContractType
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ContractType.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ContractType.Load)
						{
							LogLazyLoad();
							loadSpan.ContractType.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				// A new instance returns the initial -1 value, since IsNew skips Fill.
				return contractType;
			}
			set
			{
				VerifyIsEditable();
				ServiceContractType newValue = value;
				if(IsLoading)
				{
					LoadSpan.ContractType.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.ContractType.State == LoadSpanState.NotLoaded || this.contractType != newValue)
				{
					LoadSpan.ContractType.SetState(LoadSpanState.Dirty);
				}
				this.contractType = newValue;
			}
		}

		/// <summary>
		/// Gets or sets WhoToNotifyOnInitialSave of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Who to Notify on Initial Save", false, false, 8)]
		public virtual IncidentNotificationRecipient WhoToNotifyOnInitialSave
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.WhoToNotifyOnInitialSave.Load)
						{
							LogLazyLoad();
							loadSpan.WhoToNotifyOnInitialSave.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return whoToNotifyOnInitialSave;
			}
			set
			{
				VerifyIsEditable();
				// Each of the five notification properties has its own entry, so changing one
				// marks only that entry Dirty.
				IncidentNotificationRecipient newValue = value;
				if(IsLoading)
				{
					LoadSpan.WhoToNotifyOnInitialSave.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpanState.NotLoaded || this.whoToNotifyOnInitialSave != newValue)
				{
					LoadSpan.WhoToNotifyOnInitialSave.SetState(LoadSpanState.Dirty);
				}
				this.whoToNotifyOnInitialSave = newValue;
			}
		}

		/// <summary>
		/// Gets or sets WhoToNotifyOnDurationChange of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Who to Notify on Duration Change", false, false, 9)]
		public virtual IncidentNotificationRecipient WhoToNotifyOnDurationChange
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.WhoToNotifyOnDurationChange.Load)
						{
							LogLazyLoad();
							loadSpan.WhoToNotifyOnDurationChange.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return whoToNotifyOnDurationChange;
			}
			set
			{
				VerifyIsEditable();
				// Compared as enum values; writing the current value to a Loaded entry leaves it
				// Loaded.
				IncidentNotificationRecipient newValue = value;
				if(IsLoading)
				{
					LoadSpan.WhoToNotifyOnDurationChange.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpanState.NotLoaded || this.whoToNotifyOnDurationChange != newValue)
				{
					LoadSpan.WhoToNotifyOnDurationChange.SetState(LoadSpanState.Dirty);
				}
				this.whoToNotifyOnDurationChange = newValue;
			}
		}

		/// <summary>
		/// Gets or sets WhoToNotifyOnContractDecremented of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Who to Notify on Contract Decremented", false, false, 10)]
		public virtual IncidentNotificationRecipient WhoToNotifyOnContractDecremented
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.WhoToNotifyOnContractDecremented.Load)
						{
							LogLazyLoad();
							loadSpan.WhoToNotifyOnContractDecremented.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return whoToNotifyOnContractDecremented;
			}
			set
			{
				VerifyIsEditable();
				IncidentNotificationRecipient newValue = value;
				if(IsLoading)
				{
					LoadSpan.WhoToNotifyOnContractDecremented.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpanState.NotLoaded || this.whoToNotifyOnContractDecremented != newValue)
				{
					LoadSpan.WhoToNotifyOnContractDecremented.SetState(LoadSpanState.Dirty);
				}
				this.whoToNotifyOnContractDecremented = newValue;
			}
		}

		/// <summary>
		/// Gets or sets WhoToNotifyOnStatusChange of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Who to Notify on Status Change", false, false, 11)]
		public virtual IncidentNotificationRecipient WhoToNotifyOnStatusChange
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.WhoToNotifyOnStatusChange.Load)
						{
							LogLazyLoad();
							loadSpan.WhoToNotifyOnStatusChange.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return whoToNotifyOnStatusChange;
			}
			set
			{
				VerifyIsEditable();
				IncidentNotificationRecipient newValue = value;
				if(IsLoading)
				{
					LoadSpan.WhoToNotifyOnStatusChange.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpanState.NotLoaded || this.whoToNotifyOnStatusChange != newValue)
				{
					LoadSpan.WhoToNotifyOnStatusChange.SetState(LoadSpanState.Dirty);
				}
				this.whoToNotifyOnStatusChange = newValue;
			}
		}

		/// <summary>
		/// Gets or sets WhoToNotifyOnAutomatedReminder of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Who to Notify on Expiration Reminder", false, false, 25)]
		public virtual IncidentNotificationRecipient WhoToNotifyOnAutomatedReminder
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.WhoToNotifyOnAutomatedReminder.Load)
						{
							LogLazyLoad();
							loadSpan.WhoToNotifyOnAutomatedReminder.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return whoToNotifyOnAutomatedReminder;
			}
			set
			{
				VerifyIsEditable();
				IncidentNotificationRecipient newValue = value;
				if(IsLoading)
				{
					LoadSpan.WhoToNotifyOnAutomatedReminder.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpanState.NotLoaded || this.whoToNotifyOnAutomatedReminder != newValue)
				{
					LoadSpan.WhoToNotifyOnAutomatedReminder.SetState(LoadSpanState.Dirty);
				}
				this.whoToNotifyOnAutomatedReminder = newValue;
			}
		}

		/// <summary>
		/// Gets or sets DurationCountType of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Duration Count Type", true, false, 23)]
		public virtual DurationCountType DurationCountType
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.DurationCountType.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.DurationCountType.Load)
						{
							LogLazyLoad();
							loadSpan.DurationCountType.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				return durationCountType;
			}
			set
			{
				VerifyIsEditable();
				// Same dirty rule as the other enums. The 0 initial value is returned as-is for a
				// new instance.
				DurationCountType newValue = value;
				if(IsLoading)
				{
					LoadSpan.DurationCountType.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.DurationCountType.State == LoadSpanState.NotLoaded || this.durationCountType != newValue)
				{
					LoadSpan.DurationCountType.SetState(LoadSpanState.Dirty);
				}
				this.durationCountType = newValue;
			}
		}

		/// <summary>
		/// Gets or sets Status of the ServiceContract.
		/// </summary>
		[Fenvolia.cSupport.Services.AuditableAttribute("Status", true, false, 7)]
		public virtual ServiceContractStatus Status
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.Status.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.Status.Load)
						{
							LogLazyLoad();
							// Uses the LoadSpan property where the scalar getters use the field.
							// Both reach the same object once the property has made sure the field
							// is not null.
							LoadSpan.Status.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				// Never returns null: an empty ServiceContractStatus is created whenever the field
				// is null, including for a new instance and after a Fill that left the field
				// unset.
				if (status == null)
				{
					status = new ServiceContractStatus();
					// The placeholder's own span is merged into this contract's Status sub-span.
					// The child is then pointed at that sub-span, so from then on the contract and
					// the child share one span object.
					LoadSpan.Status.Merge( status.LoadSpan );
					status.SetLoadSpan(LoadSpan.Status);
					// The placeholder is made read-only, so setters on the child run
					// VerifyIsEditable against a read-only entity.
					status.SetReadOnly();
				}
				return status;
			}
			set
			{
				VerifyIsEditable();
				// Null is accepted and stored, and the next read replaces it with a new read-only
				// placeholder.
				ServiceContractStatus newValue = value;
				if(IsLoading)
				{
					LoadSpan.Status.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Status.State == LoadSpanState.NotLoaded || this.status != newValue)
				{
					LoadSpan.Status.SetState(LoadSpanState.Dirty);
				}
				this.status = newValue;

				// A non-null child whose span is not yet this contract's sub-span has its span
				// merged in and is then repointed, so object.ReferenceEquals holds afterwards. A
				// child that already shares the sub-span skips the merge.
				if (status != null)
				{
					if(!object.ReferenceEquals( status.LoadSpan, LoadSpan.Status))
					{
						LoadSpan.Status.Merge( status.LoadSpan );
						status.SetLoadSpan(LoadSpan.Status);
					}
					// Every assigned child is made read-only, including the caller's own object,
					// since it is stored by reference and not copied.
					status.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets Author of the ServiceContract.
		/// </summary>
		public virtual SupportRepresentative Author
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.Author.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.Author.Load)
						{
							LogLazyLoad();
							LoadSpan.Author.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				// Same placeholder rule as Status: an empty SupportRepresentative is created,
				// bound to the Author sub-span and made read-only.
				if (author == null)
				{
					author = new SupportRepresentative();
					LoadSpan.Author.Merge( author.LoadSpan );
					author.SetLoadSpan(LoadSpan.Author);
					author.SetReadOnly();
				}
				return author;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if(IsLoading)
				{
					LoadSpan.Author.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Author.State == LoadSpanState.NotLoaded || this.author != newValue)
				{
					LoadSpan.Author.SetState(LoadSpanState.Dirty);
				}
				this.author = newValue;

				if (author != null)
				{
					// The merge runs only when the spans differ, so assigning the same bound
					// representative again does not merge the span into itself.
					if(!object.ReferenceEquals( author.LoadSpan, LoadSpan.Author))
					{
						LoadSpan.Author.Merge( author.LoadSpan );
						author.SetLoadSpan(LoadSpan.Author);
					}
					author.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets ModifiedBy of the ServiceContract.
		/// </summary>
		public virtual SupportRepresentative ModifiedBy
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.ModifiedBy.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.ModifiedBy.Load)
						{
							LogLazyLoad();
							LoadSpan.ModifiedBy.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				// An empty ModifiedBy placeholder is created on demand, bound to its sub-span and
				// made read-only.
				if (modifiedBy == null)
				{
					modifiedBy = new SupportRepresentative();
					LoadSpan.ModifiedBy.Merge( modifiedBy.LoadSpan );
					modifiedBy.SetLoadSpan(LoadSpan.ModifiedBy);
					modifiedBy.SetReadOnly();
				}
				return modifiedBy;
			}
			set
			{
				VerifyIsEditable();
				SupportRepresentative newValue = value;
				if(IsLoading)
				{
					LoadSpan.ModifiedBy.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Like ModifiedDate, any write outside a load marks ModifiedBy Dirty without
					// comparing it with the current reference, so even a null write on a null
					// field is flagged.
					LoadSpan.ModifiedBy.SetState(LoadSpanState.Dirty);
				}
				this.modifiedBy = newValue;

				if (modifiedBy != null)
				{
					if(!object.ReferenceEquals( modifiedBy.LoadSpan, LoadSpan.ModifiedBy))
					{
						LoadSpan.ModifiedBy.Merge( modifiedBy.LoadSpan );
						modifiedBy.SetLoadSpan(LoadSpan.ModifiedBy);
					}
					modifiedBy.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Gets or sets Template of the ServiceContract.
		/// </summary>
		public virtual ServiceContractTemplate Template
		{
			get
			{
				if(!IsLoading && !IsNew)
				{
					if(LoadSpan.Template.State == LoadSpanState.NotLoaded)
					{
						if(!LoadSpan.Template.Load)
						{
							LogLazyLoad();
							LoadSpan.Template.Load = true;
						}
						Fenvolia.cSupport.Services.ServiceContractService.Fill((ServiceContract) this);
					}
				}
				// Returns an empty read-only ServiceContractTemplate instead of null, bound to the
				// Template sub-span.
				if (template == null)
				{
					template = new ServiceContractTemplate();
					LoadSpan.Template.Merge( template.LoadSpan );
					template.SetLoadSpan(LoadSpan.Template);
					template.SetReadOnly();
				}
				return template;
			}
			set
			{
				VerifyIsEditable();
				ServiceContractTemplate newValue = value;
				if(IsLoading)
				{
					LoadSpan.Template.SetState(LoadSpanState.Loaded);
				}
				else if(LoadSpan.Template.State == LoadSpanState.NotLoaded || this.template != newValue)
				{
					LoadSpan.Template.SetState(LoadSpanState.Dirty);
				}
				this.template = newValue;

				if (template != null)
				{
					// The merge and repoint happen before SetReadOnly, so the child is bound to
					// this contract's sub-span before it is locked.
					if(!object.ReferenceEquals( template.LoadSpan, LoadSpan.Template))
					{
						LoadSpan.Template.Merge( template.LoadSpan );
						template.SetLoadSpan(LoadSpan.Template);
					}
					template.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Replaces the span outright with the caller's object, unlike the constructor, which
		/// builds a new one. This lets an owning entity make this contract record its state in the
		/// owner's sub-span, just as this class does for its own children.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				// Rejecting null here means SetLoadSpan can never leave the field empty.
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Marks this object as read-only.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base call runs first. Then each child that is not null is made read-only. A
			// child still null is not created here, but the getters make any placeholder they
			// create read-only themselves.
			base.SetReadOnly();

			if (status != null)
			{
				status.SetReadOnly();
			}

			if (author != null)
			{
				author.SetReadOnly();
			}

			if (modifiedBy != null)
			{
				modifiedBy.SetReadOnly();
			}

			if (template != null)
			{
				template.SetReadOnly();
			}
		}
	}
}
