/*
 * Describes which fields of a software license audit history record, and which linked
 * representative and license, should be loaded. It does this with per-field Load flags plus two
 * nested spans for the references. Each member is created the first time its getter is read, so
 * LoadProperties, IsBaseDirty and Merge can all allocate. The copy constructor copies flags, Merge
 * takes the union of two spans and then copies the other span's states, and LoadAllProperties
 * raises every flag.
 */
using System;
using Fenvolia;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class SoftwareLicenseAuditHistoryLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Backing fields stay null until their getter runs; only the copy constructor also assigns
        /// the two nested span fields.
        /// </summary>
        private LoadSpanProperty createdDate;

        private LoadSpanProperty entry;

        private SupportRepresentativeLoadSpan owner;

        private SoftwareLicenseLoadSpan softwareLicense;

        /// <summary>
        /// Copies another span's flags. A nested span is cloned through its own copy constructor
        /// only when its Load flag is set; otherwise it stays null and is built fresh with false
        /// and this span on first access.
        /// </summary>
        protected SoftwareLicenseAuditHistoryLoadSpanBase(SoftwareLicenseAuditHistoryLoadSpanBase loadSpan)
            : this(false,
                   null)
        {

            this.Load = loadSpan.Load;

            this.CreatedDate.Load = loadSpan.CreatedDate.Load;

            this.Entry.Load = loadSpan.Entry.Load;

            // Reading loadSpan.Owner creates an empty nested span on the source if it had none.
            if (loadSpan.Owner.Load) {
                owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
            }

            if (loadSpan.SoftwareLicense.Load) {
                softwareLicense = new SoftwareLicenseLoadSpan(loadSpan.SoftwareLicense);
            }
        }

        protected SoftwareLicenseAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        public LoadSpanProperty CreatedDate
        {
            get
            {
                if (createdDate == null) {
                    createdDate = new LoadSpanProperty(this);
                }
                return createdDate;
            }
        }

        public LoadSpanProperty Entry
        {
            get
            {
                if (entry == null) {
                    entry = new LoadSpanProperty(this);
                }
                return entry;
            }
        }

        public SupportRepresentativeLoadSpan Owner {
            get {
                if (owner == null) {
                    owner = new SupportRepresentativeLoadSpan(false, this);
                }
                return owner;
            }
        }

        public SoftwareLicenseLoadSpan SoftwareLicense {
            get {
                if (softwareLicense == null) {
                    softwareLicense = new SoftwareLicenseLoadSpan(false, this);
                }
                return softwareLicense;
            }
        }

        #region LoadSpanBase

        internal virtual bool LoadProperties
        {
            get
            {
                return (CreatedDate.Load || Entry.Load || Owner.Load || SoftwareLicense.Load);
            }
        }

        #endregion

        internal bool IsBaseDirty
        {
            get
            {
                return (CreatedDate.State.Equals(LoadSpanState.Dirty) || Entry.State.Equals(LoadSpanState.Dirty) || Owner.State.Equals(LoadSpanState.Dirty) || SoftwareLicense.State.Equals(LoadSpanState.Dirty));
            }
        }


        /// <summary>
        /// Widens this span: a flag ends true if either side had it, so false with true gives true
        /// and true is never reset. Nested spans merge only when the other side asks to load them,
        /// but their states are copied in either case.
        /// </summary>
        internal virtual void Merge(SoftwareLicenseAuditHistoryLoadSpan loadSpan)
        {
            this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;

            this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;

            if (loadSpan.Owner.Load) {
                Owner.Merge(loadSpan.Owner);
            }

            if (loadSpan.SoftwareLicense.Load) {
                SoftwareLicense.Merge(loadSpan.SoftwareLicense);
            }


            // States are copied after all flag and nested merges, overwriting this span's states
            // with the other span's.
            this.CreatedDate.SetState(loadSpan.CreatedDate.State);

            this.Entry.SetState(loadSpan.Entry.State);

            Owner.SetState(loadSpan.Owner.State);

            SoftwareLicense.SetState(loadSpan.SoftwareLicense.State);
        }


        /// <summary>
        /// Nested spans get only their own span-level Load flag; the flags inside them keep their
        /// values.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.CreatedDate.Load = true;

            this.Entry.Load = true;

            Owner.Load = true;

            SoftwareLicense.Load = true;
        }

    }
}
