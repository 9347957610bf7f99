/*
 * Load plan for a software title: three field flags plus a nested SoftwareLicenseLoadSpan for its
 * license, the same span type the audit history span nests. Members are built lazily by their
 * getters, so reading License, even inside LoadProperties or Merge, creates the nested span. Merge
 * and the copy constructor reach the license only through its own Merge and copy constructor.
 */
using System;
using Fenvolia;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class SoftwareTitleLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty title;

        private LoadSpanProperty publisher;

        private LoadSpanProperty version;

        /// <summary>
        /// Null until License is read, or until the copy constructor clones a source license that
        /// was flagged to load.
        /// </summary>
        private SoftwareLicenseLoadSpan license;

        protected SoftwareTitleLoadSpanBase(SoftwareTitleLoadSpanBase loadSpan)
            : this(false,
                   null)
        {

            this.Load = loadSpan.Load;

            this.Title.Load = loadSpan.Title.Load;

            this.Publisher.Load = loadSpan.Publisher.Load;

            this.Version.Load = loadSpan.Version.Load;

            // An unflagged license is not copied. It is left null, and a fresh one is built with
            // false and this span when first read.
            if (loadSpan.License.Load) {
                license = new SoftwareLicenseLoadSpan(loadSpan.License);
            }
        }

        protected SoftwareTitleLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {

        }

        public LoadSpanProperty Title
        {
            get
            {
                if (title == null) {
                    title = new LoadSpanProperty(this);
                }
                return title;
            }
        }

        public LoadSpanProperty Publisher
        {
            get
            {
                if (publisher == null) {
                    publisher = new LoadSpanProperty(this);
                }
                return publisher;
            }
        }

        public LoadSpanProperty Version
        {
            get
            {
                if (version == null) {
                    version = new LoadSpanProperty(this);
                }
                return version;
            }
        }

        public SoftwareLicenseLoadSpan License {
            get {
                if (license == null) {
                    license = new SoftwareLicenseLoadSpan(false, this);
                }
                return license;
            }
        }

        #region LoadSpanBase

        internal virtual bool LoadProperties
        {
            get
            {
                // The license counts only through its span-level Load property.
                return (Title.Load || Publisher.Load || Version.Load || License.Load);
            }
        }

        #endregion

        internal bool IsBaseDirty
        {
            get
            {
                return (Title.State.Equals(LoadSpanState.Dirty) || Publisher.State.Equals(LoadSpanState.Dirty) || Version.State.Equals(LoadSpanState.Dirty) || License.State.Equals(LoadSpanState.Dirty));
            }
        }


        internal virtual void Merge(SoftwareTitleLoadSpan loadSpan)
        {
            this.Title.Load = this.Title.Load || loadSpan.Title.Load;

            this.Publisher.Load = this.Publisher.Load || loadSpan.Publisher.Load;

            this.Version.Load = this.Version.Load || loadSpan.Version.Load;

            // Recursive merge only when the other title asks for its license; otherwise this
            // license's flags are left alone.
            if (loadSpan.License.Load) {
                License.Merge(loadSpan.License);
            }


            this.Title.SetState(loadSpan.Title.State);

            this.Publisher.SetState(loadSpan.Publisher.State);

            this.Version.SetState(loadSpan.Version.State);

            // Runs even when the merge above was skipped, and reading License creates the nested
            // span here if it was null.
            License.SetState(loadSpan.License.State);
        }


        public override void LoadAllProperties()
        {
            this.Title.Load = true;

            this.Publisher.Load = true;

            this.Version.Load = true;

            // Only the license's span-level flag is set; its fourteen field flags keep their
            // values.
            License.Load = true;
        }

    }
}
