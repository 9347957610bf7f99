using System;
using System.Data.SqlClient;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Represents a <see cref="PurchaseTemplateCollection"/> provider.
    /// </summary>
    internal class PurchaseTemplateCollectionProvider : Fenvolia.cSupport.Providers.Generated.PurchaseTemplateProviderBase
    {
        #region Protected Inner Class: DataDefinitions
        
        /// <summary>
        /// Nested type with no members of its own; it reuses the column definitions of
        /// PurchaseTemplateProvider.DataDefinitions under this class.
        /// </summary>
        private class DataDefinitions : PurchaseTemplateProvider.DataDefinitions
        {
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// No query is passed, so no custom WHERE condition is added here.
        /// </summary>
        internal PurchaseTemplateCollection Get(PurchaseTemplateLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, null);
        }

        internal PurchaseTemplateCollection Get(EntityQuery query, PurchaseTemplateLoadSpan loadSpan)
        {
            // verify parameters
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            this.ValidateLoadSpan(loadSpan, "loadSpan");

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets a collection of templates for reps.
        /// </summary>
        /// <param name="loadSpan">The <see cref="PurchaseTemplateLoadSpan"/>.</param>
        /// <returns>A collection of purchase template for reps.</returns>
        internal PurchaseTemplateCollection GetRepTemplates(PurchaseTemplateLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // The condition is built only from literals, so it needs no parameters. It produces
            // "PURCHASE_TEMPLATES.AVAILABLE_TO_REPS = 1", which keeps only rows whose flag is 1.
            query.CustomWhereCondition = String.Format("{0}.{1} = 1", "PURCHASE_TEMPLATES", "AVAILABLE_TO_REPS");

            return LoadCollection(loadSpan, query);
        }

        /// <summary>
        /// Gets a collection of templates for customers.
        /// </summary>
        /// <param name="loadSpan">The <see cref="PurchaseTemplateLoadSpan"/>.</param>
        /// <returns>A collection of purchase templates for customers.</returns>
        internal PurchaseTemplateCollection GetCustomerTemplates(PurchaseTemplateLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            EntityQuery query = new EntityQuery();
            // Same shape as the rep filter, on the customer flag:
            // "PURCHASE_TEMPLATES.AVAILABLE_TO_CUSTOMERS = 1".
            query.CustomWhereCondition = String.Format("{0}.{1} = 1", "PURCHASE_TEMPLATES", "AVAILABLE_TO_CUSTOMERS");

            return LoadCollection(loadSpan, query);
        }

        #endregion
    }
}
