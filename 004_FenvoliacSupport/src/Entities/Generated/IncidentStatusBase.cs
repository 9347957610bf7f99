namespace Fenvolia.cSupport.Entities.Generated
{
    using System;

    /// <summary>
    /// This is a base class that contains the generated methods and properties of its parent class. It is
    /// declared <code>abstract</code> in order to prevent instantiation, and to facilitate a generic
    /// <see cref="EntityService{EntityType,ServiceType}.InsertEntity">InsertEntity</see>
    /// method in <see cref="EntityService{EntityType,ServiceType}"/> through <code>EntityType.New()</code>.
    /// </summary>
    [Serializable()]
    public abstract class IncidentStatusBase: EntityBase
	{
		/// <summary>
        /// Initializes a new instance of the IncidentStatusBase class.
        /// </summary>
        public IncidentStatusBase() : this(0) { }

		/// <summary>
		/// Initializes a new instance of the IncidentStatusBase class.
		/// </summary>
        public IncidentStatusBase(int identifier) : this(identifier, null) { }

		protected string label = string.Empty;
		protected string labelOnEud = string.Empty;
		/// <summary>
		/// Defaults to 0. The setter accepts any int with no range check.
		/// </summary>
		protected int position;
		/// <summary>
		/// Defaults to false until set or loaded.
		/// </summary>
		protected bool pendingDeletion;
		/// <summary>
		/// Starts as a default-constructed IncidentStatusTypes rather than null.
		/// </summary>
		protected Fenvolia.cSupport.Entities.IncidentStatusTypes type = new IncidentStatusTypes();

		/// <summary>
		/// Initializes a new instance of the IncidentStatusBase class.
        /// Applies a LoadSpan from a parent load operation onto the instance.
		/// </summary>
        public IncidentStatusBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan incidentStatusLoadSpan) : base(identifier)
		{
			// A null span gives a fresh span built with false, so nothing loads up front.
			// Otherwise a new span is built from the parent's instead of sharing that instance.
			if(incidentStatusLoadSpan == null) {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(false);
			} else {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(incidentStatusLoadSpan);
			}
		}

		/// <summary>
		/// Each instance of an EntityBase class contains a <i>load span</i> object instance of its type in order to track the
        /// state of each of its members. It is possible to programmatically alter a load span
        /// when getting or setting but is not recommended, as improper use can lead to unintended consequences.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan LoadSpan {
			get {
				// Guard so every getter and setter can rely on a non-null span.
				if(this.loadSpan == null) {
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		/// <summary>
		/// Get or set (during object initialization) the Label value.
		/// </summary>
		public virtual string Label {
			get {
				// The fill is skipped for new entities, which have nothing stored, and while
				// loading. Fill populates the whole entity, so one lazy read loads the other
				// fields too.
				if(!IsLoading && !IsNew && this.LoadSpan.Label.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
					// Load marks the field as requested, so LogLazyLoad is only called once. Fill
					// repeats for as long as the state reads Unloaded.
					if (!this.LoadSpan.Label.Load) {
						LogLazyLoad();
						this.loadSpan.Label.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentStatusService.Fill((IncidentStatus)this);
				}
				return label;
			}
			set {
				// Read-only entities throw here, before any state or value is touched.
				VerifyIsEditable();
				// Null becomes empty and values are trimmed before comparison. For example, "Open
				// " over "Open" is no change.
				string value2 = value == null ? string.Empty : value.Trim();

				// Values set during loading count as Loaded. Afterwards, a set on an Unloaded
				// field is always Dirty, and a set on a Loaded field is Dirty only if the value
				// differs.
				if(IsLoading) {
					this.LoadSpan.Label.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if (this.LoadSpan.Label.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||label != value2) {
					this.LoadSpan.Label.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				label = value2;
			}
		}

		/// <summary>
		/// Get or set (during object initialization) the LabelOnEud value.
		/// </summary>
		public virtual string LabelOnEud {
			get {
				if(!IsLoading && !IsNew && this.LoadSpan.LabelOnEud.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
					if (!this.LoadSpan.LabelOnEud.Load) {
						LogLazyLoad();
						this.loadSpan.LabelOnEud.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentStatusService.Fill((IncidentStatus)this);
				}
				return labelOnEud;
			}
			set {
				VerifyIsEditable();
				// Same rule as Label: null becomes empty, and the trimmed value is both compared
				// and stored.
				string value2 = value == null ? string.Empty : value.Trim();

				if(IsLoading) {
					this.LoadSpan.LabelOnEud.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if (this.LoadSpan.LabelOnEud.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||labelOnEud != value2) {
					this.LoadSpan.LabelOnEud.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				labelOnEud = value2;
			}
		}

		/// <summary>
		/// Get or set (during object initialization) the Position value.
		/// </summary>
		public virtual int Position {
			get {
				if(!IsLoading && !IsNew && this.LoadSpan.Position.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
					if (!this.LoadSpan.Position.Load) {
						LogLazyLoad();
						this.loadSpan.Position.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentStatusService.Fill((IncidentStatus)this);
				}
				return position;
			}
			set {
				VerifyIsEditable();
				int value2 = value;

				// Setting the same number on a Loaded field leaves it clean. Setting 0 on an
				// Unloaded field still marks it Dirty.
				if(IsLoading) {
					this.LoadSpan.Position.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if (this.LoadSpan.Position.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||position != value2) {
					this.LoadSpan.Position.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				position = value2;
			}
		}

		/// <summary>
		/// Get or set (during object initialization) the PendingDeletion value.
		/// </summary>
		public virtual bool PendingDeletion {
			get {
				if(!IsLoading && !IsNew && this.LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
					if (!this.LoadSpan.PendingDeletion.Load) {
						LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentStatusService.Fill((IncidentStatus)this);
				}
				return pendingDeletion;
			}
			set {
				VerifyIsEditable();
				bool value2 = value;

				// Marking the field Dirty only records the change on this entity.
				if(IsLoading) {
					this.LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if (this.LoadSpan.PendingDeletion.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||pendingDeletion != value2) {
					this.LoadSpan.PendingDeletion.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				pendingDeletion = value2;
			}
		}

		/// <summary>
		/// Get or set (during object initialization) the Type value.
		/// </summary>
		public virtual Fenvolia.cSupport.Entities.IncidentStatusTypes Type {
			get {
				if(!IsLoading && !IsNew && this.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
					if (!this.LoadSpan.Type.Load) {
						LogLazyLoad();
						this.loadSpan.Type.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentStatusService.Fill((IncidentStatus)this);
				}
				return type;
			}
			set {
				VerifyIsEditable();
				Fenvolia.cSupport.Entities.IncidentStatusTypes value2 = value;

				// The != comparison decides whether a set on a Loaded field dirties it.
				if(IsLoading) {
					this.LoadSpan.Type.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if (this.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||type != value2) {
					this.LoadSpan.Type.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				type = value2;
			}
		}

		/// <summary>
		/// Sets a load span for the private member {@link #loadSpan}.
		/// </summary>
		/// <param name="loadSpan">
		/// A reference to a load span for this type.
		/// </param>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan loadSpan) {
			// Null is rejected, since every property dereferences the span.
			if(loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

        internal override void SetReadOnly()
        {
            // This entity holds no linked entity to pass read-only status to, so only the base
            // behaviour applies.
            base.SetReadOnly();
        }

        private Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan loadSpan;
	}
}
