/*
 * Abstract base entity holding four timestamps, a matrix id and a pending-deletion flag, each with
 * its own state in a load span. When a persisted entity reads a member whose state is NotLoaded,
 * the getter calls ServiceLevelAgreementMatrixEmergencyEntryService.Fill on itself before
 * returning the field, and logs the first such lazy load. Every setter first calls
 * VerifyIsEditable. It then marks the member Loaded while the entity is loading, or Dirty when the
 * member was not loaded or its value changes. The constructor creates the load span, SetLoadSpan
 * can swap it, and the LoadSpan property recreates it if it is ever null.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	using System;
	
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	
	public abstract class ServiceLevelAgreementMatrixEmergencyEntryBase : EntityBase
	{
		protected int slaMatrixId;
		protected bool pendingDeletion;
		
		/// <summary>
		/// Holds the load state and Load flag for each member; code reads it through the LoadSpan
		/// property, which guarantees it is non-null.
		/// </summary>
		private ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan;
		
		/// <summary>
		/// Chains to identifier 0 and a null load span, so a fresh entity starts with a span built
		/// with false.
		/// </summary>
		public ServiceLevelAgreementMatrixEmergencyEntryBase() : this(0)
		{}
		
		public ServiceLevelAgreementMatrixEmergencyEntryBase(int identifier) : this(identifier, null)
		{}
		/// <summary>
		/// MinValue is the value before any assignment or load. Writing MinValue to a member that
		/// is not loaded still marks it Dirty, because the setter tests the state before it
		/// compares values.
		/// </summary>
		protected System.DateTime emergencyWarningExpected = System.DateTime.MinValue;
		protected System.DateTime emergencyWarningActual = System.DateTime.MinValue;
		protected System.DateTime emergencyExpected = System.DateTime.MinValue;
		protected System.DateTime emergencyActual = System.DateTime.MinValue;

			/// <summary>
			/// A null argument gets a new span built with false. Otherwise a new span is
			/// constructed from the given one instead of storing the caller's instance, unlike
			/// SetLoadSpan, which keeps the passed instance itself.
			/// </summary>
			public ServiceLevelAgreementMatrixEmergencyEntryBase(int identifier, ServiceLevelAgreementMatrixEmergencyEntryLoadSpan serviceLevelAgreementMatrixEmergencyEntryLoadSpan) : base(identifier)
		{
			if (serviceLevelAgreementMatrixEmergencyEntryLoadSpan == null)
				loadSpan = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false);
			else
				loadSpan = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(serviceLevelAgreementMatrixEmergencyEntryLoadSpan);
		}
		
		/// <summary>
		/// Recreates the span on demand, so getters and callers can use it without null checks.
		/// </summary>
		public ServiceLevelAgreementMatrixEmergencyEntryLoadSpan LoadSpan
		{
			get
			{ 
				if (loadSpan == null)
					loadSpan = new ServiceLevelAgreementMatrixEmergencyEntryLoadSpan(false);
				return loadSpan;
			}
		}

		public virtual System.DateTime EmergencyWarningExpected
		{
			get
			{
				// Lazy loading happens only for an entity that is neither loading nor new, and
				// only while this member is NotLoaded; a new entity just returns its in-memory
				// field.
				if (!IsLoading && !IsNew && (LoadSpan.EmergencyWarningExpected.State == LoadSpanState.NotLoaded))
				{
					// The Load flag is set once, so LogLazyLoad fires only on the first lazy read
					// of this member; the fill below runs every time the state is still NotLoaded.
					if (!LoadSpan.EmergencyWarningExpected.Load)
					{
						LogLazyLoad();
						loadSpan.EmergencyWarningExpected.Load = true;
					}
					// The cast requires this instance to be a
					// ServiceLevelAgreementMatrixEmergencyEntry, the type Fill accepts.
					ServiceLevelAgreementMatrixEmergencyEntryService.Fill((ServiceLevelAgreementMatrixEmergencyEntry)this);
				}
				return emergencyWarningExpected;
			}
			set
			{
				VerifyIsEditable();
				System.DateTime newValue = value;
				// Values written during a load count as Loaded, not Dirty. Outside loading, Dirty
				// follows a member that is not loaded or a changed value; a Loaded member set to
				// its current value stays Loaded.
				if (IsLoading)
					LoadSpan.EmergencyWarningExpected.SetState(LoadSpanState.Loaded);
				else if ((LoadSpan.EmergencyWarningExpected.State == LoadSpanState.NotLoaded) || (emergencyWarningExpected != newValue))
					LoadSpan.EmergencyWarningExpected.SetState(LoadSpanState.Dirty);
				emergencyWarningExpected = newValue;
			}
		}

		/// <summary>
		/// Uses the same lazy-load and dirty-tracking steps as EmergencyWarningExpected, but with
		/// its own entry in the span.
		/// </summary>
		public virtual System.DateTime EmergencyWarningActual
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.EmergencyWarningActual.State == LoadSpanState.NotLoaded))
				{
					if (!LoadSpan.EmergencyWarningActual.Load)
					{
						LogLazyLoad();
						loadSpan.EmergencyWarningActual.Load = true;
					}
					ServiceLevelAgreementMatrixEmergencyEntryService.Fill((ServiceLevelAgreementMatrixEmergencyEntry)this);
				}
				return emergencyWarningActual;
			}
			set
			{
				VerifyIsEditable();
				System.DateTime newValue = value;
				if (IsLoading)
					LoadSpan.EmergencyWarningActual.SetState(LoadSpanState.Loaded);
				else if ((LoadSpan.EmergencyWarningActual.State == LoadSpanState.NotLoaded) || (emergencyWarningActual != newValue))
					LoadSpan.EmergencyWarningActual.SetState(LoadSpanState.Dirty);
				emergencyWarningActual = newValue;
			}
		}

		public virtual System.DateTime EmergencyExpected
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.EmergencyExpected.State == LoadSpanState.NotLoaded))
				{
					if (!LoadSpan.EmergencyExpected.Load)
					{
						LogLazyLoad();
						loadSpan.EmergencyExpected.Load = true;
					}
					ServiceLevelAgreementMatrixEmergencyEntryService.Fill((ServiceLevelAgreementMatrixEmergencyEntry)this);
				}
				return emergencyExpected;
			}
			set
			{
				VerifyIsEditable();
				System.DateTime newValue = value;
				if (IsLoading)
					LoadSpan.EmergencyExpected.SetState(LoadSpanState.Loaded);
				else if ((LoadSpan.EmergencyExpected.State == LoadSpanState.NotLoaded) || (emergencyExpected != newValue))
					LoadSpan.EmergencyExpected.SetState(LoadSpanState.Dirty);
				emergencyExpected = newValue;
			}
		}

		public virtual System.DateTime EmergencyActual
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.EmergencyActual.State == LoadSpanState.NotLoaded))
				{
					if (!LoadSpan.EmergencyActual.Load)
					{
						LogLazyLoad();
						loadSpan.EmergencyActual.Load = true;
					}
					ServiceLevelAgreementMatrixEmergencyEntryService.Fill((ServiceLevelAgreementMatrixEmergencyEntry)this);
				}
				return emergencyActual;
			}
			set
			{
				VerifyIsEditable();
				System.DateTime newValue = value;
				if (IsLoading)
					LoadSpan.EmergencyActual.SetState(LoadSpanState.Loaded);
				else if ((LoadSpan.EmergencyActual.State == LoadSpanState.NotLoaded) || (emergencyActual != newValue))
					LoadSpan.EmergencyActual.SetState(LoadSpanState.Dirty);
				emergencyActual = newValue;
			}
		}

		/// <summary>
		/// Same pattern; the id is compared by value, so writing the current id to a loaded member
		/// leaves it clean.
		/// </summary>
		public virtual int SlaMatrixId
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.SlaMatrixId.State == LoadSpanState.NotLoaded))
				{
					if (!LoadSpan.SlaMatrixId.Load)
					{
						LogLazyLoad();
						loadSpan.SlaMatrixId.Load = true;
					}
					ServiceLevelAgreementMatrixEmergencyEntryService.Fill((ServiceLevelAgreementMatrixEmergencyEntry)this);
				}
				return slaMatrixId;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if (IsLoading)
					LoadSpan.SlaMatrixId.SetState(LoadSpanState.Loaded);
				else if ((LoadSpan.SlaMatrixId.State == LoadSpanState.NotLoaded) || (slaMatrixId != newValue))
					LoadSpan.SlaMatrixId.SetState(LoadSpanState.Dirty);
				slaMatrixId = newValue;
			}
		}

		/// <summary>
		/// Same pattern for the flag; for example, setting false on a loaded entry that is already
		/// false leaves its state unchanged.
		/// </summary>
		public virtual bool PendingDeletion
		{
			get
			{
				if (!IsLoading && !IsNew && (LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded))
				{
					if (!LoadSpan.PendingDeletion.Load)
					{
						LogLazyLoad();
						loadSpan.PendingDeletion.Load = true;
					}
					ServiceLevelAgreementMatrixEmergencyEntryService.Fill((ServiceLevelAgreementMatrixEmergencyEntry)this);
				}
				return pendingDeletion;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if (IsLoading)
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				else if ((LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded) || (pendingDeletion != newValue))
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				pendingDeletion = newValue;
			}
		}
		
		/// <summary>
		/// Stores the given instance itself, so this entity shares load state with any other holder
		/// of that span; null is rejected.
		/// </summary>
		internal void SetLoadSpan(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan)
		{
			if (loadSpan == null)
				throw new ArgumentNullException("loadSpan");
			this.loadSpan = loadSpan;
		}
		
		/// <summary>
		/// Adds nothing to the base behaviour, since this entity holds no referenced entities to
		/// cascade read-only to.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
