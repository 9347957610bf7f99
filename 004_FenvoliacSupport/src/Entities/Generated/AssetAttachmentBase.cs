/*
 * Defines the stored fields of an asset attachment: file name, type, size, bytes and asset guid.
 * Each field has a protected backing field and a state entry in an AssetAttachmentLoadSpan.
 * Reading a field of a saved entity whose state is still Unloaded turns that field's Load flag on,
 * then passes the entity to AssetAttachmentService.Fill before returning the field. Writing a
 * field marks it Loaded while a load is running, and Dirty otherwise.
 */
using System;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Represents a base AssetAttachment entity.
	/// </summary>
	public abstract partial class AssetAttachmentBase : EntityBase
	{
		// private fields
		#region fileName
		
		private Fenvolia.cSupport.Entities.LoadSpans.AssetAttachmentLoadSpan loadSpan;
		
		/// <summary>
		/// Starts empty rather than null, and the setter keeps it non-null by turning null into
		/// empty.
		/// </summary>
		protected string fileName = string.Empty;

		/// <summary>
		/// Gets or sets the file name.
		/// </summary>
		public virtual string FileName
		{
			get
			{
				// Fill is reached only for a saved entity that is not loading and whose FileName
				// state is Unloaded. A new entity returns whatever was set, and the IsLoading test
				// stops this getter from calling Fill again during a load.
				if(!IsLoading && !IsNew && LoadSpan.FileName.State == LoadSpanState.Unloaded)
				{
					// The lazy-load log entry is written only while the Load flag is off. If the
					// flag is already on and the state is still Unloaded, Fill runs again without
					// a log entry.
					if(!LoadSpan.FileName.Load)
					{
						LogLazyLoad();
						this.loadSpan.FileName.Load = true;
					}
					
					// The cast requires the runtime type to be AssetAttachment or a subclass of
					// it; any other subclass of this base throws InvalidCastException here.
					AssetAttachmentService.Fill((AssetAttachment)this);
				}
				
				return fileName;
			}
			set
			{
				
				VerifyIsEditable();
				// Null becomes empty and other input is trimmed, so " a.pdf " is stored as
				// "a.pdf".
				string newValue = value == null ? string.Empty : value.Trim();
				if(IsLoading)
				{
					LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The trimmed value is what gets compared. If "a.pdf" is Loaded, setting "
					// a.pdf " leaves the state alone. A set on an Unloaded field marks it Dirty
					// even when the value is equal.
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
					
					AssetAttachmentService.Fill((AssetAttachment)this);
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
					
					AssetAttachmentService.Fill((AssetAttachment)this);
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
					if(LoadSpan.FileSize.State == LoadSpanState.Unloaded || fileSize != newValue)
					{
						LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
					}
				}
				
				fileSize = newValue;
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
					
					AssetAttachmentService.Fill((AssetAttachment)this);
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
					// On arrays, != compares references. Assigning a new array with the same bytes
					// marks Dirty, but changing bytes inside the current array and assigning it
					// again does not.
					if(LoadSpan.FileData.State == LoadSpanState.Unloaded || fileData != newValue)
					{
						LoadSpan.FileData.SetState(LoadSpanState.Dirty);
					}
				}
				
				fileData = newValue;
			}
		}
		#endregion
		
		#region assetGuid
		
		
		protected Guid assetGuid = Guid.Empty;

		/// <summary>
		/// Gets or sets the asset guid.
		/// </summary>
		public virtual Guid AssetGuid
		{
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.AssetGuid.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.AssetGuid.Load)
					{
						LogLazyLoad();
						this.loadSpan.AssetGuid.Load = true;
					}
					
					AssetAttachmentService.Fill((AssetAttachment)this);
				}
				
				return assetGuid;
			}
			set
			{
				
				VerifyIsEditable();
				Guid newValue = value;
				if(IsLoading)
				{
					LoadSpan.AssetGuid.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if(LoadSpan.AssetGuid.State == LoadSpanState.Unloaded || assetGuid != newValue)
					{
						LoadSpan.AssetGuid.SetState(LoadSpanState.Dirty);
					}
				}
				
				assetGuid = newValue;
			}
		}
		#endregion
		#region ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="AssetAttachmentBase"/> class.
		/// </summary>
		public AssetAttachmentBase()
			:this(0) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetAttachmentBase"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		public AssetAttachmentBase(int identifier)
			:this(identifier, (AssetAttachmentLoadSpan)null)
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AssetAttachmentBase"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="assetAttachmentLoadSpan">A <see cref="AssetAttachmentLoadSpan"/> that specifies the properties to load.</param>
		public AssetAttachmentBase(int identifier, AssetAttachmentLoadSpan assetAttachmentLoadSpan)
			:base(identifier)
		{
			// A null argument gets a default span built with false. A non-null one is passed to
			// the AssetAttachmentLoadSpan constructor, and that new instance is stored instead of
			// the caller's object.
			if(assetAttachmentLoadSpan == null)
			{
				this.loadSpan = new AssetAttachmentLoadSpan(false);
			}
			else
			{
				this.loadSpan = new AssetAttachmentLoadSpan(assetAttachmentLoadSpan);
			}
			
		}
		#endregion
		#region LoadSpan
		public AssetAttachmentLoadSpan LoadSpan
		{
			get
			{
				// Rebuilds a default span if the field is null, so every property can read its
				// state without checking for null.
				if(this.loadSpan == null)
				{
					this.loadSpan = new AssetAttachmentLoadSpan(false);
				}
				return this.loadSpan;
			}
		}
		#endregion
		#region SetLoadSpan
		internal void SetLoadSpan(AssetAttachmentLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			// Unlike the constructor, this stores the caller's own instance, so state changes made
			// later through the properties appear in that object.
			this.loadSpan = loadSpan;
		}
		#endregion
		
		
		#region SetReadOnly
		/// <summary>
		/// Adds nothing to the base behaviour; AssetAttachment's override reaches EntityBase
		/// through this.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
	}
}
