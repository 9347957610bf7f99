/*
 * Describes which parts of an asset to load. It extends the generated base span with flags for the
 * display name, the type display name and the inventory-type marker, and with nested spans for
 * groups, owners, companies, company and service contracts. Each flag and child span is created on
 * first access and given this span as its owner or parent. The three display flags request the
 * base members they depend on through LoadSetTrue handlers. Copying, merging and load-all run the
 * base step first, then handle the members declared here.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class AssetLoadSpan : Generated.AssetLoadSpanBase
	{
		public AssetLoadSpan() : this(false, null) { }
		public AssetLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
		internal AssetLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

		/// <summary>
		/// Copy constructor. A nested span is deep-copied only when the source marks it loaded. An
		/// unloaded one stays null here, and its getter rebuilds it empty on first access. The
		/// getters used on the left create each flag and attach its handler before the value is
		/// assigned.
		/// </summary>
		internal AssetLoadSpan(AssetLoadSpan loadSpan)
			: base(loadSpan)
		{
			DisplayName.Load = loadSpan.DisplayName.Load;
			TypeDisplayName.Load = loadSpan.TypeDisplayName.Load;
			IsInventoryType.Load = loadSpan.IsInventoryType.Load;

			if (loadSpan.Groups.Load)
			{
				groups = new GroupLoadSpan(loadSpan.Groups);
			}
			if (loadSpan.Owners.Load)
			{
				owners = new CustomerLoadSpan(loadSpan.Owners);
			}

			if (loadSpan.Companies.Load)
			{
				companies = new CompanyLoadSpan(loadSpan.Companies);
			}
            if (loadSpan.ServiceContracts.Load)
            {
                serviceContracts = new ServiceContractLoadSpan(loadSpan.ServiceContracts);
            }
		}

		#region Load Properties

		private LoadSpanProperty displayName;
		/// <summary>
		/// The property is created on first read with this span as owner. The handler wired here
		/// sets Name.Load, so requesting the display name also requests Name.
		/// </summary>
		public LoadSpanProperty DisplayName
		{
			get
			{
				if (this.displayName == null)
				{
					this.displayName = new LoadSpanProperty(this);
					displayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(DisplayName_LoadSetTrue);
				}
				return displayName;
			}
		}

		/// <summary>
		/// The child span is created on first read with loadAllProperties false, so it starts with
		/// nothing selected, and this span is passed as its parent.
		/// </summary>
		private GroupLoadSpan groups;
		public GroupLoadSpan Groups
		{
			get
			{
				if(this.groups == null)
					this.groups = new GroupLoadSpan(false, this);
				return this.groups;
			}
		}

		private CustomerLoadSpan owners;
		public CustomerLoadSpan Owners
		{
			get
			{
				if(this.owners == null)
					this.owners = new CustomerLoadSpan(false, this);
				return this.owners;
			}
		}
		
		private LoadSpanProperty typeDisplayName;
		/// <summary>
		/// Requesting this flag also requests the nested Type span's own Type flag, through
		/// TypeDisplayName_LoadSetTrue.
		/// </summary>
		public LoadSpanProperty TypeDisplayName
		{
			get
			{
				if (this.typeDisplayName == null)
				{
					this.typeDisplayName = new LoadSpanProperty(this);
					typeDisplayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(TypeDisplayName_LoadSetTrue);
				}
				return typeDisplayName;
			}
		}

		private LoadSpanProperty isInventoryType;
		/// <summary>
		/// Requesting this flag also requests Type.IsInventoryType, through
		/// IsInventoryType_LoadSetTrue.
		/// </summary>
		public LoadSpanProperty IsInventoryType
		{
			get
			{
				if (this.isInventoryType == null)
				{
					this.isInventoryType = new LoadSpanProperty(this);
					isInventoryType.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(IsInventoryType_LoadSetTrue);
				}
				return isInventoryType;
			}
		}
		private CompanyLoadSpan companies;
		public CompanyLoadSpan Companies
		{
			get
			{
				if (this.companies == null)
					this.companies = new CompanyLoadSpan(false, this);
				return this.companies;
			}
		}

		private CompanyLoadSpan company;
		public CompanyLoadSpan Company
		{
			get
			{
				if (this.company == null)
					this.company = new CompanyLoadSpan(false, this);
				return this.company;
			}
		}

        private ServiceContractLoadSpan serviceContracts;
        public ServiceContractLoadSpan ServiceContracts
        {
            get
            {
                if (this.serviceContracts == null)
                    this.serviceContracts = new ServiceContractLoadSpan(false, this);
                return this.serviceContracts;
            }
        }

		#endregion

		#region Internal Properties
		/// <summary>
		/// True when this span asks for anything at all: any base member, or any flag or child span
		/// declared here. For example, a span with only Owners.Load set returns true even though no
		/// base field is requested.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return (base.LoadProperties || DisplayName.Load || Groups.Load || Owners.Load || TypeDisplayName.Load || IsInventoryType.Load || Companies.Load || ServiceContracts.Load);
			}
		}
		#endregion internal properties

		#region Dirty Properties
		/// <summary>
		/// Dirty when the base members report dirty, or when any member declared here is in the
		/// Dirty state. Each getter called here may create the member it checks.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				return
					base.IsBaseDirty
				|| DisplayName.State.Equals(LoadSpanState.Dirty)
				|| Groups.State.Equals(LoadSpanState.Dirty)
				|| Owners.State.Equals(LoadSpanState.Dirty)
				|| TypeDisplayName.State.Equals(LoadSpanState.Dirty)
				|| IsInventoryType.State.Equals(LoadSpanState.Dirty)
				|| Companies.State.Equals(LoadSpanState.Dirty)
				|| ServiceContracts.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region Merge
		/// <summary>
		/// Combines another asset span into this one, base members first. Plain flags merge by
		/// logical OR, so a flag once requested stays requested: false with true gives true, and
		/// true with false stays true. Child spans merge only when the other side loads them.
		/// Afterwards each member's state is overwritten with the other span's state, whether or
		/// not that member was merged. Reading the other span's getters also creates its unused
		/// children.
		/// </summary>
		internal override void Merge(AssetLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

			DisplayName.Load = DisplayName.Load || loadSpan.DisplayName.Load;
			if (loadSpan.Groups.Load)
			{
				Groups.Merge(loadSpan.Groups);
			}
			if (loadSpan.Owners.Load)
			{
				Owners.Merge(loadSpan.Owners);
			}

			if (loadSpan.Companies.Load)
			{
				Companies.Merge(loadSpan.Companies);
			}
            if (loadSpan.ServiceContracts.Load)
            {
                ServiceContracts.Merge(loadSpan.ServiceContracts);
            }

			TypeDisplayName.Load = TypeDisplayName.Load || loadSpan.TypeDisplayName.Load;
			IsInventoryType.Load = IsInventoryType.Load || loadSpan.IsInventoryType.Load;
			DisplayName.SetState(loadSpan.DisplayName.State);
			Groups.SetState(loadSpan.Groups.State);
			Owners.SetState(loadSpan.Owners.State);
			TypeDisplayName.SetState(loadSpan.TypeDisplayName.State);
			IsInventoryType.SetState(loadSpan.IsInventoryType.State);
			Companies.SetState(loadSpan.Companies.State);
			ServiceContracts.SetState(loadSpan.ServiceContracts.State);
		}
		#endregion

		/// <summary>
		/// The base flags are set first, so Name and Type are already requested before the display
		/// flags here are switched on.
		/// </summary>
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			DisplayName.Load = true;
			Groups.Load = true;
			Owners.Load = true;
			TypeDisplayName.Load = true;
			IsInventoryType.Load = true;
			Companies.Load = true;
			ServiceContracts.Load = true;
		}

		#region EventHandler

		/// <summary>
		/// These handlers set flags on base members. Reaching Type through its getter creates the
		/// nested asset-type span if it does not exist yet.
		/// </summary>
		void DisplayName_LoadSetTrue()
		{
			Name.Load = true;
		}

		void TypeDisplayName_LoadSetTrue()
		{
			Type.Type.Load = true;
		}

		void IsInventoryType_LoadSetTrue()
		{
			Type.IsInventoryType.Load = true;
		}

		#endregion EventHandler
	}
}
