using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Collection reads of workflow definitions, with or without a query.
	/// </summary>
	internal class ChangeWorkflowDefinitionCollectionProvider : ChangeWorkflowDefinitionProviderBase
	{
        #region Data Definitions

        /// <summary>
        /// Inherits through ChangeWorkflowDefinitionProvider.DataDefinitions, so the table and
        /// column constants are the same.
        /// </summary>
        private class DataDefinitions : ChangeWorkflowDefinitionProvider.DataDefinitions
        {
        }

        #endregion

	    #region Get

        /// <summary>
        /// Gets a collection of ChangeWorkflowDefinition.
        /// </summary>
        /// <param name="loadSpan">Determines what data gets loaded.</param>
		internal ChangeWorkflowDefinitionCollection Get(ChangeWorkflowDefinitionLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            // A null query loads every row with no filter, sort or paging, using the 30 second
            // timeout.
            return this.LoadCollection(loadSpan, null);
        }

		/// <summary>
		/// Gets a collection of ChangeWorkflowDefinition, based on the EntityQuery.
		/// </summary>
		/// <param name="query">Query containing search criteria, sorting, and paging.</param>
        /// <param name="loadSpan">Determines what data gets loaded.</param>
		internal ChangeWorkflowDefinitionCollection Get(EntityQuery query, ChangeWorkflowDefinitionLoadSpan loadSpan)
		{
			// This overload requires a query. Use the load span overload to get all rows.
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			return this.LoadCollection(loadSpan, query);
		}

	    #endregion
	}
}
