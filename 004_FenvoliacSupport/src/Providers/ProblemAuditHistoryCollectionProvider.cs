/*
 * Loads collections of problem audit history entries through the inherited LoadCollection, either
 * with no query, with a caller's query, or filtered by problem number. The problem-number path
 * registers a named parameter on DataAccessService before loading and clears it afterwards, so the
 * parameter is in place while its condition runs.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    internal class ProblemAuditHistoryCollectionProvider : Generated.ProblemAuditHistoryProviderBase
    {
        internal ProblemAuditHistoryCollection Get(ProblemAuditHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, null);
        }

        internal ProblemAuditHistoryCollection Get(EntityQuery query, ProblemAuditHistoryLoadSpan loadSpan)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        internal ProblemAuditHistoryCollection Get(ProblemAuditHistoryLoadSpan loadSpan, string problemNumber)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();
            // The condition names the @number parameter rather than embedding problemNumber, so
            // the value reaches the database only through AddParameter below.
            query.CustomWhereCondition = string.Format("{0} = @number", "PROBLEM_NUMBER");

            try
            {
                DataAccessService.AddParameter("@number", DataDefinitions.ProblemNumberColumn, problemNumber);
                return LoadCollection(loadSpan, query);
            }
            finally 
            {
                // Runs even if loading throws, so the @number parameter does not linger on
                // DataAccessService into the next command.
                DataAccessService.ClearParameters();
            }
        }

        private class DataDefinitions : ProblemAuditHistoryProvider.DataDefinitions
        {}
    }
}
