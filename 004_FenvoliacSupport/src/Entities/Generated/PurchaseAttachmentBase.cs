/*
 * Holds an attachment's file name, type, size, number, raw bytes and creation date. Each field is
 * loaded on first read via PurchaseAttachmentService.Fill, and its state is tracked in a
 * PurchaseAttachmentLoadSpan. The span is created by the constructor and read through the LoadSpan
 * property, which never returns null. Getters fill only a saved entity outside a load. Setters
 * verify editability, trim strings, and mark a field Loaded during a load, or Dirty when it was
 * never loaded or its value changes. No child entities are held, so read-only marking stays with
 * the entity itself.
 */
using System;
using System.CodeDom;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// The purpose of this class is to provide an implementation of purchase_attachment
	/// </summary>
	public abstract class PurchaseAttachmentBase : EntityBase
	{		
		#region Instance Fields

		protected string fileName = string.Empty;
		protected string fileType = string.Empty;
		/// <summary>
		/// fileSize is set on its own; nothing here derives it from the length of fileData.
		/// </summary>
		protected int fileSize;
		protected string number = string.Empty;
		/// <summary>
		/// fileData starts null, unlike the string fields, so FileData returns null for a new
		/// attachment.
		/// </summary>
		protected byte[] fileData;
		protected DateTime createdDate = DateTime.MinValue;

		private PurchaseAttachmentLoadSpan loadSpan;

		#endregion
		
		#region Constructors		

		public PurchaseAttachmentBase() : this(0)
		{
		}

        public PurchaseAttachmentBase(int identifier) : this(identifier, null)
		{
		}

        /// <summary>
        /// Stores a new span instance, constructed from the given one or built with false when none
        /// is supplied.
        /// </summary>
        public PurchaseAttachmentBase(int identifier, PurchaseAttachmentLoadSpan purchaseAttachmentLoadSpan) : base(identifier)
		{
			if (purchaseAttachmentLoadSpan == null)
			{
				this.loadSpan = new PurchaseAttachmentLoadSpan(false);
			}
			else
			{
				this.loadSpan = new PurchaseAttachmentLoadSpan(purchaseAttachmentLoadSpan);
			}
		}
		#endregion
		
		#region Instance Properties
		
		public PurchaseAttachmentLoadSpan LoadSpan
		{
			get
			{
				if (this.loadSpan == null)
				{
					this.loadSpan = new PurchaseAttachmentLoadSpan(false);
				}

				return this.loadSpan;
			}
		}

		public virtual string FileName
		{
			get
			{
				// A fill happens only when the attachment is saved, not loading, and its FileName
				// state is NotLoaded. The Load flag is raised and logged once before the service
				// call.
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.FileName.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileName.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FileName.Load = true;
					}

					// The cast requires the runtime type to be PurchaseAttachment; afterwards the
					// getter returns whatever the fill left in the backing field.
					PurchaseAttachmentService.Fill((PurchaseAttachment)this);
				}
            
				return this.fileName;
			}
			set
			{
                this.VerifyIsEditable();
				string val = value == null ? string.Empty : value.Trim();
		
				if (this.IsLoading)
				{
					this.LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileName.State == LoadSpanState.NotLoaded || this.fileName != val)
				{
					this.LoadSpan.FileName.SetState(LoadSpanState.Dirty);
				}
		
				this.fileName = val;
			}
		}

		public virtual string FileType
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.FileType.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileType.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FileType.Load = true;
					}

					PurchaseAttachmentService.Fill((PurchaseAttachment)this);
				}
            
				return this.fileType;
			}
			set
			{
                this.VerifyIsEditable();
				string val = value == null ? string.Empty : value.Trim();
		
				if (this.IsLoading)
				{
					this.LoadSpan.FileType.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileType.State == LoadSpanState.NotLoaded || this.fileType != val)
				{
					this.LoadSpan.FileType.SetState(LoadSpanState.Dirty);
				}
		
				this.fileType = val;
			}
		}

		public virtual int FileSize
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.FileSize.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileSize.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FileSize.Load = true;
					}

					PurchaseAttachmentService.Fill((PurchaseAttachment)this);
				}
            
				return this.fileSize;
			}
			set
			{
                this.VerifyIsEditable();
				int val = value;
		
				if (this.IsLoading)
				{
					this.LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileSize.State == LoadSpanState.NotLoaded || this.fileSize != val)
				{
					// Integers compare by value: setting 2048 over a loaded 2048 changes nothing,
					// but any size assigned to a NotLoaded field marks it Dirty.
					this.LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
				}
		
				this.fileSize = val;
			}
		}

		public virtual string Number
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.Number.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.Number.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Number.Load = true;
					}

					PurchaseAttachmentService.Fill((PurchaseAttachment)this);
				}
            
				return this.number;
			}
			set
			{
                this.VerifyIsEditable();
				string val = value == null ? string.Empty : value.Trim();
		
				if (this.IsLoading)
				{
					this.LoadSpan.Number.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Number.State == LoadSpanState.NotLoaded || this.number != val)
				{
					this.LoadSpan.Number.SetState(LoadSpanState.Dirty);
				}
		
				this.number = val;
			}
		}

		public virtual byte[] FileData
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.FileData.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.FileData.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.FileData.Load = true;
					}

					PurchaseAttachmentService.Fill((PurchaseAttachment)this);
				}
            
				return this.fileData;
			}
			set
			{
                this.VerifyIsEditable();
				byte[] val = value;
		
				if (this.IsLoading)
				{
					this.LoadSpan.FileData.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileData.State == LoadSpanState.NotLoaded || this.fileData != val)
				{
					// Arrays compare by reference here. A different array holding the same bytes
					// marks the field Dirty, while changing bytes inside the array already stored
					// leaves the state as it is.
					this.LoadSpan.FileData.SetState(LoadSpanState.Dirty);
				}
		
				// The array reference itself is stored, not a copy of its contents.
				this.fileData = val;
			}
		}

		public virtual DateTime CreatedDate
		{
			get
			{
				if (!this.IsLoading && !this.IsNew &&  this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded)
				{
					if (!this.LoadSpan.CreatedDate.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}

					PurchaseAttachmentService.Fill((PurchaseAttachment)this);
				}
            
				return this.createdDate;
			}
			set
			{
                this.VerifyIsEditable();
				DateTime val = value;
		
				if (this.IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || this.createdDate != val)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
		
				this.createdDate = val;
			}
		}
		#endregion

		#region Instance Methods

		/// <summary>
		/// Stores the given span object itself so a parent entity can share its sub-span; null
		/// throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(PurchaseAttachmentLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			this.loadSpan = loadSpan;
		}

        /// <summary>
        /// Only the EntityBase behaviour applies, as this entity holds no child entity to cascade
        /// to.
        /// </summary>
        internal override void SetReadOnly()
		{
            base.SetReadOnly();
		}
		#endregion
	}
}
