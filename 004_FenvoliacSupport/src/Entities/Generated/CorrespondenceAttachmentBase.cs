/*
 * Holds the stored fields of an attachment (file name, type, size, raw bytes and the owning
 * correspondence's Guid) and tracks each one through its own entry in a
 * CorrespondenceAttachmentLoadSpan. Each getter checks whether the entity is stored, is not being
 * loaded and has that entry still Unloaded. If so, it flags the entry for loading, logs the lazy
 * load once and calls CorrespondenceAttachmentService.Fill on the concrete entity before returning
 * the field. Each setter checks editability, then marks the entry Loaded during loading, or Dirty
 * when the entry was Unloaded or the value changed. String values are trimmed, and null is turned
 * into an empty string.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Base class for the CorrespondenceAttachment entity.
    /// </summary>
    /// <remarks>
    /// The intent of this class is to make the implementation of lazy loading 
    /// transparent.
    /// </remarks>
    public abstract class CorrespondenceAttachmentBase : EntityBase
    {
        #region Fields
        /// <summary>
        /// These defaults are what a new entity holds, and what remains for any field a fill does
        /// not set: empty strings, zero size, null data and Guid.Empty.
        /// </summary>
        protected string fileName = string.Empty;
        protected string fileType = string.Empty;
        protected int fileSize;
        protected byte[] fileData;
        protected Guid correspondenceGuid = Guid.Empty;
        #endregion

        #region Constructors
        public CorrespondenceAttachmentBase() : this(0) { }

        public CorrespondenceAttachmentBase(int identifier) : this(identifier, null) { }
        /// <summary>
        /// A supplied span is not stored as is: a new span is built from it, so this entity's later
        /// state changes go to that new object; a null span gives one built with false.
        /// </summary>
        public CorrespondenceAttachmentBase (int identifier, CorrespondenceAttachmentLoadSpan correspondenceAttachmentLoadSpan) 
            : base(identifier)
        {
            if (correspondenceAttachmentLoadSpan == null)
            {
                this.loadSpan = new CorrespondenceAttachmentLoadSpan(false);            
            }
            else
            {
                this.loadSpan = new CorrespondenceAttachmentLoadSpan(correspondenceAttachmentLoadSpan);
            }
        }
        #endregion

        #region Methods

        #region Accessors
        /// <summary>
        /// Gets the load span of the entity.
        /// </summary>
        public CorrespondenceAttachmentLoadSpan LoadSpan
        {
            get
            {
                // Rebuilds a span with false if the field is null, so callers of LoadSpan never
                // receive null.
                if (this.loadSpan == null)
                {
                    this.loadSpan = new CorrespondenceAttachmentLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        public virtual String FileName
        {
            get
            {
                // Example: on a stored attachment whose FileData entry is Unloaded, reading
                // FileData flags that entry and calls Fill, while reading a field whose entry is
                // Loaded returns it directly.
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.FileName.State==LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.FileName.Load)
                    {
                        this.LogLazyLoad();
                        // The field is used directly here because reading LoadSpan in the
                        // condition above has already made sure it is not null.
                        this.loadSpan.FileName.Load = true;
                    }
                    // The cast requires the runtime type to be CorrespondenceAttachment or derived
                    // from it; any other subclass of this base throws InvalidCastException here.
                    CorrespondenceAttachmentService.Fill((CorrespondenceAttachment)this);
                }
                return this.fileName;
            }

            set
            {
                this.VerifyIsEditable();

                // Null becomes empty and the text is trimmed before comparing, so with the entry
                // Loaded, setting ' x ' over 'x' leaves the state Loaded.
                string newValue = value == null? string.Empty: value.Trim();
                if (this.IsLoading == true)
                {
                    this.LoadSpan.FileName.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.FileName.State==LoadSpanState.Unloaded || this.fileName!=newValue)
                {
                    this.LoadSpan.FileName.SetState(LoadSpanState.Dirty);
                }

                this.fileName = newValue;
            }
        }

        public virtual String FileType
        {
            get
            {
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.FileType.State==LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.FileType.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.FileType.Load = true;
                    }
                    CorrespondenceAttachmentService.Fill((CorrespondenceAttachment)this);
                }
                return this.fileType;
            }

            set
            {
                this.VerifyIsEditable();

                // Same normalisation as FileName: null becomes empty and whitespace is trimmed
                // before the comparison that decides Dirty.
                string newValue = value == null? string.Empty: value.Trim();
                if (this.IsLoading == true)
                {
                    this.LoadSpan.FileType.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.FileType.State==LoadSpanState.Unloaded || this.fileType!=newValue)
                {
                    this.LoadSpan.FileType.SetState(LoadSpanState.Dirty);
                }

                this.fileType = newValue;
            }
        }

        public virtual Int32 FileSize
        {
            get
            {
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.FileSize.State==LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.FileSize.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.FileSize.Load = true;
                    }
                    CorrespondenceAttachmentService.Fill((CorrespondenceAttachment)this);
                }
                return this.fileSize;
            }

            set
            {
                this.VerifyIsEditable();

                // Example: with the entry Loaded and fileSize 1024, setting 1024 keeps it Loaded
                // and setting 2048 marks it Dirty; no range check is made, so any int is stored as
                // given.
                Int32 newValue = value;
                if (this.IsLoading == true)
                {
                    this.LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.FileSize.State==LoadSpanState.Unloaded || this.fileSize!=newValue)
                {
                    this.LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
                }

                this.fileSize = newValue;
            }
        }

        public virtual Byte[] FileData
        {
            get
            {
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.FileData.State==LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.FileData.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.FileData.Load = true;
                    }
                    CorrespondenceAttachmentService.Fill((CorrespondenceAttachment)this);
                }
                return this.fileData;
            }

            set
            {
                this.VerifyIsEditable();

                Byte[] newValue = value;
                if (this.IsLoading == true)
                {
                    this.LoadSpan.FileData.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.FileData.State==LoadSpanState.Unloaded || this.fileData!=newValue)
                {
                    this.LoadSpan.FileData.SetState(LoadSpanState.Dirty);
                }

                this.fileData = newValue;
            }
        }

        public virtual Guid CorrespondenceGuid
        {
            get
            {
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.CorrespondenceGuid.State==LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.CorrespondenceGuid.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.CorrespondenceGuid.Load = true;
                    }
                    CorrespondenceAttachmentService.Fill((CorrespondenceAttachment)this);
                }
                return this.correspondenceGuid;
            }

            set
            {
                this.VerifyIsEditable();

                Guid newValue = value;
                if (this.IsLoading == true)
                {
                    this.LoadSpan.CorrespondenceGuid.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.CorrespondenceGuid.State==LoadSpanState.Unloaded || this.correspondenceGuid!=newValue)
                {
                    this.LoadSpan.CorrespondenceGuid.SetState(LoadSpanState.Dirty);
                }

                this.correspondenceGuid = newValue;
            }
        }

        #endregion Accesors

        #region Methods
        /// <summary>
        /// Unlike the constructor, this stores the given span instance itself, so the caller and
        /// this entity share one span object; null is rejected with ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(CorrespondenceAttachmentLoadSpan loadSpan)
        {                
            if(loadSpan == null)
            {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }
        
        /// <summary>
        /// Marks the object as read-only.
        /// </summary>
        /// <remarks>
        /// Only offspring can call this to mark an object read-only. If a
        /// client wants an object read-only then the <see cref="EditableGuard"/> 
        /// is to be used.
        /// </remarks>
        internal override void SetReadOnly()
        {
            // Adds nothing to the base, because an attachment holds no child entities to mark
            // read-only.
            base.SetReadOnly();
        }
        #endregion  // Methods
        #endregion  // Methods

        #region Private/Internal Utilities
        /// <summary>
        /// Backing store for LoadSpan, set by the constructor or SetLoadSpan and rebuilt by the
        /// LoadSpan getter if null.
        /// </summary>
        private CorrespondenceAttachmentLoadSpan loadSpan;
        #endregion
    }
}
