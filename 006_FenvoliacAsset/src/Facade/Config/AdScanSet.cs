/*
 * A scan set whose hosts come from an Active Directory search. The root path, LDAP filter and
 * optional credentials stored here are handed to AdUtilities.GetDnsHostNames on every read of
 * IScanSet.Hosts, so the host list is recomputed each time. The WMI credentials and scan
 * definitions come from the ScanSet base.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using Fenvolia.cAsset.Utilities;
using Fenvolia.cAsset.Facade.Config;

namespace Fenvolia.cAsset.Facade.Config {
    /// <summary>
    /// Scan set based on an Active Directory.
    /// </summary>
    [Serializable]
    public class AdScanSet : ScanSet, IScanSet {
        private bool adImpersonate;
        private string adUsername;
        private string adPassword;
        private string adRootPath;
        private bool adScanUsingQuery;
        private string adQuery;

        public AdScanSet(string name) {
            // Impersonation starts on, and the strings start empty rather than null.
            this.name = name; this.adImpersonate = true;
            this.adUsername = string.Empty; this.adPassword = string.Empty; this.adRootPath = string.Empty;
            this.adQuery = string.Empty;
        }

        public bool AdImpersonate {
            get { return this.adImpersonate; }
            set { this.adImpersonate = value; }
        }

        public string AdUsername {
            get { return this.adUsername; }
            set {
                // Blank or whitespace-only input is stored as null, and anything else is trimmed,
                // so "  svc " becomes "svc".
                adUsername =
                    ((value == null) ||
                    (value == String.Empty) ||
                    (value.Trim().Length == 0)) ? null : value.Trim();
            }
        }
        public string AdPassword {
            get { return this.adPassword; }
            set {
                adPassword =
                    ((value == null) ||
                    (value == String.Empty) ||
                    (value.Trim().Length == 0)) ? null : value.Trim();
            }
        }
        public string AdRootPath {
            get { return this.adRootPath; }
            set { this.adRootPath = value; }
        }

        public bool AdScanUsingQuery {
            get { return this.adScanUsingQuery; }
            set { this.adScanUsingQuery = value; }
        }

        public string AdQuery {
            get {
                // An empty or blank stored filter falls back to one matching all computer objects.
                // Otherwise line breaks are removed, so a filter typed over several lines becomes
                // one line.
                if (this.adQuery == null || this.adQuery == string.Empty || this.adQuery.Trim().Length == 0) {
                    return "(&(objectCategory=computer))";
                }
                return this.adQuery.Replace(System.Environment.NewLine, "").Trim();
            }
            set {
                // Normalizes on write the same way the getter does, so after any assignment the
                // field is never blank.
                this.adQuery = 
                    (value == null || value == string.Empty || value.Trim().Length == 0) ? 
                    "(&(objectCategory=computer))" : value.Replace(System.Environment.NewLine, "").Trim();
            }
        }


        #region IScanSet Members

        string[] IScanSet.Hosts {
            get {
                // With AdImpersonate true the stored AD username and password are passed; with it
                // false, null credentials are passed instead.
                if (this.adImpersonate) {
                    return AdUtilities.GetDnsHostNames(this.adRootPath, this.adQuery, this.adUsername, this.adPassword);
                }
                else {
                    return AdUtilities.GetDnsHostNames(this.adRootPath, this.adQuery, null, null);
                }
            }
        }

        /// <summary>
        /// The IScanSet credentials are the WMI ones from the base class, not the AD ones.
        /// </summary>
        string IScanSet.Username {
            get { return this.wmiUsername; }
        }

        string IScanSet.Password {
            get { return this.wmiPassword; }
        }

        string IScanSet.IdentifierString {
            get { return Identifier; }
        }

        ScanDefCollection IScanSet.ScanDefinitions {
            get { return this.scanDefinitions; }
        }
        #endregion
    }
}
