#region Using Directives

using System;
using Fenvolia.cSupport.Entities;

#endregion

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides atomic operations that represent all the business rules for accessing/modifying Attachments
    /// </summary>
    public sealed class AttachmentService : ServiceBase
    {

        #region Constructors

        //Since this class is stateless, we make the constructor private to prevent anyone instantiating this class
        private AttachmentService()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Saves an attachment to the Database.
        /// </summary>
        /// <param name="attachments">The attachment to save to the Database.</param>
        /// <param name="container">The container to which the attachment belongs.</param>
        /// <exception cref="ArgumentNullException">Thrown when the specified attachment or attachment's container is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the specified attachment's name or data is null or empty.</exception>
        /// <exception cref="ArgumentException">Thrown when the specified attachment's size is negative.</exception>
        public static void Save( Fenvolia.cSupport.Entities.Collections.AttachmentCollection attachments, IAttachmentContainer container)
        {
            // Each attachment is validated and inserted on its own. If one fails partway through,
            // the ones before it stay inserted. A null collection throws from the foreach.
            foreach (Fenvolia.cSupport.DomainObjects.Attachment attachment in attachments)
            {
                Save(attachment, container);
            }
        }

        /// <summary>
        /// Saves an attachment to the Database.
        /// </summary>
        /// <param name="attachment">The attachment to save to the Database.</param>
        /// <param name="container">The container to which the attachment belongs.</param>
        /// <exception cref="ArgumentNullException">Thrown when the specified attachment or attachment's container is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the specified attachment's name or data is null or empty.</exception>
        /// <exception cref="ArgumentException">Thrown when the specified attachment's size is negative.</exception>
        public static void Save( DomainObjects.Attachment attachment,
                                 IAttachmentContainer     container )
        {
            // The attachment is validated before any provider is opened. The container checks come
            // afterwards, so a bad attachment is reported ahead of a bad container.
            ValidateAttachment(attachment);

            using (Providers.AttachmentProvider attachmentProvider = new Providers.AttachmentProvider())
            {
                if (container == null)
                {
                    throw new ArgumentNullException("container");
                }

                // A container must carry a non-empty Guid. The error names
                // "attachment.Container.Guid" even though the value comes from the container
                // argument.
                if (container.Guid == System.Guid.Empty)
                {
                    throw new System.ArgumentException("The Guid of the attachment's container must be specified.",
                                                       "attachment.Container.Guid");
                }

                attachmentProvider.Insert(attachment, container);
            }
        }

        /// <summary>
        /// Returns DataSet containing information on all the attachments belonging to the 
        /// specified container
        /// </summary>
        /// <param name="container">Container of interest</param>
        ///  <returns>A DataSet containing information about the attachments belonging to the specified container.
        /// <para>The DataSet contains 1 DataTable :
        /// <br>- ATTACHMENT</br>
        /// </para>
        ///</returns>
        public static System.Data.DataSet GetView( IAttachmentContainer container )
        {
            // The container is handed to the provider without any checks here.
            using (Providers.AttachmentProvider attachmentProvider = new Providers.AttachmentProvider())
            {
                return attachmentProvider.GetView(container);
            }

        }

        /// <summary>
        /// Deletes the specified attachment from the Database.
        /// </summary>
        /// <param name="attachment">The attachment that is to be deleted from the Database.</param>
        /// <param name="container">The container to which the attachment belongs.</param>
        /// <exception cref="ArgumentNullException">Thrown when the specified attachment is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the specified attachment's identifier is non-positive.</exception>
        public static void Delete( DomainObjects.Attachment attachment,
                                   IAttachmentContainer     container )
        {
            if ( attachment == null )
            {
                throw new ArgumentNullException("attachment");
            }

            // The identifier is checked before a provider is opened, so an invalid identifier
            // never reaches the database layer.
            ValidateIdentifier( attachment.Identifier );

            using (Providers.AttachmentProvider attachmentProvider = new Providers.AttachmentProvider())
            {
                // The same non-empty Guid rule as Save applies before the provider deletes the
                // attachment.
                if (container.Guid == System.Guid.Empty)
                {
                    throw new System.ArgumentException("The Guid of the attachment's container must be specified.",
                                                       "attachment.Container.Guid");
                }

                attachmentProvider.Delete(attachment, container);
            }
        }

        /// <summary>
        /// Retrieves an attachment from the Database.
        /// </summary>
        /// <param name="identifier">Identifies the attachment to be retrieved.</param>
        /// <param name="containerType">Type of the container to which is the attachment associated.</param>
        /// <param name="loadData">When true, attachment file is retrieved too.</param>
        /// <returns>An attachment that is an in-memory representation of an attachment found in the Database.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the specified containerType it null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the specified identifier is non-positive.</exception>
        /// <exception cref="ArgumentException">Thrown when the specified containerType does not implement the IAttachmentContainer interface.</exception>
        public static DomainObjects.Attachment Get( int              identifier,
                                                    System.Type      containerType,
                                                    bool             loadData )
        {
            ValidateIdentifier( identifier );

            if (containerType == null)
            {
                throw new ArgumentNullException("containerType");
            }

            // GetInterface matches the interface by its simple name and returns null when the type
            // has none with that name.
            if (containerType.GetInterface("IAttachmentContainer") == null)
            {
                throw new ArgumentException("The specified container must implement the IAttachmentContainer interface.",
                                            "containerType");
            }

            using (Providers.AttachmentProvider attachmentProvider = new Providers.AttachmentProvider())
            {
                // loadData decides whether the file content is fetched along with the attachment's
                // details.
                return attachmentProvider.Get(identifier,
                                                                             containerType,
                                                                             loadData);
            }
        }


        /// <summary>
        /// Retrieves an attachment from the Database.
        /// </summary>
        /// <param name="container">Identifies the container whose attachments are to be retrieved.</param>
        /// <param name="loadData">When true, attachments files are retrieved too.</param>
        /// <returns>A collection of attachments.</returns>
        public static Fenvolia.cSupport.Entities.Collections.AttachmentCollection GetAll(IAttachmentContainer container,
                                                    bool             loadData )
        {


            // No arguments are checked here; container and loadData go straight to the provider.
            using (Providers.AttachmentProvider attachmentProvider = new Providers.AttachmentProvider())
            {
                return attachmentProvider.GetAll(container, loadData);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Determines whether the specified attachment is valid.
        /// </summary>
        /// <param name="attachment">The attachment to check.</param>
        /// <exception cref="ArgumentNullException">Thrown when the specified attachment is null.</exception>
        /// <exception cref="ArgumentException">Thrown when the specified attachment's name or data is null or empty.</exception>
        /// <exception cref="ArgumentException">Thrown when the specified attachment's size is negative.</exception>
        private static void ValidateAttachment( DomainObjects.Attachment attachment )
        {
            // Checks run in this order: null, name, size, data. The first one that fails throws.
            if (attachment == null)
            {
                throw new ArgumentNullException("attachment");
            }

            // Trim makes a name made only of whitespace count as missing.
            if ( attachment.Name == null || attachment.Name.Trim().Length == 0 )
            {
                throw new ArgumentException("An attachment Name must be specified.", "attachment.Name");
            }

            // A Size of zero passes even though Data must be non-empty. Size and Data.Length are
            // never compared.
            if ( attachment.Size < 0 )
            {
                throw new ArgumentException("An attachment Size must be non negative.", "attachment.Size");
            }

            if ( attachment.Data == null || attachment.Data.Length == 0 )
            {
                throw new ArgumentException("Attachment data must be specified.", "attachment.Data");
            }
        }

        #endregion
    }
}
