using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	/// <summary>
	/// Static service for correspondence recipient lists. Each call opens its own provider and
	/// disposes it before returning.
	/// </summary>
	public class CorrespondenceRecipientCollectionService : ServiceBase {
		#region Constructors and Disposer
		private CorrespondenceRecipientCollectionService() { }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the entire CorrespondenceRecipientCollection filtered by the load span.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CorrespondenceRecipientCollection Get( CorrespondenceRecipientLoadSpan loadSpan ) {
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CorrespondenceRecipientCollectionProvider provider = new CorrespondenceRecipientCollectionProvider() ) {
				return provider.Get( loadSpan );
			}
		}

		/// <summary>
		/// Gets the CorrespondenceRecipientCollection filtered by the specified criteria, and load span.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		public static CorrespondenceRecipientCollection Get( EntityQuery query, CorrespondenceRecipientLoadSpan loadSpan ) {
            // A null query throws before the load span is checked.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
			ValidateLoadSpan( loadSpan, "loadSpan" );
			using ( CorrespondenceRecipientCollectionProvider provider = new CorrespondenceRecipientCollectionProvider() ) {
				return provider.Get( query, loadSpan );
			}
		}

        /// <summary>
        /// Gets the CorrespondenceRecipientCollection for the correspondence provided as arguments, filtered by the load span.
        /// </summary>
        /// <param name="correspondence"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static CorrespondenceRecipientCollection Get(Correspondence correspondence, CorrespondenceRecipientLoadSpan loadSpan) {
            // Only the load span is validated; the correspondence goes to the provider as given.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (CorrespondenceRecipientCollectionProvider provider = new CorrespondenceRecipientCollectionProvider()) {
                return provider.Get(correspondence, loadSpan);
            }
        }
		#endregion
	}

}
