/*
 * Declares a typed list of ServiceLevelAgreementMatrix entities, paired with
 * ServiceLevelAgreementMatrixLoadSpan through EntityList.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class ServiceLevelAgreementMatrixCollection : EntityList<ServiceLevelAgreementMatrix, ServiceLevelAgreementMatrixLoadSpan>
    {
        public ServiceLevelAgreementMatrixCollection() : base() { }
    }
}
