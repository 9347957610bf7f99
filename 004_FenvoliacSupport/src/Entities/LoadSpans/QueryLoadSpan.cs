/*
 * Describes which parts of a query to load: child spans for the groups and support representatives
 * with access, the associated charts and alerts, plus an IsShared flag. Every child is built
 * lazily by its getter with this span as parent. The copy constructor deep-copies only those
 * children the source marks for loading. Turning IsShared's Load on triggers a handler that also
 * requests both access lists and TeamQuery. Merge ORs the flag and merges loaded children, while
 * LoadProperties, IsDirty and LoadAllProperties cover all five members alongside the base.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class QueryLoadSpan : Generated.QueryLoadSpanBase
    {
        #region Constructors
        public QueryLoadSpan() : this(false, null) { }
        public QueryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
        internal QueryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        internal QueryLoadSpan(QueryLoadSpan loadSpan) : base(loadSpan)
        {
            // IsShared is copied first, so any access-list spans its LoadSetTrue handler creates
            // are replaced below by copies whenever the source loads those lists.
            this.IsShared.Load = loadSpan.IsShared.Load;

            if (loadSpan.GroupsWithAccess.Load)
            {
                this.groupsWithAccess = new GroupLoadSpan(loadSpan.GroupsWithAccess);
            }

            if (loadSpan.SupportRepresentativesWithAccess.Load)
            {
                this.supportRepresentativsWithAccess = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentativesWithAccess);
            }

            if (loadSpan.AssociatedCharts.Load)
            {
                // AssociatedCharts is a QueryChartLoadSpan, so this runs that class's copy
                // constructor, which copies the chart's own IsShared flag and access lists.
                this.associatedCharts = new QueryChartLoadSpan(loadSpan.AssociatedCharts);
            }

            if(loadSpan.AssociatedAlerts.Load)
            {
                this.associatedAlerts = new AlertLoadSpan(loadSpan.AssociatedAlerts);
            }
        }
        #endregion
        private GroupLoadSpan groupsWithAccess;
        private SupportRepresentativeLoadSpan supportRepresentativsWithAccess;
        private QueryChartLoadSpan associatedCharts;
        private AlertLoadSpan associatedAlerts;
        private LoadSpanProperty isShared;

        #region Properties
        /// <summary>
        /// Each getter below follows one pattern: on first read it builds the child with loading
        /// off and this span as parent, then returns that same instance on later reads.
        /// </summary>
        public GroupLoadSpan GroupsWithAccess
        {
            get
            {
                if (groupsWithAccess == null)
                    groupsWithAccess = new GroupLoadSpan(false, this);

                return groupsWithAccess;
            }
        }

        public SupportRepresentativeLoadSpan SupportRepresentativesWithAccess
        {
            get
            {
                if (supportRepresentativsWithAccess == null)
                    supportRepresentativsWithAccess = new SupportRepresentativeLoadSpan(false, this);

                return supportRepresentativsWithAccess;
            }
        }

        public QueryChartLoadSpan AssociatedCharts
        {
            get
            {
                if (associatedCharts == null)
                    associatedCharts = new QueryChartLoadSpan(false, this);

                return associatedCharts;
            }
        }

        public AlertLoadSpan AssociatedAlerts
        {
            get
            {
                if (associatedAlerts == null)
                    associatedAlerts = new AlertLoadSpan(false, this);

                return associatedAlerts;
            }
        }

        public LoadSpanProperty IsShared
        {
            get
            {
                if (isShared == null)
                {
                    isShared = new LoadSpanProperty(this);
                    isShared.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(this.IsShared_LoadSetTrue);
                }
                return isShared;
            }
        }

        internal override bool LoadProperties
        {
            // Reading the getters creates every missing child, so after this call all five members
            // exist.
            get { return base.LoadProperties || this.GroupsWithAccess.Load || this.SupportRepresentativesWithAccess.Load || this.AssociatedCharts.Load || this.AssociatedAlerts.Load || this.IsShared.Load; }
        }

        public bool IsDirty
        {
            get 
            { 
                // Dirty if the base reports dirty or any of the five members has state Dirty; the
                // OR stops at the first match.
                return base.IsBaseDirty ||
                       this.GroupsWithAccess.State.Equals(LoadSpanState.Dirty) ||
                       this.SupportRepresentativesWithAccess.State.Equals(LoadSpanState.Dirty) ||
                       this.AssociatedCharts.State.Equals(LoadSpanState.Dirty) ||
                       this.AssociatedAlerts.State.Equals(LoadSpanState.Dirty) ||
                       this.IsShared.State.Equals(LoadSpanState.Dirty);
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
        internal override void Merge(QueryLoadSpan loadSpan)
        {
            base.Merge(loadSpan);

            // Logical OR means merging only adds loading: false with true gives true, and a true
            // already here stays true.
            this.IsShared.Load = this.IsShared.Load || loadSpan.IsShared.Load;

            if (loadSpan.GroupsWithAccess.Load)
            {
                this.GroupsWithAccess.Merge(loadSpan.GroupsWithAccess);
            }

            if (loadSpan.SupportRepresentativesWithAccess.Load)
            {
                this.SupportRepresentativesWithAccess.Merge(loadSpan.SupportRepresentativesWithAccess);
            }

            // Merging charts goes into QueryChartLoadSpan.Merge, which ORs the chart's own
            // IsShared flag and merges its access lists.
            if (loadSpan.AssociatedCharts.Load)
            {
                this.AssociatedCharts.Merge(loadSpan.AssociatedCharts);
            }

            if(loadSpan.AssociatedAlerts.Load)
            {
                this.AssociatedAlerts.Merge(loadSpan.AssociatedAlerts);
            }

            // States are copied from the source for all five members, whether or not they were
            // merged above.
            this.GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State);
            this.SupportRepresentativesWithAccess.SetState(loadSpan.SupportRepresentativesWithAccess.State);
            this.AssociatedCharts.SetState(loadSpan.AssociatedCharts.State);
            this.AssociatedAlerts.SetState(loadSpan.AssociatedAlerts.State);
            this.IsShared.SetState(loadSpan.IsShared.State);
        }

        /// <summary>
        /// Setting IsShared.Load may run its LoadSetTrue handler, which only requests the two
        /// access lists already set above plus TeamQuery.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
            this.GroupsWithAccess.Load = true;
            this.SupportRepresentativesWithAccess.Load = true;
            this.AssociatedCharts.Load = true;
            this.AssociatedAlerts.Load = true;
            this.IsShared.Load = true;
        }
        #endregion

        /// <summary>
        /// TeamQuery is a member of the generated base class; this handler makes a query that loads
        /// IsShared also load its team and both access lists.
        /// </summary>
        private void IsShared_LoadSetTrue()
        {
            this.SupportRepresentativesWithAccess.Load = true;
            this.GroupsWithAccess.Load = true;
            this.TeamQuery.Load = true;
        }
    }
}
