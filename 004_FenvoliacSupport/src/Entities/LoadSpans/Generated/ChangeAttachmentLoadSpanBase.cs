/*
 * Records which of six simple fields of a ChangeAttachment should be fetched. There are no nested
 * entity spans, so copying and merging never recurse. Each LoadSpanProperty is created on first
 * getter access with this span as owner. The copy constructor, LoadProperties, IsBaseDirty, Merge
 * and LoadAllProperties walk the six members in the same order. The derived
 * ChangeAttachmentLoadSpan forwards to these without adding members.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    using System;
    using System.Security;

    /// <summary>
    /// The auto-generated LoadSpan base class for the ChangeAttachment entity.
    /// </summary>
	public abstract class ChangeAttachmentLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty fileName;
		private LoadSpanProperty fileType;
		private LoadSpanProperty fileSize;
		private LoadSpanProperty number;
		private LoadSpanProperty fileData;
		private LoadSpanProperty createdDate;

		/// <summary>
		/// Copy constructor. Chaining to this(false, null) gives the copy no instantiating span,
		/// then every flag is copied from the source.
		/// </summary>
		protected ChangeAttachmentLoadSpanBase(ChangeAttachmentLoadSpanBase loadSpan)
			:
				this(false, null)
		{
			// Every flag is copied as it is, true or false. Reading each source getter creates
			// that property on the source if it was absent.
			this.Load = loadSpan.Load;
			this.FileName.Load = loadSpan.FileName.Load;
			this.FileType.Load = loadSpan.FileType.Load;
			this.FileSize.Load = loadSpan.FileSize.Load;
			this.Number.Load = loadSpan.Number.Load;
			this.FileData.Load = loadSpan.FileData.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
		}

		protected ChangeAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// A LoadSpanProperty representing the FileName property 
		/// </summary>
		public LoadSpanProperty FileName
		{
			get
			{
				if (this.fileName == null) 
				{
					// The first access creates the property owned by this span. Later calls return
					// the same instance, so flags set through it persist.
					this.fileName = new LoadSpanProperty(this);
				}

				return this.fileName; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the FileType property 
		/// </summary>
		public LoadSpanProperty FileType
		{
			get
			{
				if (this.fileType == null) 
				{
					this.fileType = new LoadSpanProperty(this);
				}

				return this.fileType; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the FileSize property 
		/// </summary>
		public LoadSpanProperty FileSize
		{
			get
			{
				if (this.fileSize == null) 
				{
					this.fileSize = new LoadSpanProperty(this);
				}

				return this.fileSize; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the Number property 
		/// </summary>
		public LoadSpanProperty Number
		{
			get
			{
				if (this.number == null) 
				{
					this.number = new LoadSpanProperty(this);
				}

				return this.number; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the FileData property 
		/// </summary>
		public LoadSpanProperty FileData
		{
			get
			{
				if (this.fileData == null) 
				{
					this.fileData = new LoadSpanProperty(this);
				}

				return this.fileData; 
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the CreatedDate property 
		/// </summary>
		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (this.createdDate == null) 
				{
					this.createdDate = new LoadSpanProperty(this);
				}

				return this.createdDate; 
			}
		}

		internal virtual bool LoadProperties
		{
			get
			{
				// True if any of the six fields is requested. It stops at the first true, and each
				// getter reached creates its property.
				return this.FileName.Load || this.FileType.Load || this.FileSize.Load || this.Number.Load || this.FileData.Load || this.CreatedDate.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Dirty when any field's State equals LoadSpanState.Dirty; this span's own state
				// is not checked.
				return this.FileName.State.Equals(LoadSpanState.Dirty) ||       
                       this.FileType.State.Equals(LoadSpanState.Dirty) ||       
                       this.FileSize.State.Equals(LoadSpanState.Dirty) ||       
                       this.Number.State.Equals(LoadSpanState.Dirty) ||       
                       this.FileData.State.Equals(LoadSpanState.Dirty) ||       
                       this.CreatedDate.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Union of requests. For example, FileData false here and true in loadSpan becomes true,
		/// while true here and false there stays true. No flag is cleared.
		/// </summary>
		internal virtual void Merge(ChangeAttachmentLoadSpan loadSpan)
		{
			this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
			this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
			this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
			this.Number.Load = this.Number.Load || loadSpan.Number.Load;
			this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			// States are copied only after all six load flags are merged, for every field
			// regardless of whether it is requested.
			this.FileName.SetState(loadSpan.FileName.State);
			this.FileType.SetState(loadSpan.FileType.State);
			this.FileSize.SetState(loadSpan.FileSize.State);
			this.Number.SetState(loadSpan.Number.State);
			this.FileData.SetState(loadSpan.FileData.State);
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
		}

        /// <summary>
        /// Sets all the LoadSpan properties of the <see cref="ChangeAttachmentLoadSpan"/> to true.
        /// </summary>
        public override void LoadAllProperties()
        { 
			// Sets all six field flags. This span's own Load flag is not changed by this method.
			this.FileName.Load = true;
			this.FileType.Load = true;
			this.FileSize.Load = true;
			this.Number.Load = true;
			this.FileData.Load = true;
			this.CreatedDate.Load = true;
        }
	}
}
