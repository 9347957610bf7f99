/*
 * Holds the stored fields of a problem attachment and loads them lazily through a per-field load
 * span. The fields are its file name, type, size, number, raw bytes and created date. A getter on
 * a saved entity outside a load calls ProblemAttachmentService.Fill while that field is NotLoaded,
 * then returns the backing field. A setter checks editability, marks the field Loaded during a
 * load or Dirty when it was never loaded or its value changed, and stores it. The attachment holds
 * no related entities, so SetReadOnly only defers to EntityBase.
 */
namespace Fenvolia.cSupport.Entities.Generated {
	using System;

	/// <summary>
	/// Getters cast this to ProblemAttachment for Fill, so a concrete instance of another type
	/// makes that cast throw.
	/// </summary>
	public abstract class ProblemAttachmentBase : EntityBase {
		public ProblemAttachmentBase() : this(0) {}
		public ProblemAttachmentBase(int identifier) : this(identifier, null) {}

		protected string fileName = String.Empty;
		protected string fileType = String.Empty;
		protected int fileSize = 0;
		protected string number = String.Empty;
		/// <summary>
		/// Starts null, and the setter does not normalise null. FileData can therefore return null
		/// on a new entity or after a null assignment, unlike the string fields, which default to
		/// empty.
		/// </summary>
		protected byte[] fileData = null;
		protected DateTime createdDate = DateTime.MinValue;
		private Fenvolia.cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan loadSpan = null;

		/// <summary>
		/// A null span is replaced by one built with false; a supplied one is passed to the span's
		/// constructor to create the instance kept here.
		/// </summary>
		public ProblemAttachmentBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan problemAttachmentLoadSpan) : base(identifier) {
			if (problemAttachmentLoadSpan == null) {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan(false);
			}
			else {
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan(problemAttachmentLoadSpan);
			}
		}
		public Fenvolia.cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan LoadSpan {
			get {
				if (this.loadSpan == null) {
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		public virtual string FileName {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.FileName.Load) {
						this.LogLazyLoad();
						this.loadSpan.FileName.Load = true;
					}
					// Any read of a field that is still NotLoaded reaches Fill. So reading
					// FileName, FileType and FileData in turn can call Fill up to three times if
					// earlier calls leave the later fields NotLoaded.
					Fenvolia.cSupport.Services.ProblemAttachmentService.Fill((ProblemAttachment)this);
				}
				return this.fileName;
			}
			set {
				this.VerifyIsEditable();
				// Null becomes empty and other values are trimmed, so ' report.txt ' is stored and
				// compared as 'report.txt'.
				string value2 = value == null ? String.Empty : value.Trim();
				if (this.IsLoading) {
					this.LoadSpan.FileName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.fileName != value2) {
					this.LoadSpan.FileName.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.fileName = value2;
			}
		}
		public virtual string FileType {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.FileType.Load) {
						this.LogLazyLoad();
						this.loadSpan.FileType.Load = true;
					}
					Fenvolia.cSupport.Services.ProblemAttachmentService.Fill((ProblemAttachment)this);
				}
				return this.fileType;
			}
			set {
				this.VerifyIsEditable();
				string value2 = value == null ? String.Empty : value.Trim();
				if (this.IsLoading) {
					this.LoadSpan.FileType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.fileType != value2) {
					this.LoadSpan.FileType.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.fileType = value2;
			}
		}
		public virtual int FileSize {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.FileSize.Load) {
						this.LogLazyLoad();
						this.loadSpan.FileSize.Load = true;
					}
					Fenvolia.cSupport.Services.ProblemAttachmentService.Fill((ProblemAttachment)this);
				}
				return this.fileSize;
			}
			set {
				this.VerifyIsEditable();
				// Setting FileSize to 0 on a never-loaded attachment still marks it Dirty, because
				// the NotLoaded test is checked before the value comparison.
				int value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.FileSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.fileSize != value2) {
					this.LoadSpan.FileSize.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.fileSize = value2;
			}
		}
		public virtual string Number {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.Number.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.Number.Load) {
						this.LogLazyLoad();
						this.loadSpan.Number.Load = true;
					}
					Fenvolia.cSupport.Services.ProblemAttachmentService.Fill((ProblemAttachment)this);
				}
				return this.number;
			}
			set {
				this.VerifyIsEditable();
				// Same normalisation as FileName: null to empty, otherwise trimmed.
				string value2 = value == null ? String.Empty : value.Trim();
				if (this.IsLoading) {
					this.LoadSpan.Number.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Number.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.number != value2) {
					this.LoadSpan.Number.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.number = value2;
			}
		}
		public virtual byte[] FileData {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.FileData.Load) {
						this.LogLazyLoad();
						this.loadSpan.FileData.Load = true;
					}
					Fenvolia.cSupport.Services.ProblemAttachmentService.Fill((ProblemAttachment)this);
				}
				return this.fileData;
			}
			set {
				this.VerifyIsEditable();
				// Arrays are compared by reference. Assigning a different array with identical
				// bytes marks FileData Dirty, while assigning the same array instance to a loaded
				// field leaves its state as it is.
				byte[] value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.FileData.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.fileData != value2) {
					this.LoadSpan.FileData.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.fileData = value2;
			}
		}
		public virtual DateTime CreatedDate {
			get {
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded) {
					if (!this.LoadSpan.CreatedDate.Load) {
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					Fenvolia.cSupport.Services.ProblemAttachmentService.Fill((ProblemAttachment)this);
				}
				return this.createdDate;
			}
			set {
				this.VerifyIsEditable();
				// DateTime comparison ignores Kind, so a value with the same ticks but a different
				// Kind does not make a loaded CreatedDate Dirty.
				DateTime value2 = value;
				if (this.IsLoading) {
					this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CreatedDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded || this.createdDate != value2) {
					this.LoadSpan.CreatedDate.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}
				this.createdDate = value2;
			}
		}

        /// <summary>
        /// Stores the given instance, sharing it with the caller, whereas the constructor builds a
        /// new one from a supplied span. Null is rejected.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan loadSpan) {
			if (loadSpan == null) {
				throw new System.ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// Only the base behaviour applies, since this entity holds no related entities to cascade
		/// to.
		/// </summary>
		internal override void SetReadOnly() {
			base.SetReadOnly();
		}
	}
}
