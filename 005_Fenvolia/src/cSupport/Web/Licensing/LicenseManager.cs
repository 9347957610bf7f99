/*
 * Reads the application's license through the .NET component licensing framework and flattens it
 * into a plain LicenseDetails object. The class-level LicenseProvider attribute names the provider
 * that System.ComponentModel.LicenseManager.Validate uses for this type. Validate walks the
 * returned license's limits and copies each recognized kind into the details. It then copies the
 * license's own trial, expiry, organization and serial fields, and callers work only with the
 * returned details.
 */
using System;
using System.ComponentModel;
using Xheo.Licensing;

namespace Fenvolia.cSupport.Web.Licensing
{
    [LicenseProvider(typeof(ExtendedLicenseProvider))]
    public class LicenseManager
    {
        /// <summary>
        /// Shared instance that the parameterless Validate overload hands to the framework as the
        /// licensed object.
        /// </summary>
        static LicenseManager _manager = new LicenseManager();

        public struct InvalidReasons
        {
            public const string NEW_LICENSE_NEEDED =
                "The license file currently in use for this system is not valid for this verison of the application.";
        }

        public enum LicenseTypes { Full, Limited, LimitedMobile, AssetManagement, Null };

        public class LicenseDetails
        {
            private bool eudUsagePermitted = true;
            private bool hasMaintenanceLimit = false;
            /// <summary>
            /// These defaults hold when the license has no matching limit. A license without a
            /// FeaturesLimit reports Full. Without an EudLimit it permits EUD use with an
            /// approved-customer limit of 0, and without a SessionsLimit the rep session limit is
            /// 0.
            /// </summary>
            private LicenseTypes licenseType = LicenseTypes.Full;
            private bool isEval = false;
            private int customerEudAccessLimit = 0;
            private int repSessionLimit = 0;
            private string organization = string.Empty;
            private string serialNumber = string.Empty;
            private DateTime expirationDate = DateTime.MinValue;
            private DateTime maintenanceExpirationDate = DateTime.MinValue;

            public bool HasMaintenanceLimit
            {
                get { return hasMaintenanceLimit; }
                set { hasMaintenanceLimit = value; }
            }

            public bool MaintenanceIsCurrent 
            {
                // The comparison with the build date is strict. While no maintenance date has been
                // set the field stays DateTime.MinValue, and nothing is earlier than that, so the
                // result is false.
                get { return BuildInfo.BuildDate < this.maintenanceExpirationDate; }
            }

            public LicenseTypes LicenseType
            {
                get { return licenseType; }
                set { licenseType = value; }
            }
            
            public bool IsAssetManagementOnly
            {
                get { return (this.licenseType == LicenseTypes.AssetManagement); }
            }
                        
            public bool IsEval
            {
                get { return isEval; }
                set { isEval = value; }
            }

            public int CustomerEudAccessLimit
            {
                get { return customerEudAccessLimit; }
                set { customerEudAccessLimit = value; }
            }

            public bool EudUsagePermitted
            {
                get { return eudUsagePermitted; }
                set { eudUsagePermitted = value; }
            }

            public int RepSessionLimit
            {
                get { return repSessionLimit; }
                set { repSessionLimit = value; }
            }
            
            public string Organization
            {
                get { return organization; }
                set { organization = value; }
            }

            public string SerialNumber
            {
                get { return serialNumber; }
                set { serialNumber = value; }
            }

            public DateTime ExpirationDate
            {
                get { return expirationDate; }
                set { expirationDate = value; }
            }
            
            public DateTime MaintenanceExpirationDate
            {
                get { return maintenanceExpirationDate; }
                set { maintenanceExpirationDate = value; }
            }
        }
        
        public static LicenseManager.LicenseDetails Validate()
        {
            return Validate(typeof(LicenseManager), _manager);
        }

        public static LicenseManager.LicenseDetails Validate(Type type, object instance)
        {
            // The framework class is fully qualified because this class's own name hides it. The
            // framework call throws a LicenseException when no valid license can be granted, so
            // nothing below runs in that case.
            Xheo.Licensing.ExtendedLicense license = System.ComponentModel.LicenseManager.Validate(type, instance)
                as Xheo.Licensing.ExtendedLicense;

            LicenseDetails details = new LicenseDetails();

            // The checks are independent ifs rather than else-if, and each match overwrites the
            // earlier value. With two limits of the same kind, the last one in the collection
            // wins.
            foreach (Limit lmt in license.Limits)
            {
                if (lmt is FeaturesLimit)
                {
                    details.LicenseType = (lmt as FeaturesLimit).Type;
                }

                if (lmt is MaintenanceExpirationLimit)
                {
                    details.MaintenanceExpirationDate = (lmt as MaintenanceExpirationLimit).MaintenanceExpirationDate;
                    // This flag lets callers tell an explicit maintenance date apart from the
                    // MinValue default.
                    details.HasMaintenanceLimit = true;                   
                }
                
                if (lmt is SessionsLimit)
                {
                    details.RepSessionLimit = (lmt as SessionsLimit).Allowed;
                }

                if (lmt is EudLimit)
                {
                    details.EudUsagePermitted = (lmt as EudLimit).UsagePermitted;
                    details.CustomerEudAccessLimit = (lmt as EudLimit).NumberOfApprovedCustomers;
                }
            }

            // These values come from the license itself rather than from any limit, so they are
            // set whatever limits the license carries.
            details.IsEval = license.IsTrial;
            details.ExpirationDate = license.Expires;
            details.Organization = license.Organization;
            details.SerialNumber = license.SerialNumber;
            
            return details;
        }
    }
}
