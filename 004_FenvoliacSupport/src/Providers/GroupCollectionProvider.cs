using System;
using System.Data;
using System.Text;

using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Providers.Generated;
using GroupType = Fenvolia.cSupport.Entities.GroupTypes;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides access to instances of Group configured in
	/// GWICOMMON..GROUPS.
	/// </summary>
    internal class GroupCollectionProvider : GroupProviderBase
    {
        #region Nested DataDefinitions class

        /// <summary>
        /// Adds no members. The static helpers used below are called through
        /// GroupProvider.DataDefinitions directly.
        /// </summary>
        private class DataDefinitions : GroupProvider.DataDefinitions
        {
            #region Constructors

            public DataDefinitions()
            {
            }

            #endregion
        }

	    #endregion
	
	    #region Public methods
	    
		/// <summary>
		/// Returns all Group rows in the Group table.
		/// </summary>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection Get(GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
            EntityQuery queryFilter = null;
            if (!includePendingDeletion)
            {
                queryFilter = new EntityQuery();
                // Rows whose PENDING_DELETION equals 1 are left out. Any other value, including 0,
                // is returned.
                queryFilter.CustomWhereCondition = string.Format(" {0}.{1} != 1 ", "GROUPS", "PENDING_DELETION");
            }
            return LoadCollection(loadSpan, queryFilter);
		}
		
		/// <summary>
		/// Returns all Group rows in the Group table.
		/// </summary>
		/// <param name="query">Allows specification of custom query filter e.g. paging or ordering.</param>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection Get(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");
            if (!includePendingDeletion)
            {
                string condition = string.Format(" {0}.{1} != 1 ", "GROUPS", "PENDING_DELETION");
                // CustomWhereCondition must not be null here, since its Length is read.
                if (query.CustomWhereCondition.Length > 0)
                {
                    // The caller's query object is changed in place, and reusing it appends the
                    // condition again. E.g. "A = 1" becomes "(A = 1) AND  GROUPS.PENDING_DELETION !=
                    // 1 ".
                    query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, condition);
                }
                else
                {
                    query.CustomWhereCondition = condition;
                }
            }
            return LoadCollection(loadSpan, query);
		}
		
		/// <summary>
		/// Returns all Group rows in the Group table that are Support Reps.
		/// </summary>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection GetSupportRepGroups(GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
            ValidateLoadSpan(loadSpan, "loadSpan");
      
            // Produces "GROUP_TYPE = <value>", plus " AND PENDING_DELETION != 1" when deleted
            // groups are excluded.
            StringBuilder queryCriteria = new StringBuilder();
            queryCriteria.Append("GROUP_TYPE");
            queryCriteria.Append(" = ");
            queryCriteria.Append(GroupType.SupportGroup);
            if (!includePendingDeletion)
            {
                queryCriteria.Append(" AND ");
                queryCriteria.Append("PENDING_DELETION");
                queryCriteria.Append(" != 1");
            }
            EntityQuery queryFilter = new EntityQuery();
            queryFilter.CustomWhereCondition = queryCriteria.ToString();
            return LoadCollection(loadSpan, queryFilter);
		}
		
		/// <summary>
		/// Returns all Group rows in the Group table that are Support Reps.
		/// </summary>
		/// <param name="query">Allows specification of custom query filter e.g. paging or ordering.</param>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection GetSupportRepGroups(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
		    if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder queryCriteria = new StringBuilder();
            queryCriteria.Append("GROUP_TYPE");
            queryCriteria.Append(" = ");
            queryCriteria.Append(GroupType.SupportGroup);
            if (!includePendingDeletion)
            {
                queryCriteria.AppendFormat(" AND {0}.{1} != 1 ", "GROUPS", "PENDING_DELETION");
            }
            // The caller's condition comes first and the type filter is appended with AND. This
            // changes the caller's query object.
            if (query.CustomWhereCondition.Length > 0)
            {
                query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, queryCriteria.ToString());
            }
            else
            {
                query.CustomWhereCondition = queryCriteria.ToString();
            }
            return LoadCollection(loadSpan, query);
		}
		
		/// <summary>
		/// Returns all Group rows in the Group table that are Assets.
		/// </summary>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection GetAssetGroups(GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
            ValidateLoadSpan(loadSpan, "loadSpan");
      
            StringBuilder queryCriteria = new StringBuilder();
            queryCriteria.Append("GROUP_TYPE");
            queryCriteria.Append(" = ");
            queryCriteria.Append(GroupType.Asset);
            if (!includePendingDeletion)
            {
                queryCriteria.Append(" AND ");
                queryCriteria.Append("PENDING_DELETION");
                queryCriteria.Append(" != 1");
            }
            EntityQuery queryFilter = new EntityQuery();
            queryFilter.CustomWhereCondition = queryCriteria.ToString();
            return LoadCollection(loadSpan, queryFilter);
		}
		
		/// <summary>
		/// Returns all Group rows in the Group table that are Assets.
		/// </summary>
		/// <param name="query">Allows specification of custom query filter e.g. paging or ordering.</param>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection GetAssetGroups(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
		    if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder queryCriteria = new StringBuilder();
            queryCriteria.Append("GROUP_TYPE");
            queryCriteria.Append(" = ");
            queryCriteria.Append(GroupType.Asset);
            if (!includePendingDeletion)
            {
                queryCriteria.Append(" AND ");
                queryCriteria.Append("PENDING_DELETION");
                queryCriteria.Append(" != 1");
            }
            // Same merge as in GetSupportRepGroups: the caller's condition comes first and the
            // query object is changed in place.
            if (query.CustomWhereCondition.Length > 0)
            {
                query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, queryCriteria.ToString());
            }
            else
            {
                query.CustomWhereCondition = queryCriteria.ToString();
            }
            return LoadCollection(loadSpan, query);
		}
		
		/// <summary>
		/// Returns all Group rows in the Group table that are ConfigurationItems.
		/// </summary>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection GetConfigurationItemGroups(GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
            ValidateLoadSpan(loadSpan, "loadSpan");
      
            StringBuilder queryCriteria = new StringBuilder();
            queryCriteria.Append("GROUP_TYPE");
            queryCriteria.Append(" = ");
            queryCriteria.Append(GroupType.ConfigurationItem);
            if (!includePendingDeletion)
            {
                queryCriteria.Append(" AND ");
                queryCriteria.Append("PENDING_DELETION");
                queryCriteria.Append(" != 1");
            }
            EntityQuery queryFilter = new EntityQuery();
            queryFilter.CustomWhereCondition = queryCriteria.ToString();
            return LoadCollection(loadSpan, queryFilter);
		}
		
		/// <summary>
		/// Returns all Group rows in the Group table that are ConfigurationItems.
		/// </summary>
		/// <param name="query">Allows specification of custom query filter e.g. paging or ordering.</param>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection GetConfigurationItemGroups(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
		    if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder queryCriteria = new StringBuilder();
            queryCriteria.Append("GROUP_TYPE");
            queryCriteria.Append(" = ");
            queryCriteria.Append(GroupType.ConfigurationItem);
            if (!includePendingDeletion)
            {
                queryCriteria.Append(" AND ");
                queryCriteria.Append("PENDING_DELETION");
                queryCriteria.Append(" != 1");
            }
            // Same merge as above, so passing the same query twice repeats the type filter.
            if (query.CustomWhereCondition.Length > 0)
            {
                query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, queryCriteria.ToString());
            }
            else
            {
                query.CustomWhereCondition = queryCriteria.ToString();
            }
            return LoadCollection(loadSpan, query);
		}
		
		/// <summary>
		/// Returns all Group rows in the Group table that are Customers.
		/// </summary>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection GetCustomerGroups(GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
            ValidateLoadSpan(loadSpan, "loadSpan");
      
            StringBuilder queryCriteria = new StringBuilder();
            queryCriteria.Append("GROUP_TYPE");
            queryCriteria.Append(" = ");
            queryCriteria.Append(GroupType.Customer);
            if (!includePendingDeletion)
            {
                queryCriteria.Append(" AND ");
                queryCriteria.Append("PENDING_DELETION");
                queryCriteria.Append(" != 1");
            }
            EntityQuery queryFilter = new EntityQuery();
            queryFilter.CustomWhereCondition = queryCriteria.ToString();
            return LoadCollection(loadSpan, queryFilter);
		}
		
		/// <summary>
		/// Returns all Group rows in the Group table that are Customers.
		/// </summary>
		/// <param name="query">Allows specification of custom query filter e.g. paging or ordering.</param>
		/// <param name="loadSpan">Allows specification of linked objects to load.</param>
		/// <param name="includePendingDeletion">If true result includes GROUPS that have been marked for deletion.</param>
		/// <returns>An instance of Fenvolia.cSupport.Entities.GroupCollection.</returns>
		internal GroupCollection GetCustomerGroups(EntityQuery query, GroupLoadSpan loadSpan, bool includePendingDeletion)
		{
		    if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder queryCriteria = new StringBuilder();
            queryCriteria.Append("GROUP_TYPE");
            queryCriteria.Append(" = ");
            queryCriteria.Append(GroupType.Customer);
            if (!includePendingDeletion)
            {
                queryCriteria.AppendFormat(" AND {0}.{1} != 1 ", "GROUPS", "PENDING_DELETION");
            }
            // Same merge as above. An empty caller condition is replaced by the type filter alone.
            if (query.CustomWhereCondition.Length > 0)
            {
                query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, queryCriteria.ToString());
            }
            else
            {
                query.CustomWhereCondition = queryCriteria.ToString();
            }
            return LoadCollection(loadSpan, query);
		}

        /// <summary>
        /// Return GroupCollection object for specified member.
        /// </summary>
        /// <param name="member">IGroupMember</param>
        /// <param name="loadSpan">Determines level of loading.</param>
        /// <returns>An instance of Fenvolia.cSuport.Entities.Collections.GroupCollection</returns>
        internal GroupCollection GetForMember(IGroupMember member, GroupLoadSpan loadSpan)
        {
            // A member that is not an EntityBase reaches ValidateEntity as null.
            ValidateEntity(member as EntityBase, "member");
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The membership table depends on the member passed in, so different member kinds
            // query different link tables.
            string tableName = GroupProvider.DataDefinitions.ResolveTableName(member);
            StringBuilder sql = new StringBuilder();
            sql.Append("ID");
            sql.Append(" IN (SELECT ");
            sql.Append("ID_GROUP");
            sql.Append(" FROM ");
            sql.Append(tableName);
            sql.Append(" WHERE ");
            sql.Append("ID_MEMBER");
            // The member id is bound as a parameter rather than written into the SQL text.
            sql.Append(" = @memberIdentifier)");

            EntityQuery queryFilter = new EntityQuery();
            queryFilter.CustomWhereCondition = sql.ToString();

            try
            {
                // The parameter must be added before LoadCollection runs, because the condition
                // above refers to @memberIdentifier.
                DataAccessService.AddParameter("@memberIdentifier", GroupProvider.DataDefinitions.MemberIdentifierColumn, member.Identifier);
                return LoadCollection(loadSpan, queryFilter);
            }
            finally
            {
                // Cleared in finally so the parameter does not leak into later commands on
                // DataAccessService, even when loading fails.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Return GroupCollection object for specified member.
        /// </summary>
        /// <param name="member">IGroupWithAccessMember</param>
        /// <param name="loadSpan">Determines level of loading.</param>
        /// <returns>An instance of Fenvolia.cSuport.Entities.Collections.GroupCollection</returns>
        internal GroupCollection GetGroupsWithAccessForMember(IGroupWithAccessMember member, GroupLoadSpan loadSpan)
        {
            ValidateEntity(member as EntityBase, "member");
            ValidateLoadSpan(loadSpan, "loadSpan");

            string tableName = GroupProvider.DataDefinitions.ResolveTableName(member);
            StringBuilder sql = new StringBuilder();
            sql.Append("ID");
            sql.Append(" IN (SELECT ");
            // Unlike GetForMember, the group and member column names are both resolved from the
            // member rather than fixed.
            sql.Append(GroupProvider.DataDefinitions.ResolveGroupIdentifierColumnName(member));
            sql.Append(" FROM ");
            sql.Append(tableName);
            sql.Append(" WHERE ");
            sql.Append(GroupProvider.DataDefinitions.ResolveMemberIdentifierColumnName(member));
            sql.Append(" = @memberIdentifier)");

            EntityQuery queryFilter = new EntityQuery();
            queryFilter.CustomWhereCondition = sql.ToString();

            try
            {
                // The parameter takes its column name from the member and is typed Int32, so
                // member.Identifier must fit that type.
                DataAccessService.AddParameter("@memberIdentifier", new ColumnInfo(GroupProvider.DataDefinitions.ResolveMemberIdentifierColumnName(member), ParameterType.Int32), member.Identifier);
                return LoadCollection(loadSpan, queryFilter);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

		/// <summary>
		/// Builds one batch that finds or creates a group for each name and returns the ids it gets
		/// back. A null array throws on the foreach. Names that differ only in case resolve to the
		/// same group, so a repeated name adds the same id twice to the result.
		/// </summary>
		internal GroupCollection AddCustomerGroups(string[] groupNames)
		{
			StringBuilder sql = new StringBuilder();
			EntityQuery query = new EntityQuery();
			int i = 0;

			GroupCollection groups = new GroupCollection();		

			foreach(string groupName in groupNames)
			{
				// For each name, the batch reuses an existing row whose name matches
				// case-insensitively, or inserts one with GROUP_TYPE 0. It then reads the id back
				// into @groupIdN and sets SOURCE to 1 on that row, whether it was found or just
				// inserted.
				sql.AppendFormat(
@"IF NOT EXISTS(SELECT {0} FROM {1} WHERE LOWER({2}) = LOWER(@groupName{4}) AND {3} = 0)
	                         INSERT INTO {1} ({2}, {3}) VALUES (@groupName{4}, 0)
                          SET @groupId{4} = (SELECT {0} FROM {1} WHERE LOWER({2}) = LOWER(@groupName{4}) AND {3} = 0)
                          UPDATE {1} SET {6} = 1 WHERE {0} = @groupId{4}{5}", "ID", "GROUPS", "GROUP_NAME", "GROUP_TYPE", i, Environment.NewLine, "SOURCE");
				
				// The index suffix keeps parameter names unique within the batch, e.g.
				// @groupName0/@groupId0, then @groupName1/@groupId1.
				DataAccessService.AddParameter(string.Format("@groupName{0}",i), GroupProvider.DataDefinitions.NameColumn, groupName);
				// Output parameter of 4 bytes, matching Int32. The value is only readable after
				// Execute has run.
				DataAccessService.AddParameter(string.Format("@groupId{0}",i), ParameterDirection.Output, ParameterType.Int32, 4);
				i++;
			}

			try
			{
				DataAccessService.Execute(CommandType.Text, sql.ToString());

				// i equals the number of names, so this visits every @groupIdN that was declared.
				for(int count = 0; count < i; count ++)
				{
					int groupId = 0;
					DataAccessService.GetParameterValue(string.Format("@groupId{0}",count), out groupId);
					// Only ids greater than zero are added, so the result can hold fewer groups
					// than names were passed in.
					if (groupId > 0)
					{
						// Only the identifier is set here; no other columns are loaded for these
						// groups.
						groups.Add(new Group(groupId));
					}
				}
				return groups;
			}
			finally
			{
				// Parameters are cleared even when Execute throws, so they don't carry into the
				// next command run through DataAccessService.
				DataAccessService.ClearParameters();
			}

		}

	    #endregion
    }
}
