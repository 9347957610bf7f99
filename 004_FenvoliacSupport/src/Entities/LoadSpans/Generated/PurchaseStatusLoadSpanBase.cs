using System;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// <para>The base class for load spans of <see cref="Fenvolia.cSupport.Entities.PurchaseStatus"/>.</para>
	/// <para><strong>Note</strong>: This class should not be modified. Any changes to this class will be lost the next time the "Generate Entities" process is run.</para>
	/// </summary>
	public abstract class PurchaseStatusLoadSpanBase : LoadSpanBase {
		#region Fields
		/// <summary>
		/// These fields stay null until their property is first read. The getters create them with
		/// this span as owner. This entity has no related spans, so every member is a plain
		/// LoadSpanProperty.
		/// </summary>
		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty label;
		private LoadSpanProperty position;
		private LoadSpanProperty eudLabel;
		private LoadSpanProperty type;
		#endregion

		#region Constructors
		/// <summary>
		/// When overriden in a derived class, creates an instance of this load span.
		/// </summary>
		protected PurchaseStatusLoadSpanBase(PurchaseStatusLoadSpanBase loadSpan) : this(false, null) {
			// This starts empty through this(false, null), with no instantiating span. It then
			// copies only the Load flags, not their States. A null argument throws a
			// NullReferenceException.
			this.Load = loadSpan.Load;
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			this.Label.Load = loadSpan.Label.Load;
			this.Position.Load = loadSpan.Position.Load;
			this.EudLabel.Load = loadSpan.EudLabel.Load;
			this.Type.Load = loadSpan.Type.Load;
		}

		/// <summary>
		/// When overriden in a derived class, creates an instance of this load span.
		/// </summary>
		/// <param name="loadAllProperties">When true, all properties will become part of the load span. When false, no properties will become part of the load span.</param>
		/// <param name="instantiatingLoadSpan">The load span using this instance to load.</param>
		protected PurchaseStatusLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
		#endregion

		#region Base Properties
		/// <summary>
		/// The PendingDeletion property of <see cref="Fenvolia.cSupport.Entities.PurchaseStatus"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty PendingDeletion {
			get {
				if (this.pendingDeletion == null) { this.pendingDeletion = new LoadSpanProperty(this); }
				return this.pendingDeletion;
			}
		}

		/// <summary>
		/// The Label property of <see cref="Fenvolia.cSupport.Entities.PurchaseStatus"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty Label {
			get {
				if (this.label == null) { this.label = new LoadSpanProperty(this); }
				return this.label;
			}
		}

		/// <summary>
		/// The Position property of <see cref="Fenvolia.cSupport.Entities.PurchaseStatus"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty Position {
			get {
				if (this.position == null) { this.position = new LoadSpanProperty(this); }
				return this.position;
			}
		}

		/// <summary>
		/// The EudLabel property of <see cref="Fenvolia.cSupport.Entities.PurchaseStatus"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty EudLabel {
			get {
				if (this.eudLabel == null) { this.eudLabel = new LoadSpanProperty(this); }
				return this.eudLabel;
			}
		}

		/// <summary>
		/// The Type property of <see cref="Fenvolia.cSupport.Entities.PurchaseStatus"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty Type {
			get {
				// Inside this class, the simple name Type binds to this property. The System.Type
				// class therefore has to be written fully qualified here.
				if (this.type == null) { this.type = new LoadSpanProperty(this); }
				return this.type;
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Returns true if any property is being loaded.
		/// </summary>
		internal virtual bool LoadProperties {
			get {
				// This span's own Load flag is not part of the result. Reading each getter creates
				// any member that is still null.
				return this.PendingDeletion.Load ||
					this.Label.Load ||
					this.Position.Load ||
					this.EudLabel.Load ||
					this.Type.Load;
			}
		}

		/// <summary>
		/// Returns true if the load span is <see cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty"/>.
		/// </summary>
		internal bool IsBaseDirty {
			get {
				// The check is true when any one member is Dirty. Missing members are created as a
				// side effect.
				return this.PendingDeletion.State.Equals(LoadSpanState.Dirty) ||
					this.Label.State.Equals(LoadSpanState.Dirty) ||
					this.Position.State.Equals(LoadSpanState.Dirty) ||
					this.EudLabel.State.Equals(LoadSpanState.Dirty) ||
					this.Type.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Merges the specified load span with the current load span.
		/// </summary>
		internal virtual void Merge(PurchaseStatusLoadSpan loadSpan) {
			// Load flags are OR-ed, so a merge only ever adds. For example, Label true here and
			// false in loadSpan stays true; Position false here and true there becomes true. This
			// span's own Load flag is not merged.
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			this.Label.Load = this.Label.Load || loadSpan.Label.Load;
			this.Position.Load = this.Position.Load || loadSpan.Position.Load;
			this.EudLabel.Load = this.EudLabel.Load || loadSpan.EudLabel.Load;
			this.Type.Load = this.Type.Load || loadSpan.Type.Load;
			// States are copied from loadSpan only after all Load flags are set, for every member,
			// whether or not loadSpan loads it.
			this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
			this.Label.SetState(loadSpan.Label.State);
			this.Position.SetState(loadSpan.Position.State);
			this.EudLabel.SetState(loadSpan.EudLabel.State);
			this.Type.SetState(loadSpan.Type.State);
		}

		/// <summary>
		/// Sets all <see cref="LoadSpanProperty"/>s to be loaded.
		/// </summary>
		public override void LoadAllProperties() {
			this.PendingDeletion.Load = true;
			this.Label.Load = true;
			this.Position.Load = true;
			this.EudLabel.Load = true;
			this.Type.Load = true;
		}
		#endregion
	}
}
