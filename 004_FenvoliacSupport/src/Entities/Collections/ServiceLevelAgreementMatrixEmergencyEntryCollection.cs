/*
 * Declares a typed list of ServiceLevelAgreementMatrixEmergencyEntry entities, paired with their
 * load span type through EntityList, with only a parameterless constructor.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class ServiceLevelAgreementMatrixEmergencyEntryCollection : EntityList<ServiceLevelAgreementMatrixEmergencyEntry, ServiceLevelAgreementMatrixEmergencyEntryLoadSpan>
    {
        public ServiceLevelAgreementMatrixEmergencyEntryCollection() : base() { }
    }
}
