namespace Fenvolia.cSupport.Entities.Generated
{
	using System;
	using System.Data.SqlClient;
	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;

	/// <summary>
	/// The abstract <see cref="ServiceCatalogEntryBase"/> class provides the base of all
	/// <see cref="ServiceCatalogEntry"/> instances. The core infrastructure of any
	/// <see cref="IEntity"/> instance is provided through the <see cref="EntityBase"/> base class.
	/// </summary>
	public abstract class ServiceCatalogEntryBase : EntityBase
	{
		#region Attribute Fields

		/// <summary>
		/// Creates a new empty <see cref="ServiceCatalogEntryBase"/> instance with a defer fill load span.
		/// </summary>
		public ServiceCatalogEntryBase() : this(0) {}

		/// <summary>
		/// Creates a new empty <see cref="ServiceCatalogEntryBase"/> instance with a defer fill load span.
		/// </summary>
		public ServiceCatalogEntryBase(Int32 identifier) : this(identifier, null) {}

			/// <summary>
		/// The underlying field for the <see cref="Name"/> property.
		/// </summary>
		protected String name = String.Empty;
			/// <summary>
		/// The underlying field for the <see cref="Required"/> property.
		/// </summary>
		protected Boolean required = false;
			/// <summary>
		/// The underlying field for the <see cref="IsRadioButton"/> property.
		/// </summary>
		protected Boolean isRadioButton = false;
			/// <summary>
		/// The underlying field for the <see cref="Description"/> property.
		/// </summary>
		protected String description = String.Empty;
			/// <summary>
		/// The underlying field for the <see cref="HeaderTitle"/> property.
		/// </summary>
		protected String headerTitle = String.Empty;
			/// <summary>
		/// The underlying field for the <see cref="Header"/> property.
		/// </summary>
		protected String header = String.Empty;
			/// <summary>
		/// The underlying field for the <see cref="FooterTitle"/> property.
		/// </summary>
		protected String footerTitle = String.Empty;
			/// <summary>
		/// The underlying field for the <see cref="Footer"/> property.
		/// </summary>
		protected String footer = String.Empty;
			/// <summary>
		/// The underlying field for the <see cref="AssociatedCost"/> property.
		/// </summary>
		protected Decimal associatedCost = new decimal(0, 0, 0, false, ((byte)(2)));
			/// <summary>
		/// The underlying field for the <see cref="Link"/> property.
		/// </summary>
		protected String link = String.Empty;
			/// <summary>
		/// The underlying field for the <see cref="Position"/> property.
		/// </summary>
		protected Int32 position = 0;
		
		/// <summary>
		/// The underlying field for the <see cref="ChangeTemplate"/> property.
		/// </summary>
		protected ChangeTemplate changeTemplate = null;
			/// <summary>
		/// The underlying field for the <see cref="PurchaseTemplate"/> property.
		/// </summary>
		protected PurchaseTemplate purchaseTemplate = null;
			/// <summary>
		/// The underlying field for the <see cref="ServiceCatalog"/> property.
		/// </summary>
		protected ServiceCatalog serviceCatalog = null;
			/// <summary>
		/// The underlying field for the <see cref="Parent"/> property.
		/// </summary>
		protected ServiceCatalogEntry parent = null;
			/// <summary>
		/// The underlying field for the <see cref="ConfigurationItem"/> property.
		/// </summary>
		protected ConfigurationItem configurationItem = null;
			/// <summary>
		/// The underlying field for the <see cref="ServiceCatalogEntryImage"/> property.
		/// </summary>
		protected ServiceCatalogEntryImage serviceCatalogEntryImage = null;
			/// <summary>
		/// The underlying field for the <see cref="ServiceCatalogEntryThumbnail"/> property.
		/// </summary>
		protected ServiceCatalogEntryImage serviceCatalogEntryThumbnail = null;
		
