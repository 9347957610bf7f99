using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains static methods for retrieving objects from, and saving them to persistent storage.
    /// </summary>
    public class PurchaseCustomNumberConfigService : ServiceBase
    {

        #region Constructors

        #region PurchaseCustomNumberConfigService
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomNumberConfigService"/> class.
        /// </summary>
        private PurchaseCustomNumberConfigService()
        {
        }
        #endregion

        #endregion




        #region Methods

        #region Get
        /// <summary>
        /// Gets an instance of <see cref="PurchaseCustomNumberConfig"/> whose <see cref="PurchaseCustomNumberConfig.Identifier"/> matches the specified value.
        /// </summary>
        /// <param name="identifier">The identifier that is used to identify the instance of <see cref="PurchaseCustomNumberConfig"/> to return.</param>
        /// <param name="loadSpan">Describes the properties of the <see cref="PurchaseCustomNumberConfig"/> to load.</param>
        /// <returns>An instance of <see cref="PurchaseCustomNumberConfig"/>.</returns>
        public static PurchaseCustomNumberConfig Get(int identifier, PurchaseCustomNumberConfigLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            PurchaseCustomNumberConfig purchaseCustomNumberConfig = null;
            using (PurchaseCustomNumberConfigProvider provider = new PurchaseCustomNumberConfigProvider())
            {
                purchaseCustomNumberConfig = provider.Get(identifier, loadSpan);
            }

            return purchaseCustomNumberConfig;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Fills the properties of the specified instance of <see cref="PurchaseCustomNumberConfig"/>.
        /// </summary>
        /// <param name="purchaseCustomNumberConfig">The instance of <see cref="PurchaseCustomNumberConfig"/> to fill.</param>
        internal static void Fill(PurchaseCustomNumberConfig purchaseCustomNumberConfig)
        {
            ValidateEntity(purchaseCustomNumberConfig, "purchaseCustomNumberConfig");

            // Fill reaches the provider only when the load span asks for properties. Otherwise the
            // call does nothing.
            if (purchaseCustomNumberConfig.LoadSpan.LoadProperties)
            {
                using (PurchaseCustomNumberConfigProvider provider = new PurchaseCustomNumberConfigProvider())
                {
                    provider.Fill(purchaseCustomNumberConfig);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Inserts a new or updates an existing instance of <see cref="PurchaseCustomNumberConfig"/> in persistent storage.
        /// </summary>
        /// <param name="purchaseCustomNumberConfig">The instance of <see cref="PurchaseCustomNumberConfig"/> to insert or update.</param>
        public static void Save(PurchaseCustomNumberConfig purchaseCustomNumberConfig)
        {
            // False here, unlike Fill and Delete. Save has to let new configs through, because it
            // inserts them.
            ValidateEntity(purchaseCustomNumberConfig, "purchaseCustomNumberConfig", false);

            // When nothing is dirty, no provider is opened and no status changes.
            if (purchaseCustomNumberConfig.LoadSpan.IsDirty == false) return;

            using (PurchaseCustomNumberConfigProvider provider = new PurchaseCustomNumberConfigProvider())
            {
                if (purchaseCustomNumberConfig.IsNew)
                {
                    provider.Insert(purchaseCustomNumberConfig);
                }
                else
                {
                    provider.Update(purchaseCustomNumberConfig);
                }
            }

            // This is skipped when Insert or Update throws. The config then stays dirty and can be
            // saved again.
            UpdateDirtyLoadSpanStatuses(purchaseCustomNumberConfig.LoadSpan);
        }
        #endregion
        
        #region GetPurchaseCustomNumber
        public static string GetPurchaseCustomNumber()
        {
            // This takes no arguments and runs no validation. The provider's string is returned as
            // it is, and the provider is disposed once that value has been produced. Each call
            // uses a new provider, so successive calls share no state held in this class.
            using (PurchaseCustomNumberConfigProvider provider = new PurchaseCustomNumberConfigProvider())
            {
                return provider.GetPurchaseCustomNumber();
            }
        }
        #endregion
        #region Delete
        /// <summary>
        /// Deletes the specified instance of <see cref="PurchaseCustomNumberConfig"/> from persistent storage.
        /// </summary>
        /// <param name="purchaseCustomNumberConfig">The instance of <see cref="PurchaseCustomNumberConfig"/> to delete.</param>
        public static void Delete(PurchaseCustomNumberConfig purchaseCustomNumberConfig)
        {
            // Delete uses the same two-argument check as Fill, not the one Save uses.
            ValidateEntity(purchaseCustomNumberConfig, "purchaseCustomNumberConfig");

            using (PurchaseCustomNumberConfigProvider provider = new PurchaseCustomNumberConfigProvider())
            {
                provider.Delete(purchaseCustomNumberConfig);
            }
        }
        #endregion

        #endregion

    }
}
