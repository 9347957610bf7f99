/*
 * Loads, fills, saves and deletes purchase template attachments through
 * PurchaseTemplateAttachmentProvider, with each call using its own provider that is disposed
 * afterwards. Save returns early when nothing is dirty; otherwise it requires a new entity to have
 * FileName, FileSize, FileData and Guid assigned, checks the values only of FileName and Guid,
 * then inserts or updates by IsNew. CopyPurchaseTemplateAttachment turns a template attachment
 * into a new PurchaseAttachment for a given purchase, inserting it directly through
 * PurchaseAttachmentProvider rather than through this class's Save.
 */
using System;
using System.Runtime.InteropServices;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains static methods for retrieving objects from, and saving them to persistent storage.
    /// </summary>
    public class PurchaseTemplateAttachmentService : ServiceBase
    {

        #region Constructors

        #region PurchaseTemplateAttachmentService
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseTemplateAttachmentService"/> class.
        /// </summary>
        private PurchaseTemplateAttachmentService()
        {
        }
        #endregion

        #endregion




        #region Methods

        #region Get
        /// <summary>
        /// Gets an instance of <see cref="PurchaseTemplateAttachment"/> whose <see cref="PurchaseTemplateAttachment.Identifier"/> matches the specified value.
        /// </summary>
        /// <param name="identifier">The identifier that is used to identify the instance of <see cref="PurchaseTemplateAttachment"/> to return.</param>
        /// <param name="loadSpan">Describes the properties of the <see cref="PurchaseTemplateAttachment"/> to load.</param>
        /// <returns>An instance of <see cref="PurchaseTemplateAttachment"/>.</returns>
        public static PurchaseTemplateAttachment Get(int identifier, PurchaseTemplateAttachmentLoadSpan loadSpan)
        {
            // The identifier and load span are checked before the provider is created, so invalid
            // input never reaches storage.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            PurchaseTemplateAttachment purchaseTemplateAttachment = null;
            // The provider lives only for this lookup and is disposed even if Get throws.
            using (PurchaseTemplateAttachmentProvider provider = new PurchaseTemplateAttachmentProvider())
            {
                purchaseTemplateAttachment = provider.Get(identifier, loadSpan);
            }

            // Returned as the provider produced it, with no null check and no filling of related
            // objects.
            return purchaseTemplateAttachment;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Fills the properties of the specified instance of <see cref="PurchaseTemplateAttachment"/>.
        /// </summary>
        /// <param name="purchaseTemplateAttachment">The instance of <see cref="PurchaseTemplateAttachment"/> to fill.</param>
        internal static void Fill(PurchaseTemplateAttachment purchaseTemplateAttachment)
        {
            // The entity is validated before the LoadProperties flag is read, so bad input throws
            // even when nothing would be loaded.
            ValidateEntity(purchaseTemplateAttachment, "purchaseTemplateAttachment");

            // If the load span does not request properties, the method returns without opening a
            // provider.
            if (purchaseTemplateAttachment.LoadSpan.LoadProperties)
            {
                using (PurchaseTemplateAttachmentProvider provider = new PurchaseTemplateAttachmentProvider())
                {
                    provider.Fill(purchaseTemplateAttachment);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Inserts a new or updates an existing instance of <see cref="PurchaseTemplateAttachment"/> in persistent storage.
        /// </summary>
        /// <param name="purchaseTemplateAttachment">The instance of <see cref="PurchaseTemplateAttachment"/> to insert or update.</param>
        public static void Save(PurchaseTemplateAttachment purchaseTemplateAttachment)
        {
            ValidateEntity(purchaseTemplateAttachment, "purchaseTemplateAttachment", false);

            // An entity with nothing dirty is returned from at once, skipping every check below.
            if (purchaseTemplateAttachment.LoadSpan.IsDirty == false) return;

            // A new template attachment must have FileName assigned; after that, a Dirty name must
            // be neither null nor an empty string.
            if (purchaseTemplateAttachment.IsNew && purchaseTemplateAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "purchaseTemplateAttachment.FileName");
            }
            {
                if (purchaseTemplateAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
                {
                    if (purchaseTemplateAttachment.FileName == null)
                    {
                        throw new ArgumentNullException("purchaseTemplateAttachment.FileName", "The parameter cannot be null.");
                    }

                    if (purchaseTemplateAttachment.FileName == String.Empty)
                    {
                        throw new ArgumentOutOfRangeException("purchaseTemplateAttachment.FileName", purchaseTemplateAttachment.FileName, "The value is not valid.");
                    }
                }
            }
            // FileSize and FileData are only required to be assigned on a new entity; unlike
            // FileName and Guid, their values are not checked, so a zero size or an empty array
            // passes.
            if (purchaseTemplateAttachment.IsNew && purchaseTemplateAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "purchaseTemplateAttachment.FileSize");
            }
            if (purchaseTemplateAttachment.IsNew && purchaseTemplateAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "purchaseTemplateAttachment.FileData");
            }
            if (purchaseTemplateAttachment.IsNew && purchaseTemplateAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "purchaseTemplateAttachment.Guid");
            }
            {
                // A Dirty Guid equal to Guid.Empty is rejected for new and existing entities
                // alike.
                if (purchaseTemplateAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
                {
                    if (purchaseTemplateAttachment.Guid == Guid.Empty)
                    {
                        throw new ArgumentOutOfRangeException("purchaseTemplateAttachment.Guid", purchaseTemplateAttachment.Guid, "The value is not valid.");
                    }
                }
            }

            // IsNew alone picks Insert or Update once every check above has passed.
            using (PurchaseTemplateAttachmentProvider provider = new PurchaseTemplateAttachmentProvider())
            {
                if (purchaseTemplateAttachment.IsNew)
                {
                    provider.Insert(purchaseTemplateAttachment);
                }
                else
                {
                    provider.Update(purchaseTemplateAttachment);
                }
            }

            // Skipped if Insert or Update throws, leaving the load-span states as they were before
            // the call.
            UpdateDirtyLoadSpanStatuses(purchaseTemplateAttachment.LoadSpan);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the specified instance of <see cref="PurchaseTemplateAttachment"/> from persistent storage.
        /// </summary>
        /// <param name="purchaseTemplateAttachment">The instance of <see cref="PurchaseTemplateAttachment"/> to delete.</param>
        public static void Delete(PurchaseTemplateAttachment purchaseTemplateAttachment)
        {
            // Delete runs no dirty or IsNew check of its own; the entity goes to the provider once
            // ValidateEntity accepts it.
            ValidateEntity(purchaseTemplateAttachment, "purchaseTemplateAttachment");

            using (PurchaseTemplateAttachmentProvider provider = new PurchaseTemplateAttachmentProvider())
            {
                provider.Delete(purchaseTemplateAttachment);
            }
        }
        #endregion
        #region Copy
        /// <summary>
        /// Neither argument is validated, so a null attachment or purchase fails with
        /// NullReferenceException on first member access, and the new PurchaseAttachment skips the
        /// field checks that this class's Save applies.
        /// </summary>
        public static void CopyPurchaseTemplateAttachment(PurchaseTemplateAttachment attachment, Purchase purchase)
        {
            PurchaseAttachment purchaseAttachment = new PurchaseAttachment();
            // FileData is a byte array assigned by reference, so the template and the new
            // attachment share one array until either property is replaced.
            purchaseAttachment.FileData = attachment.FileData;
            purchaseAttachment.FileName = attachment.FileName;
            purchaseAttachment.FileSize = attachment.FileSize;
            purchaseAttachment.FileType = attachment.FileType;
            // CreatedDate uses the local clock at copy time; the template's own date is not
            // carried over.
            purchaseAttachment.CreatedDate = DateTime.Now;
            // The only link to the purchase is its Number, read at call time; no other purchase
            // property is copied.
            purchaseAttachment.Number = purchase.Number;            
            // A fresh provider performs a single Insert, and neither the template attachment nor
            // the purchase is modified.
            using (PurchaseAttachmentProvider provider = new PurchaseAttachmentProvider())
            {
                 provider.Insert(purchaseAttachment);
            }
        }
        #endregion
        #endregion

    }
}
