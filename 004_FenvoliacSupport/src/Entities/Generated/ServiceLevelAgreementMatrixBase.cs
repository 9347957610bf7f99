/*
 * Holds one incident's timing record as a lazily loaded, change-tracked entity. Each property
 * pairs a protected field with an entry in a ServiceLevelAgreementMatrixLoadSpan, and that entry
 * records whether the value is Unloaded, Loaded or Dirty. A getter first checks three things: the
 * instance is persisted, it is not loading, and its entry is still Unloaded. When all three hold,
 * the getter marks the entry as requested, logs the lazy load once, and calls
 * ServiceLevelAgreementMatrixService.Fill on the whole instance before returning the field. A
 * setter first calls VerifyIsEditable. It then marks the entry Loaded while IsLoading is true, and
 * otherwise Dirty when the value changed or was never loaded. The EffectiveSla child shares a
 * sub-entry of this load span and is made read-only whenever it is attached or the parent becomes
 * read-only.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
  using System;
  using Fenvolia.cSupport.Entities.LoadSpans;

  /// <summary>
	/// Act as the base for the <see cref="ServiceLevelAgreementMatrix"/> entity.
	/// </summary>
  /// <remarks>
	/// To customize the <see cref="ServiceLevelAgreementMatrix"/> entity,
	/// please make modifications to the <see cref="ServiceLevelAgreementMatrix"/> class.
  /// </remarks>
  /// <seealso cref="ServiceLevelAgreementMatrix"/>
  public abstract class ServiceLevelAgreementMatrixBase : EntityBase
	{
		#region Fields
		// Local member variables.
		protected int incidentId;
		/// <summary>
		/// Every DateTime field starts at DateTime.MinValue. On a new instance the getters skip
		/// Fill, so any time that was never assigned reads back as DateTime.MinValue rather than a
		/// real moment.
		/// </summary>
		protected DateTime lowWarningExpected = DateTime.MinValue;
		protected DateTime lowWarningActual = DateTime.MinValue;
		protected DateTime lowExpected = DateTime.MinValue;
		protected DateTime lowActual = DateTime.MinValue;
		protected DateTime mediumWarningExpected = DateTime.MinValue;
		protected DateTime mediumWarningActual = DateTime.MinValue;
		protected DateTime mediumExpected = DateTime.MinValue;
		protected DateTime mediumActual = DateTime.MinValue;
		protected DateTime highWarningExpected = DateTime.MinValue;
		protected DateTime highWarningActual = DateTime.MinValue;
		protected DateTime highExpected = DateTime.MinValue;
		protected DateTime highActual = DateTime.MinValue;
		/// <summary>
		/// The four auto-route stages and the closure stage each repeat the quartet of
		/// WarningExpected, WarningActual, Expected and Actual fields used for Low, Medium and
		/// High. Each field is handled by identical property code.
		/// </summary>
		protected DateTime firstAutoRouteWarningExpected = DateTime.MinValue;
		protected DateTime firstAutoRouteWarningActual = DateTime.MinValue;
		protected DateTime firstAutoRouteExpected = DateTime.MinValue;
		protected DateTime firstAutoRouteActual = DateTime.MinValue;
		protected DateTime secondAutoRouteWarningExpected = DateTime.MinValue;
		protected DateTime secondAutoRouteWarningActual = DateTime.MinValue;
		protected DateTime secondAutoRouteExpected = DateTime.MinValue;
		protected DateTime secondAutoRouteActual = DateTime.MinValue;
		protected DateTime thirdAutoRouteWarningExpected = DateTime.MinValue;
		protected DateTime thirdAutoRouteWarningActual = DateTime.MinValue;
		protected DateTime thirdAutoRouteExpected = DateTime.MinValue;
		protected DateTime thirdAutoRouteActual = DateTime.MinValue;
		protected DateTime fourthAutoRouteWarningExpected = DateTime.MinValue;
		protected DateTime fourthAutoRouteWarningActual = DateTime.MinValue;
		protected DateTime fourthAutoRouteExpected = DateTime.MinValue;
		protected DateTime fourthAutoRouteActual = DateTime.MinValue;
		protected DateTime closureWarningExpected = DateTime.MinValue;
		protected DateTime closureWarningActual = DateTime.MinValue;
		protected DateTime closureExpected = DateTime.MinValue;
		protected DateTime closureActual = DateTime.MinValue;
		/// <summary>
		/// modifiedDate and nextEscalationDate are the two DateTime fields whose setters mark the
		/// entry Dirty on every non-loading write, even when the value is unchanged.
		/// </summary>
		protected DateTime modifiedDate = DateTime.MinValue;
		/// <summary>
		/// Both message fields start as string.Empty, and their setters turn null into
		/// string.Empty. Writes made through these properties therefore never store null.
		/// </summary>
		protected string changeMessage = string.Empty;
		protected string generationMessage = string.Empty;
		protected DateTime nextEscalationDate = DateTime.MinValue;
		/// <summary>
		/// escalationCount, isSuspended and pendingDeletion have no initializer, so a new instance
		/// holds the language defaults of 0 and false until a setter runs.
		/// </summary>
		protected int escalationCount;
		protected bool isSuspended;
		protected bool pendingDeletion;
		protected DateTime createdDate = DateTime.MinValue;
		protected DateTime acknowledgmentExpected = DateTime.MinValue;
		protected DateTime acknowledgmentActual = DateTime.MinValue;
		/// <summary>
		/// Both enum fields start at their None member, and a new instance returns that member
		/// until the setter is used.
		/// </summary>
		protected EscalationTypes escalationType = EscalationTypes.None;
		protected EscalationEvents nextEscalationEvent = EscalationEvents.None;
		/// <summary>
		/// This field can be null, either initially or after the setter is given null. The
		/// EffectiveSla getter replaces null with a read-only placeholder, so callers of the
		/// property never receive null.
		/// </summary>
		protected ServiceLevelAgreement effectiveSla;
		
		// LoadSpan field.
		ServiceLevelAgreementMatrixLoadSpan loadSpan = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Chains to the identifier constructor with 0, so a default-built instance carries
		/// identifier 0 and gets the default load span from the three-argument constructor.
		/// </summary>
		public ServiceLevelAgreementMatrixBase()
			: this(0)
		{
		}
		
		// Identity class constructors.
		public ServiceLevelAgreementMatrixBase(int identifier)
			: this(identifier, null)
		{
		}

    /// <summary>
    /// Passes the identifier to EntityBase and always leaves this.loadSpan non-null. Because both
    /// branches use new, the object kept here is never the caller's instance itself.
    /// </summary>
    public ServiceLevelAgreementMatrixBase(int identifier, ServiceLevelAgreementMatrixLoadSpan serviceLevelAgreementMatrixLoadSpan)
      :base(identifier)
    {
      if (serviceLevelAgreementMatrixLoadSpan == null)
      {
        // With no span supplied, a fresh span is built with the false argument. This is the same
        // construction the LoadSpan property falls back to.
        this.loadSpan = new ServiceLevelAgreementMatrixLoadSpan(false);
      }
      else
      {
        // Builds a new span from the supplied one instead of storing the argument. To make this
        // entity track state in the caller's own span object, SetLoadSpan has to be used after
        // construction.
        this.loadSpan = new ServiceLevelAgreementMatrixLoadSpan(serviceLevelAgreementMatrixLoadSpan);
      }
    }
		#endregion

		#region Methods
		#endregion

		#region Properties
		/// <summary>
		/// Every getter and setter below consults this tracking object. It has no setter, so the
		/// only way to replace it is through SetLoadSpan.
		/// </summary>
		public ServiceLevelAgreementMatrixLoadSpan LoadSpan
		{
			get
			{
				// Recreates a default span if the field is ever null, which lets every property
				// dereference LoadSpan.X without its own null check. Neither the constructors nor
				// SetLoadSpan store null, so this branch only matters if a subclass clears the
				// field.
				if (this.loadSpan == null)
				{
					this.loadSpan = new ServiceLevelAgreementMatrixLoadSpan(false);
				}

				return this.loadSpan;
			}
		}
		
     
    /// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.IncidentId"/> field.
    /// </summary>
    public virtual int IncidentId
		{
			get
			{
				// Lazy loading needs all three conditions. IsLoading must be false, so reads made
				// while populating return the field as it stands. The entity must not be new,
				// because a new instance gets no Fill. This property's entry must still be
				// Unloaded.
				if (!IsLoading && !IsNew && LoadSpan.IncidentId.State == LoadSpanState.Unloaded)
				{
					// The Load flag marks the property as requested. LogLazyLoad runs only the
					// first time the flag is found false. Repeated reads of an entry that stays
					// Unloaded do not log again, although they do call Fill again.
					if (!LoadSpan.IncidentId.Load)
					{
						LogLazyLoad();
						// Writes through the field rather than the LoadSpan property. The LoadSpan
						// read in the condition above has already ensured the field is non-null.
						this.loadSpan.IncidentId.Load = true;
					}

					// The cast to the derived ServiceLevelAgreementMatrix type throws
					// InvalidCastException if this instance is some other subclass of this base.
					// Fill receives the whole entity, and the getter then returns whatever the
					// field holds after Fill returns.
					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.incidentId;
			}
			set
			{
				// VerifyIsEditable runs before any state or field change. If it throws, neither
				// the field nor its load-span entry is altered.
				VerifyIsEditable();
				int newValue = value;

				// While the entity is being populated, an assigned value counts as stored data.
				// The entry becomes Loaded, never Dirty, whatever its previous state or value was.
				if (IsLoading)
				{
					LoadSpan.IncidentId.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Outside loading, the entry turns Dirty when it was Unloaded or the value
					// differs. For example, with incidentId loaded as 42, assigning 42 leaves the
					// entry as it was, while assigning 43 makes it Dirty. Assigning 42 to an
					// Unloaded entry also makes it Dirty, because the field was never read from
					// storage.
					if (LoadSpan.IncidentId.State == LoadSpanState.Unloaded ||
							this.incidentId != newValue)
					{
						LoadSpan.IncidentId.SetState(LoadSpanState.Dirty);
					}
				}

				// The field is written on every path, after the entry's state has been set, so the
				// value and its state change in the same call.
				this.incidentId = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.LowWarningExpected"/> field.
		/// </summary>
		public virtual DateTime LowWarningExpected
		{
			get
			{
				// Same three-part lazy-load condition as IncidentId. Only the entry, the Load flag
				// and the returned field differ.
				if (!IsLoading && !IsNew && LoadSpan.LowWarningExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.LowWarningExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.LowWarningExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				// On a new entity that was never assigned, this returns DateTime.MinValue from the
				// field initializer, because the IsNew check skips Fill.
				return this.lowWarningExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.LowWarningExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The DateTime != operator compares ticks only and ignores Kind. Assigning the
					// same clock reading with a different Kind, such as Utc instead of Local, to a
					// Loaded entry is not treated as a change, and the entry is not marked Dirty.
					if (LoadSpan.LowWarningExpected.State == LoadSpanState.Unloaded ||
							this.lowWarningExpected != newValue)
					{
						LoadSpan.LowWarningExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.lowWarningExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.LowWarningActual"/> field.
		/// </summary>
		public virtual DateTime LowWarningActual
		{
			get
			{
				// A getter on a new entity never calls Fill, even while this entry is Unloaded, so
				// the value comes only from the initializer or earlier assignments.
				if (!IsLoading && !IsNew && LoadSpan.LowWarningActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.LowWarningActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.LowWarningActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.lowWarningActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.LowWarningActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// On a new entity every entry starts Unloaded, so the first assignment marks
					// it Dirty even when the value equals the default. For example, assigning
					// DateTime.MinValue to a fresh instance still flags LowWarningActual.
					if (LoadSpan.LowWarningActual.State == LoadSpanState.Unloaded ||
							this.lowWarningActual != newValue)
					{
						LoadSpan.LowWarningActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.lowWarningActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.LowExpected"/> field.
		/// </summary>
		public virtual DateTime LowExpected
		{
			get
			{
				// Fill is handed the whole entity, so which entries it loads is decided there. A
				// later read of another property calls Fill again only if that property's own
				// entry is still Unloaded afterwards.
				if (!IsLoading && !IsNew && LoadSpan.LowExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.LowExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.LowExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.lowExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.LowExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The || short-circuits: for an Unloaded entry the comparison with lowExpected
					// is never evaluated, because the field value is not used to judge the change.
					if (LoadSpan.LowExpected.State == LoadSpanState.Unloaded ||
							this.lowExpected != newValue)
					{
						LoadSpan.LowExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.lowExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.LowActual"/> field.
		/// </summary>
		public virtual DateTime LowActual
		{
			get
			{
				// The getter itself never calls SetState. An entry leaves Unloaded only through a
				// setter or through whatever Fill does to it.
				if (!IsLoading && !IsNew && LoadSpan.LowActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.LowActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.LowActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.lowActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.LowActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Once an entry is Dirty, assigning the originally loaded value again does not
					// restore Loaded. For example, changing LowActual from T1 to T2 and back to T1
					// leaves the entry Dirty.
					if (LoadSpan.LowActual.State == LoadSpanState.Unloaded ||
							this.lowActual != newValue)
					{
						LoadSpan.LowActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.lowActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.MediumWarningExpected"/> field.
		/// </summary>
		public virtual DateTime MediumWarningExpected
		{
			get
			{
				// The LoadSpan property is read first in the condition, and it creates a span if
				// none exists, so this check cannot hit a null span.
				if (!IsLoading && !IsNew && LoadSpan.MediumWarningExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.MediumWarningExpected.Load)
					{
						LogLazyLoad();
						// Load is set to true before Fill runs, so the flag already reads true for
						// the whole duration of the Fill call.
						this.loadSpan.MediumWarningExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.mediumWarningExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.MediumWarningExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Uses the same rule as the other timing setters. Only the compared field,
					// mediumWarningExpected, and its entry differ.
					if (LoadSpan.MediumWarningExpected.State == LoadSpanState.Unloaded ||
							this.mediumWarningExpected != newValue)
					{
						LoadSpan.MediumWarningExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.mediumWarningExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.MediumWarningActual"/> field.
		/// </summary>
		public virtual DateTime MediumWarningActual
		{
			get
			{
				// Reads made while IsLoading is true return the field directly, even if its entry
				// is Unloaded, so a value read during population is not lazily fetched.
				if (!IsLoading && !IsNew && LoadSpan.MediumWarningActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.MediumWarningActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.MediumWarningActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.mediumWarningActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.MediumWarningActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Comparing against mediumWarningActual happens before the field is
					// overwritten; swapping those two steps would make every assignment look
					// unchanged.
					if (LoadSpan.MediumWarningActual.State == LoadSpanState.Unloaded ||
							this.mediumWarningActual != newValue)
					{
						LoadSpan.MediumWarningActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.mediumWarningActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.MediumExpected"/> field.
		/// </summary>
		public virtual DateTime MediumExpected
		{
			get
			{
				// The IsNew test is evaluated before the entry state, so a new entity never
				// touches LoadSpan in its getter.
				if (!IsLoading && !IsNew && LoadSpan.MediumExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.MediumExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.MediumExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.mediumExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.MediumExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// A write that only repeats the current value of a Loaded entry keeps its
					// state, so no spurious change is recorded for MediumExpected.
					if (LoadSpan.MediumExpected.State == LoadSpanState.Unloaded ||
							this.mediumExpected != newValue)
					{
						LoadSpan.MediumExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.mediumExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.MediumActual"/> field.
		/// </summary>
		public virtual DateTime MediumActual
		{
			get
			{
				// Returns the field after any Fill call, so the result reflects what Fill stored
				// rather than a value captured before loading.
				if (!IsLoading && !IsNew && LoadSpan.MediumActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.MediumActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.MediumActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.mediumActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.MediumActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Setting the entry to Dirty when it is already Dirty is harmless, since
					// SetState is simply called again with the same state.
					if (LoadSpan.MediumActual.State == LoadSpanState.Unloaded ||
							this.mediumActual != newValue)
					{
						LoadSpan.MediumActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.mediumActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.HighWarningExpected"/> field.
		/// </summary>
		public virtual DateTime HighWarningExpected
		{
			get
			{
				// IsLoading is tested first, so while the entity is being populated the remaining
				// conditions are not evaluated at all.
				if (!IsLoading && !IsNew && LoadSpan.HighWarningExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.HighWarningExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.HighWarningExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.highWarningExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.HighWarningExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Like the other DateTime setters, this one does no range check. Any DateTime,
					// including DateTime.MinValue and DateTime.MaxValue, is stored and tracked.
					if (LoadSpan.HighWarningExpected.State == LoadSpanState.Unloaded ||
							this.highWarningExpected != newValue)
					{
						LoadSpan.HighWarningExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.highWarningExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.HighWarningActual"/> field.
		/// </summary>
		public virtual DateTime HighWarningActual
		{
			get
			{
				// The cast on the Fill call is the only place the getter depends on the concrete
				// derived type; the rest uses members of this base and EntityBase.
				if (!IsLoading && !IsNew && LoadSpan.HighWarningActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.HighWarningActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.HighWarningActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.highWarningActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					// The loading path forces Loaded regardless of the previous state. A Dirty
					// entry reassigned during population becomes Loaded, and the field takes the
					// loaded value in place of the in-memory edit.
					LoadSpan.HighWarningActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.HighWarningActual.State == LoadSpanState.Unloaded ||
							this.highWarningActual != newValue)
					{
						LoadSpan.HighWarningActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.highWarningActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.HighExpected"/> field.
		/// </summary>
		public virtual DateTime HighExpected
		{
			get
			{
				// A read on a persisted entity with this entry Unloaded triggers Fill, so reading
				// HighExpected may cause I/O even though the property looks like a plain field.
				if (!IsLoading && !IsNew && LoadSpan.HighExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.HighExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.HighExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.highExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.HighExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Uses the same changed-or-never-loaded rule as IncidentId, applied to
					// highExpected.
					if (LoadSpan.HighExpected.State == LoadSpanState.Unloaded ||
							this.highExpected != newValue)
					{
						LoadSpan.HighExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.highExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.HighActual"/> field.
		/// </summary>
		public virtual DateTime HighActual
		{
			get
			{
				// LogLazyLoad is called only inside the branch where the Load flag was false, so
				// this property contributes at most one lazy-load log entry while its flag stays
				// true.
				if (!IsLoading && !IsNew && LoadSpan.HighActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.HighActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.HighActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.highActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.HighActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The comparison uses the current field value, not a loaded snapshot, so
					// dirtiness is judged against the last assigned value.
					if (LoadSpan.HighActual.State == LoadSpanState.Unloaded ||
							this.highActual != newValue)
					{
						LoadSpan.HighActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.highActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.FirstAutoRouteWarningExpected"/> field.
		/// </summary>
		public virtual DateTime FirstAutoRouteWarningExpected
		{
			get
			{
				// From here through ClosureActual, each property repeats the lazy-load getter and
				// change-tracking setter exactly. Only the field and the LoadSpan member differ.
				if (!IsLoading && !IsNew && LoadSpan.FirstAutoRouteWarningExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FirstAutoRouteWarningExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.FirstAutoRouteWarningExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.firstAutoRouteWarningExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.FirstAutoRouteWarningExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Assigning to FirstAutoRouteWarningExpected on a persisted entity whose entry
					// is still Unloaded marks it Dirty without calling Fill, because setters never
					// trigger loading.
					if (LoadSpan.FirstAutoRouteWarningExpected.State == LoadSpanState.Unloaded ||
							this.firstAutoRouteWarningExpected != newValue)
					{
						LoadSpan.FirstAutoRouteWarningExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.firstAutoRouteWarningExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.FirstAutoRouteWarningActual"/> field.
		/// </summary>
		public virtual DateTime FirstAutoRouteWarningActual
		{
			get
			{
				// Reading FirstAutoRouteWarningActual is the path that loads it; writing it first
				// skips any Fill for this entry.
				if (!IsLoading && !IsNew && LoadSpan.FirstAutoRouteWarningActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FirstAutoRouteWarningActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.FirstAutoRouteWarningActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.firstAutoRouteWarningActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.FirstAutoRouteWarningActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// With the entry Loaded at T, assigning T again keeps it Loaded, while
					// assigning T plus one tick makes it Dirty, since only ticks are compared.
					if (LoadSpan.FirstAutoRouteWarningActual.State == LoadSpanState.Unloaded ||
							this.firstAutoRouteWarningActual != newValue)
					{
						LoadSpan.FirstAutoRouteWarningActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.firstAutoRouteWarningActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.FirstAutoRouteExpected"/> field.
		/// </summary>
		public virtual DateTime FirstAutoRouteExpected
		{
			get
			{
				// Uses the same three-part guard as the other properties, applied to the first
				// auto-route expected time.
				if (!IsLoading && !IsNew && LoadSpan.FirstAutoRouteExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FirstAutoRouteExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.FirstAutoRouteExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.firstAutoRouteExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.FirstAutoRouteExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The Dirty mark is only raised, never cleared, here. Clearing it to Loaded is
					// possible only by assigning during IsLoading.
					if (LoadSpan.FirstAutoRouteExpected.State == LoadSpanState.Unloaded ||
							this.firstAutoRouteExpected != newValue)
					{
						LoadSpan.FirstAutoRouteExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.firstAutoRouteExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.FirstAutoRouteActual"/> field.
		/// </summary>
		public virtual DateTime FirstAutoRouteActual
		{
			get
			{
				// After Fill, the field is returned even if the entry is still Unloaded. The next
				// read then repeats the Fill call because the entry was not moved.
				if (!IsLoading && !IsNew && LoadSpan.FirstAutoRouteActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FirstAutoRouteActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.FirstAutoRouteActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.firstAutoRouteActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.FirstAutoRouteActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Stores the value after the state change, matching every other setter in this
					// class.
					if (LoadSpan.FirstAutoRouteActual.State == LoadSpanState.Unloaded ||
							this.firstAutoRouteActual != newValue)
					{
						LoadSpan.FirstAutoRouteActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.firstAutoRouteActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.SecondAutoRouteWarningExpected"/> field.
		/// </summary>
		public virtual DateTime SecondAutoRouteWarningExpected
		{
			get
			{
				// Applies the same guard to the second auto-route stage. Its four properties share
				// no state with the first stage beyond the single load span object.
				if (!IsLoading && !IsNew && LoadSpan.SecondAutoRouteWarningExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.SecondAutoRouteWarningExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.SecondAutoRouteWarningExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.secondAutoRouteWarningExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.SecondAutoRouteWarningExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Outside loading, an Unloaded entry or a differing value makes
					// SecondAutoRouteWarningExpected Dirty.
					if (LoadSpan.SecondAutoRouteWarningExpected.State == LoadSpanState.Unloaded ||
							this.secondAutoRouteWarningExpected != newValue)
					{
						LoadSpan.SecondAutoRouteWarningExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.secondAutoRouteWarningExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.SecondAutoRouteWarningActual"/> field.
		/// </summary>
		public virtual DateTime SecondAutoRouteWarningActual
		{
			get
			{
				// The Load flag for this entry is independent of the others, so logging is tracked
				// per property rather than per entity.
				if (!IsLoading && !IsNew && LoadSpan.SecondAutoRouteWarningActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.SecondAutoRouteWarningActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.SecondAutoRouteWarningActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.secondAutoRouteWarningActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.SecondAutoRouteWarningActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Assigning DateTime.MinValue to a loaded non-default time counts as a change
					// and marks the entry Dirty.
					if (LoadSpan.SecondAutoRouteWarningActual.State == LoadSpanState.Unloaded ||
							this.secondAutoRouteWarningActual != newValue)
					{
						LoadSpan.SecondAutoRouteWarningActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.secondAutoRouteWarningActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.SecondAutoRouteExpected"/> field.
		/// </summary>
		public virtual DateTime SecondAutoRouteExpected
		{
			get
			{
				// On a new entity this returns the last assigned value or DateTime.MinValue, with
				// no call into the service.
				if (!IsLoading && !IsNew && LoadSpan.SecondAutoRouteExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.SecondAutoRouteExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.SecondAutoRouteExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.secondAutoRouteExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.SecondAutoRouteExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Uses the same change rule as the other timing setters, applied to
					// secondAutoRouteExpected.
					if (LoadSpan.SecondAutoRouteExpected.State == LoadSpanState.Unloaded ||
							this.secondAutoRouteExpected != newValue)
					{
						LoadSpan.SecondAutoRouteExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.secondAutoRouteExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.SecondAutoRouteActual"/> field.
		/// </summary>
		public virtual DateTime SecondAutoRouteActual
		{
			get
			{
				// Fill may also populate other fields of this entity, so a single read here can
				// move several entries out of Unloaded.
				if (!IsLoading && !IsNew && LoadSpan.SecondAutoRouteActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.SecondAutoRouteActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.SecondAutoRouteActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.secondAutoRouteActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.SecondAutoRouteActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// During loading, SecondAutoRouteActual is marked Loaded even if the loaded
					// value equals the previous field content.
					if (LoadSpan.SecondAutoRouteActual.State == LoadSpanState.Unloaded ||
							this.secondAutoRouteActual != newValue)
					{
						LoadSpan.SecondAutoRouteActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.secondAutoRouteActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ThirdAutoRouteWarningExpected"/> field.
		/// </summary>
		public virtual DateTime ThirdAutoRouteWarningExpected
		{
			get
			{
				// The same guard is applied to the third auto-route warning expected time.
				if (!IsLoading && !IsNew && LoadSpan.ThirdAutoRouteWarningExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ThirdAutoRouteWarningExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.ThirdAutoRouteWarningExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.thirdAutoRouteWarningExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ThirdAutoRouteWarningExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// A Dirty entry stays Dirty on further assignments of any value.
					if (LoadSpan.ThirdAutoRouteWarningExpected.State == LoadSpanState.Unloaded ||
							this.thirdAutoRouteWarningExpected != newValue)
					{
						LoadSpan.ThirdAutoRouteWarningExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.thirdAutoRouteWarningExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ThirdAutoRouteWarningActual"/> field.
		/// </summary>
		public virtual DateTime ThirdAutoRouteWarningActual
		{
			get
			{
				// The getter does not call VerifyIsEditable, so reading works on a read-only
				// entity. A read on such an entity can still call Fill and change internal state.
				if (!IsLoading && !IsNew && LoadSpan.ThirdAutoRouteWarningActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ThirdAutoRouteWarningActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.ThirdAutoRouteWarningActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.thirdAutoRouteWarningActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ThirdAutoRouteWarningActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// A write to a read-only entity is checked by VerifyIsEditable before this
					// comparison runs.
					if (LoadSpan.ThirdAutoRouteWarningActual.State == LoadSpanState.Unloaded ||
							this.thirdAutoRouteWarningActual != newValue)
					{
						LoadSpan.ThirdAutoRouteWarningActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.thirdAutoRouteWarningActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ThirdAutoRouteExpected"/> field.
		/// </summary>
		public virtual DateTime ThirdAutoRouteExpected
		{
			get
			{
				// The same guard applies to the third auto-route expected time.
				if (!IsLoading && !IsNew && LoadSpan.ThirdAutoRouteExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ThirdAutoRouteExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.ThirdAutoRouteExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.thirdAutoRouteExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ThirdAutoRouteExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The changed-or-never-loaded rule applies, using thirdAutoRouteExpected.
					if (LoadSpan.ThirdAutoRouteExpected.State == LoadSpanState.Unloaded ||
							this.thirdAutoRouteExpected != newValue)
					{
						LoadSpan.ThirdAutoRouteExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.thirdAutoRouteExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ThirdAutoRouteActual"/> field.
		/// </summary>
		public virtual DateTime ThirdAutoRouteActual
		{
			get
			{
				// Reading ThirdAutoRouteActual on a persisted instance can start a Fill for the
				// whole entity.
				if (!IsLoading && !IsNew && LoadSpan.ThirdAutoRouteActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ThirdAutoRouteActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.ThirdAutoRouteActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.thirdAutoRouteActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ThirdAutoRouteActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Comparing to the current field: if the value is unchanged and already
					// Loaded, the entry stays Loaded.
					if (LoadSpan.ThirdAutoRouteActual.State == LoadSpanState.Unloaded ||
							this.thirdAutoRouteActual != newValue)
					{
						LoadSpan.ThirdAutoRouteActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.thirdAutoRouteActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.FourthAutoRouteWarningExpected"/> field.
		/// </summary>
		public virtual DateTime FourthAutoRouteWarningExpected
		{
			get
			{
				// The fourth auto-route stage repeats the guard with its own entries.
				if (!IsLoading && !IsNew && LoadSpan.FourthAutoRouteWarningExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FourthAutoRouteWarningExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.FourthAutoRouteWarningExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.fourthAutoRouteWarningExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.FourthAutoRouteWarningExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The same tracking rule applies to fourthAutoRouteWarningExpected.
					if (LoadSpan.FourthAutoRouteWarningExpected.State == LoadSpanState.Unloaded ||
							this.fourthAutoRouteWarningExpected != newValue)
					{
						LoadSpan.FourthAutoRouteWarningExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.fourthAutoRouteWarningExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.FourthAutoRouteWarningActual"/> field.
		/// </summary>
		public virtual DateTime FourthAutoRouteWarningActual
		{
			get
			{
				// The Load flag is set only when it was false, so the write happens once per flag
				// reset.
				if (!IsLoading && !IsNew && LoadSpan.FourthAutoRouteWarningActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FourthAutoRouteWarningActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.FourthAutoRouteWarningActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.fourthAutoRouteWarningActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.FourthAutoRouteWarningActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// If FourthAutoRouteWarningActual was never loaded, any write marks it Dirty.
					if (LoadSpan.FourthAutoRouteWarningActual.State == LoadSpanState.Unloaded ||
							this.fourthAutoRouteWarningActual != newValue)
					{
						LoadSpan.FourthAutoRouteWarningActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.fourthAutoRouteWarningActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.FourthAutoRouteExpected"/> field.
		/// </summary>
		public virtual DateTime FourthAutoRouteExpected
		{
			get
			{
				// Returns fourthAutoRouteExpected after an optional Fill.
				if (!IsLoading && !IsNew && LoadSpan.FourthAutoRouteExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FourthAutoRouteExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.FourthAutoRouteExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.fourthAutoRouteExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.FourthAutoRouteExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The setter uses the same change rule as the other timing setters.
					if (LoadSpan.FourthAutoRouteExpected.State == LoadSpanState.Unloaded ||
							this.fourthAutoRouteExpected != newValue)
					{
						LoadSpan.FourthAutoRouteExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.fourthAutoRouteExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.FourthAutoRouteActual"/> field.
		/// </summary>
		public virtual DateTime FourthAutoRouteActual
		{
			get
			{
				// The guard here is the same three-part check as every other getter.
				if (!IsLoading && !IsNew && LoadSpan.FourthAutoRouteActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FourthAutoRouteActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.FourthAutoRouteActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.fourthAutoRouteActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.FourthAutoRouteActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// For fourthAutoRouteActual, an unchanged value on a Loaded entry leaves the
					// entry untouched.
					if (LoadSpan.FourthAutoRouteActual.State == LoadSpanState.Unloaded ||
							this.fourthAutoRouteActual != newValue)
					{
						LoadSpan.FourthAutoRouteActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.fourthAutoRouteActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ClosureWarningExpected"/> field.
		/// </summary>
		public virtual DateTime ClosureWarningExpected
		{
			get
			{
				// The closure quartet follows the same lazy-load guard.
				if (!IsLoading && !IsNew && LoadSpan.ClosureWarningExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ClosureWarningExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.ClosureWarningExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.closureWarningExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ClosureWarningExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// ClosureWarningExpected uses the same changed-or-never-loaded rule.
					if (LoadSpan.ClosureWarningExpected.State == LoadSpanState.Unloaded ||
							this.closureWarningExpected != newValue)
					{
						LoadSpan.ClosureWarningExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.closureWarningExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ClosureWarningActual"/> field.
		/// </summary>
		public virtual DateTime ClosureWarningActual
		{
			get
			{
				// The getter may call Fill, and then returns closureWarningActual.
				if (!IsLoading && !IsNew && LoadSpan.ClosureWarningActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ClosureWarningActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.ClosureWarningActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.closureWarningActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ClosureWarningActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// A Loaded closure warning time set to an equal DateTime stays Loaded.
					if (LoadSpan.ClosureWarningActual.State == LoadSpanState.Unloaded ||
							this.closureWarningActual != newValue)
					{
						LoadSpan.ClosureWarningActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.closureWarningActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ClosureExpected"/> field.
		/// </summary>
		public virtual DateTime ClosureExpected
		{
			get
			{
				// The ClosureExpected read follows the same lazy path.
				if (!IsLoading && !IsNew && LoadSpan.ClosureExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ClosureExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.ClosureExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.closureExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ClosureExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Dirty is set when the entry is Unloaded or the value changes.
					if (LoadSpan.ClosureExpected.State == LoadSpanState.Unloaded ||
							this.closureExpected != newValue)
					{
						LoadSpan.ClosureExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.closureExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ClosureActual"/> field.
		/// </summary>
		public virtual DateTime ClosureActual
		{
			get
			{
				// ClosureActual is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.ClosureActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ClosureActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.ClosureActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.closureActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ClosureActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The same rule tracks changes to closureActual.
					if (LoadSpan.ClosureActual.State == LoadSpanState.Unloaded ||
							this.closureActual != newValue)
					{
						LoadSpan.ClosureActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.closureActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ModifiedDate"/> field.
		/// </summary>
		public virtual DateTime ModifiedDate
		{
			get
			{
				// ModifiedDate loads lazily like the other properties; only its setter differs.
				if (!IsLoading && !IsNew && LoadSpan.ModifiedDate.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ModifiedDate.Load)
					{
						LogLazyLoad();
						this.loadSpan.ModifiedDate.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.modifiedDate;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.ModifiedDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Unlike most setters, this one skips the unloaded-or-different check and
					// marks the entry Dirty on every assignment outside loading. Re-assigning the
					// exact current ModifiedDate still flags it.
					LoadSpan.ModifiedDate.SetState(LoadSpanState.Dirty);
				}

				this.modifiedDate = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.ChangeMessage"/> field.
		/// </summary>
		public virtual string ChangeMessage
		{
			get
			{
				// ChangeMessage is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.ChangeMessage.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ChangeMessage.Load)
					{
						LogLazyLoad();
						this.loadSpan.ChangeMessage.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.changeMessage;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes string.Empty, and other values lose leading and trailing white
				// space before they are compared and stored. For example, assigning "  late  "
				// stores "late", and if "late" was already loaded the entry is not marked Dirty.
				string newValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.ChangeMessage.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// String != is an ordinal, case-sensitive comparison of content, so "Late"
					// against a loaded "late" marks the entry Dirty.
					if (LoadSpan.ChangeMessage.State == LoadSpanState.Unloaded ||
							this.changeMessage != newValue)
					{
						LoadSpan.ChangeMessage.SetState(LoadSpanState.Dirty);
					}
				}

				this.changeMessage = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.GenerationMessage"/> field.
		/// </summary>
		public virtual string GenerationMessage
		{
			get
			{
				// GenerationMessage is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.GenerationMessage.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.GenerationMessage.Load)
					{
						LogLazyLoad();
						this.loadSpan.GenerationMessage.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.generationMessage;
			}
			set
			{
				VerifyIsEditable();
				// Whitespace-only input such as "   " trims to string.Empty. It therefore compares
				// equal to a loaded empty message, just as null does.
				string newValue = value == null ? string.Empty : value.Trim();

				if (IsLoading)
				{
					LoadSpan.GenerationMessage.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.GenerationMessage.State == LoadSpanState.Unloaded ||
							this.generationMessage != newValue)
					{
						LoadSpan.GenerationMessage.SetState(LoadSpanState.Dirty);
					}
				}

				this.generationMessage = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.NextEscalationDate"/> field.
		/// </summary>
		public virtual DateTime NextEscalationDate
		{
			get
			{
				// NextEscalationDate is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.NextEscalationDate.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.NextEscalationDate.Load)
					{
						LogLazyLoad();
						this.loadSpan.NextEscalationDate.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.nextEscalationDate;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.NextEscalationDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Like ModifiedDate, every non-loading assignment marks this entry Dirty, even
					// when the same date is written again.
					LoadSpan.NextEscalationDate.SetState(LoadSpanState.Dirty);
				}

				this.nextEscalationDate = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.EscalationCount"/> field.
		/// </summary>
		public virtual int EscalationCount
		{
			get
			{
				// EscalationCount is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.EscalationCount.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.EscalationCount.Load)
					{
						LogLazyLoad();
						this.loadSpan.EscalationCount.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.escalationCount;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;

				if (IsLoading)
				{
					LoadSpan.EscalationCount.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// No range check is made, so negative or very large counts are stored and
					// tracked like any other int.
					if (LoadSpan.EscalationCount.State == LoadSpanState.Unloaded ||
							this.escalationCount != newValue)
					{
						LoadSpan.EscalationCount.SetState(LoadSpanState.Dirty);
					}
				}

				this.escalationCount = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.IsSuspended"/> field.
		/// </summary>
		public virtual bool IsSuspended
		{
			get
			{
				// IsSuspended is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.IsSuspended.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.IsSuspended.Load)
					{
						LogLazyLoad();
						this.loadSpan.IsSuspended.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.isSuspended;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.IsSuspended.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Toggling true and then back to false before saving leaves the entry Dirty,
					// because nothing resets Dirty when the loaded value returns.
					if (LoadSpan.IsSuspended.State == LoadSpanState.Unloaded ||
							this.isSuspended != newValue)
					{
						LoadSpan.IsSuspended.SetState(LoadSpanState.Dirty);
					}
				}

				this.isSuspended = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.PendingDeletion"/> field.
		/// </summary>
		public virtual bool PendingDeletion
		{
			get
			{
				// PendingDeletion is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.PendingDeletion.Load)
					{
						LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.pendingDeletion;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;

				if (IsLoading)
				{
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// For a bool, the only unchanged write on a Loaded entry is assigning the same
					// truth value.
					if (LoadSpan.PendingDeletion.State == LoadSpanState.Unloaded ||
							this.pendingDeletion != newValue)
					{
						LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
					}
				}

				this.pendingDeletion = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.CreatedDate"/> field.
		/// </summary>
		public virtual DateTime CreatedDate
		{
			get
			{
				// CreatedDate is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.createdDate;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Unlike ModifiedDate, CreatedDate is only marked Dirty when it was never
					// loaded or its ticks change.
					if (LoadSpan.CreatedDate.State == LoadSpanState.Unloaded ||
							this.createdDate != newValue)
					{
						LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
					}
				}

				this.createdDate = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.AcknowledgmentExpected"/> field.
		/// </summary>
		public virtual DateTime AcknowledgmentExpected
		{
			get
			{
				// AcknowledgmentExpected is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.AcknowledgmentExpected.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.AcknowledgmentExpected.Load)
					{
						LogLazyLoad();
						this.loadSpan.AcknowledgmentExpected.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.acknowledgmentExpected;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.AcknowledgmentExpected.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The same change rule as the timing quartets applies here.
					if (LoadSpan.AcknowledgmentExpected.State == LoadSpanState.Unloaded ||
							this.acknowledgmentExpected != newValue)
					{
						LoadSpan.AcknowledgmentExpected.SetState(LoadSpanState.Dirty);
					}
				}

				this.acknowledgmentExpected = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.AcknowledgmentActual"/> field.
		/// </summary>
		public virtual DateTime AcknowledgmentActual
		{
			get
			{
				// AcknowledgmentActual is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.AcknowledgmentActual.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.AcknowledgmentActual.Load)
					{
						LogLazyLoad();
						this.loadSpan.AcknowledgmentActual.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.acknowledgmentActual;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;

				if (IsLoading)
				{
					LoadSpan.AcknowledgmentActual.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Assigning the loaded acknowledgment time again does not mark the entry
					// Dirty.
					if (LoadSpan.AcknowledgmentActual.State == LoadSpanState.Unloaded ||
							this.acknowledgmentActual != newValue)
					{
						LoadSpan.AcknowledgmentActual.SetState(LoadSpanState.Dirty);
					}
				}

				this.acknowledgmentActual = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.EscalationType"/> field.
		/// </summary>
		public virtual EscalationTypes EscalationType
		{
			get
			{
				// EscalationType is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.EscalationType.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.EscalationType.Load)
					{
						LogLazyLoad();
						this.loadSpan.EscalationType.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.escalationType;
			}
			set
			{
				VerifyIsEditable();
				EscalationTypes newValue = value;

				if (IsLoading)
				{
					LoadSpan.EscalationType.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Enum comparison uses the underlying integer, so a cast value with no named
					// member, such as (EscalationTypes)99, is stored and compared like any named
					// member.
					if (LoadSpan.EscalationType.State == LoadSpanState.Unloaded ||
							this.escalationType != newValue)
					{
						LoadSpan.EscalationType.SetState(LoadSpanState.Dirty);
					}
				}

				this.escalationType = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="ServiceLevelAgreementMatrix.NextEscalationEvent"/> field.
		/// </summary>
		public virtual EscalationEvents NextEscalationEvent
		{
			get
			{
				// NextEscalationEvent is read lazily in the same way as the other properties.
				if (!IsLoading && !IsNew && LoadSpan.NextEscalationEvent.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.NextEscalationEvent.Load)
					{
						LogLazyLoad();
						this.loadSpan.NextEscalationEvent.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}

				return this.nextEscalationEvent;
			}
			set
			{
				VerifyIsEditable();
				EscalationEvents newValue = value;

				if (IsLoading)
				{
					LoadSpan.NextEscalationEvent.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The same integer-based comparison applies to EscalationEvents values.
					if (LoadSpan.NextEscalationEvent.State == LoadSpanState.Unloaded ||
							this.nextEscalationEvent != newValue)
					{
						LoadSpan.NextEscalationEvent.SetState(LoadSpanState.Dirty);
					}
				}

				this.nextEscalationEvent = newValue;
			}
		}
		/// <summary>
		/// Exposes the related ServiceLevelAgreement as a read-only child whose tracking lives in
		/// the EffectiveSla sub-entry of this entity's load span.
		/// </summary>
		public virtual ServiceLevelAgreement EffectiveSla
		{
			get
			{
				// The same lazy-load guard runs before the null check, so a placeholder is built
				// only when the field is still null after any Fill. On a new entity it is built on
				// the first read.
				if (!IsLoading && !IsNew && LoadSpan.EffectiveSla.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.EffectiveSla.Load)
					{
						LogLazyLoad();
						// Uses the LoadSpan property rather than the field here, which gives the
						// same object because the condition above has already ensured it exists.
						this.LoadSpan.EffectiveSla.Load = true;
					}

					Fenvolia.cSupport.Services.ServiceLevelAgreementMatrixService.Fill((ServiceLevelAgreementMatrix)this);
				}
				
				// The cast to object forces a reference test, so any equality operator defined on
				// ServiceLevelAgreement is bypassed.
				if ((object)this.effectiveSla == null)
				{
					this.effectiveSla = new ServiceLevelAgreement();
					// The placeholder's own span is merged into the parent's sub-entry first. The
					// child is then pointed at that sub-entry, so parent and child share one
					// tracking object.
					this.LoadSpan.EffectiveSla.Merge(this.effectiveSla.LoadSpan);
					this.effectiveSla.SetLoadSpan(this.LoadSpan.EffectiveSla);
					// The placeholder is made read-only, so writing its properties through this
					// reference goes through its editability check.
					this.effectiveSla.SetReadOnly();
				}
				
				return this.effectiveSla;
			}
			set
			{
				VerifyIsEditable();
				ServiceLevelAgreement entity = value;

				if (IsLoading)
				{
					LoadSpan.EffectiveSla.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Identity, not content, decides the change. Assigning a different instance
					// with equal data marks the entry Dirty, while reassigning the held instance
					// does not.
					if (LoadSpan.EffectiveSla.State == LoadSpanState.Unloaded ||
							(object)this.effectiveSla != (object)entity)
					{
						LoadSpan.EffectiveSla.SetState(LoadSpanState.Dirty);
					}
				}
				// Null is accepted and stored, and the next get then replaces it with a read-only
				// placeholder.
				this.effectiveSla = entity;
				if ((object)this.effectiveSla != null)
				{
					// Merging is skipped when the child already uses this sub-entry, for example
					// when the instance came from this getter or was assigned before.
					if ((object)this.effectiveSla.LoadSpan != (object)this.LoadSpan.EffectiveSla)
					{
						// The merge runs before SetLoadSpan, so state in the child's previous span
						// is folded into the shared sub-entry before the child switches to it.
						this.LoadSpan.EffectiveSla.Merge(this.effectiveSla.LoadSpan);
						this.effectiveSla.SetLoadSpan(this.LoadSpan.EffectiveSla);
					}
					
					// Make the child readonly.
					this.effectiveSla.SetReadOnly();
				}
			}
		}
		#endregion

		#region Internal Members

    /// <summary>
    /// Stores the caller's instance itself, unlike the constructor, which builds a new span. State
    /// changes made through either reference are seen by both.
    /// </summary>
    internal void SetLoadSpan(ServiceLevelAgreementMatrixLoadSpan loadSpan)
    {
      if (loadSpan == null)
      {
        // Rejecting null keeps the invariant that every property can use the span without checking
        // it.
        throw new ArgumentNullException("loadSpan");
      }

      this.loadSpan = loadSpan;
    }

		#endregion

		#region Protected
		/// <summary>
		/// Makes the base entity read-only first, then the child if one is already held. It reads
		/// the field, not the property, so the call never triggers Fill or creates a placeholder.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			
			// Make children readonly.
			if ((object)this.effectiveSla != null)
			{
				// A child assigned later is made read-only by the EffectiveSla setter, so children
				// are covered whichever of the two happens first.
				this.effectiveSla.SetReadOnly();
			}			
		}
		#endregion
  }
}
