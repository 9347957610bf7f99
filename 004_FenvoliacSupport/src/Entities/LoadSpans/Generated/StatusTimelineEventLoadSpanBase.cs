/*
 * Load plan for a status timeline event: one own flag, CreatedDate, and six nested spans for the
 * linked incident, problem and change and their three status records. Every nested span is built
 * on first read with false and this span, and the copy constructor clones only those the source
 * flags for loading. Merge recurses into a nested span only when the argument flags it, then
 * copies every state. Calling Merge therefore allocates any nested span missing on either side.
 * LoadAllProperties leaves the flags inside the nested spans untouched.
 */
using System;
using Fenvolia;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class StatusTimelineEventLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty createdDate;

        /// <summary>
        /// Six nested span fields, each null until read or cloned. They are independent, so an
        /// event can load its incident while leaving its problem and change unloaded.
        /// </summary>
        private IncidentLoadSpan incident;

        private ProblemLoadSpan problem;

        private ChangeLoadSpan change;

        private IncidentStatusLoadSpan incidentStatus;

        private ProblemStatusLoadSpan problemStatus;

        private ChangeStatusLoadSpan changeStatus;

        /// <summary>
        /// Copies CreatedDate's flag directly and the six nested spans conditionally. Reading each
        /// source getter may allocate an empty nested span on the source.
        /// </summary>
        protected StatusTimelineEventLoadSpanBase(StatusTimelineEventLoadSpanBase loadSpan)
            : this(false,
                   null)
        {

            this.Load = loadSpan.Load;

            this.CreatedDate.Load = loadSpan.CreatedDate.Load;

            // For example, a source with Incident.Load true and Problem.Load false gives a copy
            // whose incident is a clone and whose problem field is null until read.
            if (loadSpan.Incident.Load) {
                incident = new IncidentLoadSpan(loadSpan.Incident);
            }

            if (loadSpan.Problem.Load) {
                problem = new ProblemLoadSpan(loadSpan.Problem);
            }

            if (loadSpan.Change.Load) {
                change = new ChangeLoadSpan(loadSpan.Change);
            }

            if (loadSpan.IncidentStatus.Load) {
                incidentStatus = new IncidentStatusLoadSpan(loadSpan.IncidentStatus);
            }

            if (loadSpan.ProblemStatus.Load) {
                problemStatus = new ProblemStatusLoadSpan(loadSpan.ProblemStatus);
            }

            if (loadSpan.ChangeStatus.Load) {
                changeStatus = new ChangeStatusLoadSpan(loadSpan.ChangeStatus);
            }
        }

        protected StatusTimelineEventLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        public LoadSpanProperty CreatedDate
        {
            get
            {
                if (createdDate == null) {
                    createdDate = new LoadSpanProperty(this);
                }
                return createdDate;
            }
        }

        /// <summary>
        /// Each nested getter passes false and this span to the nested constructor, unlike the copy
        /// constructor's clones, which are built from the source span alone.
        /// </summary>
        public IncidentLoadSpan Incident {
            get {
                if (incident == null) {
                    incident = new IncidentLoadSpan(false, this);
                }
                return incident;
            }
        }

        public ProblemLoadSpan Problem {
            get {
                if (problem == null) {
                    problem = new ProblemLoadSpan(false, this);
                }
                return problem;
            }
        }

        public ChangeLoadSpan Change {
            get {
                if (change == null) {
                    change = new ChangeLoadSpan(false, this);
                }
                return change;
            }
        }

        public IncidentStatusLoadSpan IncidentStatus {
            get {
                if (incidentStatus == null) {
                    incidentStatus = new IncidentStatusLoadSpan(false, this);
                }
                return incidentStatus;
            }
        }

        public ProblemStatusLoadSpan ProblemStatus {
            get {
                if (problemStatus == null) {
                    problemStatus = new ProblemStatusLoadSpan(false, this);
                }
                return problemStatus;
            }
        }

        public ChangeStatusLoadSpan ChangeStatus {
            get {
                if (changeStatus == null) {
                    changeStatus = new ChangeStatusLoadSpan(false, this);
                }
                return changeStatus;
            }
        }

        #region LoadSpanBase

        internal virtual bool LoadProperties
        {
            get
            {
                // True when CreatedDate is flagged or any nested span's own Load is set.
                // Evaluation stops at the first true term, so later nested spans may not be
                // created.
                return (CreatedDate.Load || Incident.Load || Problem.Load || Change.Load || IncidentStatus.Load || ProblemStatus.Load || ChangeStatus.Load);
            }
        }

        #endregion

        internal bool IsBaseDirty
        {
            get
            {
                // Checks only the nested spans' own State values, not the states of the fields
                // inside them.
                return (CreatedDate.State.Equals(LoadSpanState.Dirty) || Incident.State.Equals(LoadSpanState.Dirty) || Problem.State.Equals(LoadSpanState.Dirty) || Change.State.Equals(LoadSpanState.Dirty) || IncidentStatus.State.Equals(LoadSpanState.Dirty) || ProblemStatus.State.Equals(LoadSpanState.Dirty) || ChangeStatus.State.Equals(LoadSpanState.Dirty));
            }
        }


        /// <summary>
        /// Merging works per nested span. One flagged on the argument is merged into this one,
        /// which is created here if needed. One unflagged there is left untouched, whatever its
        /// flags here.
        /// </summary>
        internal virtual void Merge(StatusTimelineEventLoadSpan loadSpan)
        {
            this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;

            if (loadSpan.Incident.Load) {
                Incident.Merge(loadSpan.Incident);
            }

            if (loadSpan.Problem.Load) {
                Problem.Merge(loadSpan.Problem);
            }

            if (loadSpan.Change.Load) {
                Change.Merge(loadSpan.Change);
            }

            if (loadSpan.IncidentStatus.Load) {
                IncidentStatus.Merge(loadSpan.IncidentStatus);
            }

            if (loadSpan.ProblemStatus.Load) {
                ProblemStatus.Merge(loadSpan.ProblemStatus);
            }

            if (loadSpan.ChangeStatus.Load) {
                ChangeStatus.Merge(loadSpan.ChangeStatus);
            }


            // All seven states are then copied from the argument, after every flag and nested
            // merge is done.
            this.CreatedDate.SetState(loadSpan.CreatedDate.State);

            Incident.SetState(loadSpan.Incident.State);

            Problem.SetState(loadSpan.Problem.State);

            Change.SetState(loadSpan.Change.State);

            IncidentStatus.SetState(loadSpan.IncidentStatus.State);

            ProblemStatus.SetState(loadSpan.ProblemStatus.State);

            ChangeStatus.SetState(loadSpan.ChangeStatus.State);
        }


        public override void LoadAllProperties()
        {
            this.CreatedDate.Load = true;

            Incident.Load = true;

            Problem.Load = true;

            Change.Load = true;

            IncidentStatus.Load = true;

            ProblemStatus.Load = true;

            // The six nested span flags are set alone; their inner fields keep their flags.
            ChangeStatus.Load = true;
        }

    }
}
