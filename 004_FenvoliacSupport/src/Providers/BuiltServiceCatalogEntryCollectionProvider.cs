using System;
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
	/// Provides data access for collections of <see cref="BuiltServiceCatalogEntry"/> instances.
	/// </summary>
	internal class BuiltServiceCatalogEntryCollectionProvider : Generated.BuiltServiceCatalogEntryProviderBase
	{
		#region Query Methods
		
		#region Get
		/// <summary>
		/// Retrieves an instance of type <see cref="BuiltServiceCatalogEntryCollection"/> with members that match the specified load span.
		/// </summary>
		/// <param name="loadSpan">Specifies a load span defining the entity members to include.</param>
		/// <returns>An instance of type <see cref="BuiltServiceCatalogEntryCollection"/> with members that match the specified load span.</returns>
		internal BuiltServiceCatalogEntryCollection Get(BuiltServiceCatalogEntryLoadSpan loadSpan)
		{
			ValidateLoadSpan( loadSpan, "loadSpan");

			return( LoadCollection( loadSpan, null ) );
		}

		/// <summary>
		/// Retrieves an instance of type <see cref="BuiltServiceCatalogEntryCollection"/> with members that match the specified entity query.
		/// </summary>
		/// <param name="query">The <see cref="EntityQuery"/> instance to match.</param>
		/// <param name="loadSpan">Specifies a load span defining the entity members to include.</param>
		/// <returns>An instance of type <see cref="BuiltServiceCatalogEntryCollection"/> with members that match the specified load span.</returns>
		internal BuiltServiceCatalogEntryCollection Get(EntityQuery query, BuiltServiceCatalogEntryLoadSpan loadSpan)
		{
			if( query == null )
			{
				throw new ArgumentNullException( "query" );
			}

			ValidateLoadSpan( loadSpan, "loadSpan" );

			return( LoadCollection( loadSpan, query as EntityQuery ) );
		}
		#endregion
		
		#region GetDependencies
		/// <summary>
		/// Retrieves an instance of type <see cref="BuiltServiceCatalogEntryCollection"/> with dependencies that match the specified load span.
		/// </summary>
		/// <param name="builtServiceCatalogEntry">The instance for which to return dependencies.</param>
		/// <param name="loadSpan">Specifies a load span defining the entity members to include.</param>
		/// <returns>An instance of type <see cref="BuiltServiceCatalogEntryCollection"/> with members that match the specified load span.</returns>
		internal BuiltServiceCatalogEntryCollection GetDependencies(BuiltServiceCatalogEntry builtServiceCatalogEntry, BuiltServiceCatalogEntryLoadSpan loadSpan)
		{
			ValidateEntity( builtServiceCatalogEntry, "builtServiceCatalogEntry" );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			// Matches entries whose ID appears as ID_DEPENDEE on a link row whose ID_DEPENDENT is
			// this entry, giving the entries this one depends on. Example: a link with dependent 5
			// and dependee 3 makes entry 3 a result for entry 5.
			StringBuilder customCondition = new StringBuilder();
			
			customCondition.Append( "ID" );
			customCondition.Append( " IN (SELECT " );
			customCondition.Append( DataDefinitions.DependeeIdentifier );
			customCondition.Append( " FROM " );
			customCondition.Append( DataDefinitions.DependenciesTable );
			customCondition.Append( " WHERE " );
			customCondition.Append( DataDefinitions.DependentIdentifier );
			customCondition.Append( " = @dependentIdentifier)" );

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = customCondition.ToString();
			
			try
			{
				// The parameter is registered on the shared DataAccessService before
				// LoadCollection runs. Its name must match the placeholder written into the
				// condition above.
				DataAccessService.AddParameter( "@dependentIdentifier", BuiltServiceCatalogEntryProvider.DataDefinitions.DependentIdentifierColumn, builtServiceCatalogEntry.Identifier );
	
				return( LoadCollection( loadSpan, query ) );
			}
			finally
			{
				// Cleared in finally so this parameter never carries over into the next command,
				// even when loading throws.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		
		#region GetDependents
		/// <summary>
		/// Retrieves an instance of type <see cref="BuiltServiceCatalogEntryCollection"/> with dependents that match the specified load span.
		/// </summary>
		/// <param name="builtServiceCatalogEntry">The instance for which to return dependents.</param>
		/// <param name="loadSpan">Specifies a load span defining the entity members to include.</param>
		/// <returns>An instance of type <see cref="BuiltServiceCatalogEntryCollection"/> with members that match the specified load span.</returns>
		internal BuiltServiceCatalogEntryCollection GetDependents(BuiltServiceCatalogEntry builtServiceCatalogEntry, BuiltServiceCatalogEntryLoadSpan loadSpan)
		{
			ValidateEntity( builtServiceCatalogEntry, "builtServiceCatalogEntry" );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			// This is the reverse of GetDependencies. It selects ID_DEPENDENT from rows whose
			// ID_DEPENDEE is this entry. With the link (dependent 5, dependee 3), entry 5 is a
			// result for entry 3.
			StringBuilder customCondition = new StringBuilder();
			
			customCondition.Append( "ID" );
			customCondition.Append( " IN (SELECT " );
			customCondition.Append( DataDefinitions.DependentIdentifier );
			customCondition.Append( " FROM " );
			customCondition.Append( DataDefinitions.DependenciesTable );
			customCondition.Append( " WHERE " );
			customCondition.Append( DataDefinitions.DependeeIdentifier );
			customCondition.Append( " = @dependeeIdentifier)" );

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = customCondition.ToString();
			
			try
			{
				// The name must match the @dependeeIdentifier placeholder in the condition above.
				// The parameter uses the dependee column because the lookup filters on
				// ID_DEPENDEE.
				DataAccessService.AddParameter( "@dependeeIdentifier", BuiltServiceCatalogEntryProvider.DataDefinitions.DependeeIdentifierColumn, builtServiceCatalogEntry.Identifier );
	
				return( LoadCollection( loadSpan, query ) );
			}
			finally
			{
				// Cleared in finally so this parameter never carries over into the next command,
				// even when loading throws.
				DataAccessService.ClearParameters();
			}
		}		
		#endregion
		
		#endregion

		#region DataDefinitions
		/// <summary>
		/// Defines the data definitions used by the collection provider.
		/// </summary>
		private class DataDefinitions : BuiltServiceCatalogEntryProvider.DataDefinitions
		{
		} // End of DataDefinitions Class
		#endregion
	} // End of Class
} // End of Namespace
