/*
 * Loads and inserts service level agreements by validating arguments and delegating to Load and a
 * two-argument Insert.
 */
namespace Fenvolia.cSupport.Providers.Generated
{ 
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Generated;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;

    internal abstract partial class ServiceLevelAgreementProviderBase : ProviderBase
    {
        internal virtual ServiceLevelAgreement Get(int identifier, ServiceLevelAgreementLoadSpan loadSpan)
        {
            this.ValidateIdentifier(identifier);
            // Both checks run before construction, so the new entity only carries a validated
            // identifier and load span.
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            ServiceLevelAgreement serviceLevelAgreement = new ServiceLevelAgreement(identifier, loadSpan);
            // The cast makes overload resolution pick the Load taking ServiceLevelAgreementBase,
            // the one Fill also uses.
            return this.Load((ServiceLevelAgreementBase)serviceLevelAgreement);
        }

        internal virtual void Fill(ServiceLevelAgreementBase serviceLevelAgreement)
        {
            this.Load(serviceLevelAgreement);
        }

        internal virtual void Insert(ServiceLevelAgreement serviceLevelAgreement)
        {
            // Passes true as the flag; callers needing false must call the two-argument overload.
            this.Insert(serviceLevelAgreement, true);
        }
    }
}
