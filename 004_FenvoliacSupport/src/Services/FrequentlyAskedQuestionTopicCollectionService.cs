using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Service layer for FrequentlyAskedQuestionTopicCollection.
	/// </summary>
	public class FrequentlyAskedQuestionTopicCollectionService : ServiceBase
	{
		#region ACTIVE CLASS OVERRIDE METHODS

		/// <summary>
		/// Private to prevent direct instantiation of type.
		/// </summary>
		private FrequentlyAskedQuestionTopicCollectionService()
		{
		}

		#endregion

		#region ACTIVE CLASS METHODS

		/// <summary>
		/// Performs a generic select into a <see cref="FrequentlyAskedQuestionTopicCollection"/>. 
		/// Be wary of loading all FrequentlyAskedQuestionTopics as there may potentially be a large amount of data returned.
		/// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <returns>A collection of <see cref="FrequentlyAskedQuestionTopicCollection"/>.</returns>
		public static FrequentlyAskedQuestionTopicCollection Get(FrequentlyAskedQuestionTopicLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (FrequentlyAskedQuestionTopicCollectionProvider provider = new FrequentlyAskedQuestionTopicCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Performs a generic select into a <see cref="FrequentlyAskedQuestionTopicCollection"/>.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <returns>A collection of <see cref="FrequentlyAskedQuestionTopicCollection"/>.</returns>
		public static FrequentlyAskedQuestionTopicCollection Get(EntityQuery query, FrequentlyAskedQuestionTopicLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (FrequentlyAskedQuestionTopicCollectionProvider provider = new FrequentlyAskedQuestionTopicCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}

		/// <summary>
		/// Returns all frequently asked question topics for the given audience.
		/// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <param name="faqAudience">The instance for source predicates.</param>
		/// <returns>
		/// A loaded <see cref="FrequentlyAskedQuestionTopicCollection"/>.
		/// </returns>
		public static FrequentlyAskedQuestionTopicCollection Get(FrequentlyAskedQuestionTopicLoadSpan loadSpan, FAQAudience faqAudience)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (FrequentlyAskedQuestionTopicCollectionProvider provider = new FrequentlyAskedQuestionTopicCollectionProvider())
			{
				// Returns every topic for the audience with no group filtering.
				return provider.Get(loadSpan, faqAudience);
			}
		}

        /// <summary>
        /// Returns all frequently asked question topics that the customer can view for the given audience.
        /// </summary>
        /// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <param name="faqAudience">The instance for source predicates.</param>
        /// <param name="customer">The customer making this request.</param>
        /// <returns>
        /// A loaded <see cref="FrequentlyAskedQuestionTopicCollection"/>.
        /// </returns>
        public static FrequentlyAskedQuestionTopicCollection Get(FrequentlyAskedQuestionTopicLoadSpan loadSpan, FAQAudience faqAudience, Customer customer)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // This empty collection is always replaced by the provider's result.
            FrequentlyAskedQuestionTopicCollection faqTopicCollection = new FrequentlyAskedQuestionTopicCollection();

            using (FrequentlyAskedQuestionTopicCollectionProvider provider = new FrequentlyAskedQuestionTopicCollectionProvider())
            {
                faqTopicCollection = provider.Get(loadSpan, faqAudience);
            }

            // Topics are loaded for the requested audience, and the visibility check below reads the
            // FAQs of the same audience.
            return GetAllowedTopics(faqTopicCollection, faqAudience, customer);
        }

        /// <summary>
        /// Keeps, in their original order, the topics that have at least one FAQ of the given
        /// audience the customer may see. A topic with no visible FAQs is dropped.
        /// </summary>
        public static FrequentlyAskedQuestionTopicCollection GetAllowedTopics(
            FrequentlyAskedQuestionTopicCollection allTopics,
            FAQAudience faqAudience, Customer customer)
        {
            FrequentlyAskedQuestionTopicCollection validTopics = new FrequentlyAskedQuestionTopicCollection();

            // The span starts from the constructor's false setting and adds the group access
            // properties that the FAQ filtering reads.
            FrequentlyAskedQuestionLoadSpan loadSpan = new FrequentlyAskedQuestionLoadSpan(false);
            loadSpan.LoadGroupAccessProperties();

            foreach (FrequentlyAskedQuestionTopic topic in allTopics)
            {
                // This makes one FAQ load per topic, so 20 topics cost 20 provider calls, each
                // followed by group filtering. Only the count is used, so the loaded FAQs are
                // discarded.
                if (FrequentlyAskedQuestionCollectionService.Get(loadSpan, topic, faqAudience, customer).Count > 0)
                {
                    validTopics.Add(topic);
                }
            }
            return validTopics;
        }
		#endregion
	}
}
