using System;
using System.Data;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for AssetTypeProxyService.
	/// </summary>
	public class AssetTypeProxyService : DataProxyService
	{
		#region Constants

		public static string TABLE_ASSET_TYPES	=	"ASSET_TYPES";
		public static string FIELD_ID			=	"ID";
		public static string FIELD_TYPE			=	"TYPE";

		#endregion

		#region Methods

		/// <summary>
		/// This method is used for saving the asset type
		/// </summary>
		/// <param name="assetTypeData">An AssetTypeData containing data to save</param>
		/// <returns>The id that was saved if new</returns>
		public int SaveAssetType(AssetTypeData assetTypeData)
		{
			int intReturn;
			{
				string convScanPassword = string.Empty;
				convScanPassword = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(assetTypeData.ScanPassword));
				// Set Params
				das.AddParameter( "@id", ParameterDirection.Input, ParameterType.Int, 4, assetTypeData.ID );
				das.AddParameter( "@type", ParameterDirection.Input, ParameterType.NVarChar, 50, assetTypeData.Type );
				das.AddParameter( "@isPCasset", ParameterDirection.Input, ParameterType.Bit, 1, assetTypeData.IsPcAsset );
				das.AddParameter( "@scanID", ParameterDirection.Input, ParameterType.NVarChar, 50, assetTypeData.ScanID );
				das.AddParameter( "@scanPassword", ParameterDirection.Input, ParameterType.NVarChar, 50, convScanPassword );
				das.AddParameter( "@snmpCommunity", ParameterDirection.Input, ParameterType.NVarChar, 64, assetTypeData.SnmpCommunity );
				das.AddParameter( "@optionalFields", ParameterDirection.Input, ParameterType.Int, 4, assetTypeData.OptionalFields );
				if (assetTypeData.CustomFieldCollectionID > 0)
				{
					das.AddParameter( "@custFieldCollID", ParameterDirection.Input, ParameterType.Int, 4, assetTypeData.CustomFieldCollectionID );
				}
				das.AddParameter( "@trackWarrantyInfo", ParameterDirection.Input, ParameterType.Bit, 1, assetTypeData.TrackWarrantyInfo );
				das.AddParameter( "@trackMaintInfo", ParameterDirection.Input, ParameterType.Bit, 1, assetTypeData.TrackMaintenanceInfo );
				das.AddParameter( "@warrantyWhoToNotify", ParameterDirection.Input, ParameterType.Int, 4, (int)assetTypeData.WarrantyWhoToNotify );
				das.AddParameter( "@maintWhoToNotify", ParameterDirection.Input, ParameterType.Int, 4, (int)assetTypeData.MaintenanceWhoToNotify );
				das.AddParameter( "@warrantyOtherEmail", ParameterDirection.Input, ParameterType.NVarChar, 50, assetTypeData.OtherWarrantyEmailRecips );
				das.AddParameter( "@maintOtherEmail", ParameterDirection.Input, ParameterType.NVarChar, 50, assetTypeData.OtherMaintenanceEmailRecips );
				das.AddParameter( "@defaultWarrantyInterval", ParameterDirection.Input, ParameterType.Int, 4, assetTypeData.DefaultWarrantyInterval );
				das.AddParameter( "@defaultMaintInterval", ParameterDirection.Input, ParameterType.Int, 4, assetTypeData.DefaultMaintenanceInterval );
				das.AddParameter( "@warrantyExpiryThreshold", ParameterDirection.Input, ParameterType.Int, 4, assetTypeData.WarrantyExpirationThreshold );
				das.AddParameter( "@maintExpiryThreshold", ParameterDirection.Input, ParameterType.Int, 4, assetTypeData.MaintenanceExpirationThreshold );
				das.AddParameter( "@isInventoryType", ParameterDirection.Input, ParameterType.Bit, 1, assetTypeData.IsInventoryType );
				das.AddParameter( "@lowUnitWhoToNotify", ParameterDirection.Input, ParameterType.Int, 4, (int)assetTypeData.LowUnitWhoToNotify );
				das.AddParameter( "@lowUnitOtherEmail", ParameterDirection.Input, ParameterType.NVarChar, 50, assetTypeData.OtherLowItemEmailRecips );
				das.AddParameter( "@lowUnitThreshold", ParameterDirection.Input, ParameterType.Decimal, assetTypeData.LowUnitThreshold );
				das.AddParameter( "@return", ParameterDirection.ReturnValue, ParameterType.Int, 4 );

				das.Execute( CommandType.StoredProcedure, "SAVE_ASSET_TYPE" );

				das.GetParameterValue( "@return", out intReturn );
			}

			// clear paramaters
			das.ClearParameters();
			
			// check duplicate
			if (intReturn == -10001)
			{
				string message = string.Format("An asset type with the name \"{0}\" already exists.", assetTypeData.Type);
				throw new DuplicateEntryException(message);
			}
			
			return intReturn;
		}

		/// <summary>
		/// Performs the delete
		/// </summary>
		/// <param name="intID">The identifier of the asset type</param>
		/// <returns>Teh number of affected records</returns>
		public int DeleteType(int intID)
		{
			// Set Params
			das.AddParameter( "@id", ParameterDirection.Input, ParameterType.Int, 4, intID );
			das.AddParameter( "@return", ParameterDirection.ReturnValue, ParameterType.Int, 4 );

			// Execute The Procedure
			das.Execute( CommandType.StoredProcedure, "DELETE_ASSET_TYPE" );

			int intReturn;

			das.GetParameterValue( "@return", out intReturn );

			das.ClearParameters();
			return intReturn;
		}

		/// <summary>
		/// This method returns the asset types for display.
		/// </summary>
		/// <returns>A dataset with the records filled in</returns>
		public DataSet GetAllAssetTypesForDisplay()
		{
			// don't include pending deletion
			return GetAllAssetTypes(false, true);
		}

		/// <summary>
		/// This method returns a list of all the asset types
		/// </summary>
		/// <param name="includePendingDeletion">Include those items we don't really want to use anymore</param>
		/// <param name="includeDisplayOnly">Include those items that are only used for display</param>
		/// <returns></returns>
		public DataSet GetAllAssetTypes( bool includePendingDeletion, bool includeDisplayOnly )
		{
			// Set Params
			das.AddParameter( "@includePendingDeletion", ParameterDirection.Input, ParameterType.Bit, 1, includePendingDeletion );
			das.AddParameter( "@includeDisplayOnly", ParameterDirection.Input, ParameterType.Bit, 1, includeDisplayOnly );

			DataSet data;

			// Execute procedure
			das.Execute( CommandType.StoredProcedure, "GET_ALL_ASSET_TYPES", "ASSET_TYPES", out data );

			return data;
		}

		/// <summary>
		/// This method is used to get a specific asset type using its id
		/// </summary>
		/// <param name="id">The id of the asset type</param>
		/// <returns></returns>
		public DataSet GetAssetTypeByID(string id)
		{
			DataSet data;
			int intID = 0;

			try
			{
				intID = int.Parse(id);
			}
			catch
			{}

			// Set Params
			das.AddParameter( "@idin", ParameterDirection.Input, ParameterType.Int, 4, intID );

			// Execute procedure
			das.Execute( CommandType.StoredProcedure, "GET_ASSET_TYPE_BY_ID", "ASSET_TYPES", out data );

			return data;
		}

		/// <summary>
		/// This method deals with the updating of the password
		/// </summary>
		/// <param name="id">Identifier of the asset type</param>
		/// <param name="password">The password value</param>
		/// <returns>true if sucessful, false otherwise</returns>
		public bool UpdatePassword(int id, string password)
		{
			// number of affected rows
			int retVal = 0;
			// password converted
			string convValue = string.Empty;

			// conv
			convValue = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(password));
			// set query
			das.AddParameter( "@id", ParameterDirection.Input, ParameterType.Int, 4, id );
			das.AddParameter( "@password", ParameterDirection.Input, ParameterType.NChar, 50, convValue );
			das.AddParameter( "@result", ParameterDirection.ReturnValue, ParameterType.Int, 4 );
			// execute command
			das.Execute(CommandType.StoredProcedure, "UPDATE_ASSET_TYPE_SCAN_PASSWORD");
			// retrieve
			das.GetParameterValue( "@result", out retVal );
			// empty das
			das.ClearParameters();
			// check the return
			if (retVal != 0)
			{
				return true;
			}
			return false;
		}

		#endregion
	}
}
