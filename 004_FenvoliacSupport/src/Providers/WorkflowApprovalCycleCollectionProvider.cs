/*
 * Adds two collection lookups for workflow approval cycle rows to the generated provider base. One
 * loads every row unfiltered; the other requires a query. Both hand off to LoadCollection, which
 * retries once on SQL error 1205.
 */
using System;
using System.Data.SqlClient;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	[ExportProvider(ProviderType.Custom)]
	internal class WorkflowApprovalCycleCollectionProvider : global::Fenvolia.cSupport.Providers.Generated.WorkflowApprovalCycleProviderBase
	{
		internal WorkflowApprovalCycleCollection Get(WorkflowApprovalCycleLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query gives a 30-second timeout and a select with no joins, where clause,
			// sorting or paging.
			return LoadCollection(loadSpan, null);
		}
				
		internal WorkflowApprovalCycleCollection Get(EntityQuery query, WorkflowApprovalCycleLoadSpan loadSpan)
		{
			if (query == null)
				throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}


		#region DataDefinitions class
		private class DataDefinitions : WorkflowApprovalCycleProvider.DataDefinitions
		{
			#region Constructors
			public DataDefinitions()
				: base() { }
			#endregion
		}
		#endregion
	}
}
