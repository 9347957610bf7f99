using System;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// <para>The base class for load spans of <see cref="Fenvolia.cSupport.Entities.PurchaseTemplateAttachment"/>.</para>
	/// <para><strong>Note</strong>: This class should not be modified. Any changes to this class will be lost the next time the "Generate Entities" process is run.</para>
	/// </summary>
	public abstract class PurchaseTemplateAttachmentLoadSpanBase : LoadSpanBase {
		#region Fields
		/// <summary>
		/// Each field is null until its getter first runs, which creates it with this span as
		/// owner. All members are plain LoadSpanProperty values; there are no related spans to copy
		/// or merge.
		/// </summary>
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty fileData;
		private LoadSpanProperty guid;
		#endregion

		#region Constructors
		/// <summary>
		/// When overriden in a derived class, creates an instance of this load span.
		/// </summary>
		protected PurchaseTemplateAttachmentLoadSpanBase(PurchaseTemplateAttachmentLoadSpanBase loadSpan) : this(false, null) {
			// Chaining to this(false, null) gives a span with nothing loaded and no instantiating
			// span. Only the Load flags are copied afterwards, not their States. Passing null
			// throws a NullReferenceException.
			this.Load = loadSpan.Load;
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.Guid.Load = loadSpan.Guid.Load;
		}

		/// <summary>
		/// When overriden in a derived class, creates an instance of this load span.
		/// </summary>
		/// <param name="loadAllProperties">When true, all properties will become part of the load span. When false, no properties will become part of the load span.</param>
		/// <param name="instantiatingLoadSpan">The load span using this instance to load.</param>
		protected PurchaseTemplateAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
		#endregion

		#region Base Properties
		/// <summary>
		/// The FileName property of <see cref="Fenvolia.cSupport.Entities.PurchaseTemplateAttachment"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty FileName {
			get {
				if (this.fileName == null) { this.fileName = new LoadSpanProperty(this); }
				return this.fileName;
			}
		}

		/// <summary>
		/// The FileType property of <see cref="Fenvolia.cSupport.Entities.PurchaseTemplateAttachment"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty FileType {
			get {
				if (this.fileType == null) { this.fileType = new LoadSpanProperty(this); }
				return this.fileType;
			}
		}

		/// <summary>
		/// The FileSize property of <see cref="Fenvolia.cSupport.Entities.PurchaseTemplateAttachment"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty FileSize {
			get {
				if (this.fileSize == null) { this.fileSize = new LoadSpanProperty(this); }
				return this.fileSize;
			}
		}

		/// <summary>
		/// The FileData property of <see cref="Fenvolia.cSupport.Entities.PurchaseTemplateAttachment"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty FileData {
			get {
				if (this.fileData == null) { this.fileData = new LoadSpanProperty(this); }
				return this.fileData;
			}
		}

		/// <summary>
		/// The Guid property of <see cref="Fenvolia.cSupport.Entities.PurchaseTemplateAttachment"/> as a LoadSpanProperty.
		/// </summary>
		public LoadSpanProperty Guid {
			get {
				// Inside this class, the simple name Guid binds to this property. The System.Guid
				// type must therefore be written fully qualified here.
				if (this.guid == null) { this.guid = new LoadSpanProperty(this); }
				return this.guid;
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Returns true if any property is being loaded.
		/// </summary>
		internal virtual bool LoadProperties {
			get {
				// The span's own Load flag is not counted. Every getter is read, so all missing
				// members get created.
				return this.FileName.Load ||
					this.FileType.Load ||
					this.FileSize.Load ||
					this.FileData.Load ||
					this.Guid.Load;
			}
		}

		/// <summary>
		/// Returns true if the load span is <see cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty"/>.
		/// </summary>
		internal bool IsBaseDirty {
			get {
				// The check is true as soon as one member's State is Dirty. Like LoadProperties,
				// it creates any member that is still null.
				return this.FileName.State.Equals(LoadSpanState.Dirty) ||
					this.FileType.State.Equals(LoadSpanState.Dirty) ||
					this.FileSize.State.Equals(LoadSpanState.Dirty) ||
					this.FileData.State.Equals(LoadSpanState.Dirty) ||
					this.Guid.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Merges the specified load span with the current load span.
		/// </summary>
		internal virtual void Merge(PurchaseTemplateAttachmentLoadSpan loadSpan) {
			// Flags are OR-ed, so nothing loaded here is dropped. For example, FileData false here
			// and true in loadSpan becomes true, and FileName true here and false there stays
			// true.
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			// SetState runs after all Load flags are merged. It takes loadSpan's State for every
			// member, including the ones that loadSpan does not load.
			this.FileName.SetState(loadSpan.FileName.State);
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.Guid.SetState(loadSpan.Guid.State);
		}

		/// <summary>
		/// Sets all <see cref="LoadSpanProperty"/>s to be loaded.
		/// </summary>
		public override void LoadAllProperties() {
			this.FileName.Load = true;
			this.FileType.Load = true;
			this.FileSize.Load = true;
			this.FileData.Load = true;
			this.Guid.Load = true;
		}
		#endregion
	}
}
