/*
 * Holds the stored fields of a portal component entity and loads them lazily through a load span
 * that keeps a state for each property: NotLoaded, Loaded or Dirty. A getter on a saved entity
 * that is not mid-load calls PortalComponentService.Fill while its field is still NotLoaded, then
 * returns the backing field. A setter first checks editability. It then marks the field Loaded
 * during a load, or Dirty on a real change, and stores the value. The related
 * SupportRepresentative is bound to a sub-span of this entity's span and kept read-only, and
 * SetReadOnly cascades to it.
 */
namespace Fenvolia.cSupport.Entities.Generated {
	using System;

	/// <summary>
	/// The getters cast this to PortalComponent when calling Fill, so a concrete instance of any
	/// other type makes that cast throw InvalidCastException.
	/// </summary>
	public abstract class PortalComponentBase : EntityBase {
		/// <summary>
		/// Both shorter constructors end in the three-argument one: identifier 0 and a null span,
		/// which becomes a fresh span built with false.
		/// </summary>
		public PortalComponentBase() : this(0) {}
		public PortalComponentBase(int identifier) : this(identifier, null) {}

		/// <summary>
		/// A getter returns these defaults unchanged on a new entity or during a load, because Fill
		/// is skipped in both cases.
		/// </summary>
		protected int position = 0;
		protected decimal width = 0.00M;
		protected int height = 0;
		protected int refreshInterval = 0;
		protected bool display = false;
		protected string name = String.Empty;
		protected string parameter1 = String.Empty;
		protected string parameter2 = String.Empty;
		protected PortalComponentType type = PortalComponentType.Null;
		protected SupportRepresentative supportRepresentative = null;
		private Fenvolia.cSupport.Entities.LoadSpans.PortalComponentLoadSpan loadSpan = null;

