using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Encapsulates logic used to populate <see cref="PriorityTimelineEventCollection"/> instances.
	/// </summary>
	/// <remarks>
	/// This class extends the provider base to expose specific loading semantics.
	/// </remarks>
	internal class PriorityTimelineEventCollectionProvider : PriorityTimelineEventProviderBase
	{
		#region Execution methods...

		/// <summary>
		/// Retrieves a <see cref="PriorityTimelineEventCollection"/> that represents a collection populated within the underlying database, based on the specified search criteria in the form of a <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan"><see cref="PriorityTimelineEventLoadSpan"/> that describes exactly what <see cref="PriorityTimelineEvent"/> fields to load.</param>
		/// <returns>Reference to a <see cref="PriorityTimelineEventCollection"/> that represents the corresponding underlying records retrieved from the database.</returns>
		internal PriorityTimelineEventCollection Get(PriorityTimelineEventLoadSpan loadSpan)
		{
			// Null for the query is what separates this overload, which takes no caller-supplied
			// criteria, from the filtered one.
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Retrieves a <see cref="PriorityTimelineEventCollection"/> that represents a collection populated within the underlying database, based on the specified <paramref name="query"/> search criteria, and the specified <paramref name="loadSpan"/> instructions.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> instance that contains instructions for loading.</param>
		/// <param name="loadSpan"><see cref="PriorityTimelineEventLoadSpan"/> that describes exactly what <see cref="PriorityTimelineEvent"/> fields to load.</param>
		/// <returns>Reference to a <see cref="PriorityTimelineEventCollection"/> that represents the corresponding underlying records retrieved from the database.</returns>
		internal PriorityTimelineEventCollection Get(EntityQuery query, PriorityTimelineEventLoadSpan loadSpan)
		{
			#region Preconditions...

			// The query is checked before the load span, so when both arguments are null the
			// failure reports the query first.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			// This is the same load span validation as the unfiltered overload, so both reject a
			// bad span the same way.
			ValidateLoadSpan(loadSpan, "loadSpan");

			#endregion

			// Both overloads end in LoadCollection with an unchanged load span and differ only in
			// the query argument. A change to how loading works therefore reaches both.
			return LoadCollection(loadSpan, query);
		}

		#endregion

		#region Embedded class...

		/// <summary>
		/// Encapsulates a model of the physical data-storage mechanism that corresponds to a <see cref="PriorityTimelineEvent"/> instance.
		/// </summary>
		/// <remarks>
		/// Explicitly extends the definitions of <see cref="PriorityTimelineEventProvider.DataDefinitions"/> to ensure proper operability.
		/// </remarks>
		private class DataDefinitions : PriorityTimelineEventProvider.DataDefinitions
		{
			/// <summary>
			/// Constructs a <see cref="DataDefinitions"/> instance.
			/// </summary>
			public DataDefinitions()
			{
			}
		}

		#endregion
	}
}
