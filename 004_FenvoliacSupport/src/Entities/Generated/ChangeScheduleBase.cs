/*
 * Base of the change schedule entity. It holds the schedule's dates, intervals, counters, type
 * settings and three related entities (one Change and two ChangeStatus objects), and tracks each
 * of them in a ChangeScheduleLoadSpan. On a persisted entity, a getter whose span entry is
 * Unloaded calls ChangeScheduleService.Fill before returning the backing field. Setters check
 * editability, then mark the entry Loaded while IsLoading is set, or Dirty when the value is new
 * or was never loaded. Related entities share span nodes with this entity's span, are never
 * returned as null, and are forced read-only.
 */
using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Represents the base of the ChangeSchedule Entity.
    /// </summary>
    public abstract class ChangeScheduleBase 
        : EntityBase
    {	
        #region Fields
                /// <summary>
                /// The dates start at DateTime.MinValue and both enums at their Null member, which
                /// is what a new schedule reports until a setter runs.
                /// </summary>
                protected DateTime startDate = DateTime.MinValue;
        protected DateTime endDate = DateTime.MinValue;
        protected DateTime lastOccurrenceDate = DateTime.MinValue;
        protected ScheduleType scheduleType = ScheduleType.Null;
        protected RecurrenceType recurrenceType = RecurrenceType.Null;
		/// <summary>
		/// Numeric fields default to 0. ChangeSchedule treats an endAfterOcc of 0 or less as ending
		/// by date, and shows the two intervals divided by 60.0 as hours.
		/// </summary>
		protected int warningInterval;
		protected int generationInterval;
		protected int endAfterOcc;
		protected int occurrenceCount;
		protected int scheduleData1;
		protected int scheduleData2;
		protected int scheduleData3;
		protected bool scheduleCompleted;
		/// <summary>
		/// These may hold null, but their getters replace null with a placeholder, so callers meet
		/// null only through the fields themselves.
		/// </summary>
		protected Change baseChange;
		protected ChangeStatus startStatus;
		protected ChangeStatus closeStatus;
        /// <summary>
        /// Private, so after construction it changes only through SetLoadSpan, which refuses null,
        /// or through the null check in LoadSpan.
        /// </summary>
        private ChangeScheduleLoadSpan loadSpan;
        #endregion Fields

        #region Constructors

        public ChangeScheduleBase()
            : this(0) { }

        public ChangeScheduleBase(int identifier)
            : this(identifier, null) { }

        /// <summary>
        /// Both shorter constructors end here, with a null span unless the caller passes one.
        /// </summary>
        public ChangeScheduleBase(int identifier, ChangeScheduleLoadSpan changeScheduleLoadSpan)
            : base(identifier)
        {
            // A null span becomes a fresh one built with false. A given span is passed to the
            // ChangeScheduleLoadSpan constructor and the newly constructed instance is stored, so
            // the caller's object is not the one this entity holds.
            if (changeScheduleLoadSpan == null)
                loadSpan = new ChangeScheduleLoadSpan(false);
            else
                loadSpan = new ChangeScheduleLoadSpan(changeScheduleLoadSpan);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns the load span.
        /// </summary>
        public ChangeScheduleLoadSpan LoadSpan
        {
            get
            {
                // Creates a default span if the field is null, so every property below can
                // dereference LoadSpan without a check.
                if (loadSpan == null)
                    loadSpan = new ChangeScheduleLoadSpan(false);

                return loadSpan;
            }
        }

        /// <summary>
        /// Gets or sets the StartDate.
        /// </summary>
        [Auditable("Start Date", true, true, true, false, 3)]
        public virtual DateTime StartDate
        {
            // This lazy getter pattern is repeated by every property below. Nothing is fetched
            // while IsLoading is set or for a new entity, and only an Unloaded entry triggers a
            // fetch, so Loaded and Dirty values come straight from the field.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.StartDate.State == LoadSpanState.Unloaded)
                {
                    // The Load flag records that this field was requested. LogLazyLoad is skipped
                    // once the flag is true, but Fill still runs on every read that finds the
                    // entry Unloaded.
                    if (!LoadSpan.StartDate.Load)
                    {
                        LogLazyLoad();
                        // The lowercase field is non-null here because the LoadSpan getter in the
                        // condition above creates it if missing.
                        loadSpan.StartDate.Load = true;
                    }
                    // The cast throws InvalidCastException if this instance is not a
                    // ChangeSchedule. If the entry is still Unloaded after this call, the next
                    // read calls Fill again.
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.startDate;
            }
            
            // This setter pattern is repeated by every scalar property below.
            set
            {
                // Runs before the span or the field is touched, so if it throws, neither changes.
                this.VerifyIsEditable();
                DateTime newStartDate = value;

                // There are three outcomes. During loading the entry becomes Loaded. Otherwise it
                // becomes Dirty when it was Unloaded or the value differs. An equal value on a
                // Loaded or Dirty entry keeps its state, so reassigning a loaded StartDate with
                // the same date stays Loaded while a different date makes it Dirty.
                if (IsLoading)
                    LoadSpan.StartDate.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.StartDate.State == LoadSpanState.Unloaded || this.startDate != newStartDate)
                    LoadSpan.StartDate.SetState(LoadSpanState.Dirty);

                // The field is written in every case, after the state update.
                this.startDate = newStartDate;
            }
        }

        /// <summary>
        /// Gets or sets the WarningInterval.
        /// </summary>
        public virtual int WarningInterval
        {
            // ChangeSchedule.WarningIntervalDisplay divides this value by 60.0, so 90 shows as 1.5
            // hour(s).
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.WarningInterval.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.WarningInterval.Load)
                    {
                        LogLazyLoad();
                        loadSpan.WarningInterval.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.warningInterval;
            }
            
            set
            {
                this.VerifyIsEditable();
                int newWarningInterval = value;

                // Example: a loaded 120 set again to 120 stays Loaded. Set to 90, it becomes
                // Dirty, and it stays Dirty even if 120 is set back, since nothing here returns an
                // entry to Loaded outside loading.
                if (IsLoading)
                    LoadSpan.WarningInterval.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.WarningInterval.State == LoadSpanState.Unloaded || this.warningInterval != newWarningInterval)
                    LoadSpan.WarningInterval.SetState(LoadSpanState.Dirty);

                this.warningInterval = newWarningInterval;
            }
        }

        /// <summary>
        /// Gets or sets the GenerationInterval.
        /// </summary>
        public virtual int GenerationInterval
        {
            // ChangeSchedule shows this as GenerationInterval / 60.0 hours, so 30 displays as 0.5
            // hour(s).
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.GenerationInterval.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.GenerationInterval.Load)
                    {
                        LogLazyLoad();
                        loadSpan.GenerationInterval.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.generationInterval;
            }
            
            set
            {
                this.VerifyIsEditable();
                int newGenerationInterval = value;

                if (IsLoading)
                    LoadSpan.GenerationInterval.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.GenerationInterval.State == LoadSpanState.Unloaded || this.generationInterval != newGenerationInterval)
                    LoadSpan.GenerationInterval.SetState(LoadSpanState.Dirty);

                this.generationInterval = newGenerationInterval;
            }
        }

        /// <summary>
        /// Gets or sets the EndAfterOcc.
        /// </summary>
        public virtual int EndAfterOcc
        {
            // ChangeSchedule reads this to pick the end display for a recurring schedule: 3 gives
            // "3 occurrence(s)", while 0 or a negative value selects EndDate instead.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.EndAfterOcc.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.EndAfterOcc.Load)
                    {
                        LogLazyLoad();
                        loadSpan.EndAfterOcc.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.endAfterOcc;
            }
            
            set
            {
                this.VerifyIsEditable();
                int newEndAfterOcc = value;

                if (IsLoading)
                    LoadSpan.EndAfterOcc.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.EndAfterOcc.State == LoadSpanState.Unloaded || this.endAfterOcc != newEndAfterOcc)
                    LoadSpan.EndAfterOcc.SetState(LoadSpanState.Dirty);

                this.endAfterOcc = newEndAfterOcc;
            }
        }

        /// <summary>
        /// Gets or sets the EndDate.
        /// </summary>
        public virtual DateTime EndDate
        {
            // ChangeSchedule shows this only when EndAfterOcc is 0 or less. A new schedule that
            // never set it holds DateTime.MinValue.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.EndDate.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.EndDate.Load)
                    {
                        LogLazyLoad();
                        loadSpan.EndDate.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.endDate;
            }
            
            set
            {
                this.VerifyIsEditable();
                DateTime newEndDate = value;

                if (IsLoading)
                    LoadSpan.EndDate.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.EndDate.State == LoadSpanState.Unloaded || this.endDate != newEndDate)
                    LoadSpan.EndDate.SetState(LoadSpanState.Dirty);

                this.endDate = newEndDate;
            }
        }

        /// <summary>
        /// Gets or sets the OccurrenceCount.
        /// </summary>
        public virtual int OccurrenceCount
        {
            // Like every getter here, it passes the whole entity to Fill, not the name of the
            // field being read.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.OccurrenceCount.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.OccurrenceCount.Load)
                    {
                        LogLazyLoad();
                        loadSpan.OccurrenceCount.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.occurrenceCount;
            }
            
            set
            {
                this.VerifyIsEditable();
                int newOccurrenceCount = value;

                if (IsLoading)
                    LoadSpan.OccurrenceCount.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.OccurrenceCount.State == LoadSpanState.Unloaded || this.occurrenceCount != newOccurrenceCount)
                    LoadSpan.OccurrenceCount.SetState(LoadSpanState.Dirty);

                this.occurrenceCount = newOccurrenceCount;
            }
        }

        /// <summary>
        /// Gets or sets the ScheduleData1.
        /// </summary>
        public virtual int ScheduleData1
        {
            // ScheduleData1 to ScheduleData3 follow the same lazy-get and dirty-set pattern, and
            // nothing in this class interprets their values.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ScheduleData1.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.ScheduleData1.Load)
                    {
                        LogLazyLoad();
                        loadSpan.ScheduleData1.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.scheduleData1;
            }
            
            set
            {
                this.VerifyIsEditable();
                int newScheduleData1 = value;

                if (IsLoading)
                    LoadSpan.ScheduleData1.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.ScheduleData1.State == LoadSpanState.Unloaded || this.scheduleData1 != newScheduleData1)
                    LoadSpan.ScheduleData1.SetState(LoadSpanState.Dirty);

                this.scheduleData1 = newScheduleData1;
            }
        }

        /// <summary>
        /// Gets or sets the ScheduleData2.
        /// </summary>
        public virtual int ScheduleData2
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ScheduleData2.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.ScheduleData2.Load)
                    {
                        LogLazyLoad();
                        loadSpan.ScheduleData2.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.scheduleData2;
            }
            
            set
            {
                this.VerifyIsEditable();
                int newScheduleData2 = value;

                if (IsLoading)
                    LoadSpan.ScheduleData2.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.ScheduleData2.State == LoadSpanState.Unloaded || this.scheduleData2 != newScheduleData2)
                    LoadSpan.ScheduleData2.SetState(LoadSpanState.Dirty);

                this.scheduleData2 = newScheduleData2;
            }
        }

        /// <summary>
        /// Gets or sets the ScheduleData3.
        /// </summary>
        public virtual int ScheduleData3
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ScheduleData3.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.ScheduleData3.Load)
                    {
                        LogLazyLoad();
                        loadSpan.ScheduleData3.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.scheduleData3;
            }
            
            set
            {
                this.VerifyIsEditable();
                int newScheduleData3 = value;

                if (IsLoading)
                    LoadSpan.ScheduleData3.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.ScheduleData3.State == LoadSpanState.Unloaded || this.scheduleData3 != newScheduleData3)
                    LoadSpan.ScheduleData3.SetState(LoadSpanState.Dirty);

                this.scheduleData3 = newScheduleData3;
            }
        }

        /// <summary>
        /// Gets or sets the ScheduleCompleted.
        /// </summary>
        public virtual bool ScheduleCompleted
        {
            // Boolean form of the same pattern; a new entity starts at false.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ScheduleCompleted.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.ScheduleCompleted.Load)
                    {
                        LogLazyLoad();
                        loadSpan.ScheduleCompleted.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.scheduleCompleted;
            }
            
            set
            {
                this.VerifyIsEditable();
                bool newScheduleCompleted = value;

                if (IsLoading)
                    LoadSpan.ScheduleCompleted.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.ScheduleCompleted.State == LoadSpanState.Unloaded || this.scheduleCompleted != newScheduleCompleted)
                    LoadSpan.ScheduleCompleted.SetState(LoadSpanState.Dirty);

                this.scheduleCompleted = newScheduleCompleted;
            }
        }

        /// <summary>
        /// Gets or sets the LastOccurrenceDate.
        /// </summary>
        public virtual DateTime LastOccurrenceDate
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.LastOccurrenceDate.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.LastOccurrenceDate.Load)
                    {
                        LogLazyLoad();
                        loadSpan.LastOccurrenceDate.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.lastOccurrenceDate;
            }
            
            set
            {
                this.VerifyIsEditable();
                DateTime newLastOccurrenceDate = value;

                if (IsLoading)
                    LoadSpan.LastOccurrenceDate.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.LastOccurrenceDate.State == LoadSpanState.Unloaded || this.lastOccurrenceDate != newLastOccurrenceDate)
                    LoadSpan.LastOccurrenceDate.SetState(LoadSpanState.Dirty);

                this.lastOccurrenceDate = newLastOccurrenceDate;
            }
        }

        /// <summary>
        /// Gets or sets the ScheduleType.
        /// </summary>
        [Auditable("Schedule Type", true, false, 1)]
        public virtual ScheduleType ScheduleType
        {
            // ChangeSchedule's display properties read this first and return empty strings unless
            // it is Recurring, so any display read can trigger this lazy load.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.ScheduleType.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.ScheduleType.Load)
                    {
                        LogLazyLoad();
                        loadSpan.ScheduleType.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.scheduleType;
            }
            
            set
            {
                this.VerifyIsEditable();
                ScheduleType newScheduleType = value;

                if (IsLoading)
                    LoadSpan.ScheduleType.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.ScheduleType.State == LoadSpanState.Unloaded || this.scheduleType != newScheduleType)
                    LoadSpan.ScheduleType.SetState(LoadSpanState.Dirty);

                this.scheduleType = newScheduleType;
            }
        }

        /// <summary>
        /// Gets or sets the RecurrenceType.
        /// </summary>
        public virtual RecurrenceType RecurrenceType
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.RecurrenceType.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.RecurrenceType.Load)
                    {
                        LogLazyLoad();
                        loadSpan.RecurrenceType.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }
                return this.recurrenceType;
            }
            
            set
            {
                this.VerifyIsEditable();
                RecurrenceType newRecurrenceType = value;

                if (IsLoading)
                    LoadSpan.RecurrenceType.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.RecurrenceType.State == LoadSpanState.Unloaded || this.recurrenceType != newRecurrenceType)
                    LoadSpan.RecurrenceType.SetState(LoadSpanState.Dirty);

                this.recurrenceType = newRecurrenceType;
            }
        }

        /// <summary>
        /// Represents the relationship of this ChangeSchedule.BaseChange to a Change.
        /// </summary>
        public virtual Change BaseChange
        {
            // This related-entity getter is shared in form by StartStatus and CloseStatus. It runs
            // the same lazy fill as the scalar fields, then builds a placeholder if the field is
            // still null.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.BaseChange.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.BaseChange.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.BaseChange.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }

                // The object cast makes this a pure reference check, bypassing any == operator
                // defined on Change.
                if ((object)baseChange == null)
                {
                    // The placeholder is stored in the field, so later reads return the same
                    // read-only instance rather than a new one each time.
                    baseChange = new Change();
                    // Merging before the swap folds whatever the new Change's own span held into
                    // this entity's BaseChange node. The node then replaces the child's span, so
                    // both entities share one span object.
                    LoadSpan.BaseChange.Merge(baseChange.LoadSpan);
                    baseChange.SetLoadSpan(LoadSpan.BaseChange);
                    baseChange.SetReadOnly();
                }

                return baseChange;
            }
            set
            {
                this.VerifyIsEditable();
                // The local shadows the field, which is why the code below uses this. for the
                // stored value.
                Change baseChange = value;

                // Change is judged by reference: assigning another Change instance marks Dirty
                // even if it holds the same data. Reassigning the same instance to a Loaded entry
                // does not mark it Dirty.
                if (IsLoading)
                    LoadSpan.BaseChange.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.BaseChange.State == LoadSpanState.Unloaded || (object)this.baseChange != (object)baseChange)
                    LoadSpan.BaseChange.SetState(LoadSpanState.Dirty);

                this.baseChange = baseChange;

                // A null assignment stores null and skips the span work, and the next get then
                // creates a placeholder.
                if ((object)this.baseChange != null)
                {
                    // The merge and swap run only when the incoming Change does not already use
                    // this node, so reassigning the same object never merges the node into itself.
                    if (!object.ReferenceEquals(this.baseChange.LoadSpan, LoadSpan.BaseChange))
                    {
                        LoadSpan.BaseChange.Merge(this.baseChange.LoadSpan);
                        this.baseChange.SetLoadSpan(LoadSpan.BaseChange);
                    }
                    // Applied on every non-null assignment, so the related Change is marked
                    // read-only whatever its prior state.
                    this.baseChange.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the relationship of this ChangeSchedule.StartStatus to a ChangeStatus.
        /// </summary>
        [Auditable("Open Status", true, false, 4)]
        public virtual ChangeStatus StartStatus
        {
            // Same placeholder and span-sharing logic as BaseChange, here for a ChangeStatus
            // through the StartStatus node.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.StartStatus.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.StartStatus.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.StartStatus.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }

                if ((object)startStatus == null)
                {
                    startStatus = new ChangeStatus();
                    LoadSpan.StartStatus.Merge(startStatus.LoadSpan);
                    startStatus.SetLoadSpan(LoadSpan.StartStatus);
                    startStatus.SetReadOnly();
                }

                return startStatus;
            }
            set
            {
                this.VerifyIsEditable();
                ChangeStatus startStatus = value;

                if (IsLoading)
                    LoadSpan.StartStatus.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.StartStatus.State == LoadSpanState.Unloaded || (object)this.startStatus != (object)startStatus)
                    LoadSpan.StartStatus.SetState(LoadSpanState.Dirty);

                this.startStatus = startStatus;

                if ((object)this.startStatus != null)
                {
                    if (!object.ReferenceEquals(this.startStatus.LoadSpan, LoadSpan.StartStatus))
                    {
                        LoadSpan.StartStatus.Merge(this.startStatus.LoadSpan);
                        this.startStatus.SetLoadSpan(LoadSpan.StartStatus);
                    }
                    this.startStatus.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// Represents the relationship of this ChangeSchedule.CloseStatus to a ChangeStatus.
        /// </summary>
        public virtual ChangeStatus CloseStatus
        {
            // Same logic again. ChangeSchedule.ClosedStatusDisplay reads this object's Label, so
            // for a recurring schedule with no close status the label comes from the placeholder.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.CloseStatus.State == LoadSpanState.Unloaded)
                {
                    if (!LoadSpan.CloseStatus.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.CloseStatus.Load = true;
                    }
                    ChangeScheduleService.Fill((ChangeSchedule)this);
                }

                if ((object)closeStatus == null)
                {
                    closeStatus = new ChangeStatus();
                    LoadSpan.CloseStatus.Merge(closeStatus.LoadSpan);
                    closeStatus.SetLoadSpan(LoadSpan.CloseStatus);
                    closeStatus.SetReadOnly();
                }

                return closeStatus;
            }
            set
            {
                this.VerifyIsEditable();
                ChangeStatus closeStatus = value;

                if (IsLoading)
                    LoadSpan.CloseStatus.SetState(LoadSpanState.Loaded);
                else if (LoadSpan.CloseStatus.State == LoadSpanState.Unloaded || (object)this.closeStatus != (object)closeStatus)
                    LoadSpan.CloseStatus.SetState(LoadSpanState.Dirty);

                this.closeStatus = closeStatus;

                if ((object)this.closeStatus != null)
                {
                    if (!object.ReferenceEquals(this.closeStatus.LoadSpan, LoadSpan.CloseStatus))
                    {
                        LoadSpan.CloseStatus.Merge(this.closeStatus.LoadSpan);
                        this.closeStatus.SetLoadSpan(LoadSpan.CloseStatus);
                    }
                    this.closeStatus.SetReadOnly();
                }
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the load span.
        /// </summary>
        internal void SetLoadSpan(ChangeScheduleLoadSpan loadSpan)
        {
            // Unlike the constructor, this stores the given span by reference, so later state
            // changes land on the caller's object.
            if (loadSpan == null)
                throw new ArgumentNullException("loadSpan");

            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// Marks this entity first, then cascades to the related entities.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
            // Reads the fields rather than the properties, so it triggers no lazy fill and creates
            // no placeholders; unset relationships are skipped.
            if ((object)baseChange != null)
                baseChange.SetReadOnly();
            if ((object)startStatus != null)
                startStatus.SetReadOnly();
            if ((object)closeStatus != null)
                closeStatus.SetReadOnly();
        }
        #endregion Methods
    }
}
