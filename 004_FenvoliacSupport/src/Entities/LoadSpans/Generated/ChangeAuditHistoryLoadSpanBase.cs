using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Transactions;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    /// <summary>
    /// An abstraction of ChangeAuditHistory designed to restrict what properties
    /// are or are not populated. Used to mitigate server load and network traffic generated
    /// by XmlSerialization
    /// </summary>
    public abstract class ChangeAuditHistoryLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// CreatedDate Load Span
        /// </summary>
        private LoadSpanProperty createdDate;

        /// <summary>
        /// Entry Load Span
        /// </summary>
        private LoadSpanProperty entry;

        /// <summary>
        /// ChangeNumber Load Span
        /// </summary>
        private LoadSpanProperty changeNumber;

        /// <summary>
        /// Owner Load Span
        /// </summary>
        private SupportRepresentativeLoadSpan owner;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeAuditHistoryLoadSpanBase"/> class
        /// from a given instance of <see cref="ChangeAuditHistoryLoadSpanBase"/>
        /// </summary>
        /// <param name="loadSpan">The instance to copy</param>
        protected ChangeAuditHistoryLoadSpanBase(ChangeAuditHistoryLoadSpanBase loadSpan)
            : this(false, null)
        {
            // The copy has no instantiating load span. Only Load flags come from the source;
            // member State values are not copied and keep whatever the new members start with.
            this.Load = loadSpan.Load;
            this.CreatedDate.Load = loadSpan.CreatedDate.Load;
            this.Entry.Load = loadSpan.Entry.Load;
            this.ChangeNumber.Load = loadSpan.ChangeNumber.Load;
            // Owner is deep-copied only when the source marks it for loading. Otherwise the field
            // stays null and the getter later creates an unloaded Owner, so choices made under an
            // unloaded source Owner are not carried over.
            if (loadSpan.Owner.Load)
            {
                this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeAuditHistoryLoadSpanBase"/> class
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c> all properties will be loaded
        /// otherwise none will be</param>
        /// <param name="instantiatingLoadSpan">The instantiating load span.</param>
        protected ChangeAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Gets a load span representing the CreatedDate field
        /// </summary>
        public LoadSpanProperty CreatedDate
        {
            get
            {
                // Created on first read with this instance as its instantiating span. The getter
                // never returns null, so a null field only means the property was never read.
                if (this.createdDate == null)
                {
                    this.createdDate = new LoadSpanProperty(this);
                }

                return this.createdDate;
            }
        }

        /// <summary>
        /// Gets a load span representing the Entry field
        /// </summary>
        public LoadSpanProperty Entry
        {
            get
            {
                if (this.entry == null)
                {
                    this.entry = new LoadSpanProperty(this);
                }

                return this.entry;
            }
        }

        /// <summary>
        /// Gets a load span representing the ChangeNumber field
        /// </summary>
        public LoadSpanProperty ChangeNumber
        {
            get
            {
                if (this.changeNumber == null)
                {
                    this.changeNumber = new LoadSpanProperty(this);
                }

                return this.changeNumber;
            }
        }

        /// <summary>
        /// Gets a load span representing the Owner field
        /// </summary>
        public SupportRepresentativeLoadSpan Owner
        {
            get
            {
                if (this.owner == null)
                {
                    // Created with loading off. Nested choices for Owner can only be set after
                    // this call has created it.
                    this.owner = new SupportRepresentativeLoadSpan(false, this);
                }

                return this.owner;
            }
        }

        /// <summary>
        /// Gets a value indicating whether any property on this instance, or any of the
        /// instances it references, are set to load
        /// </summary>
        /// <value><c>true</c> if [load properties]; otherwise, <c>false</c>.</value>
        internal virtual bool LoadProperties
        {
            get
            {
                // Owner counts only by its own Load flag, not by the members beneath it. The ||
                // stops at the first true member, so later lazy fields may stay unallocated.
                // Example: Entry.Load true and the rest false gives true.
                return this.CreatedDate.Load ||
                    this.Entry.Load ||
                    this.ChangeNumber.Load ||
                    this.Owner.Load;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance only (not including references under this one)
        /// is dirty, meaning a property has been modified
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        internal bool IsBaseDirty
        {
            get
            {
                // Owner counts only by its own State. A Dirty member deeper inside Owner does not
                // make this true.
                return (this.CreatedDate.State.Equals(LoadSpanState.Dirty) || 
                    this.Entry.State.Equals(LoadSpanState.Dirty) || 
                    this.ChangeNumber.State.Equals(LoadSpanState.Dirty) || 
                    this.Owner.State.Equals(LoadSpanState.Dirty));
            }
        }

        /// <summary>
        /// Merges the specified instance of ChangeAuditHistoryLoadSpan with this instance.
        /// </summary>
        /// <param name="loadSpan">The ChangeAuditHistoryLoadSpan to merge.</param>
        internal virtual void Merge(ChangeAuditHistoryLoadSpan loadSpan)
        {
            // Load flags are OR-ed, so a merge can add fields to load but never drops one. False
            // merged with true gives true; true merged with false stays true. A null argument
            // throws here.
            this.CreatedDate.Load = (this.CreatedDate.Load || loadSpan.CreatedDate.Load);
            this.Entry.Load = (this.Entry.Load || loadSpan.Entry.Load);
            this.ChangeNumber.Load = (this.ChangeNumber.Load || loadSpan.ChangeNumber.Load);
            // Owner is merged only when the source loads it. An unloaded source Owner leaves this
            // Owner's nested flags as they are.
            if (loadSpan.Owner.Load)
            {
                this.Owner.Merge(loadSpan.Owner);
            }

            // States are applied only after every Load flag above is combined. Each member then
            // takes the source's State, Owner included, even when Owner was not merged.
            this.CreatedDate.SetState(loadSpan.CreatedDate.State);
            this.Entry.SetState(loadSpan.Entry.State);
            this.ChangeNumber.SetState(loadSpan.ChangeNumber.State);
            this.Owner.SetState(loadSpan.Owner.State);
        }

        /// <summary>
        /// Loads every property in this load span and references
        /// </summary>
        public override void LoadAllProperties()
        {
            // Only Owner's own flag is set here. This method does not reach Owner's inner members
            // or this instance's own Load flag.
            this.CreatedDate.Load = true;
            this.Entry.Load = true;
            this.ChangeNumber.Load = true;
            this.Owner.Load = true;
        }
    }
}
