/*
 * Carries the settings of one asset type as public fields, mostly with defaults. SaveAssetType
 * sends each field as a stored procedure parameter: the scan password is Base64-encoded first, and
 * a CustomFieldCollectionID of zero or less is not sent.
 */
using System;
using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for AssetTypeData.
	/// </summary>
	public class AssetTypeData
	{
		public int ID;
		public bool IsPcAsset;
		public bool IsInventoryType;
		public int OptionalFields;
		/// <summary>
		/// Only values above zero are sent on save.
		/// </summary>
		public int CustomFieldCollectionID;
        /// <summary>
        /// Text fields start as empty strings rather than null.
        /// </summary>
        public string Type = string.Empty;
        public string ScanID = string.Empty;
        public string ScanPassword = string.Empty;
        /// <summary>
        /// The SNMP community starts as "public", the common SNMP default.
        /// </summary>
        public string SnmpCommunity = "public";

        public bool TrackWarrantyInfo;
        public bool TrackMaintenanceInfo;
		/// <summary>
		/// All three notification recipients default to the asset owner.
		/// </summary>
		public AssetNotificationRecipient WarrantyWhoToNotify = AssetNotificationRecipient.Owner;
		public AssetNotificationRecipient MaintenanceWhoToNotify = AssetNotificationRecipient.Owner;
		public AssetNotificationRecipient LowUnitWhoToNotify = AssetNotificationRecipient.Owner;
        public int DefaultWarrantyInterval;
        public int DefaultMaintenanceInterval;
        public int WarrantyExpirationThreshold;
        public int MaintenanceExpirationThreshold;

        /// <summary>
        /// On save these are sent as NVarChar parameters declared with size 50.
        /// </summary>
        public string OtherWarrantyEmailRecips = string.Empty;
        public string OtherMaintenanceEmailRecips = string.Empty;
		public string OtherLowItemEmailRecips = string.Empty;
		/// <summary>
		/// Sent as a Decimal parameter with no declared size.
		/// </summary>
		public decimal LowUnitThreshold;
	}
}
