namespace Fenvolia.cSupport.Services
{
	#region Using Directives

	using System;

	using Fenvolia;
	using Fenvolia.Collections;
	using Fenvolia.cSupport.Providers;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;

	#endregion // Using Directives

	/// <summary>
	/// Provides methods that allow clients to query, insert and update <see cref="KnowledgeEntryAuditHistory"/> entities.
	/// </summary>
	public class KnowledgeEntryAuditHistoryService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// All members are static; the private constructor keeps the class from being instantiated.
		/// </summary>
		private KnowledgeEntryAuditHistoryService()
		{
		}

		#endregion // Constructors

		#region Public Methods

		/// <summary>
		/// Gets the entity with the specified identifier and values for the entities load span.
		/// </summary>
		/// <param name="identifier">A value that indentifies the entity.</param>
		/// <param name="loadSpan">The entities load span value.</param>
		/// <returns>A valid entity with the specified identifier and values.</returns>
		/// <remarks>If an entity corresponding to the specified identifier cannot be found then
		/// a new instance will be returned in its place.</remarks>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// The value of <paramref name="identifier"/> is less than or equal to zero.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="loadSpan"/> is null.
		/// </exception>
		/// <exception cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanStateException">
		/// <paramref name="loadSpan"/> has a <see cref="Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.None"/> state.
		/// </exception>
		/// <exception cref="Fenvolia.DatabaseConnectivityException">
		/// The attempt to interact with the database failed. More information is available in the InnerException property.
		/// </exception>		
		/// <exception cref="Fenvolia.DatabaseTimeOutException">
		/// The attempt to interact with the database timed out. More information is available in the InnerException property.
		/// </exception>				
		/// <exception cref="Fenvolia.DatabaseCommandException">
		/// An error occurred while trying to interact with the database. More information is available in the InnerException property.
		/// </exception>
		public static KnowledgeEntryAuditHistory Get( int identifier, KnowledgeEntryAuditHistoryLoadSpan loadSpan )
		{
			// Both arguments are checked before a provider is opened, so bad input never reaches
			// the database.
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			KnowledgeEntryAuditHistory knowledgeEntryAuditHistory = null;

			using ( KnowledgeEntryAuditHistoryProvider provider = new KnowledgeEntryAuditHistoryProvider() )
			{
				// An unknown identifier yields a new instance rather than null. The checks below
				// dereference the result and rely on that.
				knowledgeEntryAuditHistory = provider.Get( identifier, loadSpan );
			}

			// Owner and KnowledgeEntry are each filled only when their span was loaded, they refer
			// to a stored row, and their properties were requested.
			if ( knowledgeEntryAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded &&
					 !knowledgeEntryAuditHistory.Owner.IsNew &&
					 knowledgeEntryAuditHistory.LoadSpan.Owner.LoadProperties )
			{
				SupportRepresentativeService.Fill( knowledgeEntryAuditHistory.Owner );
			}

			if ( knowledgeEntryAuditHistory.LoadSpan.KnowledgeEntry.State == LoadSpanState.Loaded &&
					 !knowledgeEntryAuditHistory.KnowledgeEntry.IsNew &&
					 knowledgeEntryAuditHistory.LoadSpan.KnowledgeEntry.LoadProperties )
			{
				KnowledgeEntryService.Fill( knowledgeEntryAuditHistory.KnowledgeEntry );
			}

			return knowledgeEntryAuditHistory;
		}

		#endregion // Public Methods

		#region Internal Methods

		/// <summary>
		/// Fills the KnowledgeEntryAuditHistory with the specified load span
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">The entity to fill.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="knowledgeEntryAuditHistory"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="knowledgeEntryAuditHistory"/> is new.
		/// </exception>
		/// <exception cref="Fenvolia.DatabaseConnectivityException">
		/// The attempt to interact with the database failed. More information is available in the InnerException property.
		/// </exception>		
		/// <exception cref="Fenvolia.DatabaseTimeOutException">
		/// The attempt to interact with the database timed out. More information is available in the InnerException property.
		/// </exception>				
		/// <exception cref="Fenvolia.DatabaseCommandException">
		/// An error occurred while trying to interact with the database. More information is available in the InnerException property.
		/// </exception>
		internal static void Fill( KnowledgeEntryAuditHistory knowledgeEntryAuditHistory )
		{
			// The two-argument validation rejects null and new entities, so only stored rows are
			// filled.
			ValidateEntity( knowledgeEntryAuditHistory, "knowledgeEntryAuditHistory" );

			// When the load span does not ask for properties, Fill returns without opening a
			// provider.
			if ( knowledgeEntryAuditHistory.LoadSpan.LoadProperties )
			{
				using ( KnowledgeEntryAuditHistoryProvider provider = new KnowledgeEntryAuditHistoryProvider() )
				{
					provider.Fill( knowledgeEntryAuditHistory );
				}
			}
		}

		#endregion // Internal Methods

		#region Save Methods

