/*
 * Loads collections of Impact entities through ImpactProviderBase.LoadCollection, adding a
 * PENDING_DELETION != 1 condition when pending deletions are to be left out. Both overloads pass a
 * non-null query, so that query's SqlTimeout applies.
 */
using System;

using Fenvolia.Data.Access;

using GE = Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Providers
{
    internal delegate void ImpactCollectionFilledDelegate(GE.Collections.ImpactCollection collection);

    /// <summary>
    /// This is the providing class you will be interacting with for all
    /// Collection of Impact type.
    /// </summary>
    internal class ImpactCollectionProvider : Generated.ImpactProviderBase
    {
        #region Provider Methods

        internal GE.Collections.ImpactCollection Get(GE.LoadSpans.ImpactLoadSpan loadSpan, bool includePendingDeletion)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery query = new EntityQuery();

            if(!includePendingDeletion)
            {
                query.CustomWhereCondition = string.Format(" {0}.{1} != 1 ",
                    DataDefinitions.Table, DataDefinitions.PendingDeletion);
            }
            // Position ASC is resolved to IMPACT.POSITION ASC by ResolvePropertyName when the
            // SELECT is built, so items come back in position order.
            query.SortExpression = "Position ASC";
            return LoadCollection(loadSpan, query);
        }

        internal GE.Collections.ImpactCollection Get(EntityQuery query, GE.LoadSpans.ImpactLoadSpan loadSpan, bool includePendingDeletion)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            if (!includePendingDeletion)
            {
                string pendingDeletionCondition = string.Format(" {0}.{1} != 1 ",
                    DataDefinitions.Table, DataDefinitions.PendingDeletion);

                // An existing condition is wrapped in parentheses so an OR inside it stays
                // grouped; A OR B becomes (A OR B) AND IMPACT.PENDING_DELETION != 1, and the
                // caller's query object keeps this change.
                if (query.CustomWhereCondition.Length > 0)
                {
                    query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition,
                        pendingDeletionCondition);
                }
                else
                {
                    query.CustomWhereCondition = pendingDeletionCondition;
                }
            }

            return LoadCollection(loadSpan, query);
        }

        #endregion

        #region Class Construction

        #endregion


        private class DataDefinitions : ImpactProvider.DataDefinitions {}
    }
}
