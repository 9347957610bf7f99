/*
 * Describes which parts of a service catalog entry to load. Children, Dependencies and Dependents
 * are themselves entry spans, so the structure is recursive; each is built only when its getter is
 * read, which keeps construction from recursing without end. GroupsWithAccess adds the access
 * list. Two flags, DependencyStrings and DependentIds, have handlers that request related data:
 * dependency names for the first and the Dependents span for the second. Merge, LoadProperties,
 * IsDirty and LoadAllProperties cover all six members alongside the base.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class ServiceCatalogEntryLoadSpan : Generated.ServiceCatalogEntryLoadSpanBase
    {
        #region Constructors
        public ServiceCatalogEntryLoadSpan() : this(false, null) { }
        public ServiceCatalogEntryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
        internal ServiceCatalogEntryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        /// <summary>
        /// Recurses only into children the source marks for loading, so the copy goes as deep as
        /// the loaded part of the source tree and stops there.
        /// </summary>
        internal ServiceCatalogEntryLoadSpan(ServiceCatalogEntryLoadSpan loadSpan) : base(loadSpan)
        {
            if (loadSpan.Children.Load)
            {
                this.children = new ServiceCatalogEntryLoadSpan(loadSpan.Children);
            }
            if (loadSpan.GroupsWithAccess.Load)
            {
                this.groupsWithAccess = new GroupLoadSpan(loadSpan.GroupsWithAccess);
            }
            if (loadSpan.Dependencies.Load)
            {
                this.dependencies = new ServiceCatalogEntryLoadSpan(loadSpan.Dependencies);
            }
            if(loadSpan.Dependents.Load)
            {
                this.dependents = new ServiceCatalogEntryLoadSpan(loadSpan.Dependents);
            }
            // The flags are copied after the child spans, so any handler these assignments raise
            // acts on the Dependencies, Children and Dependents copies already in place.
            this.DependencyStrings.Load = loadSpan.DependencyStrings.Load;
            this.DependentIds.Load = loadSpan.DependentIds.Load;
        }
        #endregion
        private ServiceCatalogEntryLoadSpan children;
        private GroupLoadSpan groupsWithAccess;
        private ServiceCatalogEntryLoadSpan dependencies;
        private ServiceCatalogEntryLoadSpan dependents;
        private LoadSpanProperty dependencyStrings;
        private LoadSpanProperty dependentIds;

        #region Properties
        /// <summary>
        /// On first read builds an entry span with loading off and this span as parent;
        /// Dependencies, Dependents and GroupsWithAccess below use the same pattern.
        /// </summary>
        public ServiceCatalogEntryLoadSpan Children
        {
            get
            {
                if (children == null)
                    children = new ServiceCatalogEntryLoadSpan(false, this);

                return children;
            }
        }

        public ServiceCatalogEntryLoadSpan Dependencies
        {
            get
            {
                if (dependencies == null)
                    dependencies = new ServiceCatalogEntryLoadSpan(false, this);

                return dependencies;
            }
        }

        public ServiceCatalogEntryLoadSpan Dependents
        {
            get
            {
                if (dependents == null)
                    dependents = new ServiceCatalogEntryLoadSpan(false, this);

                return dependents;
            }
        }

        public GroupLoadSpan GroupsWithAccess
        {
            get
            {
                if (groupsWithAccess == null)
                    groupsWithAccess = new GroupLoadSpan(false, this);

                return groupsWithAccess;
            }
        }

        public LoadSpanProperty DependencyStrings
        {
            get
            {
                if (dependencyStrings == null)
                {
                    dependencyStrings = new LoadSpanProperty(this);
                    dependencyStrings.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.DependencyStrings_LoadSetTrue);
                }
                return dependencyStrings;
            }
        }

        public LoadSpanProperty DependentIds
        {
            get
            {
                if (dependentIds == null)
                {
                    dependentIds = new LoadSpanProperty(this);
                    dependentIds.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.DependentIds_LoadSetTrue);
                }
                return dependentIds;
            }
        }

        internal override bool LoadProperties
        {
            // Reading each getter builds any missing child one level deep; only their Load flags
            // are read, so nested entries of those children are not built by this check.
            get { return base.LoadProperties || this.Children.Load || this.GroupsWithAccess.Load || this.Dependencies.Load || this.Dependents.Load || this.DependencyStrings.Load || this.DependentIds.Load; }
        }

        public bool IsDirty
        {
            get
            {
                // Dirty if the base reports dirty or any of the six members has state Dirty; the
                // OR stops at the first match.
                return base.IsBaseDirty ||
                       this.Children.State.Equals(LoadSpanState.Dirty) ||
                       this.GroupsWithAccess.State.Equals(LoadSpanState.Dirty) ||
                       this.Dependencies.State.Equals(LoadSpanState.Dirty) ||
                       this.Dependents.State.Equals(LoadSpanState.Dirty) ||
                       this.DependencyStrings.State.Equals(LoadSpanState.Dirty) ||
                       this.DependentIds.State.Equals(LoadSpanState.Dirty);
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

        #region Methods
        internal override void Merge(ServiceCatalogEntryLoadSpan loadSpan)
        {
            base.Merge(loadSpan);

            // OR means merging only adds: if either span loads DependencyStrings, the result does,
            // and false is kept only when both are false.
            this.DependencyStrings.Load = this.DependencyStrings.Load || loadSpan.DependencyStrings.Load;
            this.DependentIds.Load = this.DependentIds.Load || loadSpan.DependentIds.Load;

            // Child merges recurse through this same method, so a nested tree such as
            // Children.Dependencies is combined level by level, only along branches the source
            // loads.
            if (loadSpan.Children.Load)
            {
                this.Children.Merge(loadSpan.Children);
            }

            if (loadSpan.GroupsWithAccess.Load)
            {
                this.GroupsWithAccess.Merge(loadSpan.GroupsWithAccess);
            }

            if (loadSpan.Dependencies.Load)
            {
                this.Dependencies.Merge(loadSpan.Dependencies);
            }

            if (loadSpan.Dependents.Load)
            {
                this.Dependents.Merge(loadSpan.Dependents);
            }

            // States for all six members are copied from the source, whether or not they were
            // merged above.
            this.Children.SetState(loadSpan.Children.State);
            this.GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State);
            this.Dependencies.SetState(loadSpan.Dependencies.State);
            this.Dependents.SetState(loadSpan.Dependents.State);
            this.DependencyStrings.SetState(loadSpan.DependencyStrings.State);
            this.DependentIds.SetState(loadSpan.DependentIds.State);
        }

        /// <summary>
        /// Sets Load on each child span, but this method itself does not call LoadAllProperties on
        /// those children.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
            this.Children.Load = true;
            this.GroupsWithAccess.Load = true;
            this.Dependencies.Load = true;
            this.Dependents.Load = true;
            this.DependencyStrings.Load = true;
            this.DependentIds.Load = true;
        }
        #endregion
        #region EventHandlers

        /// <summary>
        /// Requests the Name of each dependency and of its change and purchase templates, and the
        /// same names for the dependencies of children. Name, ChangeTemplate and PurchaseTemplate
        /// come from the generated base. The Dependencies and Children spans are built on demand by
        /// these reads.
        /// </summary>
        private void DependencyStrings_LoadSetTrue()
        {
            this.Dependencies.Name.Load = true;
            this.Dependencies.ChangeTemplate.Name.Load = true;
            this.Dependencies.PurchaseTemplate.Name.Load = true;

            this.Children.Dependencies.Name.Load = true;
            this.Children.Dependencies.ChangeTemplate.Name.Load = true;
            this.Children.Dependencies.PurchaseTemplate.Name.Load = true;
        }

        /// <summary>
        /// Loading DependentIds turns on the Dependents child span as well.
        /// </summary>
        private void DependentIds_LoadSetTrue()
        {
            this.Dependents.Load = true;
        }
        #endregion
    }
}
