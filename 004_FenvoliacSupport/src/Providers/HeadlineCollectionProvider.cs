using System;
using System.Data.SqlClient;

using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This class is the collection base class for any <see cref="Fenvolia.cSupport.Entities.HeadlineCollection"/> implementation.
	/// It exposes methods for retrieving and manipulating information within a collection of <see cref="Fenvolia.cSupport.Entities.Headline"/> objects.
	/// </summary>
	/// <remarks>
	/// Extend the functionality within this class with a <see cref="Service"/>. 
	/// </remarks>
	internal class HeadlineCollectionProvider : Providers.Generated.HeadlineProviderBase
	{
		#region Operations

		/// <summary>
		/// Returns a collection of <see cref="Fenvolia.cSupport.Entities.Headline"/> objects.
		/// </summary>
		/// <param name="loadSpan">A <see cref="HeadlineLoadSpan"/> that specifies the data to be loaded.</param>
		internal HeadlineCollection Get( HeadlineLoadSpan loadSpan )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			// With no query the statement has no WHERE or ORDER BY, so every row comes back in
			// server order, with the 30-second default timeout.
			return base.LoadCollection( loadSpan, null );
		}

		/// <summary>
		/// Returns a collection of <see cref="Fenvolia.cSupport.Entities.Headline"/> objects.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> object used to filter the search and contains the sort criteria.</param>
		/// <param name="loadSpan">A <see cref="HeadlineLoadSpan"/> that specifies the data to be loaded.</param>
		internal HeadlineCollection Get( EntityQuery query, HeadlineLoadSpan loadSpan  )
		{
			// A null query is refused here, unlike the overload above, because the filter and the
			// timeout are read from it.
			if( query == null )
			{
				throw new ArgumentNullException( "query" );
			}
			ValidateLoadSpan( loadSpan, "loadSpan" );

			return base.LoadCollection( loadSpan, query);
		}

		/// <summary>
		/// Returns a collection of <see cref="Fenvolia.cSupport.Entities.Headline"/> objects.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> object used to filter the search and contains the sort criteria.</param>
		/// <param name="loadSpan">A <see cref="HeadlineLoadSpan"/> that specifies the data to be loaded.</param>
		/// <param name="commandTimeout">The length of time (in seconds) to wait for the command to execute.</param>
		internal HeadlineCollection Get( EntityQuery query, HeadlineLoadSpan loadSpan, int commandTimeout )
		{
			if( query == null )
			{
				throw new ArgumentNullException( "query" );
			}

			ValidateLoadSpan( loadSpan, "loadSpan" );

            // The supplied timeout is used in place of query.SqlTimeout.
            return base.LoadCollection(loadSpan, query, commandTimeout);
		}


		internal HeadlineCollection Get( HeadlineLoadSpan loadSpan, HeadlineAudience audience )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );
			
			// The query starts with no condition. An audience other than Portal or IntranetOnly,
			// such as Both, leaves it that way and returns every row, expired ones included.
			EntityQuery query = new EntityQuery();
            // Portal and IntranetOnly each also match rows marked Both, and only rows expiring
            // after the server's current time. A NULL expiry never passes that comparison.
            if (audience == HeadlineAudience.Portal ) 
			{
				query.CustomWhereCondition = string.Format( "({0}.{1} = {2} OR {0}.{1} = {3}) AND {0}.{4} > GETDATE()"
																, DataDefinitionsBase.Table
																, DataDefinitionsBase.AudienceColumn
																, (short)HeadlineAudience.Portal	//	= 0
																, (short)HeadlineAudience.Both		//	= 2
																, DataDefinitionsBase.ExpirationDateColumn);
			} 
			else if (audience ==  HeadlineAudience.IntranetOnly) 
			{
				query.CustomWhereCondition = string.Format( "({0}.{1} = {2} OR {0}.{1} = {3}) AND {0}.{4} > GETDATE()"
																, DataDefinitionsBase.Table
																, DataDefinitionsBase.AudienceColumn
																, (short)HeadlineAudience.IntranetOnly	//	= 1
																, (short)HeadlineAudience.Both			//	= 2
																, DataDefinitionsBase.ExpirationDateColumn);
			}
			
            try
            {
			    return base.LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
		}        
		#endregion

		#region Data Definitions
		private class DataDefinitions : HeadlineProvider.DataDefinitions
		{
		}
		#endregion
	}
}
