/*
 * Builds filtered queries for FAQ rows and passes them to the inherited LoadCollection, which
 * returns a FrequentlyAskedQuestionCollection. Every overload validates the load span first. The
 * topic and audience overloads build a CustomWhereCondition against the FAQS table. For a saved
 * topic they also register a @topicIdentifier parameter on the shared DataAccessService. That
 * parameter is held by the service rather than the query, so it must be added before
 * LoadCollection runs, and it is cleared in a finally block whether the load succeeds or throws.
 */
namespace Fenvolia.cSupport.Providers {
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers.Generated;
    
    internal class FrequentlyAskedQuestionCollectionProvider : FrequentlyAskedQuestionProviderBase {
        #region Previous Methods
        
        /// <summary>
        /// Loads a collection of FrequentlyAskedQuestion objects from the data source with an Entity Query.
        /// </summary>
        /// <param name="loadSpan"></param>
        /// <returns>A collection of entities of type FrequentlyAskedQuestion</returns>
        internal FrequentlyAskedQuestionCollection Get(
            FrequentlyAskedQuestionLoadSpan loadSpan) {
			
            ValidateLoadSpan(loadSpan, "loadSpan");
            // The cast to EntityQuery selects the LoadCollection overload that takes a query, and
            // this call passes none.
            return LoadCollection(loadSpan, (EntityQuery)null);
        }
        
