using System;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services {
	/// <summary>
	/// Static service for correspondence lists. Each call opens its own provider and disposes it
	/// before returning.
	/// </summary>
	public class CorrespondenceCollectionService : ServiceBase {
		#region Constructors and Disposer
		private CorrespondenceCollectionService() { }
		#endregion

		#region Methods
        /// <summary>
        /// Gets the entire CorrespondenceCollection filtered by the load span.
        /// </summary>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static CorrespondenceCollection Get(CorrespondenceLoadSpan loadSpan) {
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (CorrespondenceCollectionProvider provider = new CorrespondenceCollectionProvider()) {
                return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Gets the CorrespondenceCollection filtered by the specified criteria, and load span.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static CorrespondenceCollection Get(EntityQuery query, CorrespondenceLoadSpan loadSpan) {
            // The filtered Get requires a query; null throws ArgumentNullException before the load
            // span is checked.
            if (query == null) {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (CorrespondenceCollectionProvider provider = new CorrespondenceCollectionProvider()) {
                return provider.Get(query, loadSpan);
            }
        }

        /// <summary>
        /// Gets the CorrespondenceCollection filtered by the specified problem and load span.
        /// </summary>
        /// <param name="problem"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static CorrespondenceCollection GetForProblem(Problem problem, CorrespondenceLoadSpan loadSpan) {
            // Only the load span is validated here; the problem goes to the provider as given.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (CorrespondenceCollectionProvider provider = new CorrespondenceCollectionProvider()) {
                return provider.GetForProblem(problem, loadSpan);
            }
        }

        /// <summary>
        /// Gets the CorrespondenceCollection filtered by the specified change and load span.
        /// </summary>
        /// <param name="change"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        public static CorrespondenceCollection GetForChange(Change change, CorrespondenceLoadSpan loadSpan) {
            // Only the load span is validated here; the change goes to the provider as given.
            ValidateLoadSpan(loadSpan, "loadSpan");
            using (CorrespondenceCollectionProvider provider = new CorrespondenceCollectionProvider()) {
                return provider.GetForChange(change, loadSpan);
            }
        }
		#endregion
	}
}
