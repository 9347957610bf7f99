/*
 * Holds a service contract attachment's persisted members (file name, type, size, bytes, creation
 * date and a Guid), each loaded on demand and tracked for changes through its own entry in a
 * ServiceContractAttachmentLoadSpan. A getter calls ServiceContractAttachmentService.Fill when the
 * entity is neither new nor loading and that member's entry is still Unloaded. A setter marks the
 * entry Loaded while IsLoading is true, and Dirty otherwise if the value changed or was never
 * read. The span is built in the constructor and can be replaced through SetLoadSpan.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class ServiceContractAttachmentBase : EntityBase
	{
		protected string fileName = String.Empty;
		protected string fileType = String.Empty;
		protected Int32 fileSize;
		protected byte[] fileData;
		protected DateTime createdDate = DateTime.MinValue;
		protected Guid guid = Guid.Empty;

		public ServiceContractAttachmentBase() : this(0)
		{
		}
		public ServiceContractAttachmentBase(Int32 identifier) : this(identifier, null)
		{
		}


		/// <summary>
		/// Both shorter constructors end here with a null span, so a default span is built. A
		/// supplied span is passed to a new ServiceContractAttachmentLoadSpan instead of being
		/// stored, unlike SetLoadSpan, which keeps the given instance.
		/// </summary>
		public ServiceContractAttachmentBase(Int32 identifier, ServiceContractAttachmentLoadSpan serviceContractAttachmentLoadSpan) : base(identifier)
		{
			if(serviceContractAttachmentLoadSpan == null)
			{
				loadSpan = new ServiceContractAttachmentLoadSpan(false);
			}
			else
			{
				loadSpan = new ServiceContractAttachmentLoadSpan(serviceContractAttachmentLoadSpan);
			}
		}

		private ServiceContractAttachmentLoadSpan loadSpan;
		public ServiceContractAttachmentLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new ServiceContractAttachmentLoadSpan(false);
				}
				return loadSpan;
			}
		}



		public virtual string FileName
		{
			get
			{
				// A read fetches only while the entry is Unloaded. A setter run under IsLoading
				// marks the entry Loaded, and after that reads return the field directly.
				if (!IsLoading && !IsNew && LoadSpan.FileName.State == LoadSpanState.Unloaded)
				{
					// LogLazyLoad runs only on the first such read, while the Load flag is still
					// false. Fill is still called on every read until the entry leaves Unloaded.
					if (!LoadSpan.FileName.Load)
					{
						LogLazyLoad();
						loadSpan.FileName.Load = true;
					}
					ServiceContractAttachmentService.Fill(this as ServiceContractAttachment);
				}
				return fileName;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes String.Empty and whitespace is trimmed, so "  a.pdf " is stored as
				// "a.pdf", and the change test uses this normalized value.
				string newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.FileName.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileName.State == LoadSpanState.Unloaded || this.fileName != newValue)
				{
					// An Unloaded entry is marked Dirty even if the new value equals the field,
					// since the field then holds only its default. A Loaded entry holding "a.pdf"
					// that is assigned "a.pdf" again stays Loaded.
					LoadSpan.FileName.SetState(LoadSpanState.Dirty);
				}
				this.fileName = newValue;
			}
		}

		public virtual string FileType
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.FileType.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FileType.Load)
					{
						LogLazyLoad();
						loadSpan.FileType.Load = true;
					}
					ServiceContractAttachmentService.Fill(this as ServiceContractAttachment);
				}
				return fileType;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.FileType.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileType.State == LoadSpanState.Unloaded || this.fileType != newValue)
				{
					LoadSpan.FileType.SetState(LoadSpanState.Dirty);
				}
				this.fileType = newValue;
			}
		}

		public virtual Int32 FileSize
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.FileSize.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FileSize.Load)
					{
						LogLazyLoad();
						loadSpan.FileSize.Load = true;
					}
					ServiceContractAttachmentService.Fill(this as ServiceContractAttachment);
				}
				return fileSize;
			}
			set
			{
				VerifyIsEditable();
				Int32 newValue = value;
				if (IsLoading)
				{
					LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileSize.State == LoadSpanState.Unloaded || this.fileSize != newValue)
				{
					LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
				}
				this.fileSize = newValue;
			}
		}

		public virtual byte[] FileData
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.FileData.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.FileData.Load)
					{
						LogLazyLoad();
						loadSpan.FileData.Load = true;
					}
					ServiceContractAttachmentService.Fill(this as ServiceContractAttachment);
				}
				return fileData;
			}
			set
			{
				VerifyIsEditable();
				byte[] newValue = value;
				if (IsLoading)
				{
					LoadSpan.FileData.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.FileData.State == LoadSpanState.Unloaded || this.fileData != newValue)
				{
					// Arrays are compared by reference. A different array with the same bytes
					// marks Dirty, while editing the returned array in place passes through no
					// setter and changes no state.
					LoadSpan.FileData.SetState(LoadSpanState.Dirty);
				}
				this.fileData = newValue;
			}
		}

		public virtual DateTime CreatedDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						loadSpan.CreatedDate.Load = true;
					}
					ServiceContractAttachmentService.Fill(this as ServiceContractAttachment);
				}
				return createdDate;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;
				if (IsLoading)
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.CreatedDate.State == LoadSpanState.Unloaded || this.createdDate != newValue)
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				this.createdDate = newValue;
			}
		}

		public virtual Guid Guid
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Guid.Load)
					{
						LogLazyLoad();
						loadSpan.Guid.Load = true;
					}
					ServiceContractAttachmentService.Fill(this as ServiceContractAttachment);
				}
				return guid;
			}
			set
			{
				VerifyIsEditable();
				Guid newValue = value;
				if (IsLoading)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Guid.State == LoadSpanState.Unloaded || this.guid != newValue)
				{
					LoadSpan.Guid.SetState(LoadSpanState.Dirty);
				}
				this.guid = newValue;
			}
		}


		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		/// <summary>
		/// Stores the given span instance itself, so the caller and this entity share it. A null
		/// span is rejected with ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ServiceContractAttachmentLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
	}
}
