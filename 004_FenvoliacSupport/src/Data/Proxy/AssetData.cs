/*
 * Holds one asset's details as plain public fields with no checks of its own. Every new instance
 * gets a fresh GUID, so a GUID must be assigned over it when the data describes an asset that
 * already exists.
 */
using System;
using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for AssetData.
	/// </summary>
	public class AssetData
	{
		/// <summary>
		/// Identifier
		/// </summary>
		public int 				ID;

		/// <summary>
		/// GUID
		/// </summary>
		public Guid				GUID;

		/// <summary>
		/// Customer identifier
		/// </summary>
		public int 				IDCust;

		/// <summary>
		/// Customer type identifier
		/// </summary>
		public int				IDType;

		/// <summary>
		/// Id into the inventory data
		/// </summary>
		public string			IDInventoryAsset;

		/// <summary>
		/// Asset model
		/// </summary>
		public string			Model;

		/// <summary>
		/// Tag used to identify the asset
		/// </summary>
		public string			Tag;

		/// <summary>
		/// Serial number of the asset
		/// </summary>
		public string			SerialNo;

		/// <summary>
		/// The physical location that the asset is in
		/// </summary>
		public string			Location;

		/// <summary>
		/// Manufacturer of the asset
		/// </summary>
		public string			Manufacturer;

		/// <summary>
		/// Purchase date
		/// </summary>
		public DateTime			PurchaseDate;

		/// <summary>
		/// Maintenance expiration date
		/// </summary>
		public DateTime			MaintenanceExpiryDate;

		/// <summary>
		/// Warranty expiration date
		/// </summary>
		public DateTime			ExpiryDate;

		/// <summary>
		/// Comments which apply to the asset
		/// </summary>
		public string			Comments;

		/// <summary>
		/// Name of the asset
		/// </summary>
		public string			Name;
		
		/// <summary>
		/// ctor
		/// </summary>
		public AssetData()
		{
			// A new random GUID per instance means two AssetData objects never share a GUID unless
			// one is set explicitly; the date fields stay at DateTime.MinValue until assigned.
			GUID	=	System.Guid.NewGuid();
		}
	}
}
