/*
 * Concrete map entity linking an asset type to a custom notification. Its constructors only choose
 * the identifier and load span handed to the generated base, which holds all lazy loading and
 * change tracking. SetReadOnly simply defers to the base.
 */
namespace Fenvolia.cSupport.Entities
{
   using Fenvolia.cSupport.Entities.Generated;
   using Fenvolia.cSupport.Entities.LoadSpans;
   
   public class AssetTypeCustomNotificationMap : AssetTypeCustomNotificationMapBase
   {
      public AssetTypeCustomNotificationMap()
         : base(0)
      {
      }

      public AssetTypeCustomNotificationMap(int identifier)
         : base(identifier, new AssetTypeCustomNotificationMapLoadSpan(false))
      {
      }

      public AssetTypeCustomNotificationMap(int identifier, AssetTypeCustomNotificationMapLoadSpan assetTypeCustomNotificationMapLoadSpan)
         : base(identifier, assetTypeCustomNotificationMapLoadSpan)
      {
      }

      internal override void SetReadOnly()
      {
         base.SetReadOnly();
      }
   }
}
