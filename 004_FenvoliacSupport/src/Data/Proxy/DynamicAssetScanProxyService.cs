using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;
using System;
using System.Data;

namespace Fenvolia.cSupport.Data.Proxy
{
	public class DynamicAssetScanProxyService : DataProxyService
	{
		/// <summary>
		/// Gets whether or not this scan is used anywhere
		/// </summary>
		/// <param name="scanIdentifier">The scan to check</param>
		public bool IsScanAttached(int scanIdentifier)
		{
			das.AddParameter("@scanID", ParameterDirection.Input, ParameterType.Int, 4, scanIdentifier);
			das.AddParameter("@result", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			das.Execute(CommandType.StoredProcedure, "IS_DYNAMIC_ASSET_SCAN_ATTACHED");
	
			int result;
			das.GetParameterValue("@result", out result);
			das.ClearParameters();

			// Any nonzero return value counts as attached.
			return result == 0 ? false : true;
		}

		/// <summary>
		/// Determines whether or not the specified scan has been attached to the specified asset
		/// </summary>
		/// <param name="scanIdentifier">The scan to check</param>
		/// <param name="assetGUID">The GUID of the asset to check</param>
		/// <returns>True if attached, false if not.</returns>
		public bool IsScanAttachedToAsset(int scanIdentifier, Guid assetGUID)
		{
			das.AddParameter("@scanID", ParameterDirection.Input, ParameterType.Int, 4, scanIdentifier);
			das.AddParameter("@assetGUID", ParameterDirection.Input, ParameterType.UniqueIdentifier, 16, assetGUID);
			das.AddParameter("@result", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			das.Execute(CommandType.StoredProcedure, "IS_DYNAMIC_ASSET_SCAN_ATTACHED_TO_ASSET");

			int result;
			das.GetParameterValue("@result", out result);
			das.ClearParameters();

			return result == 0 ? false : true;
		}

		/// <summary>
		/// Determines whether or not the specified scan has been attached to the specified 
		/// incident or RMA
		/// </summary>
		/// <param name="scanIdentifier">The scan to check</param>
		/// <param name="workItemNumber">The incident/rma number to check</param>
		/// <param name="entityType">The type, incident or RMA</param>
		/// <returns>True if attached, false if not.</returns>
		public bool IsScanAttachedToWorkItem(int scanIdentifier, string workItemNumber, EntityTypes entityType)
		{
			das.AddParameter("@scanID", ParameterDirection.Input, ParameterType.Int, 4, scanIdentifier);
			// The work item number is sent as Char(10). @workItemType tells the procedure whether
			// the number is an incident or an RMA.
			das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.Char, 10, workItemNumber);
			das.AddParameter("@workItemType", ParameterDirection.Input, ParameterType.Int, 4, (int)entityType);
			das.AddParameter("@result", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			das.Execute(CommandType.StoredProcedure, "IS_DYNAMIC_ASSET_SCAN_ATTACHED_TO_WORK_ITEM");

			int result;
			das.GetParameterValue("@result", out result);
			das.ClearParameters();

			return result == 0 ? false : true;
		}

		/// <summary>
		/// Attaches a dynamic scan to an asset.  
		/// </summary>
		/// <param name="scanIdentifier">The scan to attach</param>
		/// <param name="title">A title to describe this attachment</param>
		/// <param name="assetGUID">The GUID of the asset to attach to.</param>
		/// <param name="entityType">The type of entity</param>
		/// <returns>True if the scan was attached to something.  False if it was already attached.</returns>
		public bool AttachScan(int scanIdentifier, string title, Guid assetGUID, EntityTypes entityType)
		{
			// string.Empty leaves @incidentNumber off, so only the asset link is sent.
			return AttachScan(scanIdentifier, title, assetGUID, string.Empty, entityType);
		}

		/// <summary>
		/// Attaches a dynamic scan to an incident or RMA
		/// </summary>
		/// <param name="scanIdentifier">The scan to attach</param>
		/// <param name="title">A title to describe this attachment</param>
		/// <param name="incidentNumber">The incident number to attach to</param>
		/// <param name="entityType">The type of entity</param>
		/// <returns>True if the scan was attached to something.  False if it was already attached.</returns>
		public bool AttachScan(int scanIdentifier, string title, string incidentNumber, EntityTypes entityType)
		{
			// Guid.Empty leaves @assetGUID off, so only the work item link is sent.
			return AttachScan(scanIdentifier, title, Guid.Empty, incidentNumber, entityType);
		}

		/// <summary>
		/// Attaches a dynamic scan to an asset.  
		/// </summary>
		/// <param name="scanIdentifier">The scan to attach</param>
		/// <param name="title">A title to describe this attachment</param>
		/// <param name="assetGUID">The GUID of the asset to attach to.</param>
		/// <param name="incidentNumber">Optionally sets the relationship to an incident.</param>
		/// <param name="entityType">The type of entity</param>
		/// <returns>True if the scan was attached to something.  False if it was already attached.</returns>
		public bool AttachScan(int scanIdentifier, string title, Guid assetGUID, string incidentNumber, EntityTypes entityType)
		{
			das.AddParameter("@scanID", ParameterDirection.Input, ParameterType.Int, 4, scanIdentifier);
			// An empty title, Guid.Empty or an empty incident number means "not given" and omits
			// that parameter. A null title or incidentNumber is not equal to string.Empty, so it
			// is added rather than omitted.
			if (title != string.Empty)
				das.AddParameter("@title", ParameterDirection.Input, ParameterType.NVarChar, 50, title);
			if (assetGUID != Guid.Empty)
				das.AddParameter("@assetGUID", ParameterDirection.Input, ParameterType.UniqueIdentifier, 16, assetGUID);
			if (incidentNumber != string.Empty)
				das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.Char, 10, incidentNumber);
			// @workItemType is always sent, even when only an asset is given.
			das.AddParameter("@workItemType", ParameterDirection.Input, ParameterType.Int, 4, (int)entityType);
			das.AddParameter("@result", ParameterDirection.ReturnValue, ParameterType.Int, 4);
			das.Execute(CommandType.StoredProcedure, "ATTACH_DYNAMIC_SCAN");

			int result;
			das.GetParameterValue("@result", out result);
			das.ClearParameters();

			// A return value of 0 becomes false.
			return result == 0 ? false : true;
		}

		/// <summary>
		/// Gets information about a relation entry, including the name of the scan and the title.
		/// </summary>
		/// <param name="relationIdentifier"></param>
		public DataSet GetScanRelationInfo(int relationIdentifier)
		{
			DataSet results = null;

			das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int, 4, relationIdentifier);
			das.Execute(CommandType.StoredProcedure, "GET_DYNAMIC_ASSET_SCAN_RELATION", "DYNAMIC_ASSET_SCAN_RELATIONS", out results);
			das.ClearParameters();

			return results;
		}

