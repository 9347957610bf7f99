/*
 * Wraps the generated purchasing configuration entity and adds a custom-number flag that any
 * caller can read but only code in the same assembly can change.
 */
using System;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    public class PurchasingConfiguration : Fenvolia.cSupport.Entities.Generated.PurchasingConfigurationBase
    {
        #region Methods

        #region Constructors
        
        public PurchasingConfiguration()
            : base()
        {
        }

        public PurchasingConfiguration(Int32 identifier)
            : base(identifier, new LoadSpans.PurchasingConfigurationLoadSpan(false))
        {
        }

        public PurchasingConfiguration(Int32 identifier, LoadSpans.PurchasingConfigurationLoadSpan purchasingConfigurationLoadSpan)
            : base(identifier, purchasingConfigurationLoadSpan)
        {
        }

        #endregion

        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Starts false and can only be changed by writing this internal field directly, since the
        /// public property has no setter.
        /// </summary>
        internal bool customNumberEnabled = false;

        public bool CustomNumberEnabled
        {
            get
            {
                return customNumberEnabled;
            }
        }

        #endregion

    }

}
