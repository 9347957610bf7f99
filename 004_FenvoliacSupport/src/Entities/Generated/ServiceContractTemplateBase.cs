/*
 * Abstract base entity for a service contract template that keeps its persisted values in fields
 * and tracks each value's state in a shared ServiceContractTemplateLoadSpan. For an existing
 * entity that is not loading, a getter whose span entry is Exclude logs the first lazy load of
 * that entry, sets its Load flag and asks ServiceContractTemplateService.Fill to fill the whole
 * object before returning the field. Setters first call VerifyIsEditable. They mark the entry
 * Loaded while loading, and otherwise mark it Dirty when the stored value is unknown or different.
 * The nested Status object is made to use this template's Status span entry and is kept read-only,
 * including when SetReadOnly cascades from the template.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Subclasses can read the protected fields directly, which skips lazy loading, while public
	/// access goes through the virtual properties. Each getter casts this to
	/// ServiceContractTemplate before calling Fill, so an instance of any other runtime type would
	/// throw InvalidCastException on its first lazy read.
	/// </summary>
	public abstract class ServiceContractTemplateBase : EntityBase
	{
		/// <summary>
		/// Starts empty rather than null, like name; the Comments setter also never stores null, so
		/// callers can rely on a non-null string.
		/// </summary>
		protected string comments = string.Empty;
		/// <summary>
		/// False by default; on a persisted entity whose entry is still Exclude, this raw field may
		/// not match the stored record until Fill has run.
		/// </summary>
		protected bool enableAutomatedReminder;
		/// <summary>
		/// This and the other int fields start at 0. A 0 read from the raw field may therefore mean
		/// "not loaded yet" rather than a stored zero.
		/// </summary>
		protected int durationCount;
		protected int durationStartInterval;
		protected int durationEndInterval;
		/// <summary>
		/// Same empty default as comments; the Name setter trims input and maps null to empty, so
		/// this never holds null through the property.
		/// </summary>
		protected string name = string.Empty;
		protected bool availableToReps;
		protected int reminderValueOne;
		protected int reminderValueTwo;
		/// <summary>
		/// Seven start/end pairs, one per weekday. Each pair has its own property and span entry,
		/// so the day times can be loaded and marked Dirty one at a time.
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
		/// <summary>
		/// Explicit enum defaults: None for days open and for each recipient setting, Null for the
		/// contract type and Hours for the duration count type. A new entity reports these until
		/// they are set.
		/// </summary>
		protected WeekDays daysOpen = WeekDays.None;
		protected ServiceContractType contractType = ServiceContractType.Null;
		/// <summary>
		/// Has no initializer, so it stays null until it is set or until the Status getter creates
		/// a default read-only instance.
		/// </summary>
		protected ServiceContractStatus status;
		protected DurationCountType durationCountType = DurationCountType.Hours;
		protected IncidentNotificationRecipient whoToNotifyOnInitialSave = IncidentNotificationRecipient.None;
		protected IncidentNotificationRecipient whoToNotifyOnDurationChange = IncidentNotificationRecipient.None;
		protected IncidentNotificationRecipient whoToNotifyOnContractDecremented = IncidentNotificationRecipient.None;
		protected IncidentNotificationRecipient whoToNotifyOnStatusChange = IncidentNotificationRecipient.None;
		protected IncidentNotificationRecipient whoToNotifyOnAutomatedReminder = IncidentNotificationRecipient.None;
		/// <summary>
		/// Null here, but every constructor path assigns a span before any property can be used.
		/// The span holds one entry per property, each with a State and a Load flag.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.ServiceContractTemplateLoadSpan loadSpan = null;

		#region Constructors

		/// <summary>
		/// Chains to identifier 0 and then to the null-span constructor, so it ends up with a fresh
		/// span built with false.
		/// </summary>
		public ServiceContractTemplateBase()
			: this(0)
		{ }

		/// <summary>
		/// Passing null lets the main constructor build the default span; only the identifier
		/// reaches EntityBase.
		/// </summary>
		public ServiceContractTemplateBase(int identifier)
			: this(identifier, null)
		{ }

		/// <summary>
		/// base(identifier) runs before the span is chosen, so EntityBase setup cannot see this
		/// class's span.
		/// </summary>
		public ServiceContractTemplateBase(int identifier,  Fenvolia.cSupport.Entities.LoadSpans.ServiceContractTemplateLoadSpan serviceContractTemplateLoadSpan)
			: base(identifier)
		{
			// A null argument means no load plan was supplied, and the code falls back to a new
			// span constructed with false, the same fallback the LoadSpan property uses.
			if (serviceContractTemplateLoadSpan == null) {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceContractTemplateLoadSpan(false);
			} else {
				// A new span object is built from the supplied one instead of keeping the caller's
				// reference. SetLoadSpan, by contrast, stores the given instance as it is.
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceContractTemplateLoadSpan(serviceContractTemplateLoadSpan);
			}
		}

		#endregion Constructors

		#region LoadSpan

		/// <summary>
		/// Every property reaches entries through this accessor, so a null field is rebuilt on
		/// demand rather than causing a NullReferenceException.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.ServiceContractTemplateLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null) {
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ServiceContractTemplateLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		#endregion LoadSpan

		#region EnableAutomatedReminder

		public virtual bool EnableAutomatedReminder
		{
			get
			{
				// Lazy loading applies only to a persisted entity (not IsNew) that is not loading,
				// and only while this entry is Exclude. New entities have nothing to fetch, and
				// reads made while loading would otherwise start a nested fetch while setters are
				// marking entries Loaded.
				if (!IsLoading && !IsNew && this.LoadSpan.EnableAutomatedReminder.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					// The Load flag limits logging and flag-setting to the first lazy read of this
					// entry. Fill itself runs again on every read for as long as the state remains
					// Exclude.
					if (!this.LoadSpan.EnableAutomatedReminder.Load)
					{
						this.LogLazyLoad();
						// Writes through the field rather than the property. This works because
						// the condition above already read LoadSpan, which leaves the field
						// non-null.
						this.loadSpan.EnableAutomatedReminder.Load = true;
					}
					// Fill receives the whole entity, not just this value. The return below reads
					// the field after Fill returns, so the result is whatever Fill assigned.
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.enableAutomatedReminder;
			}

			set
			{
				// Runs before anything changes, so if it throws, both the field and the span entry
				// are left as they were.
				this.VerifyIsEditable();
				bool newValue = value;
				// While loading, an incoming value counts as the persisted one: the entry becomes
				// Loaded, never Dirty, even if it differs from the field.
				if (this.IsLoading)
				{
					this.LoadSpan.EnableAutomatedReminder.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EnableAutomatedReminder.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.enableAutomatedReminder != newValue)
				{
					// Outside loading, Exclude forces Dirty because the stored value is unknown,
					// so even false to false counts as a change. Example: entry Loaded, field
					// true; setting true leaves the state alone, setting false makes it Dirty.
					this.LoadSpan.EnableAutomatedReminder.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				// Assigned in every branch after the state update, so the field always ends up
				// holding the last value written.
				this.enableAutomatedReminder = newValue;
			}
		}

		#endregion EnableAutomatedReminder

		#region Comments

		public virtual string Comments
		{
			get
			{
				// Same guard as the other getters: for a new entity this just returns the field,
				// which starts empty.
				if (!IsLoading && !IsNew && this.LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.Comments.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Comments.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.comments;
			}

			set
			{
				this.VerifyIsEditable();
				// Null becomes empty and anything else is trimmed, so "  call back " is stored as
				// "call back". The comparison below uses this normalised value, so setting "x "
				// when "x" is stored does not mark Dirty.
				string newValue = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					// Values assigned while loading are normalised in the same way before being
					// stored.
					this.LoadSpan.Comments.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Comments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.comments != newValue)
				{
					// String != compares contents with ordinal comparison, so only a real text
					// change after trimming, or an Exclude entry, marks Dirty.
					this.LoadSpan.Comments.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.comments = newValue;
			}
		}

		#endregion Comments

		#region DurationCount

		/// <summary>
		/// Has no range check; negative values and int.MinValue are stored and compared exactly as
		/// given.
		/// </summary>
		public virtual int DurationCount
		{
			get
			{
				// Reading this on a persisted entity can fetch every field through Fill, not only
				// the count.
				if (!IsLoading && !IsNew && this.LoadSpan.DurationCount.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.DurationCount.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DurationCount.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.durationCount;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DurationCount.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DurationCount.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.durationCount != newValue)
				{
					// Example: field 5 and entry Loaded; setting 5 keeps Loaded, setting 6 marks
					// Dirty; with the entry Exclude, setting 5 also marks Dirty.
					this.LoadSpan.DurationCount.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.durationCount = newValue;
			}
		}

		#endregion DurationCount

		#region DurationStartInterval

		/// <summary>
		/// Start and end intervals are separate properties with separate entries; nothing here
		/// checks how they relate to each other or to DurationCount.
		/// </summary>
		public virtual int DurationStartInterval
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.DurationStartInterval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.DurationStartInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DurationStartInterval.Load = true;
					}
					// The same shared Fill call is used here, so a read can also refresh fields
					// whose entries are already Loaded.
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.durationStartInterval;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DurationStartInterval.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DurationStartInterval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.durationStartInterval != newValue)
				{
					this.LoadSpan.DurationStartInterval.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.durationStartInterval = newValue;
			}
		}

		#endregion DurationStartInterval

		#region DurationEndInterval

		/// <summary>
		/// Independent of DurationStartInterval; setting one never changes the other's state.
		/// </summary>
		public virtual int DurationEndInterval
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.DurationEndInterval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.DurationEndInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DurationEndInterval.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.durationEndInterval;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DurationEndInterval.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DurationEndInterval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.durationEndInterval != newValue)
				{
					this.LoadSpan.DurationEndInterval.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.durationEndInterval = newValue;
			}
		}

		#endregion DurationEndInterval

		#region Name

		/// <summary>
		/// Uses the same normalisation as Comments, with its own span entry.
		/// </summary>
		public virtual string Name
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.Name.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Name.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.name;
			}

			set
			{
				this.VerifyIsEditable();
				// Whitespace-only input such as "   " trims to empty, the same result as null, so
				// a blank name and a missing name are stored identically.
				string newValue = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.name != newValue)
				{
					// Renaming "Gold" to " Gold " is not a change once trimmed and leaves the
					// state untouched.
					this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.name = newValue;
			}
		}

		#endregion Name

		#region AvailableToReps

		/// <summary>
		/// Boolean flag with the standard lazy-load and dirty-tracking behaviour and no extra
		/// rules.
		/// </summary>
		public virtual bool AvailableToReps
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.AvailableToReps.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.AvailableToReps.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AvailableToReps.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.availableToReps;
			}

			set
			{
				this.VerifyIsEditable();
				// A bool has only two values, so once loaded only a real flip marks Dirty.
				bool newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AvailableToReps.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AvailableToReps.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.availableToReps != newValue)
				{
					this.LoadSpan.AvailableToReps.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.availableToReps = newValue;
			}
		}

		#endregion AvailableToReps

		#region ReminderValueOne

		/// <summary>
		/// The two reminder values are independent ints; neither setter checks them against
		/// EnableAutomatedReminder or against each other.
		/// </summary>
		public virtual int ReminderValueOne
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.ReminderValueOne.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.ReminderValueOne.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReminderValueOne.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.reminderValueOne;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ReminderValueOne.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ReminderValueOne.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.reminderValueOne != newValue)
				{
					this.LoadSpan.ReminderValueOne.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.reminderValueOne = newValue;
			}
		}

		#endregion ReminderValueOne

		#region ReminderValueTwo

		/// <summary>
		/// Tracked separately from ReminderValueOne, so changing one leaves the other's state as
		/// Loaded.
		/// </summary>
		public virtual int ReminderValueTwo
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.ReminderValueTwo.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.ReminderValueTwo.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReminderValueTwo.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.reminderValueTwo;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ReminderValueTwo.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ReminderValueTwo.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.reminderValueTwo != newValue)
				{
					this.LoadSpan.ReminderValueTwo.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.reminderValueTwo = newValue;
			}
		}

		#endregion ReminderValueTwo

		#region SundayStartTime

		/// <summary>
		/// The day-time properties accept any int and do not consult DaysOpen, so a time can be set
		/// for a day that is not flagged open.
		/// </summary>
		public virtual int SundayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.SundayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.SundayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SundayStartTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.sundayStartTime;
			}

			set
			{
				this.VerifyIsEditable();
				// No check that the end time follows the start time; the pair is compared and
				// stored one value at a time.
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SundayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SundayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.sundayStartTime != newValue)
				{
					this.LoadSpan.SundayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.sundayStartTime = newValue;
			}
		}

		#endregion SundayStartTime

		#region SundayEndTime

		/// <summary>
		/// Even if the start time is already loaded, an Exclude entry here still causes its own
		/// Fill on read.
		/// </summary>
		public virtual int SundayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.SundayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.SundayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SundayEndTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.sundayEndTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SundayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SundayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.sundayEndTime != newValue)
				{
					this.LoadSpan.SundayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.sundayEndTime = newValue;
			}
		}

		#endregion SundayEndTime

		#region MondayStartTime

		/// <summary>
		/// Monday's pair follows the same per-entry rules; marking one day Dirty does not affect
		/// any other day.
		/// </summary>
		public virtual int MondayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.MondayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.MondayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MondayStartTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.mondayStartTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MondayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MondayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.mondayStartTime != newValue)
				{
					this.LoadSpan.MondayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.mondayStartTime = newValue;
			}
		}

		#endregion MondayStartTime

		#region MondayEndTime

		public virtual int MondayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.MondayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.MondayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MondayEndTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.mondayEndTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MondayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MondayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.mondayEndTime != newValue)
				{
					this.LoadSpan.MondayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.mondayEndTime = newValue;
			}
		}

		#endregion MondayEndTime

		#region TuesdayStartTime

		/// <summary>
		/// Each weekday property has its own entry, which allows a span to include some days and
		/// exclude others.
		/// </summary>
		public virtual int TuesdayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.TuesdayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.TuesdayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TuesdayStartTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.tuesdayStartTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.TuesdayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.TuesdayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.tuesdayStartTime != newValue)
				{
					this.LoadSpan.TuesdayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.tuesdayStartTime = newValue;
			}
		}

		#endregion TuesdayStartTime

		#region TuesdayEndTime

		public virtual int TuesdayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.TuesdayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.TuesdayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TuesdayEndTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.tuesdayEndTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.TuesdayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.TuesdayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.tuesdayEndTime != newValue)
				{
					this.LoadSpan.TuesdayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.tuesdayEndTime = newValue;
			}
		}

		#endregion TuesdayEndTime

		#region WednesdayStartTime

		/// <summary>
		/// Same behaviour as the other day times; only this entry's state decides whether a read
		/// calls Fill.
		/// </summary>
		public virtual int WednesdayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.WednesdayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.WednesdayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WednesdayStartTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.wednesdayStartTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WednesdayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WednesdayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.wednesdayStartTime != newValue)
				{
					this.LoadSpan.WednesdayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.wednesdayStartTime = newValue;
			}
		}

		#endregion WednesdayStartTime

		#region WednesdayEndTime

		public virtual int WednesdayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.WednesdayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.WednesdayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WednesdayEndTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.wednesdayEndTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WednesdayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WednesdayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.wednesdayEndTime != newValue)
				{
					this.LoadSpan.WednesdayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.wednesdayEndTime = newValue;
			}
		}

		#endregion WednesdayEndTime

		#region ThursdayStartTime

		/// <summary>
		/// Reading Thursday times on a persisted entity whose entry is Exclude will call Fill on
		/// every read until the state changes.
		/// </summary>
		public virtual int ThursdayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.ThursdayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.ThursdayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ThursdayStartTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.thursdayStartTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ThursdayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ThursdayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.thursdayStartTime != newValue)
				{
					this.LoadSpan.ThursdayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.thursdayStartTime = newValue;
			}
		}

		#endregion ThursdayStartTime

		#region ThursdayEndTime

		public virtual int ThursdayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.ThursdayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.ThursdayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ThursdayEndTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.thursdayEndTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ThursdayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ThursdayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.thursdayEndTime != newValue)
				{
					this.LoadSpan.ThursdayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.thursdayEndTime = newValue;
			}
		}

		#endregion ThursdayEndTime

		#region FridayStartTime

		/// <summary>
		/// Friday start time; any int is accepted.
		/// </summary>
		public virtual int FridayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.FridayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.FridayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FridayStartTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.fridayStartTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FridayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FridayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.fridayStartTime != newValue)
				{
					this.LoadSpan.FridayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.fridayStartTime = newValue;
			}
		}

		#endregion FridayStartTime

		#region FridayEndTime

		public virtual int FridayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.FridayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.FridayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FridayEndTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.fridayEndTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FridayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FridayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.fridayEndTime != newValue)
				{
					this.LoadSpan.FridayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.fridayEndTime = newValue;
			}
		}

		#endregion FridayEndTime

		#region SaturdayStartTime

		/// <summary>
		/// Saturday times complete the seven pairs; SaturdayEndTime below is the last of the
		/// fourteen.
		/// </summary>
		public virtual int SaturdayStartTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.SaturdayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.SaturdayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SaturdayStartTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.saturdayStartTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SaturdayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SaturdayStartTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.saturdayStartTime != newValue)
				{
					this.LoadSpan.SaturdayStartTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.saturdayStartTime = newValue;
			}
		}

		#endregion SaturdayStartTime

		#region SaturdayEndTime

		public virtual int SaturdayEndTime
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.SaturdayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.SaturdayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SaturdayEndTime.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.saturdayEndTime;
			}

			set
			{
				this.VerifyIsEditable();
				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SaturdayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SaturdayEndTime.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.saturdayEndTime != newValue)
				{
					this.LoadSpan.SaturdayEndTime.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.saturdayEndTime = newValue;
			}
		}

		#endregion SaturdayEndTime

		#region DaysOpen

		/// <summary>
		/// Stored independently of the per-day times; nothing here keeps DaysOpen consistent with
		/// them.
		/// </summary>
		public virtual WeekDays DaysOpen
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.DaysOpen.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.DaysOpen.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DaysOpen.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.daysOpen;
			}

			set
			{
				this.VerifyIsEditable();
				// Enum values are compared with !=, so any change of value, including a
				// combination of members, marks Dirty when not loading.
				WeekDays newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DaysOpen.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DaysOpen.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.daysOpen != newValue)
				{
					this.LoadSpan.DaysOpen.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.daysOpen = newValue;
			}
		}

		#endregion DaysOpen

		#region ContractType

		/// <summary>
		/// Defaults to the Null member. As with any C# enum, the setter also accepts numeric values
		/// that have no named member.
		/// </summary>
		public virtual ServiceContractType ContractType
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.ContractType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.ContractType.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ContractType.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.contractType;
			}

			set
			{
				this.VerifyIsEditable();
				ServiceContractType newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ContractType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ContractType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.contractType != newValue)
				{
					this.LoadSpan.ContractType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.contractType = newValue;
			}
		}

		#endregion ContractType

		#region DurationCountType

		/// <summary>
		/// The property has the same name as its type; inside this class the declaration below
		/// still resolves DurationCountType as the type.
		/// </summary>
		public virtual DurationCountType DurationCountType
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.DurationCountType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.DurationCountType.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DurationCountType.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.durationCountType;
			}

			set
			{
				this.VerifyIsEditable();
				DurationCountType newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DurationCountType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DurationCountType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.durationCountType != newValue)
				{
					this.LoadSpan.DurationCountType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.durationCountType = newValue;
			}
		}

		#endregion DurationCountType

		#region WhoToNotifyOnInitialSave

		/// <summary>
		/// This and the four recipient properties that follow each default to None and are tracked
		/// separately, so they can be loaded or changed one by one.
		/// </summary>
		public virtual IncidentNotificationRecipient WhoToNotifyOnInitialSave
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.WhoToNotifyOnInitialSave.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.WhoToNotifyOnInitialSave.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WhoToNotifyOnInitialSave.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.whoToNotifyOnInitialSave;
			}

			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WhoToNotifyOnInitialSave.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnInitialSave.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.whoToNotifyOnInitialSave != newValue)
				{
					this.LoadSpan.WhoToNotifyOnInitialSave.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.whoToNotifyOnInitialSave = newValue;
			}
		}

		#endregion WhoToNotifyOnInitialSave

		#region WhoToNotifyOnDurationChange

		/// <summary>
		/// Recipient setting for duration changes; the same pattern with its own entry.
		/// </summary>
		public virtual IncidentNotificationRecipient WhoToNotifyOnDurationChange
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.WhoToNotifyOnDurationChange.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.WhoToNotifyOnDurationChange.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WhoToNotifyOnDurationChange.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.whoToNotifyOnDurationChange;
			}

			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WhoToNotifyOnDurationChange.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnDurationChange.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.whoToNotifyOnDurationChange != newValue)
				{
					this.LoadSpan.WhoToNotifyOnDurationChange.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.whoToNotifyOnDurationChange = newValue;
			}
		}

		#endregion WhoToNotifyOnDurationChange

		#region WhoToNotifyOnContractDecremented

		/// <summary>
		/// Recipient setting for the contract being decremented; no link to DurationCount is
		/// enforced here.
		/// </summary>
		public virtual IncidentNotificationRecipient WhoToNotifyOnContractDecremented
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.WhoToNotifyOnContractDecremented.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.WhoToNotifyOnContractDecremented.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WhoToNotifyOnContractDecremented.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.whoToNotifyOnContractDecremented;
			}

			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WhoToNotifyOnContractDecremented.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnContractDecremented.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.whoToNotifyOnContractDecremented != newValue)
				{
					this.LoadSpan.WhoToNotifyOnContractDecremented.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.whoToNotifyOnContractDecremented = newValue;
			}
		}

		#endregion WhoToNotifyOnContractDecremented

		#region WhoToNotifyOnStatusChange

		/// <summary>
		/// Recipient setting for status changes; setting Status does not touch this value.
		/// </summary>
		public virtual IncidentNotificationRecipient WhoToNotifyOnStatusChange
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.WhoToNotifyOnStatusChange.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.WhoToNotifyOnStatusChange.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WhoToNotifyOnStatusChange.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.whoToNotifyOnStatusChange;
			}

			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WhoToNotifyOnStatusChange.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnStatusChange.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.whoToNotifyOnStatusChange != newValue)
				{
					this.LoadSpan.WhoToNotifyOnStatusChange.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.whoToNotifyOnStatusChange = newValue;
			}
		}

		#endregion WhoToNotifyOnStatusChange

		#region WhoToNotifyOnAutomatedReminder

		/// <summary>
		/// Stored independently of EnableAutomatedReminder, so recipients can be set while
		/// reminders are off.
		/// </summary>
		public virtual IncidentNotificationRecipient WhoToNotifyOnAutomatedReminder
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.WhoToNotifyOnAutomatedReminder.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.WhoToNotifyOnAutomatedReminder.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WhoToNotifyOnAutomatedReminder.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				return this.whoToNotifyOnAutomatedReminder;
			}

			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WhoToNotifyOnAutomatedReminder.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WhoToNotifyOnAutomatedReminder.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.whoToNotifyOnAutomatedReminder != newValue)
				{
					this.LoadSpan.WhoToNotifyOnAutomatedReminder.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.whoToNotifyOnAutomatedReminder = newValue;
			}
		}

		#endregion WhoToNotifyOnAutomatedReminder

		#region Status

		public virtual ServiceContractStatus Status
		{
			get
			{
				if (!IsLoading && !IsNew && this.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude)
				{
					if (!this.LoadSpan.Status.Load)
					{
						this.LogLazyLoad();
						// Unlike the other getters, this one uses the LoadSpan property rather
						// than the field; at this point both refer to the same object.
						this.LoadSpan.Status.Load = true;
					}
					Fenvolia.cSupport.Services.ServiceContractTemplateService.Fill((ServiceContractTemplate)this);
				}
				// Checked after any Fill, so the getter never returns null: a missing status is
				// replaced by a default instance, for new entities too.
				if (this.status == null)
				{
					this.status = new Fenvolia.cSupport.Entities.ServiceContractStatus();
					// Merges the new object's own span into this template's Status entry and then
					// makes the child use that entry. After this, the child's states live in the
					// template's span.
					this.LoadSpan.Status.Merge(this.status.LoadSpan);
					this.status.SetLoadSpan(this.LoadSpan.Status);
					// The nested status cannot be edited through the template; a default created
					// here is not marked Dirty.
					this.status.SetReadOnly();
				}

				return this.status;
			}

			set
			{
				this.VerifyIsEditable();
				// Null is accepted, but the next read through the getter will replace it with a
				// fresh default instance.
				ServiceContractStatus newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.Status.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Status.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Exclude || this.status != newValue)
				{
					// Unless ServiceContractStatus overloads !=, this compares references, so
					// assigning a different instance with equal contents still marks Dirty.
					this.LoadSpan.Status.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.status = newValue;

				if (this.status != null)
				{
					// Merges and reassigns only when the status does not already use this
					// template's entry, so assigning the same object again does not merge twice.
					if (this.status.LoadSpan != this.LoadSpan.Status)
					{
						this.LoadSpan.Status.Merge(this.status.LoadSpan);
						this.status.SetLoadSpan(this.LoadSpan.Status);
					}
					// Applied even when the span was already shared, so any status assigned here
					// ends up read-only.
					this.status.SetReadOnly();
				}
			}
		}

		#endregion Status

		#region SetLoadSpan

		/// <summary>
		/// Replaces the span with the given instance itself, in the same way this class hands its
		/// Status entry to the nested status object.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.ServiceContractTemplateLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				// A null span is rejected with ArgumentNullException, so the field never becomes
				// null through this method.
				throw new System.ArgumentNullException("loadSpan");
			}

			// The fields are left unchanged and only the bookkeeping is swapped, so later reads
			// and writes follow the states held in the new span.
			this.loadSpan = loadSpan;
		}

		#endregion SetLoadSpan

		#region SetReadOnly

		/// <summary>
		/// Runs the base read-only logic first and then cascades to a status that is already
		/// present. A status created later by the getter is made read-only when it is created.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.status != null)
			{
				this.status.SetReadOnly();
			}
		}

		#endregion SetReadOnly
	}
}