		#endregion
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="ServiceCatalogEntryBase"/> instance.
		/// </summary>
		/// <param name="serviceCatalogEntryLoadSpan">A <see cref="ServiceCatalogEntryLoadSpan"/> instance.</param>
		public ServiceCatalogEntryBase(Int32 identifier, ServiceCatalogEntryLoadSpan serviceCatalogEntryLoadSpan) : base(identifier)
		{
			// A null span gives the defaults of ServiceCatalogEntryLoadSpan(false). The
			// parameterless and identifier-only constructors always take this path.
			if (serviceCatalogEntryLoadSpan == null)
			{
				this.loadSpan = new ServiceCatalogEntryLoadSpan(false);
			}
			else
			{
				// A new span is built from the given one instead of storing it, so the constructor
				// never keeps the caller's span instance. Sharing one instance happens only
				// through SetLoadSpan.
				this.loadSpan = new ServiceCatalogEntryLoadSpan(serviceCatalogEntryLoadSpan);
			}
		}

		#endregion

		/// <summary>
		/// This holds the per-property load state. The association properties hand its child spans
		/// to the related entities, so those entities and this one track the same state objects.
		/// </summary>
		private ServiceCatalogEntryLoadSpan loadSpan;

		/// <summary>
		/// Gets the <see cref="ServiceCatalogEntryLoadSpan"/> instance that determines which properties are or are not loaded in the current instance.
		/// </summary>
		public ServiceCatalogEntryLoadSpan LoadSpan { get { if (this.loadSpan == null) this.loadSpan = new ServiceCatalogEntryLoadSpan(false); return this.loadSpan; } }

