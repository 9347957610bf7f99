namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    using System;
    using Fenvolia.cSupport.Entities.LoadSpans;

    /// <summary>
    /// Base class for the ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
    /// </summary>
    /// <remarks>
    /// Is used to define the properties on a table you want to load and those 
    /// you do not want to load.
    /// </remarks>
    public abstract class ServiceLevelAgreementMatrixEmergencyEntryLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Each field stays null until its property is first read. The getter then creates it with
        /// this span as its owner.
        /// </summary>
        private LoadSpanProperty emergencyWarningExpected;
        private LoadSpanProperty emergencyWarningActual;
        private LoadSpanProperty emergencyExpected;
        private LoadSpanProperty emergencyActual;
        private LoadSpanProperty slaMatrixId;
        private LoadSpanProperty pendingDeletion;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceLevelAgreementMatrixEmergencyEntryLoadSpanBase"/> class.
        /// </summary>
        /// <param name="loadSpan">An ServiceLevelAgreementMatrixEmergencyEntryLoadSpan from which to construct
        /// an instance of this class.</param>
        /// <remarks>This constructor copies the loading strategy from the ServiceLevelAgreementMatrixEmergencyEntryLoadSpan passed
        /// and then loads only those specific properties.</remarks>
        protected ServiceLevelAgreementMatrixEmergencyEntryLoadSpanBase(ServiceLevelAgreementMatrixEmergencyEntryLoadSpanBase loadSpan) : this(false, null)
        {
            // Chains to this(false, null) so the base starts without loading everything, then
            // copies each flag from the source. Only the Load values are copied here; no State is
            // read from the source span. A null loadSpan throws NullReferenceException on this
            // line, before any flag is copied.
            Load = loadSpan.Load;
            EmergencyWarningExpected.Load = loadSpan.EmergencyWarningExpected.Load;
            EmergencyWarningActual.Load = loadSpan.EmergencyWarningActual.Load;
            EmergencyExpected.Load = loadSpan.EmergencyExpected.Load;
            EmergencyActual.Load = loadSpan.EmergencyActual.Load;
            SlaMatrixId.Load = loadSpan.SlaMatrixId.Load;
            PendingDeletion.Load = loadSpan.PendingDeletion.Load;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceLevelAgreementMatrixEmergencyEntryLoadSpanBase"/> class.
        /// </summary>
        protected ServiceLevelAgreementMatrixEmergencyEntryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

         /// <summary>
        /// Gets the emergency warning expected property on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </summary>
        /// <remarks>
        /// This LoadSpanProperty is used to specify whether this is a property should be
        /// loaded when the associated entity is loaded.
        /// </remarks>
        /// <value>
        /// A LoadSpanProperty object that represents the emergency warning expected property
        /// on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </value>
        public LoadSpanProperty EmergencyWarningExpected
        {
            get
            {
                // Lazy creation means reading the property always returns the same instance after
                // the first call, so flags set through it persist on this span.
                if (this.emergencyWarningExpected == null)
                {
                    // The new property starts with whatever defaults LoadSpanProperty gives it,
                    // and this span is passed as its owner.
                    this.emergencyWarningExpected = new LoadSpanProperty(this);
                }

                return this.emergencyWarningExpected;
            }
        }

        /// <summary>
        /// Gets the emergency warning actual property on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </summary>
        /// <remarks>
        /// This LoadSpanProperty is used to specify whether this is a property should be
        /// loaded when the associated entity is loaded.
        /// </remarks>
        /// <value>
        /// A LoadSpanProperty object that represents the emergency warning actual property
        /// on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </value>
        public LoadSpanProperty EmergencyWarningActual
        {
            get
            {
                if (this.emergencyWarningActual == null)
                {
                    // Same lazy pattern as EmergencyWarningExpected. The field is created on first
                    // read and owned by this span.
                    this.emergencyWarningActual = new LoadSpanProperty(this);
                }

                return this.emergencyWarningActual;
            }
        }

        /// <summary>
        /// Gets the emergency expected property on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </summary>
        /// <remarks>
        /// This LoadSpanProperty is used to specify whether this is a property should be
        /// loaded when the associated entity is loaded.
        /// </remarks>
        /// <value>
        /// A LoadSpanProperty object that represents the emergency expected property
        /// on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </value>
        public LoadSpanProperty EmergencyExpected
        {
            get
            {
                if (this.emergencyExpected == null)
                {
                    // Same lazy pattern. The field is created on first read and owned by this
                    // span.
                    this.emergencyExpected = new LoadSpanProperty(this);
                }

                return this.emergencyExpected;
            }
        }

        /// <summary>
        /// Gets the emergency actual property on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </summary>
        /// <remarks>
        /// This LoadSpanProperty is used to specify whether this is a property should be
        /// loaded when the associated entity is loaded.
        /// </remarks>
        /// <value>
        /// A LoadSpanProperty object that represents the emergency actual property
        /// on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </value>
        public LoadSpanProperty EmergencyActual
        {
            get
            {
                if (this.emergencyActual == null)
                {
                    // Same lazy pattern. The field is created on first read and owned by this
                    // span.
                    this.emergencyActual = new LoadSpanProperty(this);
                }

                return this.emergencyActual;
            }
        }

        /// <summary>
        /// Gets the sla matrix id property on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </summary>
        /// <remarks>
        /// This LoadSpanProperty is used to specify whether this is a property should be
        /// loaded when the associated entity is loaded.
        /// </remarks>
        /// <value>
        /// A LoadSpanProperty object that represents the sla matrix id property
        /// on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </value>
        public LoadSpanProperty SlaMatrixId
        {
            get
            {
                if (this.slaMatrixId == null)
                {
                    // Same lazy pattern. The field is created on first read and owned by this
                    // span.
                    this.slaMatrixId = new LoadSpanProperty(this);
                }

                return this.slaMatrixId;
            }
        }

        /// <summary>
        /// Gets the pending deletion property on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </summary>
        /// <remarks>
        /// This LoadSpanProperty is used to specify whether this is a property should be
        /// loaded when the associated entity is loaded.
        /// </remarks>
        /// <value>
        /// A LoadSpanProperty object that represents the pending deletion property
        /// on a ServiceLevelAgreementMatrixEmergencyEntryLoadSpan.
        /// </value>
        public LoadSpanProperty PendingDeletion
        {
            get
            {
                if (this.pendingDeletion == null)
                {
                    // Same lazy pattern. The field is created on first read and owned by this
                    // span.
                    this.pendingDeletion = new LoadSpanProperty(this);
                }

                return this.pendingDeletion;
            }
        }

        /// <summary>
        /// Gets a value indicating if the ServiceLevelAgreementMatrixEmergencyEntryLoadSpan contains properties
        /// that should be loaded when loading a ServiceLevelAgreementMatrixEmergencyEntry table.
        /// </summary>
        /// <remarks>
        /// This property is used to determine whether the ServiceLevelAgreementMatrixEmergencyEntry object should be
        /// reloaded with a different load span or if the load span instantiated for the
        /// ServiceLevelAgreementMatrixEmergencyEntry object provides enough information to warrent loading.
        /// </remarks>
        /// <value>Returns true if there are properties that need to be loaded,
        /// otherwise it returns false.</value>
        internal virtual bool LoadProperties
        {
            get
            {
                // Short-circuit OR: this returns true at the first field set to load and false
                // only when all six are false. The property is virtual, so a derived span can
                // widen the check.
                return this.EmergencyWarningExpected.Load || this.EmergencyWarningActual.Load || this.EmergencyExpected.Load || this.EmergencyActual.Load || this.SlaMatrixId.Load || this.PendingDeletion.Load;
            }
        }

        /// <summary>
        /// Gets a value indicating whether any property on the ServiceLevelAgreementMatrixEmergencyEntryLoadSpan instance has a State of Dirty.
        /// </summary>
        /// <value>
        /// A value indicating whether any property on the ServiceLevelAgreementMatrixEmergencyEntryLoadSpan instance has a State of Dirty.
        /// </value>
        internal bool IsBaseDirty
        {
            get
            {
                // True when at least one of the six fields is Dirty. Evaluation stops at the first
                // Dirty field.
                return this.EmergencyWarningExpected.State.Equals(LoadSpanState.Dirty) || this.EmergencyWarningActual.State.Equals(LoadSpanState.Dirty) || this.EmergencyExpected.State.Equals(LoadSpanState.Dirty) || this.EmergencyActual.State.Equals(LoadSpanState.Dirty) || this.SlaMatrixId.State.Equals(LoadSpanState.Dirty) || this.PendingDeletion.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Merges the load span passed in with the current load span.
        /// </summary>
        /// <param name="loadSpan">A ServiceLevelAgreementMatrixEmergencyEntryLoadSpan to merge with the current
        /// ServiceLevelAgreementMatrixEmergencyEntryLoadSpan instance.</param>
        internal virtual void Merge(ServiceLevelAgreementMatrixEmergencyEntryLoadSpan loadSpan)
        {
            // Merging is a union of the two choices: a field is loaded if either span loads it.
            // For example, false merged with true gives true, and true merged with false stays
            // true. Merge never clears a flag. A null loadSpan throws NullReferenceException here,
            // before anything changes.
            this.EmergencyWarningExpected.Load = this.EmergencyWarningExpected.Load || loadSpan.EmergencyWarningExpected.Load;
            this.EmergencyWarningActual.Load = this.EmergencyWarningActual.Load || loadSpan.EmergencyWarningActual.Load;
            this.EmergencyExpected.Load = this.EmergencyExpected.Load || loadSpan.EmergencyExpected.Load;
            this.EmergencyActual.Load = this.EmergencyActual.Load || loadSpan.EmergencyActual.Load;
            this.SlaMatrixId.Load = this.SlaMatrixId.Load || loadSpan.SlaMatrixId.Load;
            this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
            // States are set after all the Load flags are assigned, so the merged span ends with
            // the passed span's state for each field, whatever assigning Load did to it. The
            // passed span's state replaces this span's state, so a Dirty mark here can be
            // overwritten by the passed span's state.
            this.EmergencyWarningExpected.SetState(loadSpan.EmergencyWarningExpected.State);
            this.EmergencyWarningActual.SetState(loadSpan.EmergencyWarningActual.State);
            this.EmergencyExpected.SetState(loadSpan.EmergencyExpected.State);
            this.EmergencyActual.SetState(loadSpan.EmergencyActual.State);
            this.SlaMatrixId.SetState(loadSpan.SlaMatrixId.State);
            this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
        }

        /// <summary>
        /// Forces all the properties to be laoded.
        /// </summary>
        public override void LoadAllProperties()
        {
            // Sets only the six field flags. The span's own Load, which the copy constructor
            // copies, is not changed here.
            this.EmergencyWarningExpected.Load = true;
            this.EmergencyWarningActual.Load = true;
            this.EmergencyExpected.Load = true;
            this.EmergencyActual.Load = true;
            this.SlaMatrixId.Load = true;
            this.PendingDeletion.Load = true;
        }
    }
}
