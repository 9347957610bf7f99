/*
 * Extends the generated license entity with a lazily loaded collection of software titles. Reading
 * SoftwareTitles on a stored license outside loading calls SoftwareLicenseService.Fill once, then
 * makes sure a collection exists that shares the license's SoftwareTitles load span. Assigning the
 * collection records Loaded or Dirty on that span. SetReadOnly and the getter together keep the
 * collection read-only whenever the license is.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class SoftwareLicense : Generated.SoftwareLicenseBase
    {
        #region Members
        private SoftwareTitleCollection _softwareTitles;
        #endregion Members

        #region Constructors

        public SoftwareLicense()
            : base(0)
        {
        }

        public SoftwareLicense(int identifier)
            : base(identifier, new LoadSpans.SoftwareLicenseLoadSpan(false))
        {
        }

        public SoftwareLicense(int identifier, LoadSpans.SoftwareLicenseLoadSpan softwareLicenseLoadSpan)
            : base(identifier, softwareLicenseLoadSpan)
        {
        }

        #endregion

        #region Properties
        [Auditable("Software Titles", false, false, false, true, 6)]
        public SoftwareTitleCollection SoftwareTitles
        {
            get
            {
                // Filling is skipped while the entity is loading and for new entities, and runs
                // only while the span part still reads NotLoaded. After any set the part is Loaded
                // or Dirty, so a fill never replaces an assigned collection.
                if (!this.IsLoading && !this.IsNew && this.LoadSpan.SoftwareTitles.State == LoadSpanState.NotLoaded)
                {
                    // The lazy load is logged and the Load flag raised only when this part was not
                    // already requested, so the fill knows to include it.
                    if (!this.LoadSpan.SoftwareTitles.Load)
                    {
                        LogLazyLoad();


                        this.LoadSpan.SoftwareTitles.Load = true;
                    }

                    Fenvolia.cSupport.Services.SoftwareLicenseService.Fill(this);
                }

                // If nothing filled the field, an empty collection is created. Its own span is
                // merged into the license's span and then replaced by it, so the collection and
                // the license report the same state.
                if (_softwareTitles == null)
                {
                    _softwareTitles = new SoftwareTitleCollection();

                    this.LoadSpan.SoftwareTitles.Merge(_softwareTitles.LoadSpan);
                    _softwareTitles.LoadSpan = this.LoadSpan.SoftwareTitles;
                    _softwareTitles.IsListItemsReadOnly = true;

                    if (this.IsReadOnly)
                        _softwareTitles.IsReadOnly = true;
                }

                return _softwareTitles;
            }
            set
            {
                this.VerifyIsEditable();

                var newSoftwareTitles = value;

                // A value assigned during loading comes from the store and counts as Loaded.
                // Otherwise a never-loaded part, or a different instance, marks the part Dirty,
                // while reassigning the same instance leaves the state alone. Assigning null
                // clears the field, and the next get creates an empty collection.
                if (this.IsLoading)
                    this.LoadSpan.SoftwareTitles.SetState(LoadSpanState.Loaded);
                else if (this.LoadSpan.SoftwareTitles.State == LoadSpanState.NotLoaded || _softwareTitles != newSoftwareTitles)
                    this.LoadSpan.SoftwareTitles.SetState(LoadSpanState.Dirty);

                _softwareTitles = newSoftwareTitles;

                if (_softwareTitles != null)
                {
                    if (_softwareTitles.LoadSpan != this.LoadSpan.SoftwareTitles)
                    {
                        this.LoadSpan.SoftwareTitles.Merge(_softwareTitles.LoadSpan);
                        _softwareTitles.LoadSpan = this.LoadSpan.SoftwareTitles;
                    }

                    _softwareTitles.IsListItemsReadOnly = true;

                    if (this.IsReadOnly)
                        _softwareTitles.IsReadOnly = true;
                }
            }
        }

        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            // A collection that does not exist yet gets read-only later, from the getter.
            if (_softwareTitles != null)
                _softwareTitles.IsReadOnly = true;
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            this.LoadSpan.Name.Load = true;

            return this.Name;
        }
        #endregion
    }
}
