using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated {
     /// <summary>
     /// Base for job function records. Each field is filled from the database through
     /// JobFunctionService on first read, and its load state is tracked in the load span.
     /// </summary>
     public abstract class JobFunctionBase : EntityBase {
        /// <summary>
        ///    JobFunctionBase constructor.
        /// </summary>

        public JobFunctionBase() : this(0) {}

          /// <summary>
          ///   Initializes a new instance of the JobFunctionBase class.  The 
          ///   driving field property (Id) is needed in order to perform any 
          ///   database interactions.
          /// </summary>
          /// <param name = "identifier">The unique identifier of the entity.</param>
        public JobFunctionBase(int identifier) : this(identifier, null) {}

          /// <summary>
          ///   Initializes a new instance of the JobFunctionBase class with 
          ///   the specified load span.  The driving field property (Id) is 
          ///   needed in order to perform any database interactions.
          /// </summary>
          /// <param name = "identifier">The unique identifier of the entity.</param>
          /// <param name = "jobFunctionLoadSpan">The load span.</param>
        public JobFunctionBase(int identifier, JobFunctionLoadSpan jobFunctionLoadSpan) : base (identifier) {
            // A supplied span is used to build a new one rather than being stored directly.
            if (jobFunctionLoadSpan == null) { 
                loadSpan = new JobFunctionLoadSpan(false);
            } else {
                loadSpan = new JobFunctionLoadSpan(jobFunctionLoadSpan);
            }           

              
        }

        #region Load Span
        private JobFunctionLoadSpan loadSpan;

          /// <summary>
          /// The load span for this instance.
          /// </summary>
          /// <remarks>
          /// This property should only
          /// be used by internal framework applications.
          /// </remarks>
        public JobFunctionLoadSpan LoadSpan {
            get {
                if (loadSpan == null) {
                    loadSpan = new JobFunctionLoadSpan(false);
                }
                return loadSpan;
            }
        }
        #endregion


        #region Private Fields
        protected string name = string.Empty;
        protected bool pendingDeletion;
        #endregion

        #region Public Properties
        
          /// <summary>
          /// Name.
          /// </summary>
        public virtual string Name {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.Name.State == LoadSpanState.NoLoad)) {
                    // LoadSpan was read in the condition above, so the backing field is already
                    // set when it is used below. The lazy load is logged only the first time a
                    // field is requested.
                    if (!LoadSpan.Name.Load) {
                        LogLazyLoad();
                        loadSpan.Name.Load = true;
                    }
                    // The cast requires the concrete instance to be a JobFunction; any other
                    // subclass throws InvalidCastException here.
                    JobFunctionService.Fill((JobFunction) this);
                }
                return this.name;
            }
    
            set {
                VerifyIsEditable();
                // Null becomes empty and whitespace is trimmed, so "  Agent " is stored as
                // "Agent".
                string c = value == null ? string.Empty : value.Trim();
                // Values set while loading come from the database, so they count as loaded, not
                // changed.
                if (IsLoading) {
                    LoadSpan.Name.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.Name.State == LoadSpanState.NoLoad || name != c) {
                    LoadSpan.Name.SetState(LoadSpanState.Dirty);
                }
                this.name = c;
			}
		}

          /// <summary>
          /// PendingDeletion.
          /// </summary>
        public virtual bool PendingDeletion {
            get {
                if (!IsLoading && !IsNew && (LoadSpan.PendingDeletion.State == LoadSpanState.NoLoad)) {
                    if (!LoadSpan.PendingDeletion.Load) {
                        LogLazyLoad();
                        loadSpan.PendingDeletion.Load = true;
                    }
                    JobFunctionService.Fill((JobFunction) this);
                }
                return this.pendingDeletion;
            }
    
            set {
                VerifyIsEditable();
                bool c = value;
                if (IsLoading) {
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
                } else if (LoadSpan.PendingDeletion.State == LoadSpanState.NoLoad || pendingDeletion != c) {
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
                }
                this.pendingDeletion = c;
			}
		}
        #endregion
        
        #region Internal Methods

        ///<summary>
        ///   Sets the load span used for instances loaded from the database.
        /// </summary>
        /// <param name="loadSpan">The load span.</param>
        internal void SetLoadSpan(JobFunctionLoadSpan loadSpan) {
            if (loadSpan == null) {
                throw new ArgumentNullException( "loadSpan" );
            }
            this.loadSpan = loadSpan;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// There are no linked records to cascade to, so this only defers to the base.
        /// </summary>
        internal override void SetReadOnly() {

            base.SetReadOnly();
        }
        #endregion
    }
}
