namespace Fenvolia.cSupport.Providers
{
	#region Using Directives
	using System;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	#endregion
	
	/// <summary>
	/// Database access for <see cref="Fenvolia.cSupport.Entities.IncidentWorkflowImage"/> collections.
	/// </summary>
	internal class IncidentWorkflowImageCollectionProvider : Fenvolia.cSupport.Providers.Generated.IncidentWorkflowImageProviderBase
	{
		/// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.IncidentWorkflowImage"/> objects from the database.
		/// </summary>
		/// <param name="loadSpan">A value indicating which properties should be loaded from the data.</param>
		/// <returns>An <see cref="IncidentWorkflowImageCollection"/> with the requested objects and properties.</returns>
		internal Fenvolia.cSupport.Entities.Collections.IncidentWorkflowImageCollection Get(Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query means no filter, so every image is loaded.
			return LoadCollection(loadSpan, null);
		}
		/// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.IncidentWorkflowImage"/> objects from the database using a given query.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> instance to be used when executing against the database.</param>
		/// <param name="loadSpan">A value indicating which properties should be loaded from the data.</param>
		/// <returns>An <see cref="IncidentWorkflowImageCollection"/> with the requested objects and properties.</returns>
		/// <exception cref="ArgumentNullException">query is null.</exception>
		internal Fenvolia.cSupport.Entities.Collections.IncidentWorkflowImageCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.IncidentWorkflowImageLoadSpan loadSpan)
		{
			// Rejecting null here matters because the other overload passes null on purpose to
			// load every record, so a missing query would otherwise silently return everything.
			if (query == null)
				throw new System.ArgumentNullException("query");
			// The query is checked before the load span, so a null query is reported first.
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}
		
		#region DataDefinitions
		/// <summary>
		/// Derives from the single-image provider's definitions rather than from the generated
		/// base's.
		/// </summary>
		private class DataDefinitions : IncidentWorkflowImageProvider.DataDefinitions
		{
			#region Constructors
			public DataDefinitions() { }
			#endregion
		}
		#endregion
	}
}
