/*
 * Loads collections of asset audit history records through the base provider's LoadCollection, in
 * one of three ways: for a whole load span, for a caller-supplied EntityQuery, or for a single
 * asset. Each overload validates the load span first. The per-asset overload also binds its value
 * as a parameter on the shared DataAccessService and clears it afterwards.
 */
#region using...
using System;

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;
#endregion

namespace Fenvolia.cSupport.Providers
{	
	internal class AssetAuditHistoryCollectionProvider : AssetAuditHistoryProviderBase
	{
		#region Data Definitions
		private class DataDefinitions : AssetAuditHistoryProvider.DataDefinitions
		{		
		}
		#endregion
		
		#region Public Methods...
		internal AssetAuditHistoryCollection Get(AssetAuditHistoryLoadSpan loadSpan)
		{								
			ValidateLoadSpan(loadSpan,"loadSpan");
			return LoadCollection(loadSpan,null);
		}
		
		internal AssetAuditHistoryCollection Get(EntityQuery query,AssetAuditHistoryLoadSpan loadSpan)
		{			
			if(query == null)             
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan,"loadSpan");
			return LoadCollection(loadSpan,query);
		}
		
		// custom methods start here
		internal AssetAuditHistoryCollection Get(
			AssetAuditHistoryLoadSpan loadSpan, int assetID)
		{
			ValidateLoadSpan(loadSpan,"loadSpan");

			// create the query
			EntityQuery query = new EntityQuery();
			// Produces the condition "ID_ASSET = @assetID ORDER BY DT_CREATED DESC", so the newest
			// records come first. The asset value is bound as a parameter rather than formatted
			// into the text.
			query.CustomWhereCondition = String.Format(
				"{0} = @assetID ORDER BY {1} DESC", 
				"ID_ASSET", "DT_CREATED");
			
			try
			{
				DataAccessService.AddParameter("@assetID", DataDefinitions.AssetIdentifierColumn, assetID);
				return LoadCollection(loadSpan, query);
			}
			finally
			{				
				DataAccessService.ClearParameters();
			}
		}
		#endregion				
	}
}