		/// <summary>
		/// Get a list of all dynamic scans related to the asset GUID provided.
		/// </summary>
		/// <returns>A dataset holding all of the scans.</returns>
		public DataSet GetScansForAsset(Guid assetGUID)
		{
			das.AddParameter("@assetGUID", ParameterDirection.Input, ParameterType.UniqueIdentifier, 16, assetGUID);
			DataSet scans;
			das.Execute(CommandType.StoredProcedure, "GET_DYNAMIC_SCANS_FOR_ASSET", "DYNAMIC_ASSET_SCANS", out scans);
			das.ClearParameters();

			return scans;
		}

		/// <summary>
		/// Gets all of the dynamic asset scans that are attached to the given incident number
		/// </summary>
		/// <param name="incidentNumber">The incident number to check for scans</param>
		/// <param name="entityType">Whether or not the incident number provided was an incident number, or an RMA number</param>
		/// <returns>A dataset holding all of the scans.</returns>
		public DataSet GetScansForWorkItem(string incidentNumber, EntityTypes entityType)
		{
			das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.Char, 10, incidentNumber);
			das.AddParameter("@workItemType", ParameterDirection.Input, ParameterType.Int, 4, (int)entityType);
			DataSet scans;
			das.Execute(CommandType.StoredProcedure, "GET_DYNAMIC_SCANS_FOR_WORK_ITEM", "DYNAMIC_ASSET_SCANS", out scans);
			das.ClearParameters();

			return scans;
		}

		/// <summary>
		/// Needed to maintain backwards compatibility with XML diagnosis file companions generated for incidents
		/// in version 8.  This is only used through the server side diagnosis module - it's not exposed in any 
		/// application.
		/// </summary>
		/// <returns>A DataSet with a number of DynamicAssetScan objects, one for each scan the server knows about, 
		/// EXCEPT for PC Assets.</returns>
		public DataSet GetScansAttachedToNonPCAssets()
		{
			DataSet scans;
			das.Execute(CommandType.StoredProcedure, "GET_DYNAMIC_SCANS_FOR_NON_PC_ASSETS", "DYNAMIC_ASSET_SCANS", out scans);
			das.ClearParameters();

			return scans;
		}

