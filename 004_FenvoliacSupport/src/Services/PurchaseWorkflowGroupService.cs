using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains static methods for retrieving objects from, and saving them to persistent storage.
    /// </summary>
    public class PurchaseWorkflowGroupService : ServiceBase
    {

        #region Constructors

        #region PurchaseWorkflowGroupService
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseWorkflowGroupService"/> class.
        /// </summary>
        private PurchaseWorkflowGroupService()
        {
        }
        #endregion

        #endregion




        #region Methods

        #region Get
        /// <summary>
        /// Gets an instance of <see cref="PurchaseWorkflowGroup"/> whose <see cref="PurchaseWorkflowGroup.Identifier"/> matches the specified value.
        /// </summary>
        /// <param name="identifier">The identifier that is used to identify the instance of <see cref="PurchaseWorkflowGroup"/> to return.</param>
        /// <param name="loadSpan">Describes the properties of the <see cref="PurchaseWorkflowGroup"/> to load.</param>
        /// <returns>An instance of <see cref="PurchaseWorkflowGroup"/>.</returns>
        public static PurchaseWorkflowGroup Get(int identifier, PurchaseWorkflowGroupLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            PurchaseWorkflowGroup purchaseWorkflowGroup = null;
            // The identifier and load span are checked before this provider is created, so an
            // invalid request never opens one.
            using (PurchaseWorkflowGroupProvider provider = new PurchaseWorkflowGroupProvider())
            {
                purchaseWorkflowGroup = provider.Get(identifier, loadSpan);
            }

            // The purchase is filled only after this provider's using block has ended. It is
            // filled only when its span is Loaded, the purchase is not new, and its LoadProperties
            // is set. Otherwise it is returned as the provider left it.
            if (purchaseWorkflowGroup.LoadSpan.Purchase.State == LoadSpanState.Loaded && purchaseWorkflowGroup.Purchase.IsNew == false && purchaseWorkflowGroup.LoadSpan.Purchase.LoadProperties == true) PurchaseService.Fill(purchaseWorkflowGroup.Purchase);

            return purchaseWorkflowGroup;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Fills the properties of the specified instance of <see cref="PurchaseWorkflowGroup"/>.
        /// </summary>
        /// <param name="purchaseWorkflowGroup">The instance of <see cref="PurchaseWorkflowGroup"/> to fill.</param>
        internal static void Fill(PurchaseWorkflowGroup purchaseWorkflowGroup)
        {
            ValidateEntity(purchaseWorkflowGroup, "purchaseWorkflowGroup");

            // Fill reaches the provider only when the group's load span asks for properties.
            if (purchaseWorkflowGroup.LoadSpan.LoadProperties)
            {
                using (PurchaseWorkflowGroupProvider provider = new PurchaseWorkflowGroupProvider())
                {
                    provider.Fill(purchaseWorkflowGroup);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Inserts a new or updates an existing instance of <see cref="PurchaseWorkflowGroup"/> in persistent storage.
        /// </summary>
        /// <param name="purchaseWorkflowGroup">The instance of <see cref="PurchaseWorkflowGroup"/> to insert or update.</param>
        public static void Save(PurchaseWorkflowGroup purchaseWorkflowGroup)
        {
            // False here, unlike Fill and Delete. Save has to let new groups through, because it
            // inserts them.
            ValidateEntity(purchaseWorkflowGroup, "purchaseWorkflowGroup", false);

            // When nothing is dirty, no provider is opened and the statuses stay as they are.
            if (purchaseWorkflowGroup.LoadSpan.IsDirty == false) return;

            using (PurchaseWorkflowGroupProvider provider = new PurchaseWorkflowGroupProvider())
            {
                if (purchaseWorkflowGroup.IsNew)
                {
                    provider.Insert(purchaseWorkflowGroup);
                }
                else
                {
                    provider.Update(purchaseWorkflowGroup);
                }
            }

            // This is skipped when Insert or Update throws. The group stays dirty and can be saved
            // again.
            UpdateDirtyLoadSpanStatuses(purchaseWorkflowGroup.LoadSpan);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the specified instance of <see cref="PurchaseWorkflowGroup"/> from persistent storage.
        /// </summary>
        /// <param name="purchaseWorkflowGroup">The instance of <see cref="PurchaseWorkflowGroup"/> to delete.</param>
        public static void Delete(PurchaseWorkflowGroup purchaseWorkflowGroup)
        {
            ValidateEntity(purchaseWorkflowGroup, "purchaseWorkflowGroup");

            using (PurchaseWorkflowGroupProvider provider = new PurchaseWorkflowGroupProvider())
            {
                provider.Delete(purchaseWorkflowGroup);
            }
        }
        #endregion

        #endregion

    }
}
