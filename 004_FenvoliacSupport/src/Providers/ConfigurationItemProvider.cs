/*
 * Stores and removes links between configuration items and their containers, and deletes
 * configuration items. A container's runtime type (Incident, Problem or Change) picks its link
 * table and foreign-key column through GetContainerTableInfo, which the collection provider also
 * uses for its container joins. Each write binds named parameters on the shared DataAccessService,
 * runs one SQL text command, and clears the parameters in a finally block, whether or not the
 * command succeeds. The nested DataDefinitions supplies the link-table names and maps owner entity
 * types to table and column names.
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
	/// Acts as a data proxy for a strongly typed <see cref="ConfigurationItem"/> object.
	/// </summary>
	internal class ConfigurationItemProvider : Generated.ConfigurationItemProviderBase
	{
		#region Methods

		#region Public

		/// <summary>
		/// Deletes the specified configuration item.
		/// </summary>
		/// <param name="configurationItem">The configuration item to be deleted.</param>
		internal void Delete( ConfigurationItem configurationItem )
		{
			ValidateEntity( configurationItem, "configurationItem" );
			// Removes the row outright rather than setting the pending-deletion column that the
			// collection queries filter on.
			string sqlStatement = "DELETE FROM CONFIGURATION_ITEMS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter( "@identifier", DataDefinitions.IdentifierColumn, configurationItem.Identifier );
				DataAccessService.Execute( CommandType.Text, sqlStatement.ToString() );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Compares exact runtime types, so a subclass of Incident, Problem or Change fails with
		/// NotSupportedException. A null container or an identifier of zero or below is also
		/// refused.
		/// </summary>
		internal static void ValidateContainer( IConfigurationItemContainer container )
		{
			if ( container == null )
				throw new ArgumentNullException( "container" );

			Type containerType = container.GetType();

			if ( ( containerType != typeof( Incident ) ) && ( containerType != typeof( Problem ) ) && ( containerType != typeof( Change ) ) )
			{
				throw new NotSupportedException( "The supplied container type is not supported." );
			}

			if ( container.Identifier <= 0 )
			{
				throw new ArgumentOutOfRangeException( "An identifier cannot be less than or equal to zero.", "Identifier" );
			}
		}

		/// <summary>
		/// For any type other than the three supported ones, the returned struct keeps its default
		/// null fields.
		/// </summary>
		internal static ContainerTableInfo GetContainerTableInfo( IConfigurationItemContainer container )
		{
			ContainerTableInfo info = new ContainerTableInfo();

			Type containerType = container.GetType();

			if ( containerType == null )
			{
				throw new ArgumentNullException( "container" );
			}

			if ( containerType == typeof( Incident ) )
			{
				info.TableName = DataDefinitions.IncidentConfigurationItemsRelationshipTable;
				info.ForeignKeyColumn = DataDefinitions.IncidentConfigurationItemsRelationshipIncidentIdentifierColumn;
			}
			else if ( containerType == typeof( Problem ) )
			{
				info.TableName = DataDefinitions.ProblemConfigurationItemsRelationshipTable;
				info.ForeignKeyColumn = DataDefinitions.ProblemConfigurationItemsRelationshipProblemIdentifierColumn;
			}
			else if ( containerType == typeof( Change ) )
			{
				info.TableName = DataDefinitions.ChangeConfigurationItemsRelationshipTable;
				info.ForeignKeyColumn = DataDefinitions.ChangeConfigurationItemsRelationshipChangeIdentifierColumn;
			}

			return info;
		}

		internal void AddAssociatedConfigurationItem( IConfigurationItemContainer container, ConfigurationItem item )
		{
			ValidateEntity( container as EntityBase, "container" );
			ValidateEntity( item, "item" );

			ContainerTableInfo tableInfo = GetContainerTableInfo( container );

			StringBuilder sqlStatement = new StringBuilder( "INSERT INTO " );
			sqlStatement.Append( tableInfo.TableName );
			sqlStatement.Append( " ( " );
			sqlStatement.Append( tableInfo.ForeignKeyColumn.Name );
			sqlStatement.Append( ", " );
			sqlStatement.Append( DataDefinitions.ConfigurationItemIdentifierColumn.Name );
			sqlStatement.Append( " ) VALUES ( @containerIdentifier, @itemIdentifier )" );

			try
			{
				// Both parameters must be registered before Execute, since the command text refers
				// to them by name.
				DataAccessService.AddParameter( "@containerIdentifier", tableInfo.ForeignKeyColumn, container.Identifier );
				DataAccessService.AddParameter( "@itemIdentifier", DataDefinitions.ConfigurationItemIdentifierColumn, item.Identifier );

				DataAccessService.Execute( CommandType.Text, sqlStatement.ToString() );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal void RemoveAssociatedConfigurationItem( IConfigurationItemContainer container, ConfigurationItem item )
		{
			ValidateEntity( container as EntityBase, "container" );
			ValidateEntity( item, "item" );

			ContainerTableInfo tableInfo = GetContainerTableInfo( container );

			StringBuilder sqlStatement = new StringBuilder( "DELETE FROM " );
			sqlStatement.Append( tableInfo.TableName );
			sqlStatement.Append( " WHERE " );
			sqlStatement.Append( tableInfo.ForeignKeyColumn.Name );
			sqlStatement.Append( " = @containerIdentifier AND " );
			sqlStatement.Append( DataDefinitions.ConfigurationItemIdentifierColumn.Name );
			sqlStatement.Append( " = @itemIdentifier" );

			try
			{
				DataAccessService.AddParameter( "@containerIdentifier", tableInfo.ForeignKeyColumn, container.Identifier );
				DataAccessService.AddParameter( "@itemIdentifier", DataDefinitions.ConfigurationItemIdentifierColumn, item.Identifier );

				DataAccessService.Execute( CommandType.Text, sqlStatement.ToString() );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		#endregion

		#region Nested Classes

		/// <summary>
		/// Extends the generated definitions with the link tables. The collection provider's
		/// private DataDefinitions derives from this class.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
			#region Constants
			public const string ChangeConfigurationItemsRelationshipTable = "CHANGE_ASSOCIATED_CONFIGURATION_ITEMS";
			public const string ChangeConfigurationItemsRelationshipChangeIdentifier = "ID_CHANGE";
			public const string ProblemConfigurationItemsRelationshipTable = "PROBLEM_ASSOCIATED_CONFIGURATION_ITEMS";
			public const string ProblemConfigurationItemsRelationshipProblemIdentifier = "ID_PROBLEM";
			public const string IncidentConfigurationItemsRelationshipTable = "INCIDENT_ASSOCIATED_CONFIGURATION_ITEMS";
			public const string IncidentConfigurationItemsRelationshipIncidentIdentifier = "ID_INCIDENT";
			public const string ConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";
			#endregion

			#region Methods

			/// <summary>
			/// Maps Customer to "CUSTOMERS" and SupportRep to "REPS". Any other value throws
			/// NotSupportedException naming the type.
			/// </summary>
			public static string ResolveOwnerTable( EntityTypes ownerType )
			{
				switch ((int)ownerType)
				{
					case EntityTypes.Customer:
						return "CUSTOMERS";
					case EntityTypes.SupportRep:
						return "REPS";
					default:
						throw new NotSupportedException( string.Format( "The '{0}' EntityType is not supported.", ownerType ) );
				}
			}

			/// <summary>
			/// Column counterpart of ResolveOwnerTable, with the same two supported cases and the
			/// same exception otherwise.
			/// </summary>
			public static string ResolveOwnerColumn( EntityTypes ownerType )
			{
				switch ((int)ownerType)
				{
					case EntityTypes.Customer:
						return DataDefinitions.PrimaryCustomerOwnerIdentifier;
					case EntityTypes.SupportRep:
						return DataDefinitions.PrimaryRepOwnerIdentifier;
					default:
						throw new NotSupportedException( string.Format( "The '{0}' EntityType is not supported.", ownerType ) );
				}
			}
			#endregion

			#region Constructors
			/// <summary>
			/// Initializes a new instance of the <see cref="DataDefinitions"/> class.
			/// </summary>
			public DataDefinitions()
				: base()
			{ }
			#endregion

			#region Fields

			/// <summary>
			/// Each ColumnInfo pairs a link column name with Int, which sets the parameter type
			/// when the column is bound.
			/// </summary>
			public static readonly ColumnInfo ChangeConfigurationItemsRelationshipChangeIdentifierColumn = new ColumnInfo( ChangeConfigurationItemsRelationshipChangeIdentifier, ParameterType.Int );
			public static readonly ColumnInfo ProblemConfigurationItemsRelationshipProblemIdentifierColumn = new ColumnInfo( ProblemConfigurationItemsRelationshipProblemIdentifier, ParameterType.Int );
			public static readonly ColumnInfo IncidentConfigurationItemsRelationshipIncidentIdentifierColumn = new ColumnInfo( IncidentConfigurationItemsRelationshipIncidentIdentifier, ParameterType.Int );
			public static readonly ColumnInfo ConfigurationItemIdentifierColumn = new ColumnInfo( ConfigurationItemIdentifier, ParameterType.Int );
			#endregion
		}

		/// <summary>
		/// Returned by value from GetContainerTableInfo. It pairs the link table with the column
		/// that points back at the container.
		/// </summary>
		public struct ContainerTableInfo
		{
			#region Fields
			public string TableName;
			public ColumnInfo ForeignKeyColumn;
			#endregion
		}

		#endregion
	}
}
