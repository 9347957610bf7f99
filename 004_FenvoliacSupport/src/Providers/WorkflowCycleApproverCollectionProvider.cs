using System;
using System.Linq;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides methods for obtaining <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApprover"/> objects from a data store using a collection-oriented method.
	/// </summary>
	/// <remarks>
	/// The <strong>WorkflowCycleApproverCollectionProvider</strong> type is responsible for obtaining <see cref="Fenvolia.cSupport.Entities.WorkflowCycleApprover"/> objects from a data store
	/// using a collection-oriented model. The <see cref="WorkflowCycleApproverCollectionProvider"/> type
	/// inherits data access methods from <see cref="WorkflowCycleApproverProviderBase"/>.
	/// </remarks>
	internal class WorkflowCycleApproverCollectionProvider : WorkflowCycleApproverProviderBase
	{
		#region Get Methods

		/// <summary>
		/// Retrieves a populated <see cref="WorkflowCycleApproverCollection"/> object using default row filtering and sorting.
		/// </summary>
		/// <param name="loadSpan">
		/// A <see cref="WorkflowCycleApproverLoadSpan"/> enumeration value indicating how much of an object graph to load.
		/// </param>
		/// <returns>
		/// A populated <see cref="WorkflowCycleApproverCollection"/> object.
		/// </returns>
		internal WorkflowCycleApproverCollection Get(WorkflowCycleApproverLoadSpan loadSpan)
		{
			// The load span is checked before any data access, so an invalid span fails without
			// touching the data store.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// Passing null as the query makes LoadCollection use the default row filtering and
			// sorting, so every stored approver is loaded.
			return this.LoadCollection
			(
				loadSpan,
				null
			);
		}

		/// <summary>
		/// Retrieves a populated <see cref="WorkflowCycleApproverCollection"/> object.
		/// </summary>
		/// <param name="query">
		/// An <see cref="EntityQuery"/> object that determines the filtering and sorting of data to be retrieved.
		/// </param>
		/// <param name="loadSpan">
		/// A <see cref="WorkflowCycleApproverLoadSpan"/> enumeration value indicating how much of an object graph to load.
		/// </param>
		/// <returns>
		/// A populated <see cref="WorkflowCycleApproverCollection"/> object.
		/// </returns>
		internal WorkflowCycleApproverCollection Get(EntityQuery query, WorkflowCycleApproverLoadSpan loadSpan)
		{
			// A null query is rejected rather than treated as "no filter"; callers wanting the
			// unfiltered load use the single-argument overload.
			if (query == null) throw new ArgumentNullException("query");
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection
			(
				loadSpan,
				query
			);
		}

		#endregion Get Methods

		#region Data Definitions

		/// <summary>
		/// Reuses the column definitions of WorkflowCycleApproverProvider so both providers
		/// describe the same table columns.
		/// </summary>
		private class DataDefinitions : WorkflowCycleApproverProvider.DataDefinitions { };

		#endregion Data Definitions
	}
}
