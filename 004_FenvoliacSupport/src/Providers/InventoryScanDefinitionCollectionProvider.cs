/*
 * Reads InventoryScanDefinition collections through the inherited LoadCollection, either with no
 * query or with a query supplied by the caller.
 */
using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers
{
    internal class InventoryScanDefinitionCollectionProvider : InventoryScanDefinitionProviderBase
    {
        /// <summary>
        /// Adds no members to the definitions it derives from.
        /// </summary>
        class DataDefinitions : InventoryScanDefinitionProvider.DataDefinitions
        {
            public DataDefinitions()
            {
            }


        }

        internal InventoryScanDefinitionCollection Get(InventoryScanDefinitionLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            return this.LoadCollection(loadSpan, null);
        }

        /// <summary>
        /// Unlike the span-only overload, this requires a query and throws ArgumentNullException
        /// for null before the load span is checked.
        /// </summary>
        internal InventoryScanDefinitionCollection Get(EntityQuery query, InventoryScanDefinitionLoadSpan loadSpan)
        {
            if (query == null)
                throw new ArgumentNullException("query");

            this.ValidateLoadSpan(loadSpan, "loadSpan");
            return this.LoadCollection(loadSpan, query);
        }
    }
}
