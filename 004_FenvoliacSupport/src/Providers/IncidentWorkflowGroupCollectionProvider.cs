/*
 * Offers collection lookups of IncidentWorkflowGroup through the inherited LoadCollection, either
 * of all rows or limited by a caller's EntityQuery.
 */
using System;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class IncidentWorkflowGroupCollectionProvider : Generated.IncidentWorkflowGroupProviderBase
	{
		internal IncidentWorkflowGroupCollection Get(IncidentWorkflowGroupLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query means no join, filter, sort or paging is applied, and the timeout is
			// 30.
			return LoadCollection(loadSpan, null);
		}

		internal IncidentWorkflowGroupCollection Get(EntityQuery query, IncidentWorkflowGroupLoadSpan loadSpan)
		{
			// This overload requires a query, which sets the filter, sort, paging and timeout.
			if (query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		#region DataDefinitions

		private new class DataDefinitions : IncidentWorkflowGroupProvider.DataDefinitions
		{

		}

		#endregion
	}
}
