/*
 * Reads, fills, saves and deletes PurchaseStatus entities, opening a PurchaseStatusProvider inside
 * a using block for each operation so it is disposed before the method returns. The entity's
 * LoadSpan drives every step. Fill reads only when LoadProperties is set. Save does nothing unless
 * the span is dirty, and it validates fields by their span states. When the provider reports a
 * constraint violation, Delete falls back to flagging the row as pending deletion. Delete also
 * checks PurchaseStatusCollectionService, so the last status of a type is deleted only if it is
 * already pending deletion.
 */
#region Using Directives

using System;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Services.Exceptions;

#endregion

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents PurchaseStatus service operations.
	/// </summary>
	public class PurchaseStatusService : ServiceBase
	{
		#region Class Constructor

		/// <summary>
		/// The constructor is private, so the class is used only through its static methods.
		/// </summary>
		private PurchaseStatusService() {}

		#endregion

		#region Methods
			
		/// <summary>
		/// Gets a PurchaseStatus by its identifier.
		/// </summary>
		/// <param name="identifier">Identifier of the PurchaseStatus to retrieve.</param>
		/// <param name="loadSpan">Load span for the PurchaseStatus.</param>
		/// <returns><see cref="PurchaseStatus"/> PurchaseStatus with the specified identifier. If no PurchaseStatus is found, value will be returned.</returns>
		public static PurchaseStatus Get(Int32 identifier, PurchaseStatusLoadSpan loadSpan)
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			PurchaseStatus purchaseStatus = null;

			using ( PurchaseStatusProvider dataProvider = new PurchaseStatusProvider() )
			{
				// Whatever the provider returns is passed straight back, and no referenced
				// entities are filled here.
				purchaseStatus = dataProvider.Get( identifier, loadSpan );
			}		
			
			return purchaseStatus;
		}

		/// <summary>
		/// Fills a PurchaseStatus.
		/// </summary>
		/// <param name="PurchaseStatus">The PurchaseStatus to fill.</param>
		internal static void Fill( PurchaseStatus PurchaseStatus )
		{
			ValidateEntity( PurchaseStatus, "PurchaseStatus" );

			// When LoadProperties is false, the entity is left unchanged and no provider is
			// opened.
			if ( PurchaseStatus.LoadSpan.LoadProperties )
			{
				using ( PurchaseStatusProvider dataProvider = new PurchaseStatusProvider() )
				{
					dataProvider.Fill( PurchaseStatus );
				}
			}
		}

		/// <summary>
		/// Saves and commits changes on an PurchaseStatus.
		/// </summary>
		/// <param name="PurchaseStatus">The PurchaseStatus to save and commit.</param>
		public static void Save( PurchaseStatus PurchaseStatus )
		{
			ValidateEntity( PurchaseStatus, "PurchaseStatus", false );

			// A span with no dirty fields leaves nothing to write, so neither validation nor the
			// duplicate query runs.
			if ( !PurchaseStatus.LoadSpan.IsDirty )
			{
				return;
			}			

			// Duplicates are searched for every new status and for an existing one whose Label
			// changed. For example, an existing status with only Position dirty skips the query
			// and goes straight to Update.
			Boolean checkForDuplicates = PurchaseStatus.IsNew;
			PurchaseStatus duplicatePurchaseStatus = null;
			
			// A new status must have Label, Position and Type all assigned (Dirty), while an
			// existing one may leave any of them untouched.
			if ( PurchaseStatus.IsNew && PurchaseStatus.LoadSpan.Label.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "PurchaseStatus.Label" );
			}
			if ( PurchaseStatus.LoadSpan.Label.State == LoadSpanState.Dirty )
			{					
				checkForDuplicates	= true;					
			}
			if ( PurchaseStatus.IsNew && PurchaseStatus.LoadSpan.Position.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "PurchaseStatus.Position" );
			}
			
			if ( PurchaseStatus.IsNew && PurchaseStatus.LoadSpan.Type.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "Type" );
			}

			using ( PurchaseStatusProvider dataProvider = new PurchaseStatusProvider() )
			{
				if ( checkForDuplicates )
				{
					// We need to send with it all existing data as dirty spans.
					PurchaseStatus.LoadSpan.Label.Load				= true;
					// Label is flagged for load on the entity's span before the query, while the
					// span for the returned match is built with false.
					PurchaseStatusLoadSpan purchaseStatusLoadSpan	= new PurchaseStatusLoadSpan( false );
					
					duplicatePurchaseStatus = dataProvider.GetDuplicateEntity( PurchaseStatus, purchaseStatusLoadSpan );
				}

				// A match means another status already uses this Label, so the Label is attached
				// to the exception's Parameters and nothing is written.
				if ( duplicatePurchaseStatus != null )
				{
					DuplicateEntryException ex = new DuplicateEntryException( "Duplicate entry found." );
					ex.Parameters.Add( "Label",		PurchaseStatus.Label.ToString() );
					throw ex;
				}
				

				
				if( PurchaseStatus.IsNew )
				{
					dataProvider.Insert( PurchaseStatus );
				}
				else
				{
					dataProvider.Update( PurchaseStatus );
				}
			}

			// This runs only after Insert or Update returns, so any exception above leaves the
			// span's states as they were.
			UpdateDirtyLoadSpanStatuses( PurchaseStatus.LoadSpan );
		}

		/// <summary>
		/// Deletes a PurchaseStatus.
		/// </summary>
		/// <param name="PurchaseStatus">PurchaseStatus to delete.</param>
		public static void Delete( PurchaseStatus PurchaseStatus )
		{
			ValidateEntity( PurchaseStatus, "PurchaseStatus" );
			// PendingDeletion is flagged for load before its value is read in the check below.
			PurchaseStatus.LoadSpan.PendingDeletion.Load = true;

			// This counts the statuses that share this status's Type. With one or fewer, only a
			// status already pending deletion may go on to the provider's Delete.
			if(!PurchaseStatus.PendingDeletion && PurchaseStatusCollectionService.Get(new PurchaseStatusLoadSpan(false), PurchaseStatus.Type).Count <= 1)
			{
				throw new LastStatusTypeException("Cannot delete the last status of an Purchase Status Type");
			}


			using (PurchaseStatusProvider dataProvider = new PurchaseStatusProvider())
			{
				try
				{
					dataProvider.Delete(PurchaseStatus);
				}
				catch(FenvoliaConstraintException)
				{
					// A constraint violation means the row cannot be removed, so the status is
					// flagged PendingDeletion instead, unless it already is.
					PurchaseStatus.LoadSpan.PendingDeletion.Load = true;
					if(!PurchaseStatus.PendingDeletion)
					{
						// The caller's span is held aside and a fresh one built with false is
						// swapped in, so Update works from a span that carries only the
						// PendingDeletion change made after the swap.
						PurchaseStatusLoadSpan loadSpan = PurchaseStatus.LoadSpan;
						PurchaseStatus.SetLoadSpan(new PurchaseStatusLoadSpan(false));
						PurchaseStatus.PendingDeletion = true;
						dataProvider.Update(PurchaseStatus);
						// The original span is put back with PendingDeletion flagged for load and
						// marked Loaded, matching the value just written.
						loadSpan.PendingDeletion.Load = true;
						loadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						PurchaseStatus.SetLoadSpan(loadSpan);
					}
				}
			}
		}


		#endregion
	}
}