        /// <summary>
        /// Loads a collection of FrequentlyAskedQuestion objects from the data source with an Entity Query.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="loadSpan"></param>
        /// <returns>A collection of entities of type FrequentlyAskedQuestion</returns>
        internal FrequentlyAskedQuestionCollection Get(
            EntityQuery query, FrequentlyAskedQuestionLoadSpan loadSpan) {
			
            // Unlike the load-span-only overload, a null query is rejected here. It is checked
            // before the load span, so a call with both arguments null reports "query".
            if (query == null) {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }
        
        /// <summary>
        /// Loads a collection of FrequentlyAskedQuestion objects from the data source using a query, load span and
        /// command timeout specification.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="loadSpan"></param>
        /// <param name="commandTimeout"></param>
        /// <returns>A collection of entities of type FrequentlyAskedQuestion</returns>
        internal FrequentlyAskedQuestionCollection Get(
            EntityQuery query, FrequentlyAskedQuestionLoadSpan loadSpan, int commandTimeout) {
			
            if (query == null) {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");
            // commandTimeout is forwarded unchanged, with no range check in this method.
            return LoadCollection(loadSpan, query, commandTimeout);
        }


        /// <summary>
        /// faqTopic must not be null, because its IsNew property is read without a check.
        /// </summary>
        internal FrequentlyAskedQuestionCollection Get(FrequentlyAskedQuestionLoadSpan loadSpan, FrequentlyAskedQuestionTopic faqTopic) {

            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();

            try {
                // A new topic has no stored identifier, so the filter selects FAQ rows whose topic
                // column is NULL, meaning rows not assigned to any topic.
                if (faqTopic.IsNew)
                    query.CustomWhereCondition = String.Format("{0}.{1} IS NULL", "FAQS", DataDefinitionsBase.TopicIdentifierColumn);
                else {
                    query.CustomWhereCondition = String.Format("{0}.{1} = @topicIdentifier", "FAQS", DataDefinitionsBase.TopicIdentifierColumn);
                    // The value is bound by name when LoadCollection executes, so the placeholder
                    // in the condition text and this parameter name must stay identical.
                    DataAccessService.AddParameter("@topicIdentifier", DataDefinitionsBase.TopicIdentifierColumn, faqTopic.Identifier);
                }
                

                return LoadCollection(loadSpan, query);
            }
            finally {
                // Clearing in finally keeps @topicIdentifier from carrying over into the next
                // command issued through the shared DataAccessService, even when the load throws.
                DataAccessService.ClearParameters();
            }
        }
        

        internal FrequentlyAskedQuestionCollection Get(FrequentlyAskedQuestionLoadSpan loadSpan, FrequentlyAskedQuestionTopic faqTopic, FAQAudience faqAudience) {

            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();

            try {
                // Results are ordered by the Position column, which the other overloads leave
                // unsorted.
                query.SortExpression = "Position";
                if (faqTopic.IsNew)
                    query.CustomWhereCondition = String.Format("{0}.{1} IS NULL", "FAQS", DataDefinitionsBase.TopicIdentifierColumn);
                else {
                    query.CustomWhereCondition = String.Format("{0}.{1} = @topicIdentifier", "FAQS", DataDefinitionsBase.TopicIdentifierColumn);
                    DataAccessService.AddParameter("@topicIdentifier", DataDefinitionsBase.TopicIdentifierColumn, faqTopic.Identifier);
                }

                // The topic condition is always followed by an audience condition. For example, a
                // saved topic with the Customer audience gives "FAQS.<TopicIdentifierColumn> =
                // @topicIdentifier AND (FAQS.<AvailableToCustomersColumn> = 1)".
                query.CustomWhereCondition +=  " AND ";
                if(faqAudience == FAQAudience.Customer) {
                    query.CustomWhereCondition += String.Format("({0}.{1} = 1)", "FAQS", DataDefinitionsBase.AvailableToCustomersColumn);
                }
                else if(faqAudience == FAQAudience.Rep) {
                    query.CustomWhereCondition += String.Format("({0}.{1} = 1)", "FAQS", DataDefinitionsBase.AvailableToRepsColumn);
                }
                else if(faqAudience == FAQAudience.Both) {
                    // Both requires a row to be flagged for reps and for customers at once, not
                    // for either one.
                    query.CustomWhereCondition += String.Format("({0}.{1} = 1 AND {0}.{2} = 1)", "FAQS", DataDefinitionsBase.AvailableToRepsColumn, DataDefinitionsBase.AvailableToCustomersColumn);
                }
                else {
                    // Any other audience value selects only rows available to neither reps nor
                    // customers.
                    query.CustomWhereCondition += String.Format("({0}.{1} = 0 AND {0}.{2} = 0)", "FAQS", DataDefinitionsBase.AvailableToRepsColumn, DataDefinitionsBase.AvailableToCustomersColumn);
                }

                return LoadCollection(loadSpan, query);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        internal FrequentlyAskedQuestionCollection Get(FrequentlyAskedQuestionLoadSpan loadSpan, FAQAudience faqAudience) {

            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();

            try {
                // This uses the same audience mapping as the topic overload, but adds no topic
                // condition and no parentheses. No parameter is added, so the clear in finally
                // only resets whatever the shared service already held.
                if (faqAudience == FAQAudience.Customer) {
                    query.CustomWhereCondition = String.Format("{0}.{1} = 1", "FAQS", DataDefinitionsBase.AvailableToCustomersColumn);
                }
                else if (faqAudience == FAQAudience.Rep) {
                    query.CustomWhereCondition = String.Format("{0}.{1} = 1", "FAQS", DataDefinitionsBase.AvailableToRepsColumn);
                }
                else if (faqAudience == FAQAudience.Both) {
                    query.CustomWhereCondition = String.Format("{0}.{1} = 1 AND {0}.{2} = 1", "FAQS", DataDefinitionsBase.AvailableToRepsColumn, DataDefinitionsBase.AvailableToCustomersColumn);
                }
                else {
                    query.CustomWhereCondition = String.Format("{0}.{1} = 0 AND {0}.{2} = 0", "FAQS", DataDefinitionsBase.AvailableToRepsColumn, DataDefinitionsBase.AvailableToCustomersColumn);
                }
                

                return LoadCollection(loadSpan, query);
            }
            finally {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region DataDefinitions
        
        /// <summary>
        /// This class adds no members; it only derives from FrequentlyAskedQuestionProvider's
        /// DataDefinitions.
        /// </summary>
        private class DataDefinitions : FrequentlyAskedQuestionProvider.DataDefinitions {
            public DataDefinitions() : base() {}
        }
        
        #endregion
    }
}
