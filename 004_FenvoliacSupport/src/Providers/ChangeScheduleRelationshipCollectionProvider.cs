namespace Fenvolia.cSupport.Providers
{
  using System;
  using Fenvolia.Data.Access;
  using Fenvolia.cSupport.Entities;
  using Fenvolia.cSupport.Entities.Collections;
  using Fenvolia.cSupport.Entities.LoadSpans;
  using Fenvolia.cSupport.Providers.Generated;

  /// <summary>
  /// Manages Retrieval of <see cref="ChangeScheduleRelationshipCollection"/> from the DataBase.
  /// </summary>
  internal class ChangeScheduleRelationshipCollectionProvider : ChangeScheduleRelationshipProviderBase
  {
    /// <summary>
		/// Retrieves all the <see cref="ChangeScheduleRelationship"/> objects from the data source.
		/// </summary>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines 
    /// the child objects that should also be returned in the query.</param>
    /// <returns>A collection of all the <see cref="ChangeScheduleRelationship"/> objects in the data source.</returns>
    internal ChangeScheduleRelationshipCollection Get(ChangeScheduleRelationshipLoadSpan loadSpan)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      // A null query loads every row with no join, filter, sort or paging, using a 30-second
      // timeout. An empty table gives an empty collection, not null, and a deadlock is retried
      // once.
      return LoadCollection(loadSpan, null);
    }
    
    /// <summary>
		/// Gets a collection of <see cref="ChangeScheduleRelationship"/> objects for the given conditions.
		/// </summary>
		/// <param name="query">The <see cref="EntityQuery"/> to be used.</param>
    /// <param name="loadSpan">The <see cref="ChangeScheduleRelationshipLoadSpan"/> that defines 
    /// the child objects that should also be returned in the query.</param>
		/// <returns>A <see cref="ChangeScheduleRelationship"/> collection containing the aggregated <see cref="ChangeScheduleRelationship"/> objects.</returns>
    internal ChangeScheduleRelationshipCollection Get(EntityQuery query, ChangeScheduleRelationshipLoadSpan loadSpan)
    {
			// Unlike the overload above, a null query is rejected here, so an unfiltered load only
			// happens through Get(loadSpan).
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
      ValidateLoadSpan(loadSpan, "loadSpan");

      // The command timeout comes from query.SqlTimeout.
      return LoadCollection(loadSpan, query);
    }

    #region Inner Classes

    /// <summary>
		/// Exposes properties and methods relating to data definitions for the <see cref="ChangeScheduleRelationshipCollection"/> class.
		/// </summary>
		private class DataDefinitions : ChangeScheduleRelationshipProvider.DataDefinitions
		{
		}
		#endregion
	}
}
