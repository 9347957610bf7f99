using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Retrieves information about <see cref="ChangeCorrespondenceHistoryCollection" />s from the data store.
	/// </summary>
    internal class ChangeCorrespondenceHistoryCollectionProvider : Generated.ChangeCorrespondenceHistoryProviderBase
    {
        #region Load
		/// <summary>
		/// Loads a <see cref="ChangeCorrespondenceHistoryCollection" />.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>
		/// A <see cref="ChangeCorrespondenceHistoryCollection" />.
		/// </returns>
		internal ChangeCorrespondenceHistoryCollection Get(ChangeCorrespondenceHistoryLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, null);
        }

		/// <summary>
		/// Executes the query using the specified load span.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns></returns>
		internal ChangeCorrespondenceHistoryCollection Get(EntityQuery query, ChangeCorrespondenceHistoryLoadSpan loadSpan)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		internal ChangeCorrespondenceHistoryCollection Get(ChangeCorrespondenceHistoryLoadSpan loadSpan, string changeNumber) {
			
			ValidateLoadSpan(loadSpan, "loadSpan");
            
			EntityQuery query = new EntityQuery();

            // Only the fixed column name is formatted into the condition; the change number itself
            // is bound through the @number parameter.
            query.CustomWhereCondition = string.Format("{0} = @number", "CHANGE_NUMBER");

			try
			{
				// The parameter must be added before LoadCollection runs, because the query text
				// refers to @number.
				DataAccessService.AddParameter("@number", DataDefinitionsBase.ChangeNumberColumn, changeNumber);
                
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters are held on the shared DataAccessService, so they are cleared even
				// when the load throws; otherwise @number would be carried into the next command.
				DataAccessService.ClearParameters();			
			}
		}
		#endregion        

        private class DataDefinitions : ChangeCorrespondenceHistoryProvider.DataDefinitions
        {
        }
	}
}
