/*
 * Loads correspondence attachment collections through a provider that each call creates and
 * disposes inside a using block, and copies attachments from one record to another. The two
 * correspondence copy methods load the source attachments with a load span built with true, then
 * pass each attachment to CorrespondenceAttachmentService one at a time.
 * CopyCustomNoticationAttachments first collects the notification's own attachments. When
 * IncludeAttachments is set, it also converts the attachments of an incident, change, problem,
 * purchase, service contract or configuration item into Attachment objects, then copies the whole
 * list against a single guid. No state is kept between calls.
 */
using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Entities.Interfaces;
using Correspondence = Fenvolia.cSupport.Entities.Correspondence;
using CorrespondenceTemplate = Fenvolia.cSupport.Entities.CorrespondenceTemplate;

namespace Fenvolia.cSupport.Services {
	public class CorrespondenceAttachmentCollectionService : ServiceBase {
		#region Constructors and Disposer
		/// <summary>
		/// The constructor is private and every member is static, so the class is only used through
		/// its static methods.
		/// </summary>
		private CorrespondenceAttachmentCollectionService() { }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the entire CorrespondenceAttachmentCollection filtered by the load span.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CorrespondenceAttachmentCollection Get( CorrespondenceAttachmentLoadSpan loadSpan ) {
			// The load span is checked before any provider is created, so the check runs without
			// opening a provider.
			ValidateLoadSpan( loadSpan, "loadSpan" );
			// The using block disposes the provider after the collection is obtained, and also
			// when provider.Get throws.
			using ( CorrespondenceAttachmentCollectionProvider provider = new CorrespondenceAttachmentCollectionProvider() ) {
				return provider.Get( loadSpan );
			}
		}

		/// <summary>
		/// Gets the CorrespondenceAttachmentCollection filtered by the specified criteria, and load span.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
        public static CorrespondenceAttachmentCollection Get(EntityQuery query, CorrespondenceAttachmentLoadSpan loadSpan) {
            // The query is checked first, so a null query raises ArgumentNullException naming
            // "query" before the load span is looked at.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CorrespondenceAttachmentCollectionProvider provider = new CorrespondenceAttachmentCollectionProvider() ) {
				return provider.Get( query, loadSpan );
			}
		}

