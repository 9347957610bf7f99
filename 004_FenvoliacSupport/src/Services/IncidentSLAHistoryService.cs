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
	/// Provides methods that allow clients to query, insert and update <see cref="IncidentSLAHistory"/> entities.
	/// </summary>
	public class IncidentSLAHistoryService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// All members are static; the private constructor keeps the class from being instantiated.
		/// </summary>
		private IncidentSLAHistoryService()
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
		public static IncidentSLAHistory Get( int identifier, IncidentSLAHistoryLoadSpan loadSpan )
		{
			// Both arguments are checked before a provider is opened, so bad input never reaches
			// the database.
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			IncidentSLAHistory incidentSLAHistory = null;

			using ( IncidentSLAHistoryProvider provider = new IncidentSLAHistoryProvider() )
			{
				// An unknown identifier yields a new instance rather than null. The code below
				// dereferences the result without a null check and relies on that.
				incidentSLAHistory = provider.Get( identifier, loadSpan );
			}

			// The owner is filled only when its span was loaded, it refers to a stored
			// representative, and its properties were requested. A new owner has no stored row to
			// fill, so it is skipped.
			if ( incidentSLAHistory.LoadSpan.Owner.State == LoadSpanState.Loaded &&
					 !incidentSLAHistory.Owner.IsNew &&
					 incidentSLAHistory.LoadSpan.Owner.LoadProperties )
			{
				SupportRepresentativeService.Fill( incidentSLAHistory.Owner );
			}

			return incidentSLAHistory;
		}

		#endregion // Public Methods

		#region Internal Methods

		/// <summary>
		/// Fills the IncidentSLAHistory with the specified load span
		/// </summary>
		/// <param name="incidentSLAHistory">The entity to fill.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="incidentSLAHistory"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="incidentSLAHistory"/> is new.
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
		internal static void Fill( IncidentSLAHistory incidentSLAHistory )
		{
			// The two-argument validation rejects null and new entities, so only stored rows are
			// filled.
			ValidateEntity( incidentSLAHistory, "incidentSLAHistory" );

			// When the load span does not ask for properties, Fill returns without opening a
			// provider.
			if ( incidentSLAHistory.LoadSpan.LoadProperties )
			{
				using ( IncidentSLAHistoryProvider provider = new IncidentSLAHistoryProvider() )
				{
					provider.Fill( incidentSLAHistory );
				}
			}
		}

		#endregion // Internal Methods

		#region Save Methods

		/// <summary>
		/// Saves the IncidentSLAHistory.
		/// </summary>
		/// <remarks>
		/// If the value of the <see cref="Entity.IsNew"/> property is <b>true</b> the incidentSLAHistory will 
		/// be inserted, otherwise the incidentSLAHistory will be updated if it is dirty.
		/// <para>
		/// All dirty IncidentSLAHistory's load span properties are saved with the entity except as otherwise noted.
		/// </para>
		/// </remarks>
		/// <param name="incidentSLAHistory">The entity to save.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="incidentSLAHistory"/> is null. -or-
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
		public static void Save( IncidentSLAHistory incidentSLAHistory )
		{
			// Passing false lets a new entity through, since new entities are inserted below. Null
			// is still rejected.
			ValidateEntity( incidentSLAHistory, "incidentSLAHistory", false );

			// An unchanged entity returns before any validation or database work, so a clean
			// entity is never checked or written.
			if ( incidentSLAHistory.LoadSpan.IsDirty == false )
			{
				return;
			}

			//
			// Check for invalid values.
			//
			if ( incidentSLAHistory.IsNew && incidentSLAHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "incidentSLAHistory.CreatedDate" );
			}

			// DateTime.MinValue is also the value of an unassigned DateTime, so both extremes are
			// refused.
			if ( incidentSLAHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty )
			{
				if ( incidentSLAHistory.CreatedDate == DateTime.MinValue ||
					 incidentSLAHistory.CreatedDate == DateTime.MaxValue )
				{
					throw new ArgumentOutOfRangeException( "incidentSLAHistory.CreatedDate", incidentSLAHistory.CreatedDate, "The value is not valid." );
				}
			}
			if ( incidentSLAHistory.IsNew && incidentSLAHistory.LoadSpan.Entry.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "incidentSLAHistory.Entry" );
			}

			if ( incidentSLAHistory.LoadSpan.Entry.State == LoadSpanState.Dirty )
			{
				if ( incidentSLAHistory.Entry == null )
				{
					throw new ArgumentNullException( "incidentSLAHistory.Entry", "The parameter cannot be null." );
				}
				// Null and empty are reported with different exception types. A whitespace-only
				// string passes.
				if ( incidentSLAHistory.Entry == string.Empty )
				{
					throw new ArgumentOutOfRangeException( "incidentSLAHistory.Entry", incidentSLAHistory.Entry, "The value is not valid." );
				}
			}
			if ( incidentSLAHistory.IsNew && incidentSLAHistory.LoadSpan.IncidentNumber.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "incidentSLAHistory.IncidentNumber" );
			}

			if ( incidentSLAHistory.LoadSpan.IncidentNumber.State == LoadSpanState.Dirty )
			{
				if ( incidentSLAHistory.IncidentNumber == null )
				{
					throw new ArgumentNullException( "incidentSLAHistory.IncidentNumber", "The parameter cannot be null." );
				}
				if ( incidentSLAHistory.IncidentNumber == string.Empty )
				{
					throw new ArgumentOutOfRangeException( "incidentSLAHistory.IncidentNumber", incidentSLAHistory.IncidentNumber, "The value is not valid." );
				}
			}

			//
			// Save the entity.
			//
			using ( IncidentSLAHistoryProvider provider = new IncidentSLAHistoryProvider() )
			{
				// IsNew alone decides between insert and update. The using block disposes the
				// provider either way.
				if ( incidentSLAHistory.IsNew )
				{
					provider.Insert( incidentSLAHistory );
				}
				else
				{
					provider.Update( incidentSLAHistory );
				}
			}

			// Reached only when the insert or update returned without throwing, so a failed save
			// leaves the load span states as they were.
			UpdateDirtyLoadSpanStatuses( incidentSLAHistory.LoadSpan );
		}


		#endregion // Save Methods

		#region Delete Methods

		/// <summary>
		/// Deletes the IncidentSLAHistory.
		/// </summary>
		/// <param name="incidentSLAHistory">The entity to delete.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="incidentSLAHistory"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="incidentSLAHistory"/> is new.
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
		public static void Delete( IncidentSLAHistory incidentSLAHistory )
		{
			// Null and new entities are rejected, since a new entity has no stored row to delete.
			ValidateEntity( incidentSLAHistory, "incidentSLAHistory" );

			using ( IncidentSLAHistoryProvider provider = new IncidentSLAHistoryProvider() )
			{
				provider.Delete( incidentSLAHistory );
			}
		}

		#endregion // Delete Methods
	}
}
