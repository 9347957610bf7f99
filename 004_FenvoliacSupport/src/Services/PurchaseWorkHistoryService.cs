/*
 * Reads, fills, saves and deletes PurchaseWorkHistory entries through a
 * PurchaseWorkHistoryProvider opened per call in a using block. Get fills the Owner representative
 * through SupportRepresentativeService when the returned span marks it Loaded and asks for its
 * properties. Save checks CreatedDate, Entry and PurchaseNumber by their span states: a new entry
 * needs all three, and whichever are dirty must pass their value checks. It then inserts or
 * updates without any duplicate search. Delete passes the entry straight to the provider.
 */
#region Using Directives

using System;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

#endregion

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents PurchaseWorkHistory service operations.
	/// </summary>
	public class PurchaseWorkHistoryService : ServiceBase
	{
		#region Class Constructor

		/// <summary>
		/// The constructor is private, so the class is used only through its static methods.
		/// </summary>
		private PurchaseWorkHistoryService() {}

		#endregion

		#region Methods
			
		/// <summary>
		/// Gets a PurchaseWorkHistory by its identifier.
		/// </summary>
		/// <param name="identifier">Identifier of the PurchaseWorkHistory to retrieve.</param>
		/// <param name="loadSpan">Load span for the PurchaseWorkHistory.</param>
		/// <returns><see cref="PurchaseWorkHistory"/> PurchaseWorkHistory with the specified identifier. If no PurchaseWorkHistory is found, value will be returned.</returns>
		public static PurchaseWorkHistory Get(Int32 identifier, PurchaseWorkHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			PurchaseWorkHistory purchaseWorkHistory = null;

			using ( PurchaseWorkHistoryProvider dataProvider = new PurchaseWorkHistoryProvider() )
			{
				purchaseWorkHistory = dataProvider.Get( identifier, loadSpan );
			}


			// Owner is filled only when its span is Loaded, the representative is not new, and
			// LoadProperties is set. Otherwise it stays as the provider returned it.
			if(purchaseWorkHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !purchaseWorkHistory.Owner.IsNew && purchaseWorkHistory.LoadSpan.Owner.LoadProperties)
			{
				SupportRepresentativeService.Fill(purchaseWorkHistory.Owner);
			}			
			
			return purchaseWorkHistory;
		}

		/// <summary>
		/// Fills a PurchaseWorkHistory.
		/// </summary>
		/// <param name="purchaseWorkHistory">The PurchaseWorkHistory to fill.</param>
		internal static void Fill( PurchaseWorkHistory purchaseWorkHistory )
		{
			ValidateEntity( purchaseWorkHistory, "purchaseWorkHistory" );

			// When LoadProperties is false, no provider is opened and the entry is left unchanged.
			if ( purchaseWorkHistory.LoadSpan.LoadProperties )
			{
				using ( PurchaseWorkHistoryProvider dataProvider = new PurchaseWorkHistoryProvider() )
				{
					dataProvider.Fill( purchaseWorkHistory );
				}
			}
		}

		/// <summary>
		/// Saves and commits changes on an PurchaseWorkHistory.
		/// </summary>
		/// <param name="purchaseWorkHistory">The PurchaseWorkHistory to save and commit.</param>
		public static void Save( PurchaseWorkHistory purchaseWorkHistory )
		{
			ValidateEntity( purchaseWorkHistory, "purchaseWorkHistory", false );

			// A clean span returns before any field is validated.
			if ( !purchaseWorkHistory.LoadSpan.IsDirty )
			{
				return;
			}			

			
			// Each of the three fields follows the same two steps: a new entry must have it dirty,
			// and a dirty value must then pass its own check, whether the entry is new or not.
			if ( purchaseWorkHistory.IsNew && purchaseWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "purchaseWorkHistory.CreatedDate" );
			}
			if ( purchaseWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty )
			{
				// Only DateTime.MinValue and MaxValue are rejected. For example, an existing entry
				// whose CreatedDate was set to MinValue throws here, while a CreatedDate that is
				// not dirty is never examined.
				if ( purchaseWorkHistory.CreatedDate == DateTime.MinValue || purchaseWorkHistory.CreatedDate == DateTime.MaxValue )
				{
					throw new ArgumentOutOfRangeException( "purchaseWorkHistory.CreatedDate", purchaseWorkHistory.CreatedDate, "The value is not valid." );
				}
			}
			
			if ( purchaseWorkHistory.IsNew && purchaseWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "purchaseWorkHistory.Entry" );
			}
			if ( purchaseWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty )
			{
				// A dirty Entry must be a non-empty string, and null and String.Empty raise
				// different exception types.
				if ( purchaseWorkHistory.Entry == null )
				{
					throw new ArgumentNullException( "purchaseWorkHistory.Entry", "The parameter cannot be null." );
				}
				if ( purchaseWorkHistory.Entry == String.Empty )
				{
					throw new ArgumentOutOfRangeException( "purchaseWorkHistory.Entry", purchaseWorkHistory.Entry, "The value is not valid." );
				}
			}
			
			if ( purchaseWorkHistory.IsNew && purchaseWorkHistory.LoadSpan.PurchaseNumber.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "purchaseWorkHistory.PurchaseNumber" );
			}
			// PurchaseNumber is checked the same way as Entry: it is required on a new entry and
			// must be neither null nor String.Empty when dirty.
			if ( purchaseWorkHistory.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty )
			{
				if ( purchaseWorkHistory.PurchaseNumber == null )
				{
					throw new ArgumentNullException( "purchaseWorkHistory.PurchaseNumber", "The parameter cannot be null." );
				}
				if ( purchaseWorkHistory.PurchaseNumber == String.Empty )
				{
					throw new ArgumentOutOfRangeException( "purchaseWorkHistory.PurchaseNumber", purchaseWorkHistory.PurchaseNumber, "The value is not valid." );
				}
			}
			

			using ( PurchaseWorkHistoryProvider dataProvider = new PurchaseWorkHistoryProvider() )
			{
				
				// With no duplicate search, IsNew alone picks Insert or Update.
				if( purchaseWorkHistory.IsNew )
				{
					dataProvider.Insert( purchaseWorkHistory );
				}
				else
				{
					dataProvider.Update( purchaseWorkHistory );
				}
			}

			// This is reached only when validation and the provider call both succeeded, so a
			// failed save leaves the span's states untouched.
			UpdateDirtyLoadSpanStatuses( purchaseWorkHistory.LoadSpan );
		}

		/// <summary>
		/// Deletes a PurchaseWorkHistory.
		/// </summary>
		/// <param name="purchaseWorkHistory">PurchaseWorkHistory to delete.</param>
		public static void Delete( PurchaseWorkHistory purchaseWorkHistory )
		{
			ValidateEntity( purchaseWorkHistory, "purchaseWorkHistory" );
			
			using ( PurchaseWorkHistoryProvider dataProvider = new PurchaseWorkHistoryProvider() )
			{
				// No exception is caught, so a provider failure during the delete reaches the
				// caller unchanged.
				dataProvider.Delete( purchaseWorkHistory );
			}
		}


		#endregion
	}
}
