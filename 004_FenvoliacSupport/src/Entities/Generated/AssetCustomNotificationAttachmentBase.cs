/*
 * Holds the stored fields of a custom-notification attachment: file name, type, size, a guid and
 * the file bytes. Each has a state entry in an AssetCustomNotificationAttachmentLoadSpan. Reading
 * a field of a saved entity that is not loading, while its state is Unloaded, first turns that
 * field's Load flag on. It then hands the entity to AssetCustomNotificationAttachmentService.Fill
 * and returns the backing field. Writing calls VerifyIsEditable first, then marks the field Loaded
 * during a load, or Dirty when it was Unloaded or its value changes.
 */
using System;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Represents a base AssetCustomNotificationAttachment entity.
	/// </summary>
	public abstract partial class AssetCustomNotificationAttachmentBase : EntityBase
	{
		// private fields
		#region fileName
		
		private Fenvolia.cSupport.Entities.LoadSpans.AssetCustomNotificationAttachmentLoadSpan loadSpan;
		
		/// <summary>
		/// Initialized to empty so reads on a new entity never yield null; the setter maps null to
		/// empty as well.
		/// </summary>
		protected string fileName = string.Empty;

		/// <summary>
		/// Gets or sets the file name.
		/// </summary>
		public virtual string FileName
		{
			get
			{
				// All three conditions must hold before Fill is called. A new entity or one being
				// loaded returns the field directly, and a field that is Loaded or Dirty is never
				// fetched again.
				if(!IsLoading && !IsNew && LoadSpan.FileName.State == LoadSpanState.Unloaded)
				{
					// LogLazyLoad runs once per field, when the Load flag is first switched on. A
					// later read that still finds the state Unloaded calls Fill without logging.
					if(!LoadSpan.FileName.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileName.Load = true;
					}
					
					// Needs the runtime type to be AssetCustomNotificationAttachment or a
					// subclass; other subclasses of this abstract base throw InvalidCastException
					// on a lazy read.
					AssetCustomNotificationAttachmentService.Fill((AssetCustomNotificationAttachment)this);
				}
				
				return fileName;
			}
			set
			{
				
				VerifyIsEditable();
				// Trimming happens before the comparison below, so values that differ only in
				// outer whitespace count as unchanged.
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Example: with "report.pdf" Loaded, setting "report.pdf " keeps the state
					// Loaded, and setting "notes.pdf" marks it Dirty. Any set while the state is
					// Unloaded marks Dirty, even with an equal value.
					if(LoadSpan.FileName.State == LoadSpanState.Unloaded || fileName != newValue)
					{
						LoadSpan.FileName.SetState(LoadSpanState.Dirty);
					}
				}
				
				fileName = newValue;
			}
		}
		#endregion
		
		#region fileType
		
		
		protected string fileType = string.Empty;

		/// <summary>
		/// Gets or sets the file type.
		/// </summary>
		public virtual string FileType
		{
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.FileType.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.FileType.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileType.Load = true;
					}
					
					AssetCustomNotificationAttachmentService.Fill((AssetCustomNotificationAttachment)this);
				}
				
				return fileType;
			}
			set
			{
				
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.FileType.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if(LoadSpan.FileType.State == LoadSpanState.Unloaded || fileType != newValue)
					{
						LoadSpan.FileType.SetState(LoadSpanState.Dirty);
					}
				}
				
				fileType = newValue;
			}
		}
		#endregion
		
		#region fileSize
		
		
		protected int fileSize;

		/// <summary>
		/// Gets or sets the file size.
		/// </summary>
		public virtual int FileSize
		{
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.FileSize.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.FileSize.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileSize.Load = true;
					}
					
					AssetCustomNotificationAttachmentService.Fill((AssetCustomNotificationAttachment)this);
				}
				
				return fileSize;
			}
			set
			{
				
				VerifyIsEditable();
				int newValue = value;
				if(IsLoading)
				{
					LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Ints compare by value, so writing 2048 over a Loaded 2048 leaves the state
					// unchanged.
					if(LoadSpan.FileSize.State == LoadSpanState.Unloaded || fileSize != newValue)
					{
						LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
					}
				}
				
				fileSize = newValue;
			}
		}
		#endregion
		
		#region guid
		
		
		protected Guid guid = Guid.Empty;

		/// <summary>
		/// Gets or sets the guid.
		/// </summary>
		public virtual Guid Guid
		{
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						this.loadSpan.Guid.Load = true;
					}
					
					AssetCustomNotificationAttachmentService.Fill((AssetCustomNotificationAttachment)this);
				}
				
				return guid;
			}
			set
			{
				
				VerifyIsEditable();
				Guid newValue = value;
				if(IsLoading)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Guids compare by value, so assigning an equal guid to a Loaded field leaves
					// it clean.
					if(LoadSpan.Guid.State == LoadSpanState.Unloaded || guid != newValue)
					{
						LoadSpan.Guid.SetState(LoadSpanState.Dirty);
					}
				}
				
				guid = newValue;
			}
		}
		#endregion
		
		#region fileData
		
		
		protected byte[] fileData;

		/// <summary>
		/// Gets or sets the file data.
		/// </summary>
		public virtual byte[] FileData
		{
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.FileData.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.FileData.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileData.Load = true;
					}
					
					AssetCustomNotificationAttachmentService.Fill((AssetCustomNotificationAttachment)this);
				}
				
				return fileData;
			}
			set
			{
				
				VerifyIsEditable();
				byte[] newValue = value;
				if(IsLoading)
				{
					LoadSpan.FileData.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// Array inequality compares references. A different array with identical bytes
					// marks Dirty, while edits made inside the existing array are not detected by
					// this setter.
					if(LoadSpan.FileData.State == LoadSpanState.Unloaded || fileData != newValue)
					{
						LoadSpan.FileData.SetState(LoadSpanState.Dirty);
					}
				}
				
				fileData = newValue;
			}
		}
		#endregion
		#region ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="AssetCustomNotificationAttachmentBase"/> class.
		/// </summary>
		public AssetCustomNotificationAttachmentBase()
			:this(0) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetCustomNotificationAttachmentBase"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		public AssetCustomNotificationAttachmentBase(int identifier)
			:this(identifier, (AssetCustomNotificationAttachmentLoadSpan)null)
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetCustomNotificationAttachmentBase"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="assetCustomNotificationAttachmentLoadSpan">A <see cref="AssetCustomNotificationAttachmentLoadSpan"/> that specifies the properties to load.</param>
		public AssetCustomNotificationAttachmentBase(int identifier, AssetCustomNotificationAttachmentLoadSpan assetCustomNotificationAttachmentLoadSpan)
			:base(identifier)
		{
			// A null span is replaced by a default one built with false. Otherwise the stored span
			// is a new instance built from the argument, not the caller's object.
			if(assetCustomNotificationAttachmentLoadSpan == null)
			{
				this.loadSpan = new AssetCustomNotificationAttachmentLoadSpan(false);
			}
			else
			{
				this.loadSpan = new AssetCustomNotificationAttachmentLoadSpan(assetCustomNotificationAttachmentLoadSpan);
			}
			
		}
		#endregion
		#region LoadSpan
		public AssetCustomNotificationAttachmentLoadSpan LoadSpan
		{
			get
			{
				// Recreates a default span whenever the field is null, so the property accessors
				// can rely on a non-null span.
				if(this.loadSpan == null)
				{
					this.loadSpan = new AssetCustomNotificationAttachmentLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		#endregion
		#region SetLoadSpan
		internal void SetLoadSpan(AssetCustomNotificationAttachmentLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			// Stores the given instance itself, unlike the constructor, so later state changes
			// through the properties show in the caller's object.
			this.loadSpan = loadSpan;
		}
		#endregion
		
		
		#region SetReadOnly
		/// <summary>
		/// Passes straight to EntityBase; the derived AssetCustomNotificationAttachment override
		/// calls into this.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
	}
}
