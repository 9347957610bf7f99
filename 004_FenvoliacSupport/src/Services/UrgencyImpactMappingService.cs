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
	/// Provides services methods for the UrgencyImpactMapping entity.
	/// </summary>
	public class UrgencyImpactMappingService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Instantiates a new instance of the UrgencyImpactMappingService class.
		/// </summary>
		private UrgencyImpactMappingService()
		{
		}

		#endregion

		#region Service Methods

		/// <summary>
		/// Retrieves a UrgencyImpactMapping entity.
		/// </summary>
		/// <param name="identifier">The id to filter on.</param>
		/// <param name="loadSpan">Load span for the UrgencyImpactMapping entity.</param>
		/// <returns>Returns a UrgencyImpactMapping matching the specified identifier.</returns>
		public static UrgencyImpactMapping Get( int identifier, UrgencyImpactMappingLoadSpan loadSpan ) 
		{
			// The identifier and load span are checked before any provider is opened.
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			UrgencyImpactMapping urgencyImpactMapping = null;

			using( UrgencyImpactMappingProvider provider = new UrgencyImpactMappingProvider() )
			{
				// The provider is disposed here, before the associations are filled; each Fill
				// call below opens its own provider.
				urgencyImpactMapping = provider.Get( identifier, loadSpan );
			}

			#region Associated Urgency Load Span Logic

			// Urgency is filled only when all three hold: the provider loaded it, it is not a new
			// placeholder, and its own span asks for properties. Otherwise it stays as the
			// provider returned it.
			if( urgencyImpactMapping.LoadSpan.Urgency.State == LoadSpanState.Loaded &&
				!urgencyImpactMapping.Urgency.IsNew &&
				urgencyImpactMapping.LoadSpan.Urgency.LoadProperties )
			{
				UrgencyService.Fill( urgencyImpactMapping.Urgency );
			}

			#endregion

			#region Associated Impact Load Span Logic

			if( urgencyImpactMapping.LoadSpan.Impact.State == LoadSpanState.Loaded &&
				!urgencyImpactMapping.Impact.IsNew &&
				urgencyImpactMapping.LoadSpan.Impact.LoadProperties )
			{
				// Impact follows the same three conditions as Urgency.
				ImpactService.Fill( urgencyImpactMapping.Impact );
			}

			#endregion

			return urgencyImpactMapping;
		}

		/// <summary>
		/// Populates associations of the UrgencyImpactMapping entity with data.
		/// </summary>
		/// <param name="urgencyImpactMapping">Entity to be populated.</param>
		internal static void Fill( UrgencyImpactMapping urgencyImpactMapping )
		{
			ValidateEntity( urgencyImpactMapping, "urgencyImpactMapping" );

			// When the span does not ask for properties, no provider is opened and the entity is
			// left unchanged.
			if( urgencyImpactMapping.LoadSpan.LoadProperties )
			{
				using( UrgencyImpactMappingProvider provider = new UrgencyImpactMappingProvider() )
				{
					provider.Fill( urgencyImpactMapping );
				}
			}
		}

		/// <summary>
		/// Saves the entity.
		/// </summary>
		/// <param name="urgencyImpactMapping">Entity instance for which to save.</param>
		public static void Save( UrgencyImpactMapping urgencyImpactMapping )
		{
			ValidateEntity( urgencyImpactMapping, "urgencyImpactMapping", false );

			// When nothing is dirty, Save returns without a database call and without changing
			// load-span states.
			if( !urgencyImpactMapping.LoadSpan.IsDirty )
				return;

			#region Business Rule Validations

			// verify starts true for new entities. An existing mapping is checked again only when
			// Urgency or Impact changed; a change to Priority alone skips the duplicate search.
			bool verify = urgencyImpactMapping.IsNew;
			UrgencyImpactMapping duplicateEntity = null;

			// A new mapping must have Priority, Urgency and Impact assigned. The first one missing
			// throws an ArgumentException naming that field, before any provider is opened.
			if( urgencyImpactMapping.IsNew && urgencyImpactMapping.LoadSpan.Priority.State != LoadSpanState.Dirty )
				throw new ArgumentException( "The field is required and must be assigned a value.", "Priority" );

			if( urgencyImpactMapping.IsNew && urgencyImpactMapping.LoadSpan.Urgency.State != LoadSpanState.Dirty )
				throw new ArgumentException( "The field is required and must be assigned a value.", "Urgency" );

			if( urgencyImpactMapping.LoadSpan.Urgency.State == LoadSpanState.Dirty )
				verify = true;

			if( urgencyImpactMapping.IsNew && urgencyImpactMapping.LoadSpan.Impact.State != LoadSpanState.Dirty )
				throw new ArgumentException( "The field is required and must be assigned a value.", "Impact" );

			if( urgencyImpactMapping.LoadSpan.Impact.State == LoadSpanState.Dirty )
				verify = true;

			#endregion

			using( UrgencyImpactMappingProvider provider = new UrgencyImpactMappingProvider() )
			{
				if( verify )
				{
					// Load associated fields
					urgencyImpactMapping.LoadSpan.Urgency.Load = true;
					// Both associations are marked for loading on the entity's own span before the
					// duplicate search runs.
					urgencyImpactMapping.LoadSpan.Impact.Load = true;

					// Find existing entities in our cache
					UrgencyImpactMappingLoadSpan loadSpan = new UrgencyImpactMappingLoadSpan( false );
					// A separate, empty span loads only the Impact and Urgency names, so a
					// duplicate that is found carries the text used in the exception parameters.
					loadSpan.Impact.Name.Load = true;
					loadSpan.Urgency.Name.Load = true;

					// Check for any duplicate entities
					duplicateEntity = provider.GetDuplicateEntity( urgencyImpactMapping, loadSpan );
				}

				// When a duplicate exists, a DuplicateEntryException listing its urgency and
				// impact is thrown, and nothing is inserted or updated.
				if( duplicateEntity != null )
				{
					DuplicateEntryException ex = new DuplicateEntryException( "Duplicate entry found." );
					ex.Parameters.Add( "Urgency", duplicateEntity.Urgency.ToString() );
					ex.Parameters.Add( "Impact", duplicateEntity.Impact.ToString() );
					throw ex;
				}
				else if( urgencyImpactMapping.IsNew )
				{
					provider.Insert( urgencyImpactMapping );
				}
				else
				{
					provider.Update( urgencyImpactMapping );
				}
			}

			// Runs only after a successful insert or update; a throw above leaves the dirty states
			// as they were.
			UpdateDirtyLoadSpanStatuses( urgencyImpactMapping.LoadSpan );
		}

		/// <summary>
		/// Deletes the entity.
		/// </summary>
		/// <param name="urgencyImpactMapping">Entity instance to delete.</param>
		public static void Delete( UrgencyImpactMapping urgencyImpactMapping )
		{
			ValidateEntity( urgencyImpactMapping, "urgencyImpactMapping" );

			// PendingDeletion is marked for loading before the delete is attempted.
			urgencyImpactMapping.LoadSpan.PendingDeletion.Load = true;

			// Not wrapped in using; the finally block disposes the provider on every path,
			// including the fallback update.
			UrgencyImpactMappingProvider provider = new UrgencyImpactMappingProvider(); 
			try 
			{
				provider.Delete( urgencyImpactMapping );
			}
			catch( FenvoliaConstraintException )
			{
				// On a constraint violation the row is flagged instead of removed, but only if it
				// is not flagged already; a mapping already pending deletion swallows the
				// exception and nothing changes.
				if( !urgencyImpactMapping.PendingDeletion ) // reduce recursion
				{
					UrgencyImpactMappingLoadSpan oldLoadSpan = urgencyImpactMapping.LoadSpan;
					// Update runs against a fresh span that starts with nothing loaded, with
					// PendingDeletion set after it. The original span is then put back with
					// PendingDeletion marked Loaded, not Dirty.
					urgencyImpactMapping.SetLoadSpan( new UrgencyImpactMappingLoadSpan( false ) );
					urgencyImpactMapping.PendingDeletion = true;
					provider.Update( urgencyImpactMapping );
					oldLoadSpan.PendingDeletion.Load = true;
					oldLoadSpan.PendingDeletion.SetState( LoadSpanState.Loaded );
					urgencyImpactMapping.SetLoadSpan( oldLoadSpan );
				}
			}
			finally 
			{
				if( provider != null ) 
					provider.Dispose();
			}
		}

		#endregion
	}
}
