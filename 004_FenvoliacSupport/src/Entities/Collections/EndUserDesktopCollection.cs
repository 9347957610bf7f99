using Fenvolia.cSupport.DomainObjects;

namespace Fenvolia.cSupport.Entities.Collections
{
    public partial class EndUserDesktopCollection : Fenvolia.Collections.CollectionWithEvents
    {
    }
}
