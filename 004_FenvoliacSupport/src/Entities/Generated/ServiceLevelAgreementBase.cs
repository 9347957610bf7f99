/*
 * Holds the settings of one service-level agreement entity. Each setting is a field that is filled
 * lazily and whose changes are tracked through its own entry in a ServiceLevelAgreementLoadSpan.
 * When a property is read on an entity that is neither new nor loading, and its entry is still
 * NotLoaded, the getter flags the entry for loading, logs a lazy load once and calls
 * ServiceLevelAgreementService.Fill on the whole entity cast to ServiceLevelAgreement. When a
 * property is written, the setter first calls VerifyIsEditable, then marks the entry Loaded while
 * the entity is loading, or Dirty when the entry was NotLoaded or the value changed. The six
 * ApprovalCycle members also make their cycle object use their entry span and mark it read-only,
 * and SetReadOnly passes read-only status on to any cycle already held.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	using System;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	
	/// <summary>
	/// Abstract, with no abstract members of its own. Every getter casts this to
	/// ServiceLevelAgreement before calling ServiceLevelAgreementService.Fill, so a concrete
	/// instance that is not a ServiceLevelAgreement, or a subclass of it, throws
	/// InvalidCastException on its first lazy read. Each setting is a protected field behind a
	/// virtual property, so a subclass can read the raw field without starting a fill, or override
	/// the property.
	/// </summary>
	public abstract class ServiceLevelAgreementBase : EntityBase
	{
		/// <summary>
		/// Chains to the identifier constructor with 0, and from there to the span constructor with
		/// null. The entity ends up with identifier 0 and a fresh span constructed with false.
		/// </summary>
		public ServiceLevelAgreementBase()
			: this(0)
		{ }

		/// <summary>
		/// Passes a null span on, which makes the main constructor build a fresh span constructed
		/// with false instead of using one from the caller.
		/// </summary>
		public ServiceLevelAgreementBase(int identifier)
			: this(identifier, null)
		{ }

		/// <summary>
		/// The base constructor runs first with the identifier, and only afterwards does the body
		/// below assign the span field. Until then the private field is null, and a read of
		/// LoadSpan would create a default span itself.
		/// </summary>
		public ServiceLevelAgreementBase(int identifier, ServiceLevelAgreementLoadSpan serviceLevelAgreementLoadSpan)
			: base(identifier)
		{
			// A null argument and a supplied span take different routes: null yields a span
			// constructed with false, and a supplied span yields a new span constructed from it.
			if (serviceLevelAgreementLoadSpan == null)
			{
				this.loadSpan = new ServiceLevelAgreementLoadSpan(false);
			}
			else
			{
				// The field receives a new object built from the argument, not the argument
				// itself. Later SetState calls made by this entity therefore go to that new object
				// rather than to the reference the caller passed.
				this.loadSpan = new ServiceLevelAgreementLoadSpan(serviceLevelAgreementLoadSpan);
			}
		}
		
		/// <summary>
		/// Load and change tracking for this entity; each property reads its own entry from it
		/// through State, Load and SetState. Being private, it is assigned only by the
		/// constructors, the LoadSpan getter and SetLoadSpan, and none of them stores null. It can
		/// therefore be null only before the constructor body has run.
		/// </summary>
		private ServiceLevelAgreementLoadSpan loadSpan;
		/// <summary>
		/// Every property reaches its entry through this getter. A read made while the field is
		/// still null, which can only happen before the constructor body assigns it, creates a
		/// default span constructed with false and keeps it.
		/// </summary>
		public ServiceLevelAgreementLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new ServiceLevelAgreementLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		
		/// <summary>
		/// Starts as the empty string rather than null, and the setter never stores null, so
		/// callers can use Name without a null check.
		/// </summary>
		protected string name = String.Empty;
		/// <summary>
		/// Text setting of the entity. Unlike every other property here, its setter normalises the
		/// input before comparing and storing it.
		/// </summary>
		public virtual string Name
		{
			get
			{
				// A lazy fill runs only when all three conditions hold: the entity is not in the
				// middle of a load, it is not new, and this entry is still NotLoaded. A new entity
				// therefore never calls Fill and returns the field as it is. A read made during a
				// load also returns the field as it stands, without starting another fill.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Name.State == LoadSpanState.NotLoaded)
				{
					// The log call and the Load flag are written only when the flag is not already
					// set, so repeated reads of a NotLoaded entry log once. The direct loadSpan
					// write is on a field that the LoadSpan read in the condition has already made
					// non-null.
					if(!this.LoadSpan.Name.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Name.Load = true;
					}
					
					// Fill receives the whole entity rather than this one field, so a single call
					// can populate many properties. The getter itself never changes State, so
					// whether the next read calls Fill again depends only on the State that Fill
					// leaves behind.
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				// Returns whatever the field holds after the optional fill. On a new entity that
				// is the empty string unless a value was set.
				return this.name;
			}
			set
			{
				// Editability is checked before the value is normalised or any state is touched.
				// If the check throws, neither the field nor the entry changes.
				this.VerifyIsEditable();
				// Null becomes the empty string and any other text is trimmed at both ends, so "
				// Gold  " becomes "Gold". The trimmed text is what gets compared below, so writing
				// "Gold " over a stored "Gold" counts as no change.
				string localValue = (value == null) ? String.Empty : value.Trim();
				// During a load, every write marks the entry Loaded even when the value equals
				// what is already held. Values written by the loading step are thus recorded as
				// stored rather than as edits.
				if (this.IsLoading)
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Name.State == LoadSpanState.NotLoaded || this.name != localValue)
				{
					// Outside a load, the entry turns Dirty when it was never loaded or when the
					// trimmed value differs. For example, a new entity (entry NotLoaded) given ""
					// becomes Dirty even though "" is the default, while a Loaded entry holding
					// "Gold" given "Gold" stays Loaded. Nothing here turns Dirty back, so writing
					// the old value again after a change leaves the entry Dirty.
					this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}

				// The field is assigned after the state update on every branch, including the
				// branch where the value did not change.
				this.name = localValue;
			}
		}
		/// <summary>
		/// Flag starting at false. For a stored entity whose entry is still NotLoaded, the first
		/// read outside a load replaces it with whatever Fill writes.
		/// </summary>
		protected bool isDefault = false;
		/// <summary>
		/// The getter and setter follow the same lazy-fill and dirty-tracking steps as Name, but
		/// without any normalisation, since a bool needs none.
		/// </summary>
		public virtual bool IsDefault
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.IsDefault.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.IsDefault.Load)
					{
						// Logging happens only on the first read of a NotLoaded entry, because
						// setting Load to true just below stops the next read from reaching this
						// call.
						this.LogLazyLoad();
						this.loadSpan.IsDefault.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.isDefault;
			}
			set
			{
				this.VerifyIsEditable();
				bool localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.IsDefault.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IsDefault.State == LoadSpanState.NotLoaded || this.isDefault != localValue)
				{
					// On a new entity, writing false still marks the entry Dirty because it starts
					// NotLoaded. The default value is therefore recorded as an explicit setting
					// rather than left untracked.
					this.LoadSpan.IsDefault.SetState(LoadSpanState.Dirty);
				}

				this.isDefault = localValue;
			}
		}
		/// <summary>
		/// Plain int starting at 0, so a new entity reports 0 until set. On a stored entity whose
		/// entry is NotLoaded, the first read outside a load calls Fill. For example, if the entity
		/// is loaded at 480, assigning 480 leaves the entry Loaded and assigning 540 makes it
		/// Dirty.
		/// </summary>
		protected int sundayStartTime = 0;
		public virtual int SundayStartTime
		{
			get
			{
				// The IsNew check comes before the entry state, so an unsaved entity never asks
				// the service for a value that has nothing stored behind it.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SundayStartTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SundayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SundayStartTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.sundayStartTime;
			}
			set
			{
				// When the entity is not editable, no value is stored and no state changes happen
				// after this call, provided the check throws.
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SundayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SundayStartTime.State == LoadSpanState.NotLoaded || this.sundayStartTime != localValue)
				{
					// The comparison is plain integer inequality, so 0 to 0 on a Loaded entry is
					// no change, while any different number, including a negative one, marks the
					// entry Dirty.
					this.LoadSpan.SundayStartTime.SetState(LoadSpanState.Dirty);
				}

				this.sundayStartTime = localValue;
			}
		}
	
		/// <summary>
		/// End value paired with SundayStartTime, but tracked by its own entry. Filling or dirtying
		/// one of the pair does not mark the other, and nothing here checks that the end is after
		/// the start. For example, a start of 600 with an end of 300 is stored as given.
		/// </summary>
		protected int sundayEndTime = 0;
		public virtual int SundayEndTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SundayEndTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SundayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SundayEndTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.sundayEndTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SundayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SundayEndTime.State == LoadSpanState.NotLoaded || this.sundayEndTime != localValue)
				{
					this.LoadSpan.SundayEndTime.SetState(LoadSpanState.Dirty);
				}

				this.sundayEndTime = localValue;
			}
		}
	
		/// <summary>
		/// Int starting at 0 with its own entry. On a stored entity, the first read outside a load
		/// triggers a whole-entity Fill, which may also bring in the other day times, depending on
		/// how Fill sets their entries.
		/// </summary>
		protected int mondayStartTime = 0;
		public virtual int MondayStartTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.MondayStartTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.MondayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MondayStartTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.mondayStartTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MondayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MondayStartTime.State == LoadSpanState.NotLoaded || this.mondayStartTime != localValue)
				{
					this.LoadSpan.MondayStartTime.SetState(LoadSpanState.Dirty);
				}

				this.mondayStartTime = localValue;
			}
		}
	
		/// <summary>
		/// Independent end value for Monday. A write during IsLoading marks its entry Loaded
		/// whatever the number, and a later write of the same number outside a load keeps it
		/// Loaded.
		/// </summary>
		protected int mondayEndTime = 0;
		public virtual int MondayEndTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.MondayEndTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.MondayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MondayEndTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.mondayEndTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MondayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MondayEndTime.State == LoadSpanState.NotLoaded || this.mondayEndTime != localValue)
				{
					this.LoadSpan.MondayEndTime.SetState(LoadSpanState.Dirty);
				}

				this.mondayEndTime = localValue;
			}
		}
	
		/// <summary>
		/// Tuesday start value, initially 0. For example, a new entity given 0 becomes Dirty
		/// because its entry starts NotLoaded, while a stored entity with a Loaded entry given 0
		/// over a held 0 stays Loaded.
		/// </summary>
		protected int tuesdayStartTime = 0;
		public virtual int TuesdayStartTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.TuesdayStartTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.TuesdayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TuesdayStartTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.tuesdayStartTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.TuesdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.TuesdayStartTime.State == LoadSpanState.NotLoaded || this.tuesdayStartTime != localValue)
				{
					this.LoadSpan.TuesdayStartTime.SetState(LoadSpanState.Dirty);
				}

				this.tuesdayStartTime = localValue;
			}
		}
	
		/// <summary>
		/// Tuesday end value, stored exactly as written, with no range check and no relation to
		/// TuesdayStartTime enforced here.
		/// </summary>
		protected int tuesdayEndTime = 0;
		public virtual int TuesdayEndTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.TuesdayEndTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.TuesdayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.TuesdayEndTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.tuesdayEndTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.TuesdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.TuesdayEndTime.State == LoadSpanState.NotLoaded || this.tuesdayEndTime != localValue)
				{
					this.LoadSpan.TuesdayEndTime.SetState(LoadSpanState.Dirty);
				}

				this.tuesdayEndTime = localValue;
			}
		}
	
		/// <summary>
		/// Wednesday start value. While the entry is NotLoaded and the entity is stored, every read
		/// outside a load calls Fill again until Fill moves the entry out of NotLoaded; the
		/// lazy-load log is written only on the first of those reads.
		/// </summary>
		protected int wednesdayStartTime = 0;
		public virtual int WednesdayStartTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.WednesdayStartTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.WednesdayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WednesdayStartTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.wednesdayStartTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WednesdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WednesdayStartTime.State == LoadSpanState.NotLoaded || this.wednesdayStartTime != localValue)
				{
					this.LoadSpan.WednesdayStartTime.SetState(LoadSpanState.Dirty);
				}

				this.wednesdayStartTime = localValue;
			}
		}
	
		/// <summary>
		/// Wednesday end value. Like every int setting here, the setter marks the entry Dirty, if
		/// needed, before assigning the field.
		/// </summary>
		protected int wednesdayEndTime = 0;
		public virtual int WednesdayEndTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.WednesdayEndTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.WednesdayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.WednesdayEndTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.wednesdayEndTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.WednesdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WednesdayEndTime.State == LoadSpanState.NotLoaded || this.wednesdayEndTime != localValue)
				{
					this.LoadSpan.WednesdayEndTime.SetState(LoadSpanState.Dirty);
				}

				this.wednesdayEndTime = localValue;
			}
		}
	
		/// <summary>
		/// Thursday start value, initially 0. If the entity is Loaded at 420, writing 420 keeps the
		/// entry Loaded; writing 421 and then 420 again leaves it Dirty, since no path resets
		/// Dirty.
		/// </summary>
		protected int thursdayStartTime = 0;
		public virtual int ThursdayStartTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ThursdayStartTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ThursdayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ThursdayStartTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.thursdayStartTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ThursdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ThursdayStartTime.State == LoadSpanState.NotLoaded || this.thursdayStartTime != localValue)
				{
					this.LoadSpan.ThursdayStartTime.SetState(LoadSpanState.Dirty);
				}

				this.thursdayStartTime = localValue;
			}
		}
	
		/// <summary>
		/// Thursday end value, with its own entry and no coupling to the start value.
		/// </summary>
		protected int thursdayEndTime = 0;
		public virtual int ThursdayEndTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ThursdayEndTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ThursdayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ThursdayEndTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.thursdayEndTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ThursdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ThursdayEndTime.State == LoadSpanState.NotLoaded || this.thursdayEndTime != localValue)
				{
					this.LoadSpan.ThursdayEndTime.SetState(LoadSpanState.Dirty);
				}

				this.thursdayEndTime = localValue;
			}
		}
	
		/// <summary>
		/// Friday start value. A read during IsLoading never calls Fill, even on a stored entity
		/// with a NotLoaded entry, and returns the field as it stands.
		/// </summary>
		protected int fridayStartTime = 0;
		public virtual int FridayStartTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FridayStartTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FridayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FridayStartTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.fridayStartTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FridayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FridayStartTime.State == LoadSpanState.NotLoaded || this.fridayStartTime != localValue)
				{
					this.LoadSpan.FridayStartTime.SetState(LoadSpanState.Dirty);
				}

				this.fridayStartTime = localValue;
			}
		}
	
		/// <summary>
		/// Friday end value, initially 0, using the same read and write rules as the other day
		/// times.
		/// </summary>
		protected int fridayEndTime = 0;
		public virtual int FridayEndTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FridayEndTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FridayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FridayEndTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.fridayEndTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FridayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FridayEndTime.State == LoadSpanState.NotLoaded || this.fridayEndTime != localValue)
				{
					this.LoadSpan.FridayEndTime.SetState(LoadSpanState.Dirty);
				}

				this.fridayEndTime = localValue;
			}
		}
	
		/// <summary>
		/// Saturday start value. Its getter and setter differ from the Sunday pair only in which
		/// field and entry they touch.
		/// </summary>
		protected int saturdayStartTime = 0;
		public virtual int SaturdayStartTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SaturdayStartTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SaturdayStartTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SaturdayStartTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.saturdayStartTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SaturdayStartTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SaturdayStartTime.State == LoadSpanState.NotLoaded || this.saturdayStartTime != localValue)
				{
					this.LoadSpan.SaturdayStartTime.SetState(LoadSpanState.Dirty);
				}

				this.saturdayStartTime = localValue;
			}
		}
	
		/// <summary>
		/// Saturday end value, the last of the fourteen day-time ints, each tracked by its own
		/// entry.
		/// </summary>
		protected int saturdayEndTime = 0;
		public virtual int SaturdayEndTime
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SaturdayEndTime.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SaturdayEndTime.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SaturdayEndTime.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.saturdayEndTime;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SaturdayEndTime.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SaturdayEndTime.State == LoadSpanState.NotLoaded || this.saturdayEndTime != localValue)
				{
					this.LoadSpan.SaturdayEndTime.SetState(LoadSpanState.Dirty);
				}

				this.saturdayEndTime = localValue;
			}
		}
	
		/// <summary>
		/// Flag starting at false. For example, on a stored entity with a Loaded entry holding
		/// true, writing true keeps the entry Loaded and writing false makes it Dirty.
		/// </summary>
		protected bool includeResolutionInClosureNotification = false;
		public virtual bool IncludeResolutionInClosureNotification
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.IncludeResolutionInClosureNotification.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.IncludeResolutionInClosureNotification.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IncludeResolutionInClosureNotification.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.includeResolutionInClosureNotification;
			}
			set
			{
				this.VerifyIsEditable();
				bool localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.IncludeResolutionInClosureNotification.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncludeResolutionInClosureNotification.State == LoadSpanState.NotLoaded || this.includeResolutionInClosureNotification != localValue)
				{
					this.LoadSpan.IncludeResolutionInClosureNotification.SetState(LoadSpanState.Dirty);
				}

				this.includeResolutionInClosureNotification = localValue;
			}
		}
	
		/// <summary>
		/// Int with no initializer, so it starts at the language default of 0, the same as the
		/// explicitly initialised day times. A read of a stored, NotLoaded entry outside a load
		/// calls Fill first.
		/// </summary>
		protected int lowPriorityThreshold;
		public virtual int LowPriorityThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.LowPriorityThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.LowPriorityThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LowPriorityThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.lowPriorityThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.LowPriorityThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LowPriorityThreshold.State == LoadSpanState.NotLoaded || this.lowPriorityThreshold != localValue)
				{
					this.LoadSpan.LowPriorityThreshold.SetState(LoadSpanState.Dirty);
				}

				this.lowPriorityThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Interval paired by name with LowPriorityThreshold but tracked separately. Changing one
		/// never marks the other Dirty, and no ordering between them is checked here.
		/// </summary>
		protected int lowPriorityWarningInterval;
		public virtual int LowPriorityWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.LowPriorityWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.LowPriorityWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LowPriorityWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.lowPriorityWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.LowPriorityWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LowPriorityWarningInterval.State == LoadSpanState.NotLoaded || this.lowPriorityWarningInterval != localValue)
				{
					this.LoadSpan.LowPriorityWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.lowPriorityWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Int starting at 0. For example, on a stored entity loaded with 120, writing 120 keeps
		/// the entry Loaded, while writing 90 marks it Dirty and stores 90.
		/// </summary>
		protected int mediumPriorityThreshold;
		public virtual int MediumPriorityThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.MediumPriorityThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.MediumPriorityThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MediumPriorityThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.mediumPriorityThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MediumPriorityThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MediumPriorityThreshold.State == LoadSpanState.NotLoaded || this.mediumPriorityThreshold != localValue)
				{
					this.LoadSpan.MediumPriorityThreshold.SetState(LoadSpanState.Dirty);
				}

				this.mediumPriorityThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Warning interval for the medium level, stored as written. Negative values are accepted,
		/// since the setter applies no range check.
		/// </summary>
		protected int mediumPriorityWarningInterval;
		public virtual int MediumPriorityWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.MediumPriorityWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.MediumPriorityWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MediumPriorityWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.mediumPriorityWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MediumPriorityWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MediumPriorityWarningInterval.State == LoadSpanState.NotLoaded || this.mediumPriorityWarningInterval != localValue)
				{
					this.LoadSpan.MediumPriorityWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.mediumPriorityWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// High-level threshold. While the entity is loading, any write marks the entry Loaded
		/// without comparing to the current field.
		/// </summary>
		protected int highPriorityThreshold;
		public virtual int HighPriorityThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.HighPriorityThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.HighPriorityThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.HighPriorityThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.highPriorityThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.HighPriorityThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.HighPriorityThreshold.State == LoadSpanState.NotLoaded || this.highPriorityThreshold != localValue)
				{
					this.LoadSpan.HighPriorityThreshold.SetState(LoadSpanState.Dirty);
				}

				this.highPriorityThreshold = localValue;
			}
		}
	
		/// <summary>
		/// High-level warning interval. Reads on a new entity return the field directly and never
		/// call the service, because IsNew short-circuits the fill condition.
		/// </summary>
		protected int highPriorityWarningInterval;
		public virtual int HighPriorityWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.HighPriorityWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.HighPriorityWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.HighPriorityWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.highPriorityWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.HighPriorityWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.HighPriorityWarningInterval.State == LoadSpanState.NotLoaded || this.highPriorityWarningInterval != localValue)
				{
					this.LoadSpan.HighPriorityWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.highPriorityWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Emergency-level threshold, starting at 0, with its own load entry and the same dirty
		/// rule: NotLoaded or a changed value gives Dirty.
		/// </summary>
		protected int emergencyPriorityThreshold;
		public virtual int EmergencyPriorityThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.EmergencyPriorityThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.EmergencyPriorityThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.EmergencyPriorityThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.emergencyPriorityThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.EmergencyPriorityThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EmergencyPriorityThreshold.State == LoadSpanState.NotLoaded || this.emergencyPriorityThreshold != localValue)
				{
					this.LoadSpan.EmergencyPriorityThreshold.SetState(LoadSpanState.Dirty);
				}

				this.emergencyPriorityThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Emergency-level warning interval, stored and tracked independently of the emergency
		/// threshold.
		/// </summary>
		protected int emergencyPriorityWarningInterval;
		public virtual int EmergencyPriorityWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.EmergencyPriorityWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.EmergencyPriorityWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.EmergencyPriorityWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.emergencyPriorityWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.EmergencyPriorityWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EmergencyPriorityWarningInterval.State == LoadSpanState.NotLoaded || this.emergencyPriorityWarningInterval != localValue)
				{
					this.LoadSpan.EmergencyPriorityWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.emergencyPriorityWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Int starting at 0, spelled as it stands in the member name. A write of 0 on a new entity
		/// marks its entry Dirty, because the entry starts NotLoaded.
		/// </summary>
		protected int emergencyPriorityMaxEscalaions;
		public virtual int EmergencyPriorityMaxEscalaions
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.EmergencyPriorityMaxEscalaions.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.EmergencyPriorityMaxEscalaions.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.EmergencyPriorityMaxEscalaions.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.emergencyPriorityMaxEscalaions;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.EmergencyPriorityMaxEscalaions.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EmergencyPriorityMaxEscalaions.State == LoadSpanState.NotLoaded || this.emergencyPriorityMaxEscalaions != localValue)
				{
					this.LoadSpan.EmergencyPriorityMaxEscalaions.SetState(LoadSpanState.Dirty);
				}

				this.emergencyPriorityMaxEscalaions = localValue;
			}
		}
	
		/// <summary>
		/// Int for the first of four numbered auto-route steps, starting at 0. No ordering among
		/// the four thresholds is enforced, so a first value of 60 with a second of 30 is stored as
		/// given.
		/// </summary>
		protected int firstAutoRouteThreshold;
		public virtual int FirstAutoRouteThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FirstAutoRouteThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FirstAutoRouteThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FirstAutoRouteThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.firstAutoRouteThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FirstAutoRouteThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FirstAutoRouteThreshold.State == LoadSpanState.NotLoaded || this.firstAutoRouteThreshold != localValue)
				{
					this.LoadSpan.FirstAutoRouteThreshold.SetState(LoadSpanState.Dirty);
				}

				this.firstAutoRouteThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Warning interval for the first auto-route step, tracked separately from its threshold.
		/// </summary>
		protected int firstAutoRouteWarningInterval;
		public virtual int FirstAutoRouteWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FirstAutoRouteWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FirstAutoRouteWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FirstAutoRouteWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.firstAutoRouteWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FirstAutoRouteWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FirstAutoRouteWarningInterval.State == LoadSpanState.NotLoaded || this.firstAutoRouteWarningInterval != localValue)
				{
					this.LoadSpan.FirstAutoRouteWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.firstAutoRouteWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Second auto-route threshold, starting at 0. For example, on a stored entity with a
		/// NotLoaded entry, the first read outside a load logs a lazy load, sets Load, calls Fill
		/// and then returns the field.
		/// </summary>
		protected int secondAutoRouteThreshold;
		public virtual int SecondAutoRouteThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SecondAutoRouteThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SecondAutoRouteThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SecondAutoRouteThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.secondAutoRouteThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SecondAutoRouteThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SecondAutoRouteThreshold.State == LoadSpanState.NotLoaded || this.secondAutoRouteThreshold != localValue)
				{
					this.LoadSpan.SecondAutoRouteThreshold.SetState(LoadSpanState.Dirty);
				}

				this.secondAutoRouteThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Second auto-route warning interval, with the same rules as the other numbered interval
		/// fields.
		/// </summary>
		protected int secondAutoRouteWarningInterval;
		public virtual int SecondAutoRouteWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SecondAutoRouteWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SecondAutoRouteWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SecondAutoRouteWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.secondAutoRouteWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SecondAutoRouteWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SecondAutoRouteWarningInterval.State == LoadSpanState.NotLoaded || this.secondAutoRouteWarningInterval != localValue)
				{
					this.LoadSpan.SecondAutoRouteWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.secondAutoRouteWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Third auto-route threshold. A setter call during IsLoading records the entry as Loaded,
		/// so a subsequent read outside the load skips Fill for this entry.
		/// </summary>
		protected int thirdAutoRouteThreshold;
		public virtual int ThirdAutoRouteThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ThirdAutoRouteThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ThirdAutoRouteThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ThirdAutoRouteThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.thirdAutoRouteThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ThirdAutoRouteThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ThirdAutoRouteThreshold.State == LoadSpanState.NotLoaded || this.thirdAutoRouteThreshold != localValue)
				{
					this.LoadSpan.ThirdAutoRouteThreshold.SetState(LoadSpanState.Dirty);
				}

				this.thirdAutoRouteThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Third auto-route warning interval, initially 0, independent of the other three
		/// intervals.
		/// </summary>
		protected int thirdAutoRouteWarningInterval;
		public virtual int ThirdAutoRouteWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ThirdAutoRouteWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ThirdAutoRouteWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ThirdAutoRouteWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.thirdAutoRouteWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ThirdAutoRouteWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ThirdAutoRouteWarningInterval.State == LoadSpanState.NotLoaded || this.thirdAutoRouteWarningInterval != localValue)
				{
					this.LoadSpan.ThirdAutoRouteWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.thirdAutoRouteWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Fourth and last auto-route threshold. Like the others, it accepts any int, including 0
		/// and negatives.
		/// </summary>
		protected int fourthAutoRouteThreshold;
		public virtual int FourthAutoRouteThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FourthAutoRouteThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FourthAutoRouteThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FourthAutoRouteThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.fourthAutoRouteThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FourthAutoRouteThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FourthAutoRouteThreshold.State == LoadSpanState.NotLoaded || this.fourthAutoRouteThreshold != localValue)
				{
					this.LoadSpan.FourthAutoRouteThreshold.SetState(LoadSpanState.Dirty);
				}

				this.fourthAutoRouteThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Fourth auto-route warning interval. Its entry turns Dirty on the first write outside a
		/// load unless it had already been Loaded with the same value.
		/// </summary>
		protected int fourthAutoRouteWarningInterval;
		public virtual int FourthAutoRouteWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FourthAutoRouteWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FourthAutoRouteWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FourthAutoRouteWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.fourthAutoRouteWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FourthAutoRouteWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FourthAutoRouteWarningInterval.State == LoadSpanState.NotLoaded || this.fourthAutoRouteWarningInterval != localValue)
				{
					this.LoadSpan.FourthAutoRouteWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.fourthAutoRouteWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// First of the change-prefixed ints, parallel in shape to LowPriorityThreshold but a
		/// separate field with a separate load entry. Editing one never affects the other.
		/// </summary>
		protected int changeLowPriorityThreshold;
		public virtual int ChangeLowPriorityThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeLowPriorityThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeLowPriorityThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeLowPriorityThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeLowPriorityThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeLowPriorityThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeLowPriorityThreshold.State == LoadSpanState.NotLoaded || this.changeLowPriorityThreshold != localValue)
				{
					this.LoadSpan.ChangeLowPriorityThreshold.SetState(LoadSpanState.Dirty);
				}

				this.changeLowPriorityThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed low-level warning interval. For example, on a Loaded entry holding 30,
		/// writing 30 keeps it Loaded and writing 45 makes it Dirty.
		/// </summary>
		protected int changeLowPriorityWarningInterval;
		public virtual int ChangeLowPriorityWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeLowPriorityWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeLowPriorityWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeLowPriorityWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeLowPriorityWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeLowPriorityWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeLowPriorityWarningInterval.State == LoadSpanState.NotLoaded || this.changeLowPriorityWarningInterval != localValue)
				{
					this.LoadSpan.ChangeLowPriorityWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.changeLowPriorityWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed medium-level threshold, starting at 0, with its own lazy fill on first
		/// read of a stored entity.
		/// </summary>
		protected int changeMediumPriorityThreshold;
		public virtual int ChangeMediumPriorityThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeMediumPriorityThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeMediumPriorityThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeMediumPriorityThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeMediumPriorityThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeMediumPriorityThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeMediumPriorityThreshold.State == LoadSpanState.NotLoaded || this.changeMediumPriorityThreshold != localValue)
				{
					this.LoadSpan.ChangeMediumPriorityThreshold.SetState(LoadSpanState.Dirty);
				}

				this.changeMediumPriorityThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed medium-level warning interval, stored exactly as written, with no bounds
		/// check.
		/// </summary>
		protected int changeMediumPriorityWarningInterval;
		public virtual int ChangeMediumPriorityWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeMediumPriorityWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeMediumPriorityWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeMediumPriorityWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeMediumPriorityWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeMediumPriorityWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeMediumPriorityWarningInterval.State == LoadSpanState.NotLoaded || this.changeMediumPriorityWarningInterval != localValue)
				{
					this.LoadSpan.ChangeMediumPriorityWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.changeMediumPriorityWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed high-level threshold. During a load, writes always leave its entry
		/// Loaded, even when the value equals the field.
		/// </summary>
		protected int changeHighPriorityThreshold;
		public virtual int ChangeHighPriorityThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeHighPriorityThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeHighPriorityThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeHighPriorityThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeHighPriorityThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeHighPriorityThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeHighPriorityThreshold.State == LoadSpanState.NotLoaded || this.changeHighPriorityThreshold != localValue)
				{
					this.LoadSpan.ChangeHighPriorityThreshold.SetState(LoadSpanState.Dirty);
				}

				this.changeHighPriorityThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed high-level warning interval, tracked independently of its threshold.
		/// </summary>
		protected int changeHighPriorityWarningInterval;
		public virtual int ChangeHighPriorityWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeHighPriorityWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeHighPriorityWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeHighPriorityWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeHighPriorityWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeHighPriorityWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeHighPriorityWarningInterval.State == LoadSpanState.NotLoaded || this.changeHighPriorityWarningInterval != localValue)
				{
					this.LoadSpan.ChangeHighPriorityWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.changeHighPriorityWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed emergency-level threshold, starting at 0. A new entity reads 0 without
		/// touching the service.
		/// </summary>
		protected int changeEmergencyPriorityThreshold;
		public virtual int ChangeEmergencyPriorityThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeEmergencyPriorityThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeEmergencyPriorityThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeEmergencyPriorityThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeEmergencyPriorityThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeEmergencyPriorityThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeEmergencyPriorityThreshold.State == LoadSpanState.NotLoaded || this.changeEmergencyPriorityThreshold != localValue)
				{
					this.LoadSpan.ChangeEmergencyPriorityThreshold.SetState(LoadSpanState.Dirty);
				}

				this.changeEmergencyPriorityThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed emergency-level warning interval, with the same NotLoaded-or-changed
		/// rule for becoming Dirty.
		/// </summary>
		protected int changeEmergencyPriorityWarningInterval;
		public virtual int ChangeEmergencyPriorityWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeEmergencyPriorityWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeEmergencyPriorityWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeEmergencyPriorityWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeEmergencyPriorityWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeEmergencyPriorityWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeEmergencyPriorityWarningInterval.State == LoadSpanState.NotLoaded || this.changeEmergencyPriorityWarningInterval != localValue)
				{
					this.LoadSpan.ChangeEmergencyPriorityWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.changeEmergencyPriorityWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed counterpart of EmergencyPriorityMaxEscalaions. It is a distinct field,
		/// so a value set on one does not carry over to the other.
		/// </summary>
		protected int changeEmergencyPriorityMaxEscalaions;
		public virtual int ChangeEmergencyPriorityMaxEscalaions
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeEmergencyPriorityMaxEscalaions.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeEmergencyPriorityMaxEscalaions.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeEmergencyPriorityMaxEscalaions.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeEmergencyPriorityMaxEscalaions;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeEmergencyPriorityMaxEscalaions.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeEmergencyPriorityMaxEscalaions.State == LoadSpanState.NotLoaded || this.changeEmergencyPriorityMaxEscalaions != localValue)
				{
					this.LoadSpan.ChangeEmergencyPriorityMaxEscalaions.SetState(LoadSpanState.Dirty);
				}

				this.changeEmergencyPriorityMaxEscalaions = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed first auto-route threshold, separate from FirstAutoRouteThreshold in
		/// both its value and its load entry.
		/// </summary>
		protected int changeFirstAutoRouteThreshold;
		public virtual int ChangeFirstAutoRouteThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeFirstAutoRouteThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeFirstAutoRouteThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeFirstAutoRouteThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeFirstAutoRouteThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeFirstAutoRouteThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeFirstAutoRouteThreshold.State == LoadSpanState.NotLoaded || this.changeFirstAutoRouteThreshold != localValue)
				{
					this.LoadSpan.ChangeFirstAutoRouteThreshold.SetState(LoadSpanState.Dirty);
				}

				this.changeFirstAutoRouteThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed first auto-route warning interval. For example, a stored entity first
		/// read here outside a load calls Fill once and logs once if Load was not yet set.
		/// </summary>
		protected int changeFirstAutoRouteWarningInterval;
		public virtual int ChangeFirstAutoRouteWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeFirstAutoRouteWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeFirstAutoRouteWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeFirstAutoRouteWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeFirstAutoRouteWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeFirstAutoRouteWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeFirstAutoRouteWarningInterval.State == LoadSpanState.NotLoaded || this.changeFirstAutoRouteWarningInterval != localValue)
				{
					this.LoadSpan.ChangeFirstAutoRouteWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.changeFirstAutoRouteWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed second auto-route threshold, starting at 0, with no ordering enforced
		/// against the other steps.
		/// </summary>
		protected int changeSecondAutoRouteThreshold;
		public virtual int ChangeSecondAutoRouteThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeSecondAutoRouteThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeSecondAutoRouteThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeSecondAutoRouteThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeSecondAutoRouteThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeSecondAutoRouteThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeSecondAutoRouteThreshold.State == LoadSpanState.NotLoaded || this.changeSecondAutoRouteThreshold != localValue)
				{
					this.LoadSpan.ChangeSecondAutoRouteThreshold.SetState(LoadSpanState.Dirty);
				}

				this.changeSecondAutoRouteThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed second auto-route warning interval, with its own load entry and dirty
		/// tracking.
		/// </summary>
		protected int changeSecondAutoRouteWarningInterval;
		public virtual int ChangeSecondAutoRouteWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeSecondAutoRouteWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeSecondAutoRouteWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeSecondAutoRouteWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeSecondAutoRouteWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeSecondAutoRouteWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeSecondAutoRouteWarningInterval.State == LoadSpanState.NotLoaded || this.changeSecondAutoRouteWarningInterval != localValue)
				{
					this.LoadSpan.ChangeSecondAutoRouteWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.changeSecondAutoRouteWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed third auto-route threshold. A write on a Loaded entry that repeats the
		/// current value leaves the state untouched.
		/// </summary>
		protected int changeThirdAutoRouteThreshold;
		public virtual int ChangeThirdAutoRouteThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeThirdAutoRouteThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeThirdAutoRouteThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeThirdAutoRouteThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeThirdAutoRouteThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeThirdAutoRouteThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeThirdAutoRouteThreshold.State == LoadSpanState.NotLoaded || this.changeThirdAutoRouteThreshold != localValue)
				{
					this.LoadSpan.ChangeThirdAutoRouteThreshold.SetState(LoadSpanState.Dirty);
				}

				this.changeThirdAutoRouteThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed third auto-route warning interval, initially 0, accepting any int.
		/// </summary>
		protected int changeThirdAutoRouteWarningInterval;
		public virtual int ChangeThirdAutoRouteWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeThirdAutoRouteWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeThirdAutoRouteWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeThirdAutoRouteWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeThirdAutoRouteWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeThirdAutoRouteWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeThirdAutoRouteWarningInterval.State == LoadSpanState.NotLoaded || this.changeThirdAutoRouteWarningInterval != localValue)
				{
					this.LoadSpan.ChangeThirdAutoRouteWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.changeThirdAutoRouteWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed fourth auto-route threshold, the last of the change-prefixed step
		/// thresholds.
		/// </summary>
		protected int changeFourthAutoRouteThreshold;
		public virtual int ChangeFourthAutoRouteThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeFourthAutoRouteThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeFourthAutoRouteThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeFourthAutoRouteThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeFourthAutoRouteThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeFourthAutoRouteThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeFourthAutoRouteThreshold.State == LoadSpanState.NotLoaded || this.changeFourthAutoRouteThreshold != localValue)
				{
					this.LoadSpan.ChangeFourthAutoRouteThreshold.SetState(LoadSpanState.Dirty);
				}

				this.changeFourthAutoRouteThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed fourth auto-route warning interval. Once its entry is Dirty, it stays
		/// Dirty through later writes made here.
		/// </summary>
		protected int changeFourthAutoRouteWarningInterval;
		public virtual int ChangeFourthAutoRouteWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeFourthAutoRouteWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeFourthAutoRouteWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeFourthAutoRouteWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeFourthAutoRouteWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeFourthAutoRouteWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeFourthAutoRouteWarningInterval.State == LoadSpanState.NotLoaded || this.changeFourthAutoRouteWarningInterval != localValue)
				{
					this.LoadSpan.ChangeFourthAutoRouteWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.changeFourthAutoRouteWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Int starting at 0. For example, on a stored entity loaded with 2880, writing 2880 keeps
		/// the entry Loaded and writing 1440 marks it Dirty.
		/// </summary>
		protected int closureExceededThreshold;
		public virtual int ClosureExceededThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ClosureExceededThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ClosureExceededThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ClosureExceededThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.closureExceededThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ClosureExceededThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ClosureExceededThreshold.State == LoadSpanState.NotLoaded || this.closureExceededThreshold != localValue)
				{
					this.LoadSpan.ClosureExceededThreshold.SetState(LoadSpanState.Dirty);
				}

				this.closureExceededThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Warning interval paired by name with ClosureExceededThreshold, but stored and tracked on
		/// its own entry.
		/// </summary>
		protected int closureWarningInterval;
		public virtual int ClosureWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ClosureWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ClosureWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ClosureWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.closureWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ClosureWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ClosureWarningInterval.State == LoadSpanState.NotLoaded || this.closureWarningInterval != localValue)
				{
					this.LoadSpan.ClosureWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.closureWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Int starting at 0 with its own entry. A read during IsLoading returns the current field
		/// without filling.
		/// </summary>
		protected int acknowledgmentExceededThreshold;
		public virtual int AcknowledgmentExceededThreshold
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.AcknowledgmentExceededThreshold.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.AcknowledgmentExceededThreshold.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AcknowledgmentExceededThreshold.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.acknowledgmentExceededThreshold;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AcknowledgmentExceededThreshold.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AcknowledgmentExceededThreshold.State == LoadSpanState.NotLoaded || this.acknowledgmentExceededThreshold != localValue)
				{
					this.LoadSpan.AcknowledgmentExceededThreshold.SetState(LoadSpanState.Dirty);
				}

				this.acknowledgmentExceededThreshold = localValue;
			}
		}
	
		/// <summary>
		/// Warning interval paired by name with AcknowledgmentExceededThreshold, independent of it
		/// in storage and state.
		/// </summary>
		protected int acknowledgmentWarningInterval;
		public virtual int AcknowledgmentWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.AcknowledgmentWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.AcknowledgmentWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AcknowledgmentWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.acknowledgmentWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AcknowledgmentWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AcknowledgmentWarningInterval.State == LoadSpanState.NotLoaded || this.acknowledgmentWarningInterval != localValue)
				{
					this.LoadSpan.AcknowledgmentWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.acknowledgmentWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Flag starting at false. On a new entity, writing true marks the entry Dirty; on a stored
		/// entity with a Loaded entry holding true, writing true again changes nothing.
		/// </summary>
		protected bool approvalRequired = false;
		public virtual bool ApprovalRequired
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ApprovalRequired.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ApprovalRequired.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ApprovalRequired.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.approvalRequired;
			}
			set
			{
				this.VerifyIsEditable();
				bool localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ApprovalRequired.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ApprovalRequired.State == LoadSpanState.NotLoaded || this.approvalRequired != localValue)
				{
					this.LoadSpan.ApprovalRequired.SetState(LoadSpanState.Dirty);
				}

				this.approvalRequired = localValue;
			}
		}
	
		/// <summary>
		/// Change-prefixed flag, separate from ApprovalRequired. Setting one never changes or
		/// dirties the other.
		/// </summary>
		protected bool changeApprovalRequired = false;
		public virtual bool ChangeApprovalRequired
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeApprovalRequired.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeApprovalRequired.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeApprovalRequired.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeApprovalRequired;
			}
			set
			{
				this.VerifyIsEditable();
				bool localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeApprovalRequired.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeApprovalRequired.State == LoadSpanState.NotLoaded || this.changeApprovalRequired != localValue)
				{
					this.LoadSpan.ChangeApprovalRequired.SetState(LoadSpanState.Dirty);
				}

				this.changeApprovalRequired = localValue;
			}
		}
	
		/// <summary>
		/// Flag starting at false, stored through the same editability check as every other
		/// setting. Setting it here only records the value and its Dirty state.
		/// </summary>
		protected bool pendingDeletion = false;
		public virtual bool PendingDeletion
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.PendingDeletion.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.pendingDeletion;
			}
			set
			{
				this.VerifyIsEditable();
				bool localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || this.pendingDeletion != localValue)
				{
					this.LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}

				this.pendingDeletion = localValue;
			}
		}
	
		/// <summary>
		/// Int starting at 0, stored as written. For example, on a Loaded entry holding 24, writing
		/// 48 marks it Dirty.
		/// </summary>
		protected int scheduledImplementationDateWarningInterval;
		public virtual int ScheduledImplementationDateWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ScheduledImplementationDateWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ScheduledImplementationDateWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ScheduledImplementationDateWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.scheduledImplementationDateWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ScheduledImplementationDateWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ScheduledImplementationDateWarningInterval.State == LoadSpanState.NotLoaded || this.scheduledImplementationDateWarningInterval != localValue)
				{
					this.LoadSpan.ScheduledImplementationDateWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.scheduledImplementationDateWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Int starting at 0 with its own load entry. The first read of a stored entity outside a
		/// load calls Fill.
		/// </summary>
		protected int reviewDateWarningInterval;
		public virtual int ReviewDateWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ReviewDateWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ReviewDateWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReviewDateWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.reviewDateWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ReviewDateWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ReviewDateWarningInterval.State == LoadSpanState.NotLoaded || this.reviewDateWarningInterval != localValue)
				{
					this.LoadSpan.ReviewDateWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.reviewDateWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// Int starting at 0, the last of the plain int settings. Like the others, it accepts
		/// negatives and applies no unit conversion.
		/// </summary>
		protected int dueDateWarningInterval;
		public virtual int DueDateWarningInterval
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.DueDateWarningInterval.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.DueDateWarningInterval.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DueDateWarningInterval.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.dueDateWarningInterval;
			}
			set
			{
				this.VerifyIsEditable();
				int localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DueDateWarningInterval.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DueDateWarningInterval.State == LoadSpanState.NotLoaded || this.dueDateWarningInterval != localValue)
				{
					this.LoadSpan.DueDateWarningInterval.SetState(LoadSpanState.Dirty);
				}

				this.dueDateWarningInterval = localValue;
			}
		}
	
		/// <summary>
		/// WeekDays value starting at the enum's zero value, cast from 0. It is compared with !=
		/// like any enum, so only an exact value match counts as no change.
		/// </summary>
		protected WeekDays daysOpen = (WeekDays)0;
		public virtual WeekDays DaysOpen
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.DaysOpen.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.DaysOpen.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DaysOpen.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.daysOpen;
			}
			set
			{
				this.VerifyIsEditable();
				WeekDays localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DaysOpen.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DaysOpen.State == LoadSpanState.NotLoaded || this.daysOpen != localValue)
				{
					this.LoadSpan.DaysOpen.SetState(LoadSpanState.Dirty);
				}

				this.daysOpen = localValue;
			}
		}
		/// <summary>
		/// Starts at -1 cast to EscalationTypes, not at the enum's zero value. Any code testing for
		/// an unset value must compare against that same cast; writing 0 to a new entity marks the
		/// entry Dirty, and the field becomes 0.
		/// </summary>
		protected EscalationTypes escalationType = (EscalationTypes)(-1);
		public virtual EscalationTypes EscalationType
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.EscalationType.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.EscalationType.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.EscalationType.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.escalationType;
			}
			set
			{
				this.VerifyIsEditable();
				EscalationTypes localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.EscalationType.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EscalationType.State == LoadSpanState.NotLoaded || this.escalationType != localValue)
				{
					this.LoadSpan.EscalationType.SetState(LoadSpanState.Dirty);
				}

				this.escalationType = localValue;
			}
		}
		/// <summary>
		/// Also starts at -1 cast to its enum. For example, on a stored entity whose entry is
		/// NotLoaded, the first read outside a load calls Fill and returns whatever the field then
		/// holds, which stays -1 if Fill does not set it.
		/// </summary>
		protected IncidentEscalationRouteMethod routeMethod = (IncidentEscalationRouteMethod)(-1);
		public virtual IncidentEscalationRouteMethod RouteMethod
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.RouteMethod.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.RouteMethod.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.RouteMethod.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.routeMethod;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentEscalationRouteMethod localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.RouteMethod.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RouteMethod.State == LoadSpanState.NotLoaded || this.routeMethod != localValue)
				{
					this.LoadSpan.RouteMethod.SetState(LoadSpanState.Dirty);
				}

				this.routeMethod = localValue;
			}
		}
		/// <summary>
		/// First of the IncidentNotificationRecipient settings, each starting at the enum value
		/// cast from 0 and each tracked by its own entry. Writing the same enum value on a Loaded
		/// entry leaves it Loaded.
		/// </summary>
		protected IncidentNotificationRecipient desktopIncidentCreateWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient DesktopIncidentCreateWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.DesktopIncidentCreateWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.DesktopIncidentCreateWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DesktopIncidentCreateWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.desktopIncidentCreateWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DesktopIncidentCreateWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DesktopIncidentCreateWhoToNotify.State == LoadSpanState.NotLoaded || this.desktopIncidentCreateWhoToNotify != localValue)
				{
					this.LoadSpan.DesktopIncidentCreateWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.desktopIncidentCreateWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting starting at the zero value. On a new entity, writing that zero value
		/// still marks the entry Dirty, since the entry starts NotLoaded.
		/// </summary>
		protected IncidentNotificationRecipient eudIncidentCreateWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient EudIncidentCreateWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.EudIncidentCreateWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.EudIncidentCreateWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.EudIncidentCreateWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.eudIncidentCreateWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.EudIncidentCreateWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EudIncidentCreateWhoToNotify.State == LoadSpanState.NotLoaded || this.eudIncidentCreateWhoToNotify != localValue)
				{
					this.LoadSpan.EudIncidentCreateWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.eudIncidentCreateWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting with its own entry. A stored entity reading it for the first time
		/// outside a load calls Fill once, with the log written only if Load was unset.
		/// </summary>
		protected IncidentNotificationRecipient emailIncidentCreateWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient EmailIncidentCreateWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.EmailIncidentCreateWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.EmailIncidentCreateWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.EmailIncidentCreateWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.emailIncidentCreateWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.EmailIncidentCreateWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EmailIncidentCreateWhoToNotify.State == LoadSpanState.NotLoaded || this.emailIncidentCreateWhoToNotify != localValue)
				{
					this.LoadSpan.EmailIncidentCreateWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.emailIncidentCreateWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting compared by exact enum value. Any change from the held value outside a
		/// load makes the entry Dirty.
		/// </summary>
		protected IncidentNotificationRecipient incidentRouteWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient IncidentRouteWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.IncidentRouteWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.IncidentRouteWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IncidentRouteWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.incidentRouteWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.IncidentRouteWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncidentRouteWhoToNotify.State == LoadSpanState.NotLoaded || this.incidentRouteWhoToNotify != localValue)
				{
					this.LoadSpan.IncidentRouteWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.incidentRouteWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting starting at the zero value. During IsLoading, a write records the
		/// entry as Loaded whatever value is given.
		/// </summary>
		protected IncidentNotificationRecipient customerHistoryAddWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient CustomerHistoryAddWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.CustomerHistoryAddWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.CustomerHistoryAddWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CustomerHistoryAddWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.customerHistoryAddWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.CustomerHistoryAddWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CustomerHistoryAddWhoToNotify.State == LoadSpanState.NotLoaded || this.customerHistoryAddWhoToNotify != localValue)
				{
					this.LoadSpan.CustomerHistoryAddWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.customerHistoryAddWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting, independent of IncludeResolutionInClosureNotification and of every
		/// other closure-related member.
		/// </summary>
		protected IncidentNotificationRecipient incidentClosureWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient IncidentClosureWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.IncidentClosureWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.IncidentClosureWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IncidentClosureWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.incidentClosureWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.IncidentClosureWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncidentClosureWhoToNotify.State == LoadSpanState.NotLoaded || this.incidentClosureWhoToNotify != localValue)
				{
					this.LoadSpan.IncidentClosureWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.incidentClosureWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting with its own lazy fill. A new entity returns the zero value or
		/// whatever was set, without calling the service.
		/// </summary>
		protected IncidentNotificationRecipient incidentReopenWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient IncidentReopenWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.IncidentReopenWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.IncidentReopenWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.IncidentReopenWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.incidentReopenWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.IncidentReopenWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncidentReopenWhoToNotify.State == LoadSpanState.NotLoaded || this.incidentReopenWhoToNotify != localValue)
				{
					this.LoadSpan.IncidentReopenWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.incidentReopenWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting paired by name with LowPriorityThreshold, but linked to it in no way
		/// here.
		/// </summary>
		protected IncidentNotificationRecipient lowPriorityWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient LowPriorityWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.LowPriorityWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.LowPriorityWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LowPriorityWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.lowPriorityWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.LowPriorityWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LowPriorityWhoToNotify.State == LoadSpanState.NotLoaded || this.lowPriorityWhoToNotify != localValue)
				{
					this.LoadSpan.LowPriorityWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.lowPriorityWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the low-level warning. Its entry is separate from
		/// LowPriorityWhoToNotify, so dirtying one leaves the other's state alone.
		/// </summary>
		protected IncidentNotificationRecipient lowPriorityWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient LowPriorityWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.LowPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.LowPriorityWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.LowPriorityWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.lowPriorityWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.LowPriorityWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.LowPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.lowPriorityWarningWhoToNotify != localValue)
				{
					this.LoadSpan.LowPriorityWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.lowPriorityWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting starting at the zero value. For example, if it is Loaded with some
		/// value and that same value is written, the state stays Loaded.
		/// </summary>
		protected IncidentNotificationRecipient mediumPriorityWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient MediumPriorityWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.MediumPriorityWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.MediumPriorityWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MediumPriorityWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.mediumPriorityWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MediumPriorityWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MediumPriorityWhoToNotify.State == LoadSpanState.NotLoaded || this.mediumPriorityWhoToNotify != localValue)
				{
					this.LoadSpan.MediumPriorityWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.mediumPriorityWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the medium-level warning, tracked on its own entry.
		/// </summary>
		protected IncidentNotificationRecipient mediumPriorityWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient MediumPriorityWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.MediumPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.MediumPriorityWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.MediumPriorityWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.mediumPriorityWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.MediumPriorityWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.MediumPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.mediumPriorityWarningWhoToNotify != localValue)
				{
					this.LoadSpan.MediumPriorityWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.mediumPriorityWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the high level. A read during IsLoading never calls Fill,
		/// regardless of the entry's state.
		/// </summary>
		protected IncidentNotificationRecipient highPriorityWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient HighPriorityWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.HighPriorityWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.HighPriorityWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.HighPriorityWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.highPriorityWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.HighPriorityWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.HighPriorityWhoToNotify.State == LoadSpanState.NotLoaded || this.highPriorityWhoToNotify != localValue)
				{
					this.LoadSpan.HighPriorityWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.highPriorityWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the high-level warning, with the same NotLoaded-or-changed Dirty
		/// rule.
		/// </summary>
		protected IncidentNotificationRecipient highPriorityWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient HighPriorityWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.HighPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.HighPriorityWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.HighPriorityWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.highPriorityWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.HighPriorityWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.HighPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.highPriorityWarningWhoToNotify != localValue)
				{
					this.LoadSpan.HighPriorityWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.highPriorityWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the emergency level, starting at the enum value cast from 0.
		/// </summary>
		protected IncidentNotificationRecipient emergencyPriorityWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient EmergencyPriorityWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.EmergencyPriorityWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.EmergencyPriorityWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.EmergencyPriorityWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.emergencyPriorityWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.EmergencyPriorityWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EmergencyPriorityWhoToNotify.State == LoadSpanState.NotLoaded || this.emergencyPriorityWhoToNotify != localValue)
				{
					this.LoadSpan.EmergencyPriorityWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.emergencyPriorityWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the emergency-level warning. Once Dirty, it stays Dirty through
		/// any later write made here.
		/// </summary>
		protected IncidentNotificationRecipient emergencyPriorityWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient EmergencyPriorityWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.EmergencyPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.EmergencyPriorityWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.EmergencyPriorityWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.emergencyPriorityWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.EmergencyPriorityWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.EmergencyPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.emergencyPriorityWarningWhoToNotify != localValue)
				{
					this.LoadSpan.EmergencyPriorityWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.emergencyPriorityWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// First of eight recipient settings for the numbered auto-route steps. Each has its own
		/// field and entry, and a value on one step is not copied to another.
		/// </summary>
		protected IncidentNotificationRecipient firstAutoRouteWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient FirstAutoRouteWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FirstAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FirstAutoRouteWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FirstAutoRouteWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.firstAutoRouteWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FirstAutoRouteWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FirstAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded || this.firstAutoRouteWhoToNotify != localValue)
				{
					this.LoadSpan.FirstAutoRouteWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.firstAutoRouteWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the first auto-route warning, independent of
		/// FirstAutoRouteWhoToNotify.
		/// </summary>
		protected IncidentNotificationRecipient firstAutoRouteWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient FirstAutoRouteWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FirstAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FirstAutoRouteWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FirstAutoRouteWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.firstAutoRouteWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FirstAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FirstAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.firstAutoRouteWarningWhoToNotify != localValue)
				{
					this.LoadSpan.FirstAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.firstAutoRouteWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the second auto-route step. The first read of a stored entity
		/// outside a load calls Fill for the whole entity.
		/// </summary>
		protected IncidentNotificationRecipient secondAutoRouteWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient SecondAutoRouteWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SecondAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SecondAutoRouteWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SecondAutoRouteWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.secondAutoRouteWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SecondAutoRouteWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SecondAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded || this.secondAutoRouteWhoToNotify != localValue)
				{
					this.LoadSpan.SecondAutoRouteWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.secondAutoRouteWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the second auto-route warning, starting at the zero value.
		/// </summary>
		protected IncidentNotificationRecipient secondAutoRouteWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient SecondAutoRouteWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.SecondAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.SecondAutoRouteWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.SecondAutoRouteWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.secondAutoRouteWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.SecondAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SecondAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.secondAutoRouteWarningWhoToNotify != localValue)
				{
					this.LoadSpan.SecondAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.secondAutoRouteWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the third auto-route step. It is compared by exact value before
		/// the entry is marked Dirty.
		/// </summary>
		protected IncidentNotificationRecipient thirdAutoRouteWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ThirdAutoRouteWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ThirdAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ThirdAutoRouteWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ThirdAutoRouteWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.thirdAutoRouteWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ThirdAutoRouteWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ThirdAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded || this.thirdAutoRouteWhoToNotify != localValue)
				{
					this.LoadSpan.ThirdAutoRouteWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.thirdAutoRouteWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the third auto-route warning, with its own load entry.
		/// </summary>
		protected IncidentNotificationRecipient thirdAutoRouteWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ThirdAutoRouteWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ThirdAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ThirdAutoRouteWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ThirdAutoRouteWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.thirdAutoRouteWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ThirdAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ThirdAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.thirdAutoRouteWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ThirdAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.thirdAutoRouteWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the fourth auto-route step. During a load, a write marks it Loaded
		/// even when the value is unchanged.
		/// </summary>
		protected IncidentNotificationRecipient fourthAutoRouteWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient FourthAutoRouteWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FourthAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FourthAutoRouteWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FourthAutoRouteWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.fourthAutoRouteWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FourthAutoRouteWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FourthAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded || this.fourthAutoRouteWhoToNotify != localValue)
				{
					this.LoadSpan.FourthAutoRouteWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.fourthAutoRouteWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the fourth auto-route warning, the last of the incident-side
		/// auto-route recipients.
		/// </summary>
		protected IncidentNotificationRecipient fourthAutoRouteWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient FourthAutoRouteWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FourthAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.FourthAutoRouteWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FourthAutoRouteWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.fourthAutoRouteWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FourthAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FourthAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.fourthAutoRouteWarningWhoToNotify != localValue)
				{
					this.LoadSpan.FourthAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.fourthAutoRouteWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// First of the change-prefixed recipient settings, separate from LowPriorityWhoToNotify in
		/// both value and entry.
		/// </summary>
		protected IncidentNotificationRecipient changeLowPriorityWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeLowPriorityWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeLowPriorityWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeLowPriorityWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeLowPriorityWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeLowPriorityWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeLowPriorityWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeLowPriorityWhoToNotify.State == LoadSpanState.NotLoaded || this.changeLowPriorityWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeLowPriorityWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeLowPriorityWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the low-level warning. Writing the zero value on a
		/// new entity marks it Dirty.
		/// </summary>
		protected IncidentNotificationRecipient changeLowPriorityWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeLowPriorityWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeLowPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeLowPriorityWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeLowPriorityWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeLowPriorityWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeLowPriorityWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeLowPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeLowPriorityWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeLowPriorityWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeLowPriorityWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the medium level, starting at the enum value cast
		/// from 0.
		/// </summary>
		protected IncidentNotificationRecipient changeMediumPriorityWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeMediumPriorityWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeMediumPriorityWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeMediumPriorityWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeMediumPriorityWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeMediumPriorityWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeMediumPriorityWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeMediumPriorityWhoToNotify.State == LoadSpanState.NotLoaded || this.changeMediumPriorityWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeMediumPriorityWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeMediumPriorityWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the medium-level warning, with its own entry.
		/// </summary>
		protected IncidentNotificationRecipient changeMediumPriorityWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeMediumPriorityWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeMediumPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeMediumPriorityWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeMediumPriorityWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeMediumPriorityWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeMediumPriorityWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeMediumPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeMediumPriorityWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeMediumPriorityWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeMediumPriorityWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the high level. A new entity reads it without any
		/// service call.
		/// </summary>
		protected IncidentNotificationRecipient changeHighPriorityWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeHighPriorityWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeHighPriorityWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeHighPriorityWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeHighPriorityWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeHighPriorityWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeHighPriorityWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeHighPriorityWhoToNotify.State == LoadSpanState.NotLoaded || this.changeHighPriorityWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeHighPriorityWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeHighPriorityWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the high-level warning. It becomes Dirty on the
		/// first write outside a load unless it was Loaded with the same value.
		/// </summary>
		protected IncidentNotificationRecipient changeHighPriorityWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeHighPriorityWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeHighPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeHighPriorityWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeHighPriorityWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeHighPriorityWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeHighPriorityWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeHighPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeHighPriorityWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeHighPriorityWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeHighPriorityWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the emergency level, tracked independently of
		/// EmergencyPriorityWhoToNotify.
		/// </summary>
		protected IncidentNotificationRecipient changeEmergencyPriorityWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeEmergencyPriorityWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeEmergencyPriorityWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeEmergencyPriorityWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeEmergencyPriorityWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeEmergencyPriorityWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeEmergencyPriorityWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeEmergencyPriorityWhoToNotify.State == LoadSpanState.NotLoaded || this.changeEmergencyPriorityWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeEmergencyPriorityWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeEmergencyPriorityWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the emergency-level warning, starting at the zero
		/// value.
		/// </summary>
		protected IncidentNotificationRecipient changeEmergencyPriorityWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeEmergencyPriorityWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeEmergencyPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeEmergencyPriorityWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeEmergencyPriorityWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeEmergencyPriorityWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeEmergencyPriorityWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeEmergencyPriorityWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeEmergencyPriorityWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeEmergencyPriorityWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeEmergencyPriorityWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the first auto-route step, with its own lazy fill.
		/// </summary>
		protected IncidentNotificationRecipient changeFirstAutoRouteWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeFirstAutoRouteWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeFirstAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeFirstAutoRouteWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeFirstAutoRouteWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeFirstAutoRouteWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeFirstAutoRouteWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeFirstAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded || this.changeFirstAutoRouteWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeFirstAutoRouteWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeFirstAutoRouteWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the first auto-route warning.
		/// </summary>
		protected IncidentNotificationRecipient changeFirstAutoRouteWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeFirstAutoRouteWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeFirstAutoRouteWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeFirstAutoRouteWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeFirstAutoRouteWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeFirstAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeFirstAutoRouteWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Member named as it stands, with a repeated prefix. It is its own field with its own
		/// entry, distinct from ChangeFirstAutoRouteWarningWhoToNotify, so writing one leaves the
		/// other's value and state unchanged.
		/// </summary>
		protected IncidentNotificationRecipient changeChangeFirstAutoRouteWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeChangeFirstAutoRouteWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeChangeFirstAutoRouteWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeChangeFirstAutoRouteWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeChangeFirstAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeChangeFirstAutoRouteWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the second auto-route step, starting at the zero
		/// value.
		/// </summary>
		protected IncidentNotificationRecipient changeSecondAutoRouteWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeSecondAutoRouteWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeSecondAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeSecondAutoRouteWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeSecondAutoRouteWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeSecondAutoRouteWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeSecondAutoRouteWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeSecondAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded || this.changeSecondAutoRouteWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeSecondAutoRouteWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeSecondAutoRouteWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the second auto-route warning. A read during
		/// IsLoading returns the field without filling.
		/// </summary>
		protected IncidentNotificationRecipient changeSecondAutoRouteWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeSecondAutoRouteWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeSecondAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeSecondAutoRouteWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeSecondAutoRouteWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeSecondAutoRouteWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeSecondAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeSecondAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeSecondAutoRouteWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeSecondAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeSecondAutoRouteWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the third auto-route step, compared by exact enum
		/// value.
		/// </summary>
		protected IncidentNotificationRecipient changeThirdAutoRouteWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeThirdAutoRouteWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeThirdAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeThirdAutoRouteWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeThirdAutoRouteWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeThirdAutoRouteWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeThirdAutoRouteWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeThirdAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded || this.changeThirdAutoRouteWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeThirdAutoRouteWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeThirdAutoRouteWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the third auto-route warning, with its own entry.
		/// </summary>
		protected IncidentNotificationRecipient changeThirdAutoRouteWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeThirdAutoRouteWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeThirdAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeThirdAutoRouteWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeThirdAutoRouteWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeThirdAutoRouteWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeThirdAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeThirdAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeThirdAutoRouteWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeThirdAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeThirdAutoRouteWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the fourth auto-route step.
		/// </summary>
		protected IncidentNotificationRecipient changeFourthAutoRouteWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeFourthAutoRouteWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeFourthAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeFourthAutoRouteWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeFourthAutoRouteWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeFourthAutoRouteWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeFourthAutoRouteWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeFourthAutoRouteWhoToNotify.State == LoadSpanState.NotLoaded || this.changeFourthAutoRouteWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeFourthAutoRouteWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeFourthAutoRouteWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting for the fourth auto-route warning, the last of the
		/// change-prefixed step recipients.
		/// </summary>
		protected IncidentNotificationRecipient changeFourthAutoRouteWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeFourthAutoRouteWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeFourthAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeFourthAutoRouteWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeFourthAutoRouteWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeFourthAutoRouteWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeFourthAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeFourthAutoRouteWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeFourthAutoRouteWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeFourthAutoRouteWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeFourthAutoRouteWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting paired by name with ClosureExceededThreshold, with no link to it
		/// enforced here.
		/// </summary>
		protected IncidentNotificationRecipient closureExceededWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ClosureExceededWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ClosureExceededWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ClosureExceededWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ClosureExceededWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.closureExceededWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ClosureExceededWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ClosureExceededWhoToNotify.State == LoadSpanState.NotLoaded || this.closureExceededWhoToNotify != localValue)
				{
					this.LoadSpan.ClosureExceededWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.closureExceededWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting paired by name with ClosureWarningInterval, and stored on its own
		/// entry.
		/// </summary>
		protected IncidentNotificationRecipient closureWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ClosureWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ClosureWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ClosureWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ClosureWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.closureWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ClosureWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ClosureWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.closureWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ClosureWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.closureWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting starting at the zero value. The first read of a stored entity outside
		/// a load calls Fill.
		/// </summary>
		protected IncidentNotificationRecipient acknowledgmentWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient AcknowledgmentWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.AcknowledgmentWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.AcknowledgmentWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AcknowledgmentWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.acknowledgmentWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AcknowledgmentWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AcknowledgmentWhoToNotify.State == LoadSpanState.NotLoaded || this.acknowledgmentWhoToNotify != localValue)
				{
					this.LoadSpan.AcknowledgmentWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.acknowledgmentWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting paired by name with AcknowledgmentExceededThreshold, with independent
		/// dirty tracking.
		/// </summary>
		protected IncidentNotificationRecipient acknowledgmentExceededWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient AcknowledgmentExceededWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.AcknowledgmentExceededWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.AcknowledgmentExceededWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AcknowledgmentExceededWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.acknowledgmentExceededWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AcknowledgmentExceededWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AcknowledgmentExceededWhoToNotify.State == LoadSpanState.NotLoaded || this.acknowledgmentExceededWhoToNotify != localValue)
				{
					this.LoadSpan.AcknowledgmentExceededWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.acknowledgmentExceededWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting paired by name with AcknowledgmentWarningInterval. A write during
		/// IsLoading marks its entry Loaded.
		/// </summary>
		protected IncidentNotificationRecipient acknowledgmentWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient AcknowledgmentWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.AcknowledgmentWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.AcknowledgmentWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.AcknowledgmentWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.acknowledgmentWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.AcknowledgmentWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.AcknowledgmentWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.acknowledgmentWarningWhoToNotify != localValue)
				{
					this.LoadSpan.AcknowledgmentWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.acknowledgmentWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting starting at the enum value cast from 0, with the standard
		/// NotLoaded-or-changed Dirty rule.
		/// </summary>
		protected IncidentNotificationRecipient convertedWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ConvertedWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ConvertedWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ConvertedWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ConvertedWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.convertedWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ConvertedWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ConvertedWhoToNotify.State == LoadSpanState.NotLoaded || this.convertedWhoToNotify != localValue)
				{
					this.LoadSpan.ConvertedWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.convertedWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting for the converted warning, tracked separately from
		/// ConvertedWhoToNotify.
		/// </summary>
		protected IncidentNotificationRecipient convertedWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ConvertedWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ConvertedWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ConvertedWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ConvertedWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.convertedWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ConvertedWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ConvertedWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.convertedWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ConvertedWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.convertedWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting with its own entry. A new entity returns the held value without any
		/// fill.
		/// </summary>
		protected IncidentNotificationRecipient pendingAssignmentWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient PendingAssignmentWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.PendingAssignmentWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.PendingAssignmentWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PendingAssignmentWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.pendingAssignmentWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.PendingAssignmentWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.PendingAssignmentWhoToNotify.State == LoadSpanState.NotLoaded || this.pendingAssignmentWhoToNotify != localValue)
				{
					this.LoadSpan.PendingAssignmentWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.pendingAssignmentWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// First of six EntityTypes settings, each starting at the enum value cast from 0. Nothing
		/// here stops the first, second and third checks from holding the same value.
		/// </summary>
		protected EntityTypes approvalEntityToCheckFirst = (EntityTypes)(0);
		public virtual EntityTypes ApprovalEntityToCheckFirst
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ApprovalEntityToCheckFirst.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ApprovalEntityToCheckFirst.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ApprovalEntityToCheckFirst.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.approvalEntityToCheckFirst;
			}
			set
			{
				this.VerifyIsEditable();
				EntityTypes localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ApprovalEntityToCheckFirst.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ApprovalEntityToCheckFirst.State == LoadSpanState.NotLoaded || this.approvalEntityToCheckFirst != localValue)
				{
					this.LoadSpan.ApprovalEntityToCheckFirst.SetState(LoadSpanState.Dirty);
				}

				this.approvalEntityToCheckFirst = localValue;
			}
		}
		/// <summary>
		/// Second entry of the approval check order. Its value is stored as written, so it may
		/// repeat the first.
		/// </summary>
		protected EntityTypes approvalEntityToCheckSecond = (EntityTypes)(0);
		public virtual EntityTypes ApprovalEntityToCheckSecond
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ApprovalEntityToCheckSecond.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ApprovalEntityToCheckSecond.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ApprovalEntityToCheckSecond.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.approvalEntityToCheckSecond;
			}
			set
			{
				this.VerifyIsEditable();
				EntityTypes localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ApprovalEntityToCheckSecond.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ApprovalEntityToCheckSecond.State == LoadSpanState.NotLoaded || this.approvalEntityToCheckSecond != localValue)
				{
					this.LoadSpan.ApprovalEntityToCheckSecond.SetState(LoadSpanState.Dirty);
				}

				this.approvalEntityToCheckSecond = localValue;
			}
		}
		/// <summary>
		/// Third entry of the approval check order, starting at the zero value, with its own lazy
		/// fill.
		/// </summary>
		protected EntityTypes approvalEntityToCheckThird = (EntityTypes)(0);
		public virtual EntityTypes ApprovalEntityToCheckThird
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ApprovalEntityToCheckThird.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ApprovalEntityToCheckThird.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ApprovalEntityToCheckThird.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.approvalEntityToCheckThird;
			}
			set
			{
				this.VerifyIsEditable();
				EntityTypes localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ApprovalEntityToCheckThird.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ApprovalEntityToCheckThird.State == LoadSpanState.NotLoaded || this.approvalEntityToCheckThird != localValue)
				{
					this.LoadSpan.ApprovalEntityToCheckThird.SetState(LoadSpanState.Dirty);
				}

				this.approvalEntityToCheckThird = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed first approval check, separate from ApprovalEntityToCheckFirst in both
		/// value and entry.
		/// </summary>
		protected EntityTypes changeApprovalEntityToCheckFirst = (EntityTypes)(0);
		public virtual EntityTypes ChangeApprovalEntityToCheckFirst
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeApprovalEntityToCheckFirst.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeApprovalEntityToCheckFirst.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeApprovalEntityToCheckFirst.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeApprovalEntityToCheckFirst;
			}
			set
			{
				this.VerifyIsEditable();
				EntityTypes localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeApprovalEntityToCheckFirst.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeApprovalEntityToCheckFirst.State == LoadSpanState.NotLoaded || this.changeApprovalEntityToCheckFirst != localValue)
				{
					this.LoadSpan.ChangeApprovalEntityToCheckFirst.SetState(LoadSpanState.Dirty);
				}

				this.changeApprovalEntityToCheckFirst = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed second approval check. Writing the zero value to a new entity marks its
		/// entry Dirty.
		/// </summary>
		protected EntityTypes changeApprovalEntityToCheckSecond = (EntityTypes)(0);
		public virtual EntityTypes ChangeApprovalEntityToCheckSecond
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeApprovalEntityToCheckSecond.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeApprovalEntityToCheckSecond.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeApprovalEntityToCheckSecond.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeApprovalEntityToCheckSecond;
			}
			set
			{
				this.VerifyIsEditable();
				EntityTypes localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeApprovalEntityToCheckSecond.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeApprovalEntityToCheckSecond.State == LoadSpanState.NotLoaded || this.changeApprovalEntityToCheckSecond != localValue)
				{
					this.LoadSpan.ChangeApprovalEntityToCheckSecond.SetState(LoadSpanState.Dirty);
				}

				this.changeApprovalEntityToCheckSecond = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed third approval check, the last EntityTypes setting.
		/// </summary>
		protected EntityTypes changeApprovalEntityToCheckThird = (EntityTypes)(0);
		public virtual EntityTypes ChangeApprovalEntityToCheckThird
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeApprovalEntityToCheckThird.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeApprovalEntityToCheckThird.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeApprovalEntityToCheckThird.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeApprovalEntityToCheckThird;
			}
			set
			{
				this.VerifyIsEditable();
				EntityTypes localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeApprovalEntityToCheckThird.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeApprovalEntityToCheckThird.State == LoadSpanState.NotLoaded || this.changeApprovalEntityToCheckThird != localValue)
				{
					this.LoadSpan.ChangeApprovalEntityToCheckThird.SetState(LoadSpanState.Dirty);
				}

				this.changeApprovalEntityToCheckThird = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed recipient setting starting at the zero value, with its own entry.
		/// </summary>
		protected IncidentNotificationRecipient changeCreationWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeCreationWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeCreationWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeCreationWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeCreationWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeCreationWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeCreationWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeCreationWhoToNotify.State == LoadSpanState.NotLoaded || this.changeCreationWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeCreationWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeCreationWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting, kept apart from ChangeCreationWhoToNotify so the two can hold
		/// different values.
		/// </summary>
		protected IncidentNotificationRecipient changeCustomerCreationWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeCustomerCreationWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeCustomerCreationWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeCustomerCreationWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeCustomerCreationWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeCustomerCreationWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeCustomerCreationWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeCustomerCreationWhoToNotify.State == LoadSpanState.NotLoaded || this.changeCustomerCreationWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeCustomerCreationWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeCustomerCreationWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting. The first read of a stored entity outside a load calls Fill for the
		/// whole entity.
		/// </summary>
		protected IncidentNotificationRecipient changeClosedWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeClosedWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeClosedWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeClosedWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeClosedWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeClosedWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeClosedWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeClosedWhoToNotify.State == LoadSpanState.NotLoaded || this.changeClosedWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeClosedWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeClosedWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting, compared by exact enum value before being marked Dirty.
		/// </summary>
		protected IncidentNotificationRecipient changeWorkHistoryAddWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeWorkHistoryAddWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeWorkHistoryAddWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeWorkHistoryAddWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeWorkHistoryAddWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeWorkHistoryAddWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeWorkHistoryAddWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeWorkHistoryAddWhoToNotify.State == LoadSpanState.NotLoaded || this.changeWorkHistoryAddWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeWorkHistoryAddWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeWorkHistoryAddWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting, independent of ChangeWorkHistoryAddWhoToNotify.
		/// </summary>
		protected IncidentNotificationRecipient changeCustomerWorkHistoryAddWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeCustomerWorkHistoryAddWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeCustomerWorkHistoryAddWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.State == LoadSpanState.NotLoaded || this.changeCustomerWorkHistoryAddWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeCustomerWorkHistoryAddWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeCustomerWorkHistoryAddWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting. During IsLoading, a write marks it Loaded whatever the value.
		/// </summary>
		protected IncidentNotificationRecipient changeReassignmentWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeReassignmentWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeReassignmentWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeReassignmentWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeReassignmentWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeReassignmentWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeReassignmentWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeReassignmentWhoToNotify.State == LoadSpanState.NotLoaded || this.changeReassignmentWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeReassignmentWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeReassignmentWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting paired by name with ScheduledImplementationDateWarningInterval, with
		/// no link enforced.
		/// </summary>
		protected IncidentNotificationRecipient scheduledImplementationWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ScheduledImplementationWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ScheduledImplementationWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ScheduledImplementationWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ScheduledImplementationWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.scheduledImplementationWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ScheduledImplementationWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ScheduledImplementationWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.scheduledImplementationWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ScheduledImplementationWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.scheduledImplementationWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting, separate from the warning variant above.
		/// </summary>
		protected IncidentNotificationRecipient scheduledImplementationWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ScheduledImplementationWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ScheduledImplementationWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ScheduledImplementationWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ScheduledImplementationWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.scheduledImplementationWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ScheduledImplementationWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ScheduledImplementationWhoToNotify.State == LoadSpanState.NotLoaded || this.scheduledImplementationWhoToNotify != localValue)
				{
					this.LoadSpan.ScheduledImplementationWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.scheduledImplementationWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting paired by name with ReviewDateWarningInterval.
		/// </summary>
		protected IncidentNotificationRecipient reviewWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ReviewWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ReviewWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ReviewWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReviewWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.reviewWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ReviewWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ReviewWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.reviewWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ReviewWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.reviewWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting with its own lazy fill, starting at the zero value.
		/// </summary>
		protected IncidentNotificationRecipient reviewWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ReviewWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ReviewWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ReviewWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ReviewWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.reviewWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ReviewWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ReviewWhoToNotify.State == LoadSpanState.NotLoaded || this.reviewWhoToNotify != localValue)
				{
					this.LoadSpan.ReviewWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.reviewWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting paired by name with DueDateWarningInterval.
		/// </summary>
		protected IncidentNotificationRecipient dueWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient DueWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.DueWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.DueWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DueWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.dueWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DueWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DueWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.dueWarningWhoToNotify != localValue)
				{
					this.LoadSpan.DueWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.dueWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting. Once Dirty, it stays Dirty on any later write made here.
		/// </summary>
		protected IncidentNotificationRecipient dueWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient DueWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.DueWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.DueWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.DueWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.dueWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.DueWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DueWhoToNotify.State == LoadSpanState.NotLoaded || this.dueWhoToNotify != localValue)
				{
					this.LoadSpan.DueWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.dueWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Recipient setting, starting at the enum value cast from 0.
		/// </summary>
		protected IncidentNotificationRecipient resultsRecordedWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ResultsRecordedWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ResultsRecordedWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ResultsRecordedWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ResultsRecordedWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.resultsRecordedWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ResultsRecordedWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ResultsRecordedWhoToNotify.State == LoadSpanState.NotLoaded || this.resultsRecordedWhoToNotify != localValue)
				{
					this.LoadSpan.ResultsRecordedWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.resultsRecordedWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed counterpart of ConvertedWhoToNotify, with a separate field and entry.
		/// </summary>
		protected IncidentNotificationRecipient changeConvertedWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeConvertedWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeConvertedWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeConvertedWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeConvertedWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeConvertedWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeConvertedWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeConvertedWhoToNotify.State == LoadSpanState.NotLoaded || this.changeConvertedWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeConvertedWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeConvertedWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed counterpart of ConvertedWarningWhoToNotify.
		/// </summary>
		protected IncidentNotificationRecipient changeConvertedWarningWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangeConvertedWarningWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeConvertedWarningWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeConvertedWarningWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangeConvertedWarningWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changeConvertedWarningWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeConvertedWarningWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeConvertedWarningWhoToNotify.State == LoadSpanState.NotLoaded || this.changeConvertedWarningWhoToNotify != localValue)
				{
					this.LoadSpan.ChangeConvertedWarningWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changeConvertedWarningWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// Change-prefixed counterpart of PendingAssignmentWhoToNotify, the last enum-valued
		/// setting.
		/// </summary>
		protected IncidentNotificationRecipient changePendingAssignmentWhoToNotify = (IncidentNotificationRecipient)(0);
		public virtual IncidentNotificationRecipient ChangePendingAssignmentWhoToNotify
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangePendingAssignmentWhoToNotify.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangePendingAssignmentWhoToNotify.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.ChangePendingAssignmentWhoToNotify.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				return this.changePendingAssignmentWhoToNotify;
			}
			set
			{
				this.VerifyIsEditable();
				IncidentNotificationRecipient localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangePendingAssignmentWhoToNotify.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangePendingAssignmentWhoToNotify.State == LoadSpanState.NotLoaded || this.changePendingAssignmentWhoToNotify != localValue)
				{
					this.LoadSpan.ChangePendingAssignmentWhoToNotify.SetState(LoadSpanState.Dirty);
				}

				this.changePendingAssignmentWhoToNotify = localValue;
			}
		}
		/// <summary>
		/// First of six ApprovalCycle references. The field may be null, but this getter never
		/// returns null. Whatever cycle it holds is made to use the ApprovalCycleToRunFirst entry
		/// of this entity's span and is marked read-only.
		/// </summary>
		protected ApprovalCycle approvalCycleToRunFirst;
		public virtual ApprovalCycle ApprovalCycleToRunFirst
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ApprovalCycleToRunFirst.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ApprovalCycleToRunFirst.Load)
					{
						this.LogLazyLoad();
						// Written through the LoadSpan property rather than the field, which has
						// the same effect here because the condition has already read the
						// property.
						this.LoadSpan.ApprovalCycleToRunFirst.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				// When the fill (or its absence, on a new entity) leaves the field null, an empty
				// placeholder cycle is created. A new entity therefore gets a fresh cycle on first
				// read rather than null. Creating it does not change the entry's State.
				if (this.approvalCycleToRunFirst == null)
				{
					this.approvalCycleToRunFirst = new ApprovalCycle();
					// Merge is handed the placeholder's own span while it is still the
					// placeholder's. Only afterwards does SetLoadSpan make the placeholder use
					// this entity's entry instead.
					this.LoadSpan.ApprovalCycleToRunFirst.Merge(this.approvalCycleToRunFirst.LoadSpan);
					this.approvalCycleToRunFirst.SetLoadSpan(this.LoadSpan.ApprovalCycleToRunFirst);
					// Any placeholder handed out is marked read-only.
					this.approvalCycleToRunFirst.SetReadOnly();
				}
				return this.approvalCycleToRunFirst;
			}
			set
			{
				this.VerifyIsEditable();
				ApprovalCycle localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ApprovalCycleToRunFirst.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ApprovalCycleToRunFirst.State == LoadSpanState.NotLoaded || this.approvalCycleToRunFirst != localValue)
				{
					// The comparison uses != between the held and new cycles, so assigning the
					// same cycle to a Loaded entry keeps it Loaded, and assigning null over a held
					// cycle counts as a change.
					this.LoadSpan.ApprovalCycleToRunFirst.SetState(LoadSpanState.Dirty);
				}

				this.approvalCycleToRunFirst = localValue;
				// Null is stored as given and skips the span steps. The next read then creates a
				// placeholder, because the getter replaces null.
				if(this.approvalCycleToRunFirst != null)
				{
					// If the cycle already uses this entry span, for example when it was obtained
					// from this getter earlier, the merge is skipped. Otherwise its span is merged
					// in first and then replaced.
					if(this.approvalCycleToRunFirst.LoadSpan != this.LoadSpan.ApprovalCycleToRunFirst)
					{
						this.LoadSpan.ApprovalCycleToRunFirst.Merge(this.approvalCycleToRunFirst.LoadSpan);
						this.approvalCycleToRunFirst.SetLoadSpan(this.LoadSpan.ApprovalCycleToRunFirst);
					}
					// Any non-null cycle stored here is passed to SetReadOnly, including one the
					// caller still holds a reference to.
					this.approvalCycleToRunFirst.SetReadOnly();
				}
			}
		}
	
		/// <summary>
		/// Second cycle reference, with the same placeholder, span-sharing and read-only handling
		/// as ApprovalCycleToRunFirst but on the ApprovalCycleEntityCheckDefault entry.
		/// </summary>
		protected ApprovalCycle approvalCycleEntityCheckDefault;
		public virtual ApprovalCycle ApprovalCycleEntityCheckDefault
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ApprovalCycleEntityCheckDefault.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ApprovalCycleEntityCheckDefault.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ApprovalCycleEntityCheckDefault.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				// A placeholder is created only when the field is null after the optional fill. A
				// cycle that Fill stored is returned as it is, without the span steps applied
				// here.
				if (this.approvalCycleEntityCheckDefault == null)
				{
					this.approvalCycleEntityCheckDefault = new ApprovalCycle();
					this.LoadSpan.ApprovalCycleEntityCheckDefault.Merge(this.approvalCycleEntityCheckDefault.LoadSpan);
					this.approvalCycleEntityCheckDefault.SetLoadSpan(this.LoadSpan.ApprovalCycleEntityCheckDefault);
					this.approvalCycleEntityCheckDefault.SetReadOnly();
				}
				return this.approvalCycleEntityCheckDefault;
			}
			set
			{
				this.VerifyIsEditable();
				ApprovalCycle localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ApprovalCycleEntityCheckDefault.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ApprovalCycleEntityCheckDefault.State == LoadSpanState.NotLoaded || this.approvalCycleEntityCheckDefault != localValue)
				{
					this.LoadSpan.ApprovalCycleEntityCheckDefault.SetState(LoadSpanState.Dirty);
				}

				// Stored before the span handling, so the checks below act on the newly assigned
				// cycle.
				this.approvalCycleEntityCheckDefault = localValue;
				if(this.approvalCycleEntityCheckDefault != null)
				{
					if(this.approvalCycleEntityCheckDefault.LoadSpan != this.LoadSpan.ApprovalCycleEntityCheckDefault)
					{
						this.LoadSpan.ApprovalCycleEntityCheckDefault.Merge(this.approvalCycleEntityCheckDefault.LoadSpan);
						this.approvalCycleEntityCheckDefault.SetLoadSpan(this.LoadSpan.ApprovalCycleEntityCheckDefault);
					}
					this.approvalCycleEntityCheckDefault.SetReadOnly();
				}
			}
		}
	
		/// <summary>
		/// Third cycle reference, tracked on the ApprovalCycleToRunLast entry.
		/// </summary>
		protected ApprovalCycle approvalCycleToRunLast;
		public virtual ApprovalCycle ApprovalCycleToRunLast
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ApprovalCycleToRunLast.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ApprovalCycleToRunLast.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ApprovalCycleToRunLast.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				if (this.approvalCycleToRunLast == null)
				{
					// The fresh placeholder is built with the parameterless constructor, so
					// whatever defaults ApprovalCycle sets there are what a new entity sees.
					this.approvalCycleToRunLast = new ApprovalCycle();
					this.LoadSpan.ApprovalCycleToRunLast.Merge(this.approvalCycleToRunLast.LoadSpan);
					this.approvalCycleToRunLast.SetLoadSpan(this.LoadSpan.ApprovalCycleToRunLast);
					this.approvalCycleToRunLast.SetReadOnly();
				}
				return this.approvalCycleToRunLast;
			}
			set
			{
				this.VerifyIsEditable();
				ApprovalCycle localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ApprovalCycleToRunLast.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ApprovalCycleToRunLast.State == LoadSpanState.NotLoaded || this.approvalCycleToRunLast != localValue)
				{
					this.LoadSpan.ApprovalCycleToRunLast.SetState(LoadSpanState.Dirty);
				}

				this.approvalCycleToRunLast = localValue;
				if(this.approvalCycleToRunLast != null)
				{
					// The check compares the cycle's LoadSpan with this entity's entry span. For
					// example, assigning a cycle read from a different agreement makes this entry
					// merge that cycle's span, after which the cycle uses this entry span.
					if(this.approvalCycleToRunLast.LoadSpan != this.LoadSpan.ApprovalCycleToRunLast)
					{
						this.LoadSpan.ApprovalCycleToRunLast.Merge(this.approvalCycleToRunLast.LoadSpan);
						this.approvalCycleToRunLast.SetLoadSpan(this.LoadSpan.ApprovalCycleToRunLast);
					}
					this.approvalCycleToRunLast.SetReadOnly();
				}
			}
		}
	
		/// <summary>
		/// Change-prefixed cycle reference, separate from ApprovalCycleToRunFirst and tracked on
		/// its own entry.
		/// </summary>
		protected ApprovalCycle changeApprovalCycleToRunFirst;
		public virtual ApprovalCycle ChangeApprovalCycleToRunFirst
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeApprovalCycleToRunFirst.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeApprovalCycleToRunFirst.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ChangeApprovalCycleToRunFirst.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				// The placeholder branch also runs on entities with IsLoading set, since it does
				// not depend on the fill condition above.
				if (this.changeApprovalCycleToRunFirst == null)
				{
					this.changeApprovalCycleToRunFirst = new ApprovalCycle();
					this.LoadSpan.ChangeApprovalCycleToRunFirst.Merge(this.changeApprovalCycleToRunFirst.LoadSpan);
					this.changeApprovalCycleToRunFirst.SetLoadSpan(this.LoadSpan.ChangeApprovalCycleToRunFirst);
					this.changeApprovalCycleToRunFirst.SetReadOnly();
				}
				return this.changeApprovalCycleToRunFirst;
			}
			set
			{
				this.VerifyIsEditable();
				ApprovalCycle localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeApprovalCycleToRunFirst.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeApprovalCycleToRunFirst.State == LoadSpanState.NotLoaded || this.changeApprovalCycleToRunFirst != localValue)
				{
					this.LoadSpan.ChangeApprovalCycleToRunFirst.SetState(LoadSpanState.Dirty);
				}

				this.changeApprovalCycleToRunFirst = localValue;
				if(this.changeApprovalCycleToRunFirst != null)
				{
					if(this.changeApprovalCycleToRunFirst.LoadSpan != this.LoadSpan.ChangeApprovalCycleToRunFirst)
					{
						this.LoadSpan.ChangeApprovalCycleToRunFirst.Merge(this.changeApprovalCycleToRunFirst.LoadSpan);
						this.changeApprovalCycleToRunFirst.SetLoadSpan(this.LoadSpan.ChangeApprovalCycleToRunFirst);
					}
					this.changeApprovalCycleToRunFirst.SetReadOnly();
				}
			}
		}
	
		/// <summary>
		/// Change-prefixed default cycle reference, with the same get and set handling as the
		/// others.
		/// </summary>
		protected ApprovalCycle changeApprovalCycleEntityCheckDefault;
		public virtual ApprovalCycle ChangeApprovalCycleEntityCheckDefault
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeApprovalCycleEntityCheckDefault.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeApprovalCycleEntityCheckDefault.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ChangeApprovalCycleEntityCheckDefault.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				if (this.changeApprovalCycleEntityCheckDefault == null)
				{
					this.changeApprovalCycleEntityCheckDefault = new ApprovalCycle();
					this.LoadSpan.ChangeApprovalCycleEntityCheckDefault.Merge(this.changeApprovalCycleEntityCheckDefault.LoadSpan);
					this.changeApprovalCycleEntityCheckDefault.SetLoadSpan(this.LoadSpan.ChangeApprovalCycleEntityCheckDefault);
					this.changeApprovalCycleEntityCheckDefault.SetReadOnly();
				}
				return this.changeApprovalCycleEntityCheckDefault;
			}
			set
			{
				this.VerifyIsEditable();
				ApprovalCycle localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeApprovalCycleEntityCheckDefault.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeApprovalCycleEntityCheckDefault.State == LoadSpanState.NotLoaded || this.changeApprovalCycleEntityCheckDefault != localValue)
				{
					// The Dirty mark is applied before the new cycle is stored or its span is
					// merged.
					this.LoadSpan.ChangeApprovalCycleEntityCheckDefault.SetState(LoadSpanState.Dirty);
				}

				this.changeApprovalCycleEntityCheckDefault = localValue;
				if(this.changeApprovalCycleEntityCheckDefault != null)
				{
					if(this.changeApprovalCycleEntityCheckDefault.LoadSpan != this.LoadSpan.ChangeApprovalCycleEntityCheckDefault)
					{
						this.LoadSpan.ChangeApprovalCycleEntityCheckDefault.Merge(this.changeApprovalCycleEntityCheckDefault.LoadSpan);
						this.changeApprovalCycleEntityCheckDefault.SetLoadSpan(this.LoadSpan.ChangeApprovalCycleEntityCheckDefault);
					}
					this.changeApprovalCycleEntityCheckDefault.SetReadOnly();
				}
			}
		}
	
		/// <summary>
		/// Change-prefixed last cycle reference, the sixth ApprovalCycle member.
		/// </summary>
		protected ApprovalCycle changeApprovalCycleToRunLast;
		public virtual ApprovalCycle ChangeApprovalCycleToRunLast
		{
			get
			{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.ChangeApprovalCycleToRunLast.State == LoadSpanState.NotLoaded)
				{
					if(!this.LoadSpan.ChangeApprovalCycleToRunLast.Load)
					{
						this.LogLazyLoad();
						this.LoadSpan.ChangeApprovalCycleToRunLast.Load = true;
					}
					
					ServiceLevelAgreementService.Fill((ServiceLevelAgreement)this);
				}
				if (this.changeApprovalCycleToRunLast == null)
				{
					this.changeApprovalCycleToRunLast = new ApprovalCycle();
					this.LoadSpan.ChangeApprovalCycleToRunLast.Merge(this.changeApprovalCycleToRunLast.LoadSpan);
					this.changeApprovalCycleToRunLast.SetLoadSpan(this.LoadSpan.ChangeApprovalCycleToRunLast);
					this.changeApprovalCycleToRunLast.SetReadOnly();
				}
				return this.changeApprovalCycleToRunLast;
			}
			set
			{
				this.VerifyIsEditable();
				ApprovalCycle localValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ChangeApprovalCycleToRunLast.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ChangeApprovalCycleToRunLast.State == LoadSpanState.NotLoaded || this.changeApprovalCycleToRunLast != localValue)
				{
					this.LoadSpan.ChangeApprovalCycleToRunLast.SetState(LoadSpanState.Dirty);
				}

				this.changeApprovalCycleToRunLast = localValue;
				if(this.changeApprovalCycleToRunLast != null)
				{
					if(this.changeApprovalCycleToRunLast.LoadSpan != this.LoadSpan.ChangeApprovalCycleToRunLast)
					{
						this.LoadSpan.ChangeApprovalCycleToRunLast.Merge(this.changeApprovalCycleToRunLast.LoadSpan);
						this.changeApprovalCycleToRunLast.SetLoadSpan(this.LoadSpan.ChangeApprovalCycleToRunLast);
					}
					// The read-only step runs whether or not a merge happened above.
					this.changeApprovalCycleToRunLast.SetReadOnly();
				}
			}
		}
	
		/// <summary>
		/// Replaces the whole tracking span, so every later read and write consults the new
		/// entries. Field values are left as they are.
		/// </summary>
		internal void SetLoadSpan(ServiceLevelAgreementLoadSpan loadSpan)
		{
			// Null is rejected with ArgumentNullException naming the parameter, which keeps the
			// field from ever being set to null through this path.
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}

			this.loadSpan = loadSpan;
		}
				
		/// <summary>
		/// Marks the entity read-only through the base class, then does the same for each of the
		/// six cycle fields that is non-null.
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base call comes first, so the entity's own read-only status is set before any
			// cycle is visited.
			base.SetReadOnly();
			
			// The fields are read directly rather than through the properties, so no fill starts
			// and no placeholder cycles are created here. Null cycles are skipped, and a cycle
			// assigned later is marked read-only by its setter instead.
			if(this.approvalCycleToRunFirst != null)
			{
				this.approvalCycleToRunFirst.SetReadOnly();
			}
			
			if(this.approvalCycleEntityCheckDefault != null)
			{
				this.approvalCycleEntityCheckDefault.SetReadOnly();
			}
			
			if(this.approvalCycleToRunLast != null)
			{
				this.approvalCycleToRunLast.SetReadOnly();
			}
			
			if(this.changeApprovalCycleToRunFirst != null)
			{
				this.changeApprovalCycleToRunFirst.SetReadOnly();
			}
			
			if(this.changeApprovalCycleEntityCheckDefault != null)
			{
				this.changeApprovalCycleEntityCheckDefault.SetReadOnly();
			}
			
			// Last of the six cycles, covering the change-prefixed cycle that runs last.
			if(this.changeApprovalCycleToRunLast != null)
			{
				this.changeApprovalCycleToRunLast.SetReadOnly();
			}
			
		}
	}
}
