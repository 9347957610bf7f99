#region Using Directives

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;

#endregion

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provider for the <see cref="ScheduleRelationship"/> entity.
    /// </summary>
    internal class ScheduleRelationshipCollectionProvider : ScheduleRelationshipProviderBase
    {
        #region Custom Methods

        #region Get

        /// <summary>
        /// Retrieves a collection of <see cref="ScheduleRelationship"/> instances.
        /// </summary>
        /// <param name="loadSpan">Specifies what data to load</param>
        /// <returns>A collection of <see cref="ScheduleRelationship"/> instances.</returns>
        internal ScheduleRelationshipCollection Get(ScheduleRelationshipLoadSpan loadSpan)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            // A null query means every row, with no filtering or paging and the 30-second default
            // timeout.
            return LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Retrieves a collection of <see cref="ScheduleRelationship"/> instances.
        /// </summary>
        /// <param name="query">The <see cref="EntityQuery"/> to filter the data.</param>
        /// <param name="loadSpan">Specifies what data to load</param>
        /// <returns>A collection of <see cref="ScheduleRelationship"/> instances.</returns>
        internal ScheduleRelationshipCollection Get(EntityQuery query, ScheduleRelationshipLoadSpan loadSpan)
        {
            // Unlike the load-span-only overload, this one rejects a null query, so callers
            // wanting all rows must use Get(loadSpan).
            if (query is null)
            {
                throw new ArgumentNullException("query");
            }

            ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query);
        }
        #endregion

        #endregion

        #region Nested Classes

        private class DataDefinitions : ScheduleRelationshipProvider.DataDefinitions
        {
        }
        #endregion
    }
}
