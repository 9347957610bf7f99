/*
 * Loads collections of ProblemWorkHistory entities for a load span: unfiltered, filtered by a
 * caller's query, or limited to one problem number with the newest first. Each overload validates
 * the load span before loading. The problem-number overload builds its own query and binds a
 * parameter on the shared data access service, then clears it.
 */
using System;
using Fenvolia.cSupport.Providers;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Retrieves and/or Persist instances of the <see cref="ProblemWorkHistory"/> object collection.
	/// </summary>
	/// <seealso cref="ProblemWorkHistory"/>
	///	<seealso cref="ProblemWorkHistoryCollection"/>
	///	<seealso cref="ProblemWorkHistoryCollectionProviderBase"/>
	///	<seealso cref="ProblemWorkHistoryProvider"/>
	///	<seealso cref="ProblemWorkHistoryProviderBase"/>
	///	<seealso cref="ProblemWorkHistoryService"/>
	///	<seealso cref="ProblemWorkHistoryServiceBase"/>
	internal class ProblemWorkHistoryCollectionProvider : ProblemWorkHistoryProviderBase
	{

		internal ProblemWorkHistoryCollection Get(ProblemWorkHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query means no filter is applied.
			return LoadCollection(loadSpan, null);
		}
		internal ProblemWorkHistoryCollection Get(EntityQuery query, ProblemWorkHistoryLoadSpan loadSpan)
		{
			if(query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
		internal ProblemWorkHistoryCollection Get(ProblemWorkHistoryLoadSpan	loadSpan, string problemNumber)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// The ORDER BY is put inside the where condition, so rows for the problem number come
			// back newest DT_CREATED first.
			query.CustomWhereCondition = string.Format("{0} = @number ORDER BY {1} DESC", 
					"PROBLEM_NUMBER", 
					"DT_CREATED");
			try
			{
				DataAccessService.AddParameter("@number", DataDefinitions.ProblemNumberColumn, problemNumber);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters are held on the shared DataAccessService, so clearing them in finally
				// keeps @number out of later commands, even when loading throws.
				DataAccessService.ClearParameters();
			}
		}

		///<summary>This class contains a DataDefinitions defined for the ProblemWorkHistory entity.</summary>
		private class DataDefinitions : ProblemWorkHistoryProvider.DataDefinitions
		{
			public DataDefinitions()
				: base()
			{

			}
		}
	}
}