		/// <summary>
		/// A supplied span is passed to the span's constructor and the resulting new instance is
		/// kept, so the caller's object is not stored here. SetLoadSpan, by contrast, stores the
		/// given instance.
		/// </summary>
		public PortalComponentBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.PortalComponentLoadSpan portalComponentLoadSpan) : base(identifier) {
			if (portalComponentLoadSpan == null) {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PortalComponentLoadSpan(false);
			}
			else {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PortalComponentLoadSpan(portalComponentLoadSpan);
			}
		}
		/// <summary>
		/// Rebuilds a span if the field is null, so callers always receive an instance. Only the
		/// constructors and SetLoadSpan otherwise assign it.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.PortalComponentLoadSpan LoadSpan {
			get {
				if (this.loadSpan == null) {
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.PortalComponentLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		public virtual int Position {
			get {
				// The Load flag is set and the lazy load logged only on the first such read. Fill
				// itself is called again on every read while the state stays NotLoaded.
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Position.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Position.Load) {
						this.LogLazyLoad();
						// Writing the field directly is safe here because the LoadSpan property
						// read in the condition above has already made it non-null.
						this.loadSpan.Position.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				return this.position;
			}
			set {
				// Runs before any state change, so if it throws, both the field and its span state
				// stay as they were.
				this.VerifyIsEditable();
				int value2 = value;
				// During a load the field is marked Loaded without comparing values. Outside a
				// load it becomes Dirty when never loaded or when the value differs. For example,
				// setting Position to 0 on an unread entity marks it Dirty even though 0 equals
				// the default. A Loaded field set to its current value keeps its state, and
				// nothing here moves a Dirty field back.
				if (this.IsLoading) {
					this.LoadSpan.Position.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Position.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.position != value2) {
					this.LoadSpan.Position.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.position = value2;
			}
		}
		public virtual decimal Width {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Width.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Width.Load) {
						this.LogLazyLoad();
						this.loadSpan.Width.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				return this.width;
			}
			set {
				this.VerifyIsEditable();
				decimal value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.Width.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Width.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.width != value2) {
					this.LoadSpan.Width.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.width = value2;
			}
		}
		public virtual int Height {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Height.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Height.Load) {
						this.LogLazyLoad();
						this.loadSpan.Height.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				return this.height;
			}
			set {
				this.VerifyIsEditable();
				int value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.Height.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Height.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.height != value2) {
					this.LoadSpan.Height.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.height = value2;
			}
		}
		public virtual int RefreshInterval {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.RefreshInterval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.RefreshInterval.Load) {
						this.LogLazyLoad();
						this.loadSpan.RefreshInterval.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				return this.refreshInterval;
			}
			set {
				this.VerifyIsEditable();
				int value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.RefreshInterval.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.RefreshInterval.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.refreshInterval != value2) {
					this.LoadSpan.RefreshInterval.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.refreshInterval = value2;
			}
		}
		public virtual bool Display {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Display.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Display.Load) {
						this.LogLazyLoad();
						this.loadSpan.Display.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				return this.display;
			}
			set {
				this.VerifyIsEditable();
				bool value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.Display.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Display.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.display != value2) {
					this.LoadSpan.Display.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.display = value2;
			}
		}
		public virtual string Name {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Name.Load) {
						this.LogLazyLoad();
						this.loadSpan.Name.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				return this.name;
			}
			set {
				this.VerifyIsEditable();
				// Null becomes the empty string and other values are trimmed before both
				// comparison and storage. So setting ' Home ' on a loaded Name of 'Home' leaves it
				// Loaded rather than Dirty.
				string value2 = value == null ? String.Empty : value.Trim();
				if (this.IsLoading) {
					this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.name != value2) {
					this.LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.name = value2;
			}
		}
		public virtual string Parameter_1 {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Parameter_1.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Parameter_1.Load) {
						this.LogLazyLoad();
						this.loadSpan.Parameter_1.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				return this.parameter1;
			}
			set {
				this.VerifyIsEditable();
				// Same normalisation as Name: null to empty, otherwise trimmed.
				string value2 = value == null ? String.Empty : value.Trim();
				if (this.IsLoading) {
					this.LoadSpan.Parameter_1.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Parameter_1.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.parameter1 != value2) {
					this.LoadSpan.Parameter_1.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.parameter1 = value2;
			}
		}
		public virtual string Parameter_2 {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Parameter_2.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Parameter_2.Load) {
						this.LogLazyLoad();
						this.loadSpan.Parameter_2.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				return this.parameter2;
			}
			set {
				this.VerifyIsEditable();
				string value2 = value == null ? String.Empty : value.Trim();
				if (this.IsLoading) {
					this.LoadSpan.Parameter_2.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Parameter_2.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.parameter2 != value2) {
					this.LoadSpan.Parameter_2.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.parameter2 = value2;
			}
		}
		public virtual PortalComponentType Type {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Type.Load) {
						this.LogLazyLoad();
						this.loadSpan.Type.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				return this.type;
			}
			set {
				this.VerifyIsEditable();
				PortalComponentType value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.Type.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Type.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.type != value2) {
					this.LoadSpan.Type.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.type = value2;
			}
		}
		public virtual SupportRepresentative SupportRepresentative {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.SupportRepresentative.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.SupportRepresentative.Load) {
						this.LogLazyLoad();
						this.LoadSpan.SupportRepresentative.Load = true;
					}
					Fenvolia.cSupport.Services.PortalComponentService.Fill((PortalComponent)this);
				}
				// This getter never returns null. When no representative is held, it creates a
				// blank SupportRepresentative, binds it to this entity's sub-span and makes it
				// read-only. A new entity therefore yields a placeholder here.
				if (this.supportRepresentative == null) {
					this.supportRepresentative = new SupportRepresentative();
					// Merge is called with the placeholder's own span before SetLoadSpan replaces
					// it with the shared sub-span.
					this.LoadSpan.SupportRepresentative.Merge(this.supportRepresentative.LoadSpan);
					this.supportRepresentative.SetLoadSpan(this.LoadSpan.SupportRepresentative);
					this.supportRepresentative.SetReadOnly();
				}
				return this.supportRepresentative;
			}
			set {
				this.VerifyIsEditable();
				// A null assignment is stored as is, and the next read of the getter then
				// substitutes a placeholder.
				SupportRepresentative value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.SupportRepresentative.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SupportRepresentative.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.supportRepresentative != value2) {
					this.LoadSpan.SupportRepresentative.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.supportRepresentative = value2;
				if (this.supportRepresentative != null) {
					// Merging and re-pointing happen only when the assigned entity is not already
					// on this sub-span, so assigning the same child again skips the merge. Either
					// way the child is made read-only, even if it was editable before.
					if (this.supportRepresentative.LoadSpan != this.LoadSpan.SupportRepresentative) {
						this.LoadSpan.SupportRepresentative.Merge(this.supportRepresentative.LoadSpan);
						this.supportRepresentative.SetLoadSpan(this.LoadSpan.SupportRepresentative);
					}
					this.supportRepresentative.SetReadOnly();
				}
			}
		}

        /// <summary>
        /// Stores the given instance itself, so the caller and this entity share one span. Null is
        /// rejected with ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.PortalComponentLoadSpan loadSpan) {
			if (loadSpan == null) {
				throw new System.ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// Marks this entity read-only and then the held representative, if any. A placeholder
		/// created later by the getter sets itself read-only.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();

			if (this.supportRepresentative != null) {
				this.supportRepresentative.SetReadOnly();
			}
		}
	}
}
