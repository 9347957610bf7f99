namespace Fenvolia.cSupport.Providers
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers.Generated;

	/// <summary>
	///		This Provider is used to handle collections of ChangeWorkflow business entities.
	/// </summary>
	internal class ChangeWorkflowCollectionProvider : ChangeWorkflowProviderBase
	{
		/// <summary>
		///		Gets the items in the data store as an entity collection.
		/// </summary>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <returns>
		///		An ChangeWorkflowCollection that is loaded with all the items in the data store.
		/// </returns>
		internal ChangeWorkflowCollection Get(ChangeWorkflowLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query means no joins, criteria or sorting, so every row is loaded with a
			// timeout of 30.
			return this.LoadCollection(loadSpan, null);
		}

		/// <summary>
		///     Gets the items that match the specified criteria.
		/// </summary>
		/// <param name="query">
		///     An EntityQuery containing the criteria for a query.
		/// </param>
		/// <param name="loadSpan">
		///		Specifies the LoadSpan for data being loaded into the collection.
		/// </param>
		/// <returns>
		///     An ChangeWorkflowCollection that is loaded with all the items that meet the supplied criteria.
		/// </returns>
		internal ChangeWorkflowCollection Get(
			EntityQuery query,
			ChangeWorkflowLoadSpan loadSpan)
		{

			// A null query is rejected here. The loadSpan-only overload is the way to load every
			// row.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The query is passed on unchanged. No extra criterion is appended to it.
			return this.LoadCollection(loadSpan, query);
		}

		#region DataDefinitions
		/// <summary>
		///		Defines the table, columns, and constraints used by the ChangeWorkflow collection Provider.
		/// </summary>
		private class DataDefinitions : ChangeWorkflowProvider.DataDefinitions
		{
		}
		#endregion
	}
}
