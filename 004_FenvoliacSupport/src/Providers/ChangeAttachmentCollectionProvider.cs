/*
 * Loads change attachment collections through the generated base provider, by load span alone, by
 * a caller-supplied query or by one change number. Each Get validates the span before handing off
 * to LoadCollection. The change-number overload builds its own filter and registers a parameter on
 * the shared DataAccessService, so it must clear that parameter afterwards.
 */
using System;


using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeAttachmentCollectionProvider : Fenvolia.cSupport.Providers.Generated.ChangeAttachmentProviderBase
	{
		
		#region Get(loadSpan)
		internal ChangeAttachmentCollection Get(ChangeAttachmentLoadSpan loadSpan)
		{				
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// Passes null as the query, so only the load span shapes the result.
			return LoadCollection(loadSpan, null);
		}
		#endregion
		
		#region Get(query, loadSpan)
		internal ChangeAttachmentCollection Get(EntityQuery query, ChangeAttachmentLoadSpan loadSpan)
		{				
			if(query == null)
			{
				throw new System.ArgumentNullException("query");
			}
			
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			return LoadCollection(loadSpan, query);
		}
		#endregion

		#region Get(changeNumber, loadSpan)
		internal ChangeAttachmentCollection Get( string changeNumber, ChangeAttachmentLoadSpan loadSpan )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			EntityQuery query = new EntityQuery();

			// Yields "<table>.<number column> = @number", matching the parameter name registered
			// below.
			query.CustomWhereCondition = string.Format( "{0}.{1} = @number", DataDefinitions.Table, DataDefinitions.NumberColumn.ColumnName );

			try
			{
				DataAccessService.AddParameter( "@number", DataDefinitions.NumberColumn, changeNumber );
					
				return LoadCollection( loadSpan, query );
			}
			finally
			{
				// Runs even if LoadCollection throws, so the @number parameter never carries into
				// a later command.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		
		#region class DataDefinitions
		private class DataDefinitions : ChangeAttachmentProvider.DataDefinitions
		{
			#region Constructors
			public DataDefinitions(){}
			#endregion
		}
		#endregion
	}
}
