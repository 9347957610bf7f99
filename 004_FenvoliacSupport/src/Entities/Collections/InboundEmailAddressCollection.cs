using Fenvolia.cSupport.DomainObjects;

namespace Fenvolia.cSupport.Entities.Collections
{
    public partial class InboundEmailAddressCollection : Fenvolia.Collections.CollectionWithEvents
    {
    }
}
