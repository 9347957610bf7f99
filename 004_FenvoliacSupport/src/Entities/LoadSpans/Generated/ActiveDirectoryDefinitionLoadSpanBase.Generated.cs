/*
 * Generated load span for an Active Directory definition, holding a load flag and a dirty state
 * for each persisted property. Each property object is created lazily and given this span. The
 * copy constructor and Merge combine flags from another span. LoadProperties reports whether any
 * property is requested, and IsBaseDirty reports whether any property holds unsaved changes.
 * LoadAllProperties sets every flag, and the LoadSpanBase constructor calls it when asked to load
 * everything.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ActiveDirectoryDefinitionLoadSpanBase : LoadSpanBase
    {
        #region Member Variables

        /// <summary>
        /// Backing fields for the lazily created property flags; each stays null until its getter
        /// runs.
        /// </summary>
        private LoadSpanProperty label;
        private LoadSpanProperty searchRoot;
        private LoadSpanProperty searchFilter;
        private LoadSpanProperty user;
        private LoadSpanProperty password;
        private LoadSpanProperty eudEnabled;
        private LoadSpanProperty active;
        private LoadSpanProperty agentThreshold;
        private LoadSpanProperty dateTimeLastSync;
        private LoadSpanProperty overrideSchedule;
        private LoadSpanProperty pendingDeletion;
        private LoadSpanProperty synchronizeGroups;

        #endregion

        #region Constructors

        /// <summary>
        /// Protected constructor for object initialization.
        /// </summary>
        protected ActiveDirectoryDefinitionLoadSpanBase(ActiveDirectoryDefinitionLoadSpanBase loadSpan) : this(false, null)
        {
            // Chains to this(false, null), so the copy has no parent span and starts with nothing
            // requested. The span's own Load and each property's Load flag are then copied from
            // the source; states are not copied.
            this.Load = loadSpan.Load;
            // Reading the source's property getters creates those property objects on the source
            // if they did not exist yet.
            this.Label.Load = loadSpan.Label.Load;
            this.SearchRoot.Load = loadSpan.SearchRoot.Load;
            this.SearchFilter.Load = loadSpan.SearchFilter.Load;
            this.User.Load = loadSpan.User.Load;
            this.Password.Load = loadSpan.Password.Load;
            this.EudEnabled.Load = loadSpan.EudEnabled.Load;
            this.Active.Load = loadSpan.Active.Load;
            this.AgentThreshold.Load = loadSpan.AgentThreshold.Load;
            this.DateTimeLastSync.Load = loadSpan.DateTimeLastSync.Load;
            this.OverrideSchedule.Load = loadSpan.OverrideSchedule.Load;
            this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
            this.SynchronizeGroups.Load = loadSpan.SynchronizeGroups.Load;
        }

        /// <summary>
        /// Protected constructor for object initialization.
        /// </summary>
        protected ActiveDirectoryDefinitionLoadSpanBase(
              Boolean loadAllProperties
            , LoadSpanBase instantiatingLoadSpan
            ) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        #endregion

        #region Load Span Properties
        
        public LoadSpanProperty Label
        {
            get
            {
                if (this.label == null)
                {
                    // Each getter passes this span to the new LoadSpanProperty, and the same lazy
                    // pattern repeats for every property below.
                    this.label = new LoadSpanProperty(this);
                }
                return this.label;
            }
        }

        public LoadSpanProperty SearchRoot
        {
            get
            {
                if (this.searchRoot == null)
                {
                    this.searchRoot = new LoadSpanProperty(this);
                }
                return this.searchRoot;
            }
        }

        public LoadSpanProperty SearchFilter
        {
            get
            {
                if (this.searchFilter == null)
                {
                    this.searchFilter = new LoadSpanProperty(this);
                }
                return this.searchFilter;
            }
        }

        public LoadSpanProperty User
        {
            get
            {
                if (this.user == null)
                {
                    this.user = new LoadSpanProperty(this);
                }
                return this.user;
            }
        }

        public LoadSpanProperty Password
        {
            get
            {
                if (this.password == null)
                {
                    this.password = new LoadSpanProperty(this);
                }
                return this.password;
            }
        }

        public LoadSpanProperty EudEnabled
        {
            get
            {
                if (this.eudEnabled == null)
                {
                    this.eudEnabled = new LoadSpanProperty(this);
                }
                return this.eudEnabled;
            }
        }

        public LoadSpanProperty Active
        {
            get
            {
                if (this.active == null)
                {
                    this.active = new LoadSpanProperty(this);
                }
                return this.active;
            }
        }

        public LoadSpanProperty AgentThreshold
        {
            get
            {
                if (this.agentThreshold == null)
                {
                    this.agentThreshold = new LoadSpanProperty(this);
                }
                return this.agentThreshold;
            }
        }

        public LoadSpanProperty DateTimeLastSync
        {
            get
            {
                if (this.dateTimeLastSync == null)
                {
                    this.dateTimeLastSync = new LoadSpanProperty(this);
                }
                return this.dateTimeLastSync;
            }
        }

        public LoadSpanProperty OverrideSchedule
        {
            get
            {
                if (this.overrideSchedule == null)
                {
                    this.overrideSchedule = new LoadSpanProperty(this);
                }
                return this.overrideSchedule;
            }
        }

        public LoadSpanProperty PendingDeletion
        {
            get
            {
                if (this.pendingDeletion == null)
                {
                    this.pendingDeletion = new LoadSpanProperty(this);
                }
                return this.pendingDeletion;
            }
        }

        public LoadSpanProperty SynchronizeGroups
        {
            get
            {
                if (this.synchronizeGroups == null)
                {
                    this.synchronizeGroups = new LoadSpanProperty(this);
                }
                return this.synchronizeGroups;
            }
        }

        #endregion

        #region Internal Load Span Properties

        /// <summary>
        /// Virtual so the derived span can override it; the derived override returns this result
        /// unchanged.
        /// </summary>
        internal virtual Boolean LoadProperties
        {
            get
            {
                // True when at least one property is requested; the span's own Load flag is not
                // part of the result. Evaluation stops at the first true flag, and reading a flag
                // creates its property object if needed.
                return
                      this.Label.Load
                    || this.SearchRoot.Load
                    || this.SearchFilter.Load
                    || this.User.Load
                    || this.Password.Load
                    || this.EudEnabled.Load
                    || this.Active.Load
                    || this.AgentThreshold.Load
                    || this.DateTimeLastSync.Load
                    || this.OverrideSchedule.Load
                    || this.PendingDeletion.Load
                    || this.SynchronizeGroups.Load;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Internal, so the derived span reaches it through base.
        /// </summary>
        internal Boolean IsBaseDirty
        {
            get
            {
                // Compares each property's state to Dirty; Loaded and NotDirty both count as
                // clean.
                return
                    this.Label.State.Equals(LoadSpanState.Dirty) ||
                    this.SearchRoot.State.Equals(LoadSpanState.Dirty) ||
                    this.SearchFilter.State.Equals(LoadSpanState.Dirty) ||
                    this.User.State.Equals(LoadSpanState.Dirty) ||
                    this.Password.State.Equals(LoadSpanState.Dirty) ||
                    this.EudEnabled.State.Equals(LoadSpanState.Dirty) ||
                    this.Active.State.Equals(LoadSpanState.Dirty) ||
                    this.AgentThreshold.State.Equals(LoadSpanState.Dirty) ||
                    this.DateTimeLastSync.State.Equals(LoadSpanState.Dirty) ||
                    this.OverrideSchedule.State.Equals(LoadSpanState.Dirty) ||
                    this.PendingDeletion.State.Equals(LoadSpanState.Dirty) ||
                    this.SynchronizeGroups.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Combines another span into this one: load flags are ORed so that nothing requested on
        /// either side is lost, and then states are copied from the source.
        /// </summary>
        internal virtual void Merge(ActiveDirectoryDefinitionLoadSpan loadSpan)
        {
            // A flag that is already true here stays true; for example, Label false here and true
            // in the source becomes true.
            this.Label.Load = this.Label.Load || loadSpan.Label.Load;
            this.SearchRoot.Load = this.SearchRoot.Load || loadSpan.SearchRoot.Load;
            this.SearchFilter.Load = this.SearchFilter.Load || loadSpan.SearchFilter.Load;
            this.User.Load = this.User.Load || loadSpan.User.Load;
            this.Password.Load = this.Password.Load || loadSpan.Password.Load;
            this.EudEnabled.Load = this.EudEnabled.Load || loadSpan.EudEnabled.Load;
            this.Active.Load = this.Active.Load || loadSpan.Active.Load;
            this.AgentThreshold.Load = this.AgentThreshold.Load || loadSpan.AgentThreshold.Load;
            this.DateTimeLastSync.Load = this.DateTimeLastSync.Load || loadSpan.DateTimeLastSync.Load;
            this.OverrideSchedule.Load = this.OverrideSchedule.Load || loadSpan.OverrideSchedule.Load;
            this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
            this.SynchronizeGroups.Load = this.SynchronizeGroups.Load || loadSpan.SynchronizeGroups.Load;				

            // States are overwritten rather than combined, so a property that is Dirty here
            // becomes NotDirty if the source's property is NotDirty. SetState also forces Load to
            // true for any state other than NotDirty, after the OR above.
            this.Label.SetState(loadSpan.Label.State);
            this.SearchRoot.SetState(loadSpan.SearchRoot.State);
            this.SearchFilter.SetState(loadSpan.SearchFilter.State);
            this.User.SetState(loadSpan.User.State);
            this.Password.SetState(loadSpan.Password.State);
            this.EudEnabled.SetState(loadSpan.EudEnabled.State);
            this.Active.SetState(loadSpan.Active.State);
            this.AgentThreshold.SetState(loadSpan.AgentThreshold.State);
            this.DateTimeLastSync.SetState(loadSpan.DateTimeLastSync.State);
            this.OverrideSchedule.SetState(loadSpan.OverrideSchedule.State);
            this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
            this.SynchronizeGroups.SetState(loadSpan.SynchronizeGroups.State);				
        }

        #endregion

        #region Overrides / Overrides

        /// <summary>
        /// Convenience method to load all of the properties for this entity
        /// </summary>
        public override void LoadAllProperties()
        {
            // Only the twelve generated flags are set here. The derived span adds nothing for
            // DecryptedPassword in its override, so that flag keeps its value.
            this.Label.Load = true;
            this.SearchRoot.Load = true;
            this.SearchFilter.Load = true;
            this.User.Load = true;
            this.Password.Load = true;
            this.EudEnabled.Load = true;
            this.Active.Load = true;
            this.AgentThreshold.Load = true;
            this.DateTimeLastSync.Load = true;
            this.OverrideSchedule.Load = true;
            this.PendingDeletion.Load = true;
            this.SynchronizeGroups.Load = true;
        }

        #endregion
    }
}
