#region Using directives.

using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Providers
{
    internal class CorrespondenceCollectionProvider : Generated.CorrespondenceProviderBase
    {
        /// <summary>
        /// Gets the specified <see cref="Correspondence"/> entity collection.
        /// </summary>
        /// <param name="loadSpan">Specifies the data to load for the entity.</param>
        /// <returns>The specified <see cref="Correspondence"/> entity collection.</returns>
        internal CorrespondenceCollection Get(CorrespondenceLoadSpan loadSpan)
        {
            // A null query adds no extra query information to the retrieve call.
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Gets the specified <see cref="Correspondence"/> entity collection.
        /// </summary>
        /// <param name="query">Specifies additional query information to add to the retrieve call.</param>
        /// <param name="loadSpan">Specifies the data to load for the entity.</param>
        /// <returns>The specified <see cref="Correspondence"/> entity collection.</returns>
        internal CorrespondenceCollection Get(EntityQuery query, CorrespondenceLoadSpan loadSpan)
        {
            if (query == null) { throw new ArgumentNullException("query"); }
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets the specified <see cref="Correspondence"/> entity collection.
        /// </summary>
        /// <param name="problem">Specifies the problem related with the entity.</param>
        /// <param name="loadSpan">Specifies the data to load for the entity.</param>
        /// <returns>The specified <see cref="Correspondence"/> entity collection.</returns>
        internal CorrespondenceCollection GetForProblem(Problem problem, CorrespondenceLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery entityQuery = new EntityQuery();

            // The column name is fixed text; the problem value reaches the query only through the
            // @id_problem parameter added below, and the two names must match.
            entityQuery.CustomWhereCondition = string.Format("{0} = @id_problem", "ID_PROBLEM");

            try
            {
                // Parameters live on the shared DataAccessService, so this must be added before
                // LoadCollection runs the query.
                DataAccessService.AddParameter(
                    "@id_problem", DataDefinitions.ProblemIdentifierColumn, problem.Identifier);

                return LoadCollection(loadSpan, entityQuery);
            }
            finally
            {
                // Cleared in finally so @id_problem does not carry over into the next command,
                // even when the load throws.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Gets the specified <see cref="Correspondence"/> entity collection.
        /// </summary>
        /// <param name="change">Specifies the change related with the entity.</param>
        /// <param name="loadSpan">Specifies the data to load for the entity.</param>
        /// <returns>The specified <see cref="Correspondence"/> entity collection.</returns>
        internal CorrespondenceCollection GetForChange(Change change, CorrespondenceLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery entityQuery = new EntityQuery();

            // Same pattern as GetForProblem, filtered on ID_CHANGE through @id_change.
            entityQuery.CustomWhereCondition = string.Format("{0} = @id_change", "ID_CHANGE");

            try
            {
                DataAccessService.AddParameter(
                    "@id_change", DataDefinitions.ChangeIdentifierColumn, change.Identifier);

                return base.LoadCollection(loadSpan, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #region Data definitions.

        /// <summary>
        /// Supplies ProblemIdentifierColumn and ChangeIdentifierColumn, which type the filter
        /// parameters above.
        /// </summary>
        private class DataDefinitions : CorrespondenceProvider.DataDefinitions
		{
        }

        #endregion
    }
}
