/*
 * Adds deletion by identifier and a newest-entry lookup to the generated work history provider.
 * Both methods add parameters to the shared DataAccessService before running SQL and clear them in
 * a finally block. GetLatestEntry builds its SELECT from the load span and a purchase-number
 * query, reads the rows into a collection and returns the first.
 */
using System;
using System.Data;


using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;


namespace Fenvolia.cSupport.Providers
{
	internal class PurchaseCustomerWorkHistoryProvider : Generated.PurchaseCustomerWorkHistoryProviderBase
	{
		internal void Delete( PurchaseCustomerWorkHistory purchaseCustomerWorkHistory )
		{
			ValidateEntity( purchaseCustomerWorkHistory, "purchaseCustomerWorkHistory" );

			// Removes the row whose ID equals the entity's Identifier; if no row matches, nothing
			// is deleted.
			string sql = "DELETE FROM PURCHASE_CUSTOMER_WORK_HISTORY WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter( "@identifier", DataDefinitions.IdentifierColumn, purchaseCustomerWorkHistory.Identifier );
				DataAccessService.Execute( CommandType.Text, sql.ToString() );
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal PurchaseCustomerWorkHistory GetLatestEntry( PurchaseCustomerWorkHistoryLoadSpan loadSpan, Purchase purchase )
		{
			PurchaseCustomerWorkHistoryCollection collection = new PurchaseCustomerWorkHistoryCollection();

			try
			{
				EntityQuery query = new EntityQuery();
				query.CustomWhereCondition = String.Format(
					" {0} = @number ORDER BY {1} DESC",
					"PURCHASE_NUMBER",
					"DT_CREATED"
				);

				DataAccessService.AddParameter( "@number", DataDefinitions.PurchaseNumberColumn, purchase.Number );

				string sql = GetSelectStatement( loadSpan, query );

				// Shove in TOP(1)
				sql.Insert( 6, " TOP(1) " );

				IDataReader reader = null;
				DataAccessService.Execute( CommandType.Text, sql, out reader );

				try
				{
					if ( reader != null && reader.Read() )
					{
						collection.IsLoading = true;

						PurchaseCustomerWorkHistory entity = null;

						do
						{
							// Each row becomes a new entity built from its ID column and the load
							// span; LoadFromReader fills in the remaining fields and returns the
							// entity, which is then added.
							entity = new PurchaseCustomerWorkHistory( DataAccessHelper.GetValueFromReader( reader, "ID", 0 ), loadSpan );
							collection.Add( LoadFromReader( entity, reader ) );
						}
						while ( reader.Read() );

						collection.IsLoading = false;
					}
				}
				finally
				{
					if ( reader != null )
						reader.Close();
				}

				// Rows are ordered by DT_CREATED descending, so index 0 is the newest entry; when
				// there are no rows, a new entity from the parameterless constructor is returned
				// rather than null.
				if ( collection.Count > 0 )
					return collection[0];

				return new PurchaseCustomerWorkHistory();
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal class DataDefinitions : Generated.PurchaseCustomerWorkHistoryProviderBase.DataDefinitionsBase { }
	}
}
