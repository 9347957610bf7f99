/*
 * Extends the generated Active Directory load span with a DecryptedPassword flag. When that flag
 * raises LoadSetTrue, the Password flag is switched on as well. The constructors forward to the
 * generated base, and the remaining overrides pass straight through to it.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    #region ActiveDirectoryDefinitionLoadSpan
    public class ActiveDirectoryDefinitionLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.ActiveDirectoryDefinitionLoadSpanBase
    {
        #region Member Variables

        /// <summary>
        /// Created on first access of DecryptedPassword and null until then.
        /// </summary>
        private LoadSpanProperty _decryptedPassword;

        #endregion

        #region Constructors
        public ActiveDirectoryDefinitionLoadSpan() : this(false, null) { }

        public ActiveDirectoryDefinitionLoadSpan(Boolean loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Used when this span hangs off a parent span; a non-null parent has its Load set each
        /// time this span's Load is set to true.
        /// </summary>
        internal ActiveDirectoryDefinitionLoadSpan(Boolean loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Copy constructor; the generated base copies each property's Load flag but not its state.
        /// </summary>
        internal ActiveDirectoryDefinitionLoadSpan(ActiveDirectoryDefinitionLoadSpan loadSpan) : base(loadSpan) { }
        #endregion

        #region Load Span Properties

        public LoadSpanProperty DecryptedPassword
        {
            get
            {
                if (this._decryptedPassword == null)
                {
                    this._decryptedPassword = new LoadSpanProperty(this);
                    // The handler is attached once, when the property is created, so every
                    // LoadSetTrue raise sets Password.Load.
                    this._decryptedPassword.LoadSetTrue += new EmptyEventHandler(DecryptedPassword_LoadSetTrue);
                }

                return this._decryptedPassword;
            }
        }
        #endregion

        #region Internal Load Span Properties

        internal override Boolean LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }

        #endregion

        #region Internal Methods

        public Boolean IsDirty
        {
            get
            {
                // Calls the generated base's check explicitly through base. The result is true
                // when any of the twelve generated properties is Dirty, and DecryptedPassword's
                // state is not included.
                return base.IsBaseDirty;
            }
        }

        private Boolean IsBaseDirty
        {
            get
            {
                return true;
            }
        }

        internal override void Merge(ActiveDirectoryDefinitionLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }
        #endregion

        #region Overrides / Overrides

        /// <summary>
        /// Convenience method to load all of the properties for this entity
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
        #endregion


        #region Handler methods

        private void DecryptedPassword_LoadSetTrue()
        {
            this.Password.Load = true;
        }

        #endregion

    }
    #endregion
}
