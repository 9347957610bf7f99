/*
 * Holds lazily loaded values for a change attachment: file name, type, size, number, data and
 * creation date. For a persisted entity outside loading, each getter calls
 * ChangeAttachmentService.Fill when its field's ChangeAttachmentLoadSpan state is NotLoaded, after
 * raising that field's Load flag. Reading FileData can therefore trigger a fill just like any
 * other field. Setters mark values Loaded while loading, and Dirty when a caller changes them or
 * sets a field that was never loaded.
 */
using System;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
    public abstract class ChangeAttachmentBase : EntityBase
    {

        
        /// <summary>
        /// Per-field load state. The constructors always assign it and SetLoadSpan refuses null, so
        /// LoadSpan's lazy creation is only a fallback.
        /// </summary>
        private ChangeAttachmentLoadSpan loadSpan;
        
        public ChangeAttachmentBase()
            : this(0)
        {
        }
        
        public ChangeAttachmentBase(int identifier)
            : this(identifier, null)
        {
        }
        
        /// <summary>
        /// Returned for a new attachment, whose getters never fill. Note that fileData stays null
        /// rather than an empty array, and fileSize stays 0.
        /// </summary>
        protected string fileName = String.Empty;
        protected string fileType = String.Empty;
        protected int fileSize = 0;
        protected byte[] fileData = null;
        protected string number = String.Empty;
        protected DateTime createdDate = DateTime.MinValue;
        
        /// <summary>
        /// Null yields a fresh span built with false. A given span is not stored itself; a new span
        /// built from it is stored instead.
        /// </summary>
        public ChangeAttachmentBase(int identifier, ChangeAttachmentLoadSpan changeAttachmentLoadSpan) : base(identifier)
        {
            if ( changeAttachmentLoadSpan == null ) {
                loadSpan = new ChangeAttachmentLoadSpan(false);
            }
            else {
                loadSpan = new ChangeAttachmentLoadSpan(changeAttachmentLoadSpan);
            }
        }
        
        public ChangeAttachmentLoadSpan LoadSpan {
            get {
                if ( loadSpan == null ) {
                    loadSpan = new ChangeAttachmentLoadSpan(false);
                }
                return loadSpan;
            }
        }

        public virtual string FileName {
            get {
                // The Load flag is raised and logged only the first time, and Fill then receives
                // this cast to ChangeAttachment, so lazy reads need an instance of that subclass.
                if ( !this.IsLoading && !this.IsNew && LoadSpan.FileName.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.FileName.Load ) {
                        this.LogLazyLoad();
                        loadSpan.FileName.Load = true;
                    }
                    ChangeAttachmentService.Fill((ChangeAttachment)this);
                }
                return fileName;
            }
            set {
                VerifyIsEditable();
                // Null becomes empty and surrounding whitespace is removed before comparing. For
                // example, " report.pdf " stores "report.pdf".
                string val = value == null ? String.Empty : value.Trim();
                if ( IsLoading) {
                    LoadSpan.FileName.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.FileName.State == LoadSpanState.NotLoaded || fileName != val ) {
                    LoadSpan.FileName.SetState(LoadSpanState.Dirty);
                }
                fileName = val;
            }
        }

        public virtual string FileType {
            get {
                if ( !this.IsLoading && !this.IsNew && LoadSpan.FileType.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.FileType.Load ) {
                        this.LogLazyLoad();
                        loadSpan.FileType.Load = true;
                    }
                    ChangeAttachmentService.Fill((ChangeAttachment)this);
                }
                return fileType;
            }
            set {
                VerifyIsEditable();
                // Normalized the same way as FileName before the dirty check.
                string val = value == null ? String.Empty : value.Trim();
                if ( IsLoading) {
                    LoadSpan.FileType.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.FileType.State == LoadSpanState.NotLoaded || fileType != val ) {
                    LoadSpan.FileType.SetState(LoadSpanState.Dirty);
                }
                fileType = val;
            }
        }

        public virtual int FileSize {
            get {
                if ( !this.IsLoading && !this.IsNew && LoadSpan.FileSize.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.FileSize.Load ) {
                        this.LogLazyLoad();
                        loadSpan.FileSize.Load = true;
                    }
                    ChangeAttachmentService.Fill((ChangeAttachment)this);
                }
                return fileSize;
            }
            set {
                VerifyIsEditable();
                // Compared by value: setting 2048 over a loaded 2048 leaves the state untouched,
                // while 4096 marks it Dirty.
                int val = value;
                if ( IsLoading) {
                    LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.FileSize.State == LoadSpanState.NotLoaded || fileSize != val ) {
                    LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
                }
                fileSize = val;
            }
        }

        public virtual string Number {
            get {
                if ( !this.IsLoading && !this.IsNew && LoadSpan.Number.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.Number.Load ) {
                        this.LogLazyLoad();
                        loadSpan.Number.Load = true;
                    }
                    ChangeAttachmentService.Fill((ChangeAttachment)this);
                }
                return number;
            }
            set {
                VerifyIsEditable();
                // Trimmed, with null stored as empty, so "  12 " and "12" count as the same
                // number.
                string val = value == null ? String.Empty : value.Trim();
                if ( IsLoading) {
                    LoadSpan.Number.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.Number.State == LoadSpanState.NotLoaded || number != val ) {
                    LoadSpan.Number.SetState(LoadSpanState.Dirty);
                }
                number = val;
            }
        }

        public virtual byte[] FileData {
            get {
                if ( !this.IsLoading && !this.IsNew && LoadSpan.FileData.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.FileData.Load ) {
                        this.LogLazyLoad();
                        loadSpan.FileData.Load = true;
                    }
                    ChangeAttachmentService.Fill((ChangeAttachment)this);
                }
                return fileData;
            }
            set {
                VerifyIsEditable();
                // Arrays are compared by reference. A new array with identical bytes marks Dirty,
                // while editing the stored array in place leaves the span unchanged.
                byte[] val = value;
                if ( IsLoading) {
                    LoadSpan.FileData.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.FileData.State == LoadSpanState.NotLoaded || fileData != val ) {
                    LoadSpan.FileData.SetState(LoadSpanState.Dirty);
                }
                fileData = val;
            }
        }

        public virtual DateTime CreatedDate {
            get {
                if ( !this.IsLoading && !this.IsNew && LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded ) {
                    if ( !LoadSpan.CreatedDate.Load ) {
                        this.LogLazyLoad();
                        loadSpan.CreatedDate.Load = true;
                    }
                    ChangeAttachmentService.Fill((ChangeAttachment)this);
                }
                return createdDate;
            }
            set {
                VerifyIsEditable();
                // Compared by value, so assigning the loaded date again does not mark it Dirty.
                DateTime val = value;
                if ( IsLoading) {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
                }
                else if ( LoadSpan.CreatedDate.State == LoadSpanState.NotLoaded || createdDate != val ) {
                    LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
                }
                createdDate = val;
            }
        }

        /// <summary>
        /// Stores the given instance directly, so span changes are shared with whoever passed it;
        /// null throws ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(ChangeAttachmentLoadSpan loadSpan) {
            if ( loadSpan == null ) {
                throw new ArgumentNullException("loadSpan");
            }
            this.loadSpan = loadSpan;
        }
        
        /// <summary>
        /// Only forwards to the base; this entity holds no related object to cascade to.
        /// </summary>
        internal override void SetReadOnly() {
            base.SetReadOnly();
        }

    }
}
