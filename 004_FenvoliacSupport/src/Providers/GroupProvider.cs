/*
 * Persists a group's roles and its links to other entities through the inherited
 * DataAccessService. Every method validates its entities, adds its parameters, runs a stored
 * procedure or a SQL text batch, and clears the parameters in a finally block, so parameters are
 * added before Execute and none carry over to the next call. Membership links for customers,
 * companies, representatives, assets and configuration items sit in per-type tables that share the
 * ID_MEMBER and ID_GROUP columns, while access links use per-type tables and per-type columns. The
 * nested DataDefinitions class picks those table and column names from the runtime type of the
 * entity, and the methods splice them into the SQL text while identifier values travel as
 * parameters.
 */
namespace Fenvolia.cSupport.Providers
{
	#region Namespaces

	using System;
	using System.Data;
	using System.Text;
	using mivaTix.Framework.Web;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Providers.Generated;
	using Fenvolia.Data.Access;

	#endregion

	internal class GroupProvider : GroupProviderBase
	{
        #region Save Methods

        /// <summary>
        /// Reads the group's roles through the GET_ROLES_BY_GROUP_ID procedure and returns a new
        /// AuthorizationRoles. It does not assign the result to group.Roles; the caller decides
        /// what to do with it.
        /// </summary>
        internal AuthorizationRoles GetRoles(Group group)
        {
            ValidateEntity(group, @"group");

            IDataReader reader = null;
            AuthorizationRoles roles = new AuthorizationRoles();

            try
            {
                DataAccessService.AddParameter(@"@id", ParameterDirection.Input, ParameterType.CSupportID, 4, group.Identifier);

                DataAccessService.Execute(CommandType.StoredProcedure, @"GET_ROLES_BY_GROUP_ID", out reader);

                // Only the first row is used. When the procedure returns no reader or no rows, the
                // freshly created, undeserialized roles object is returned unchanged.
                if (reader != null && reader.Read())
                {
                    // The ROLES column holds the byte form written by SaveRoles through
                    // SerializeRoles; an empty byte array is passed as the fallback value for
                    // GetValueFromReader.
                    roles.DeserializeRoles(DataAccessHelper.GetValueFromReader(reader, DataDefinitions.GroupRoles, new byte[0]));
                }
            }
            finally
            {
                // Parameters are cleared even when Execute or deserialization throws, so a later
                // call on the same service does not inherit @id.
                DataAccessService.ClearParameters();

                if (reader != null) reader.Close();
            }

            return roles;
        }