		/// <summary>
		/// Gets a scan from the server
		/// </summary>
		/// <param name="identifier">The identifier of the scan we need</param>
		/// <returns>A dataset holding the scan.</returns>
		public DataSet GetScan(int identifier)
		{
			DataSet results = null;

			das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int, 4, identifier);
			das.Execute(CommandType.StoredProcedure, "GET_DYNAMIC_ASSET_SCAN", "DYNAMIC_ASSET_SCANS", out results);
			das.ClearParameters();

			return results;
		}

		/// <summary>
		/// Saves a scan to the database
		/// </summary>
		public int SaveScan(Fenvolia.cAsset.Facade.Schema.Asset asset, DateTime timeStamp, int repID)
		{
			int result;
			// Only an AssetTypes value equal to 0x40000000 uses asset.Name. Any other value, for
			// example 0x40000001, reads ComputerSystem.Name.Text, so such assets need a
			// ComputerSystem.
			string name = (int)asset.AssetTypes == 0x40000000 ? asset.Name : asset.ComputerSystem.Name.Text;

			das.AddParameter("@assetTypes", ParameterDirection.Input, ParameterType.Int, 4, asset.AssetTypes);
			das.AddParameter("@timeStamp", ParameterDirection.Input, ParameterType.DateTime, 8, timeStamp);
			// The machine name is limited to 15 NVarChar characters.
			das.AddParameter("@machineName", ParameterDirection.Input, ParameterType.NVarChar, 15, name);
			das.AddParameter("@repID", ParameterDirection.Input, ParameterType.Int, 4, repID);
			// The whole asset is serialized into one binary value.
			das.AddParameter("@scan", ParameterDirection.Input, ParameterType.Binary, 0, asset.Serialize());
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);

			das.Execute(CommandType.StoredProcedure, "SAVE_DYNAMIC_ASSET_SCAN");
			das.GetParameterValue("@return", out result);
			das.ClearParameters();

			return result;
		}

		/// <summary>
		/// Detaches a relationship between a scan and an asset
		/// </summary>
		/// <param name="scanIdentifier">The identifier of the scan to detach</param>
		/// <param name="assetGUID">The GUID of the asset to detach it from</param>
		public void DetachScan(int scanIdentifier, Guid assetGUID)
		{
			// EntityTypes.None is sent as @workItemType when detaching from an asset only.
			DetachScan(scanIdentifier, assetGUID, string.Empty, EntityTypes.None);
		}

		/// <summary>
		/// Detaches a relationship between a scan and an incident or RMA
		/// </summary>
		/// <param name="scanIdentifier">The identifier of the scan to detach</param>
		/// <param name="incidentNumber">The incident number or RMA number to detach it from</param>
		public void DetachScan(int scanIdentifier, string incidentNumber, EntityTypes entityType)
		{
			DetachScan(scanIdentifier, Guid.Empty, incidentNumber, entityType);
		}

		/// <summary>
		/// Detaches a scan, but allows for two scenarios:
		/// 1) You can set both the GUID and the incident number to detach this relationship of it was related to both
		/// 2) You can leave the incident number blank and simply pass in an asset GUID and a scan identifier
		/// </summary>
		public void DetachScan(int scanIdentifier, Guid assetGUID, string incidentNumber, EntityTypes entityType)
		{
			// The same empty checks as AttachScan apply here. @workItemType and @scanID are always
			// sent. No result is read, so the caller is not told whether anything was detached.
			if (assetGUID != Guid.Empty)
				das.AddParameter("@assetGUID", ParameterDirection.Input, ParameterType.UniqueIdentifier, 16, assetGUID);
			if (incidentNumber != string.Empty)
				das.AddParameter("@incidentNumber", ParameterDirection.Input, ParameterType.Char, 10, incidentNumber);
			das.AddParameter("@workItemType", ParameterDirection.Input, ParameterType.Int, 4, (int)entityType);
			das.AddParameter("@scanID", ParameterDirection.Input, ParameterType.Int, 4, scanIdentifier);

			das.Execute(CommandType.StoredProcedure, "DETACH_DYNAMIC_ASSET_SCAN");
			das.ClearParameters();
		}
	}

}
