/*
 * Reads and writes assets, their attachments and their links to inventory scans through the
 * inherited das object. Each method adds its parameters to das, runs a stored procedure or SQL
 * text, reads results or return values, and then clears the parameters. Because das holds
 * parameters between calls, a method that reads an output or return value must read it before
 * ClearParameters. GetAssetsForCustomer and GetAssetsForCompany add a parameter first and then
 * build the query in GetAssets, which refers to that parameter by name. Attachments are keyed by
 * asset GUID, while asset lookups use the integer ID or an inventory scan ID.
 */
using System;
using System.Data;
using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using System.Text;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Data access for assets and their attachments.
	/// </summary>
	public class AssetProxyService : DataProxyService
	{
		#region Asset Methods

		/// <summary>
		/// To update the asset's guid in the inventory scan data
		/// </summary>
		/// <param name="identifier">Identifier of the asset to change</param>
		/// <param name="guid">The new guid of the asset</param>
		public void UpdateAssetGUID(int identifier, Guid guid)
		{
			// The ID is sent as a 4-byte Int and the GUID as a 16-byte UUID; the procedure returns
			// nothing, so no return value is read.
			das.AddParameter( "@id", ParameterDirection.Input, ParameterType.Int, 4, identifier );
			das.AddParameter( "@guid", ParameterDirection.Input, ParameterType.UUID, 16, guid );
			das.Execute( CommandType.StoredProcedure, "UPDATE_ASSET_GUID" );
			das.ClearParameters();
		}

		/// <summary>
		/// This method returns a record matching the id in the database.
		/// </summary>
		/// <param name="strID">The id field of the record in the database</param>
		/// <returns>A dataset with the record that has a matching id or an empty dataset if nothing is found</returns>
		public DataSet GetAssetByID(string strID)
		{
			// An empty ID is rejected before any query runs; a null strID fails at the Equals call
			// itself.
			if (strID.Equals(""))
			{
				throw new System.ArgumentException("ID may not be blank", "strID");
			}
			DataSet data;

			// The ID is bound as an NVarChar parameter rather than placed in the text, so the
			// string is compared as given against the quoted ID column.
			string strSQL = "SELECT * FROM ASSET WHERE \"ID\" = @id";

			// The finally block clears @id even if Execute throws, so the next call on das does
			// not inherit it.
			try
			{
				das.AddParameter( "@id", ParameterDirection.Input, ParameterType.NVarChar, 50, strID );
				das.Execute(CommandType.Text, strSQL, "ASSET", out data);
			}
			finally
			{
				das.ClearParameters();
			}

			return data;
		}

		/// <summary>
		/// This methods returns an asset dataset
		/// </summary>
		/// <param name="intID">asset id</param>
		/// <returns>DataSet</returns>
		public DataSet GetAssetDetails(int intID)
		{
			// An ID of zero returns null without touching das, so callers must handle null as well
			// as an empty DataSet.
			if (intID == 0) { return null; }

			das.AddParameter( "@intAssetID", ParameterDirection.Input, ParameterType.Int, 4, intID );

			DataSet data;

			// Execute procedure
			das.Execute( CommandType.StoredProcedure, "GET_ASSET_DETAILS_ONE_ROW", "ASSET", out data );

			// clear paramaters
			das.ClearParameters();
			
			return data;
		}

		/// <summary>
		/// This method returns the entire asset table grouped by asset type
		/// </summary>
		/// <returns>A dataset with type filled</returns>
		public DataSet GetAllAssets( )
		{
			// Takes no parameters, so it runs with whatever parameters das holds at the time of
			// the call.
			DataSet data = null;

			das.Execute( CommandType.StoredProcedure, "GET_ALL_ASSETS", "ASSET", out data );

			return data;
		}

		/// <summary>
		/// This method returns the assets matching the given filter, ordered by asset type
		/// </summary>
		/// <returns>A dataset with type filled</returns>
		public DataSet GetAllAssetsWhere( string sqlWhere )
		{
			// Builds one SELECT that joins each asset to its type and keeps only rows whose
			// PENDING_DELETION is not 1.
			DataSet data = null;

			StringBuilder sql = new StringBuilder("SELECT ");
			sql.Append("asset.ID,asset.NAME,type.TYPE,type.IS_INVENTORY_TYPE,asset.UNIT_COUNT,asset.ITEM_COST_PRICE,asset.ITEM_LIST_PRICE,asset.UNIT_LABEL,");
			sql.Append("asset.MODEL,asset.MFG,asset.TAG_NUMBER,asset.SERIAL_NUMBER,asset.LOCATION,asset.DT_PURCHASE ");
			// The LEFT OUTER JOIN keeps assets whose ID_TYPE matches no type row; their TYPE and
			// IS_INVENTORY_TYPE columns come back empty.
			sql.Append("FROM ASSET AS asset LEFT OUTER JOIN ASSET_TYPES AS type ON type.ID = asset.ID_TYPE ");
			// Wrapping the caller's filter in parentheses keeps an OR inside it from escaping the
			// PENDING_DELETION test; for a filter "a OR b" the text reads "PENDING_DELETION != 1
			// AND (a OR b)".
			sql.Append("WHERE asset.PENDING_DELETION != 1 AND (");
			sql.Append(sqlWhere);
			sql.Append(") ORDER BY type.TYPE,asset.NAME");

			das.Execute( CommandType.Text, sql.ToString(), "ASSET", out data );

			return data;
		}


		/// <summary>
		/// Gets the assets owned by the particular asset owner
		/// </summary>
		/// <param name="customerIdentifier"></param>
		/// <returns></returns>
		public DataSet GetAssetsForCustomer(int customerIdentifier)
		{
			// The parameter is added here before GetAssets builds its text, because the filter
			// string names @customerIdentifier and das binds it when GetAssets executes.
			try
			{
				das.AddParameter( "@customerIdentifier", ParameterDirection.Input, ParameterType.Int, 4, customerIdentifier );
				return GetAssets("owners.ID_ASSET_OWNERS = @customerIdentifier");
			}
			finally
			{
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Gets the assets owned by the particular company
		/// </summary>
		/// <param name="companyIdentifier">Identifier of the company to look for</param>
		/// <returns>Set of assets</returns>
		public DataSet GetAssetsForCompany(int companyIdentifier)
		{
			try
			{
				// Same pattern as GetAssetsForCustomer: the parameter is set on das first, and the
				// filter passed to GetAssets refers to it by name.
				das.AddParameter( "@companyIdentifier", ParameterDirection.Input, ParameterType.Int, 4, companyIdentifier );
				return GetAssets("cust.ID_COMPANY = @companyIdentifier");
			}
			finally
			{
				das.ClearParameters();
			}
		}


		/// <summary>
		/// This method returns the entire asset table grouped by asset type
		/// </summary>
		/// <param name="whereClause">Extra where clause to filter on</param>
		/// <returns>A dataset with type filled</returns>
		private DataSet GetAssets( string whereClause )
		{
			// The INNER JOIN on ASSET_OWNERS drops assets that have no owner row, while the LEFT
			// OUTER JOIN on CUSTOMERS keeps owner rows whose ID matches no customer.
			StringBuilder strSQL = new StringBuilder(@"SELECT	asset.ID,
									asset.NAME,
									assetType.TYPE,
									LTRIM(RTRIM(cust.FNAME + ' ' + cust.LNAME)) AS 'OWNER',
									asset.MODEL,
									asset.MFG,
									asset.TAG_NUMBER,
									asset.SERIAL_NUMBER,
									asset.LOCATION,
									asset.DT_PURCHASE
							FROM	ASSET AS asset
							INNER JOIN ASSET_TYPES AS assetType
							  ON		assetType.ID = asset.ID_TYPE
                            INNER JOIN ASSET_OWNERS AS owners
                              ON        owners.ID_ASSET = asset.ID
							LEFT OUTER JOIN	CUSTOMERS AS cust
							  ON		cust.ID = owners.ID_ASSET_OWNERS
							WHERE "); 

			// With an empty filter the text ends "WHERE asset.PENDING_DELETION != 1"; with a
			// filter f it ends "WHERE f AND asset.PENDING_DELETION != 1", so the pending-deletion
			// test always applies.
			if (whereClause.Length > 0)
			{
				strSQL.Append(whereClause);
				strSQL.Append(" AND ");
			}

			strSQL.Append("asset.PENDING_DELETION != 1");
			strSQL.Append(" ORDER BY assetType.TYPE, asset.NAME");
			
			DataSet data = null;
			das.Execute( CommandType.Text, strSQL.ToString(), "ASSET", out data );
			return data;
		}

		/// <summary>
		/// Passes the asset type ID to the stored procedure that selects assets for maintenance
		/// expiry notices of that type.
		/// </summary>
		public DataSet GetAssetsForMaintExpirationNotifs( int assetTypeID )
		{
			DataSet data = null;
			das.AddParameter( "@assetTypeID", ParameterDirection.Input, ParameterType.Int, 4, assetTypeID );
			das.Execute( CommandType.StoredProcedure, "GET_ASSETS_FOR_MAINT_EXPIRY_NOTIFS", "ASSET", out data );
			das.ClearParameters();
			return data;
		}

		/// <summary>
		/// The warranty counterpart of GetAssetsForMaintExpirationNotifs, with the same parameter
		/// and table name.
		/// </summary>
		public DataSet GetAssetsForWarrExpirationNotifs( int assetTypeID )
		{
			DataSet data = null;
			das.AddParameter( "@assetTypeID", ParameterDirection.Input, ParameterType.Int, 4, assetTypeID );
			das.Execute( CommandType.StoredProcedure, "GET_ASSETS_FOR_WARR_EXPIRY_NOTIFS", "ASSET", out data );
			das.ClearParameters();
			return data;
		}

		#endregion

		#region Attachment methods

		/// <summary>
		/// Get the attachments for an asset from the database, should be used to populate
		/// the attachment list control
		/// </summary>
		/// <param name="assetGUID">Identifier used to find the attachments matching the asset</param>
		/// <returns>Resulting set</returns>
		public DataSet GetAttachmentsForAsset(Guid assetGUID)
		{
			// Attachments are looked up by the asset's GUID, not its integer ID.
			das.AddParameter( "@assetGUID", ParameterDirection.Input, ParameterType.UUID, 16, assetGUID );

			DataSet data;

			// Execute procedure
			das.Execute( CommandType.StoredProcedure, "GET_ASSET_ATTACHMENT_DETAILS", "ASSET_ATTACHMENTS", out data );

			// clear paramaters
			das.ClearParameters();

			return data;
		}

		/// <summary>
		/// Returns the information for an attachment, this should be used for downloading the file
		/// </summary>
		/// <param name="attachmentID">Identifier of the file to download</param>
		/// <returns>Resulting set</returns>
		public DataSet GetAttachmentFromAssetForDownload(int attachmentID)
		{
			// Uses the attachment's own integer ID, so one attachment is fetched regardless of
			// which asset owns it.
			das.AddParameter( "@attachmentID", ParameterDirection.Input, ParameterType.Int, 4, attachmentID );

			DataSet data;

			// Execute procedure
			das.Execute( CommandType.StoredProcedure, "GET_ASSET_ATTACHMENT_FOR_DOWNLOAD", "ASSET_ATTACHMENTS", out data );

			// clear paramaters
			das.ClearParameters();

			return data;
		}

		/// <summary>
		/// This method saves attachment information to a database
		/// </summary>
		/// <remarks>
		/// This stored procedure should only be used if adding a new attachment, if updating
		/// another procedure should be used to update the attachment so as to make sure the
		/// existing file information is not destroyed
		/// </remarks>
		/// <param name="assetGUID">GUID of the asset to add to</param>
		/// <param name="attachment">Information about the attachment to add</param>
		/// <returns>The new identifier of the attachment</returns>
		public int SaveAttachmentForAsset(Guid assetGUID, AssetAttachmentData attachment)
		{
			// guid
			das.AddParameter( "@assetGUID", ParameterDirection.Input, ParameterType.UUID, 16, assetGUID );
			// The size int.MaxValue lets the whole byte array be sent as an Image parameter
			// whatever its length.
			das.AddParameter( "@fileData", ParameterDirection.Input, ParameterType.Image, int.MaxValue, attachment.FileData );
			das.AddParameter( "@fileName", ParameterDirection.Input, ParameterType.NVarChar, 255, attachment.FileName );
			// FileSize is sent exactly as set on the attachment; it is not derived from
			// FileData.Length.
			das.AddParameter( "@fileSize", ParameterDirection.Input, ParameterType.Int, 4, attachment.FileSize );
			das.AddParameter( "@fileType", ParameterDirection.Input, ParameterType.NVarChar, 255, attachment.FileType );
			das.AddParameter( "@return", ParameterDirection.ReturnValue, ParameterType.Int, 4 );
			
			das.Execute( CommandType.StoredProcedure, "SAVE_ASSET_ATTACHMENT" );

			int retValue;

			// The return value must be read before ClearParameters, since clearing removes the
			// @return parameter that holds it.
			das.GetParameterValue( "@return", out retValue );
			// clear paramaters
			das.ClearParameters();

			return retValue;
		}

		/// <summary>
		/// Deletes an attachment from the datastore
		/// </summary>
		/// <param name="intID">Identifier of the attachment</param>
		/// <returns>the number of affected rows</returns>
		public int DeleteAttachmentFromAsset(int intID)
		{
			// The procedure's return value is passed back as the method result through the
			// ReturnValue parameter.
			das.AddParameter( "@id", ParameterDirection.Input, ParameterType.Int, 4, intID );
			das.AddParameter( "@return", ParameterDirection.ReturnValue, ParameterType.Int, 4 );
			
			das.Execute( CommandType.StoredProcedure, "DELETE_ASSET_ATTACHMENT" );

			int retValue;

			das.GetParameterValue( "@return", out retValue );
			// clear paramaters
			das.ClearParameters();

			return retValue;
		}

		#endregion

		/// <summary>
		/// Retrieves and returns an array of all the InventoryAssetIds
		/// existing in the cSupport database
		/// </summary>
		/// <returns>Array of ID's</returns>
		public string[] GetAllInventoryAssetsIds( )
		{
			// Only the first column of each row in the first table is read.
			DataSet data = null;

			// Run Query
			das.Execute( CommandType.StoredProcedure, "GET_ALL_ASSETS_INVENTORY_ASSET_IDS", "InventoryAssetIds", out data );

			// Process results
			string[] Names;
			// When the procedure yields no table the result is an empty array, not null.
			if( data.Tables.Count > 0 ) 
			{
				Names = new String[ data.Tables[ 0 ].Rows.Count ];
				for( int i=0; i<data.Tables[ 0 ].Rows.Count; i++ ) 
				{
					// A database null in the column becomes an empty string, since DBNull.ToString
					// returns String.Empty.
					Names[ i ] = data.Tables[ 0 ].Rows[ i ][ 0 ].ToString();
				}
			} 
			else 
			{
				Names = new String[ 0 ];
			}

			// return results
			return Names;
		}

		/// <summary>
		/// If a date is not minvalue then add the parameter to the das stack.
		/// </summary>
		/// <param name="strName">Name of parameter to send</param>
		/// <param name="dtValue">Value to check against min value</param>
		private void AddDateParameterForProc( string strName, DateTime dtValue )
		{
			// DateTime.MinValue marks an unset date, and in that case the parameter is left off
			// entirely rather than sent.
			if( dtValue != DateTime.MinValue ) 
			{
				das.AddParameter( strName, ParameterDirection.Input, ParameterType.DateTime, 8, dtValue );
			}
		}

		#region Scans

		/// <summary>
		/// This method queries the asset table to see if there are any assets that are linked to
		/// a particular inventory scan
		/// </summary>
		/// <param name="inventoryScanIdentifier">Identifier of the inventory scan</param>
		/// <returns>Null if no assets found on that scan</returns>
		public AssetData GetAssetReferencingScan( int inventoryScanIdentifier )
		{
			AssetData returnValue = null;

			// Scan IDs of zero or less return null without querying.
			if ( inventoryScanIdentifier <= 0 )
			{
				return null;
			}

			// build query
			string sqlQuery = "SELECT TOP 1 ID, NAME FROM ASSET WHERE ID_INVENTORY_ASSET = " + inventoryScanIdentifier.ToString();

			IDataReader myDataReader = null;

			das.Execute(System.Data.CommandType.Text, sqlQuery, out myDataReader);

			try
			{
				// read the record
				if (myDataReader.Read())
				{
					// create new asset data
					returnValue = new AssetData();
					// The direct casts require ID to be an int column and NAME to be non-null; a
					// null NAME throws InvalidCastException, and the finally block still closes
					// the reader.
					returnValue.ID = (int)myDataReader[0];
					returnValue.Name = (string)myDataReader[1];

				} // end if we found a record

			}
			finally
			{
				// close the reader
				if (myDataReader != null)
				{
					myDataReader.Close();
				}

			}

			return returnValue;
		}

		/// <summary>
		/// This method will remove all links between assets and a specific inventory scan
		/// </summary>
		/// <param name="inventoryScanIdentifier">Identifier for the inventory scan</param>
		public void RemoveReferencesToInventoryScan( int inventoryScanIdentifier )
		{
			// Non-positive scan IDs return without running any update.
			if ( inventoryScanIdentifier <= 0 )
			{
				return;
			}

			// build query
			string sqlQuery = "UPDATE ASSET SET ID_INVENTORY_ASSET = NULL WHERE ID_INVENTORY_ASSET = " + inventoryScanIdentifier.ToString();

			das.Execute(System.Data.CommandType.Text, sqlQuery);

			return;
		}

		#endregion
	}
}
