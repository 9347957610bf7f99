/*
 * Loads lists of FAQ topics by handing an EntityQuery and load span to the base provider's
 * LoadCollection, which builds the SELECT and reads each row into a topic. The audience overload
 * adds a raw SQL subquery against the question table, so a topic is returned only when at least
 * one of its questions carries the matching availability flags, and it sorts the result by
 * Position. That query text is built only from column-name constants, so no parameters are bound.
 * The shared DataAccessService parameter list is still cleared afterwards.
 */
using System;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    internal class FrequentlyAskedQuestionTopicCollectionProvider : FrequentlyAskedQuestionTopicProviderBase
    {
        #region Public Methods

        /// <summary>
        /// With a null query, the base uses its 30-second default timeout and selects every topic
        /// with no WHERE or ORDER BY.
        /// </summary>
        internal FrequentlyAskedQuestionTopicCollection Get(FrequentlyAskedQuestionTopicLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            return base.LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Unlike the overload above, this one rejects a null query. The query's SqlTimeout becomes
        /// the command timeout.
        /// </summary>
        internal FrequentlyAskedQuestionTopicCollection Get(EntityQuery query, FrequentlyAskedQuestionTopicLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");
            
            return base.LoadCollection(loadSpan, query);
        }

        internal FrequentlyAskedQuestionTopicCollection Get(FrequentlyAskedQuestionTopicLoadSpan loadSpan, FAQAudience faqAudience)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            
            EntityQuery query = new EntityQuery();
            // ResolvePropertyName turns this into FAQ_TOPICS.POS, giving ORDER BY FAQ_TOPICS.POS.
            query.SortExpression = "Position";
            
            try
            {
                // A topic qualifies if any one of its questions has the flag set to 1, so topics
                // with no questions never appear in any branch.
                if (faqAudience == FAQAudience.Customers)
                {
                    query.CustomWhereCondition =
                        String.Format("{0}.{1} IN (SELECT {3}.{2} FROM {3} WHERE {3}.{4} = 1)",
                                      DataDefinitions.Table,
                                      FrequentlyAskedQuestionTopicProviderBase.DataDefinitionsBase.IdentifierColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.TopicIdentifierColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.Table,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.AvailableToCustomersColumn);
                }
                else if (faqAudience == FAQAudience.SupportRepresentatives)
                {
                    query.CustomWhereCondition =
                        String.Format("{0}.{1} IN (SELECT {3}.{2} FROM {3} WHERE {3}.{4} = 1)",
                                      DataDefinitions.Table,
                                      FrequentlyAskedQuestionTopicProviderBase.DataDefinitionsBase.IdentifierColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.TopicIdentifierColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.Table,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.AvailableToRepsColumn);
                }
                else if (faqAudience == FAQAudience.All)
                {
                    // Both flags must be 1 on the same question row. For example, a topic with one
                    // customer-only question and one rep-only question is excluded.
                    query.CustomWhereCondition =
                        String.Format("{0}.{1} IN (SELECT {3}.{2} FROM {3} WHERE {3}.{4} = 1 AND {3}.{5} = 1)",
                                      DataDefinitions.Table,
                                      FrequentlyAskedQuestionTopicProviderBase.DataDefinitionsBase.IdentifierColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.TopicIdentifierColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.Table,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.AvailableToCustomersColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.AvailableToRepsColumn);
                }
                else
                {
                    // Any other audience value selects topics that hold a question with both flags
                    // set to 0.
                    query.CustomWhereCondition =
                        String.Format("{0}.{1} IN (SELECT {3}.{2} FROM {3} WHERE {3}.{4} = 0 AND {3}.{5} = 0)",
                                      DataDefinitions.Table,
                                      FrequentlyAskedQuestionTopicProviderBase.DataDefinitionsBase.IdentifierColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.TopicIdentifierColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.Table,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.AvailableToCustomersColumn,
                                      FrequentlyAskedQuestionProviderBase.DataDefinitionsBase.AvailableToRepsColumn);
                }

                return base.LoadCollection(loadSpan, query);
            }
            finally
            {
                // This runs whether loading succeeds or throws, so the shared parameter list is
                // empty for the next command.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        /// <summary>
        /// Inherits the table and column constants, so DataDefinitions.Table above resolves to
        /// FAQ_TOPICS, the same table the base selects from.
        /// </summary>
        private class DataDefinitions : FrequentlyAskedQuestionTopicProvider.DataDefinitions
        {
        }
    }
}
