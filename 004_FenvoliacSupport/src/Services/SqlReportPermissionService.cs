using System;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services related to Sql Report Permission entities.
	/// </summary>
	public class SqlReportPermissionService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Private so the service cannot be created from outside; all members are static.
		/// </summary>
		private SqlReportPermissionService()
		{
		}

		#endregion

		#region Retrieval

		/// <summary>
		/// Gets a sql report permission with the specified identifier and prefetches
	/// related entities based on the specified load span.
		/// </summary>
		/// <param name="identifier">The identifier of the sql report permission to retrieve.</param>
		/// <param name="loadSpan">The load span object that determines which related entities to prefetch.</param>
		/// <returns>A sql report permission object with the prefetched properties as defined in the specified load span object.</returns>
		public static SqlReportPermission Get(System.Int32 identifier, SqlReportPermissionLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			SqlReportPermission sqlReportPermission = null;
			using(SqlReportPermissionProvider provider = new SqlReportPermissionProvider())
				sqlReportPermission = provider.Get(identifier, loadSpan);

			// The group is filled through GroupService only when the span loaded it, it is not new
			// and its properties were asked for.
			if(sqlReportPermission.LoadSpan.RepGroup.State == LoadSpanState.Loaded && !sqlReportPermission.RepGroup.IsNew && sqlReportPermission.LoadSpan.RepGroup.LoadProperties)
				GroupService.Fill(sqlReportPermission.RepGroup);

			return sqlReportPermission;
		}

		/// <summary>
		/// Fills the specified sql report permission and prefetches properties based on the sql report permission's load span.
		/// </summary>
		/// <param name="sqlReportPermission">The sql report permission object to fill.</param>
		internal static void Fill(SqlReportPermission sqlReportPermission)
		{
			ValidateEntity(sqlReportPermission, "sqlReportPermission");

			// When the span asks for no properties, no provider is opened.
			if(sqlReportPermission.LoadSpan.LoadProperties)
			{
				using(SqlReportPermissionProvider provider = new SqlReportPermissionProvider())
					provider.Fill(sqlReportPermission);
			}
		}

		#endregion

		#region Persistence

		/// <summary>
		/// Saves a sql report permission.
		/// </summary>
		/// <param name="sqlReportPermission">The sql report permission to save.</param>
		public static void Save(SqlReportPermission sqlReportPermission)
		{
			ValidateEntity(sqlReportPermission, "sqlReportPermission", false);
			// Nothing is written when no field is dirty.
			if(!sqlReportPermission.LoadSpan.IsDirty) return;

			// Unlike the other services here, no field is validated; whatever is dirty goes
			// straight to insert or update.
			using(SqlReportPermissionProvider provider = new SqlReportPermissionProvider())
			{
				if(sqlReportPermission.IsNew)
					provider.Insert(sqlReportPermission);
				else
					provider.Update(sqlReportPermission);
			}

			// Reached only after a successful write; on failure the load span keeps its state.
			UpdateDirtyLoadSpanStatuses(sqlReportPermission.LoadSpan);
		}

		/// <summary>
		/// Deletes a sql report permission.
		/// </summary>
		/// <param name="sqlReportPermission">The sql report permission to delete.</param>
		public static void Delete(SqlReportPermission sqlReportPermission)
		{
			// Validate the sqlReportPermission object before deleting
			ValidateEntity(sqlReportPermission, "sqlReportPermission");

			// Delete checks only the entity itself before handing it to the provider.
			using(SqlReportPermissionProvider provider = new SqlReportPermissionProvider())
				provider.Delete(sqlReportPermission);
		}

		#endregion
	}
}
