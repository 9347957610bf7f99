using System;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// <para>The base class for load spans of <see cref="Fenvolia.cSupport.Entities.PurchaseNotification"/>.</para>
	/// <para><strong>Note</strong>: This class should not be modified. Any changes to this class will be lost the next time the "Generate Entities" process is run.</para>
	/// </summary>
	public abstract class PurchaseNotificationLoadSpanBase : LoadSpanBase {
		#region Fields
		/// <summary>
		/// These fields stay null until their property is first read. The getter then creates the
		/// member with this span as its owner. The copy constructor is the only other code that
		/// writes the related-span fields.
		/// </summary>
		private LoadSpanProperty dateCreated;
		private LoadSpanProperty message;
		private LoadSpanProperty purchaseNumber;
		private LoadSpanProperty purchaseEvent;
		private PurchaseLoadSpan purchase;
		private SupportRepresentativeLoadSpan author;
		private SupportRepresentativeLoadSpan initiatingSupportRep;
		#endregion

		#region Constructors
		/// <summary>
		/// When overriden in a derived class, creates an instance of this load span.
		/// </summary>
		protected PurchaseNotificationLoadSpanBase(PurchaseNotificationLoadSpanBase loadSpan) : this(false, null) {
			// The constructor chains to this(false, null), so it starts with nothing loaded and no
			// instantiating span. Only the Load flags are copied from the source, not their State.
			// A null argument throws a NullReferenceException here.
			this.Load = loadSpan.Load;
			this.DateCreated.Load = loadSpan.DateCreated.Load;
			this.Message.Load = loadSpan.Message.Load;
			this.PurchaseNumber.Load = loadSpan.PurchaseNumber.Load;
			this.PurchaseEvent.Load = loadSpan.PurchaseEvent.Load;
			// A related span is deep-copied only when the source loads it. Otherwise the field
			// stays null, and the getter later creates a fresh, unloaded span owned by this one.
			// Reading loadSpan.Purchase also creates the source's span if the source had none.
			if (loadSpan.Purchase.Load) {
				this.purchase = new PurchaseLoadSpan(loadSpan.Purchase);
			}
			if (loadSpan.Author.Load) {
				this.author = new SupportRepresentativeLoadSpan(loadSpan.Author);
			}
			if (loadSpan.InitiatingSupportRep.Load) {
				this.initiatingSupportRep = new SupportRepresentativeLoadSpan(loadSpan.InitiatingSupportRep);
			}
		}

		/// <summary>
		/// When overriden in a derived class, creates an instance of this load span.
		/// </summary>
		/// <param name="loadAllProperties">When true, all properties will become part of the load span. When false, no properties will become part of the load span.</param>
		/// <param name="instantiatingLoadSpan">The load span using this instance to load.</param>
		protected PurchaseNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
		#endregion

		#region Base Properties
		/// <summary>
		/// The DateCreated property of <see cref="Fenvolia.cSupport.Entities.PurchaseNotification"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty DateCreated {
			get {
				if (this.dateCreated == null) { this.dateCreated = new LoadSpanProperty(this); }
				return this.dateCreated;
			}
		}

		/// <summary>
		/// The Message property of <see cref="Fenvolia.cSupport.Entities.PurchaseNotification"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty Message {
			get {
				if (this.message == null) { this.message = new LoadSpanProperty(this); }
				return this.message;
			}
		}

		/// <summary>
		/// The PurchaseNumber property of <see cref="Fenvolia.cSupport.Entities.PurchaseNotification"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty PurchaseNumber {
			get {
				if (this.purchaseNumber == null) { this.purchaseNumber = new LoadSpanProperty(this); }
				return this.purchaseNumber;
			}
		}

		/// <summary>
		/// The PurchaseEvent property of <see cref="Fenvolia.cSupport.Entities.PurchaseNotification"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty PurchaseEvent {
			get {
				if (this.purchaseEvent == null) { this.purchaseEvent = new LoadSpanProperty(this); }
				return this.purchaseEvent;
			}
		}

		/// <summary>
		/// The Purchase property of <see cref="Fenvolia.cSupport.Entities.PurchaseNotification"/> as a <see cref="Fenvolia.cSupport.Entities.LoadSpans.Generated.PurchaseLoadSpan"/>.
		/// </summary>
		public PurchaseLoadSpan Purchase {
			get {
				// The related span is created unloaded, with this span as its instantiating span.
				// The getter never returns null, but it allocates on first access.
				if (this.purchase == null) { this.purchase = new PurchaseLoadSpan(false, this); }
				return this.purchase;
			}
		}

		/// <summary>
		/// The Author property of <see cref="Fenvolia.cSupport.Entities.PurchaseNotification"/> as a <see cref="Fenvolia.cSupport.Entities.LoadSpans.Generated.SupportRepresentativeLoadSpan"/>.
		/// </summary>
		public SupportRepresentativeLoadSpan Author {
			get {
				if (this.author == null) { this.author = new SupportRepresentativeLoadSpan(false, this); }
				return this.author;
			}
		}

		/// <summary>
		/// The InitiatingSupportRep property of <see cref="Fenvolia.cSupport.Entities.PurchaseNotification"/> as a <see cref="Fenvolia.cSupport.Entities.LoadSpans.Generated.SupportRepresentativeLoadSpan"/>.
		/// </summary>
		public SupportRepresentativeLoadSpan InitiatingSupportRep {
			get {
				if (this.initiatingSupportRep == null) { this.initiatingSupportRep = new SupportRepresentativeLoadSpan(false, this); }
				return this.initiatingSupportRep;
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Returns true if any property is being loaded.
		/// </summary>
		internal virtual bool LoadProperties {
			get {
				// A related span counts only by its own Load flag; its inner properties are not
				// checked. This span's own Load flag is not part of the result. Every getter runs,
				// so this call creates any child span that is missing.
				return this.DateCreated.Load ||
					this.Message.Load ||
					this.PurchaseNumber.Load ||
					this.PurchaseEvent.Load ||
					this.Purchase.Load ||
					this.Author.Load ||
					this.InitiatingSupportRep.Load;
			}
		}

		/// <summary>
		/// Returns true if the load span is <see cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty"/>.
		/// </summary>
		internal bool IsBaseDirty {
			get {
				// This checks only direct members. Author counts by its own State, not by the
				// States of its properties. Like LoadProperties, it creates any missing child
				// spans.
				return this.DateCreated.State.Equals(LoadSpanState.Dirty) ||
					this.Message.State.Equals(LoadSpanState.Dirty) ||
					this.PurchaseNumber.State.Equals(LoadSpanState.Dirty) ||
					this.PurchaseEvent.State.Equals(LoadSpanState.Dirty) ||
					this.Purchase.State.Equals(LoadSpanState.Dirty) ||
					this.Author.State.Equals(LoadSpanState.Dirty) ||
					this.InitiatingSupportRep.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Merges the specified load span with the current load span.
		/// </summary>
		internal virtual void Merge(PurchaseNotificationLoadSpan loadSpan) {
			// Load flags are OR-ed, so a merge never unloads anything. For example, DateCreated
			// true here and false in loadSpan stays true; false here and true there becomes true.
			// This span's own Load flag is not merged.
			this.DateCreated.Load = this.DateCreated.Load || loadSpan.DateCreated.Load;
			this.Message.Load = this.Message.Load || loadSpan.Message.Load;
			this.PurchaseNumber.Load = this.PurchaseNumber.Load || loadSpan.PurchaseNumber.Load;
			this.PurchaseEvent.Load = this.PurchaseEvent.Load || loadSpan.PurchaseEvent.Load;
			// A related span is merged only when loadSpan loads it. If loadSpan does not, the
			// related span on this side keeps its flags unchanged.
			if (loadSpan.Purchase.Load) {
				this.Purchase.Merge(loadSpan.Purchase);
			}
			if (loadSpan.Author.Load) {
				this.Author.Merge(loadSpan.Author);
			}
			if (loadSpan.InitiatingSupportRep.Load) {
				this.InitiatingSupportRep.Merge(loadSpan.InitiatingSupportRep);
			}
			// States are taken from loadSpan only after all Load flags and nested merges above are
			// done. Every member gets a State, whether or not loadSpan loaded it.
			this.DateCreated.SetState(loadSpan.DateCreated.State);
			this.Message.SetState(loadSpan.Message.State);
			this.PurchaseNumber.SetState(loadSpan.PurchaseNumber.State);
			this.PurchaseEvent.SetState(loadSpan.PurchaseEvent.State);
			this.Purchase.SetState(loadSpan.Purchase.State);
			this.Author.SetState(loadSpan.Author.State);
			this.InitiatingSupportRep.SetState(loadSpan.InitiatingSupportRep.State);
		}

		/// <summary>
		/// Sets all <see cref="LoadSpanProperty"/>s to be loaded.
		/// </summary>
		public override void LoadAllProperties() {
			this.DateCreated.Load = true;
			this.Message.Load = true;
			this.PurchaseNumber.Load = true;
			this.PurchaseEvent.Load = true;
			// This sets only the related span's own Load flag; the properties inside it are not
			// switched on here.
			this.Purchase.Load = true;
			this.Author.Load = true;
			this.InitiatingSupportRep.Load = true;
		}
		#endregion
	}
}
