using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;
using System;

namespace Fenvolia.cSupport.Providers.Generated
{
    internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
    {
        /// <summary>
        /// Update the database from the provided service level agreement object.
        /// </summary>
        /// <param name="serviceLevelAgreement">Object to be updated in the database.</param>
        internal virtual void Update(Fenvolia.cSupport.Entities.ServiceLevelAgreement serviceLevelAgreement)
        {
            // Forwards to the two-argument overload with the option always set to true, so this
            // shorthand cannot switch it off.
            this.Update(serviceLevelAgreement, true);
        }
    }
}
