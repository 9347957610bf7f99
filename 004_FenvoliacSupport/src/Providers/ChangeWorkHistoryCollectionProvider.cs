/*
 * Loads ChangeWorkHistory collections through three Get overloads. Each overload validates the
 * load span, then calls the inherited LoadCollection, passing an EntityQuery when it has one. The
 * change-number overload builds its own query and binds its value on the shared DataAccessService,
 * clearing parameters afterwards even if loading throws.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider class for ChangeWorkHistory Entites.
	/// </summary>
	internal class ChangeWorkHistoryCollectionProvider : Fenvolia.cSupport.Providers.Generated.ChangeWorkHistoryProviderBase
	{
		#region Public Methods

		
		internal ChangeWorkHistoryCollection Get(ChangeWorkHistoryLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, null);
		}
        /// <summary>
        /// Gets a ChangeWorkHistoryCollection using supplied EntityQuery and ChangeWorkHistoryLoadSpan.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="loadSpan"></param>
        /// <returns></returns>
        internal ChangeWorkHistoryCollection Get(EntityQuery query, ChangeWorkHistoryLoadSpan loadSpan)
        {
            // Unlike the span-only overload, which passes a null query itself, callers here must
            // supply one.
            if(query == null) throw new ArgumentNullException("query");
            
            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query);
        }
        internal ChangeWorkHistoryCollection Get(ChangeWorkHistoryLoadSpan loadSpan, string changeNumber)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // The ORDER BY rides inside the custom condition text, returning that change's rows
            // newest first by DT_CREATED.
            query.CustomWhereCondition = string.Format("{0} = @number ORDER BY {1} DESC", "CHANGE_NUMBER", "DT_CREATED");
            // The finally clears the parameter so it does not linger on the shared service.
            try
            {
                this.DataAccessService.AddParameter("@number", DataDefinitions.ChangeNumberColumn, changeNumber);
                return LoadCollection(loadSpan, query);
            }
            finally { this.DataAccessService.ClearParameters(); }
        }

		#endregion

        #region Private Classes

        private class DataDefinitions : ChangeWorkHistoryProvider.DataDefinitions
        {
            public DataDefinitions() { }
        }

        #endregion
	}
}
