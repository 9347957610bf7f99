/*
 * Loads ChangeWorkflowGroup collections through the base provider's LoadCollection. With no query
 * it loads every row; with an EntityQuery, the query's joins, where clause, sort and paging shape
 * the SQL. Both overloads validate the load span before any database call.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;

using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
    [ToolboxItem(false)]
    internal class ChangeWorkflowGroupCollectionProvider : ChangeWorkflowGroupProviderBase
    {
        #region Get
		
		internal ChangeWorkflowGroupCollection Get(ChangeWorkflowGroupLoadSpan loadSpan)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");
            return base.LoadCollection(loadSpan, null);
        }

		/// <summary>
		/// Unlike the load-span-only overload, a null query is rejected here instead of being
		/// treated as "load all rows".
		/// </summary>
		internal ChangeWorkflowGroupCollection Get(EntityQuery query, ChangeWorkflowGroupLoadSpan loadSpan)
		{
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}

            this.ValidateLoadSpan(loadSpan, "loadSpan");
			return base.LoadCollection(loadSpan, query);
		}

        #endregion

	    #region DataDefinitions

		private class DataDefinitions : ChangeWorkflowGroupProvider.DataDefinitions
		{

		}

		#endregion
	}
}
