using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	/// <summary>
	/// Static service for template attachment lists. Each call opens its own provider and disposes
	/// it before returning.
	/// </summary>
	public class CorrespondenceTemplateAttachmentCollectionService : ServiceBase {
		#region Constructors and Disposer
		private CorrespondenceTemplateAttachmentCollectionService() { }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the entire CorrespondenceTemplateAttachmentCollection filtered by the load span.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CorrespondenceTemplateAttachmentCollection Get( CorrespondenceTemplateAttachmentLoadSpan loadSpan ) {
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CorrespondenceTemplateAttachmentCollectionProvider provider = new CorrespondenceTemplateAttachmentCollectionProvider() ) {
				return provider.Get( loadSpan );
			}
		}

		/// <summary>
		/// Gets the CorrespondenceTemplateAttachmentCollection filtered by the specified criteria, and load span.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CorrespondenceTemplateAttachmentCollection Get( EntityQuery query, CorrespondenceTemplateAttachmentLoadSpan loadSpan ) {
            // A null query throws before the load span is checked.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CorrespondenceTemplateAttachmentCollectionProvider provider = new CorrespondenceTemplateAttachmentCollectionProvider() ) {
				return provider.Get( query, loadSpan );
			}
		}

		/// <summary>
		/// Gets the CorrespondenceTemplateAttachmentCollection for the template provided as arguments, filtered by the load span.
		/// </summary>
		/// <param name="template"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CorrespondenceTemplateAttachmentCollection Get( CorrespondenceTemplate template, CorrespondenceTemplateAttachmentLoadSpan loadSpan ) {
			// Only the load span is validated; the template goes to the provider as given.
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CorrespondenceTemplateAttachmentCollectionProvider provider = new CorrespondenceTemplateAttachmentCollectionProvider() ) {
				return provider.Get( template, loadSpan );
			}
		}
		#endregion
	}

}
