/*
 * Loads collections of problem correspondence history rows through the inherited LoadCollection:
 * unfiltered, by a caller's EntityQuery, or by problem number. The problem-number overload builds
 * its own query whose where condition names a parameter. It registers that parameter on
 * DataAccessService before loading and clears it afterward.
 */
namespace Fenvolia.cSupport.Providers
{
	using System;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers.Generated;

	internal class ProblemCorrespondenceHistoryCollectionProvider : ProblemCorrespondenceHistoryProviderBase
	{
		internal ProblemCorrespondenceHistoryCollection Get(ProblemCorrespondenceHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, null);
		}

		internal ProblemCorrespondenceHistoryCollection Get(EntityQuery query, ProblemCorrespondenceHistoryLoadSpan loadSpan)
		{
			if (query == null) throw new System.ArgumentNullException("query");
	
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}

		internal ProblemCorrespondenceHistoryCollection Get(ProblemCorrespondenceHistoryLoadSpan loadSpan, string problemNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// In cases where we are doing a call to load a list of items we'll use an
			// EntityQuery object to do the query.
			EntityQuery query = new EntityQuery();			

			// Yields the condition "PROBLEM_NUMBER = @number"; the value itself travels as the
			// @number parameter added below, not in the query text.
			query.CustomWhereCondition = String.Format("{0} = @number", "PROBLEM_NUMBER");

				try
				{
					DataAccessService.AddParameter("@number", DataDefinitions.ProblemNumberColumn, problemNumber);
					return LoadCollection(loadSpan, query);
				}
				finally
				{
					// Runs even when LoadCollection throws, so the @number parameter does not stay
					// on DataAccessService for a later command.
					DataAccessService.ClearParameters();
				}

		}
		#region DataDefinitions Class

		private class DataDefinitions : ProblemCorrespondenceHistoryProvider.DataDefinitions
		{
			public DataDefinitions() {}
		}
		#endregion

	}
}
