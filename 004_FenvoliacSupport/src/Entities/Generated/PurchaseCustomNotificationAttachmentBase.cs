/*
 * Abstract base for a notification file attachment whose FileName, FileType, FileSize, FileData
 * and Guid load lazily through PurchaseCustomNotificationAttachmentService.Fill. Each getter
 * fetches only for a persisted entity outside a load whose field state is NotLoaded, and marks
 * that field's Load flag and logs the first time. Each setter calls VerifyIsEditable, then records
 * Loaded while the loader writes, or Dirty when a value is new or the field was never loaded. All
 * state lives in one load span, either built in the constructor or swapped in through SetLoadSpan.
 */
using System;

using Fenvolia.cSupport.Data;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;



namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class PurchaseCustomNotificationAttachmentBase : EntityBase
	{


  		public PurchaseCustomNotificationAttachmentBase() : this(0) {}


		public PurchaseCustomNotificationAttachmentBase(int identifier) : this(identifier, null) { }		
		/// <summary>
		/// A null span gives a fresh span built with false. A supplied span is used only as the
		/// source for a new one.
		/// </summary>
		public PurchaseCustomNotificationAttachmentBase(int identifier, PurchaseCustomNotificationAttachmentLoadSpan purchaseCustomNotificationAttachmentLoadSpan) : base(identifier) 
		{
			if (purchaseCustomNotificationAttachmentLoadSpan == null)
			{
				this.loadSpan = new PurchaseCustomNotificationAttachmentLoadSpan(false);
				return;
			}
			this.loadSpan = new PurchaseCustomNotificationAttachmentLoadSpan(purchaseCustomNotificationAttachmentLoadSpan);
		}



		private PurchaseCustomNotificationAttachmentLoadSpan loadSpan;
		/// <summary>
		/// Lazily recreates a missing span, so the state checks in every getter and setter never
		/// see null.
		/// </summary>
		public PurchaseCustomNotificationAttachmentLoadSpan LoadSpan
		{
      		get
      		{
				if (this.loadSpan == null)
				{
					this.loadSpan = new PurchaseCustomNotificationAttachmentLoadSpan(false);
				}
				return this.loadSpan;
			}
		}



        protected string fileName = string.Empty;

 		public virtual string FileName
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				// An entity that is new or being loaded returns the raw field. Otherwise, while
				// FileName is NotLoaded, Fill is called on the instance cast to
				// PurchaseCustomNotificationAttachment.
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FileName.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileName.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileName.Load = true;
					}
					PurchaseCustomNotificationAttachmentService.Fill((PurchaseCustomNotificationAttachment)this);
				}
				return this.fileName;
			}

			set
			{
				VerifyIsEditable();

				// Null is stored as empty and whitespace is trimmed, so " a.pdf " and "a.pdf"
				// compare equal and do not make a loaded field Dirty.
				string newValue = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileName.State == LoadSpanState.NotLoaded || this.fileName != newValue)
				{
					this.LoadSpan.FileName.SetState(LoadSpanState.Dirty);
				}

				this.fileName = newValue;
			}
		}


        protected string fileType = string.Empty;

 		public virtual string FileType
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FileType.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileType.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileType.Load = true;
					}
					PurchaseCustomNotificationAttachmentService.Fill((PurchaseCustomNotificationAttachment)this);
				}
				return this.fileType;
			}

			set
			{
				VerifyIsEditable();

				string newValue = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.FileType.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileType.State == LoadSpanState.NotLoaded || this.fileType != newValue)
				{
					this.LoadSpan.FileType.SetState(LoadSpanState.Dirty);
				}

				this.fileType = newValue;
			}
		}


        /// <summary>
        /// Defaults to 0 until it is loaded or set.
        /// </summary>
        protected int fileSize;

 		public virtual int FileSize
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FileSize.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileSize.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileSize.Load = true;
					}
					PurchaseCustomNotificationAttachmentService.Fill((PurchaseCustomNotificationAttachment)this);
				}
				return this.fileSize;
			}

			set
			{
				VerifyIsEditable();

				int newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileSize.State == LoadSpanState.NotLoaded || this.fileSize != newValue)
				{
					this.LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
				}

				this.fileSize = newValue;
			}
		}


        /// <summary>
        /// Stays null until it is loaded or set. The setter compares arrays by reference, so
        /// assigning a different array with identical bytes marks the field Dirty, while changing
        /// the current array in place does not.
        /// </summary>
        protected byte[] fileData;

 		public virtual byte[] FileData
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.FileData.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileData.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileData.Load = true;
					}
					PurchaseCustomNotificationAttachmentService.Fill((PurchaseCustomNotificationAttachment)this);
				}
				return this.fileData;
			}

			set
			{
				VerifyIsEditable();

				byte[] newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.FileData.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileData.State == LoadSpanState.NotLoaded || this.fileData != newValue)
				{
					this.LoadSpan.FileData.SetState(LoadSpanState.Dirty);
				}

				this.fileData = newValue;
			}
		}


        /// <summary>
        /// Guid.Empty until it is loaded or set.
        /// </summary>
        protected System.Guid guid = System.Guid.Empty;

 		public virtual System.Guid Guid
 		{
		 	[System.Diagnostics.DebuggerStepThrough()]
      		get
      		{
				if(!this.IsLoading && !this.IsNew && this.LoadSpan.Guid.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
					PurchaseCustomNotificationAttachmentService.Fill((PurchaseCustomNotificationAttachment)this);
				}
				return this.guid;
			}

			set
			{
				VerifyIsEditable();

				System.Guid newValue = value;
				if (this.IsLoading)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Guid.State == LoadSpanState.NotLoaded || this.guid != newValue)
				{
					this.LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}

				this.guid = newValue;
			}
		}


		/// <summary>
		/// Stores the given span directly rather than a copy, so it can be shared. Null throws
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// No related entities are held here, so only the base read-only state is set.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

		}
	}
}
