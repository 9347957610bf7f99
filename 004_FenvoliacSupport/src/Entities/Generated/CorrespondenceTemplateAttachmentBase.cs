namespace Fenvolia.cSupport.Entities.Generated
{
	using System;

	
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	
	/// <summary>
	/// Abstract generated base class for <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/>.
	/// </summary>
	public abstract class CorrespondenceTemplateAttachmentBase : EntityBase
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CorrespondenceTemplateAttachmentBase"/> class.
		/// </summary>
		public CorrespondenceTemplateAttachmentBase() : this(0)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CorrespondenceTemplateAttachmentBase"/> class.
		/// </summary>
		/// <param name="identifier">The unique identifier for this <see cref="CorrespondenceTemplateAttachment"/>.</param>
		public CorrespondenceTemplateAttachmentBase(int identifier) : this(identifier, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CorrespondenceTemplateAttachmentBase"/> class.
		/// </summary>
		/// <param name="identifier">The unique identifier for this <see cref="CorrespondenceTemplateAttachment"/>.</param>
		/// <param name="correspondenceTemplateAttachmentLoadSpan"></param>
		public CorrespondenceTemplateAttachmentBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan correspondenceTemplateAttachmentLoadSpan) : base(identifier)
		{
			if (correspondenceTemplateAttachmentLoadSpan == null)
			{
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan(false);
			}
			else
			{
				// A new span is built from the one given, so the field never refers to the
				// caller's own object. SetLoadSpan, by contrast, stores the instance it is given.
				this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan(correspondenceTemplateAttachmentLoadSpan);
			}
		}
						   
		#endregion
			
		#region Public Properties		
					   
		/// <summary>
		/// Gets the <see cref="Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan"/> instance.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan LoadSpan
		{
			get
			{
				// The field has no initializer, so it is still null while the base constructor
				// runs. This makes sure LoadSpan never returns null, even then.
				if (this.loadSpan == null)
				{
					this.loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan(false);
				}
				
				return this.loadSpan;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for FileName.
		/// </summary>
		protected string fileName = string.Empty;

		/// <summary>
		/// Gets or sets the FileName.
		/// </summary>
		public virtual string FileName
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FileName.State == LoadSpanState.Unloaded)
				{
					// A field not already requested is flagged for loading and the fetch is
					// logged. Because the flag stays set, later reads that still find it Unloaded
					// call Fill without logging again.
					if (!this.LoadSpan.FileName.Load)
					{					
						LogLazyLoad();
						this.loadSpan.FileName.Load = true;
					}
			
					CorrespondenceTemplateAttachmentService.Fill((CorrespondenceTemplateAttachment)this);
				}
				return this.fileName;
			}
			set
			{
				this.VerifyIsEditable();
				 
				// Null is stored as an empty string and the text is trimmed, so "report.pdf " is
				// kept and compared as "report.pdf".
				string newValue = value == null ? string.Empty : value.Trim();
					
				if (IsLoading)
				{
					this.LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileName.State == LoadSpanState.Unloaded || this.fileName != newValue)
				{
					// Writing an Unloaded field marks it Dirty even when the value equals the
					// default. An equal value on a Loaded field leaves the state as it is.
					this.LoadSpan.FileName.SetState(LoadSpanState.Dirty);
				}
				
				this.fileName = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for FileType.
		/// </summary>
		protected string fileType = string.Empty;

		/// <summary>
		/// Gets or sets the FileType.
		/// </summary>
		public virtual string FileType
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FileType.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.FileType.Load)
					{					
						LogLazyLoad();
						this.loadSpan.FileType.Load = true;
					}
			
					CorrespondenceTemplateAttachmentService.Fill((CorrespondenceTemplateAttachment)this);
				}
				return this.fileType;
			}
			set
			{
				this.VerifyIsEditable();
				 
				string newValue = value == null ? string.Empty : value.Trim();
					
				if (IsLoading)
				{
					this.LoadSpan.FileType.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileType.State == LoadSpanState.Unloaded || this.fileType != newValue)
				{
					this.LoadSpan.FileType.SetState(LoadSpanState.Dirty);
				}
				
				this.fileType = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for FileSize.
		/// </summary>
		protected int fileSize;

		/// <summary>
		/// Gets or sets the FileSize.
		/// </summary>
		public virtual int FileSize
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FileSize.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.FileSize.Load)
					{					
						LogLazyLoad();
						this.loadSpan.FileSize.Load = true;
					}
			
					CorrespondenceTemplateAttachmentService.Fill((CorrespondenceTemplateAttachment)this);
				}
				return this.fileSize;
			}
			set
			{
				this.VerifyIsEditable();
				 
				int newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileSize.State == LoadSpanState.Unloaded || this.fileSize != newValue)
				{
					this.LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
				}
				
				// Nothing here relates FileSize to the length of FileData. The two are set on
				// their own.
				this.fileSize = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for FileData.
		/// </summary>
		protected byte[] fileData;

		/// <summary>
		/// Gets or sets the FileData.
		/// </summary>
		public virtual byte[] FileData
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.FileData.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.FileData.Load)
					{					
						LogLazyLoad();
						this.loadSpan.FileData.Load = true;
					}
			
					CorrespondenceTemplateAttachmentService.Fill((CorrespondenceTemplateAttachment)this);
				}
				// No copy is made: the caller gets this entity's own array, so edits to its bytes
				// change the stored data without touching the field state. A new entity returns
				// null, since the field has no initializer.
				return this.fileData;
			}
			set
			{
				this.VerifyIsEditable();
				 
				byte[] newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.FileData.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.FileData.State == LoadSpanState.Unloaded || this.fileData != newValue)
				{
					// Arrays are compared by reference. Assigning a new array with the same bytes
					// marks FileData Dirty. Changing bytes inside the current array leaves the
					// state as it was.
					this.LoadSpan.FileData.SetState(LoadSpanState.Dirty);
				}
				
				this.fileData = newValue;
			}
		}
		
		/// <summary>
		/// Gets or sets the backing store for CorrespondenceGuid.
		/// </summary>
		protected Guid correspondenceGuid = Guid.Empty;

		/// <summary>
		/// Gets or sets the CorrespondenceGuid.
		/// </summary>
		public virtual Guid CorrespondenceGuid
		{
			get
			{
				if (!this.IsLoading && !this.IsNew && this.LoadSpan.CorrespondenceGuid.State == LoadSpanState.Unloaded)
				{
					if (!this.LoadSpan.CorrespondenceGuid.Load)
					{					
						LogLazyLoad();
						this.loadSpan.CorrespondenceGuid.Load = true;
					}
			
					CorrespondenceTemplateAttachmentService.Fill((CorrespondenceTemplateAttachment)this);
				}
				return this.correspondenceGuid;
			}
			set
			{
				this.VerifyIsEditable();
				 
				Guid newValue = value;
					
				if (IsLoading)
				{
					this.LoadSpan.CorrespondenceGuid.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CorrespondenceGuid.State == LoadSpanState.Unloaded || this.correspondenceGuid != newValue)
				{
					this.LoadSpan.CorrespondenceGuid.SetState(LoadSpanState.Dirty);
				}
				
				this.correspondenceGuid = newValue;
			}
		}
		

		/// <summary>
		/// Internal method to set the LoadSpan object.
		/// </summary>
		/// <param name="loadSpan">The new LoadSpan value.</param>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan loadSpan)
		{
			// Null is rejected, so once the constructor has set a span the field keeps one.
			if (loadSpan == null) throw new System.ArgumentNullException("loadSpan");
			// Unlike the constructor, this keeps the given instance itself, so the caller and this
			// attachment share one span from then on.
			this.loadSpan = loadSpan;
	   }
		#endregion
		
		#region Private Members
		
		/// <summary>
		/// Loadspan for <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/>.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan loadSpan;
		#endregion
		#region Overrides - EntityBase

		
		/// <summary>
		/// Sets the object to readonly.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
						
	   		}
		
		#endregion
	}
}
