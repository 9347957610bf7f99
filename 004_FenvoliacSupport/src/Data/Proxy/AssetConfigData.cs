/*
 * Holds asset tracking settings as public fields, pairing each warranty value with a matching
 * maintenance value: tracking flag, who to notify, default interval, other email and expiry
 * threshold.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class AssetConfigData
    {
        public bool TrackWarrantyInfo;
        public bool TrackMaintInfo;
        public AssetNotificationRecipient WarrantyWhoToNotify;
        public AssetNotificationRecipient MaintWhoToNotify;
        public int DefaultWarrantyInterval;
        public int DefaultMaintInterval;
        public string WarrantyOtherEmail;
        public string MaintOtherEmail;
        public int WarrantyExpiryThreshold;
        public int MaintExpiryThreshold;

    }
}
