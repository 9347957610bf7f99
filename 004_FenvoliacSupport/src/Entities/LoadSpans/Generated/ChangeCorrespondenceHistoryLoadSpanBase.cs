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
    /// An abstraction of ChangeCorrespondenceHistory designed to restrict what properties
    /// are or are not populated. Used to mitigate server load and network traffic generated
    /// by XmlSerialization
    /// </summary>
    public abstract class ChangeCorrespondenceHistoryLoadSpanBase : LoadSpanBase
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
        /// Initializes a new instance of the <see cref="ChangeCorrespondenceHistoryLoadSpanBase"/> class
        /// from a given instance of <see cref="ChangeCorrespondenceHistoryLoadSpanBase"/>
        /// </summary>
        /// <param name="loadSpan">The instance to copy</param>
        protected ChangeCorrespondenceHistoryLoadSpanBase(ChangeCorrespondenceHistoryLoadSpanBase loadSpan)
            : this(false, null)
        {
            // The copy has no instantiating load span. Load flags are carried over from the
            // source, but member State values are not copied. A null source throws here.
            this.Load = loadSpan.Load;
            this.CreatedDate.Load = loadSpan.CreatedDate.Load;
            this.Entry.Load = loadSpan.Entry.Load;
            this.ChangeNumber.Load = loadSpan.ChangeNumber.Load;
            // Owner is copied only when the source loads it. If not, the field stays null and the
            // getter creates a fresh unloaded Owner, so nested choices under an unloaded Owner are
            // lost.
            if (loadSpan.Owner.Load)
            {
                this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeCorrespondenceHistoryLoadSpanBase"/> class
        /// </summary>
        /// <param name="loadAllProperties">if set to <c>true</c> all properties will be loaded
        /// otherwise none will be</param>
        /// <param name="instantiatingLoadSpan">The instantiating load span.</param>
        protected ChangeCorrespondenceHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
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
                // never returns null; a null field only means the property was never read.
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
                    // Created with loading off and this instance as parent. Nested Owner choices
                    // can only be set after it exists.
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
                // Owner counts only by its own Load flag. The || stops at the first true member,
                // so later lazy fields may stay unallocated. Example: only ChangeNumber.Load true
                // gives true without reading Owner.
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
                // Owner counts only by its own State; Dirty members nested inside it are not seen
                // here.
                return (this.CreatedDate.State.Equals(LoadSpanState.Dirty) || 
                    this.Entry.State.Equals(LoadSpanState.Dirty) || 
                    this.ChangeNumber.State.Equals(LoadSpanState.Dirty) || 
                    this.Owner.State.Equals(LoadSpanState.Dirty));
            }
        }

        /// <summary>
        /// Merges the specified instance of ChangeCorrespondenceHistoryLoadSpan with this instance.
        /// </summary>
        /// <param name="loadSpan">The ChangeCorrespondenceHistoryLoadSpan to merge.</param>
        internal virtual void Merge(ChangeCorrespondenceHistoryLoadSpan loadSpan)
        {
            // Load flags are OR-ed, so a merge can widen what is loaded but never narrow it. False
            // merged with true gives true; true merged with false stays true. Null throws here.
            this.CreatedDate.Load = (this.CreatedDate.Load || loadSpan.CreatedDate.Load);
            this.Entry.Load = (this.Entry.Load || loadSpan.Entry.Load);
            this.ChangeNumber.Load = (this.ChangeNumber.Load || loadSpan.ChangeNumber.Load);
            // Owner is merged only when the source loads it. Otherwise this Owner's nested flags
            // stay as they were.
            if (loadSpan.Owner.Load)
            {
                this.Owner.Merge(loadSpan.Owner);
            }

            // States are set only after every Load flag is combined. Each member takes the
            // source's State, Owner included even when it was not merged.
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
            // Only Owner's own flag is set. Owner's inner members and this instance's own Load
            // flag are left as they are.
            this.CreatedDate.Load = true;
            this.Entry.Load = true;
            this.ChangeNumber.Load = true;
            this.Owner.Load = true;
        }
    }
}
