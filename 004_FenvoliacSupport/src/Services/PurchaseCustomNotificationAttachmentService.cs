/*
 * Reads, fills, saves and deletes purchase notification attachments through
 * PurchaseCustomNotificationAttachmentProvider, which each method creates and disposes within a
 * single using block. The class is a static holder, since its constructor is private. Get returns
 * what the provider loads for an identifier and load span, and Fill reloads properties into an
 * entity the caller holds, but only when its load span sets LoadProperties. Save skips entities
 * with nothing dirty, enforces assigned and valid values for FileName, FileSize, FileData and
 * Guid, then inserts or updates by IsNew and finishes with UpdateDirtyLoadSpanStatuses.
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
    public class PurchaseCustomNotificationAttachmentService : ServiceBase
    {

        #region Constructors

        #region PurchaseCustomNotificationAttachmentService
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseCustomNotificationAttachmentService"/> class.
        /// </summary>
        private PurchaseCustomNotificationAttachmentService()
        {
        }
        #endregion

        #endregion




        #region Methods

        #region Get
        /// <summary>
        /// Gets an instance of <see cref="PurchaseCustomNotificationAttachment"/> whose <see cref="PurchaseCustomNotificationAttachment.Identifier"/> matches the specified value.
        /// </summary>
        /// <param name="identifier">The identifier that is used to identify the instance of <see cref="PurchaseCustomNotificationAttachment"/> to return.</param>
        /// <param name="loadSpan">Describes the properties of the <see cref="PurchaseCustomNotificationAttachment"/> to load.</param>
        /// <returns>An instance of <see cref="PurchaseCustomNotificationAttachment"/>.</returns>
        public static PurchaseCustomNotificationAttachment Get(int identifier, PurchaseCustomNotificationAttachmentLoadSpan loadSpan)
        {
            // Validation runs first, so an invalid identifier or load span throws before any
            // connection work through the provider.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment = null;
            // The provider is scoped to this single lookup and disposed on both the normal and the
            // exception path.
            using (PurchaseCustomNotificationAttachmentProvider provider = new PurchaseCustomNotificationAttachmentProvider())
            {
                purchaseCustomNotificationAttachment = provider.Get(identifier, loadSpan);
            }

            // The result is passed through as the provider returned it; this method adds no null
            // check and does not fill related entities.
            return purchaseCustomNotificationAttachment;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Fills the properties of the specified instance of <see cref="PurchaseCustomNotificationAttachment"/>.
        /// </summary>
        /// <param name="purchaseCustomNotificationAttachment">The instance of <see cref="PurchaseCustomNotificationAttachment"/> to fill.</param>
        internal static void Fill(PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment)
        {
            // The entity is validated even when nothing will be loaded, so an invalid argument is
            // reported rather than ignored.
            ValidateEntity(purchaseCustomNotificationAttachment, "purchaseCustomNotificationAttachment");

            // With LoadProperties false, the method is a no-op and storage is never touched.
            if (purchaseCustomNotificationAttachment.LoadSpan.LoadProperties)
            {
                using (PurchaseCustomNotificationAttachmentProvider provider = new PurchaseCustomNotificationAttachmentProvider())
                {
                    provider.Fill(purchaseCustomNotificationAttachment);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Inserts a new or updates an existing instance of <see cref="PurchaseCustomNotificationAttachment"/> in persistent storage.
        /// </summary>
        /// <param name="purchaseCustomNotificationAttachment">The instance of <see cref="PurchaseCustomNotificationAttachment"/> to insert or update.</param>
        public static void Save(PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment)
        {
            // Save passes false as the third ValidateEntity argument, unlike Fill and Delete,
            // which use the two-argument form.
            ValidateEntity(purchaseCustomNotificationAttachment, "purchaseCustomNotificationAttachment", false);

            // Nothing dirty means nothing to write: the method returns before any field check, so
            // unchanged entities are never rejected by the rules below.
            if (purchaseCustomNotificationAttachment.LoadSpan.IsDirty == false) return;

            // A new attachment must have FileName assigned; an unassigned field throws
            // ArgumentException naming "purchaseCustomNotificationAttachment.FileName" as the
            // parameter.
            if (purchaseCustomNotificationAttachment.IsNew && purchaseCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCustomNotificationAttachment.FileName");
            }
            {
                // The value checks apply to any Dirty FileName, so reassigning a name on an
                // existing attachment is held to the same rules as on a new one.
                if (purchaseCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
                {
                    if (purchaseCustomNotificationAttachment.FileName == null)
                    {
                        throw new ArgumentNullException("purchaseCustomNotificationAttachment.FileName", "The parameter cannot be null.");
                    }

                    // Reached only for a non-null name; an empty string fails, while
                    // whitespace-only text passes.
                    if (purchaseCustomNotificationAttachment.FileName == String.Empty)
                    {
                        throw new ArgumentOutOfRangeException("purchaseCustomNotificationAttachment.FileName", purchaseCustomNotificationAttachment.FileName, "The value is not valid.");
                    }
                }
            }
            // The field order fixes which error is reported: a new attachment missing both
            // FileSize and FileData fails on FileSize first.
            if (purchaseCustomNotificationAttachment.IsNew && purchaseCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCustomNotificationAttachment.FileSize");
            }
            {
                if (purchaseCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
                {
                    // A Dirty FileSize of exactly zero throws ArgumentOutOfRangeException with
                    // that zero attached as the actual value.
                    if (purchaseCustomNotificationAttachment.FileSize == 0)
                    {
                        throw new ArgumentOutOfRangeException("purchaseCustomNotificationAttachment.FileSize", purchaseCustomNotificationAttachment.FileSize, "The value is not valid.");
                    }
                }
            }
            // FileData follows the same two-stage rule: it must be assigned on a new entity and
            // must be non-empty whenever it is Dirty.
            if (purchaseCustomNotificationAttachment.IsNew && purchaseCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCustomNotificationAttachment.FileData");
            }
            {
                if (purchaseCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
                {
                    // A byte array of length 0 is rejected; the stored FileSize is not checked
                    // against this length.
                    if (purchaseCustomNotificationAttachment.FileData.Length == 0)
                    {
                        throw new ArgumentOutOfRangeException("purchaseCustomNotificationAttachment.FileData", purchaseCustomNotificationAttachment.FileData, "The value is not valid.");
                    }
                }
            }
            // Guid is the last required field, so it is checked only after the three file fields
            // have passed.
            if (purchaseCustomNotificationAttachment.IsNew && purchaseCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCustomNotificationAttachment.Guid");
            }
            {
                if (purchaseCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
                {
                    // Assigning Guid.Empty leaves the field Dirty but still fails here with
                    // ArgumentOutOfRangeException.
                    if (purchaseCustomNotificationAttachment.Guid == Guid.Empty)
                    {
                        throw new ArgumentOutOfRangeException("purchaseCustomNotificationAttachment.Guid", purchaseCustomNotificationAttachment.Guid, "The value is not valid.");
                    }
                }
            }

            // Every check has passed by the time the provider is opened; IsNew alone selects
            // Insert or Update.
            using (PurchaseCustomNotificationAttachmentProvider provider = new PurchaseCustomNotificationAttachmentProvider())
            {
                if (purchaseCustomNotificationAttachment.IsNew)
                {
                    provider.Insert(purchaseCustomNotificationAttachment);
                }
                else
                {
                    provider.Update(purchaseCustomNotificationAttachment);
                }
            }

            // Runs after the provider is disposed and only if Insert or Update returned normally;
            // after an exception the load-span states stay as they were.
            UpdateDirtyLoadSpanStatuses(purchaseCustomNotificationAttachment.LoadSpan);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the specified instance of <see cref="PurchaseCustomNotificationAttachment"/> from persistent storage.
        /// </summary>
        /// <param name="purchaseCustomNotificationAttachment">The instance of <see cref="PurchaseCustomNotificationAttachment"/> to delete.</param>
        public static void Delete(PurchaseCustomNotificationAttachment purchaseCustomNotificationAttachment)
        {
            // Delete performs no dirty or IsNew check of its own, so the entity goes to the
            // provider as long as ValidateEntity accepts it.
            ValidateEntity(purchaseCustomNotificationAttachment, "purchaseCustomNotificationAttachment");

            using (PurchaseCustomNotificationAttachmentProvider provider = new PurchaseCustomNotificationAttachmentProvider())
            {
                // This method leaves the entity's IsNew flag and load-span states as they are
                // after deletion.
                provider.Delete(purchaseCustomNotificationAttachment);
            }
        }
        #endregion

        #endregion

    }
}
