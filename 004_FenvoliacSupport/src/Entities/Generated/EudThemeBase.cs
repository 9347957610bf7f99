/*
 * Abstract entity base that keeps a theme's settings in protected fields (mostly strings, plus two
 * byte arrays, two flags and two integers) and tracks a per-member state in a shared
 * EudThemeLoadSpan. A read of a member loads lazily: if the entity is neither new nor being loaded
 * and that member is Unloaded, the getter logs the lazy load once, sets the member's Load flag,
 * calls EudThemeService.Fill with the whole entity and then returns the field. A write checks
 * editability, trims strings (null becomes empty), marks the member Loaded while IsLoading is true
 * or Dirty otherwise, and then stores the value. Writes that should count as loaded data must
 * therefore happen while IsLoading is true.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Abstract Base Type for EudTheme. This class implements all the base
	/// functionality for manipulating an EudTheme object.  
	/// </summary>

	public abstract class EudThemeBase : Fenvolia.cSupport.Entities.EntityBase
	{    
		#region Fields

		/// <summary>
		/// Every string member starts as string.Empty, so a new entity, whose getters never trigger
		/// a load, reads "" rather than null. The setters keep this rule by turning null into
		/// string.Empty.
		/// </summary>
		protected string name = string.Empty;
		protected string headerBackgroundColor = string.Empty;
		protected string headerBackgroundImageName = string.Empty;
		/// <summary>
		/// Byte-array members start as null, and their setters store whatever reference they are
		/// given, null included, so readers of these members must allow for null.
		/// </summary>
		protected byte[] headerBackgroundImage;
		/// <summary>
		/// Flag members start false, which is what a new entity's getter returns, since a new
		/// entity never goes to the service.
		/// </summary>
		protected bool headerBackgroundImageEnabled;
		protected string headerLogoBackgroundColor = string.Empty;
		protected string headerLogoName = string.Empty;
		protected byte[] headerLogo;
		protected bool headerLogoEnabled;
		protected string navigationBackgroundColor = string.Empty;
		protected string navigationContentBackgroundColor = string.Empty;
		protected string navigationContentHeaderFontFamily = string.Empty;
		protected string navigationContentHeaderFontSize = string.Empty;
		protected string navigationContentHeaderFontWeight = string.Empty;
		protected string navigationContentHeaderFontColor = string.Empty;
		protected string navigationContentFontFamily = string.Empty;
		protected string navigationContentFontSize = string.Empty;
		protected string navigationContentFontWeight = string.Empty;
		protected string navigationContentFontColor = string.Empty;
		protected string bodyBackgroundColor = string.Empty;
		protected string bodyFontFamily = string.Empty;
		protected string bodyFontSize = string.Empty;
		protected string bodyFontWeight = string.Empty;
		protected string bodyFontColor = string.Empty;
		/// <summary>
		/// Integer members start at 0, and their setters accept any int, including negative values,
		/// with no range check.
		/// </summary>
		protected int navigationWidth;
		protected int headerHeight;
		protected string titleFontFamily = string.Empty;
		protected string titleFontSize = string.Empty;
		protected string titleFontWeight = string.Empty;
		protected string titleFontColor = string.Empty;
		protected string titleBackgroundFontFamily = string.Empty;
		protected string titleBackgroundFontSize = string.Empty;
		protected string titleBackgroundFontWeight = string.Empty;
		protected string titleBackgroundFontColor = string.Empty;
		protected string breadcrumbBackgroundColor = string.Empty;
		protected string breadcrumbFontFamily = string.Empty;
		protected string breadcrumbFontSize = string.Empty;
		protected string breadcrumbFontWeight = string.Empty;
		protected string breadcrumbFontColor = string.Empty;

		/// <summary>
		/// Per-member state record that every getter and setter reads and writes. The constructors
		/// always assign it, and the LoadSpan property recreates it with false if it is ever found
		/// null.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.EudThemeLoadSpan loadSpan;

		#endregion

		#region Constructors

		/// <summary>
		/// Chains to identifier 0 and then to a null span, so a parameterless construction ends
		/// with a fresh EudThemeLoadSpan(false).
		/// </summary>
		public EudThemeBase() : this(0)
		{}

		/// <summary>
		/// Passes a null span on, which the three-argument constructor replaces with a fresh
		/// EudThemeLoadSpan(false).
		/// </summary>
		public EudThemeBase(int identifier) : this(identifier, null)
		{}

        /// <summary>
        /// The identifier goes to EntityBase first, and the span is chosen afterwards in the body.
        /// </summary>
        public EudThemeBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.EudThemeLoadSpan eudThemeLoadSpan) : base(identifier)
		{
			// A null argument means no span was supplied, so the entity gets a new one built with
			// false.
			if (eudThemeLoadSpan == null)
			{
				loadSpan = new EudThemeLoadSpan(false);
			}
			else
			{
				// The caller's span object is not kept. A new EudThemeLoadSpan is built from it
				// instead, whereas SetLoadSpan stores exactly the reference it receives.
				loadSpan = new EudThemeLoadSpan(eudThemeLoadSpan);
			}
		}

		#endregion
        
        #region Public Properties

		/// <summary>
		/// Gets the LoadSpan for this instance.
		///</summary>
		public EudThemeLoadSpan LoadSpan
		{
			// Returns the shared span, creating one with false if the field is null, so the
			// getters and setters below never dereference null through this property.
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new EudThemeLoadSpan(false);
				}
				return loadSpan;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the Name for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string Name
		{
			// A member is fetched only when the entity is neither loading nor new and this
			// member's state is Unloaded. In every other case the field is returned as it stands,
			// so a read never goes to the service for a Dirty or Loaded value.
			get
			{
				// IsLoading is tested first so that reads made while the entity is being filled do
				// not call Fill again from within a fill. IsNew keeps new entities from calling
				// the service at all, so they get the field's initial value.
				if (!this.IsLoading && !this.IsNew && LoadSpan.Name.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The Load flag records that this member has been asked for. LogLazyLoad
					// therefore runs only on the first such request, because the flag is set true
					// straight after and nothing in this class sets it back.
					if (LoadSpan.Name.Load == false)
					{
						this.LogLazyLoad();
						// The flag is written through the field rather than the property. The
						// LoadSpan property was already evaluated in the condition above, so the
						// field is non-null by this point.
						loadSpan.Name.Load = true;
					}
					// Fill receives the whole entity cast to EudTheme, and the cast throws
					// InvalidCastException if the runtime type is not an EudTheme. The getter
					// returns the field afterwards whatever Fill did, and a later read calls Fill
					// again if the state is still Unloaded.
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return name;
			}
			// Every setter follows the same order: editability check, normalisation, state change,
			// then the store.
			set
			{
				// Runs before anything changes, so if it throws, the span state and the field both
				// keep their previous values.
				VerifyIsEditable();
				// Null becomes string.Empty and any other value is trimmed. For example, "
				// Corporate Blue " is stored as "Corporate Blue" and "   " as "", so a later read
				// returns the trimmed text, not what was passed.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				// While IsLoading is true the write is treated as data arriving from storage and
				// marked Loaded; any other write is an edit and is marked Dirty. No comparison
				// with the old value is made, so assigning the same text outside loading still
				// marks the member Dirty.
				if (this.IsLoading)
				    LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.Name.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				// The state is set before the store, so if SetState throws, the field keeps its
				// old value.
				name = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the HeaderBackgroundColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string HeaderBackgroundColor
		{
			// Same lazy-load rule as Name: only an Unloaded member of an entity that is neither
			// new nor loading causes a call to EudThemeService.Fill.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.HeaderBackgroundColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.HeaderBackgroundColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.HeaderBackgroundColor.Load = true;
					}
					// Fill is given the whole entity, not just this member; only this member's
					// state decides whether the call is made.
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return headerBackgroundColor;
			}
			set
			{
				VerifyIsEditable();
				// Normalised like every string member, so " #336699 " is stored as "#336699". No
				// check is made that the text is a valid colour.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.HeaderBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.HeaderBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				headerBackgroundColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the HeaderBackgroundImageName for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string HeaderBackgroundImageName
		{
			// Reading this name does not read the matching image member. Each member has its own
			// span state and its own Fill trigger.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.HeaderBackgroundImageName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.HeaderBackgroundImageName.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.HeaderBackgroundImageName.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return headerBackgroundImageName;
			}
			set
			{
				VerifyIsEditable();
				// Null or whitespace-only input becomes "", the same value a new entity starts
				// with.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.HeaderBackgroundImageName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.HeaderBackgroundImageName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				headerBackgroundImageName = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the HeaderBackgroundImage for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual byte[] HeaderBackgroundImage
		{
			// The getter returns the field's array reference itself. Writing to its elements
			// changes this entity's data without going through the setter, so the member is not
			// marked Dirty.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.HeaderBackgroundImage.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.HeaderBackgroundImage.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.HeaderBackgroundImage.Load = true;
					}
					// As for the string members, Fill is called with the whole entity, and only
					// this member's Unloaded state triggers it.
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return headerBackgroundImage;
			}
			set
			{
				VerifyIsEditable();
				// Arrays get no normalisation: null is stored as null, and the reference passed in
				// is kept rather than copied, so later changes the caller makes to that array show
				// up here.
				byte[] newValue = value;
					                		
				if (this.IsLoading)
				    LoadSpan.HeaderBackgroundImage.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.HeaderBackgroundImage.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				headerBackgroundImage = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the HeaderBackgroundImageEnabled for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual bool HeaderBackgroundImageEnabled
		{
			// A new entity gets false here without any load, because IsNew short-circuits the
			// lazy-load condition.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.HeaderBackgroundImageEnabled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.HeaderBackgroundImageEnabled.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.HeaderBackgroundImageEnabled.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return headerBackgroundImageEnabled;
			}
			set
			{
				VerifyIsEditable();
				// Any bool is accepted; as with every member, an unchanged value written outside
				// loading still ends up Dirty.
				bool newValue = value;
					                		
				if (this.IsLoading)
				    LoadSpan.HeaderBackgroundImageEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.HeaderBackgroundImageEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				headerBackgroundImageEnabled = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the HeaderLogoBackgroundColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string HeaderLogoBackgroundColor
		{
			// Lazy loading here is independent of the header background members; each reads its
			// own state in the span.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.HeaderLogoBackgroundColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.HeaderLogoBackgroundColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.HeaderLogoBackgroundColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return headerLogoBackgroundColor;
			}
			set
			{
				VerifyIsEditable();
				// Trimmed before storing, so stray spaces around the colour text never reach the
				// field.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.HeaderLogoBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.HeaderLogoBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				headerLogoBackgroundColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the HeaderLogoName for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string HeaderLogoName
		{
			// The same once-only LogLazyLoad behaviour as Name applies, keyed on this member's own
			// Load flag.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.HeaderLogoName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.HeaderLogoName.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.HeaderLogoName.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return headerLogoName;
			}
			set
			{
				VerifyIsEditable();
				// A null name becomes "", so a logo with no name reads as empty text rather than
				// null.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.HeaderLogoName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.HeaderLogoName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				headerLogoName = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the HeaderLogo for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual byte[] HeaderLogo
		{
			// Returns the stored array reference, which may be null for a new entity or after a
			// null assignment; callers must check before use.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.HeaderLogo.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.HeaderLogo.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.HeaderLogo.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return headerLogo;
			}
			set
			{
				VerifyIsEditable();
				// The given reference is stored as it is; passing null clears the logo and,
				// outside loading, marks the member Dirty.
				byte[] newValue = value;
					                		
				if (this.IsLoading)
				    LoadSpan.HeaderLogo.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.HeaderLogo.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				headerLogo = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the HeaderLogoEnabled for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual bool HeaderLogoEnabled
		{
			// Returns false for a new entity; for a stored one, the first read while Unloaded goes
			// through Fill.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.HeaderLogoEnabled.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.HeaderLogoEnabled.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.HeaderLogoEnabled.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return headerLogoEnabled;
			}
			set
			{
				VerifyIsEditable();
				// No check ties this flag to HeaderLogo, so it can be true while HeaderLogo is
				// null.
				bool newValue = value;
					                		
				if (this.IsLoading)
				    LoadSpan.HeaderLogoEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.HeaderLogoEnabled.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				headerLogoEnabled = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationBackgroundColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationBackgroundColor
		{
			// Same guard as the other getters; while IsLoading is true a read returns whatever has
			// been stored so far.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationBackgroundColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationBackgroundColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationBackgroundColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationBackgroundColor;
			}
			set
			{
				VerifyIsEditable();
				// Trimmed or emptied like every string member before the state change.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationBackgroundColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationContentBackgroundColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationContentBackgroundColor
		{
			// Each of the navigation content members below has its own span entry, so reading one
			// does not mark the others as requested.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationContentBackgroundColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationContentBackgroundColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationContentBackgroundColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationContentBackgroundColor;
			}
			set
			{
				VerifyIsEditable();
				// Outside loading, this write leaves the member Dirty; during loading it leaves it
				// Loaded.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationContentBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationContentBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationContentBackgroundColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationContentHeaderFontFamily for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationContentHeaderFontFamily
		{
			// The lazy-load request is logged only the first time this member's Load flag is found
			// false.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationContentHeaderFontFamily.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationContentHeaderFontFamily.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationContentHeaderFontFamily.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationContentHeaderFontFamily;
			}
			set
			{
				VerifyIsEditable();
				// Font family text is stored trimmed but otherwise unchanged; no check is made
				// against known families.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationContentHeaderFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationContentHeaderFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationContentHeaderFontFamily = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationContentHeaderFontSize for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationContentHeaderFontSize
		{
			// The size is kept as text, not a number, so a value such as "12px" is stored as given
			// after trimming.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationContentHeaderFontSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationContentHeaderFontSize.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationContentHeaderFontSize.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationContentHeaderFontSize;
			}
			set
			{
				VerifyIsEditable();
				// Whitespace-only input is stored as "", which cannot be told apart from never
				// having been set.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationContentHeaderFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationContentHeaderFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationContentHeaderFontSize = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationContentHeaderFontWeight for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationContentHeaderFontWeight
		{
			// The getter returns the field after Fill whether or not Fill changed it.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationContentHeaderFontWeight.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationContentHeaderFontWeight.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationContentHeaderFontWeight.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationContentHeaderFontWeight;
			}
			set
			{
				VerifyIsEditable();
				// Weight is free text; any trimmed string, including "", is accepted.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationContentHeaderFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationContentHeaderFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationContentHeaderFontWeight = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationContentHeaderFontColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationContentHeaderFontColor
		{
			// Same lazy-load pattern, keyed on this member's own state.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationContentHeaderFontColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationContentHeaderFontColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationContentHeaderFontColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationContentHeaderFontColor;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes "" here too, so this getter never returns null for a value set
				// through the setter.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationContentHeaderFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationContentHeaderFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationContentHeaderFontColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationContentFontFamily for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationContentFontFamily
		{
			// Being new takes priority over the member's state: a new entity never calls Fill,
			// even when the state is Unloaded.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationContentFontFamily.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationContentFontFamily.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationContentFontFamily.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationContentFontFamily;
			}
			set
			{
				VerifyIsEditable();
				// The check runs before normalisation, so a refused write does not even trim the
				// value.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationContentFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationContentFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationContentFontFamily = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationContentFontSize for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationContentFontSize
		{
			// The size is stored as text; numeric handling, if any, happens outside this class.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationContentFontSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationContentFontSize.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationContentFontSize.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationContentFontSize;
			}
			set
			{
				VerifyIsEditable();
				// For example, " 11pt" is stored as "11pt".
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationContentFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationContentFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationContentFontSize = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationContentFontWeight for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationContentFontWeight
		{
			// Once this member is Loaded or Dirty, reads return the field directly and never go to
			// the service again.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationContentFontWeight.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationContentFontWeight.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationContentFontWeight.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationContentFontWeight;
			}
			set
			{
				VerifyIsEditable();
				// Writing marks only this member; the other members' states stay as they were.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationContentFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationContentFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationContentFontWeight = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationContentFontColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string NavigationContentFontColor
		{
			// Same Unloaded-only lazy-load path as the other string members.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationContentFontColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationContentFontColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationContentFontColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationContentFontColor;
			}
			set
			{
				VerifyIsEditable();
				// Null or surrounding whitespace is removed before the state is set and the value
				// stored.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.NavigationContentFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationContentFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationContentFontColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BodyBackgroundColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BodyBackgroundColor
		{
			// The body members follow the same per-member lazy-load rule as the header and
			// navigation members.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BodyBackgroundColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BodyBackgroundColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BodyBackgroundColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return bodyBackgroundColor;
			}
			set
			{
				VerifyIsEditable();
				// Trimmed colour text; " #FFFFFF" becomes "#FFFFFF".
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BodyBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BodyBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				bodyBackgroundColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BodyFontFamily for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BodyFontFamily
		{
			// LogLazyLoad runs once per member, not once per entity, so reading several Unloaded
			// members logs each of them.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BodyFontFamily.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BodyFontFamily.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BodyFontFamily.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return bodyFontFamily;
			}
			set
			{
				VerifyIsEditable();
				// Empty input is allowed and stored as "".
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BodyFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BodyFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				bodyFontFamily = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BodyFontSize for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BodyFontSize
		{
			// The size stays a string, with no unit or range validation.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BodyFontSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BodyFontSize.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BodyFontSize.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return bodyFontSize;
			}
			set
			{
				VerifyIsEditable();
				// Trimming is the only normalisation; case and inner spaces are kept.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BodyFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BodyFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				bodyFontSize = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BodyFontWeight for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BodyFontWeight
		{
			// Same guard order: loading, then new, then the member's own state.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BodyFontWeight.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BodyFontWeight.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BodyFontWeight.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return bodyFontWeight;
			}
			set
			{
				VerifyIsEditable();
				// Outside loading, every assignment marks the member Dirty, even an identical
				// value.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BodyFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BodyFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				bodyFontWeight = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BodyFontColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BodyFontColor
		{
			// Returns the trimmed text last stored, or whatever Fill set, after a lazy load.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BodyFontColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BodyFontColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BodyFontColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return bodyFontColor;
			}
			set
			{
				VerifyIsEditable();
				// Null is turned into "" so the non-null string rule holds.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BodyFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BodyFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				bodyFontColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the NavigationWidth for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual int NavigationWidth
		{
			// For a new entity this returns 0, the field default, without any load.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.NavigationWidth.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.NavigationWidth.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.NavigationWidth.Load = true;
					}
					// As elsewhere, Fill takes the whole entity, and this member's state alone
					// decides the call.
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return navigationWidth;
			}
			set
			{
				VerifyIsEditable();
				// The int is stored as given, with no clamping: 0 and negative widths are
				// accepted.
				int newValue = value;
					                		
				if (this.IsLoading)
				    LoadSpan.NavigationWidth.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.NavigationWidth.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				navigationWidth = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the HeaderHeight for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual int HeaderHeight
		{
			// Same lazy-load rule as NavigationWidth; the two integer members are tracked
			// separately.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.HeaderHeight.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.HeaderHeight.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.HeaderHeight.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return headerHeight;
			}
			set
			{
				VerifyIsEditable();
				// Any int is accepted; for example, -1 is stored and later returned as -1.
				int newValue = value;
					                		
				if (this.IsLoading)
				    LoadSpan.HeaderHeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.HeaderHeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				headerHeight = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the TitleFontFamily for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string TitleFontFamily
		{
			// The title members follow the same per-member lazy-load rule as the others.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.TitleFontFamily.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.TitleFontFamily.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.TitleFontFamily.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return titleFontFamily;
			}
			set
			{
				VerifyIsEditable();
				// Trimmed family text, stored with the Loaded or Dirty state chosen by IsLoading.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.TitleFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.TitleFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				titleFontFamily = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the TitleFontSize for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string TitleFontSize
		{
			// Returns the stored text; a new entity reads "".
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.TitleFontSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.TitleFontSize.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.TitleFontSize.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return titleFontSize;
			}
			set
			{
				VerifyIsEditable();
				// The size stays text, for example "  18px " is stored as "18px".
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.TitleFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.TitleFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				titleFontSize = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the TitleFontWeight for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string TitleFontWeight
		{
			// Logged once per member on the first Unloaded read, then loaded through Fill.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.TitleFontWeight.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.TitleFontWeight.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.TitleFontWeight.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return titleFontWeight;
			}
			set
			{
				VerifyIsEditable();
				// No validation beyond null-to-empty and trimming.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.TitleFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.TitleFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				titleFontWeight = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the TitleFontColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string TitleFontColor
		{
			// Same Unloaded-only path to EudThemeService.Fill.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.TitleFontColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.TitleFontColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.TitleFontColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return titleFontColor;
			}
			set
			{
				VerifyIsEditable();
				// The editability check and the trim both happen before the state changes.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.TitleFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.TitleFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				titleFontColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the TitleBackgroundFontFamily for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string TitleBackgroundFontFamily
		{
			// The title background members have their own span entries, separate from the plain
			// title members.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.TitleBackgroundFontFamily.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.TitleBackgroundFontFamily.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.TitleBackgroundFontFamily.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return titleBackgroundFontFamily;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes "", other input is trimmed.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.TitleBackgroundFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.TitleBackgroundFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				titleBackgroundFontFamily = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the TitleBackgroundFontSize for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string TitleBackgroundFontSize
		{
			// Reads during loading skip Fill and return what has been stored so far.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.TitleBackgroundFontSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.TitleBackgroundFontSize.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.TitleBackgroundFontSize.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return titleBackgroundFontSize;
			}
			set
			{
				VerifyIsEditable();
				// The size text is stored trimmed and unvalidated.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.TitleBackgroundFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.TitleBackgroundFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				titleBackgroundFontSize = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the TitleBackgroundFontWeight for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string TitleBackgroundFontWeight
		{
			// The lazy-load request is logged only when this member's Load flag is still false.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.TitleBackgroundFontWeight.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.TitleBackgroundFontWeight.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.TitleBackgroundFontWeight.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return titleBackgroundFontWeight;
			}
			set
			{
				VerifyIsEditable();
				// The write is marked Loaded during loading and Dirty otherwise.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.TitleBackgroundFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.TitleBackgroundFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				titleBackgroundFontWeight = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the TitleBackgroundFontColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string TitleBackgroundFontColor
		{
			// Returns the field after the optional Fill, never a value computed here.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.TitleBackgroundFontColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.TitleBackgroundFontColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.TitleBackgroundFontColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return titleBackgroundFontColor;
			}
			set
			{
				VerifyIsEditable();
				// Trimmed before storing, like every other string member.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.TitleBackgroundFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.TitleBackgroundFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				titleBackgroundFontColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BreadcrumbBackgroundColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BreadcrumbBackgroundColor
		{
			// The breadcrumb members use the same per-member lazy-load rule as the rest.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BreadcrumbBackgroundColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BreadcrumbBackgroundColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BreadcrumbBackgroundColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return breadcrumbBackgroundColor;
			}
			set
			{
				VerifyIsEditable();
				// Colour text is trimmed, so " #EEEEEE " is stored as "#EEEEEE".
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BreadcrumbBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BreadcrumbBackgroundColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				breadcrumbBackgroundColor = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BreadcrumbFontFamily for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BreadcrumbFontFamily
		{
			// A new entity reads "" without calling the service.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BreadcrumbFontFamily.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BreadcrumbFontFamily.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BreadcrumbFontFamily.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return breadcrumbFontFamily;
			}
			set
			{
				VerifyIsEditable();
				// Empty and null inputs both end up as "".
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BreadcrumbFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BreadcrumbFontFamily.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				breadcrumbFontFamily = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BreadcrumbFontSize for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BreadcrumbFontSize
		{
			// Same Unloaded-only Fill path as the other string members.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BreadcrumbFontSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BreadcrumbFontSize.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BreadcrumbFontSize.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return breadcrumbFontSize;
			}
			set
			{
				VerifyIsEditable();
				// The size is kept as trimmed text.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BreadcrumbFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BreadcrumbFontSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				breadcrumbFontSize = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BreadcrumbFontWeight for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BreadcrumbFontWeight
		{
			// Checked and loaded on its own state, independent of the other breadcrumb members.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BreadcrumbFontWeight.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BreadcrumbFontWeight.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BreadcrumbFontWeight.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return breadcrumbFontWeight;
			}
			set
			{
				VerifyIsEditable();
				// Any weight text is accepted after trimming.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BreadcrumbFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BreadcrumbFontWeight.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				breadcrumbFontWeight = newValue;
				
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets or sets the BreadcrumbFontColor for 
		/// this instance of a EudTheme.
		///</summary>
		public virtual string BreadcrumbFontColor
		{
			// Like every getter here, this returns the field directly once the member is Loaded or
			// Dirty.
			get
			{
				if (!this.IsLoading && !this.IsNew && LoadSpan.BreadcrumbFontColor.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (LoadSpan.BreadcrumbFontColor.Load == false)
					{
						this.LogLazyLoad();
						loadSpan.BreadcrumbFontColor.Load = true;
					}
					Fenvolia.cSupport.Services.EudThemeService.Fill((EudTheme)this);
				}
				return breadcrumbFontColor;
			}
			set
			{
				VerifyIsEditable();
				// Null is stored as "" and other text trimmed, before the state is set to Loaded
				// or Dirty.
				string newValue = (value == null ? string.Empty : value.Trim());
					
                		
				if (this.IsLoading)
				    LoadSpan.BreadcrumbFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				else
				    LoadSpan.BreadcrumbFontColor.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				breadcrumbFontColor = newValue;
				
			}
		}

	    #endregion

    
        #region Internals, etc.
        /// <summary>
        /// Replaces the span with the given object itself, unlike the constructor, which builds a
        /// new span from its argument. Every later state check and SetState call then uses this
        /// object.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.EudThemeLoadSpan loadSpan)
		{
			// A null span is rejected with ArgumentNullException naming "loadSpan", so the field
			// is never set to null here.
			if (loadSpan == null) throw new System.ArgumentNullException("loadSpan");
			// The parameter has the same name as the field, so "this." is what makes the
			// assignment reach the field.
			this.loadSpan = loadSpan;
		}
        #endregion

	    #region ReadOnlyManagement
		/// <summary>
		/// Only calls the base implementation, so read-only behaviour for this entity is whatever
		/// EntityBase.SetReadOnly does.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	    #endregion

	}
}
