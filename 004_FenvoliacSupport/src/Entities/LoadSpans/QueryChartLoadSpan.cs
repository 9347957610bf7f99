/*
 * Describes which parts of a query chart to load: two child spans for the groups and support
 * representatives with access, plus an IsShared flag. Each is created lazily on first read, with
 * this span as its instantiating parent. Setting IsShared's Load to true runs a handler that also
 * marks both access lists and TeamChart for loading, so requesting the shared flag pulls in what
 * sharing depends on. Merge, LoadProperties, IsDirty and LoadAllProperties each fold these three
 * members into the base class results.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class QueryChartLoadSpan : Generated.QueryChartLoadSpanBase
    {
        #region Constructors
        public QueryChartLoadSpan() : this(false, null) { }
        public QueryChartLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
        internal QueryChartLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        internal QueryChartLoadSpan(QueryChartLoadSpan loadSpan) : base(loadSpan)
        {
            // IsShared is copied before the access lists, so any child spans its LoadSetTrue
            // handler creates here are replaced below by copies whenever the source loads those
            // lists.
            this.IsShared.Load = loadSpan.IsShared.Load;

            if (loadSpan.GroupsWithAccess.Load)
            {
                this.groupsWithAccess = new GroupLoadSpan(loadSpan.GroupsWithAccess);
            }

            if (loadSpan.SupportRepresentativesWithAccess.Load)
            {
                this.supportRepresentativesWithAccess = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentativesWithAccess);
            }
        }
        #endregion
        private GroupLoadSpan groupsWithAccess;
        private SupportRepresentativeLoadSpan supportRepresentativesWithAccess;
        private LoadSpanProperty isShared;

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

        public SupportRepresentativeLoadSpan SupportRepresentativesWithAccess
        {
            get
            {
                if (supportRepresentativesWithAccess == null)
                    supportRepresentativesWithAccess = new SupportRepresentativeLoadSpan(false, this);

                return supportRepresentativesWithAccess;
            }
        }

        /// <summary>
        /// The handler is subscribed only when the property object is first created, so repeated
        /// reads never add a second subscription.
        /// </summary>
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
            // Reading each getter here creates any child not yet built, so after this check all
            // three members exist.
            get { return base.LoadProperties || this.GroupsWithAccess.Load || this.SupportRepresentativesWithAccess.Load || this.IsShared.Load; }
        }

        public bool IsDirty
        {
            get
            {
                // The OR stops at the first member found with state Dirty, so later members are
                // not read once one matches.
                return base.IsBaseDirty ||
                       this.GroupsWithAccess.State.Equals(LoadSpanState.Dirty) ||
                       this.SupportRepresentativesWithAccess.State.Equals(LoadSpanState.Dirty) ||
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
        internal override void Merge(QueryChartLoadSpan loadSpan)
        {
            base.Merge(loadSpan);

            // Logical OR means a merge can only turn loading on: false merged with true gives
            // true, and a true here is never cleared by the source.
            this.IsShared.Load = this.IsShared.Load || loadSpan.IsShared.Load;

            if (loadSpan.GroupsWithAccess.Load)
            {
                this.GroupsWithAccess.Merge(loadSpan.GroupsWithAccess);
            }

            if (loadSpan.SupportRepresentativesWithAccess.Load)
            {
                this.SupportRepresentativesWithAccess.Merge(loadSpan.SupportRepresentativesWithAccess);
            }

            // State is taken from the source for every member, including children that were not
            // merged above.
            this.GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State);
            this.SupportRepresentativesWithAccess.SetState(loadSpan.SupportRepresentativesWithAccess.State);
            this.IsShared.SetState(loadSpan.IsShared.State);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
            this.GroupsWithAccess.Load =true;
            this.SupportRepresentativesWithAccess.Load = true;
            this.IsShared.Load = true;
        }
        #endregion

        /// <summary>
        /// Handler for IsShared.LoadSetTrue; TeamChart is a member of the generated base class.
        /// </summary>
        private void IsShared_LoadSetTrue()
        {
            this.SupportRepresentativesWithAccess.Load = true;
            this.GroupsWithAccess.Load = true;
            this.TeamChart.Load = true;
        }
    }
}
