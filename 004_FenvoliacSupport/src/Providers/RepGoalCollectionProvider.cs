/*
 * Loads RepGoal collections through the inherited LoadCollection, either unfiltered, filtered by a
 * caller's EntityQuery, or limited to one representative's goals. Each path checks the load span
 * first. The representative path binds its parameter on the shared DataAccessService and clears it
 * afterwards.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
		internal class RepGoalCollectionProvider : Fenvolia.cSupport.Providers.Generated.RepGoalProviderBase
		{
        #region "Methods - Get"

        internal Fenvolia.cSupport.Entities.Collections.RepGoalCollection Get(RepGoalLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query is passed as the filter, so LoadCollection receives no extra condition
			// beyond the load span.
			return LoadCollection(loadSpan, null);
		}
				
        internal Fenvolia.cSupport.Entities.Collections.RepGoalCollection Get(EntityQuery query, RepGoalLoadSpan loadSpan)
		{
			if (query == null)
            {
				throw new ArgumentNullException("query");
            }

			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}

        internal Fenvolia.cSupport.Entities.Collections.RepGoalCollection GetGoalsForRep(RepGoalLoadSpan loadSpan,
            SupportRepresentative rep)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();
            query.CustomWhereCondition =
                string.Format("{0} = @id_rep",
                "ID_REP");
            try
            {
                // Bound before LoadCollection runs so the "@id_rep" placeholder resolves; a null
                // rep throws here when Identifier is read.
                DataAccessService.AddParameter("@id_rep",
                    DataDefinitions.SupportRepresentativeIdentifierColumn, rep.Identifier);
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                // Runs even when loading throws, so "@id_rep" is not left bound for the next
                // command.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

		#region "Nested type: DataDefinitions"

		private class DataDefinitions : RepGoalProvider.DataDefinitions
		{
		}
		
		#endregion            
    } 
}
