/*
 * Generated base load span for change template attachments, holding five scalar column flags: file
 * name, type, size, data and a guid. The flags are created on first read and bound to this span.
 * The copy constructor carries load flags across, Merge combines them with OR and passes states
 * across, and LoadAllProperties sets them all. LoadProperties and IsBaseDirty fold over the same
 * five columns.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ChangeTemplateAttachmentLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty fileName;
        private LoadSpanProperty fileType;
        private LoadSpanProperty fileSize;
        private LoadSpanProperty fileData;
		private LoadSpanProperty guid;
        /// <summary>
        /// Detached copy that takes the source's overall Load flag and its column load flags;
        /// column states are not copied.
        /// </summary>
        protected ChangeTemplateAttachmentLoadSpanBase(ChangeTemplateAttachmentLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;
            this.FileName.Load = loadSpan.FileName.Load;
            this.FileType.Load = loadSpan.FileType.Load;
            this.FileSize.Load = loadSpan.FileSize.Load;
            this.FileData.Load = loadSpan.FileData.Load;
            this.Guid.Load = loadSpan.Guid.Load; 
        }
        protected ChangeTemplateAttachmentLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : 
			base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        public LoadSpanProperty FileName
        {
            get
            {
                if(this.fileName == null)
                {
                    this.fileName = new LoadSpanProperty(this);
                }

                return this.fileName;
            }
        }
        public LoadSpanProperty FileType
        {
            get
            {
                if(this.fileType == null)
                {
                    this.fileType = new LoadSpanProperty(this);
                }

                return this.fileType;
            }
        }
        public LoadSpanProperty FileSize
        {
            get
            {
                if(this.fileSize == null)
                {
                    this.fileSize = new LoadSpanProperty(this);
                }

                return this.fileSize;
            }
        }
        /// <summary>
        /// FileData has its own flag apart from the other columns, so name, type and size can be
        /// requested with FileData.Load left false.
        /// </summary>
        public LoadSpanProperty FileData
        {
            get
            {
                if(this.fileData == null)
                {
                    this.fileData = new LoadSpanProperty(this);
                }

                return this.fileData;
            }
        }
        public LoadSpanProperty Guid
        {
            get
            {
                if(this.guid == null)
                {
                    this.guid = new LoadSpanProperty(this);
                }
                
                return this.guid; 
            }
        }

        /// <summary>
        /// True if at least one of the five columns is flagged. For example, with only Guid.Load
        /// set the result is true.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.FileName.Load || this.FileType.Load || this.FileSize.Load || this.FileData.Load || this.Guid.Load ;
            }
        }

        /// <summary>
        /// The first Dirty column found ends the check, and columns after it are not created.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return this.FileName.State.Equals(LoadSpanState.Dirty) || this.FileType.State.Equals(LoadSpanState.Dirty) || this.FileSize.State.Equals(LoadSpanState.Dirty) || this.FileData.State.Equals(LoadSpanState.Dirty) || this.Guid.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Takes the concrete attachment span. Because the flags are combined with OR, a column
        /// already requested here stays requested, and a column requested only in loadSpan is
        /// added.
        /// </summary>
        internal virtual void Merge(ChangeTemplateAttachmentLoadSpan loadSpan)
        {
            this.FileName.Load = this.FileName.Load || loadSpan.FileName.Load;
            this.FileType.Load = this.FileType.Load || loadSpan.FileType.Load;
            this.FileSize.Load = this.FileSize.Load || loadSpan.FileSize.Load;
            this.FileData.Load = this.FileData.Load || loadSpan.FileData.Load;
            this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load; 
            // Each column's state is passed across from loadSpan after the flags are merged,
            // regardless of the flag values.
            this.FileName.SetState(loadSpan.FileName.State);
            this.FileType.SetState(loadSpan.FileType.State);
            this.FileSize.SetState(loadSpan.FileSize.State);
            this.FileData.SetState(loadSpan.FileData.State);
            this.Guid.SetState(loadSpan.Guid.State);
        }
       
        /// <summary>
        /// Flags all five columns, including FileData; the span's own Load flag is left untouched.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.FileName.Load = true;
            this.FileType.Load = true;
            this.FileSize.Load = true;
            this.FileData.Load = true;
            this.Guid.Load = true;
        }
       }
}
