/*
 * Loads collections of purchase attachments through the inherited LoadCollection, which receives
 * the load span and either no query, a caller's EntityQuery, or one built here from a purchase
 * number. The purchase-number overload writes a where condition that names the @number parameter,
 * binds that parameter on the shared DataAccessService, loads, and then clears the parameters.
 */
using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
using System.Data.Odbc;
namespace Fenvolia.cSupport.Providers
{
	// <summary>
	// Represents the data provider used to retrieve collections of PurchaseAttachment entities.
	// </summary>
	internal class PurchaseAttachmentCollectionProvider : PurchaseAttachmentProviderBase
	{
		internal Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection Get(Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan)
				{
			// The load span is checked before anything else, so an invalid span fails without
			// loading.
			ValidateLoadSpan(loadSpan, "loadSpan");
				
			// Null is passed in place of a query, so no caller condition is added.
			return LoadCollection(loadSpan, null);
		}
		
		internal Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection Get(EntityQuery query, Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan)
		{
			if( query == null )
			{
				throw new ArgumentNullException("query");
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			return LoadCollection(loadSpan, query);
		}
		
		internal Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection Get(
			string purchaseNumber, 
			Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// The condition only names @number; the purchase number is bound as a parameter on the
			// next steps rather than placed into the text.
			query.CustomWhereCondition = string.Format(
			    "{0}.{1} = @number", 
			    "PURCHASE_ATTACHMENTS", 
			    "PURCHASE_NUMBER");
         
			  try
			  {
			      DataAccessService.AddParameter("@number", DataDefinitions.NumberColumn, purchaseNumber);
			      return LoadCollection(loadSpan, query);
			  }
			  finally
			  {
			      // Runs even if loading throws, so @number does not stay on the shared service
			      // for later commands.
			      DataAccessService.ClearParameters();
			  }
		}
		// <summary>
		// Represents the property to column mappings.
		// </summary>
		private class DataDefinitions : PurchaseAttachmentProvider.DataDefinitions
		{
		}
	}
}
