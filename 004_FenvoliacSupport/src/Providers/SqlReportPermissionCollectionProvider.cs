using System;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Collection access to report permissions. Filtering is possible only through an EntityQuery.
	/// </summary>
	internal class SqlReportPermissionCollectionProvider : SqlReportPermissionProviderBase
	{
	    #region Public Methods

		/// <summary>
		/// Gets a collection of <see cref="SqlReportPermission"/> entities.
		/// </summary>
		internal SqlReportPermissionCollection Get(SqlReportPermissionLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
            // A null query loads every report permission with a timeout of 30.
            return LoadCollection(loadSpan, null);
		}

        /// <summary>
        /// Gets a collection of <see cref="SqlReportPermission"/> entities given an <see cref="EntityQuery"/> and a <see cref="LoadSpan"/>.
        /// </summary>
        /// <param name="query">An <see cref="EntityQuery"/> instance.</param>
        /// <param name="loadSpan">A <see cref="SqlReportPermissionLoadSpan"/> instance.</param>
        /// <returns>A <see cref="SqlReportPermissionCollection"/> instance.</returns>
        internal SqlReportPermissionCollection Get(EntityQuery query, SqlReportPermissionLoadSpan loadSpan)
        {
            // A null query is rejected here rather than treated as "load everything".
            if (query == null) { throw new ArgumentNullException("query"); }
            ValidateLoadSpan(loadSpan, "loadSpan");
            return LoadCollection(loadSpan, query);
        }

        #endregion Public Methods
    
        #region Nested Types
        /// <summary>
        /// Contains information about the <see cref="SqlReportPermission"/> entity's data layer.
        /// </summary>
        private class DataDefinitions : SqlReportPermissionProvider.DataDefinitions
        {
            
        }
        #endregion Nested Types
	}
}
