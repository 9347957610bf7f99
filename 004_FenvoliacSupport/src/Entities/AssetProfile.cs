/*
 * Concrete asset profile entity that only forwards to its generated base: the parameterless form
 * passes identifier 0 alone, and the identifier form adds a new load span built with false.
 */
namespace Fenvolia.cSupport.Entities
{
    public class AssetProfile : Generated.AssetProfileBase
    {
        public AssetProfile()
            : base(0)
        {
        }

        public AssetProfile(int identifier)
            : base(identifier, new Entities.LoadSpans.AssetProfileLoadSpan(false))
        {
        }

        public AssetProfile(int identifier, LoadSpans.AssetProfileLoadSpan assetProfileLoadSpan)
            : base(identifier, assetProfileLoadSpan)
        {
        }

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
    }
}
