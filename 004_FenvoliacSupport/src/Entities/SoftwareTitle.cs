/*
 * Extends the generated software title entity with a per-instance key and a one-line text form
 * built from its title, publisher and version.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using System;

namespace Fenvolia.cSupport.Entities
{
    public class SoftwareTitle : Fenvolia.cSupport.Entities.Generated.SoftwareTitleBase
    {
        #region Members
        private Guid _dataKey;
        #endregion Members

        #region Constructors

        public SoftwareTitle()
            : base(0)
        {
        }

        public SoftwareTitle(int identifier)
            : base(identifier, new LoadSpans.SoftwareTitleLoadSpan(false))
        {
        }

        public SoftwareTitle(int identifier, LoadSpans.SoftwareTitleLoadSpan softwareTitleLoadSpan)
            : base(identifier, softwareTitleLoadSpan)
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// The key is generated on first read and kept for the object's lifetime. It is independent
        /// of Identifier, so two objects loaded for the same title get different keys.
        /// </summary>
        public Guid DataKey
        {
            get
            {
                if (_dataKey == Guid.Empty)
                    _dataKey = Guid.NewGuid();

                return _dataKey;
            }
        }
        #endregion Properties

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            this.LoadSpan.Title.Load = true;
            this.LoadSpan.Publisher.Load = true;
            this.LoadSpan.Version.Load = true;

            // The fields are joined by single spaces, so Editor, Pub and 2.1 give "Editor Pub
            // 2.1". A null field leaves an empty slot between the spaces.
            return String.Format("{0} {1} {2}", this.Title, this.Publisher, this.Version);
        }

        #endregion

    }
}
