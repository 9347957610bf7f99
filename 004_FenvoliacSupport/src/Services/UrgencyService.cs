//-----------------------------------------------------------------
// GENERATED SERVICE CLASS
//-----------------------------------------------------------------
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services methods for the Urgency entity.
	/// </summary>
	public class UrgencyService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Instantiates a new instance of the UrgencyService class.
		/// </summary>
		private UrgencyService()
		{
		}

		#endregion

		#region Service Methods

		/// <summary>
		/// Retrieves a Urgency entity.
		/// </summary>
		/// <param name="identifier">The id to filter on.</param>
		/// <param name="loadSpan">Load span for the Urgency entity.</param>
		/// <returns>Returns a Urgency matching the specified identifier.</returns>
		public static Urgency Get( int identifier, UrgencyLoadSpan loadSpan ) 
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			Urgency urgency = null;

			using( UrgencyProvider provider = new UrgencyProvider() )
			{
				urgency = provider.Get( identifier, loadSpan );
			}

			#region Associated Mappings Load Span Logic

			// The owner passed to the collection query is a new Urgency carrying only the
			// identifier. The query therefore keys on that identifier alone.
			if( urgency.LoadSpan.Mappings.Load )
			{
				urgency.SetLoadingStatus( true );
				urgency.Mappings = UrgencyImpactMappingCollectionService.Get( urgency.LoadSpan.Mappings, new Urgency( urgency.Identifier ) );
				urgency.SetLoadingStatus( false );
			}

			#endregion

			return urgency;
		}

		/// <summary>
		/// Populates associations of the Urgency entity with data.
		/// </summary>
		/// <param name="urgency">Entity to be populated.</param>
		internal static void Fill( Urgency urgency )
		{
			ValidateEntity( urgency, "urgency" );

			if( urgency.LoadSpan.LoadProperties )
			{
				using( UrgencyProvider provider = new UrgencyProvider() )
				{
					provider.Fill( urgency );
				}

				#region Load Associated Collection Properties
			
				// Unlike Get, Fill does not reload Mappings marked Dirty, so unsaved changes to
				// the collection are kept.
				if( urgency.LoadSpan.Mappings.Load && urgency.LoadSpan.Mappings.State != LoadSpanState.Dirty )
				{
					urgency.SetLoadingStatus( true );
					urgency.Mappings = UrgencyImpactMappingCollectionService.Get( urgency.LoadSpan.Mappings, new Urgency( urgency.Identifier ) );
					urgency.SetLoadingStatus( false );
				}

				#endregion
			}
		}

		/// <summary>
		/// Saves the entity.
		/// </summary>
		/// <param name="urgency">Entity instance for which to save.</param>
		public static void Save( Urgency urgency )
		{
			ValidateEntity( urgency, "urgency", false );

			if( !urgency.LoadSpan.IsDirty )
				return;

			#region Business Rule Validations

			// Name duplicates are checked for every new urgency and whenever Name changed.
			// Position is required on insert but never triggers the check.
			bool verify = urgency.IsNew;
			Urgency duplicateEntity = null;

			if( urgency.IsNew && urgency.LoadSpan.Name.State != LoadSpanState.Dirty )
				throw new ArgumentException( "The field is required and must be assigned a value.", "urgency.Name" );

			if( urgency.LoadSpan.Name.State == LoadSpanState.Dirty )
				verify = true;

			if( urgency.IsNew && urgency.LoadSpan.Position.State != LoadSpanState.Dirty )
				throw new ArgumentException( "The field is required and must be assigned a value.", "urgency.Position" );

			#endregion

			using( UrgencyProvider provider = new UrgencyProvider() )
			{
				if( verify )
				{
					// Find existing entities in our cache
					urgency.LoadSpan.Name.Load = true;
					// The lookup uses an empty span, so the exception below reports the Name of
					// the urgency being saved, not of the duplicate.
					UrgencyLoadSpan loadSpan = new UrgencyLoadSpan( false );

					// Check for any duplicate entities
					duplicateEntity = provider.GetDuplicateEntity( urgency, loadSpan );
				}

				if( duplicateEntity != null )
				{
					DuplicateEntryException ex = new DuplicateEntryException( "Duplicate entry found." );
					ex.Parameters.Add( "Name", urgency.Name.ToString() );
					throw ex;
				}
				else if( urgency.IsNew )
				{
					provider.Insert( urgency );
				}
				else
				{
					provider.Update( urgency );
				}
			}

			#region Save Associated Collection Property

			// Mappings are handled only after the urgency row itself has been inserted or updated.
			if( urgency.LoadSpan.Mappings.State == LoadSpanState.Dirty )
			{
				SaveMappings( urgency );
			}

			#endregion

			UpdateDirtyLoadSpanStatuses( urgency.LoadSpan );
		}

		#region Save Associated Entity or Collection Methods

		private static void SaveMappings( Urgency urgency )
		{
		}

		#endregion

		/// <summary>
		/// Deletes the entity.
		/// </summary>
		/// <param name="urgency">Entity instance to delete.</param>
		public static void Delete( Urgency urgency )
		{
			ValidateEntity( urgency, "urgency" );

			// The catch sits inside the using block, so the provider is still open for the Update.
			using( UrgencyProvider provider = new UrgencyProvider() )
			{
				try 
				{
					provider.Delete( urgency );
				}
				catch( FenvoliaConstraintException )
				{
					// Here the PendingDeletion load flag is set only after the delete fails.
					urgency.LoadSpan.PendingDeletion.Load = true;
					if( !urgency.PendingDeletion ) // reduce recursion
					{
						UrgencyLoadSpan oldLoadSpan = urgency.LoadSpan;
						urgency.SetLoadSpan( new UrgencyLoadSpan( false ) );
						urgency.PendingDeletion = true;
						provider.Update( urgency );
						oldLoadSpan.PendingDeletion.Load = true;
						oldLoadSpan.PendingDeletion.SetState( LoadSpanState.Loaded );
						urgency.SetLoadSpan( oldLoadSpan );
					}
				}
			}
		}

		#endregion
	}
}