		#region Attribute Properties
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public virtual String Name
		{
			// A read fills from storage only for an entity that is persisted, not mid-load, and
			// whose Name state is still Default. New entities and values already Loaded or Dirty
			// are returned as held.
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.Name.State == LoadSpanState.Default))
				{
					// The Load flag is raised before Fill so that the fill covers this property.
					// The lazy-load log entry is written only when the flag first goes from false
					// to true.
					if (!LoadSpan.Name.Load)
					{
						LogLazyLoad();
						// Writing through the field is fine here because the LoadSpan call in the
						// condition has already made sure it is not null.
						this.loadSpan.Name.Load = true;
					}
					// Fill works on the entity as a whole, so the cast needs the runtime type to
					// be ServiceCatalogEntry. If the state is still Default afterwards, every
					// later read calls Fill again, without another log entry.
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return name;
			}
			set
			{
				// This check comes before any state change, so a rejected write leaves both the
				// value and its state untouched.
				this.VerifyIsEditable();

				// Null becomes empty and whitespace is trimmed before the comparison. So "  Intro
				// " is stored as "Intro", and writing " Intro" over a stored "Intro" counts as no
				// change.
				String normalized = (value == null ? String.Empty : value.Trim());
				// Values pushed in by the data tier during a load mark the property Loaded, never
				// Dirty.
				if (IsLoading)
				{
					this.LoadSpan.Name.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Name.State == LoadSpanState.Default || this.name != normalized))
				{
					// A write to a property still in Default is Dirty even when it equals the held
					// value, because that value was never read from storage. An equal write after
					// loading leaves the state as it is. Writing the original value back does not
					// clear Dirty.
					this.LoadSpan.Name.SetState(LoadSpanState.Dirty);
				}
				this.name = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the required.
		/// </summary>
		/// <value>The required.</value>
		public virtual Boolean Required
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.Required.State == LoadSpanState.Default))
				{
					if (!LoadSpan.Required.Load)
					{
						LogLazyLoad();
						this.loadSpan.Required.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return required;
			}
			set
			{
				this.VerifyIsEditable();

				// Booleans need no normalizing. Otherwise the load and dirty rules are those of
				// Name.
				Boolean normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.Required.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Required.State == LoadSpanState.Default || this.required != normalized))
				{
					this.LoadSpan.Required.SetState(LoadSpanState.Dirty);
				}
				this.required = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the isRadioButton.
		/// </summary>
		/// <value>The isRadioButton.</value>
		public virtual Boolean IsRadioButton
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.IsRadioButton.State == LoadSpanState.Default))
				{
					if (!LoadSpan.IsRadioButton.Load)
					{
						LogLazyLoad();
						this.loadSpan.IsRadioButton.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return isRadioButton;
			}
			set
			{
				this.VerifyIsEditable();

				Boolean normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.IsRadioButton.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.IsRadioButton.State == LoadSpanState.Default || this.isRadioButton != normalized))
				{
					this.LoadSpan.IsRadioButton.SetState(LoadSpanState.Dirty);
				}
				this.isRadioButton = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public virtual String Description
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.Description.State == LoadSpanState.Default))
				{
					if (!LoadSpan.Description.Load)
					{
						LogLazyLoad();
						this.loadSpan.Description.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return description;
			}
			set
			{
				this.VerifyIsEditable();

				String normalized = (value == null ? String.Empty : value.Trim());
				if (IsLoading)
				{
					this.LoadSpan.Description.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Description.State == LoadSpanState.Default || this.description != normalized))
				{
					this.LoadSpan.Description.SetState(LoadSpanState.Dirty);
				}
				this.description = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the headerTitle.
		/// </summary>
		/// <value>The headerTitle.</value>
		public virtual String HeaderTitle
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.HeaderTitle.State == LoadSpanState.Default))
				{
					if (!LoadSpan.HeaderTitle.Load)
					{
						LogLazyLoad();
						this.loadSpan.HeaderTitle.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return headerTitle;
			}
			set
			{
				this.VerifyIsEditable();

				String normalized = (value == null ? String.Empty : value.Trim());
				if (IsLoading)
				{
					this.LoadSpan.HeaderTitle.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.HeaderTitle.State == LoadSpanState.Default || this.headerTitle != normalized))
				{
					this.LoadSpan.HeaderTitle.SetState(LoadSpanState.Dirty);
				}
				this.headerTitle = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the header.
		/// </summary>
		/// <value>The header.</value>
		public virtual String Header
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.Header.State == LoadSpanState.Default))
				{
					if (!LoadSpan.Header.Load)
					{
						LogLazyLoad();
						this.loadSpan.Header.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return header;
			}
			set
			{
				this.VerifyIsEditable();

				String normalized = (value == null ? String.Empty : value.Trim());
				if (IsLoading)
				{
					this.LoadSpan.Header.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Header.State == LoadSpanState.Default || this.header != normalized))
				{
					this.LoadSpan.Header.SetState(LoadSpanState.Dirty);
				}
				this.header = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the footerTitle.
		/// </summary>
		/// <value>The footerTitle.</value>
		public virtual String FooterTitle
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.FooterTitle.State == LoadSpanState.Default))
				{
					if (!LoadSpan.FooterTitle.Load)
					{
						LogLazyLoad();
						this.loadSpan.FooterTitle.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return footerTitle;
			}
			set
			{
				this.VerifyIsEditable();

				String normalized = (value == null ? String.Empty : value.Trim());
				if (IsLoading)
				{
					this.LoadSpan.FooterTitle.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.FooterTitle.State == LoadSpanState.Default || this.footerTitle != normalized))
				{
					this.LoadSpan.FooterTitle.SetState(LoadSpanState.Dirty);
				}
				this.footerTitle = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the footer.
		/// </summary>
		/// <value>The footer.</value>
		public virtual String Footer
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.Footer.State == LoadSpanState.Default))
				{
					if (!LoadSpan.Footer.Load)
					{
						LogLazyLoad();
						this.loadSpan.Footer.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return footer;
			}
			set
			{
				this.VerifyIsEditable();

				String normalized = (value == null ? String.Empty : value.Trim());
				if (IsLoading)
				{
					this.LoadSpan.Footer.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Footer.State == LoadSpanState.Default || this.footer != normalized))
				{
					this.LoadSpan.Footer.SetState(LoadSpanState.Dirty);
				}
				this.footer = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the associatedCost.
		/// </summary>
		/// <value>The associatedCost.</value>
		public virtual Decimal AssociatedCost
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.AssociatedCost.State == LoadSpanState.Default))
				{
					if (!LoadSpan.AssociatedCost.Load)
					{
						LogLazyLoad();
						this.loadSpan.AssociatedCost.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return associatedCost;
			}
			set
			{
				this.VerifyIsEditable();

				// Decimal equality ignores scale. So once the state has left Default, writing 0
				// over the 0.00 default, or 12.5 over 12.50, does not mark Dirty.
				Decimal normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.AssociatedCost.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.AssociatedCost.State == LoadSpanState.Default || this.associatedCost != normalized))
				{
					this.LoadSpan.AssociatedCost.SetState(LoadSpanState.Dirty);
				}
				this.associatedCost = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the link.
		/// </summary>
		/// <value>The link.</value>
		public virtual String Link
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.Link.State == LoadSpanState.Default))
				{
					if (!LoadSpan.Link.Load)
					{
						LogLazyLoad();
						this.loadSpan.Link.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return link;
			}
			set
			{
				this.VerifyIsEditable();

				// The link is only trimmed, with no format check.
				String normalized = (value == null ? String.Empty : value.Trim());
				if (IsLoading)
				{
					this.LoadSpan.Link.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Link.State == LoadSpanState.Default || this.link != normalized))
				{
					this.LoadSpan.Link.SetState(LoadSpanState.Dirty);
				}
				this.link = normalized;
			}
		}
		/// <summary>
		/// Gets or sets the position.
		/// </summary>
		/// <value>The position.</value>
		public virtual Int32 Position
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && (LoadSpan.Position.State == LoadSpanState.Default))
				{
					if (!LoadSpan.Position.Load)
					{
						LogLazyLoad();
						this.loadSpan.Position.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				return position;
			}
			set
			{
				this.VerifyIsEditable();

				// There is no range check, so zero and negative positions are stored as given.
				Int32 normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.Position.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Position.State == LoadSpanState.Default || this.position != normalized))
				{
					this.LoadSpan.Position.SetState(LoadSpanState.Dirty);
				}
				this.position = normalized;
			}
		}
		#endregion

		#region Association Properties
		/// <summary>
		/// Gets or sets the associated changeTemplate.
		/// </summary>
		/// <value>The associated changeTemplate.</value>
		public virtual ChangeTemplate ChangeTemplate
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && ((LoadSpan.ChangeTemplate.State == LoadSpanState.Default)))
				{
					if (!LoadSpan.ChangeTemplate.Load)
					{
						LogLazyLoad();
						this.loadSpan.ChangeTemplate.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				// This never returns null. If no template is held after the fill, an empty
				// ChangeTemplate is created and marked read-only. Callers can read through it but
				// cannot edit it.
				if (this.changeTemplate == null)
				{
					this.changeTemplate = new ChangeTemplate();
					// Merge runs first, so whatever the new object's own span records is folded
					// into this entity's child span. Only then is the object switched to that
					// span, after which both share one instance.
					this.LoadSpan.ChangeTemplate.Merge(this.changeTemplate.LoadSpan);
					this.changeTemplate.SetLoadSpan(this.LoadSpan.ChangeTemplate);
					this.changeTemplate.SetReadOnly();
				}
				return changeTemplate;
			}
			set
			{
				this.VerifyIsEditable();

				ChangeTemplate normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.ChangeTemplate.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.ChangeTemplate.State == LoadSpanState.Default || this.changeTemplate != normalized))
				{
					this.LoadSpan.ChangeTemplate.SetState(LoadSpanState.Dirty);
				}
				this.changeTemplate = normalized;
				// Assigning null clears the association without touching any span. A later read
				// then creates a new empty template, since the state is no longer Default and no
				// fill happens.
				if (this.changeTemplate != null)
				{
					// The merge is skipped when the object already uses this child span, for
					// example one returned by the getter. This keeps a span from ever being merged
					// into itself.
					if (!ReferenceEquals(changeTemplate.LoadSpan, this.LoadSpan.ChangeTemplate))
					{
						this.LoadSpan.ChangeTemplate.Merge(this.changeTemplate.LoadSpan);
						this.changeTemplate.SetLoadSpan(this.LoadSpan.ChangeTemplate);
					}
					// Every assigned template is made read-only, including an instance the caller
					// still holds a reference to.
					this.changeTemplate.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the associated purchaseTemplate.
		/// </summary>
		/// <value>The associated purchaseTemplate.</value>
		public virtual PurchaseTemplate PurchaseTemplate
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && ((LoadSpan.PurchaseTemplate.State == LoadSpanState.Default)))
				{
					if (!LoadSpan.PurchaseTemplate.Load)
					{
						LogLazyLoad();
						this.loadSpan.PurchaseTemplate.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				// This follows the same rule as ChangeTemplate: an empty, read-only
				// PurchaseTemplate is created when none is held.
				if (this.purchaseTemplate == null)
				{
					this.purchaseTemplate = new PurchaseTemplate();
					this.LoadSpan.PurchaseTemplate.Merge(this.purchaseTemplate.LoadSpan);
					this.purchaseTemplate.SetLoadSpan(this.LoadSpan.PurchaseTemplate);
					this.purchaseTemplate.SetReadOnly();
				}
				return purchaseTemplate;
			}
			set
			{
				this.VerifyIsEditable();

				PurchaseTemplate normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.PurchaseTemplate.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.PurchaseTemplate.State == LoadSpanState.Default || this.purchaseTemplate != normalized))
				{
					this.LoadSpan.PurchaseTemplate.SetState(LoadSpanState.Dirty);
				}
				this.purchaseTemplate = normalized;
				if (this.purchaseTemplate != null)
				{
					if (!ReferenceEquals(purchaseTemplate.LoadSpan, this.LoadSpan.PurchaseTemplate))
					{
						this.LoadSpan.PurchaseTemplate.Merge(this.purchaseTemplate.LoadSpan);
						this.purchaseTemplate.SetLoadSpan(this.LoadSpan.PurchaseTemplate);
					}
					this.purchaseTemplate.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the associated serviceCatalog.
		/// </summary>
		/// <value>The associated serviceCatalog.</value>
		public virtual ServiceCatalog ServiceCatalog
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && ((LoadSpan.ServiceCatalog.State == LoadSpanState.Default)))
				{
					if (!LoadSpan.ServiceCatalog.Load)
					{
						LogLazyLoad();
						this.loadSpan.ServiceCatalog.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				if (this.serviceCatalog == null)
				{
					// An empty ServiceCatalog is created here, sharing the ServiceCatalog child
					// span.
					this.serviceCatalog = new ServiceCatalog();
					this.LoadSpan.ServiceCatalog.Merge(this.serviceCatalog.LoadSpan);
					this.serviceCatalog.SetLoadSpan(this.LoadSpan.ServiceCatalog);
					this.serviceCatalog.SetReadOnly();
				}
				return serviceCatalog;
			}
			set
			{
				this.VerifyIsEditable();

				ServiceCatalog normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.ServiceCatalog.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.ServiceCatalog.State == LoadSpanState.Default || this.serviceCatalog != normalized))
				{
					this.LoadSpan.ServiceCatalog.SetState(LoadSpanState.Dirty);
				}
				this.serviceCatalog = normalized;
				if (this.serviceCatalog != null)
				{
					if (!ReferenceEquals(serviceCatalog.LoadSpan, this.LoadSpan.ServiceCatalog))
					{
						this.LoadSpan.ServiceCatalog.Merge(this.serviceCatalog.LoadSpan);
						this.serviceCatalog.SetLoadSpan(this.LoadSpan.ServiceCatalog);
					}
					this.serviceCatalog.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the associated parent.
		/// </summary>
		/// <value>The associated parent.</value>
		public virtual ServiceCatalogEntry Parent
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && ((LoadSpan.Parent.State == LoadSpanState.Default)))
				{
					if (!LoadSpan.Parent.Load)
					{
						LogLazyLoad();
						this.loadSpan.Parent.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				if (this.parent == null)
				{
					// When no parent is held, an empty ServiceCatalogEntry is created. It receives
					// the Parent child span, not this entity's own span.
					this.parent = new ServiceCatalogEntry();
					this.LoadSpan.Parent.Merge(this.parent.LoadSpan);
					this.parent.SetLoadSpan(this.LoadSpan.Parent);
					this.parent.SetReadOnly();
				}
				return parent;
			}
			set
			{
				this.VerifyIsEditable();

				ServiceCatalogEntry normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.Parent.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.Parent.State == LoadSpanState.Default || this.parent != normalized))
				{
					this.LoadSpan.Parent.SetState(LoadSpanState.Dirty);
				}
				this.parent = normalized;
				if (this.parent != null)
				{
					if (!ReferenceEquals(parent.LoadSpan, this.LoadSpan.Parent))
					{
						this.LoadSpan.Parent.Merge(this.parent.LoadSpan);
						this.parent.SetLoadSpan(this.LoadSpan.Parent);
					}
					this.parent.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the associated configurationItem.
		/// </summary>
		/// <value>The associated configurationItem.</value>
		public virtual ConfigurationItem ConfigurationItem
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && ((LoadSpan.ConfigurationItem.State == LoadSpanState.Default)))
				{
					if (!LoadSpan.ConfigurationItem.Load)
					{
						LogLazyLoad();
						this.loadSpan.ConfigurationItem.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				if (this.configurationItem == null)
				{
					// An empty ConfigurationItem is created here, sharing the ConfigurationItem
					// child span.
					this.configurationItem = new ConfigurationItem();
					this.LoadSpan.ConfigurationItem.Merge(this.configurationItem.LoadSpan);
					this.configurationItem.SetLoadSpan(this.LoadSpan.ConfigurationItem);
					this.configurationItem.SetReadOnly();
				}
				return configurationItem;
			}
			set
			{
				this.VerifyIsEditable();

				ConfigurationItem normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.ConfigurationItem.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.ConfigurationItem.State == LoadSpanState.Default || this.configurationItem != normalized))
				{
					this.LoadSpan.ConfigurationItem.SetState(LoadSpanState.Dirty);
				}
				this.configurationItem = normalized;
				if (this.configurationItem != null)
				{
					if (!ReferenceEquals(configurationItem.LoadSpan, this.LoadSpan.ConfigurationItem))
					{
						this.LoadSpan.ConfigurationItem.Merge(this.configurationItem.LoadSpan);
						this.configurationItem.SetLoadSpan(this.LoadSpan.ConfigurationItem);
					}
					this.configurationItem.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the associated serviceCatalogEntryImage.
		/// </summary>
		/// <value>The associated serviceCatalogEntryImage.</value>
		public virtual ServiceCatalogEntryImage ServiceCatalogEntryImage
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && ((LoadSpan.ServiceCatalogEntryImage.State == LoadSpanState.Default)))
				{
					if (!LoadSpan.ServiceCatalogEntryImage.Load)
					{
						LogLazyLoad();
						this.loadSpan.ServiceCatalogEntryImage.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				if (this.serviceCatalogEntryImage == null)
				{
					// The image and the thumbnail are the same type but use separate child spans
					// and separate fields, so loading one never fills the other.
					this.serviceCatalogEntryImage = new ServiceCatalogEntryImage();
					this.LoadSpan.ServiceCatalogEntryImage.Merge(this.serviceCatalogEntryImage.LoadSpan);
					this.serviceCatalogEntryImage.SetLoadSpan(this.LoadSpan.ServiceCatalogEntryImage);
					this.serviceCatalogEntryImage.SetReadOnly();
				}
				return serviceCatalogEntryImage;
			}
			set
			{
				this.VerifyIsEditable();

				ServiceCatalogEntryImage normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.ServiceCatalogEntryImage.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.ServiceCatalogEntryImage.State == LoadSpanState.Default || this.serviceCatalogEntryImage != normalized))
				{
					this.LoadSpan.ServiceCatalogEntryImage.SetState(LoadSpanState.Dirty);
				}
				this.serviceCatalogEntryImage = normalized;
				if (this.serviceCatalogEntryImage != null)
				{
					if (!ReferenceEquals(serviceCatalogEntryImage.LoadSpan, this.LoadSpan.ServiceCatalogEntryImage))
					{
						this.LoadSpan.ServiceCatalogEntryImage.Merge(this.serviceCatalogEntryImage.LoadSpan);
						this.serviceCatalogEntryImage.SetLoadSpan(this.LoadSpan.ServiceCatalogEntryImage);
					}
					this.serviceCatalogEntryImage.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Gets or sets the associated serviceCatalogEntryThumbnail.
		/// </summary>
		/// <value>The associated serviceCatalogEntryThumbnail.</value>
		public virtual ServiceCatalogEntryImage ServiceCatalogEntryThumbnail
		{
			get
			{
				//if less than Load then load
				if (!IsLoading && !IsNew && ((LoadSpan.ServiceCatalogEntryThumbnail.State == LoadSpanState.Default)))
				{
					if (!LoadSpan.ServiceCatalogEntryThumbnail.Load)
					{
						LogLazyLoad();
						this.loadSpan.ServiceCatalogEntryThumbnail.Load = true;
					}
					ServiceCatalogEntryService.Fill((ServiceCatalogEntry)this);
				}

				if (this.serviceCatalogEntryThumbnail == null)
				{
					// The thumbnail has its own ServiceCatalogEntryImage and its own span,
					// separate from ServiceCatalogEntryImage.
					this.serviceCatalogEntryThumbnail = new ServiceCatalogEntryImage();
					this.LoadSpan.ServiceCatalogEntryThumbnail.Merge(this.serviceCatalogEntryThumbnail.LoadSpan);
					this.serviceCatalogEntryThumbnail.SetLoadSpan(this.LoadSpan.ServiceCatalogEntryThumbnail);
					this.serviceCatalogEntryThumbnail.SetReadOnly();
				}
				return serviceCatalogEntryThumbnail;
			}
			set
			{
				this.VerifyIsEditable();

				ServiceCatalogEntryImage normalized = value;
				if (IsLoading)
				{
					this.LoadSpan.ServiceCatalogEntryThumbnail.SetState(LoadSpanState.Loaded);
				}
				else if ((LoadSpan.ServiceCatalogEntryThumbnail.State == LoadSpanState.Default || this.serviceCatalogEntryThumbnail != normalized))
				{
					this.LoadSpan.ServiceCatalogEntryThumbnail.SetState(LoadSpanState.Dirty);
				}
				this.serviceCatalogEntryThumbnail = normalized;
				if (this.serviceCatalogEntryThumbnail != null)
				{
					if (!ReferenceEquals(serviceCatalogEntryThumbnail.LoadSpan, this.LoadSpan.ServiceCatalogEntryThumbnail))
					{
						this.LoadSpan.ServiceCatalogEntryThumbnail.Merge(this.serviceCatalogEntryThumbnail.LoadSpan);
						this.serviceCatalogEntryThumbnail.SetLoadSpan(this.LoadSpan.ServiceCatalogEntryThumbnail);
					}
					this.serviceCatalogEntryThumbnail.SetReadOnly();
				}
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Sets the load span for this entity. This is strictly intended for the Data Tier and not for general use!
		/// </summary>
		/// <param name="loadSpan"></param>
		internal void SetLoadSpan(ServiceCatalogEntryLoadSpan loadSpan)
		{
			// Unlike the constructor, this stores the given instance itself. That is how a related
			// entity comes to share its owner's child span. A null span is rejected.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			// The base state is set first, then the change cascades to related entities already
			// held. It reads the fields, not the properties, so no lazy fill starts and no empty
			// object is created here. Objects created later are made read-only by the getters and
			// setters.
			base.SetReadOnly();			
			if (null != this.changeTemplate)
			{
				this.changeTemplate.SetReadOnly();
			}
			if (null != this.purchaseTemplate)
			{
				this.purchaseTemplate.SetReadOnly();
			}
			if (null != this.serviceCatalog)
			{
				this.serviceCatalog.SetReadOnly();
			}
			if (null != this.parent)
			{
				this.parent.SetReadOnly();
			}
			if (null != this.configurationItem)
			{
				this.configurationItem.SetReadOnly();
			}
			if (null != this.serviceCatalogEntryImage)
			{
				this.serviceCatalogEntryImage.SetReadOnly();
			}
			if (null != this.serviceCatalogEntryThumbnail)
			{
				this.serviceCatalogEntryThumbnail.SetReadOnly();
			}				
		}
		#endregion
	}
}
