/*
 * Retrieves WorkflowCycleApproverHistory collections, either by load span alone or filtered by an
 * EntityQuery. Both overloads hand off to the inherited LoadCollection, with the first passing a
 * null query. The only difference between them is therefore the query argument and its null check.
 */
using System;
using System.Linq;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides operations used to retrieve <see cref="WorkflowCycleApproverHistoryCollection"/> objects from the data store.
	/// </summary>
	internal class WorkflowCycleApproverHistoryCollectionProvider : Generated.WorkflowCycleApproverHistoryProviderBase 
	{
		//
		// Public
		//

		#region WorkflowCycleApproverHistory Get Methods
		internal WorkflowCycleApproverHistoryCollection Get(WorkflowCycleApproverHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, null);
		}

		internal WorkflowCycleApproverHistoryCollection Get(EntityQuery query, WorkflowCycleApproverHistoryLoadSpan loadSpan)
		{
			// The query is checked before the load span is validated, so a call missing both
			// reports the query argument.
			if (query == null)
				throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
		#endregion /WorkflowCycleApproverHistory Get Methods

		//
		// Private
		//

		#region DataDefinitions
		private class DataDefinitions : WorkflowCycleApproverHistoryProvider.DataDefinitions
		{
        }
		#endregion /DataDefinitions
	}
}
