/*
 * Defines the correspondence entity with two child collections, attachments and recipients, plus
 * To, Cc and Bcc strings that are kept only in plain fields. A read of either collection on a
 * stored entity, outside a load in progress, whose load-span entry is still Unloaded flags that
 * entry for loading, logs the lazy load and asks CorrespondenceService.Fill to populate the
 * entity. Collection setters record Loaded during loading and Dirty otherwise. Each collection is
 * made to share the entity's load-span entry and to inherit read-only state, both when it is
 * created and when it is assigned. SetReadOnly pushes read-only onto collections already present.
 */
using System;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// The Correspondence entity.
    /// </summary>
    public class Correspondence : CorrespondenceBase, IAttachmentContainer
    {
        #region Fields
        /// <summary>
        /// The Attachments getter replaces null with an empty collection, so readers never see
        /// null, even after the setter has stored null.
        /// </summary>
        protected CorrespondenceAttachmentCollection attachments;
        protected CorrespondenceRecipientCollection recipients;
        /// <summary>
        /// These three strings have no load-span entry, so changing them sets no Dirty state and
        /// reading them never starts a fetch.
        /// </summary>
        protected string to = string.Empty;
        protected string cc = string.Empty;
        protected string bcc = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs a new instance of the <see cref="Correspondence"/>
        /// entity.
        /// </summary>
        public Correspondence() : base(0) { }
        /// <summary>
        /// Gives the entity a fresh load span built with false, while the parameterless constructor
        /// passes no span at all.
        /// </summary>
        public Correspondence(int identifier) : base(identifier, new CorrespondenceLoadSpan(false)) { }
        
        public Correspondence(int identifier, CorrespondenceLoadSpan correspondenceLoadSpan)
            : base(identifier, correspondenceLoadSpan) { }
        #endregion

        public CorrespondenceAttachmentCollection Attachments
        {
            get
            {
                // A fetch starts only for a stored entity outside a load in progress, so no Fill
                // is started from inside a running load and a new entity simply returns its field.
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.Attachments.State==LoadSpanState.Unloaded)
                {
                    // Load is set only on the first pass, so the lazy load is logged once per
                    // entry, even if Fill leaves the state Unloaded and a later read fetches
                    // again.
                    if (!this.LoadSpan.Attachments.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Attachments.Load = true;
                    }
                    // Fill receives the whole entity, and the Load flag set above is the shown
                    // signal of which part is wanted.
                    CorrespondenceService.Fill(this);
                }

                // Example: a new entity (IsNew true) with no collection set gets an empty
                // collection here instead of a fetch.
                if (this.attachments == null)
                {
                    this.attachments = new CorrespondenceAttachmentCollection();
                    // Merging first carries the new collection's own span settings into the
                    // entity's entry, then the collection is pointed at that entry so both work on
                    // the same state object.
                    this.LoadSpan.Attachments.Merge(this.attachments.LoadSpan);
                    this.attachments.LoadSpan = this.LoadSpan.Attachments;
                    // List items are flagged read-only even when the entity is editable; only the
                    // list itself follows the entity's IsReadOnly.
                    this.attachments.IsListItemsReadOnly = true;
                    if (this.IsReadOnly == true)
                    {
                        this.attachments.IsReadOnly = true;
                    }
                }

                return this.attachments;
            }
            set
            {
                // Editability is checked before the span state or the field is touched.
                this.VerifyIsEditable();

                CorrespondenceAttachmentCollection newValue = value;
                // Values assigned during loading count as stored data, so they are marked Loaded
                // rather than Dirty.
                if (this.IsLoading==true)
                {
                    this.LoadSpan.Attachments.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Attachments.State==LoadSpanState.Unloaded || this.attachments!=newValue)
                {
                    // Collections compare by reference: with the entry Loaded, assigning the same
                    // instance keeps it Loaded, while a different instance, even with equal items,
                    // marks it Dirty; an entry still Unloaded always becomes Dirty.
                    this.LoadSpan.Attachments.SetState(LoadSpanState.Dirty);
                }
                this.attachments = newValue;

                if (this.attachments != null)
                {
                    // A collection that already shares this entry is left as it is; otherwise its
                    // span is merged in and replaced, as in the getter.
                    if (this.attachments.LoadSpan != this.LoadSpan.Attachments)
                    {
                        this.LoadSpan.Attachments.Merge(this.attachments.LoadSpan);
                        this.attachments.LoadSpan = this.LoadSpan.Attachments;
                    }
                    this.attachments.IsListItemsReadOnly = true;
                    if (this.IsReadOnly == true)
                    {
                        this.attachments.IsReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Attachments for recipients, using the Recipients entry of the load span and the
        /// same fetch, creation and read-only rules.
        /// </summary>
        public CorrespondenceRecipientCollection Recipients
        {
            get
            {
                if (this.IsLoading==false && this.IsNew==false && this.LoadSpan.Recipients.State==LoadSpanState.Unloaded)
                {
                    if (!this.LoadSpan.Recipients.Load)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Recipients.Load = true;
                    }
                    CorrespondenceService.Fill(this);
                }

                if (this.recipients == null)
                {
                    this.recipients = new CorrespondenceRecipientCollection();
                    this.LoadSpan.Recipients.Merge(this.recipients.LoadSpan);
                    this.recipients.LoadSpan = this.LoadSpan.Recipients;
                    this.recipients.IsListItemsReadOnly = true;
                    if (this.IsReadOnly == true)
                    {
                        this.recipients.IsReadOnly = true;
                    }
                }

                return this.recipients;
            }
            set
            {
                this.VerifyIsEditable();

                CorrespondenceRecipientCollection newValue = value;
                // As for attachments, a set during loading marks the entry Loaded, and outside
                // loading a new reference or an Unloaded entry marks it Dirty.
                if (this.IsLoading==true)
                {
                    this.LoadSpan.Recipients.SetState(LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Recipients.State==LoadSpanState.Unloaded || this.recipients!=newValue)
                {
                    this.LoadSpan.Recipients.SetState(LoadSpanState.Dirty);
                }
                this.recipients = newValue;

                if (this.recipients != null)
                {
                    if (this.recipients.LoadSpan != this.LoadSpan.Recipients)
                    {
                        this.LoadSpan.Recipients.Merge(this.recipients.LoadSpan);
                        this.recipients.LoadSpan = this.LoadSpan.Recipients;
                    }
                    this.recipients.IsListItemsReadOnly = true;
                    if (this.IsReadOnly == true)
                    {
                        this.recipients.IsReadOnly = true;
                    }
                }
            }
        }

        public string To
        {
            get
            {
                return this.to;
            }

            set
            {
                // Trim is called directly on value, so unlike the base entities' string setters,
                // null is not turned into an empty string here; surrounding whitespace is dropped,
                // so ' x ' is stored as 'x'.
                this.to = value.Trim();
            }
        }

        public string Cc
        {
            get
            {
                return this.cc;
            }

            set
            {
                this.cc = value.Trim();
            }
        }

        public string Bcc
        {
            get
            {
                return this.bcc;
            }

            set
            {
                this.bcc = value.Trim();
            }
        }

        #region Base Overriden Methods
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
            // The base marks the entity itself first; a collection created later picks up
            // read-only through the IsReadOnly check in its getter.
            base.SetReadOnly();
            if (this.attachments != null)
            {
                this.attachments.IsReadOnly = true;
            }

            if (this.recipients != null)
            {
                this.recipients.IsReadOnly = true;
            }
        }
        #endregion
    }
}
