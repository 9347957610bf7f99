/*
 * Holds a custom notification attachment: its file name, file type, size, raw bytes and Guid.
 * Reading a field of a persisted entity outside a load calls
 * IncidentCustomNotificationAttachmentService.Fill when that field's entry in the
 * IncidentCustomNotificationAttachmentLoadSpan is still NotLoaded; the getter then returns the
 * backing field. Each setter checks editability, trims strings, and marks its field Loaded when
 * assigned during IsLoading. Otherwise it marks the field Dirty if the field was unloaded or the
 * value changed. There are no related entities, so making the attachment read-only adds nothing to
 * the base behaviour.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
    using System;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    public abstract class IncidentCustomNotificationAttachmentBase : EntityBase
    {
        protected string fileName = string.Empty;
        protected string fileType = string.Empty;
        /// <summary>
        /// FileSize and FileData are separate fields; nothing here keeps the size equal to the
        /// array length. fileData starts null, so a new attachment returns null from FileData until
        /// bytes are assigned.
        /// </summary>
        protected int fileSize;
        protected byte[] fileData;
        protected System.Guid guid = System.Guid.Empty;
        private IncidentCustomNotificationAttachmentLoadSpan loadSpan;
        #region Constructors
        public IncidentCustomNotificationAttachmentBase() :
            this(0)
        {
        }
        public IncidentCustomNotificationAttachmentBase(int identifier) :
            this(identifier, null)
        {
        }
        /// <summary>
        /// A null span is replaced by a fresh span built with false. Otherwise a new span is built
        /// from the argument, so the attachment does not hold the caller's span object.
        /// </summary>
        public IncidentCustomNotificationAttachmentBase(
            int identifier,
            IncidentCustomNotificationAttachmentLoadSpan incidentCustomNotificationAttachmentLoadSpan) :
            base(identifier)
        {
            if (incidentCustomNotificationAttachmentLoadSpan == null)
            {
                loadSpan = new IncidentCustomNotificationAttachmentLoadSpan(false);
            }
            else
            {
                loadSpan = new IncidentCustomNotificationAttachmentLoadSpan(incidentCustomNotificationAttachmentLoadSpan);
            }
        }
        #endregion
        /// <summary>
        /// This keeps the given instance by reference, unlike the constructor, and rejects null
        /// with ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(IncidentCustomNotificationAttachmentLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                throw new System.ArgumentNullException("loadSpan");
            }

            this.loadSpan = loadSpan;
        }
        #region Properties
        /// <summary>
        /// The fallback creates a span only if the field is somehow null, so getters and setters
        /// can always dereference LoadSpan.
        /// </summary>
        public IncidentCustomNotificationAttachmentLoadSpan LoadSpan
        {
            get
            {
                if (loadSpan == null)
                {
                    loadSpan = new IncidentCustomNotificationAttachmentLoadSpan(false);
                }

                return loadSpan;
            }
        }
        public virtual string FileName
        {
            get
            {
                // A new entity never fills, and it returns the defaults or the values assigned to
                // it. For a persisted one, the Load flag is set and logged on the first unloaded
                // read only. Fill repeats on each read while FileName stays NotLoaded.
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.FileName.Load)
                    {
                        LogLazyLoad();
                        loadSpan.FileName.Load = true;
                    }
                    IncidentCustomNotificationAttachmentService.Fill((IncidentCustomNotificationAttachment)this);
                }

                return fileName;
            }
            set
            {
                VerifyIsEditable();
                // Null is stored as empty and whitespace is trimmed, so " report.pdf " is stored
                // and compared as "report.pdf".
                string newValue = value == null ? string.Empty : value.Trim();

                // Values arriving during a load are Loaded. Outside one, a never-loaded field is
                // marked Dirty even if equal to the default, since its stored value is unknown.
                if (IsLoading)
                {
                    LoadSpan.FileName.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  fileName != newValue)
                {
                    LoadSpan.FileName.SetState(LoadSpanState.Dirty);
                }

                fileName = newValue;
            }
        }
        public virtual string FileType
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.FileType.Load)
                    {
                        LogLazyLoad();
                        loadSpan.FileType.Load = true;
                    }
                    IncidentCustomNotificationAttachmentService.Fill((IncidentCustomNotificationAttachment)this);
                }

                return fileType;
            }
            set
            {
                VerifyIsEditable();
                string newValue = value == null ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.FileType.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.FileType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  fileType != newValue)
                {
                    LoadSpan.FileType.SetState(LoadSpanState.Dirty);
                }

                fileType = newValue;
            }
        }
        public virtual int FileSize
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.FileSize.Load)
                    {
                        LogLazyLoad();
                        loadSpan.FileSize.Load = true;
                    }
                    IncidentCustomNotificationAttachmentService.Fill((IncidentCustomNotificationAttachment)this);
                }

                return fileSize;
            }
            set
            {
                VerifyIsEditable();
                int newValue = value;
                // For example, a loaded size of 2048 set to 2048 leaves the state alone, while
                // 2048 set to 4096 marks it Dirty.
                if (IsLoading)
                {
                    LoadSpan.FileSize.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  fileSize != newValue)
                {
                    LoadSpan.FileSize.SetState(LoadSpanState.Dirty);
                }

                fileSize = newValue;
            }
        }
        public virtual byte[] FileData
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.FileData.Load)
                    {
                        LogLazyLoad();
                        loadSpan.FileData.Load = true;
                    }
                    IncidentCustomNotificationAttachmentService.Fill((IncidentCustomNotificationAttachment)this);
                }

                return fileData;
            }
            set
            {
                VerifyIsEditable();
                byte[] newValue = value;
                // Arrays are compared by reference. Assigning a different array with identical
                // bytes marks the field Dirty. Changing bytes inside the current array and
                // assigning the same array back leaves the state unchanged.
                if (IsLoading)
                {
                    LoadSpan.FileData.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.FileData.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  fileData != newValue)
                {
                    LoadSpan.FileData.SetState(LoadSpanState.Dirty);
                }

                fileData = newValue;
            }
        }
        public virtual System.Guid Guid
        {
            get
            {
                if (!IsLoading
                  && !IsNew
                  && LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Guid.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Guid.Load = true;
                    }
                    IncidentCustomNotificationAttachmentService.Fill((IncidentCustomNotificationAttachment)this);
                }

                return guid;
            }
            set
            {
                VerifyIsEditable();
                // Guid compares by value. An unfilled or new attachment reports Guid.Empty.
                System.Guid newValue = value;
                if (IsLoading)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded ||
                  guid != newValue)
                {
                    LoadSpan.Guid.SetState(LoadSpanState.Dirty);
                }

                guid = newValue;
            }
        }
        #endregion
        #region ReadOnly
        /// <summary>
        /// Nothing else to propagate, because this entity holds no related entities.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
        #endregion
    }
}
