/*
 * Describes which parts of a service catalog to load: the groups with access and the root service
 * entries, each a lazily built child span with this catalog as parent. RootServices is a
 * ServiceCatalogEntryLoadSpan, so copying or merging it recurses into that class's entry tree.
 * Merge folds in loaded children and then takes the source's states. LoadProperties, IsDirty and
 * LoadAllProperties combine both children with the base.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class ServiceCatalogLoadSpan : Generated.ServiceCatalogLoadSpanBase
    {
        #region Constructors
        public ServiceCatalogLoadSpan() : this(false, null) { }
        public ServiceCatalogLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
        internal ServiceCatalogLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        /// <summary>
        /// Copies each child only if the source loads it; otherwise the field stays null until its
        /// getter is read.
        /// </summary>
        internal ServiceCatalogLoadSpan(ServiceCatalogLoadSpan loadSpan) : base(loadSpan)
        {
            if (loadSpan.GroupsWithAccess.Load)
            {
                this.groupsWithAccess = new GroupLoadSpan(loadSpan.GroupsWithAccess);
            }

            if (loadSpan.RootServices.Load)
            {
                this.rootServices = new ServiceCatalogEntryLoadSpan(loadSpan.RootServices);
            }
        }
        #endregion
        private GroupLoadSpan groupsWithAccess;
        private ServiceCatalogEntryLoadSpan rootServices;

        #region Properties
        public GroupLoadSpan GroupsWithAccess
        {
            get
            {
                if (groupsWithAccess == null)
                    groupsWithAccess = new GroupLoadSpan(false, this);

                return groupsWithAccess;
            }
        }

        public ServiceCatalogEntryLoadSpan RootServices
        {
            get
            {
                if (rootServices == null)
                    rootServices = new ServiceCatalogEntryLoadSpan(false, this);

                return rootServices;
            }
        }

        internal override bool LoadProperties
        {
            // Reading both getters builds any missing child, so after this check both exist.
            get { return base.LoadProperties || this.GroupsWithAccess.Load || this.RootServices.Load; }
        }

        public bool IsDirty
        {
            // Dirty if the base reports dirty or either child has state Dirty; the OR stops at the
            // first match.
            get { return base.IsBaseDirty || this.GroupsWithAccess.State.Equals(LoadSpanState.Dirty) || this.RootServices.State.Equals(LoadSpanState.Dirty); }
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
        internal override void Merge(ServiceCatalogLoadSpan loadSpan)
        {
            base.Merge(loadSpan);

            // Merges a child only when the source loads it, so an unloaded source child leaves
            // this one's flags as they were.
            if (loadSpan.GroupsWithAccess.Load)
            {
                this.GroupsWithAccess.Merge(loadSpan.GroupsWithAccess);
            }

            if (loadSpan.RootServices.Load)
            {
                this.RootServices.Merge(loadSpan.RootServices);
            }

            // States of both children are taken from the source, whether or not they were merged
            // above.
            this.GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State);
            this.RootServices.SetState(loadSpan.RootServices.State);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
            this.GroupsWithAccess.Load = true;
            this.RootServices.Load = true;
        }
        #endregion
    }
}