        /// <summary>
        /// Gets the CorrespondenceAttachmentCollection for the correspondence provided as arguments, filtered by the load span.
        /// </summary>
        /// <param name="correspondence"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static CorrespondenceAttachmentCollection Get(Correspondence correspondence, CorrespondenceAttachmentLoadSpan loadSpan) {
            // The correspondence is passed on to the provider as given, after the same load span
            // check as the other overloads.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (CorrespondenceAttachmentCollectionProvider provider = new CorrespondenceAttachmentCollectionProvider()) {
                return provider.Get(correspondence, loadSpan);
            }
        }

        /// <summary>
        /// Copies a collection of CorrespondenceTemplateAttachments from the template to the correspondence.
        /// </summary>
        /// <param name="template"></param>
        /// <param name="correspondence"></param>
        public static void CopyCorrespondenceTemplateAttachments(CorrespondenceTemplate template, Correspondence correspondence) {
            // Template attachments are loaded with a load span constructed with true before any
            // copying starts.
            CorrespondenceTemplateAttachmentLoadSpan templateAttachmentLoadSpan = new CorrespondenceTemplateAttachmentLoadSpan(true);
            CorrespondenceTemplateAttachmentCollection templateAttachments = CorrespondenceTemplateAttachmentCollectionService.Get(template, templateAttachmentLoadSpan);
            // Each template attachment is copied onto the correspondence separately, so an empty
            // template collection copies nothing.
            foreach (CorrespondenceTemplateAttachment templateAttachment in templateAttachments) {
                CorrespondenceAttachmentService.CopyCorrespondenceTemplateAttachment(templateAttachment, correspondence);
            }
        }

        /// <summary>
        /// Copies a collection of CorrespondenceAttachments from the copee to the copier instance.
        /// </summary>
        /// <param name="copee"></param>
        /// <param name="copier"></param>
        public static void CopyCorrespondenceAttachments(Correspondence copee, Correspondence copier) {
            CorrespondenceAttachmentLoadSpan attachmentLoadSpan = new CorrespondenceAttachmentLoadSpan(true);
            // This call goes through this class's own correspondence overload, so the load span is
            // validated there before the provider is opened.
            CorrespondenceAttachmentCollection attachments = Get(copee, attachmentLoadSpan);
            foreach (CorrespondenceAttachment attachment in attachments) {
                CorrespondenceAttachmentService.CopyCorrespondenceAttachment(attachment, copier);
            }
        }

        /// <summary>
        /// Copies the attachments of the ICustomNotification, and, if IncludeAttachments is set,
        /// the attachments of the associated entity, as custom notification attachments for the guid.
        /// </summary>
        /// <param name="customNotification"></param>
        /// <param name="guid"></param>
        /// <param name="entity"></param>
        public static void CopyCustomNoticationAttachments(ICustomNotification customNotification, Guid guid, IAttachmentContainer entity) {
            // If the notification does not implement IAttachmentContainer, the as cast passes null
            // to GetAll, and GetAll decides what that returns.
            AttachmentCollection attachments = AttachmentService.GetAll(customNotification as IAttachmentContainer, true);
            // A null result is replaced by an empty collection, so entity attachments can still be
            // appended and the final loop never runs over null.
            if (attachments == null) {
                attachments = new AttachmentCollection();
            }

            // When IncludeAttachments is false, only the notification's own attachments are
            // copied.
            if (customNotification.IncludeAttachments) {
                // The type tests run in order and only the first match adds anything. A null
                // entity, or one of none of these types, adds no attachments.
                if (entity is Incident) {
                    // Each file-based branch maps FileData, FileName, FileSize and FileType onto a
                    // new Attachment's Data, Name, Size and Type. For example, an incident with
                    // two attachments appends two Attachment objects after the notification's own.
                    IncidentAttachmentCollection attachmentCollection = IncidentAttachmentCollectionService.Get(entity as Incident, new IncidentAttachmentLoadSpan(true));
                    foreach (IncidentAttachment attachment in attachmentCollection) {
                        Attachment domAttachment = new Attachment();
                        domAttachment.Data = attachment.FileData;
                        domAttachment.Name = attachment.FileName;
                        domAttachment.Size = attachment.FileSize;
                        domAttachment.Type = attachment.FileType;
                        attachments.Add(domAttachment);
                    }
                } else if (entity is Change) {
                    ChangeAttachmentCollection attachmentCollection = ChangeAttachmentCollectionService.Get(entity as Change, new ChangeAttachmentLoadSpan(true));
                    foreach (ChangeAttachment attachment in attachmentCollection) {
                        Attachment domAttachment = new Attachment();
                        domAttachment.Data = attachment.FileData;
                        domAttachment.Name = attachment.FileName;
                        domAttachment.Size = attachment.FileSize;
                        domAttachment.Type = attachment.FileType;
                        attachments.Add(domAttachment);
                    }
                } else if (entity is Problem) {
                    ProblemAttachmentCollection attachmentCollection = ProblemAttachmentCollectionService.Get(entity as Problem, new ProblemAttachmentLoadSpan(true));
                    foreach (ProblemAttachment attachment in attachmentCollection) {
                        Attachment domAttachment = new Attachment();
                        domAttachment.Data = attachment.FileData;
                        domAttachment.Name = attachment.FileName;
                        domAttachment.Size = attachment.FileSize;
                        domAttachment.Type = attachment.FileType;
                        attachments.Add(domAttachment);
                    }
                } else if (entity is Purchase) {
                    PurchaseAttachmentCollection attachmentCollection = PurchaseAttachmentCollectionService.Get(entity as Purchase, new PurchaseAttachmentLoadSpan(true));
                    foreach (PurchaseAttachment attachment in attachmentCollection) {
                        Attachment domAttachment = new Attachment();
                        domAttachment.Data = attachment.FileData;
                        domAttachment.Name = attachment.FileName;
                        domAttachment.Size = attachment.FileSize;
                        domAttachment.Type = attachment.FileType;
                        attachments.Add(domAttachment);
                    }
                } else if (entity is ServiceContract) {
                    // Service contract attachments are fetched through a query rather than an
                    // entity overload: one search filter matches "Guid" against the contract's
                    // Guid as a string.
                    EntityQuery entityQuery = new EntityQuery();
                    entityQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Guid", EntityQuery.SearchFilterCondition.Is, (entity as ServiceContract).Guid.ToString()));
                    // The query is never null here, so the query overload's null check always
                    // passes.
                    ServiceContractAttachmentCollection attachmentCollection = ServiceContractAttachmentCollectionService.Get(entityQuery, new ServiceContractAttachmentLoadSpan(true));
                    foreach (ServiceContractAttachment attachment in attachmentCollection) {
                        Attachment domAttachment = new Attachment();
                        domAttachment.Data = attachment.FileData;
                        domAttachment.Name = attachment.FileName;
                        domAttachment.Size = attachment.FileSize;
                        domAttachment.Type = attachment.FileType;
                        attachments.Add(domAttachment);
                    }
                } else if (entity is ConfigurationItem) {
                    // Configuration item attachments already come back as Attachment objects from
                    // AttachmentService.GetAll. Each one is still copied field by field into a new
                    // Attachment before being appended.
                    AttachmentCollection attachmentCollection = AttachmentService.GetAll(entity, true);
                    foreach (Attachment attachment in attachmentCollection) {
                        Attachment domAttachment = new Attachment();
                        domAttachment.Data = attachment.Data;
                        domAttachment.Name = attachment.Name;
                        domAttachment.Size = attachment.Size;
                        domAttachment.Type = attachment.Type;
                        attachments.Add(domAttachment);
                    }
                }
            }

            // Every collected attachment is copied with the same guid: the notification's own
            // attachments first, then the entity's in load order.
            foreach (Attachment attachment in attachments) {
                CorrespondenceAttachmentService.CopyCustomNotificationAttachment(attachment, guid);
            }
        }
		#endregion
	}

}
