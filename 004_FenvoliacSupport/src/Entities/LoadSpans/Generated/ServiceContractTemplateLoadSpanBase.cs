using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// A <see cref="ServiceContractTemplateLoadSpan"/> defines what
	/// data you desire to have loaded on a instance of a ServiceContractTemplate.
	/// You may indicate what properties you desire to have loaded using the
	/// specify methods on the DataLoadSpanFactory class. Inp particular, the factory
	/// method DataLoadSpanFactory.CreateDefaultServiceContractTemplateLoadSpan 
	/// returns a stock data load span for this entity.
	/// </summary>
	/// <seealso cref="DataLoadSpanFactory"/>
	[Serializable()]
	public abstract class ServiceContractTemplateLoadSpanBase : LoadSpanBase
	{
		// properties
		private LoadSpanProperty enableAutomatedReminder;
		/// <summary>
		/// There are thirty-one scalar flags plus one association. Each field stays null until its
		/// getter first runs. Adding a field means adding it to the copy constructor, a getter,
		/// LoadProperties, IsBaseDirty, Merge and LoadAllProperties. A member left out of any of
		/// these is silently skipped by that step.
		/// </summary>
		private LoadSpanProperty comments;
		/// <summary>
		/// DurationCount, DurationCountType and the start and end intervals are separate flags, so
		/// loading one does not bring in the others.
		/// </summary>
		private LoadSpanProperty durationCount;
		private LoadSpanProperty durationStartInterval;
		private LoadSpanProperty durationEndInterval;
		private LoadSpanProperty name;
		private LoadSpanProperty availableToReps;
		private LoadSpanProperty reminderValueOne;
		private LoadSpanProperty reminderValueTwo;
		/// <summary>
		/// Each weekday has separate start and end flags. Selecting a start time never selects the
		/// matching end time, so callers wanting both must set both.
		/// </summary>
		private LoadSpanProperty sundayStartTime;
		private LoadSpanProperty sundayEndTime;
		private LoadSpanProperty mondayStartTime;
		private LoadSpanProperty mondayEndTime;
		private LoadSpanProperty tuesdayStartTime;
		private LoadSpanProperty tuesdayEndTime;
		private LoadSpanProperty wednesdayStartTime;
		private LoadSpanProperty wednesdayEndTime;
		private LoadSpanProperty thursdayStartTime;
		private LoadSpanProperty thursdayEndTime;
		private LoadSpanProperty fridayStartTime;
		private LoadSpanProperty fridayEndTime;
		private LoadSpanProperty saturdayStartTime;
		private LoadSpanProperty saturdayEndTime;
		/// <summary>
		/// DaysOpen is its own flag, independent of the fourteen weekday time flags.
		/// </summary>
		private LoadSpanProperty daysOpen;
		private LoadSpanProperty contractType;
		private LoadSpanProperty durationCountType;
		/// <summary>
		/// The five notify flags are independent of each other and of EnableAutomatedReminder.
		/// Selecting that flag does not select WhoToNotifyOnAutomatedReminder.
		/// </summary>
		private LoadSpanProperty whoToNotifyOnInitialSave;
		private LoadSpanProperty whoToNotifyOnDurationChange;
		private LoadSpanProperty whoToNotifyOnContractDecremented;
		private LoadSpanProperty whoToNotifyOnStatusChange;
		private LoadSpanProperty whoToNotifyOnAutomatedReminder;
		
		// assocs
		private ServiceContractStatusLoadSpan status;

		/// <summary>
		/// Copy constructor used to create a finalized instance of the load span.
		/// </summary>
		/// <param name="loadSpan">The load span to copy settings from.</param>
		protected ServiceContractTemplateLoadSpanBase( ServiceContractTemplateLoadSpanBase loadSpan ) : this( false, null )
		{
			// Chaining to (false, null) leaves the copy without an instantiating span, so it
			// stands alone. Load and every property's Load flag are copied, but no State is.
			// Passing null throws NullReferenceException here.
			Load = loadSpan.Load;
			EnableAutomatedReminder.Load = loadSpan.EnableAutomatedReminder.Load;
			Comments.Load = loadSpan.Comments.Load;
			// Flags are copied one at a time. A property added to the class but not to this list
			// would come out unselected in every copy.
			DurationCount.Load = loadSpan.DurationCount.Load;
			DurationStartInterval.Load = loadSpan.DurationStartInterval.Load;
			DurationEndInterval.Load = loadSpan.DurationEndInterval.Load;
			Name.Load = loadSpan.Name.Load;
			AvailableToReps.Load = loadSpan.AvailableToReps.Load;
			ReminderValueOne.Load = loadSpan.ReminderValueOne.Load;
			ReminderValueTwo.Load = loadSpan.ReminderValueTwo.Load;
			SundayStartTime.Load = loadSpan.SundayStartTime.Load;
			SundayEndTime.Load = loadSpan.SundayEndTime.Load;
			MondayStartTime.Load = loadSpan.MondayStartTime.Load;
			MondayEndTime.Load = loadSpan.MondayEndTime.Load;
			TuesdayStartTime.Load = loadSpan.TuesdayStartTime.Load;
			TuesdayEndTime.Load = loadSpan.TuesdayEndTime.Load;
			WednesdayStartTime.Load = loadSpan.WednesdayStartTime.Load;
			WednesdayEndTime.Load = loadSpan.WednesdayEndTime.Load;
			ThursdayStartTime.Load = loadSpan.ThursdayStartTime.Load;
			ThursdayEndTime.Load = loadSpan.ThursdayEndTime.Load;
			FridayStartTime.Load = loadSpan.FridayStartTime.Load;
			FridayEndTime.Load = loadSpan.FridayEndTime.Load;
			SaturdayStartTime.Load = loadSpan.SaturdayStartTime.Load;
			SaturdayEndTime.Load = loadSpan.SaturdayEndTime.Load;
			DaysOpen.Load = loadSpan.DaysOpen.Load;
			ContractType.Load = loadSpan.ContractType.Load;
			DurationCountType.Load = loadSpan.DurationCountType.Load;
			WhoToNotifyOnInitialSave.Load = loadSpan.WhoToNotifyOnInitialSave.Load;
			WhoToNotifyOnDurationChange.Load = loadSpan.WhoToNotifyOnDurationChange.Load;
			WhoToNotifyOnContractDecremented.Load = loadSpan.WhoToNotifyOnContractDecremented.Load;
			WhoToNotifyOnStatusChange.Load = loadSpan.WhoToNotifyOnStatusChange.Load;
			WhoToNotifyOnAutomatedReminder.Load = loadSpan.WhoToNotifyOnAutomatedReminder.Load;
			// Reading loadSpan.Status creates an empty child on the source when it had none. Only
			// a loaded Status is deep-copied. Otherwise the field stays null and the getter later
			// builds a fresh unselected child owned by this copy.
			if ( loadSpan.Status.Load )
			{
				// The status copy constructor also chains to (false, null), so the copied status
				// span has no instantiating span and is not linked back to this template span.
				this.status = new ServiceContractStatusLoadSpan( loadSpan.Status );
			}
		}

		/// <summary>
		/// Default constructor used to instantiate a load span.
		/// </summary>
		/// <param name="loadAllProperties">Flag if true indicates to load all properties.</param>
		/// <param name="instantiatingLoadSpan">The load span that is instantiating this load span.</param>
		protected ServiceContractTemplateLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan )
		{
		}

		#region Properties

		/// <summary>
		/// Gets the load property representing the EnableAutomatedReminder on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty EnableAutomatedReminder
		{
			get
			{
				// Created on first access with this span as owner, so the getter never returns
				// null and a caller can write EnableAutomatedReminder.Load directly.
				if ( enableAutomatedReminder == null )
				{
					enableAutomatedReminder = new LoadSpanProperty( this );
				}
				return enableAutomatedReminder;
			}
		}

		/// <summary>
		/// Gets the load property representing the Comments on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty Comments
		{
			get
			{
				if ( comments == null )
				{
					comments = new LoadSpanProperty( this );
				}
				return comments;
			}
		}

		/// <summary>
		/// Gets the load property representing the DurationCount on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty DurationCount
		{
			get
			{
				if ( durationCount == null )
				{
					durationCount = new LoadSpanProperty( this );
				}
				return durationCount;
			}
		}

		/// <summary>
		/// Gets the load property representing the DurationStartInterval on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty DurationStartInterval
		{
			get
			{
				if ( durationStartInterval == null )
				{
					durationStartInterval = new LoadSpanProperty( this );
				}
				return durationStartInterval;
			}
		}

		/// <summary>
		/// Gets the load property representing the DurationEndInterval on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty DurationEndInterval
		{
			get
			{
				if ( durationEndInterval == null )
				{
					durationEndInterval = new LoadSpanProperty( this );
				}
				return durationEndInterval;
			}
		}

		/// <summary>
		/// Gets the load property representing the Name on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty Name
		{
			get
			{
				if ( name == null )
				{
					name = new LoadSpanProperty( this );
				}
				return name;
			}
		}

		/// <summary>
		/// Gets the load property representing the AvailableToReps on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty AvailableToReps
		{
			get
			{
				if ( availableToReps == null )
				{
					availableToReps = new LoadSpanProperty( this );
				}
				return availableToReps;
			}
		}

		/// <summary>
		/// Gets the load property representing the ReminderValueOne on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty ReminderValueOne
		{
			get
			{
				if ( reminderValueOne == null )
				{
					reminderValueOne = new LoadSpanProperty( this );
				}
				return reminderValueOne;
			}
		}

		/// <summary>
		/// Gets the load property representing the ReminderValueTwo on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty ReminderValueTwo
		{
			get
			{
				if ( reminderValueTwo == null )
				{
					reminderValueTwo = new LoadSpanProperty( this );
				}
				return reminderValueTwo;
			}
		}

		/// <summary>
		/// Gets the load property representing the SundayStartTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty SundayStartTime
		{
			get
			{
				if ( sundayStartTime == null )
				{
					sundayStartTime = new LoadSpanProperty( this );
				}
				return sundayStartTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the SundayEndTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty SundayEndTime
		{
			get
			{
				if ( sundayEndTime == null )
				{
					sundayEndTime = new LoadSpanProperty( this );
				}
				return sundayEndTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the MondayStartTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty MondayStartTime
		{
			get
			{
				if ( mondayStartTime == null )
				{
					mondayStartTime = new LoadSpanProperty( this );
				}
				return mondayStartTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the MondayEndTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty MondayEndTime
		{
			get
			{
				if ( mondayEndTime == null )
				{
					mondayEndTime = new LoadSpanProperty( this );
				}
				return mondayEndTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the TuesdayStartTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty TuesdayStartTime
		{
			get
			{
				if ( tuesdayStartTime == null )
				{
					tuesdayStartTime = new LoadSpanProperty( this );
				}
				return tuesdayStartTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the TuesdayEndTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty TuesdayEndTime
		{
			get
			{
				if ( tuesdayEndTime == null )
				{
					tuesdayEndTime = new LoadSpanProperty( this );
				}
				return tuesdayEndTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the WednesdayStartTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty WednesdayStartTime
		{
			get
			{
				if ( wednesdayStartTime == null )
				{
					wednesdayStartTime = new LoadSpanProperty( this );
				}
				return wednesdayStartTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the WednesdayEndTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty WednesdayEndTime
		{
			get
			{
				if ( wednesdayEndTime == null )
				{
					wednesdayEndTime = new LoadSpanProperty( this );
				}
				return wednesdayEndTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the ThursdayStartTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty ThursdayStartTime
		{
			get
			{
				if ( thursdayStartTime == null )
				{
					thursdayStartTime = new LoadSpanProperty( this );
				}
				return thursdayStartTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the ThursdayEndTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty ThursdayEndTime
		{
			get
			{
				if ( thursdayEndTime == null )
				{
					thursdayEndTime = new LoadSpanProperty( this );
				}
				return thursdayEndTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the FridayStartTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty FridayStartTime
		{
			get
			{
				if ( fridayStartTime == null )
				{
					fridayStartTime = new LoadSpanProperty( this );
				}
				return fridayStartTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the FridayEndTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty FridayEndTime
		{
			get
			{
				if ( fridayEndTime == null )
				{
					fridayEndTime = new LoadSpanProperty( this );
				}
				return fridayEndTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the SaturdayStartTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty SaturdayStartTime
		{
			get
			{
				if ( saturdayStartTime == null )
				{
					saturdayStartTime = new LoadSpanProperty( this );
				}
				return saturdayStartTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the SaturdayEndTime on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty SaturdayEndTime
		{
			get
			{
				if ( saturdayEndTime == null )
				{
					saturdayEndTime = new LoadSpanProperty( this );
				}
				return saturdayEndTime;
			}
		}

		/// <summary>
		/// Gets the load property representing the DaysOpen on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty DaysOpen
		{
			get
			{
				if ( daysOpen == null )
				{
					daysOpen = new LoadSpanProperty( this );
				}
				return daysOpen;
			}
		}

		/// <summary>
		/// Gets the load property representing the ContractType on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty ContractType
		{
			get
			{
				if ( contractType == null )
				{
					contractType = new LoadSpanProperty( this );
				}
				return contractType;
			}
		}

		/// <summary>
		/// Gets the load property representing the DurationCountType on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty DurationCountType
		{
			get
			{
				if ( durationCountType == null )
				{
					durationCountType = new LoadSpanProperty( this );
				}
				return durationCountType;
			}
		}

		/// <summary>
		/// Gets the load property representing the WhoToNotifyOnInitialSave on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty WhoToNotifyOnInitialSave
		{
			get
			{
				if ( whoToNotifyOnInitialSave == null )
				{
					whoToNotifyOnInitialSave = new LoadSpanProperty( this );
				}
				return whoToNotifyOnInitialSave;
			}
		}

		/// <summary>
		/// Gets the load property representing the WhoToNotifyOnDurationChange on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty WhoToNotifyOnDurationChange
		{
			get
			{
				if ( whoToNotifyOnDurationChange == null )
				{
					whoToNotifyOnDurationChange = new LoadSpanProperty( this );
				}
				return whoToNotifyOnDurationChange;
			}
		}

		/// <summary>
		/// Gets the load property representing the WhoToNotifyOnContractDecremented on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty WhoToNotifyOnContractDecremented
		{
			get
			{
				if ( whoToNotifyOnContractDecremented == null )
				{
					whoToNotifyOnContractDecremented = new LoadSpanProperty( this );
				}
				return whoToNotifyOnContractDecremented;
			}
		}

		/// <summary>
		/// Gets the load property representing the WhoToNotifyOnStatusChange on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty WhoToNotifyOnStatusChange
		{
			get
			{
				if ( whoToNotifyOnStatusChange == null )
				{
					whoToNotifyOnStatusChange = new LoadSpanProperty( this );
				}
				return whoToNotifyOnStatusChange;
			}
		}

		/// <summary>
		/// Gets the load property representing the WhoToNotifyOnAutomatedReminder on the ServiceContractTemplate entity.
		/// </summary>
		public LoadSpanProperty WhoToNotifyOnAutomatedReminder
		{
			get
			{
				if ( whoToNotifyOnAutomatedReminder == null )
				{
					whoToNotifyOnAutomatedReminder = new LoadSpanProperty( this );
				}
				return whoToNotifyOnAutomatedReminder;
			}
		}

		/// <summary>
		/// Gets the load span representing the Status association 
		/// on the ServiceContractTemplate entity.
		/// </summary>
		public ServiceContractStatusLoadSpan Status
		{
			get
			{
				if ( status == null )
				{
					// The getter creates the status span unselected and owned by this span. The
					// copy made in the copy constructor differs in having no owner.
					status = new ServiceContractStatusLoadSpan( false, this );
				}
				return status;
			}
		}
		#endregion

		/// <summary>
		/// Gets a flag indicating whether to load any properties on this instance of the load span.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// An association counts as soon as its own Load flag is set. Evaluation stops at
				// the first true flag, so only the property objects read before it get created.
				// The trailing false only closes the chain.
				return	this.EnableAutomatedReminder.Load ||
						this.Comments.Load ||
						this.DurationCount.Load ||
						this.DurationStartInterval.Load ||
						this.DurationEndInterval.Load ||
						this.Name.Load ||
						this.AvailableToReps.Load ||
						this.ReminderValueOne.Load ||
						this.ReminderValueTwo.Load ||
						this.SundayStartTime.Load ||
						this.SundayEndTime.Load ||
						this.MondayStartTime.Load ||
						this.MondayEndTime.Load ||
						this.TuesdayStartTime.Load ||
						this.TuesdayEndTime.Load ||
						this.WednesdayStartTime.Load ||
						this.WednesdayEndTime.Load ||
						this.ThursdayStartTime.Load ||
						this.ThursdayEndTime.Load ||
						this.FridayStartTime.Load ||
						this.FridayEndTime.Load ||
						this.SaturdayStartTime.Load ||
						this.SaturdayEndTime.Load ||
						this.DaysOpen.Load ||
						this.ContractType.Load ||
						this.DurationCountType.Load ||
						this.WhoToNotifyOnInitialSave.Load ||
						this.WhoToNotifyOnDurationChange.Load ||
						this.WhoToNotifyOnContractDecremented.Load ||
						this.WhoToNotifyOnStatusChange.Load ||
						this.WhoToNotifyOnAutomatedReminder.Load ||
						this.Status.Load ||
						false;
			}
		}

		/// <summary>
		/// Identifies if this load span is dirty.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				// This reads Status.State as a whole rather than looking inside the status span's
				// own properties. Like LoadProperties, it stops at the first Dirty member and
				// creates each property object it reaches.
				return	this.EnableAutomatedReminder.State.Equals( LoadSpanState.Dirty ) ||
						this.Comments.State.Equals( LoadSpanState.Dirty ) ||
						this.DurationCount.State.Equals( LoadSpanState.Dirty ) ||
						this.DurationStartInterval.State.Equals( LoadSpanState.Dirty ) ||
						this.DurationEndInterval.State.Equals( LoadSpanState.Dirty ) ||
						this.Name.State.Equals( LoadSpanState.Dirty ) ||
						this.AvailableToReps.State.Equals( LoadSpanState.Dirty ) ||
						this.ReminderValueOne.State.Equals( LoadSpanState.Dirty ) ||
						this.ReminderValueTwo.State.Equals( LoadSpanState.Dirty ) ||
						this.SundayStartTime.State.Equals( LoadSpanState.Dirty ) ||
						this.SundayEndTime.State.Equals( LoadSpanState.Dirty ) ||
						this.MondayStartTime.State.Equals( LoadSpanState.Dirty ) ||
						this.MondayEndTime.State.Equals( LoadSpanState.Dirty ) ||
						this.TuesdayStartTime.State.Equals( LoadSpanState.Dirty ) ||
						this.TuesdayEndTime.State.Equals( LoadSpanState.Dirty ) ||
						this.WednesdayStartTime.State.Equals( LoadSpanState.Dirty ) ||
						this.WednesdayEndTime.State.Equals( LoadSpanState.Dirty ) ||
						this.ThursdayStartTime.State.Equals( LoadSpanState.Dirty ) ||
						this.ThursdayEndTime.State.Equals( LoadSpanState.Dirty ) ||
						this.FridayStartTime.State.Equals( LoadSpanState.Dirty ) ||
						this.FridayEndTime.State.Equals( LoadSpanState.Dirty ) ||
						this.SaturdayStartTime.State.Equals( LoadSpanState.Dirty ) ||
						this.SaturdayEndTime.State.Equals( LoadSpanState.Dirty ) ||
						this.DaysOpen.State.Equals( LoadSpanState.Dirty ) ||
						this.ContractType.State.Equals( LoadSpanState.Dirty ) ||
						this.DurationCountType.State.Equals( LoadSpanState.Dirty ) ||
						this.WhoToNotifyOnInitialSave.State.Equals( LoadSpanState.Dirty ) ||
						this.WhoToNotifyOnDurationChange.State.Equals( LoadSpanState.Dirty ) ||
						this.WhoToNotifyOnContractDecremented.State.Equals( LoadSpanState.Dirty ) ||
						this.WhoToNotifyOnStatusChange.State.Equals( LoadSpanState.Dirty ) ||
						this.WhoToNotifyOnAutomatedReminder.State.Equals( LoadSpanState.Dirty ) ||
						this.Status.State.Equals( LoadSpanState.Dirty ) ||
						false;
			}
		}

		/// <summary>
		/// Merges the load span with this instance of the load span.
		/// </summary>
		/// <param name="loadSpan">Load span to merge.</param>
		internal virtual void Merge( ServiceContractTemplateLoadSpan loadSpan )
		{
			// load flags
			this.EnableAutomatedReminder.Load = this.EnableAutomatedReminder.Load || loadSpan.EnableAutomatedReminder.Load;
			// Flags are merged as a union, so each ends true if either span had it. For example,
			// if this has Name and Comments and the other has Name and DaysOpen, afterwards this
			// has Name, Comments and DaysOpen. Nothing is cleared.
			this.Comments.Load = this.Comments.Load || loadSpan.Comments.Load;
			this.DurationCount.Load = this.DurationCount.Load || loadSpan.DurationCount.Load;
			this.DurationStartInterval.Load = this.DurationStartInterval.Load || loadSpan.DurationStartInterval.Load;
			this.DurationEndInterval.Load = this.DurationEndInterval.Load || loadSpan.DurationEndInterval.Load;
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;
			this.AvailableToReps.Load = this.AvailableToReps.Load || loadSpan.AvailableToReps.Load;
			this.ReminderValueOne.Load = this.ReminderValueOne.Load || loadSpan.ReminderValueOne.Load;
			this.ReminderValueTwo.Load = this.ReminderValueTwo.Load || loadSpan.ReminderValueTwo.Load;
			this.SundayStartTime.Load = this.SundayStartTime.Load || loadSpan.SundayStartTime.Load;
			this.SundayEndTime.Load = this.SundayEndTime.Load || loadSpan.SundayEndTime.Load;
			this.MondayStartTime.Load = this.MondayStartTime.Load || loadSpan.MondayStartTime.Load;
			this.MondayEndTime.Load = this.MondayEndTime.Load || loadSpan.MondayEndTime.Load;
			this.TuesdayStartTime.Load = this.TuesdayStartTime.Load || loadSpan.TuesdayStartTime.Load;
			this.TuesdayEndTime.Load = this.TuesdayEndTime.Load || loadSpan.TuesdayEndTime.Load;
			this.WednesdayStartTime.Load = this.WednesdayStartTime.Load || loadSpan.WednesdayStartTime.Load;
			this.WednesdayEndTime.Load = this.WednesdayEndTime.Load || loadSpan.WednesdayEndTime.Load;
			this.ThursdayStartTime.Load = this.ThursdayStartTime.Load || loadSpan.ThursdayStartTime.Load;
			this.ThursdayEndTime.Load = this.ThursdayEndTime.Load || loadSpan.ThursdayEndTime.Load;
			this.FridayStartTime.Load = this.FridayStartTime.Load || loadSpan.FridayStartTime.Load;
			this.FridayEndTime.Load = this.FridayEndTime.Load || loadSpan.FridayEndTime.Load;
			this.SaturdayStartTime.Load = this.SaturdayStartTime.Load || loadSpan.SaturdayStartTime.Load;
			this.SaturdayEndTime.Load = this.SaturdayEndTime.Load || loadSpan.SaturdayEndTime.Load;
			this.DaysOpen.Load = this.DaysOpen.Load || loadSpan.DaysOpen.Load;
			this.ContractType.Load = this.ContractType.Load || loadSpan.ContractType.Load;
			this.DurationCountType.Load = this.DurationCountType.Load || loadSpan.DurationCountType.Load;
			this.WhoToNotifyOnInitialSave.Load = this.WhoToNotifyOnInitialSave.Load || loadSpan.WhoToNotifyOnInitialSave.Load;
			this.WhoToNotifyOnDurationChange.Load = this.WhoToNotifyOnDurationChange.Load || loadSpan.WhoToNotifyOnDurationChange.Load;
			this.WhoToNotifyOnContractDecremented.Load = this.WhoToNotifyOnContractDecremented.Load || loadSpan.WhoToNotifyOnContractDecremented.Load;
			this.WhoToNotifyOnStatusChange.Load = this.WhoToNotifyOnStatusChange.Load || loadSpan.WhoToNotifyOnStatusChange.Load;
			this.WhoToNotifyOnAutomatedReminder.Load = this.WhoToNotifyOnAutomatedReminder.Load || loadSpan.WhoToNotifyOnAutomatedReminder.Load;
			// The other Status is merged only if it is loaded, so an unselected status on the
			// other side leaves this one's selection untouched. A selected one is folded in rather
			// than replacing this span.
			if ( loadSpan.Status.Load )
			{
				this.Status.Merge( loadSpan.Status );
			}

			// load states
			this.EnableAutomatedReminder.SetState( loadSpan.EnableAutomatedReminder.State );
			// States come from the other span for all thirty-two members, including ones neither
			// span loads. They are applied after every flag, so the incoming state is written
			// last.
			this.Comments.SetState( loadSpan.Comments.State );
			this.DurationCount.SetState( loadSpan.DurationCount.State );
			this.DurationStartInterval.SetState( loadSpan.DurationStartInterval.State );
			this.DurationEndInterval.SetState( loadSpan.DurationEndInterval.State );
			this.Name.SetState( loadSpan.Name.State );
			this.AvailableToReps.SetState( loadSpan.AvailableToReps.State );
			this.ReminderValueOne.SetState( loadSpan.ReminderValueOne.State );
			this.ReminderValueTwo.SetState( loadSpan.ReminderValueTwo.State );
			this.SundayStartTime.SetState( loadSpan.SundayStartTime.State );
			this.SundayEndTime.SetState( loadSpan.SundayEndTime.State );
			this.MondayStartTime.SetState( loadSpan.MondayStartTime.State );
			this.MondayEndTime.SetState( loadSpan.MondayEndTime.State );
			this.TuesdayStartTime.SetState( loadSpan.TuesdayStartTime.State );
			this.TuesdayEndTime.SetState( loadSpan.TuesdayEndTime.State );
			this.WednesdayStartTime.SetState( loadSpan.WednesdayStartTime.State );
			this.WednesdayEndTime.SetState( loadSpan.WednesdayEndTime.State );
			this.ThursdayStartTime.SetState( loadSpan.ThursdayStartTime.State );
			this.ThursdayEndTime.SetState( loadSpan.ThursdayEndTime.State );
			this.FridayStartTime.SetState( loadSpan.FridayStartTime.State );
			this.FridayEndTime.SetState( loadSpan.FridayEndTime.State );
			this.SaturdayStartTime.SetState( loadSpan.SaturdayStartTime.State );
			this.SaturdayEndTime.SetState( loadSpan.SaturdayEndTime.State );
			this.DaysOpen.SetState( loadSpan.DaysOpen.State );
			this.ContractType.SetState( loadSpan.ContractType.State );
			this.DurationCountType.SetState( loadSpan.DurationCountType.State );
			this.WhoToNotifyOnInitialSave.SetState( loadSpan.WhoToNotifyOnInitialSave.State );
			this.WhoToNotifyOnDurationChange.SetState( loadSpan.WhoToNotifyOnDurationChange.State );
			this.WhoToNotifyOnContractDecremented.SetState( loadSpan.WhoToNotifyOnContractDecremented.State );
			this.WhoToNotifyOnStatusChange.SetState( loadSpan.WhoToNotifyOnStatusChange.State );
			this.WhoToNotifyOnAutomatedReminder.SetState( loadSpan.WhoToNotifyOnAutomatedReminder.State );
			// This runs even when the Status merge above was skipped, so this status span takes
			// the other's state regardless of its load flag.
			this.Status.SetState( loadSpan.Status.State );
		}

		/// <summary>
		/// Sets all the properties on this load span.
		/// </summary>
		public override void LoadAllProperties()
		{
			// This sets flags only to true and never clears any. For Status it sets just the
			// span's own Load flag and none of the flags inside it.
			this.EnableAutomatedReminder.Load = true;
			this.Comments.Load = true;
			this.DurationCount.Load = true;
			this.DurationStartInterval.Load = true;
			this.DurationEndInterval.Load = true;
			this.Name.Load = true;
			this.AvailableToReps.Load = true;
			this.ReminderValueOne.Load = true;
			this.ReminderValueTwo.Load = true;
			this.SundayStartTime.Load = true;
			this.SundayEndTime.Load = true;
			this.MondayStartTime.Load = true;
			this.MondayEndTime.Load = true;
			this.TuesdayStartTime.Load = true;
			this.TuesdayEndTime.Load = true;
			this.WednesdayStartTime.Load = true;
			this.WednesdayEndTime.Load = true;
			this.ThursdayStartTime.Load = true;
			this.ThursdayEndTime.Load = true;
			this.FridayStartTime.Load = true;
			this.FridayEndTime.Load = true;
			this.SaturdayStartTime.Load = true;
			this.SaturdayEndTime.Load = true;
			this.DaysOpen.Load = true;
			this.ContractType.Load = true;
			this.DurationCountType.Load = true;
			this.WhoToNotifyOnInitialSave.Load = true;
			this.WhoToNotifyOnDurationChange.Load = true;
			this.WhoToNotifyOnContractDecremented.Load = true;
			this.WhoToNotifyOnStatusChange.Load = true;
			this.WhoToNotifyOnAutomatedReminder.Load = true;
			// Going through the getter creates the status span if it did not exist yet.
			this.Status.Load = true;
		}
	} // end of ServiceContractTemplateLoadSpanBase

} // end of Fenvolia.cSupport.Entities.LoadSpans.Generated
