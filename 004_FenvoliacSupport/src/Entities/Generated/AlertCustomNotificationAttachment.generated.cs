/*
 * Shared base for a notification attachment entity. It keeps five persisted fields: file name,
 * file type, file size, file data and a Guid. Each field has its own entry in an
 * AlertCustomNotificationAttachmentLoadSpan. Getters on a persisted entity whose field is in the
 * Default state call AlertCustomNotificationAttachmentService.Fill on the concrete
 * AlertCustomNotificationAttachment, logging and setting the Load flag only the first time.
 * Setters check editability and mark the entry Loaded during a load, or Dirty when it is New or
 * the value differs. The fields are stored separately, so setting FileData does not change
 * FileSize or FileType.
 */
using System;
using System.Linq.Expressions;

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    public abstract class AlertCustomNotificationAttachmentBase : EntityBase
    {
        #region Local Values

        /// <summary>
        /// The setters trim these strings and turn null into an empty string.
        /// </summary>
        protected string fileName = string.Empty;
        protected string fileType = string.Empty;
        /// <summary>
        /// Starts at 0 and is only set through the FileSize setter, never computed from fileData.
        /// </summary>
        protected int fileSize;
        /// <summary>
        /// Starts as null, unlike the strings, and the setter stores null unchanged.
        /// </summary>
        protected byte[] fileData;
        protected Guid guid = Guid.Empty;

        #endregion

        #region Private Values

        /// <summary>
        /// Per-field state tracker shared by all the getters and setters below.
        /// </summary>
        private Fenvolia.cSupport.Entities.LoadSpans.AlertCustomNotificationAttachmentLoadSpan loadSpan;

        #endregion

        #region Constructors

        public AlertCustomNotificationAttachmentBase()
            : this(0) { }

        public AlertCustomNotificationAttachmentBase(int identifier)
            : this(identifier, null) { }

        /// <summary>
        /// A null span gives a default one built with false. Otherwise the field holds a new
        /// instance built from the argument.
        /// </summary>
        public AlertCustomNotificationAttachmentBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.AlertCustomNotificationAttachmentLoadSpan alertCustomNotificationAttachmentLoadSpan)
            : base(identifier)
        {
            if (alertCustomNotificationAttachmentLoadSpan == null)
            {
                this.loadSpan = new LoadSpans.AlertCustomNotificationAttachmentLoadSpan(false);
            }
            else
            {
                this.loadSpan = new LoadSpans.AlertCustomNotificationAttachmentLoadSpan(alertCustomNotificationAttachmentLoadSpan);
            }
        }
        #endregion


        public Fenvolia.cSupport.Entities.LoadSpans.AlertCustomNotificationAttachmentLoadSpan LoadSpan
        {
            get
            {
                // Falls back to a fresh default span if the field is null.
                if (this.loadSpan == null)
                {
                    this.loadSpan = new LoadSpans.AlertCustomNotificationAttachmentLoadSpan(false);
                }
                return this.loadSpan;
            }
        }


        #region Properties

        #region Public Properties

        public virtual string FileName
        {
            get
            {
                // Only a saved entity outside a load fetches its data. Fill is called again on
                // each read while the state stays Default.
                if (!IsLoading && !IsNew && LoadSpan.FileName.State == LoadSpanState.Default)
                {
                    if (!LoadSpan.FileName.Load)
                    {
                        LogLazyLoad();
                        this.loadSpan.FileName.Load = true;
                    }
                    AlertCustomNotificationAttachmentService.Fill((AlertCustomNotificationAttachment)this);
                }
                return this.fileName;
            }
            set
            {
                VerifyIsEditable();

                // Null becomes empty and the value is trimmed before the change check. For
                // example, " report.pdf " is stored as "report.pdf".
                string v = value == null ? string.Empty : value.Trim();

                // Sets the state first, because the Dirty check compares against the old value.
                if (IsLoading)
                {
                    LoadSpan.FileName.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.FileName.State == LoadSpanState.New || this.fileName != v)
                {
                    LoadSpan.FileName.SetState(LoadSpanState.Dirty);
                }


                this.fileName = v;
            }
        }

        public virtual string FileType
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.FileType.State == LoadSpanState.Default)
                {
                    if (!LoadSpan.FileType.Load)
                    {
                        LogLazyLoad();
                        this.loadSpan.FileType.Load = true;
                    }
                    AlertCustomNotificationAttachmentService.Fill((AlertCustomNotificationAttachment)this);
                }
                return this.fileType;
            }
            set
            {
                VerifyIsEditable();

                // Handles null, trimming and the change check the same way as FileName.
                string v = value == null ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.FileType.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.FileType.State == LoadSpanState.New || this.fileType != v)
                {
                    LoadSpan.FileType.SetState(LoadSpanState.Dirty);
                }


                this.fileType = v;
            }
        }

        public virtual int FileSize
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.FileSize.State == LoadSpanState.Default)
                {
                    if (!LoadSpan.FileSize.Load)
                    {
                        LogLazyLoad();
                        this.loadSpan.FileSize.Load = true;
                    }
                    AlertCustomNotificationAttachmentService.Fill((AlertCustomNotificationAttachment)this);
                }
                return this.fileSize;
            }
            set
            {
                VerifyIsEditable();

                // Value comparison, so setting the same size again changes nothing unless the
                // entry is New.
                var v = value;

                if (IsLoading)
                {
                    LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.FileSize.State == LoadSpanState.New || this.fileSize != v)
                {
                    LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
                }


                this.fileSize = v;
            }
        }

        public virtual byte[] FileData
        {
            get
            {
                // The file content is fetched only when first read on a saved entity. Until then
                // the field stays null.
                if (!IsLoading && !IsNew && LoadSpan.FileData.State == LoadSpanState.Default)
                {
                    if (!LoadSpan.FileData.Load)
                    {
                        LogLazyLoad();
                        this.loadSpan.FileData.Load = true;
                    }
                    AlertCustomNotificationAttachmentService.Fill((AlertCustomNotificationAttachment)this);
                }
                return this.fileData;
            }
            set
            {
                VerifyIsEditable();

                var v = value;

                if (IsLoading)
                {
                    LoadSpan.FileData.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.FileData.State == LoadSpanState.New || this.fileData != v)
                {
                    LoadSpan.FileData.SetState(LoadSpanState.Dirty);
                }


                this.fileData = v;
            }
        }

        public virtual Guid Guid
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Guid.State == LoadSpanState.Default)
                {
                    if (!LoadSpan.Guid.Load)
                    {
                        LogLazyLoad();
                        this.loadSpan.Guid.Load = true;
                    }
                    AlertCustomNotificationAttachmentService.Fill((AlertCustomNotificationAttachment)this);
                }
                return this.guid;
            }
            set
            {
                VerifyIsEditable();

                // Guids compare by value, so setting an equal Guid keeps the entry clean.
                var v = value;

                if (IsLoading)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Guid.State == LoadSpanState.New || this.guid != v)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Dirty);
                }


                this.guid = v;
            }
        }


        #endregion

        #region Internal Properties

        /// <summary>
        /// Stores the caller's span instance as it is, rather than building a new one as the
        /// constructor does. Null is rejected.
        /// </summary>
        internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.AlertCustomNotificationAttachmentLoadSpan loadSpan)
        {
            if (loadSpan == null) { throw new ArgumentNullException("loadSpan"); }
            this.loadSpan = loadSpan;
        }

        #endregion

        #endregion


        #region Methods

        #region Internal Methods

        /// <summary>
        /// There are no child collections to lock, so only the EntityBase behaviour applies.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #endregion
    }
}
