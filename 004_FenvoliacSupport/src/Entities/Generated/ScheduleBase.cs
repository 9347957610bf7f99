/*
 * Holds the stored fields of a schedule record and tracks, field by field, whether each value has
 * been loaded, loaded and then changed, or not yet fetched, using a ScheduleLoadSpan. Each
 * property getter on an entity that is neither new nor loading and whose field is still Unloaded
 * calls ScheduleService.Fill on the concrete Schedule before returning the field. Setters mark the
 * field Loaded while IsLoading is true and Dirty otherwise when the value is new or was never
 * loaded. The three related-entity properties share their load state with this entity by pointing
 * the child's span at a sub-span of this one, and they keep the child read-only.
 */
using System;
using System.Data.Common;
using System.Xml.Schema;
using System.Xml.Serialization;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated {
	/// <summary>
	/// This is an abstract base class and is not intended to be instantiated as an actual object.
	/// </summary>
	public abstract class ScheduleBase : EntityBase {
		/// <summary>
		/// DateTime.MinValue is what StartDate returns for a new entity or one whose fill has not
		/// set this field; the other two date fields use the same default.
		/// </summary>
		protected DateTime startDate = DateTime.MinValue;
		protected int warningInterval;
		protected int generationInterval;
		protected int endAfterOcc;
		protected DateTime endDate = DateTime.MinValue;
		protected int occurrenceCount;
		protected int scheduleData1;
		protected int scheduleData2;
		protected int scheduleData3;
		protected bool scheduleCompleted;
		protected DateTime lastOccurrenceDate = DateTime.MinValue;
		/// <summary>
		/// The Null members are the defaults for both enum fields until they are loaded or
		/// assigned.
		/// </summary>
		protected ScheduleType scheduleType = ScheduleType.Null;
		protected RecurrenceType recurrenceType = RecurrenceType.Null;
		/// <summary>
		/// These three references stay null until they are assigned or until their getter creates a
		/// read-only placeholder.
		/// </summary>
		protected Incident baseIncident;
		protected IncidentStatus startStatus;
		protected IncidentStatus closeStatus;
		/// <summary>
		/// Holds the per-field load state for this entity. It is read mostly through the LoadSpan
		/// property, though the getters set the Load flag on this field directly.
		/// </summary>
		private ScheduleLoadSpan loadSpan;

		#region Constructors

		public ScheduleBase()
			: this(0) {
		}

		public ScheduleBase(int identifier)
			: this(identifier, null) {
		}

		/// <summary>
		/// A null span gives a fresh ScheduleLoadSpan(false). Otherwise a new span is built from
		/// the given one, so this entity never keeps the caller's span object. SetLoadSpan is the
		/// only member here that adopts a caller's span by reference.
		/// </summary>
		public ScheduleBase(int identifier, ScheduleLoadSpan scheduleLoadSpan)
			: base(identifier) {
				if (scheduleLoadSpan == null) {
					this.loadSpan = new ScheduleLoadSpan(false);
				} else {
					this.loadSpan = new ScheduleLoadSpan(scheduleLoadSpan);
				}
			}

		#endregion

		#region LoadSpan

		/// <summary>
		/// Re-creates the span if the field is null, so callers and getters never have to check for
		/// null.
		/// </summary>
		public ScheduleLoadSpan LoadSpan {
			get {
				if (this.loadSpan == null) {
					this.loadSpan = new ScheduleLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Lazy load: with IsLoading false, IsNew false and StartDate Unloaded, the first access
		/// logs once and sets the Load flag, then Fill runs. The cast requires the runtime object
		/// to be a Schedule, or it throws InvalidCastException. A later access while the state is
		/// still Unloaded calls Fill again without logging. If Fill assigns the value through this
		/// setter while IsLoading is true, the state becomes Loaded and the fetch is skipped from
		/// then on.
		/// </summary>
		public virtual DateTime StartDate {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.StartDate.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.StartDate.Load) {
						this.LogLazyLoad();
						this.loadSpan.StartDate.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.startDate;
			}
			// VerifyIsEditable runs before any state change, so a rejected write leaves both the
			// span and the field as they were.
			set {
				this.VerifyIsEditable();
				DateTime nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.StartDate.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.StartDate.State == LoadSpanState.Unloaded || (this.startDate != nValue)) {
					this.LoadSpan.StartDate.SetState(LoadSpanState.Dirty);
				}
				this.startDate = nValue;
			}
		}

		/// <summary>
		/// Follows the StartDate pattern exactly, with its own span entry and backing field. The
		/// same holds for each scalar property down to RecurrenceType.
		/// </summary>
		public virtual int WarningInterval {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.WarningInterval.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.WarningInterval.Load) {
						this.LogLazyLoad();
						this.loadSpan.WarningInterval.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.warningInterval;
			}
			set {
				this.VerifyIsEditable();
				int nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.WarningInterval.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.WarningInterval.State == LoadSpanState.Unloaded || (this.warningInterval != nValue)) {
					this.LoadSpan.WarningInterval.SetState(LoadSpanState.Dirty);
				}
				this.warningInterval = nValue;
			}
		}

		public virtual int GenerationInterval {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.GenerationInterval.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.GenerationInterval.Load) {
						this.LogLazyLoad();
						this.loadSpan.GenerationInterval.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.generationInterval;
			}
			set {
				this.VerifyIsEditable();
				int nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.GenerationInterval.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.GenerationInterval.State == LoadSpanState.Unloaded || (this.generationInterval != nValue)) {
					this.LoadSpan.GenerationInterval.SetState(LoadSpanState.Dirty);
				}
				this.generationInterval = nValue;
			}
		}

		public virtual int EndAfterOcc {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.EndAfterOcc.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.EndAfterOcc.Load) {
						this.LogLazyLoad();
						this.loadSpan.EndAfterOcc.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.endAfterOcc;
			}
			set {
				this.VerifyIsEditable();
				int nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.EndAfterOcc.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.EndAfterOcc.State == LoadSpanState.Unloaded || (this.endAfterOcc != nValue)) {
					this.LoadSpan.EndAfterOcc.SetState(LoadSpanState.Dirty);
				}
				this.endAfterOcc = nValue;
			}
		}

		public virtual DateTime EndDate {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.EndDate.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.EndDate.Load) {
						this.LogLazyLoad();
						this.loadSpan.EndDate.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.endDate;
			}
			set {
				this.VerifyIsEditable();
				DateTime nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.EndDate.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.EndDate.State == LoadSpanState.Unloaded || (this.endDate != nValue)) {
					this.LoadSpan.EndDate.SetState(LoadSpanState.Dirty);
				}
				this.endDate = nValue;
			}
		}

		/// <summary>
		/// An Unloaded OccurrenceCount triggers a full Fill of the schedule, not just of this
		/// field. Fill may therefore also mark other fields Loaded.
		/// </summary>
		public virtual int OccurrenceCount {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.OccurrenceCount.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.OccurrenceCount.Load) {
						this.LogLazyLoad();
						this.loadSpan.OccurrenceCount.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.occurrenceCount;
			}
			set {
				this.VerifyIsEditable();
				int nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.OccurrenceCount.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.OccurrenceCount.State == LoadSpanState.Unloaded || (this.occurrenceCount != nValue)) {
					this.LoadSpan.OccurrenceCount.SetState(LoadSpanState.Dirty);
				}
				this.occurrenceCount = nValue;
			}
		}

		public virtual int ScheduleData1 {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduleData1.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.ScheduleData1.Load) {
						this.LogLazyLoad();
						this.loadSpan.ScheduleData1.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.scheduleData1;
			}
			set {
				this.VerifyIsEditable();
				int nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.ScheduleData1.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.ScheduleData1.State == LoadSpanState.Unloaded || (this.scheduleData1 != nValue)) {
					this.LoadSpan.ScheduleData1.SetState(LoadSpanState.Dirty);
				}
				this.scheduleData1 = nValue;
			}
		}

		public virtual int ScheduleData2 {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduleData2.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.ScheduleData2.Load) {
						this.LogLazyLoad();
						this.loadSpan.ScheduleData2.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.scheduleData2;
			}
			set {
				this.VerifyIsEditable();
				int nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.ScheduleData2.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.ScheduleData2.State == LoadSpanState.Unloaded || (this.scheduleData2 != nValue)) {
					this.LoadSpan.ScheduleData2.SetState(LoadSpanState.Dirty);
				}
				this.scheduleData2 = nValue;
			}
		}

		public virtual int ScheduleData3 {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduleData3.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.ScheduleData3.Load) {
						this.LogLazyLoad();
						this.loadSpan.ScheduleData3.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.scheduleData3;
			}
			set {
				this.VerifyIsEditable();
				int nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.ScheduleData3.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.ScheduleData3.State == LoadSpanState.Unloaded || (this.scheduleData3 != nValue)) {
					this.LoadSpan.ScheduleData3.SetState(LoadSpanState.Dirty);
				}
				this.scheduleData3 = nValue;
			}
		}

		/// <summary>
		/// A bool compares by value, so setting false on a loaded false keeps the state Loaded. On
		/// an Unloaded field it is still marked Dirty.
		/// </summary>
		public virtual bool ScheduleCompleted {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduleCompleted.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.ScheduleCompleted.Load) {
						this.LogLazyLoad();
						this.loadSpan.ScheduleCompleted.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.scheduleCompleted;
			}
			set {
				this.VerifyIsEditable();
				bool nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.ScheduleCompleted.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.ScheduleCompleted.State == LoadSpanState.Unloaded || (this.scheduleCompleted != nValue)) {
					this.LoadSpan.ScheduleCompleted.SetState(LoadSpanState.Dirty);
				}
				this.scheduleCompleted = nValue;
			}
		}

		public virtual DateTime LastOccurrenceDate {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.LastOccurrenceDate.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.LastOccurrenceDate.Load) {
						this.LogLazyLoad();
						this.loadSpan.LastOccurrenceDate.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.lastOccurrenceDate;
			}
			set {
				this.VerifyIsEditable();
				DateTime nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.LastOccurrenceDate.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.LastOccurrenceDate.State == LoadSpanState.Unloaded || (this.lastOccurrenceDate != nValue)) {
					this.LoadSpan.LastOccurrenceDate.SetState(LoadSpanState.Dirty);
				}
				this.lastOccurrenceDate = nValue;
			}
		}

		/// <summary>
		/// Enum values compare by value. Setting ScheduleType.Null on an Unloaded field marks it
		/// Dirty even though it equals the default.
		/// </summary>
		public virtual ScheduleType ScheduleType {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.ScheduleType.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.ScheduleType.Load) {
						this.LogLazyLoad();
						this.loadSpan.ScheduleType.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.scheduleType;
			}
			set {
				this.VerifyIsEditable();
				ScheduleType nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.ScheduleType.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.ScheduleType.State == LoadSpanState.Unloaded || (this.scheduleType != nValue)) {
					this.LoadSpan.ScheduleType.SetState(LoadSpanState.Dirty);
				}
				this.scheduleType = nValue;
			}
		}

		public virtual RecurrenceType RecurrenceType {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.RecurrenceType.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.RecurrenceType.Load) {
						this.LogLazyLoad();
						this.loadSpan.RecurrenceType.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				return this.recurrenceType;
			}
			set {
				this.VerifyIsEditable();
				RecurrenceType nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.RecurrenceType.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.RecurrenceType.State == LoadSpanState.Unloaded || (this.recurrenceType != nValue)) {
					this.LoadSpan.RecurrenceType.SetState(LoadSpanState.Dirty);
				}
				this.recurrenceType = nValue;
			}
		}

		/// <summary>
		/// After any fill, a still-null BaseIncident is replaced by a new Incident instead of
		/// returned as null. Its own span is first merged into this entity's BaseIncident sub-span,
		/// and then the sub-span is handed to it. From then on, the child's load state lives inside
		/// this schedule's span. The placeholder is made read-only, so it cannot be edited through
		/// the schedule.
		/// </summary>
		public virtual Incident BaseIncident {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.BaseIncident.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.BaseIncident.Load) {
						this.LogLazyLoad();
						this.loadSpan.BaseIncident.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				if ((object)this.baseIncident == null) {
					this.baseIncident = new Incident();
					this.LoadSpan.BaseIncident.Merge(baseIncident.LoadSpan);
					this.baseIncident.SetLoadSpan(this.LoadSpan.BaseIncident);
					this.baseIncident.SetReadOnly();
				}
				return this.baseIncident;
			}
			// Change detection here uses reference identity. Assigning a different Incident object
			// marks the field Dirty even if it holds the same data, while reassigning the same
			// object keeps a Loaded state.
			set {
				this.VerifyIsEditable();
				Incident nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.BaseIncident.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.BaseIncident.State == LoadSpanState.Unloaded || ((object)this.baseIncident != (object)nValue)) {
					this.LoadSpan.BaseIncident.SetState(LoadSpanState.Dirty);
				}
				this.baseIncident = nValue;
				// The merge and hand-off are skipped when the incident already uses this sub-span,
				// so reassigning it does not merge a span into itself. Assigning null stores null,
				// and the next get then creates a placeholder.
				if ((object)this.baseIncident != null) {
					if ((object)this.baseIncident.LoadSpan != (object)(this.LoadSpan.BaseIncident)) {
						this.LoadSpan.BaseIncident.Merge(baseIncident.LoadSpan);
						this.baseIncident.SetLoadSpan(this.LoadSpan.BaseIncident);
					}
					// Every non-null incident assigned here is made read-only, including one
					// passed in by the caller. The caller's object is changed as well.
					this.baseIncident.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same placeholder, sharing and read-only handling as BaseIncident, using the StartStatus
		/// sub-span of this entity's span.
		/// </summary>
		public virtual IncidentStatus StartStatus {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.StartStatus.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.StartStatus.Load) {
						this.LogLazyLoad();
						this.loadSpan.StartStatus.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				if ((object)this.startStatus == null) {
					this.startStatus = new IncidentStatus();
					this.LoadSpan.StartStatus.Merge(startStatus.LoadSpan);
					this.startStatus.SetLoadSpan(this.LoadSpan.StartStatus);
					this.startStatus.SetReadOnly();
				}
				return this.startStatus;
			}
			set {
				this.VerifyIsEditable();
				IncidentStatus nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.StartStatus.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.StartStatus.State == LoadSpanState.Unloaded || ((object)this.startStatus != (object)nValue)) {
					this.LoadSpan.StartStatus.SetState(LoadSpanState.Dirty);
				}
				this.startStatus = nValue;
				if ((object)this.startStatus != null) {
					if ((object)this.startStatus.LoadSpan != (object)(this.LoadSpan.StartStatus)) {
						this.LoadSpan.StartStatus.Merge(startStatus.LoadSpan);
						this.startStatus.SetLoadSpan(this.LoadSpan.StartStatus);
					}
					this.startStatus.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Same handling again, using the CloseStatus sub-span, so the start and close statuses
		/// keep separate load state.
		/// </summary>
		public virtual IncidentStatus CloseStatus {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.CloseStatus.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.CloseStatus.Load) {
						this.LogLazyLoad();
						this.loadSpan.CloseStatus.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleService.Fill((Schedule)this);
				}
				if ((object)this.closeStatus == null) {
					this.closeStatus = new IncidentStatus();
					this.LoadSpan.CloseStatus.Merge(closeStatus.LoadSpan);
					this.closeStatus.SetLoadSpan(this.LoadSpan.CloseStatus);
					this.closeStatus.SetReadOnly();
				}
				return this.closeStatus;
			}
			set {
				this.VerifyIsEditable();
				IncidentStatus nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.CloseStatus.SetState(LoadSpanState.Loaded);
				} else if (this.LoadSpan.CloseStatus.State == LoadSpanState.Unloaded || ((object)this.closeStatus != (object)nValue)) {
					this.LoadSpan.CloseStatus.SetState(LoadSpanState.Dirty);
				}
				this.closeStatus = nValue;
				if ((object)this.closeStatus != null) {
					if ((object)this.closeStatus.LoadSpan != (object)(this.LoadSpan.CloseStatus)) {
						this.LoadSpan.CloseStatus.Merge(closeStatus.LoadSpan);
						this.closeStatus.SetLoadSpan(this.LoadSpan.CloseStatus);
					}
					this.closeStatus.SetReadOnly();
				}
			}
		}

		#endregion

		#region State Management

		/// <summary>
		/// Adopts the given span by reference rather than building a new one. Both holders then see
		/// the same state changes. A null span is rejected so the field never becomes null through
		/// this path.
		/// </summary>
		internal void SetLoadSpan(ScheduleLoadSpan loadSpan) {
			if (loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Read-only status reaches only the related entities already held. Null references are
		/// skipped, and any placeholder created later by a getter is made read-only on creation.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();
			if ((object)this.baseIncident != null) {
				this.baseIncident.SetReadOnly();
			}
			if ((object)this.startStatus != null) {
				this.startStatus.SetReadOnly();
			}
			if ((object)this.closeStatus != null) {
				this.closeStatus.SetReadOnly();
			}
		}

		#endregion
	}
}
