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
    public abstract class IncidentSLAHistoryBase: EntityBase
	{
		/// <summary>
        /// Initializes a new instance of the IncidentSLAHistoryBase class.
        /// </summary>
        public IncidentSLAHistoryBase() : this(0) { }

		/// <summary>
		/// Initializes a new instance of the IncidentSLAHistoryBase class.
		/// </summary>
        public IncidentSLAHistoryBase(int identifier) : this(identifier, null) { }

        protected SupportRepresentative owner;

		protected System.DateTime createdDate = System.DateTime.MinValue;
		protected string entry = string.Empty;
		protected string incidentNumber = string.Empty;

		/// <summary>
		/// Initializes a new instance of the IncidentSLAHistoryBase class.
        /// Applies a LoadSpan from a parent load operation onto the instance.
		/// </summary>
        public IncidentSLAHistoryBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.IncidentSLAHistoryLoadSpan incidentSLAHistoryLoadSpan) : base(identifier)
		{
			// Without a parent span, a fresh span is made with false, so no field is loaded up
			// front. With one, a new span is built from the parent's rather than keeping the
			// parent's own instance.
			if(incidentSLAHistoryLoadSpan == null) {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentSLAHistoryLoadSpan(false);
			} else {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentSLAHistoryLoadSpan(incidentSLAHistoryLoadSpan);
			}
		}

		/// <summary>
		/// Each instance of an EntityBase class contains a <i>load span</i> object instance of its type in order to track the
        /// state of each of its members. It is possible to programmatically alter a load span
        /// when getting or setting but is not recommended, as improper use can lead to unintended consequences.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.IncidentSLAHistoryLoadSpan LoadSpan {
			get {
				// Builds a span here if the field is still null, so the property getters and
				// setters never dereference a null span.
				if(this.loadSpan == null) {
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentSLAHistoryLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		/// <summary>
		/// Get or set (during object initialization) the CreatedDate value.
		/// </summary>
		public virtual System.DateTime CreatedDate {
			get {
				// The lazy fill runs only for a stored entity outside of loading. A new entity has
				// nothing in storage, and during loading the values are still arriving. Fill loads
				// the whole entity, not just this field.
				if(!IsLoading && !IsNew && this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
					// The Load flag marks the field as requested, so LogLazyLoad is only called
					// the first time. Fill still runs on every read while the state stays
					// Unloaded.
					if (!this.LoadSpan.CreatedDate.Load) {
						LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentSLAHistoryService.Fill((IncidentSLAHistory)this);
				}
				return createdDate;
			}
			set {
				// The editability check comes first, so a read-only entity throws before any state
				// or value changes.
				VerifyIsEditable();
				System.DateTime value2 = value;

				// Values set during loading are marked Loaded, not Dirty. Afterwards, any set on
				// an Unloaded field marks it Dirty, even if it equals the default. On a Loaded
				// field, only a changed value does.
				if(IsLoading) {
					this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if (this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||createdDate != value2) {
					this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				createdDate = value2;
			}
		}

		/// <summary>
		/// Get or set (during object initialization) the Entry value.
		/// </summary>
		public virtual string Entry {
			get {
				if(!IsLoading && !IsNew && this.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
					if (!this.LoadSpan.Entry.Load) {
						LogLazyLoad();
						this.loadSpan.Entry.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentSLAHistoryService.Fill((IncidentSLAHistory)this);
				}
				return entry;
			}
			set {
				VerifyIsEditable();
				// Null is stored as empty and input is trimmed before comparing. Setting " A1 "
				// over "A1" therefore leaves the field clean.
				string value2 = value == null ? string.Empty : value.Trim();

				if(IsLoading) {
					this.LoadSpan.Entry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if (this.LoadSpan.Entry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||entry != value2) {
					this.LoadSpan.Entry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				entry = value2;
			}
		}

		/// <summary>
		/// Get or set (during object initialization) the IncidentNumber value.
		/// </summary>
		public virtual string IncidentNumber {
			get {
				if(!IsLoading && !IsNew && this.LoadSpan.IncidentNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
					if (!this.LoadSpan.IncidentNumber.Load) {
						LogLazyLoad();
						this.loadSpan.IncidentNumber.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentSLAHistoryService.Fill((IncidentSLAHistory)this);
				}
				return incidentNumber;
			}
			set {
				VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();

				if(IsLoading) {
					this.LoadSpan.IncidentNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if (this.LoadSpan.IncidentNumber.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||incidentNumber != value2) {
					this.LoadSpan.IncidentNumber.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				incidentNumber = value2;
			}
		}

		/// <summary>
		/// Sets a load span for the private member {@link #loadSpan}.
		/// </summary>
		/// <param name="loadSpan">
		/// A reference to a load span for this type.
		/// </param>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.IncidentSLAHistoryLoadSpan loadSpan) {
			// Null is rejected because the getters and setters dereference the span.
			if(loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Get or set (during object initialization) the Owner value.
		/// </summary>
		public virtual SupportRepresentative Owner {
			get {
				if(!IsLoading && !IsNew && this.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded) {
					if (!this.LoadSpan.Owner.Load) {
						LogLazyLoad();
						this.LoadSpan.Owner.Load = true;
					}
					Fenvolia.cSupport.Services.IncidentSLAHistoryService.Fill((IncidentSLAHistory)this);
				}
				// Owner never returns null. A placeholder representative takes over this entity's
				// Owner span, after its own span is merged in, and is made read-only.
				if(owner == null) {
					owner = new SupportRepresentative();
					this.LoadSpan.Owner.Merge(owner.LoadSpan);
					owner.SetLoadSpan(this.LoadSpan.Owner);
					owner.SetReadOnly();
				}
				return owner;
			}
			set {
				VerifyIsEditable();
				SupportRepresentative value2 = value;

				if(IsLoading) {
					this.LoadSpan.Owner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				} else if (this.LoadSpan.Owner.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded ||owner != value2) {
					this.LoadSpan.Owner.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				this.owner = value2;
				if(this.owner != null) {
					// Merging only happens when the owner does not already share this span. This
					// keeps a span from being merged into itself.
					if(this.owner.LoadSpan != this.LoadSpan.Owner) {
						this.LoadSpan.Owner.Merge(owner.LoadSpan);
						this.owner.SetLoadSpan(this.LoadSpan.Owner);
					}
					// Every representative assigned here is made read-only, so it cannot be edited
					// through this entity.
					this.owner.SetReadOnly();
				}
			}
		}

        internal override void SetReadOnly()
        {
            // Read-only status is passed on to an owner that is already set. The Owner getter and
            // setter also make any later owner read-only.
            base.SetReadOnly();
            if(this.owner != null) {
                this.owner.SetReadOnly();
            }
        }

        private Fenvolia.cSupport.Entities.LoadSpans.IncidentSLAHistoryLoadSpan loadSpan;
	}
}
