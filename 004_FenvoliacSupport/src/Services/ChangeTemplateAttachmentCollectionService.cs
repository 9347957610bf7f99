using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides a service layer for working with ChangeTemplateAttachmentEntity objects.  This type cannot be inherited.
    /// </summary>
    public class ChangeTemplateAttachmentCollectionService : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeTemplateAttachmentCollectionService"/> class.
        /// </summary>
        private ChangeTemplateAttachmentCollectionService() { }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateAttachmentCollection"/>.
        /// </summary>
        public static ChangeTemplateAttachmentCollection Get(ChangeTemplateAttachmentLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeTemplateAttachmentCollectionProvider provider = new ChangeTemplateAttachmentCollectionProvider())
            {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateAttachmentCollection"/>.
        /// </summary>
        public static ChangeTemplateAttachmentCollection Get(EntityQuery query, ChangeTemplateAttachmentLoadSpan loadSpan)
        {
            if (query == null)
                throw new ArgumentNullException("query");

            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeTemplateAttachmentCollectionProvider provider = new ChangeTemplateAttachmentCollectionProvider())
            {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets a collection of type <see cref="ChangeTemplateAttachmentCollection"/> for a Change Template.
        /// </summary>
        public static ChangeTemplateAttachmentCollection Get(ChangeTemplate template, ChangeTemplateAttachmentLoadSpan loadSpan)
        {
            // template is not checked here; it goes to the provider as given, unlike query in the
            // overload above.
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (ChangeTemplateAttachmentCollectionProvider provider = new ChangeTemplateAttachmentCollectionProvider())
            {
                return provider.Get(template, loadSpan);
            }
        }

        #region Utility Methods

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount()
        {
            return GetCount(null);
        }

        /// <summary>
        /// Gets the count of all entities within the bounds of this collection
        /// in the data store.
        /// </summary>
        public static int GetCount(EntityQuery query)
        {
            // Counts need no load span; the provider is disposed when the block exits.
            using (ChangeTemplateAttachmentCollectionProvider provider = new ChangeTemplateAttachmentCollectionProvider())
            {
                return provider.GetCollectionCount(query);
            }
        }

        /// <summary>
        /// Given a template and a change, copies the change
        /// template attachments from the template to the change.
        /// </summary>
        public static void CopyChangeTemplateAttachments(ChangeTemplate template, Change change)
        {

            // The load span is built with true, and the list is fetched through the public Get, so
            // it passes the same load span validation as any caller.
            ChangeTemplateAttachmentLoadSpan span = new ChangeTemplateAttachmentLoadSpan(true);
            ChangeTemplateAttachmentCollection templateAttachments = ChangeTemplateAttachmentCollectionService.Get(
                template, span);

            // An empty collection copies nothing. Attachments are copied one at a time and no
            // transaction is opened here, so if one copy throws, those already copied are not
            // undone by this method.
            foreach (ChangeTemplateAttachment att in templateAttachments)
            {
                // Nothing here checks whether the change already has these attachments; calling
                // the method twice repeats every copy call.
                ChangeTemplateAttachmentService.CopyChangeTemplateAttachment(att, change);
            }
        }


        /// <summary>
        /// Given a template and a change, copies the change
        /// template attachments from the template to the change.
        /// </summary>
        public static void CopyChangeAttachments(
            ChangeTemplate templateToCopyAttachmentsFrom, Change changeToCopyAttachmentsTo)
        {
            // Same steps as CopyChangeTemplateAttachments: load with a true load span, then copy
            // each template attachment onto the change in collection order.
            ChangeTemplateAttachmentLoadSpan span = new ChangeTemplateAttachmentLoadSpan(true);
            ChangeTemplateAttachmentCollection templateAttachments = ChangeTemplateAttachmentCollectionService.Get(
                templateToCopyAttachmentsFrom, span);

            foreach (ChangeTemplateAttachment att in templateAttachments)
            {
                ChangeTemplateAttachmentService.CopyChangeTemplateAttachment(att, changeToCopyAttachmentsTo);
            }
        }

        #endregion
    }
}
