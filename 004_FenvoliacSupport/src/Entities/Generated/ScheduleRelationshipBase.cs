/*
 * Links two Incident records as Parent and Child and tracks whether each link has been loaded,
 * using a ScheduleRelationshipLoadSpan. It follows the same lazy-load, placeholder and
 * span-sharing scheme as the schedule entity, filling through ScheduleRelationshipService on the
 * concrete ScheduleRelationship. Unlike the schedule setters, these setters mark a link Dirty on
 * every assignment outside loading, with no comparison.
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
	public abstract class ScheduleRelationshipBase : EntityBase {
		protected Incident parent;
		protected Incident child;
		private ScheduleRelationshipLoadSpan loadSpan;

		#region Constructors

		public ScheduleRelationshipBase()
			: this(0) {
		}

		public ScheduleRelationshipBase(int identifier)
			: this(identifier, null) {
		}

		/// <summary>
		/// A null span gives a fresh ScheduleRelationshipLoadSpan(false). Otherwise a new span is
		/// built from the given one rather than keeping the caller's.
		/// </summary>
		public ScheduleRelationshipBase(int identifier, ScheduleRelationshipLoadSpan scheduleRelationshipLoadSpan)
			: base(identifier) {
				if (scheduleRelationshipLoadSpan == null) {
					this.loadSpan = new ScheduleRelationshipLoadSpan(false);
				} else {
					this.loadSpan = new ScheduleRelationshipLoadSpan(scheduleRelationshipLoadSpan);
				}
			}

		#endregion

		#region LoadSpan

		public ScheduleRelationshipLoadSpan LoadSpan {
			get {
				if (this.loadSpan == null) {
					this.loadSpan = new ScheduleRelationshipLoadSpan(false);
				}
				return this.loadSpan;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// A relationship that is neither new nor loading, with Parent Unloaded, is filled once per
		/// access until Fill sets the state. If the link is still null afterwards, a read-only
		/// placeholder Incident sharing the Parent sub-span is returned instead.
		/// </summary>
		public virtual Incident Parent {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.Parent.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.Parent.Load) {
						this.LogLazyLoad();
						this.loadSpan.Parent.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleRelationshipService.Fill((ScheduleRelationship)this);
				}
				if ((object)this.parent == null) {
					this.parent = new Incident();
					this.LoadSpan.Parent.Merge(parent.LoadSpan);
					this.parent.SetLoadSpan(this.LoadSpan.Parent);
					this.parent.SetReadOnly();
				}
				return this.parent;
			}
			// Outside loading, the link is marked Dirty even when the same Incident object is
			// assigned again.
			set {
				this.VerifyIsEditable();
				Incident nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.Parent.SetState(LoadSpanState.Loaded);
				} else {
					this.LoadSpan.Parent.SetState(LoadSpanState.Dirty);
				}
				this.parent = nValue;
				if ((object)this.parent != null) {
					if ((object)this.parent.LoadSpan != (object)(this.LoadSpan.Parent)) {
						this.LoadSpan.Parent.Merge(parent.LoadSpan);
						this.parent.SetLoadSpan(this.LoadSpan.Parent);
					}
					this.parent.SetReadOnly();
				}
			}
		}

		/// <summary>
		/// Mirrors Parent but uses the Child sub-span, so the two links keep separate load state.
		/// </summary>
		public virtual Incident Child {
			get {
				if (!this.IsLoading && !this.IsNew && (this.LoadSpan.Child.State == LoadSpanState.Unloaded)) {
					if (!this.LoadSpan.Child.Load) {
						this.LogLazyLoad();
						this.loadSpan.Child.Load = true;
					}
					Fenvolia.cSupport.Services.ScheduleRelationshipService.Fill((ScheduleRelationship)this);
				}
				if ((object)this.child == null) {
					this.child = new Incident();
					this.LoadSpan.Child.Merge(child.LoadSpan);
					this.child.SetLoadSpan(this.LoadSpan.Child);
					this.child.SetReadOnly();
				}
				return this.child;
			}
			set {
				this.VerifyIsEditable();
				Incident nValue = value;
				if (this.IsLoading) {
					this.LoadSpan.Child.SetState(LoadSpanState.Loaded);
				} else {
					this.LoadSpan.Child.SetState(LoadSpanState.Dirty);
				}
				this.child = nValue;
				if ((object)this.child != null) {
					if ((object)this.child.LoadSpan != (object)(this.LoadSpan.Child)) {
						this.LoadSpan.Child.Merge(child.LoadSpan);
						this.child.SetLoadSpan(this.LoadSpan.Child);
					}
					this.child.SetReadOnly();
				}
			}
		}

		#endregion

		#region State Management

		/// <summary>
		/// Shares the caller's span object by reference. Null is rejected.
		/// </summary>
		internal void SetLoadSpan(ScheduleRelationshipLoadSpan loadSpan) {
			if (loadSpan == null) {
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Cascades read-only status to whichever of Parent and Child is already set.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();
			if ((object)this.parent != null) {
				this.parent.SetReadOnly();
			}
			if ((object)this.child != null) {
				this.child.SetReadOnly();
			}
		}

		#endregion
	}
}
