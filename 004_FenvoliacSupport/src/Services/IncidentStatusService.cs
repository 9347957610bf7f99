namespace Fenvolia.cSupport.Services
{
	#region Using Directives

	using System;

	using Fenvolia;
	using Fenvolia.Collections;
	using Fenvolia.Exceptions;
	using Fenvolia.cSupport.Providers;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services.Exceptions;

	#endregion // Using Directives

	/// <summary>
	/// Provides methods that allow clients to query, insert and update <see cref="IncidentStatus"/> entities.
	/// </summary>
	public class IncidentStatusService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// All members are static; the private constructor keeps the class from being instantiated.
		/// </summary>
		private IncidentStatusService() : base()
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
		public static IncidentStatus Get( int identifier, IncidentStatusLoadSpan loadSpan )
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			IncidentStatus incidentStatus = null;

			using ( IncidentStatusProvider provider = new IncidentStatusProvider() )
			{
				incidentStatus = provider.Get( identifier, loadSpan );
			}

			// No related entities are filled here. The entity comes back as the provider built it.
			return incidentStatus;
		}

		#endregion // Public Methods

		#region Internal Methods

		/// <summary>
		/// Fills the IncidentStatus with the specified load span
		/// </summary>
		/// <param name="incidentStatus">The entity to fill.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="incidentStatus"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="incidentStatus"/> is new.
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
		internal static void Fill( IncidentStatus incidentStatus )
		{
			ValidateEntity( incidentStatus, "incidentStatus" );

			if ( incidentStatus.LoadSpan.LoadProperties )
			{
				using ( IncidentStatusProvider provider = new IncidentStatusProvider() )
				{
					provider.Fill( incidentStatus );
				}
			}
		}

		#endregion // Internal Methods

		#region Save Methods

		/// <summary>
		/// Saves the IncidentStatus.
		/// </summary>
		/// <remarks>
		/// If the value of the <see cref="Entity.IsNew"/> property is <b>true</b> the incidentStatus will 
		/// be inserted, otherwise the incidentStatus will be updated if it is dirty.
		/// <para>
		/// All dirty IncidentStatus's load span properties are saved with the entity except as otherwise noted.
		/// </para>
		/// </remarks>
		/// <param name="incidentStatus">The entity to save.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="incidentStatus"/> is null. -or-
		/// The value of a required property is null.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// A property supplied contains an invalid value.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// The value of a required property has not been specified.
		/// </exception>
		/// <exception cref="Fenvolia.UniqueConstraintException">
		/// <paramref name="incidentStatus"/> violates a unique constraint defined in the persistent store.
		/// An attempty to insert <paramref name="incidentStatus"/> or update <paramref name="incidentStatus"/>'s primary key to a duplicate (already existing) value.
		/// More information is available in the InnerException property.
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
		public static void Save( IncidentStatus incidentStatus )
		{
			ValidateEntity( incidentStatus, "incidentStatus", false );

			if ( incidentStatus.LoadSpan.IsDirty == false )
			{
				return;
			}

			// A duplicate check runs for every new status and for any change to Label or Type, the
			// two fields a clash is reported by. A change to Position alone skips it.
			bool checkForDuplicate = incidentStatus.IsNew;
			IncidentStatus duplicateIncidentStatus = null;

			//
			// Check for invalid values.
			//
			if ( incidentStatus.IsNew && incidentStatus.LoadSpan.Label.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "incidentStatus.Label" );
			}

			if ( incidentStatus.LoadSpan.Label.State == LoadSpanState.Dirty )
			{
				if ( incidentStatus.Label == null )
				{
					throw new ArgumentNullException( "incidentStatus.Label", "The parameter cannot be null." );
				}
				if ( incidentStatus.Label == string.Empty )
				{
					throw new ArgumentOutOfRangeException( "incidentStatus.Label", incidentStatus.Label, "The value is not valid." );
				}
			}
			if ( incidentStatus.LoadSpan.Label.State == LoadSpanState.Dirty )
			{
				checkForDuplicate = true;
			}
			if ( incidentStatus.IsNew && incidentStatus.LoadSpan.Position.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "incidentStatus.Position" );
			}

			if ( incidentStatus.LoadSpan.Position.State == LoadSpanState.Dirty )
			{
				// Position must be at least 1. Zero and negative values are refused.
				if ( incidentStatus.Position <= 0 )
				{
					throw new ArgumentOutOfRangeException( "incidentStatus.Position", incidentStatus.Position, "The value is not valid." );
				}
			}
			if ( incidentStatus.IsNew && incidentStatus.LoadSpan.Type.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "Type" );
			}

			if ( incidentStatus.LoadSpan.Type.State == LoadSpanState.Dirty )
			{
				// Only a Type of 0 is refused here; any other value is accepted.
				if ( incidentStatus.Type == 0 )
				{
					throw new ArgumentOutOfRangeException( "incidentStatus.Type", incidentStatus.Type, "The value is not valid." );
				}
			}
			if ( incidentStatus.LoadSpan.Type.State == LoadSpanState.Dirty )
			{
				checkForDuplicate = true;
			}
			//
			// Check for duplicates and save the entity.
			//
			using ( IncidentStatusProvider provider = new IncidentStatusProvider() )
			{
				if ( checkForDuplicate )
				{
					// Label and Type are flagged for loading before the duplicate lookup.
					incidentStatus.LoadSpan.Label.Load = true;
					incidentStatus.LoadSpan.Type.Load = true;
					// The span for the returned duplicate loads PendingDeletion, which the revival
					// test below reads.
					IncidentStatusLoadSpan loadSpan = new IncidentStatusLoadSpan( false );
					loadSpan.PendingDeletion.Load = true;
					duplicateIncidentStatus = provider.GetDuplicateEntity( incidentStatus, loadSpan );
				}

				if ( duplicateIncidentStatus != null )
				{
					// A new status that matches a soft-deleted one of the same type revives that
					// row instead of inserting. It takes the old identifier, clears
					// PendingDeletion and is saved as an update, so re-adding a deleted status
					// keeps its identifier.
					if ( duplicateIncidentStatus.PendingDeletion && incidentStatus.IsNew && duplicateIncidentStatus.Type == incidentStatus.Type )
					{
						incidentStatus.SetIdentifier( duplicateIncidentStatus.Identifier );
						incidentStatus.PendingDeletion = false;
						// LabelOnEud is marked dirty so it is written along with the revived row.
						incidentStatus.LoadSpan.LabelOnEud.SetState( LoadSpanState.Dirty );
						provider.Update( incidentStatus );
					}
					else
					{
						// Any other match is refused with the Label and Type that clashed. This
						// covers a live status, a change to an existing status, or a match of a
						// different type.
						DuplicateEntryException duplicateException = new DuplicateEntryException( "Duplicate entry found." );
						duplicateException.Parameters.Add( "Label", incidentStatus.Label.ToString() );
						duplicateException.Parameters.Add( "Type", incidentStatus.Type.ToString() );
						throw duplicateException;
					}
				}
				else if ( incidentStatus.IsNew )
				{
					// Inserting a new Reopened status is always refused. A Reopened status can
					// only come back through the revival branch above.
					if (incidentStatus.Type == IncidentStatusTypes.Reopened) {
						throw new FenvoliaConstraintException("Only one IncidentStatus of type reopened should exist.");
					}
					provider.Insert( incidentStatus );
				}
				else
				{
					provider.Update( incidentStatus );
				}
			}

			// Reached only after a successful write. A thrown exception leaves the load span
			// states unchanged.
			UpdateDirtyLoadSpanStatuses( incidentStatus.LoadSpan );
		}


		#endregion // Save Methods

		#region Delete Methods

		/// <summary>
		/// Deletes the IncidentStatus.
		/// </summary>
		/// <param name="incidentStatus">The entity to delete.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="incidentStatus"/> is null.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="incidentStatus"/> is new.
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
		public static void Delete( IncidentStatus incidentStatus )
		{
			ValidateEntity( incidentStatus, "incidentStatus" );
			incidentStatus.LoadSpan.PendingDeletion.Load = true;
			// An already soft-deleted status skips the count. Otherwise the status must not be the
			// last of its type: with one status of that type left, the count is 1 and the delete
			// is refused.
			if ( (incidentStatus.PendingDeletion == false) &&
						IncidentStatusCollectionService.Get(new IncidentStatusLoadSpan(false), incidentStatus.Type).Count <= 1)
			{
				throw new LastStatusTypeException("Cannot delete the last status of an Incident Status Type");
			}

			// The provider is not wrapped in using because the catch block still needs it for the
			// soft-delete update. The finally block disposes it.
			IncidentStatusProvider provider = new IncidentStatusProvider();

			// A hard delete is tried first, and a FenvoliaConstraintException turns it into a soft
			// delete. Any other exception propagates after the provider is disposed.
			try 
			{
				provider.Delete(incidentStatus);
			} 
			catch (FenvoliaConstraintException) 
			{
				// A status already pending deletion is left as it is, and the constraint exception
				// is swallowed.
				if (incidentStatus.PendingDeletion == false) 
				{
					// The caller's load span is swapped for an empty one so the update carries
					// only PendingDeletion. The original span is restored afterwards.
					IncidentStatusLoadSpan loadSpan = incidentStatus.LoadSpan;
					incidentStatus.SetLoadSpan(new IncidentStatusLoadSpan(false));
					incidentStatus.PendingDeletion = true;
					provider.Update(incidentStatus);
					// PendingDeletion is marked Loaded in the restored span, so the caller's
					// entity reads true without a reload.
					loadSpan.PendingDeletion.Load = true;
					loadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
					incidentStatus.SetLoadSpan(loadSpan);
				}
			}
			finally
			{
				if ( provider != null )
				{
					provider.Dispose();
				}
			}
		}

		#endregion // Delete Methods
	}
}