        /// <summary>
        /// Writes group.Roles back through the SAVE_GROUP_ROLES procedure, the counterpart of
        /// GetRoles. The roles go as one binary parameter produced by SerializeRoles, so whatever
        /// GetRoles reads later is exactly this byte form.
        /// </summary>
        internal void SaveRoles(Group group)
        {
            ValidateEntity(group, @"group");

            try
            {
                DataAccessService.AddParameter(@"@id_group", ParameterDirection.Input, ParameterType.CSupportID, 4, group.Identifier);
                DataAccessService.AddParameter(@"@roles", ParameterDirection.Input, ParameterType.Binary, 0, group.Roles.SerializeRoles());
                DataAccessService.Execute(CommandType.StoredProcedure, @"SAVE_GROUP_ROLES");
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes the GROUPS row for this group by its identifier. Only GROUPS is touched; rows in
        /// the membership tables are removed by RemoveMembers, which this method does not call.
        /// </summary>
        internal void Delete(Group group)
        {
            ValidateEntity(group, @"group");

            string selectStatement = @"DELETE FROM GROUPS WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter(@"@identifier", DataDefinitions.IdentifierColumn, group.Identifier);
                DataAccessService.Execute(CommandType.Text, selectStatement.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        internal void AddMember(IGroupMember member, Group group)
        {
            ValidateEntity(member as EntityBase, "memeber");
            ValidateEntity(group, "group");

            // Table names cannot be SQL parameters, so the name chosen from the member's runtime
            // type is concatenated into the text; the identifier values are passed as parameters
            // below.
            String MemberTableName = DataDefinitions.ResolveTableName(member);

            StringBuilder sql = new StringBuilder();
            sql.Append("IF((SELECT COUNT(*) FROM ");
            sql.Append(MemberTableName);
            sql.Append(" WHERE ");
            sql.Append(DataDefinitions.GroupMembersMemberIdentifier);
            sql.Append(" = @memberIdentifier AND ");
            sql.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sql.Append(" = @groupIdentifier) = 0)");
            sql.Append("INSERT INTO ");
            sql.Append(MemberTableName);
            sql.Append(" ( ");
            sql.Append(DataDefinitions.GroupMembersMemberIdentifier);
            sql.Append(", ");
            sql.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sql.Append(" ) VALUES ( @memberIdentifier, @groupIdentifier )");

            try
            {
                DataAccessService.AddParameter(@"@memberIdentifier", DataDefinitions.MemberIdentifierColumn, member.Identifier);
                DataAccessService.AddParameter(@"@groupIdentifier", DataDefinitions.GroupIdentifierColumn, group.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Same existence-checked insert as AddMember, but for access links, where each member type
        /// has its own table and its own member column. For a Query the text targets GROUP_QUERIES
        /// with columns ID_QUERY and ID_GROUP; for a Category it targets
        /// CATEGORY_GROUPS_WITH_ACCESS with ID_CATEGORY and ID_GROUP_WITH_ACCESS.
        /// </summary>
        internal void AddGroupWithAccessToMember(IGroupWithAccessMember member, Group group)
        {
            ValidateEntity(member as EntityBase, "memeber");
            ValidateEntity(group, "group");

            String MemberTableName = DataDefinitions.ResolveTableName(member);
            String MemberColumName = DataDefinitions.ResolveMemberIdentifierColumnName(member);
            String GroupColumName = DataDefinitions.ResolveGroupIdentifierColumnName(member);

            StringBuilder sql = new StringBuilder();
            sql.Append("IF((SELECT COUNT(*) FROM ");
            sql.Append(MemberTableName);
            sql.Append(" WHERE ");
            sql.Append(MemberColumName);
            sql.Append(" = @memberIdentifier AND ");
            sql.Append(GroupColumName);
            sql.Append(" = @groupIdentifier) = 0)");
            sql.Append("INSERT INTO ");
            sql.Append(MemberTableName);
            sql.Append(" ( ");
            sql.Append(MemberColumName);
            sql.Append(", ");
            sql.Append(GroupColumName);
            sql.Append(" ) VALUES ( @memberIdentifier, @groupIdentifier )");

            try
            {
                // The column differs by member type, so the ColumnInfo is built here from the
                // resolved name instead of using one of the static ColumnInfo fields.
                DataAccessService.AddParameter(@"@memberIdentifier", new ColumnInfo(MemberColumName, ParameterType.CSupportID), member.Identifier);
                DataAccessService.AddParameter(@"@groupIdentifier", new ColumnInfo(GroupColumName, ParameterType.CSupportID), group.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Deletes the single link between this member and this group in the member's membership
        /// table. If no such link exists the statement affects no rows and nothing else happens.
        /// </summary>
        internal void RemoveMember(IGroupMember member, Group group)
        {
            ValidateEntity(member as EntityBase, "memeber");
            ValidateEntity(group, "group");

            String TableName = DataDefinitions.ResolveTableName(member);

            StringBuilder sql = new StringBuilder(@"DELETE FROM ");
            sql.Append(TableName);
            sql.Append(" WHERE ");
            sql.Append(DataDefinitions.GroupMembersMemberIdentifier);
            sql.Append(" = @memberIdentifier AND ");
            sql.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sql.Append(" = @groupIdentifier");

            try
            {
                DataAccessService.AddParameter(@"@memberIdentifier", DataDefinitions.MemberIdentifierColumn, member.Identifier);
                DataAccessService.AddParameter(@"@groupIdentifier", DataDefinitions.GroupIdentifierColumn, group.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Deletes the access link between this member and this group. It resolves the same table
        /// and columns as AddGroupWithAccessToMember, so a link added there is removed here.
        /// </summary>
        internal void RemoveGroupWithAccessFromMember(IGroupWithAccessMember member, Group group)
        {
            ValidateEntity(member as EntityBase, "memeber");
            ValidateEntity(group, "group");

            String MemberTableName = DataDefinitions.ResolveTableName(member);

            StringBuilder sql = new StringBuilder(@"DELETE FROM ");
            sql.Append(MemberTableName);
            sql.Append(" WHERE ");
            sql.Append(DataDefinitions.ResolveMemberIdentifierColumnName(member));
            sql.Append(" = @memberIdentifier AND ");
            sql.Append(DataDefinitions.ResolveGroupIdentifierColumnName(member));
            sql.Append(" = @groupIdentifier");

            try
            {
                DataAccessService.AddParameter(@"@memberIdentifier", new ColumnInfo(DataDefinitions.ResolveMemberIdentifierColumnName(member), ParameterType.CSupportID), member.Identifier);
                DataAccessService.AddParameter(@"@groupIdentifier", new ColumnInfo(DataDefinitions.ResolveGroupIdentifierColumnName(member), ParameterType.CSupportID), group.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        internal void RemoveMembers(Group group)
        {
            ValidateEntity(group, "group");


            StringBuilder sql = new StringBuilder();
            sql.Append(@"DELETE FROM ");
            sql.Append(DataDefinitions.CompanyGroupMembersTable);
            sql.Append(" WHERE ");
            sql.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sql.Append(" = @groupIdentifier");
            sql.Append(@" DELETE FROM ");
            sql.Append(DataDefinitions.CustomerGroupMembersTable);
            sql.Append(" WHERE ");
            sql.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sql.Append(" = @groupIdentifier");
            sql.Append(@" DELETE FROM ");
            sql.Append(DataDefinitions.RepGroupMembersTable);
            sql.Append(" WHERE ");
            sql.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sql.Append(" = @groupIdentifier");
            sql.Append(@" DELETE FROM ");
            sql.Append(DataDefinitions.AssetGroupMembersTable);
            sql.Append(" WHERE ");
            sql.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sql.Append(" = @groupIdentifier");
            sql.Append(@" DELETE FROM ");
            sql.Append(DataDefinitions.ConfigurationItemGroupMembersTable);
            sql.Append(" WHERE ");
            sql.Append(DataDefinitions.GroupMembersGroupIdentifier);
            sql.Append(" = @groupIdentifier");

            try
            {
                DataAccessService.AddParameter(@"@groupIdentifier", DataDefinitions.GroupIdentifierColumn, group.Identifier);

                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Removes the member from all groups at once by deleting every row in its membership table
        /// whose ID_MEMBER matches, regardless of group.
        /// </summary>
        internal void RemoveMemberFromGroups(IGroupMember member)
        {
            ValidateEntity(member as EntityBase, "member");

            string name = DataDefinitions.ResolveTableName(member);
            // ID_MEMBER here is written as a literal; it matches GroupMembersMemberIdentifier and
            // the MemberIdentifierColumn parameter below.
            string sql = @"DELETE FROM " + name + @" WHERE ID_MEMBER = @memberIdentifier";

            try
            {
                DataAccessService.AddParameter(@"@memberIdentifier", DataDefinitions.MemberIdentifierColumn, member.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }
        #endregion

        /// <summary>
        /// Maps entities to the table and column names used in the SQL above. The resolvers test
        /// the runtime type in a fixed order and return the first match, so the order of the
        /// branches decides which name a type gets.
        /// </summary>
        internal class DataDefinitions : GroupProviderBase.DataDefinitionsBase
		{
			#region Tables

			/// <summary>
			/// Membership tables, one per member type, all keyed by ID_MEMBER and ID_GROUP.
			/// </summary>
			public const string CompanyGroupMembersTable = "COMPANY_GROUPS";
            public const string CustomerGroupMembersTable = "CUSTOMER_GROUPS";
            public const string RepGroupMembersTable = "REP_GROUPS";
            public const string AssetGroupMembersTable = "ASSET_GROUPS";
            public const string ConfigurationItemGroupMembersTable = "CONFIGURATION_ITEM_GROUPS";

            /// <summary>
            /// Access-link tables, each with its own member column listed under Columns below.
            /// </summary>
            public const string CategoryGroupWithAccessTable = "CATEGORY_GROUPS_WITH_ACCESS";
            public const string IncidentTemplateGroupWithAccessTable = "INCIDENT_TEMPLATE_GROUPS_WITH_ACCESS";
            public const string HierarchyTemplateGroupWithAccessTable = "INCIDENT_WORKFLOW_GROUPS_WITH_ACCESS";
            public const string HeadlineGroupWithAccessTable = "HEADLINE_GROUPS_WITH_ACCESS";
            public const string ImageDataGroupWithAccessTable = "IMAGE_DATA_GROUPS_WITH_ACCESS";
            public const string FaqGroupWithAccessTable = "FAQ_GROUPS_WITH_ACCESS";
            public const string AssetGroupWithAccessTable = "ASSET_GROUPS_WITH_ACCESS";
            public const string ConfigurationItemGroupWithAccessTable = "CONFIGURATION_ITEM_GROUPS_WITH_ACCESS";
			#endregion

			#region Columns

            /// <summary>
            /// Column names shared by all five membership tables; the membership methods use these
            /// for every member type.
            /// </summary>
            public const string GroupMembersMemberIdentifier = "ID_MEMBER";
            public const string GroupMembersGroupIdentifier = "ID_GROUP";

			/// <summary>
			/// Parameter descriptions for the shared columns; each pairs the column name with the
			/// CSupportID parameter type.
			/// </summary>
			public static readonly ColumnInfo GroupIdentifierColumn = new ColumnInfo(@"ID_GROUP", ParameterType.CSupportID);
            public static readonly ColumnInfo GroupWithAccessIdentifierColumn = new ColumnInfo(@"ID_GROUP_WITH_ACCESS", ParameterType.CSupportID);
			public static readonly ColumnInfo MemberIdentifierColumn = new ColumnInfo(@"ID_MEMBER", ParameterType.CSupportID);

            public const string GroupsWithAccessGroupIdentifier = "ID_GROUP_WITH_ACCESS";
            public const string GroupsWithAccessCategoryIdentifier = "ID_CATEGORY";
            public const string GroupsWithAccessIncidentTemplateIdentifier = "ID_INCIDENT_TEMPLATE";
            public const string GroupsWithAccessHierarchyTemplateIdentifier = "ID_INCIDENT_WORKFLOW";
            public const string GroupsWithAccessHeadlineIdentifier = "ID_HEADLINE";
            public const string GroupsWithAccessImageDataIdentifier = "ID_IMAGE_DATA";
            public const string GroupsWithAccessFaqIdentifier = "ID_FAQ";
            public const string GroupsWithAccessAssetGroupIdentifier = "ID_ASSET_GROUP";
            public const string GroupsWithAccessConfigurationItemGroupIdentifier = "ID_CONFIGURATION_ITEM_GROUP";

			/// <summary>
			/// Column read by GetRoles that holds the serialized roles.
			/// </summary>
			public const string GroupRoles = "ROLES";
			#endregion

			#region Queries

			/// <summary>
			/// Names of the procedures called by GetRoles and SaveRoles; those methods pass the
			/// same names as literals.
			/// </summary>
			public const string GetGroupRolesStoredProcedure = @"GET_ROLES_BY_GROUP_ID";
			public const string SaveGroupRolesStoredProcedure = @"SAVE_GROUP_ROLES";
			#endregion

			/// <summary>
			/// Returns the membership table for the member's runtime type, for example
			/// COMPANY_GROUPS for a Company, or string.Empty when none of the five types matches.
			/// </summary>
			public static string ResolveTableName(IGroupMember member)
			{
				if (member is Customer)
				{
					return CustomerGroupMembersTable;
				}
				else if (member is Company)
				{
					return CompanyGroupMembersTable;
				}
				else if (member is SupportRepresentative)
				{
					return RepGroupMembersTable;
				}
                else if (member is Asset)
                {
                    return AssetGroupMembersTable;
                }
                else if (member is ConfigurationItem)
                {
                    return ConfigurationItemGroupMembersTable;
                }
				return string.Empty;
			}

			/// <summary>
			/// Returns the access-link table for the member's runtime type, or string.Empty when
			/// nothing matches. ResolveMemberIdentifierColumnName follows the same branches in the
			/// same order, so the table and member column always come from the same type.
			/// </summary>
			public static string ResolveTableName(IGroupWithAccessMember member)
			{
				if (member is Category)
				{
					return CategoryGroupWithAccessTable;
				}
				else if (member is IncidentTemplate)
				{
					return IncidentTemplateGroupWithAccessTable;
				}
				else if (member is Headline)
				{
					return HeadlineGroupWithAccessTable;
				}
                else if (member is ImageData)
                {
                    return ImageDataGroupWithAccessTable;
                }
                else if (member is FrequentlyAskedQuestion)
                {
                    return FaqGroupWithAccessTable;
                }
                else if (member is Group && ((Group)member).GroupType == GroupTypes.AssetGroup)
                {
                    return AssetGroupWithAccessTable;
                }
                else if (member is Group && ((Group)member).GroupType == GroupTypes.ConfigurationItemGroup)
                {
                    return ConfigurationItemGroupWithAccessTable;
                }
                else if (member is Query)
                {
                    return "GROUP_QUERIES";
                }
                else if (member is QueryChart)
                {
                    return "GROUP_QUERY_CHARTS";
                }
                else if (member is NewDashboard)
                {
                    return "GROUP_DASHBOARDS";
                }
				else if (member is ServiceCatalogEntry)
				{
					return "SERVICE_CATALOG_ENTRY_GROUPS_WITH_ACCESS";
				}
				else if (member is ServiceCatalog)
				{
					return "SERVICE_CATALOG_GROUPS_WITH_ACCESS";
				}
				return string.Empty;
			}

            /// <summary>
            /// Returns the member's own identifier column in its access-link table, branch for
            /// branch with ResolveTableName; for example ID_FAQ for a FrequentlyAskedQuestion, or
            /// string.Empty when nothing matches.
            /// </summary>
            public static string ResolveMemberIdentifierColumnName(IGroupWithAccessMember member)
            {
                if (member is Category)
                {
                    return GroupsWithAccessCategoryIdentifier;
                }
                else if (member is IncidentTemplate)
                {
                    return GroupsWithAccessIncidentTemplateIdentifier;
                }
                else if (member is Headline)
                {
                    return GroupsWithAccessHeadlineIdentifier;
                }
                else if (member is ImageData)
                {
                    return GroupsWithAccessImageDataIdentifier;
                }
                else if (member is FrequentlyAskedQuestion)
                {
                    return GroupsWithAccessFaqIdentifier;
                }
                else if (member is Group && ((Group)member).GroupType == GroupTypes.AssetGroup)
                {
                    return GroupsWithAccessAssetGroupIdentifier;
                }
                else if (member is Group && ((Group)member).GroupType == GroupTypes.ConfigurationItemGroup)
                {
                    return GroupsWithAccessConfigurationItemGroupIdentifier;
                }
                else if (member is Query)
                {
                    return "ID_QUERY";
                }
                else if (member is QueryChart)
                {
                    return "ID_QUERY_CHART";
                }
                else if (member is NewDashboard)
                {
                    return "ID_DASHBOARD";
                }
				else if (member is ServiceCatalogEntry)
				{
					return "ID_SERVICE_CATALOG_ENTRY";
				}
				else if (member is ServiceCatalog)
				{
					return "ID_SERVICE_CATALOG";
				}
                return string.Empty;
            }

            /// <summary>
            /// Returns the column that holds the group identifier in the member's access-link
            /// table. The WITH_ACCESS tables and the service catalog tables use
            /// ID_GROUP_WITH_ACCESS, while the query, chart and dashboard tables use ID_GROUP;
            /// string.Empty is returned when nothing matches.
            /// </summary>
            public static string ResolveGroupIdentifierColumnName(IGroupWithAccessMember member)
            {
                // Unlike the two resolvers above, a Group matches here whatever its GroupType, so
                // every Group gets ID_GROUP_WITH_ACCESS.
                if (member is Category ||
                    member is IncidentTemplate ||
                    member is Headline ||
                    member is ImageData ||
                    member is FrequentlyAskedQuestion ||
                    member is Group)
                {
                    return GroupsWithAccessGroupIdentifier;
                }
                else if (member is Query)
                {
                    return GroupMembersGroupIdentifier;
                }
                else if (member is QueryChart)
                {
                    return GroupMembersGroupIdentifier;
                }
                else if (member is NewDashboard)
                {
                    return GroupMembersGroupIdentifier;
                }
				else if (member is ServiceCatalogEntry)
				{
					return GroupsWithAccessGroupIdentifier;
				}
				else if (member is ServiceCatalog)
				{
					return GroupsWithAccessGroupIdentifier;
				}
                return string.Empty;
            }
		}
	}
}
