using System.Data;
using System.Text;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides data access for <see cref="BuiltServiceCatalogEntry"/> instances and their dependencies.
	/// </summary>
	internal class BuiltServiceCatalogEntryProvider : Generated.BuiltServiceCatalogEntryProviderBase
	{
		#region Delete Methods
		/// <summary>
		/// Deletes an existing <see cref="BuiltServiceCatalogEntry"/> instance.
		/// </summary>
		/// <param name="builtServiceCatalogEntry">The instance to delete.</param>
		internal void Delete( BuiltServiceCatalogEntry builtServiceCatalogEntry )
		{
			ValidateEntity( builtServiceCatalogEntry, "builtServiceCatalogEntry" );
			
			// These literal names must stay equal to DataDefinitions.DependenciesTable and its
			// column constants, which the other commands build from.
			string deleteCommand = "DELETE FROM BUILT_SERVICE_CATALOG_ENTRIES WHERE ID = @identifier";
			string deleteDependenciesCommand = "DELETE FROM BUILT_SERVICE_CATALOG_ENTRY_DEPENDENCIES WHERE ID_DEPENDEE = @identifier OR ID_DEPENDENT = @identifier";

			try
			{
				// One parameter serves every @identifier placeholder in both statements.
				DataAccessService.AddParameter( "@identifier", DataDefinitionsBase.IdentifierColumn, builtServiceCatalogEntry.Identifier );

				// Links are removed first, on either side, so no dependency row is left naming the
				// deleted entry.
				DataAccessService.Execute(CommandType.Text, deleteDependenciesCommand.ToString());
				DataAccessService.Execute(CommandType.Text, deleteCommand.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}		
		#endregion

		#region Dependencies
		/// <summary>
		/// Defines the built service catalog entry dependencies table and its columns.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
			/// <summary>
			/// Defines the name of the built service catalog entry dependencies table.
			/// </summary>
			public const string DependenciesTable = "BUILT_SERVICE_CATALOG_ENTRY_DEPENDENCIES";
			
			/// <summary>
			/// Defines the dependent identifier column name for the built service catalog entry dependencies table.
			/// </summary>
			public const string DependentIdentifier = "ID_DEPENDENT";

			/// <summary>
			/// Defines the dependee identifier column name for the built service catalog entry dependencies table.
			/// </summary>
			public const string DependeeIdentifier = "ID_DEPENDEE";

			/// <summary>
			/// Defines the dependent identifier column for the built service catalog entry dependencies table.
			/// </summary>
			public static readonly ColumnInfo DependentIdentifierColumn = new ColumnInfo( "ID_DEPENDENT", ParameterType.Numeric );

			/// <summary>
			/// Defines the dependee identifier column for the built service catalog entry dependencies table.
			/// </summary>
			public static readonly ColumnInfo DependeeIdentifierColumn = new ColumnInfo( "ID_DEPENDEE", ParameterType.Numeric );
		} // End of DataDefinitions Class

		/// <summary>
		/// Adds a dependency.
		/// </summary>
		/// <param name="dependent">The dependent.</param>
		/// <param name="dependee">The dependee.</param>
		internal void AddDependency( BuiltServiceCatalogEntry dependent, BuiltServiceCatalogEntry dependee )
		{
			ValidateEntity( dependent, "dependent" );
			ValidateEntity( dependee, "dependee" );
			
			StringBuilder command = new StringBuilder();

			// Inserts only when the pair is not yet stored, so adding the same link twice leaves a
			// single row. Direction counts: (dependent 5, dependee 3) and (dependent 3, dependee
			// 5) are separate rows.
			command.Append( "IF((SELECT COUNT(*) FROM " );
			command.Append( DataDefinitions.DependenciesTable );
			command.Append( " WHERE " );
			command.Append( DataDefinitions.DependentIdentifier );
			command.Append( " = @dependentIdentifier AND " );
			command.Append( DataDefinitions.DependeeIdentifier );
			command.Append( " = @dependeeIdentifier) = 0)" );
			command.Append( "INSERT INTO " );
			command.Append( DataDefinitions.DependenciesTable );
			command.Append( " ( " );
			command.Append( DataDefinitions.DependentIdentifier );
			command.Append( ", " );
			command.Append( DataDefinitions.DependeeIdentifier );
			command.Append( " ) VALUES ( @dependentIdentifier, @dependeeIdentifier )");
			
			try
			{
				// The dependent's identifier goes into ID_DEPENDENT. GetDependencies on the
				// dependent will then return the dependee.
				DataAccessService.AddParameter( "@dependentIdentifier", DataDefinitions.DependentIdentifierColumn, dependent.Identifier );
				DataAccessService.AddParameter( "@dependeeIdentifier", DataDefinitions.DependeeIdentifierColumn, dependee.Identifier );

				DataAccessService.Execute(CommandType.Text, command.ToString());
			}
			finally
			{
				// Cleared even when execution fails, because the parameters live on the shared
				// DataAccessService.
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Removes a dependency.
		/// </summary>
		/// <param name="dependent">The dependent.</param>
		/// <param name="dependee">The dependee.</param>
		internal void RemoveDependency(BuiltServiceCatalogEntry dependent, BuiltServiceCatalogEntry dependee)
		{
			ValidateEntity( dependent, "dependent" );
			ValidateEntity( dependee, "dependee" );
			
			// Removes only the given direction. A pair that is not stored deletes no rows and
			// raises no error.
			StringBuilder command = new StringBuilder("DELETE FROM ");
			
			command.Append( DataDefinitions.DependenciesTable );
			command.Append( " WHERE " );
			command.Append( DataDefinitions.DependentIdentifier );
			command.Append( " = @dependentIdentifier AND " );
			command.Append( DataDefinitions.DependeeIdentifier );
			command.Append( " = @dependeeIdentifier" );
			
			try
			{
				DataAccessService.AddParameter( "@dependentIdentifier", DataDefinitions.DependentIdentifierColumn, dependent.Identifier );
				DataAccessService.AddParameter( "@dependeeIdentifier", DataDefinitions.DependeeIdentifierColumn, dependee.Identifier );

				DataAccessService.Execute( CommandType.Text, command.ToString() );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion
	} // End of Class
} // End of Namespace
