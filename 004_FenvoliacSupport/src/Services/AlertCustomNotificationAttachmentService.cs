/*
 * Validates and stores custom alert notification attachments, giving each call its own
 * AlertCustomNotificationAttachmentProvider that is disposed when the call ends. Get and Delete
 * check their arguments and then call the provider. Fill goes to the provider only when the
 * entity's load span asks for properties. Save checks required fields on new entities, then
 * inserts or updates. The load span is the state shared between caller and service: its per-field
 * Dirty states decide which fields Save validates, and Save resets them afterwards through the
 * base class.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class AlertCustomNotificationAttachmentService : ServiceBase
    {
        #region Constructors

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private AlertCustomNotificationAttachmentService() { }

        #endregion

        #region Get Methods

        /// <summary>
        /// Checks the identifier and the load span before opening a provider, then returns whatever
        /// entity the provider builds for that identifier and span.
        /// </summary>
        public static AlertCustomNotificationAttachment Get(int identifier, AlertCustomNotificationAttachmentLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            AlertCustomNotificationAttachment alertCustomNotificationAttachment = null;
            using (AlertCustomNotificationAttachmentProvider provider = new AlertCustomNotificationAttachmentProvider())
            {
                alertCustomNotificationAttachment = provider.Get(identifier, loadSpan);
            }
            return alertCustomNotificationAttachment;
        }

        #endregion

        #region Fill Methods

        /// <summary>
        /// Internal entry point that completes an entity the caller already holds, using that
        /// entity's own load span.
        /// </summary>
        internal static void Fill(AlertCustomNotificationAttachment alertCustomNotificationAttachment)
        {
            ValidateEntity(alertCustomNotificationAttachment, "alertCustomNotificationAttachment");

            // Without LoadProperties set, no provider is opened and the entity is left as it is.
            if (alertCustomNotificationAttachment.LoadSpan.LoadProperties)
            {
                using (AlertCustomNotificationAttachmentProvider provider = new AlertCustomNotificationAttachmentProvider())
                {
                    provider.Fill(alertCustomNotificationAttachment);
                }
            }
        }

        #endregion

        #region Save Methods

        public static void Save(AlertCustomNotificationAttachment alertCustomNotificationAttachment)
        {
            ValidateEntity(alertCustomNotificationAttachment, "alertCustomNotificationAttachment", false);

            // An entity with no dirty fields returns here without opening a provider, so saving an
            // unchanged entity writes nothing and leaves its statuses alone.
            if (!alertCustomNotificationAttachment.LoadSpan.IsDirty) { return; }

            // Each of the four fields follows the same two rules: a new entity must have the field
            // marked Dirty, meaning it was assigned, and any Dirty field must hold a usable value.
            // For example, a new attachment with FileName "a.txt" and FileSize 0 passes the
            // FileName checks and fails the FileSize range check. An existing entity skips the
            // required check, so only the fields it changed are validated.
            if (alertCustomNotificationAttachment.IsNew && (alertCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty))
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "alertCustomNotificationAttachment.FileName");
            }
            if (alertCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
            {
                if (alertCustomNotificationAttachment.FileName == null)
                {
                    throw new ArgumentNullException("alertCustomNotificationAttachment.FileName", "The parameter cannot be null.");
                }
                if (alertCustomNotificationAttachment.FileName == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("alertCustomNotificationAttachment.FileName", alertCustomNotificationAttachment.FileName, "The value is not valid.");
                }
            }
            if (alertCustomNotificationAttachment.IsNew && (alertCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty))
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "alertCustomNotificationAttachment.FileSize");
            }
            if (alertCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
            {
                // Only zero is rejected for FileSize; no other value is checked here.
                if (alertCustomNotificationAttachment.FileSize == 0)
                {
                    throw new ArgumentOutOfRangeException("alertCustomNotificationAttachment.FileSize", alertCustomNotificationAttachment.FileSize, "The value is not valid.");
                }
            }
            if (alertCustomNotificationAttachment.IsNew && (alertCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty))
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "alertCustomNotificationAttachment.FileData");
            }
            if (alertCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
            {
                if (alertCustomNotificationAttachment.FileData.Length == 0)
                {
                    throw new ArgumentOutOfRangeException("alertCustomNotificationAttachment.FileData", alertCustomNotificationAttachment.FileData, "The value is not valid.");
                }
            }
            if (alertCustomNotificationAttachment.IsNew && (alertCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty))
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "alertCustomNotificationAttachment.Guid");
            }
            if (alertCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
            {
                // Guid.Empty is refused, so an assigned Guid must be a real value before the
                // entity reaches the provider.
                if (alertCustomNotificationAttachment.Guid == Guid.Empty)
                {
                    throw new ArgumentOutOfRangeException("alertCustomNotificationAttachment.Guid", alertCustomNotificationAttachment.Guid, "The value is not valid.");
                }
            }

            using (AlertCustomNotificationAttachmentProvider provider = new AlertCustomNotificationAttachmentProvider())
            {
                // IsNew alone picks insert or update; both paths have passed the same validation
                // above.
                if (alertCustomNotificationAttachment.IsNew)
                {
                    provider.Insert(alertCustomNotificationAttachment);
                }
                else
                {
                    provider.Update(alertCustomNotificationAttachment);
                }
            }

            // This runs only after the provider call returns, so if insert or update throws, the
            // fields stay Dirty and a retry validates and writes them again.
            ServiceBase.UpdateDirtyLoadSpanStatuses(alertCustomNotificationAttachment.LoadSpan);
        }

        #endregion

        #region Delete Methods

        /// <summary>
        /// Validates the entity and asks a new provider to delete it; the load span and its dirty
        /// states play no part.
        /// </summary>
        public static void Delete(AlertCustomNotificationAttachment alertCustomNotificationAttachment)
        {
            ValidateEntity(alertCustomNotificationAttachment, "alertCustomNotificationAttachment");

            using (AlertCustomNotificationAttachmentProvider provider = new AlertCustomNotificationAttachmentProvider())
            {
                provider.Delete(alertCustomNotificationAttachment);
            }
        }

        #endregion
    }
}
