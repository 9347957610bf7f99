/*
 * Loads collections of configuration items by building an EntityQuery (custom WHERE text and join
 * strings) and handing it to the inherited LoadCollection. The Get overloads add a
 * "pending-deletion column != 1" condition unless the caller asks for pending rows too. The
 * group-member and container lookups bind one named parameter on the shared DataAccessService
 * before loading and clear it in a finally block, so the parameter cannot carry over into a later
 * command. The relationship-type methods join a type cross-reference table. The count path writes
 * its own SELECT COUNT and runs it as a scalar query.
 */
using System;
using System.Text;
using System.Data;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Acts as a data proxy for a strongly typed collection of <see cref="ConfigurationItem"/> objects.
	/// </summary>
	internal class ConfigurationItemCollectionProvider : Generated.ConfigurationItemProviderBase
	{
		internal ConfigurationItemCollection Get( ConfigurationItemLoadSpan loadSpan, bool includePendingDeletion )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			// Stays null when pending-deletion rows are wanted, so this method adds no condition
			// of its own.
			EntityQuery includePendingDeletionQuery = null;
			if ( ! includePendingDeletion )
			{
				includePendingDeletionQuery = new EntityQuery();
				// The filter keeps only rows whose column differs from 1. Under SQL comparison
				// rules, a row whose column is NULL also fails the != test. The surrounding spaces
				// keep the text separate when it is concatenated with other clauses.
				includePendingDeletionQuery.CustomWhereCondition = string.Format( " {0}.{1} != 1 ", DataDefinitions.Table, DataDefinitions.PendingDeletionColumn.Name );
			}

			return base.LoadCollection( loadSpan, includePendingDeletionQuery );
		}

		/// <summary>
		/// Changes the caller's query in place, so the pending-deletion condition stays on that
		/// object after the call. CustomWhereCondition must not be null, because its Length is
		/// read.
		/// </summary>
		internal ConfigurationItemCollection Get( EntityQuery query, ConfigurationItemLoadSpan loadSpan, bool includePendingDeletion )
		{
			if ( query == null )
				throw new ArgumentNullException( "query" );

			ValidateLoadSpan( loadSpan, "loadSpan" );

			if ( ! includePendingDeletion )
			{
				string pendingDeletionJoinStatement = string.Format( " {0}.{1} != 1 ", DataDefinitions.Table, DataDefinitions.PendingDeletionColumn.Name );
				// For example, a condition "X = 5 OR Y = 6" becomes "(X = 5 OR Y = 6) AND
				// <table>.<pendingColumn> != 1 ", so the filter holds for every OR branch.
				if ( query.CustomWhereCondition.Length > 0 )
					query.CustomWhereCondition = string.Format( "({0}) AND {1}", query.CustomWhereCondition, pendingDeletionJoinStatement );
				else
					query.CustomWhereCondition = pendingDeletionJoinStatement;
			}

			return base.LoadCollection( loadSpan, query );
		}

		/// <summary>
		/// Rejects groups whose GroupType is not ConfigurationItem before any SQL is built. Members
		/// are then selected through an IN subquery on the group-members table.
		/// </summary>
		internal ConfigurationItemCollection GetGroupMembers( Group group, ConfigurationItemLoadSpan loadSpan )
		{
			ValidateEntity( group, "group" );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			if ( group.GroupType != GroupTypes.ConfigurationItem )
			{
				throw new ArgumentException( string.Format( "The Specified Group is not a {0} Group it's a {1} Group.", GroupTypes.ConfigurationItem, group.GroupType ), "group" );
			}

			// The builder produces "<table>.<id column> IN ( SELECT
			// CONFIGURATION_ITEM_GROUPS.ID_MEMBER FROM CONFIGURATION_ITEM_GROUPS WHERE <pending
			// column> != 1 AND CONFIGURATION_ITEM_GROUPS.ID_GROUP = @groupIdentifier)".
			StringBuilder stringBuilder = new StringBuilder();

			stringBuilder.Append( DataDefinitions.Table );
			stringBuilder.Append( "." );
			stringBuilder.Append( DataDefinitions.IdentifierColumn.Name );
			stringBuilder.Append( " IN ( SELECT " );
			stringBuilder.Append( DataDefinitions.GroupMembersMemberIdentifier );
			stringBuilder.Append( " FROM " );
			stringBuilder.Append( DataDefinitions.GroupMembersTable );
			stringBuilder.Append( " WHERE " );
			stringBuilder.Append( DataDefinitions.PendingDeletionColumn.Name );
			stringBuilder.Append( " != 1 AND " );
			stringBuilder.Append( DataDefinitions.GroupMembersGroupIdentifier );
			stringBuilder.Append( " = @groupIdentifier)" );

			EntityQuery query = new EntityQuery();

			query.CustomWhereCondition = stringBuilder.ToString();

			try
			{
				// The parameter is registered before loading so the load's command can bind
				// @groupIdentifier. The finally block clears it even if loading throws.
				DataAccessService.AddParameter( "@groupIdentifier", DataDefinitions.GroupIdentifierColumn, group.Identifier );

				return this.LoadCollection( loadSpan, query );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// ValidateContainer must run before GetContainerTableInfo, because for unsupported types
		/// the table info comes back with empty fields.
		/// </summary>
		internal ConfigurationItemCollection GetConfigurationItemsForContainer( IConfigurationItemContainer container, ConfigurationItemLoadSpan loadSpan )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );
			ConfigurationItemProvider.ValidateContainer( container );

			ConfigurationItemProvider.ContainerTableInfo tableInfo = ConfigurationItemProvider.GetContainerTableInfo( container );

			EntityQuery query = new EntityQuery();

			//build the query object
			query.Joins.Add( string.Format( " INNER JOIN {0} ON {1}.{2} = {0}.{3}", tableInfo.TableName, DataDefinitions.Table, DataDefinitions.IdentifierColumn.Name, ConfigurationItemProvider.DataDefinitions.ConfigurationItemIdentifierColumn.Name ) );
			// Matches link rows that belong to this container. Unlike the Get overloads, this path
			// adds no pending-deletion condition.
			query.CustomWhereCondition = string.Format( "{0}.{1} = @id_container", tableInfo.TableName, tableInfo.ForeignKeyColumn.Name );

			try
			{
				DataAccessService.AddParameter( "@id_container", tableInfo.ForeignKeyColumn, container.Identifier );

				return this.LoadCollection( loadSpan, query );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// A relationshipId of 0 skips the join and relationship filter. Every path ends in Get
		/// with includePendingDeletion false. For example, a query holding "A = 1" with
		/// relationshipId 7 becomes "((A = 1) AND &lt;xref&gt;.&lt;relationship column&gt; = 7) AND
		/// &lt;table&gt;.&lt;pending column&gt; != 1 ".
		/// </summary>
		internal ConfigurationItemCollection GetByTypesAssociatedRelationships( EntityQuery query, ConfigurationItemLoadSpan loadSpan, int relationshipId )
		{
			if ( relationshipId != 0 )
			{
				//build up the join statements
				query.Joins.Add( string.Format( " INNER JOIN {0} ON {1}.{2} = {0}.{3}", ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable, DataDefinitions.Table, DataDefinitions.TypeIdentifierColumn.Name, ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn.Name ) );


				//build up the where clause, after a condition the caller's query already holds
				query.CustomWhereCondition = string.Format( "{3}{0}.{1} = {2}", ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable, ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceRelationshipIdentiferColumn.Name, relationshipId, query.CustomWhereCondition.Length > 0 ? string.Format( "({0}) AND ", query.CustomWhereCondition ) : string.Empty );
			}
			return this.Get( query, loadSpan, false );
		}

		/// <summary>
		/// With a nonzero relationshipId, this method does not go through Get, so the
		/// pending-deletion test is written straight into the WHERE text. With 0, counting is left
		/// to GetCollectionCount.
		/// </summary>
		internal int GetCountByTypesAssociatedRelationships( EntityQuery query, int relationshipId )
		{
			if ( relationshipId != 0 )
			{
				//build up the join statements
				query.Joins.Add( string.Format( " INNER JOIN {0} ON {1}.{2} = {0}.{3}", ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable, DataDefinitions.Table, DataDefinitions.TypeIdentifierColumn.Name, ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceConfigurationItemTypeIdentiferColumn.Name ) );

				//build up the where clause, after a condition the caller's query already holds
				query.CustomWhereCondition = string.Format( "{5}{0}.{1} = {2} AND {3}.{4} != 1", ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceTable, ConfigurationItemRelationshipProvider.DataDefinitions.ConfigurationItemTypeCrossReferenceRelationshipIdentiferColumn.Name, relationshipId, DataDefinitions.Table, DataDefinitions.PendingDeletionColumn.Name, query.CustomWhereCondition.Length > 0 ? string.Format( "({0}) AND ", query.CustomWhereCondition ) : string.Empty );

				StringBuilder sqlStatement = new StringBuilder();

				// For example, "SELECT COUNT(<table>.<id>) FROM <table>" is followed by the join
				// text and then the WHERE clause. The two delegates from the generated base let
				// the query turn property names into joins and column references.
				sqlStatement.AppendFormat( "SELECT COUNT({0}.{1}) FROM {0}", DataDefinitions.Table, DataDefinitions.IdentifierColumn.Name );
				sqlStatement.Append( query.GetJoinStatement( new EntityQuery.AddJoinsForPropertyNameDelegate( Generated.ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName ) ) );
				sqlStatement.Append( query.GetResolvedWhereClause( new EntityQuery.ResolvePropertyNameDelegate( Generated.ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName ) ) );

				// The unboxing cast needs the scalar to come back as a boxed int.
				return (int)DataAccessService.ExecuteScalar( CommandType.Text, sqlStatement.ToString(), 30 );
			}
			else
				return this.GetCollectionCount( query, false );
		}


		#region Nested Classes

		/// <summary>
		/// Adds the group-members table and its column names to the inherited definitions.
		/// </summary>
		private class DataDefinitions : ConfigurationItemProvider.DataDefinitions
		{
			#region Constructors
			/// <summary>
			/// Initializes a new instance of the <see cref="DataDefinitions"/> class.
			/// </summary>
			public DataDefinitions()
				: base()
			{ }
			#endregion

			#region Constants
			public const string GroupMembersTable = "CONFIGURATION_ITEM_GROUPS";
			public const string GroupMembersMemberIdentifier = GroupMembersTable + ".ID_MEMBER";
			public const string GroupMembersGroupIdentifier = GroupMembersTable + ".ID_GROUP";
			#endregion

			#region Fields

			public static readonly ColumnInfo GroupIdentifierColumn = new ColumnInfo( GroupMembersGroupIdentifier, ParameterType.Int );
			#endregion
		}
		#endregion
	}
}
