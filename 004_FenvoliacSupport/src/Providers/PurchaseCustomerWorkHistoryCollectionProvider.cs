/*
 * Loads work history collections through the base LoadCollection, from a load span alone, a
 * caller's EntityQuery, or one purchase number. The purchase-number overload adds its number to
 * the shared DataAccessService parameters before loading and clears them afterwards.
 */
using System;


using Fenvolia.Data.Access;

using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class PurchaseCustomerWorkHistoryCollectionProvider : PurchaseCustomerWorkHistoryProviderBase
	{
		internal PurchaseCustomerWorkHistoryCollection Get( PurchaseCustomerWorkHistoryLoadSpan loadSpan )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			return LoadCollection( loadSpan, null );
		}

		internal PurchaseCustomerWorkHistoryCollection Get( EntityQuery query, PurchaseCustomerWorkHistoryLoadSpan loadSpan )
		{
			if ( query == null )
				throw new ArgumentNullException( "query" );

			ValidateLoadSpan( loadSpan, "loadSpan" );

 			return LoadCollection( loadSpan, query );
		}

		internal PurchaseCustomerWorkHistoryCollection Get( PurchaseCustomerWorkHistoryLoadSpan loadSpan, string purchaseNumber )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			EntityQuery query = new EntityQuery();
			// The condition also carries the ORDER BY, so matching rows come back newest
			// DT_CREATED first; the number is bound as @number, not formatted into the text.
			query.CustomWhereCondition = String.Format(
				"{0} = @number ORDER BY {1} DESC",
				"PURCHASE_NUMBER",
				"DT_CREATED"
			);

			try
			{
				DataAccessService.AddParameter( "@number", DataDefinitions.PurchaseNumberColumn, purchaseNumber );

				return LoadCollection( loadSpan, query );
			}
			finally
			{
				// Runs even when loading throws, so @number is removed from the shared parameter
				// set.
				DataAccessService.ClearParameters();
			}

		}

		private class DataDefinitions : PurchaseCustomerWorkHistoryProvider.DataDefinitions { }
	}
}
