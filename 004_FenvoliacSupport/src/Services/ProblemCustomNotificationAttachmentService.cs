/*
 * Reads, fills, saves and deletes problem notification attachments, opening a short-lived
 * ProblemCustomNotificationAttachmentProvider inside a using block for each call so it is disposed
 * when the call ends. The private constructor blocks instances, so the class is used only through
 * its static members. Get builds an entity from an identifier and load span, while Fill tops up an
 * entity the caller already holds, and only when its load span asks for properties. Save does the
 * most work: it returns early for untouched entities, checks four file fields against their
 * load-span states, picks Insert or Update by IsNew, and then passes the load span to
 * UpdateDirtyLoadSpanStatuses.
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
    public class ProblemCustomNotificationAttachmentService : ServiceBase
    {

        #region Constructors

        #region ProblemCustomNotificationAttachmentService
        /// <summary>
        /// Initializes a new instance of the <see cref="ProblemCustomNotificationAttachmentService"/> class.
        /// </summary>
        private ProblemCustomNotificationAttachmentService()
        {
        }
        #endregion

        #endregion




        #region Methods

        #region Get
        /// <summary>
        /// Gets an instance of <see cref="ProblemCustomNotificationAttachment"/> whose <see cref="ProblemCustomNotificationAttachment.Identifier"/> matches the specified value.
        /// </summary>
        /// <param name="identifier">The identifier that is used to identify the instance of <see cref="ProblemCustomNotificationAttachment"/> to return.</param>
        /// <param name="loadSpan">Describes the properties of the <see cref="ProblemCustomNotificationAttachment"/> to load.</param>
        /// <returns>An instance of <see cref="ProblemCustomNotificationAttachment"/>.</returns>
        public static ProblemCustomNotificationAttachment Get(int identifier, ProblemCustomNotificationAttachmentLoadSpan loadSpan)
        {
            // Both arguments are checked before any provider is created, so a rejected identifier
            // or load span never reaches storage.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ProblemCustomNotificationAttachment problemCustomNotificationAttachment = null;
            // The using block disposes the provider even if Get throws; the entity is returned
            // exactly as the provider handed it back, with no null check and no further filling of
            // related objects here.
            using (ProblemCustomNotificationAttachmentProvider provider = new ProblemCustomNotificationAttachmentProvider())
            {
                problemCustomNotificationAttachment = provider.Get(identifier, loadSpan);
            }

            return problemCustomNotificationAttachment;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Fills the properties of the specified instance of <see cref="ProblemCustomNotificationAttachment"/>.
        /// </summary>
        /// <param name="problemCustomNotificationAttachment">The instance of <see cref="ProblemCustomNotificationAttachment"/> to fill.</param>
        internal static void Fill(ProblemCustomNotificationAttachment problemCustomNotificationAttachment)
        {
            // Validation happens before the load-span flag is read, so a rejected entity fails
            // here rather than silently doing nothing.
            ValidateEntity(problemCustomNotificationAttachment, "problemCustomNotificationAttachment");

            // When the load span does not ask for properties, no provider is opened and the entity
            // is left unchanged.
            if (problemCustomNotificationAttachment.LoadSpan.LoadProperties)
            {
                using (ProblemCustomNotificationAttachmentProvider provider = new ProblemCustomNotificationAttachmentProvider())
                {
                    provider.Fill(problemCustomNotificationAttachment);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Inserts a new or updates an existing instance of <see cref="ProblemCustomNotificationAttachment"/> in persistent storage.
        /// </summary>
        /// <param name="problemCustomNotificationAttachment">The instance of <see cref="ProblemCustomNotificationAttachment"/> to insert or update.</param>
        public static void Save(ProblemCustomNotificationAttachment problemCustomNotificationAttachment)
        {
            ValidateEntity(problemCustomNotificationAttachment, "problemCustomNotificationAttachment", false);

            // An entity whose load span reports nothing dirty is neither validated nor written, so
            // calling Save twice in a row costs only this check the second time.
            if (problemCustomNotificationAttachment.LoadSpan.IsDirty == false) return;

            // Each of FileName, FileSize, FileData and Guid goes through two stages: a new entity
            // must have the field marked Dirty, meaning assigned, and any Dirty field, new or not,
            // must hold an acceptable value. The first failure throws, in that field order, so a
            // new attachment with FileName "a.txt" and FileSize 0 passes the name checks and stops
            // on FileSize before FileData is examined.
            if (problemCustomNotificationAttachment.IsNew && problemCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "problemCustomNotificationAttachment.FileName");
            }
            {
                // For an existing entity whose FileName was not reassigned, the state is not Dirty
                // and both value checks are skipped, so the stored name is not rechecked.
                if (problemCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
                {
                    if (problemCustomNotificationAttachment.FileName == null)
                    {
                        throw new ArgumentNullException("problemCustomNotificationAttachment.FileName", "The parameter cannot be null.");
                    }

                    // Null was ruled out just above, so this rejects only the exact empty string;
                    // a name made of spaces passes.
                    if (problemCustomNotificationAttachment.FileName == String.Empty)
                    {
                        throw new ArgumentOutOfRangeException("problemCustomNotificationAttachment.FileName", problemCustomNotificationAttachment.FileName, "The value is not valid.");
                    }
                }
            }
            if (problemCustomNotificationAttachment.IsNew && problemCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "problemCustomNotificationAttachment.FileSize");
            }
            {
                // As with FileName, the value check runs only for a Dirty field, so an existing
                // entity can be saved without its size being looked at.
                if (problemCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
                {
                    // Exactly zero throws ArgumentOutOfRangeException carrying the value that was
                    // rejected.
                    if (problemCustomNotificationAttachment.FileSize == 0)
                    {
                        throw new ArgumentOutOfRangeException("problemCustomNotificationAttachment.FileSize", problemCustomNotificationAttachment.FileSize, "The value is not valid.");
                    }
                }
            }
            if (problemCustomNotificationAttachment.IsNew && problemCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "problemCustomNotificationAttachment.FileData");
            }
            {
                if (problemCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
                {
                    // An array of length 0 is rejected; the length is not compared with FileSize,
                    // so the two may disagree.
                    if (problemCustomNotificationAttachment.FileData.Length == 0)
                    {
                        throw new ArgumentOutOfRangeException("problemCustomNotificationAttachment.FileData", problemCustomNotificationAttachment.FileData, "The value is not valid.");
                    }
                }
            }
            if (problemCustomNotificationAttachment.IsNew && problemCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "problemCustomNotificationAttachment.Guid");
            }
            {
                if (problemCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
                {
                    // Guid.Empty is refused even though the field is marked Dirty, so assigning
                    // that value counts as an invalid value rather than a missing one.
                    if (problemCustomNotificationAttachment.Guid == Guid.Empty)
                    {
                        throw new ArgumentOutOfRangeException("problemCustomNotificationAttachment.Guid", problemCustomNotificationAttachment.Guid, "The value is not valid.");
                    }
                }
            }

            // All checks have passed by this point; IsNew alone decides between Insert and Update.
            using (ProblemCustomNotificationAttachmentProvider provider = new ProblemCustomNotificationAttachmentProvider())
            {
                if (problemCustomNotificationAttachment.IsNew)
                {
                    provider.Insert(problemCustomNotificationAttachment);
                }
                else
                {
                    provider.Update(problemCustomNotificationAttachment);
                }
            }

            // Reached only after the provider call returns and the provider is disposed; if Insert
            // or Update throws, the load span keeps the states it had, so a later Save still
            // treats the same fields as Dirty.
            UpdateDirtyLoadSpanStatuses(problemCustomNotificationAttachment.LoadSpan);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the specified instance of <see cref="ProblemCustomNotificationAttachment"/> from persistent storage.
        /// </summary>
        /// <param name="problemCustomNotificationAttachment">The instance of <see cref="ProblemCustomNotificationAttachment"/> to delete.</param>
        public static void Delete(ProblemCustomNotificationAttachment problemCustomNotificationAttachment)
        {
            // Uses the two-argument ValidateEntity, the same call as Fill, whereas Save passes
            // false as a third argument.
            ValidateEntity(problemCustomNotificationAttachment, "problemCustomNotificationAttachment");

            using (ProblemCustomNotificationAttachmentProvider provider = new ProblemCustomNotificationAttachmentProvider())
            {
                // This method does not itself change the entity's IsNew flag or load-span states
                // after the provider deletes it.
                provider.Delete(problemCustomNotificationAttachment);
            }
        }
        #endregion

        #endregion

    }
}
