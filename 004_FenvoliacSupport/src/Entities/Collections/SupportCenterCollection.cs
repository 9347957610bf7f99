using Fenvolia.cSupport.DomainObjects;

namespace Fenvolia.cSupport.Entities.Collections
{
    public partial class SupportCenterCollection : Fenvolia.Collections.CollectionWithEvents
    {
    }
}
