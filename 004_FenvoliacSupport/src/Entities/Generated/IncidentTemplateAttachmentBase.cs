using System;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// The base class entity object for the <see cref="IncidentTemplateAttachment"/> entity. This is an abstract entity object.
    /// </summary>
    public abstract class IncidentTemplateAttachmentBase: EntityBase
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="IncidentTemplateAttachmentBase" /> class.
        /// </summary>
        public IncidentTemplateAttachmentBase() : this(0)
        {
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="IncidentTemplateAttachmentBase" /> class.
        /// </summary>
        /// <param name="identifier">The synthetic identifier of the entity.</param>
        public IncidentTemplateAttachmentBase(int identifier) : this(identifier, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="IncidentTemplateAttachmentBase" /> class.
        /// </summary>
        /// <param name="identifier">The synthetic identifier of the entity.</param>
        /// <param name="incidentTemplateAttachmentLoadSpan">The <see cref="LoadSpans.IncidentTemplateAttachmentLoadSpan" /> instance to be used.</param>
        public IncidentTemplateAttachmentBase(int identifier, LoadSpans.IncidentTemplateAttachmentLoadSpan incidentTemplateAttachmentLoadSpan) : base(identifier)
        {
            // Every constructor ends here, so loadSpan is never null. A supplied span is used to
            // build a new span object rather than stored as given.
            if (incidentTemplateAttachmentLoadSpan == null) {
                loadSpan = new LoadSpans.IncidentTemplateAttachmentLoadSpan(false);
            } else {
                loadSpan = new LoadSpans.IncidentTemplateAttachmentLoadSpan(incidentTemplateAttachmentLoadSpan);
            }
        }

        #endregion Constructors
        #region Properties

        /// <summary>
        /// Gets the <see cref="LoadSpans.IncidentTemplateAttachmentLoadSpan" /> object for this instance.
        /// </summary>
        public LoadSpans.IncidentTemplateAttachmentLoadSpan LoadSpan { 
            // Recreates the span if the field is ever null, so the accessors below can use
            // LoadSpan directly.
            get { 
                if (loadSpan == null) {
                    loadSpan = new LoadSpans.IncidentTemplateAttachmentLoadSpan(false);
                }
                return loadSpan; 
            } 
        }

        /// <summary>
        /// Gets and sets the FileName property.
        /// </summary>
        public virtual string FileName
        {
            get
            {
                // Same lazy-read rule as the other entities: a new instance or one being loaded
                // never fetches, and a field still Unloaded after Fill is fetched again on the
                // next read.
                if (!IsLoading && !IsNew && LoadSpan.FileName.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.FileName.Load) {
                        LogLazyLoad();
                        loadSpan.FileName.Load = true;
                    }
                    Services.IncidentTemplateAttachmentService.Fill((IncidentTemplateAttachment) this);
                }
                return this.fileName;
            }
            set
            {
                VerifyIsEditable();
                // Null becomes String.Empty and whitespace is trimmed, so " report.pdf " is stored
                // as "report.pdf".
                string ccValue = (value == null) ? String.Empty : value.Trim();
                if (IsLoading) { 
                    LoadSpan.FileName.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.FileName.State == LoadSpans.LoadSpanState.Unloaded || this.fileName != ccValue) {
                    LoadSpan.FileName.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.fileName = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the FileType property.
        /// </summary>
        public virtual string FileType
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.FileType.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.FileType.Load) {
                        LogLazyLoad();
                        loadSpan.FileType.Load = true;
                    }
                    Services.IncidentTemplateAttachmentService.Fill((IncidentTemplateAttachment) this);
                }
                return this.fileType;
            }
            set
            {
                VerifyIsEditable();
                // Normalized like FileName: null or all-whitespace input is stored as
                // String.Empty.
                string ccValue = (value == null) ? String.Empty : value.Trim();
                if (IsLoading) { 
                    LoadSpan.FileType.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.FileType.State == LoadSpans.LoadSpanState.Unloaded || this.fileType != ccValue) {
                    LoadSpan.FileType.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.fileType = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the FileSize property.
        /// </summary>
        public virtual int FileSize
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.FileSize.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.FileSize.Load) {
                        LogLazyLoad();
                        loadSpan.FileSize.Load = true;
                    }
                    Services.IncidentTemplateAttachmentService.Fill((IncidentTemplateAttachment) this);
                }
                return this.fileSize;
            }
            set
            {
                VerifyIsEditable();
                // Stored as given. This setter does not compute it from FileData, so the two agree
                // only if the caller sets both.
                int ccValue = value;
                if (IsLoading) { 
                    LoadSpan.FileSize.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.FileSize.State == LoadSpans.LoadSpanState.Unloaded || this.fileSize != ccValue) {
                    LoadSpan.FileSize.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.fileSize = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the FileData property.
        /// </summary>
        public virtual byte[] FileData
        {
            get
            {
                // Unlike the string properties, this can return null: the field has no initializer
                // and the setter passes null through, so a new instance returns null.
                if (!IsLoading && !IsNew && LoadSpan.FileData.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.FileData.Load) {
                        LogLazyLoad();
                        loadSpan.FileData.Load = true;
                    }
                    Services.IncidentTemplateAttachmentService.Fill((IncidentTemplateAttachment) this);
                }
                return this.fileData;
            }
            set
            {
                VerifyIsEditable();
                // The array reference is kept as given, with no copy or normalization.
                byte[] ccValue = value;
                if (IsLoading) { 
                    LoadSpan.FileData.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.FileData.State == LoadSpans.LoadSpanState.Unloaded || this.fileData != ccValue) {
                    // Array inequality compares references. A different array with identical bytes
                    // marks a Loaded field Dirty, while changing bytes inside the current array
                    // leaves its state as it was.
                    LoadSpan.FileData.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.fileData = ccValue;
            }
        }
        /// <summary>
        /// Gets and sets the Guid property.
        /// </summary>
        public virtual Guid Guid
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpans.LoadSpanState.Unloaded) {
                    if (!LoadSpan.Guid.Load) {
                        LogLazyLoad();
                        loadSpan.Guid.Load = true;
                    }
                    Services.IncidentTemplateAttachmentService.Fill((IncidentTemplateAttachment) this);
                }
                return this.guid;
            }
            set
            {
                VerifyIsEditable();
                // Guid.Empty is the field's default, so a new instance reads Guid.Empty until a
                // value is assigned.
                Guid ccValue = value;
                if (IsLoading) { 
                    LoadSpan.Guid.SetState(LoadSpans.LoadSpanState.Loaded);
                } 
                else if (LoadSpan.Guid.State == LoadSpans.LoadSpanState.Unloaded || this.guid != ccValue) {
                    LoadSpan.Guid.SetState(LoadSpans.LoadSpanState.Dirty);
                }
                this.guid = ccValue;
            }
        }
        /// <summary>
        /// Sets the <see cref="LoadSpan" /> property object.
        /// </summary>
        internal void SetLoadSpan(LoadSpans.IncidentTemplateAttachmentLoadSpan loadSpan)
        {
            // Rejecting null keeps loadSpan non-null. The given span object is stored itself, so
            // it is shared with whoever passed it in.
            if (loadSpan == null) {
                throw (new ArgumentNullException("loadSpan"));
            }
            this.loadSpan = loadSpan;
        }

        #endregion Properties
        #region Fields

        private LoadSpans.IncidentTemplateAttachmentLoadSpan loadSpan;
        /// <summary>The member variable for the FileName property.</summary>
        protected string fileName = String.Empty;

        /// <summary>The member variable for the FileType property.</summary>
        protected string fileType = String.Empty;

        /// <summary>The member variable for the FileSize property.</summary>
        protected int fileSize;

        /// <summary>The member variable for the FileData property.</summary>
        protected byte[] fileData;

        /// <summary>The member variable for the Guid property.</summary>
        protected Guid guid = Guid.Empty;
        #endregion Fields
        
        #region Methods

        /// <summary>Sets the read-only state of this instance.</summary>
        internal override void SetReadOnly()
        {
            // Adds nothing to the base; this entity has no related entity to make read-only.
            base.SetReadOnly();
        }
        #endregion Methods
    }
}
