/*
 * Describes which values of a service contract configuration a load should fetch, and tracks a
 * state for each. There is one LoadSpanProperty per scalar value and a nested
 * ServiceContractStatusLoadSpan for each of the two default statuses. Every property object is
 * created by its getter on first read, with this span as owner, so reading one never yields null.
 * Callers set Load flags directly or through LoadAllProperties, and combine two spans with Merge.
 * LoadProperties and IsBaseDirty then report whether any flag is set or any state is Dirty.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class ServiceContractConfigurationLoadSpanBase : LoadSpanBase
	{
		#region Fields

		/// <summary>
		/// Backing fields for the scalar flags; each stays null until its getter first runs, and
		/// only those getters assign them.
		/// </summary>
		private LoadSpanProperty useCustomFields;
		private LoadSpanProperty customFieldsTabName;
		private LoadSpanProperty allowCourtesyTickets;
		private LoadSpanProperty useWithIncidents;
		private LoadSpanProperty useWithChanges;
		private LoadSpanProperty whoToNotifyOnInitialSave;
		private LoadSpanProperty whoToNotifyOnDurationChange;
		private LoadSpanProperty whoToNotifyOnContractDecremented;
		private LoadSpanProperty whoToNotifyOnStatusChange;
		private LoadSpanProperty whoToNotifyOnAutomatedReminder;
		/// <summary>
		/// Nested status spans; the copy constructor may assign these directly, otherwise the
		/// getters build one with loadAllProperties false and this span as instantiating span.
		/// </summary>
		private ServiceContractStatusLoadSpan defaultCreateStatus;
		private ServiceContractStatusLoadSpan defaultEndStatus;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Copies another span's Load flags in order: the span's own Load, then each scalar flag,
		/// then the two status spans; states are not copied here, and the chained this(false, null)
		/// gives LoadSpanBase no instantiating span.
		/// </summary>
		protected ServiceContractConfigurationLoadSpanBase(ServiceContractConfigurationLoadSpanBase loadSpan)
			: this(false, null)
		{
			this.Load = loadSpan.Load;
			this.UseCustomFields.Load = loadSpan.UseCustomFields.Load;
			this.CustomFieldsTabName.Load = loadSpan.CustomFieldsTabName.Load;
			this.AllowCourtesyTickets.Load = loadSpan.AllowCourtesyTickets.Load;
			this.UseWithIncidents.Load = loadSpan.UseWithIncidents.Load;
			this.UseWithChanges.Load = loadSpan.UseWithChanges.Load;
			this.WhoToNotifyOnInitialSave.Load = loadSpan.WhoToNotifyOnInitialSave.Load;
			this.WhoToNotifyOnDurationChange.Load = loadSpan.WhoToNotifyOnDurationChange.Load;
			this.WhoToNotifyOnContractDecremented.Load = loadSpan.WhoToNotifyOnContractDecremented.Load;
			this.WhoToNotifyOnStatusChange.Load = loadSpan.WhoToNotifyOnStatusChange.Load;
			this.WhoToNotifyOnAutomatedReminder.Load = loadSpan.WhoToNotifyOnAutomatedReminder.Load;

			// A status span is copied only when the source's own Load is true, through the nested
			// type's copy constructor; otherwise the field stays null until read. Reading
			// loadSpan.DefaultCreateStatus here also creates that span on the source if it had
			// none.
			if (loadSpan.DefaultCreateStatus.Load)
			{
				this.defaultCreateStatus = new ServiceContractStatusLoadSpan(loadSpan.DefaultCreateStatus);
			}
			if (loadSpan.DefaultEndStatus.Load)
			{
				this.defaultEndStatus = new ServiceContractStatusLoadSpan(loadSpan.DefaultEndStatus);
			}
		}

		/// <summary>
		/// Forwards both arguments to LoadSpanBase and adds nothing, since every property is
		/// created on demand.
		/// </summary>
		protected ServiceContractConfigurationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion Constructors

		#region Properties

		// Primitive Properties
		public LoadSpanProperty UseCustomFields
		{
			get
			{
				// First read builds the object and later reads return the same one, so a flag set
				// through any reference is seen through all of them.
				if (this.useCustomFields == null)
				{
					this.useCustomFields = new LoadSpanProperty(this);
				}
				return this.useCustomFields;
			}
		}

		// Primitive Properties
		public LoadSpanProperty CustomFieldsTabName
		{
			get
			{
				if (this.customFieldsTabName == null)
				{
					this.customFieldsTabName = new LoadSpanProperty(this);
				}
				return this.customFieldsTabName;
			}
		}

		// Primitive Properties
		public LoadSpanProperty AllowCourtesyTickets
		{
			get
			{
				if (this.allowCourtesyTickets == null)
				{
					this.allowCourtesyTickets = new LoadSpanProperty(this);
				}
				return this.allowCourtesyTickets;
			}
		}

		// Primitive Properties
		public LoadSpanProperty UseWithIncidents
		{
			get
			{
				if (this.useWithIncidents == null)
				{
					this.useWithIncidents = new LoadSpanProperty(this);
				}
				return this.useWithIncidents;
			}
		}

		// Primitive Properties
		public LoadSpanProperty UseWithChanges
		{
			get
			{
				if (this.useWithChanges == null)
				{
					this.useWithChanges = new LoadSpanProperty(this);
				}
				return this.useWithChanges;
			}
		}

		// Primitive Properties
		public LoadSpanProperty WhoToNotifyOnInitialSave
		{
			get
			{
				if (this.whoToNotifyOnInitialSave == null)
				{
					this.whoToNotifyOnInitialSave = new LoadSpanProperty(this);
				}
				return this.whoToNotifyOnInitialSave;
			}
		}

		// Primitive Properties
		public LoadSpanProperty WhoToNotifyOnDurationChange
		{
			get
			{
				if (this.whoToNotifyOnDurationChange == null)
				{
					this.whoToNotifyOnDurationChange = new LoadSpanProperty(this);
				}
				return this.whoToNotifyOnDurationChange;
			}
		}

		// Primitive Properties
		public LoadSpanProperty WhoToNotifyOnContractDecremented
		{
			get
			{
				if (this.whoToNotifyOnContractDecremented == null)
				{
					this.whoToNotifyOnContractDecremented = new LoadSpanProperty(this);
				}
				return this.whoToNotifyOnContractDecremented;
			}
		}

		// Primitive Properties
		public LoadSpanProperty WhoToNotifyOnStatusChange
		{
			get
			{
				if (this.whoToNotifyOnStatusChange == null)
				{
					this.whoToNotifyOnStatusChange = new LoadSpanProperty(this);
				}
				return this.whoToNotifyOnStatusChange;
			}
		}

		// Primitive Properties
		public LoadSpanProperty WhoToNotifyOnAutomatedReminder
		{
			get
			{
				if (this.whoToNotifyOnAutomatedReminder == null)
				{
					this.whoToNotifyOnAutomatedReminder = new LoadSpanProperty(this);
				}
				return this.whoToNotifyOnAutomatedReminder;
			}
		}

		// Navigation Properties
		public ServiceContractStatusLoadSpan DefaultCreateStatus
		{
			get
			{
				// Navigation getters follow the same lazy rule but build a whole
				// ServiceContractStatusLoadSpan rather than a single property.
				if (this.defaultCreateStatus == null)
				{
					this.defaultCreateStatus = new ServiceContractStatusLoadSpan(false, this);
				}
				return this.defaultCreateStatus;
			}
		}
		public ServiceContractStatusLoadSpan DefaultEndStatus
		{
			get
			{
				if (this.defaultEndStatus == null)
				{
					this.defaultEndStatus = new ServiceContractStatusLoadSpan(false, this);
				}
				return this.defaultEndStatus;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// True when at least one flag is set; for the status spans only their own Load counts, not
		/// flags inside them. A fresh span reads false, while setting only
		/// WhoToNotifyOnStatusChange.Load makes it true. Evaluation stops at the first true term,
		/// so only the getters reached before it create objects.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return
					this.UseCustomFields.Load ||
					this.CustomFieldsTabName.Load ||
					this.AllowCourtesyTickets.Load ||
					this.UseWithIncidents.Load ||
					this.UseWithChanges.Load ||
					this.WhoToNotifyOnInitialSave.Load ||
					this.WhoToNotifyOnDurationChange.Load ||
					this.WhoToNotifyOnContractDecremented.Load ||
					this.WhoToNotifyOnStatusChange.Load ||
					this.WhoToNotifyOnAutomatedReminder.Load ||
					this.DefaultCreateStatus.Load ||
					this.DefaultEndStatus.Load;
			}
		}

		/// <summary>
		/// Compares the State of all twelve items with LoadSpanState.Dirty, the status spans by
		/// their own State, and stops at the first match.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return
					this.UseCustomFields.State.Equals(LoadSpanState.Dirty) ||
					this.CustomFieldsTabName.State.Equals(LoadSpanState.Dirty) ||
					this.AllowCourtesyTickets.State.Equals(LoadSpanState.Dirty) ||
					this.UseWithIncidents.State.Equals(LoadSpanState.Dirty) ||
					this.UseWithChanges.State.Equals(LoadSpanState.Dirty) ||
					this.WhoToNotifyOnInitialSave.State.Equals(LoadSpanState.Dirty) ||
					this.WhoToNotifyOnDurationChange.State.Equals(LoadSpanState.Dirty) ||
					this.WhoToNotifyOnContractDecremented.State.Equals(LoadSpanState.Dirty) ||
					this.WhoToNotifyOnStatusChange.State.Equals(LoadSpanState.Dirty) ||
					this.WhoToNotifyOnAutomatedReminder.State.Equals(LoadSpanState.Dirty) ||
					this.DefaultCreateStatus.State.Equals(LoadSpanState.Dirty) ||
					this.DefaultEndStatus.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Works in three steps: OR each scalar flag with the argument's, merge each status span
		/// the argument requests, then pass every state from the argument through SetState.
		/// </summary>
		internal virtual void Merge(ServiceContractConfigurationLoadSpan loadSpan) 
		{
			// OR never clears a request: false with true gives true, and true with false stays
			// true.
			this.UseCustomFields.Load = this.UseCustomFields.Load || loadSpan.UseCustomFields.Load;
			this.CustomFieldsTabName.Load = this.CustomFieldsTabName.Load || loadSpan.CustomFieldsTabName.Load;
			this.AllowCourtesyTickets.Load = this.AllowCourtesyTickets.Load || loadSpan.AllowCourtesyTickets.Load;
			this.UseWithIncidents.Load = this.UseWithIncidents.Load || loadSpan.UseWithIncidents.Load;
			this.UseWithChanges.Load = this.UseWithChanges.Load || loadSpan.UseWithChanges.Load;
			this.WhoToNotifyOnInitialSave.Load = this.WhoToNotifyOnInitialSave.Load || loadSpan.WhoToNotifyOnInitialSave.Load;
			this.WhoToNotifyOnDurationChange.Load = this.WhoToNotifyOnDurationChange.Load || loadSpan.WhoToNotifyOnDurationChange.Load;
			this.WhoToNotifyOnContractDecremented.Load = this.WhoToNotifyOnContractDecremented.Load || loadSpan.WhoToNotifyOnContractDecremented.Load;
			this.WhoToNotifyOnStatusChange.Load = this.WhoToNotifyOnStatusChange.Load || loadSpan.WhoToNotifyOnStatusChange.Load;
			this.WhoToNotifyOnAutomatedReminder.Load = this.WhoToNotifyOnAutomatedReminder.Load || loadSpan.WhoToNotifyOnAutomatedReminder.Load;

			// Nested merge runs only when the argument's status span has Load set; reading the
			// getter here creates this side's span if it was null.
			if (loadSpan.DefaultCreateStatus.Load)
			{
				this.DefaultCreateStatus.Merge(loadSpan.DefaultCreateStatus);
			}
			if (loadSpan.DefaultEndStatus.Load)
			{
				this.DefaultEndStatus.Merge(loadSpan.DefaultEndStatus);
			}

			// States are passed on for all twelve items, including both status spans whether or
			// not they were merged above.
			this.UseCustomFields.SetState(loadSpan.UseCustomFields.State);
			this.CustomFieldsTabName.SetState(loadSpan.CustomFieldsTabName.State);
			this.AllowCourtesyTickets.SetState(loadSpan.AllowCourtesyTickets.State);
			this.UseWithIncidents.SetState(loadSpan.UseWithIncidents.State);
			this.UseWithChanges.SetState(loadSpan.UseWithChanges.State);
			this.WhoToNotifyOnInitialSave.SetState(loadSpan.WhoToNotifyOnInitialSave.State);
			this.WhoToNotifyOnDurationChange.SetState(loadSpan.WhoToNotifyOnDurationChange.State);
			this.WhoToNotifyOnContractDecremented.SetState(loadSpan.WhoToNotifyOnContractDecremented.State);
			this.WhoToNotifyOnStatusChange.SetState(loadSpan.WhoToNotifyOnStatusChange.State);
			this.WhoToNotifyOnAutomatedReminder.SetState(loadSpan.WhoToNotifyOnAutomatedReminder.State);
			this.DefaultCreateStatus.SetState(loadSpan.DefaultCreateStatus.State);
			this.DefaultEndStatus.SetState(loadSpan.DefaultEndStatus.State);
		}

		/// <summary>
		/// For the two status spans this sets only their own Load flag, so flags inside them keep
		/// whatever values they had.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.UseCustomFields.Load = true;
			this.CustomFieldsTabName.Load = true;
			this.AllowCourtesyTickets.Load = true;
			this.UseWithIncidents.Load = true;
			this.UseWithChanges.Load = true;
			this.WhoToNotifyOnInitialSave.Load = true;
			this.WhoToNotifyOnDurationChange.Load = true;
			this.WhoToNotifyOnContractDecremented.Load = true;
			this.WhoToNotifyOnStatusChange.Load = true;
			this.WhoToNotifyOnAutomatedReminder.Load = true;
			this.DefaultCreateStatus.Load = true;
			this.DefaultEndStatus.Load = true;
		}

		#endregion Methods
	}
}