		/// <summary>
		/// Saves the KnowledgeEntryAuditHistory.
		/// </summary>
		/// <remarks>
		/// If the value of the <see cref="Entity.IsNew"/> property is <b>true</b> the knowledgeEntryAuditHistory will 
		/// be inserted, otherwise the knowledgeEntryAuditHistory will be updated if it is dirty.
		/// <para>
		/// All dirty KnowledgeEntryAuditHistory's load span properties are saved with the entity except as otherwise noted.
		/// </para>
		/// </remarks>
		/// <param name="knowledgeEntryAuditHistory">The entity to save.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="knowledgeEntryAuditHistory"/> is null. -or-
		/// The value of a required property is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// A property supplied contains an invalid value.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// The value of a required property has not been specified.
		/// </exception>
		/// <exception cref="Fenvolia.DatabaseConnectivityException">
		/// The attempt to interact with the database failed. More information is available in the InnerException property.
		/// </exception>		
		/// <exception cref="Fenvolia.DatabaseTimeOutException">
		/// The attempt to interact with the database timed out. More information is available in the InnerException property.
		/// </exception>				
		/// <exception cref="Fenvolia.DatabaseCommandException">
		/// An error occurred while trying to interact with the database. More information is available in the InnerException property.
		/// </exception>
		public static void Save( KnowledgeEntryAuditHistory knowledgeEntryAuditHistory )
		{
			// Passing false lets a new entity through, since new entities are inserted below. Null
			// is still rejected.
			ValidateEntity( knowledgeEntryAuditHistory, "knowledgeEntryAuditHistory", false );

			// An unchanged entity returns before any validation or database work.
			if ( knowledgeEntryAuditHistory.LoadSpan.IsDirty == false )
			{
				return;
			}

			//
			// Check for invalid values.
			//
			if ( knowledgeEntryAuditHistory.IsNew && knowledgeEntryAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "knowledgeEntryAuditHistory.CreatedDate" );
			}

			// DateTime.MinValue is also the value of an unassigned DateTime, so both extremes are
			// refused.
			if ( knowledgeEntryAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty )
			{
				if ( knowledgeEntryAuditHistory.CreatedDate == DateTime.MinValue ||
					 knowledgeEntryAuditHistory.CreatedDate == DateTime.MaxValue )
				{
					throw new ArgumentOutOfRangeException( "knowledgeEntryAuditHistory.CreatedDate", knowledgeEntryAuditHistory.CreatedDate, "The value is not valid." );
				}
			}
			// Like the other required fields, Entry must be assigned when a new record is
			// inserted.
			if ( knowledgeEntryAuditHistory.IsNew && knowledgeEntryAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "knowledgeEntryAuditHistory.Entry" );
			}

			if ( knowledgeEntryAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty )
			{
				if ( knowledgeEntryAuditHistory.Entry == null )
				{
					throw new ArgumentNullException( "knowledgeEntryAuditHistory.Entry", "The parameter cannot be null." );
				}
				// Null and empty are reported with different exception types. A whitespace-only
				// string passes.
				if ( knowledgeEntryAuditHistory.Entry == string.Empty )
				{
					throw new ArgumentOutOfRangeException( "knowledgeEntryAuditHistory.Entry", knowledgeEntryAuditHistory.Entry, "The value is not valid." );
				}
			}
			if ( knowledgeEntryAuditHistory.IsNew && knowledgeEntryAuditHistory.LoadSpan.KnowledgeEntry.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "KnowledgeEntry" );
			}

			if ( knowledgeEntryAuditHistory.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty )
			{
				if ( knowledgeEntryAuditHistory.KnowledgeEntry == null )
				{
					throw new ArgumentNullException( "knowledgeEntryAuditHistory.KnowledgeEntry", "The parameter cannot be null." );
				}
				// An audit record may only point at a knowledge entry that has already been saved.
				// A new one is refused as out of range.
				if ( knowledgeEntryAuditHistory.KnowledgeEntry.IsNew )
				{
					throw new ArgumentOutOfRangeException( "knowledgeEntryAuditHistory.KnowledgeEntry", knowledgeEntryAuditHistory.KnowledgeEntry, "The value is not valid." );
				}
			}
			//
			// Save the entity.
			//
			using ( KnowledgeEntryAuditHistoryProvider provider = new KnowledgeEntryAuditHistoryProvider() )
			{
				if ( knowledgeEntryAuditHistory.IsNew )
				{
					provider.Insert( knowledgeEntryAuditHistory );
				}
				else
				{
					provider.Update( knowledgeEntryAuditHistory );
				}
			}

			// Reached only when the insert or update returned without throwing, so a failed save
			// leaves the load span states as they were.
			UpdateDirtyLoadSpanStatuses( knowledgeEntryAuditHistory.LoadSpan );
		}

		#endregion // Save Methods

		#region Delete Methods

		/// <summary>
		/// Deletes the KnowledgeEntryAuditHistory.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">The entity to delete.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="knowledgeEntryAuditHistory"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="knowledgeEntryAuditHistory"/> is new.
		/// </exception>
		/// <exception cref="Fenvolia.DatabaseConnectivityException">
		/// The attempt to interact with the database failed. More information is available in the InnerException property.
		/// </exception>		
		/// <exception cref="Fenvolia.DatabaseTimeOutException">
		/// The attempt to interact with the database timed out. More information is available in the InnerException property.
		/// </exception>				
		/// <exception cref="Fenvolia.DatabaseCommandException">
		/// An error occurred while trying to interact with the database. More information is available in the InnerException property.
		/// </exception>
		public static void Delete( KnowledgeEntryAuditHistory knowledgeEntryAuditHistory )
		{
			// Null and new entities are rejected, since a new entity has no stored row to delete.
			ValidateEntity( knowledgeEntryAuditHistory, "knowledgeEntryAuditHistory" );

			using ( KnowledgeEntryAuditHistoryProvider provider = new KnowledgeEntryAuditHistoryProvider() )
			{
				provider.Delete( knowledgeEntryAuditHistory );
			}
		}

		#endregion // Delete Methods
	}
}
