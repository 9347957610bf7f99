/*
 * Returns software license collections through the base provider's LoadCollection, either with no
 * query or filtered by a given entity query.
 */
#region

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using SqlParameter = System.Data.SqlClient.SqlParameter;
using SqlCommand = System.Data.SqlClient.SqlCommand;
using SqlConnection = System.Data.SqlClient.SqlConnection;
using SqlException = System.Data.SqlClient.SqlException;


#endregion

namespace Fenvolia.cSupport.Providers
{
	internal class SoftwareLicenseCollectionProvider : SoftwareLicenseProviderBase
	{
		/// <summary>
		/// Passes a null query to LoadCollection after checking the load span.
		/// </summary>
		internal SoftwareLicenseCollection Get(SoftwareLicenseLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Unlike the overload above, a query is required here, and a null one throws
		/// ArgumentNullException.
		/// </summary>
		internal SoftwareLicenseCollection Get(EntityQuery query, SoftwareLicenseLoadSpan loadSpan)
		{
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}


		#region Private Classes

		/// <summary>
		/// Adds no members to SoftwareLicenseProvider.DataDefinitions.
		/// </summary>
		private class DataDefinitions : SoftwareLicenseProvider.DataDefinitions
		{
			#region Constructor

			public DataDefinitions() {}

			#endregion

		}

		#endregion

	}
}
