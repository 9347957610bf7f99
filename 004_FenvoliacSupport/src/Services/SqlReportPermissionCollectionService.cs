namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// Service class for working with entity collections of type SqlReportPermissionCollection.
	/// </summary>
	public class SqlReportPermissionCollectionService : Fenvolia.cSupport.Services.ServiceBase
	{
		// Constructor
		private SqlReportPermissionCollectionService() {}

		/// <summary>
		/// Gets a collection of SqlReportPermissions in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="SqlReportPermissionLoadSpan"/>.</param>
		public static SqlReportPermissionCollection Get(SqlReportPermissionLoadSpan loadSpan)
		{
			// This class has no count method, only the two Get overloads. The load span is
			// validated before the provider exists.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The using block disposes the provider after Get returns and also if it throws.
			using(SqlReportPermissionCollectionProvider provider = new SqlReportPermissionCollectionProvider())
			{
				return provider.Get(loadSpan);
			}
		}

		/// <summary>
		/// Gets a collection of SqlReportPermissions in the datasource matching the specified criteria with the shape specified by the load span.
		/// </summary>
		/// <param name="query">The search parameters used to select the collection.</param>
		/// <param name="loadSpan">The shape and behavior of the entities in the collection as well as the amount to load. This should be specified as a <see cref="SqlReportPermissionLoadSpan"/>.</param>
		public static SqlReportPermissionCollection Get(EntityQuery query, SqlReportPermissionLoadSpan loadSpan)
		{
			// The query is rejected before the load span is checked, so with both null the
			// exception names query.
			if(query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using(SqlReportPermissionCollectionProvider provider = new SqlReportPermissionCollectionProvider())
			{
				return provider.Get(query, loadSpan);
			}
		}
	}
}
