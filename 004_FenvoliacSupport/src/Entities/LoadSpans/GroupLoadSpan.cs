/*
 * Describes which Group data a query should fetch. It adds lazily created child spans for five
 * kinds of members and for groups with access, plus flags for display name and roles, to the
 * generated base span. Each getter builds its child on first read, with this span as the
 * instantiating span. DisplayName and the member getters hook LoadSetTrue, so requesting them also
 * turns on Name or GroupType. The copy constructor, Merge, LoadAllProperties, LoadProperties and
 * IsDirty each walk the same set of children, so a new child has to be added to all five.
 */
using System;
using System.Linq;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
    /// A LoadSpan is a way to specify which properties on an Entity that will
    /// be retreived from the database.  An alternative to loading all properties
    /// for an entity, LoadSpans allow for a subset of properties to be retrieved
    /// on a per-entity basis.
    /// </summary>
    public class GroupLoadSpan : Generated.GroupLoadSpanBase
    {
        /// <summary>
        /// Every child field stays null until its getter is first read; the getter then creates an
        /// empty span with this span as its instantiator.
        /// </summary>
        private SupportRepresentativeLoadSpan supportRepMembers;
        private CustomerLoadSpan customerMembers;
        private CompanyLoadSpan companyMembers;
        private AssetLoadSpan assetMembers;
        ConfigurationItemLoadSpan configurationItemMembers;
        private LoadSpanProperty roles;
        private LoadSpanProperty displayName;
        /// <summary>
        /// A nested span of the same type, so the groups with access can carry their own
        /// selections, including their own GroupsWithAccess, to any depth.
        /// </summary>
        private GroupLoadSpan groupsWithAccess;

        /// <summary>
        /// This constructor instantiates the LoadSpan with all properties not selected.
        /// </summary>
        public GroupLoadSpan()
            : this(false, null)
        {
        }

        /// <summary>
        /// Pass in true to load all available properties - false to load none
        /// </summary>
        public GroupLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }

        // An object must be instantiated using one of the LoadSpans on the Entity (via Entity.LoadSpan.<LoadSpan>).
        // The constructor is internal on the assumption that it will never be necessary to replace one provided by
        // the Framework.
        internal GroupLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Deep copy: each child span whose Load is true in the source is rebuilt through its own
        /// copy constructor, and unrequested ones stay null until first access. If the source
        /// requests only AssetMembers, the copy has null supportRepMembers, customerMembers,
        /// configurationItemMembers and groupsWithAccess. Testing the source's Load goes through
        /// its getters, which create any missing children on the source as well.
        /// </summary>
        internal GroupLoadSpan(GroupLoadSpan loadSpan)
            : base(loadSpan)
        {
            if (loadSpan.SupportRepMembers.Load)
                this.supportRepMembers = new SupportRepresentativeLoadSpan(loadSpan.SupportRepMembers);
            if (loadSpan.CustomerMembers.Load)
                this.customerMembers = new CustomerLoadSpan(loadSpan.CustomerMembers);
            if (loadSpan.AssetMembers.Load)
                this.assetMembers = new AssetLoadSpan(loadSpan.AssetMembers);
            if (loadSpan.ConfigurationItemMembers.Load)
                this.configurationItemMembers = new ConfigurationItemLoadSpan(loadSpan.ConfigurationItemMembers);
            if (loadSpan.GroupsWithAccess.Load)
                this.groupsWithAccess = new GroupLoadSpan(loadSpan.GroupsWithAccess);

            
            // DisplayName, CompanyMembers and Roles are not copied as spans; only their Load value
            // is set, on a child made by this span's getter.
            DisplayName.Load = loadSpan.DisplayName.Load;
            CompanyMembers.Load = loadSpan.CompanyMembers.Load;
            Roles.Load = loadSpan.Roles.Load;
        }

        /// <summary>
        /// Display name depends on Name: the handler attached here when the property is created
        /// sets Name.Load when this property raises LoadSetTrue.
        /// </summary>
        public LoadSpanProperty DisplayName
        { get { if (this.displayName == null) 
                { 
                    this.displayName = new LoadSpanProperty(this);
                    this.displayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(DisplayName_LoadSetTrue);
                } 
                return this.displayName; 
            } 
        }
        
        /// <summary>
        /// All five member getters attach the same Members_LoadSetTrue handler, so requesting any
        /// kind of member also requests GroupType.
        /// </summary>
        public SupportRepresentativeLoadSpan SupportRepMembers { get { if (this.supportRepMembers == null) { this.supportRepMembers = new SupportRepresentativeLoadSpan(false, this); this.supportRepMembers.LoadSetTrue += Members_LoadSetTrue; } return this.supportRepMembers; } }
        
        public CustomerLoadSpan CustomerMembers { get { if (this.customerMembers == null) { this.customerMembers = new CustomerLoadSpan(false, this); this.customerMembers.LoadSetTrue += Members_LoadSetTrue; } return this.customerMembers; } }
        
        public CompanyLoadSpan CompanyMembers { get { if (this.companyMembers == null) { this.companyMembers = new CompanyLoadSpan(false, this); this.companyMembers.LoadSetTrue += Members_LoadSetTrue; } return this.companyMembers; } }
        
        public AssetLoadSpan AssetMembers { get { if (this.assetMembers == null) { this.assetMembers = new AssetLoadSpan(false, this); this.assetMembers.LoadSetTrue += Members_LoadSetTrue; } return this.assetMembers; } }
        
        public ConfigurationItemLoadSpan ConfigurationItemMembers { get { if (this.configurationItemMembers == null) { this.configurationItemMembers = new ConfigurationItemLoadSpan(false, this); this.configurationItemMembers.LoadSetTrue += Members_LoadSetTrue; } return this.configurationItemMembers; } }

        /// <summary>
        /// Roles and GroupsWithAccess attach no LoadSetTrue handler, so requesting them switches on
        /// nothing else.
        /// </summary>
        public LoadSpanProperty Roles { get { if (this.roles == null) { this.roles = new LoadSpanProperty(this); } return this.roles; } }
        
        public GroupLoadSpan GroupsWithAccess { get { if (this.groupsWithAccess == null) { this.groupsWithAccess = new GroupLoadSpan(false, this); } return this.groupsWithAccess; } }

        /// <summary>
        /// True when the base flags or any child is requested. The ORs stop at the first true term,
        /// and each getter read before that creates its child if absent.
        /// </summary>
        internal override bool LoadProperties { get { return base.LoadProperties || this.DisplayName.Load || this.SupportRepMembers.Load || this.CustomerMembers.Load || this.CompanyMembers.Load || this.Roles.Load || this.AssetMembers.Load || this.GroupsWithAccess.Load || this.ConfigurationItemMembers.Load; } }

        /// <summary>
        /// Same left-to-right walk as LoadProperties, but it compares each child's State with
        /// LoadSpanState.Dirty. IsBaseDirty here belongs to the generated base and is checked
        /// first.
        /// </summary>
        public bool IsDirty { get { return base.IsBaseDirty || this.DisplayName.State.Equals(LoadSpanState.Dirty) || this.SupportRepMembers.State.Equals(LoadSpanState.Dirty) || this.CustomerMembers.State.Equals(LoadSpanState.Dirty) || this.CompanyMembers.State.Equals(LoadSpanState.Dirty) || this.Roles.State.Equals(LoadSpanState.Dirty) || this.AssetMembers.State.Equals(LoadSpanState.Dirty) || this.GroupsWithAccess.State.Equals(LoadSpanState.Dirty) || this.ConfigurationItemMembers.State.Equals(LoadSpanState.Dirty); } }

        private bool IsBaseDirty { get { return true; } }

        //This will copy,clone and merge all the passed in LoadSpan properties that are not Dirty into this instance.
        internal override void Merge(GroupLoadSpan loadSpan)
        {
            // The base fields merge first. Then each child requested in the source is merged
            // recursively into this span's child, which the getter creates if needed. Children the
            // source does not request are not merged.
            base.Merge(loadSpan);

            if (loadSpan.SupportRepMembers.Load)
                this.SupportRepMembers.Merge(loadSpan.SupportRepMembers);
            if (loadSpan.CustomerMembers.Load)
                this.CustomerMembers.Merge(loadSpan.CustomerMembers);
            if (loadSpan.CompanyMembers.Load)
                this.CompanyMembers.Merge(loadSpan.CompanyMembers);
            if (loadSpan.AssetMembers.Load)
                this.AssetMembers.Merge(loadSpan.AssetMembers);
            if (loadSpan.GroupsWithAccess.Load)
                this.GroupsWithAccess.Merge(loadSpan.GroupsWithAccess);
            if (loadSpan.ConfigurationItemMembers.Load)
                this.ConfigurationItemMembers.Merge(loadSpan.ConfigurationItemMembers);

            // The plain flags are ORed, so a merge only widens the selection: false here and true
            // in the source gives true, and true here stays true.
            this.DisplayName.Load = this.DisplayName.Load || loadSpan.DisplayName.Load;
            this.Roles.Load = this.Roles.Load || loadSpan.Roles.Load;

            // Every child, merged or not, then takes the source's state. This runs after all the
            // merge calls.
            this.DisplayName.SetState(loadSpan.DisplayName.State);
            this.SupportRepMembers.SetState(loadSpan.SupportRepMembers.State);
            this.CustomerMembers.SetState(loadSpan.CustomerMembers.State);
            this.CompanyMembers.SetState(loadSpan.CompanyMembers.State);
            this.Roles.SetState(loadSpan.Roles.State);
            this.AssetMembers.SetState(loadSpan.AssetMembers.State);
            this.GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State);
            this.ConfigurationItemMembers.SetState(loadSpan.ConfigurationItemMembers.State);
        }

        /// <summary>
        /// Loads all properties for the entity
        /// </summary>
        public override void LoadAllProperties()
        {
            // Sets the base flags first, then every child flag in this class. Each assignment goes
            // through a getter, so missing children are created with their LoadSetTrue handlers
            // already attached.
            base.LoadAllProperties();

            this.DisplayName.Load = true;
            this.SupportRepMembers.Load = true;
            this.CustomerMembers.Load = true;
            this.CompanyMembers.Load = true;
            this.AssetMembers.Load = true;
            this.GroupsWithAccess.Load = true;
            this.ConfigurationItemMembers.Load = true;
            this.Roles.Load = true;
        }

        /// <summary>
        /// Handler for DisplayName's LoadSetTrue; Name is a property of the generated base.
        /// </summary>
        void DisplayName_LoadSetTrue()
        {
            Name.Load = true;
        }

        /// <summary>
        /// Shared handler for the five member spans; GroupType is a property of the generated base.
        /// </summary>
        void Members_LoadSetTrue()
        {
            GroupType.Load = true;
        }
    }
}
