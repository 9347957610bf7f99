/*
 * Concrete import definition that forwards its constructors and SetReadOnly to the generated base,
 * with a default span built with false. Its only addition is a display text taken from Label.
 */
namespace Fenvolia.cSupport.Entities
{
    public class AssetRDBIntegrationDefinition : Generated.AssetRDBIntegrationDefinitionBase
    {
        public AssetRDBIntegrationDefinition()
            : base(0)
        {
        }

        public AssetRDBIntegrationDefinition(int identifier)
            : base(identifier, new Entities.LoadSpans.AssetRDBIntegrationDefinitionLoadSpan(false))
        {
        }

        public AssetRDBIntegrationDefinition(int identifier, LoadSpans.AssetRDBIntegrationDefinitionLoadSpan assetRDBIntegrationDefinitionLoadSpan)
            : base(identifier, assetRDBIntegrationDefinitionLoadSpan)
        {
        }

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        public override string ToString()
        {
            // Goes through the Label getter, so on a stored entity whose Label slot is still None
            // this call can trigger a Fill.
            return Label;
        }
    }
}
