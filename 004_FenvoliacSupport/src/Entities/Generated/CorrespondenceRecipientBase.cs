/*
 * Holds a recipient's Recipient text, its EmailRecipientType and a reference to its
 * Correspondence. Each is tracked by an entry in a CorrespondenceRecipientLoadSpan under the same
 * lazy-fetch and Loaded/Dirty rules as the attachment base, fetching through
 * CorrespondenceRecipientService.Fill. The Correspondence reference is handled as a read-only
 * view. Whether created on read or assigned, it is made to share the recipient's Correspondence
 * entry through SetLoadSpan and is marked read-only. SetReadOnly on the recipient cascades to it.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// Base class for the CorrespondenceRecipient entity.
    /// </summary>
    /// <remarks>
    /// The intent of this class is to make the implementation of lazy loading 
    /// transparent.
    /// </remarks>
    public abstract class CorrespondenceRecipientBase : EntityBase
    {
        #region Fields
        protected string recipient = string.Empty;
        /// <summary>
        /// Starts as None and stays so until it is set or filled.
        /// </summary>
        protected EmailRecipientType type = EmailRecipientType.None;
        protected Correspondence correspondence;
        #endregion

        #region Constructors
        public CorrespondenceRecipientBase() : this(0) { }

        public CorrespondenceRecipientBase(int identifier) : this(identifier, null) { }
        /// <summary>
        /// As in the attachment base, a given span is used to build a new span rather than being
        /// stored itself, and null gives one built with false.
        /// </summary>
        public CorrespondenceRecipientBase (int identifier, CorrespondenceRecipientLoadSpan correspondenceRecipientLoadSpan) 
            : base(identifier)
        {
            if (correspondenceRecipientLoadSpan == null)
            {
                this.loadSpan = new CorrespondenceRecipientLoadSpan(false);            
            }
            else
            {
                this.loadSpan = new CorrespondenceRecipientLoadSpan(correspondenceRecipientLoadSpan);
            }
        }
        #endregion

        #region Methods

        #region Accessors
        /// <summary>
        /// Gets the load span of the entity.
        /// </summary>
        public CorrespondenceRecipientLoadSpan LoadSpan
        {
            get
            {
                if (this.loadSpan == null)
                {
                    this.loadSpan = new CorrespondenceRecipientLoadSpan(false);
                }
                return this.loadSpan;
            }
        }

        public virtual String Recipient
        {
            get
            {
                // Same gate as the other fields: only a stored entity outside a load in progress,
                // with this entry Unloaded, triggers Fill.
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.Recipient.State==LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Recipient.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Recipient.Load = true;
                    }
                    // The cast requires the runtime type to be CorrespondenceRecipient or derived
                    // from it, otherwise InvalidCastException is thrown.
                    CorrespondenceRecipientService.Fill((CorrespondenceRecipient)this);
                }
                return this.recipient;
            }

            set
            {
                this.VerifyIsEditable();

                // Null becomes empty and the text is trimmed before it is compared with the
                // current value.
                string newValue = value == null? string.Empty: value.Trim();
                if (this.IsLoading == true)
                {
                    this.LoadSpan.Recipient.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Recipient.State==LoadSpanState.Unloaded || this.recipient!=newValue)
                {
                    this.LoadSpan.Recipient.SetState(LoadSpanState.Dirty);
                }

                this.recipient = newValue;
            }
        }

        public virtual EmailRecipientType Type
        {
            get
            {
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.Type.State==LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Type.Load)
                    {
                        this.LogLazyLoad();
                        this.loadSpan.Type.Load = true;
                    }
                    CorrespondenceRecipientService.Fill((CorrespondenceRecipient)this);
                }
                return this.type;
            }

            set
            {
                this.VerifyIsEditable();

                // Enum values compare by value: with the entry Loaded and type None, setting None
                // keeps it Loaded, and any other value marks it Dirty.
                EmailRecipientType newValue = value;
                if (this.IsLoading == true)
                {
                    this.LoadSpan.Type.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Type.State==LoadSpanState.Unloaded || this.type!=newValue)
                {
                    this.LoadSpan.Type.SetState(LoadSpanState.Dirty);
                }

                this.type = newValue;
            }
        }

        public virtual Correspondence Correspondence
        {
            get
            {
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.Correspondence.State==LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Correspondence.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Correspondence.Load = true;
                    }
                    CorrespondenceRecipientService.Fill((CorrespondenceRecipient)this);
                }

                // When nothing has been set or filled, an empty Correspondence is created so the
                // getter never returns null; it receives the recipient's span entry and is made
                // read-only, so it cannot be edited through the recipient.
                if (this.correspondence == null)
                {
                    this.correspondence = new Correspondence();
                    // Merge runs before SetLoadSpan so the new entity's own span settings reach
                    // the shared entry before its span is replaced by that entry.
                    this.LoadSpan.Correspondence.Merge(this.correspondence.LoadSpan);
                    this.correspondence.SetLoadSpan(this.LoadSpan.Correspondence);
                    // On a Correspondence this also marks any attachment and recipient collections
                    // it has already created as read-only.
                    this.correspondence.SetReadOnly();
                }

                return this.correspondence;
            }
            set
            {
                this.VerifyIsEditable();

                Correspondence newValue = value;
                if (this.IsLoading==true)
                {
                    this.LoadSpan.Correspondence.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Correspondence.State==LoadSpanState.Unloaded || this.correspondence!=newValue)
                {
                    // Reference comparison: a different Correspondence object with the same
                    // identifier still marks the entry Dirty.
                    this.LoadSpan.Correspondence.SetState(LoadSpanState.Dirty);
                }
                this.correspondence = newValue;

                if (this.correspondence != null)
                {
                    // Skipped when the object already uses this entry, as happens when a value
                    // returned by this getter is set back.
                    if (this.correspondence.LoadSpan != this.LoadSpan.Correspondence)
                    {
                        this.LoadSpan.Correspondence.Merge(this.correspondence.LoadSpan);
                        this.correspondence.SetLoadSpan(this.LoadSpan.Correspondence);
                    }
                    // An assigned correspondence is made read-only as well, so an editable
                    // instance passed in becomes read-only for every holder of that reference.
                    this.correspondence.SetReadOnly();
                }
            }
        }

        #endregion Accesors

        #region Methods
        /// <summary>
        /// Stores the given instance itself so the span can be shared, as the Correspondence getter
        /// and setter do; null is rejected with ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(CorrespondenceRecipientLoadSpan loadSpan)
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
            base.SetReadOnly();
            // Cascades only to a correspondence already present; one created later by the getter
            // is made read-only there.
            if (this.correspondence != null)
            {
                this.correspondence.SetReadOnly();
            }
        }
        #endregion  // Methods
        #endregion  // Methods

        #region Private/Internal Utilities
        /// <summary>
        /// Backing store for LoadSpan, replaced by SetLoadSpan and rebuilt by the LoadSpan getter
        /// if null.
        /// </summary>
        private CorrespondenceRecipientLoadSpan loadSpan;
        #endregion
    }
}
