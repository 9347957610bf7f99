using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Service layer for FrequentlyAskedQuestionCollection.
	/// </summary>
	public class FrequentlyAskedQuestionCollectionService : ServiceBase
    {
        #region ACTIVE CLASS OVERRIDE METHODS

        /// <summary>
        /// Private to prevent direct instantiation of type.
        /// </summary>
        private FrequentlyAskedQuestionCollectionService()
        {
        }

        #endregion

        #region ACTIVE CLASS METHODS
		
		/// <summary>
        /// Performs a generic select into a <see cref="FrequentlyAskedQuestionCollection"/>. 
        /// Be wary of loading all FrequentlyAskedQuestions as there may potentially be a large amount of data returned.
        /// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="FrequentlyAskedQuestionCollection"/>.</returns>
        public static FrequentlyAskedQuestionCollection Get(FrequentlyAskedQuestionLoadSpan loadSpan)
        {
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (FrequentlyAskedQuestionCollectionProvider provider = new FrequentlyAskedQuestionCollectionProvider())
            {
				return provider.Get(loadSpan);
            }
        }

        /// <summary>
        /// Performs a generic select into a <see cref="FrequentlyAskedQuestionCollection"/>.
        /// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <returns>A collection of <see cref="FrequentlyAskedQuestionCollection"/>.</returns>
		public static FrequentlyAskedQuestionCollection Get(EntityQuery query, FrequentlyAskedQuestionLoadSpan loadSpan)
        {
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			using (FrequentlyAskedQuestionCollectionProvider provider = new FrequentlyAskedQuestionCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
        }

		/// <summary>
		/// Performs a generic select into a <see cref="FrequentlyAskedQuestionCollection"/>.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <param name="commandTimeout"></param>
		/// <returns>A collection of <see cref="FrequentlyAskedQuestionCollection"/>.</returns>
		public static FrequentlyAskedQuestionCollection Get(EntityQuery query, FrequentlyAskedQuestionLoadSpan loadSpan, int commandTimeout)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (FrequentlyAskedQuestionCollectionProvider provider = new FrequentlyAskedQuestionCollectionProvider())
			{
				// The timeout is handed to the provider unchanged. Only the query and the load
				// span are checked here.
				return provider.Get(query, loadSpan, commandTimeout);
			}
		}

		/// <summary>
		/// Returns all frequently asked questions for the given topic.
		/// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <param name="faqTopic">The instance for source predicates.</param>
		/// <returns>
		/// A loaded <see cref="FrequentlyAskedQuestionCollection"/>.
		/// </returns>
		public static FrequentlyAskedQuestionCollection Get(FrequentlyAskedQuestionLoadSpan loadSpan, FrequentlyAskedQuestionTopic faqTopic)
		{
			// The topic narrows the load. No customer or group filtering is applied here.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (FrequentlyAskedQuestionCollectionProvider provider = new FrequentlyAskedQuestionCollectionProvider())
			{
				return provider.Get(loadSpan, faqTopic);
			}
		}

		/// <summary>
		/// Returns all frequently asked questions for the given audience.
		/// </summary>
		/// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
		/// <param name="faqAudience">The instance for source predicates.</param>
		/// <returns>
		/// A loaded <see cref="FrequentlyAskedQuestionCollection"/>.
		/// </returns>
		public static FrequentlyAskedQuestionCollection Get(FrequentlyAskedQuestionLoadSpan loadSpan, FAQAudience faqAudience)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (FrequentlyAskedQuestionCollectionProvider provider = new FrequentlyAskedQuestionCollectionProvider())
			{
				return provider.Get(loadSpan, faqAudience);
			}
		}

        /// <summary>
        /// Returns all frequently asked questions for the given topic and audience.
        /// </summary>
        /// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <param name="faqTopic">The instance for source predicates.</param>
        /// <param name="faqAudience">The instance for source predicates.</param>
        /// <returns>
        /// A loaded <see cref="FrequentlyAskedQuestionCollection"/>.
        /// </returns>
        public static FrequentlyAskedQuestionCollection Get(FrequentlyAskedQuestionLoadSpan loadSpan, FrequentlyAskedQuestionTopic faqTopic, FAQAudience faqAudience)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            using (FrequentlyAskedQuestionCollectionProvider provider = new FrequentlyAskedQuestionCollectionProvider())
            {
                // Returns the full set for topic and audience. The overload that takes a customer
                // trims this set to what the customer's groups may see.
                return provider.Get(loadSpan, faqTopic, faqAudience);
            }
        }

        /// <summary>
        /// Returns all frequently asked questions for the given topic and audience the given customer is allowed to see.
        /// </summary>
        /// <param name="loadSpan">Instructs the service on what to populate on each entity.</param>
        /// <param name="faqTopic">The instance for source predicates.</param>
        /// <param name="faqAudience">The instance for source predicates.</param>
        /// <param name="customer">The customer making this request.</param>
        /// <returns>
        /// A loaded <see cref="FrequentlyAskedQuestionCollection"/>.
        /// </returns>
        public static FrequentlyAskedQuestionCollection Get(FrequentlyAskedQuestionLoadSpan loadSpan, FrequentlyAskedQuestionTopic faqTopic, FAQAudience faqAudience, Customer customer)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            // This empty collection is always replaced by the provider's result and is never what
            // gets returned.
            FrequentlyAskedQuestionCollection faqCollection = new FrequentlyAskedQuestionCollection();

            using (FrequentlyAskedQuestionCollectionProvider provider = new FrequentlyAskedQuestionCollectionProvider())
            {
                // The full set for topic and audience is loaded first, then trimmed in memory.
                faqCollection = provider.Get(loadSpan, faqTopic, faqAudience);
            }

            // The customer's groups are checked as customer groups. A customer with no groups sees
            // only FAQs that have no customer group restrictions.
            return GetAllowedFaqs(faqCollection, customer.Groups, GroupTypes.Customer);          
        }

        /// <summary>
        /// Builds a new collection of the FAQs the given groups may access, in their original
        /// order. With no groups, a FAQ passes only if it has no restrictions of accessGroupsType.
        /// With groups, accessGroupsType is not consulted, and a FAQ passes if any one group can
        /// access it.
        /// </summary>
        public static FrequentlyAskedQuestionCollection GetAllowedFaqs(
            FrequentlyAskedQuestionCollection allFaqs,
            GroupCollection accessGroups, GroupTypes accessGroupsType)
        {
            FrequentlyAskedQuestionCollection validFaqs = new FrequentlyAskedQuestionCollection();

            // With an empty group list no group check could ever succeed, so the loop below would
            // drop every FAQ. This branch applies its own rule instead.
            if (accessGroups.Count < 1)
            {
                foreach (FrequentlyAskedQuestion faq in allFaqs)
                {
                    if (faq.HasGroupAccessRestrictions(accessGroupsType) == false)
                    {
                        validFaqs.Add(faq);
                    }
                }
                return validFaqs;
            }
            bool validAccess;
            foreach (FrequentlyAskedQuestion faq in allFaqs)
            {
                validAccess = false;
                // Groups are OR-ed, and the first group that grants access ends the search.
                // Example: with groups A and B and a FAQ open to B only, A fails, B passes and the
                // FAQ is kept.
                foreach (Group group in accessGroups)
                {
                    if (FrequentlyAskedQuestionService.CanGroupAccessFaq(faq, group))
                    {
                        validAccess = true;
                        break;
                    }
                }
                // Each FAQ is added at most once, however many groups grant access.
                if (validAccess)
                {
                        validFaqs.Add(faq);
                }
            }
            return validFaqs;
        }
		#endregion
	}
}
