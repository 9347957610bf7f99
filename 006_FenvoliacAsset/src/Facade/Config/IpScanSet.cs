/*
 * A scan set whose hosts are computed from IP ranges. Every included range is expanded through
 * IpUtilities.GetIpAddressRange into a list without duplicates, and then every address produced by
 * an excluded range is removed. The list is rebuilt on each read of IScanSet.Hosts.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using Fenvolia.cAsset.Utilities;
using Fenvolia.cAsset.Facade.Config;

namespace Fenvolia.cAsset.Facade.Config {
    /// <summary>
    /// Scan set based on a range of IP addresses.
    /// </summary>
    [Serializable]
    public class IpScanSet : ScanSet, IScanSet {
        private IpAddressRange[] ipAddressesIncluded;
        private IpAddressRange[] ipAddressesExcluded;
        public IpScanSet(string name) {
            this.name = name;
        }
        public IpAddressRange[] IpAddressesIncluded {
            get { return this.ipAddressesIncluded; }
            set { this.ipAddressesIncluded = value; }
        }
        public IpAddressRange[] IpAddressesExcluded {
            get { return this.ipAddressesExcluded; }
            set { this.ipAddressesExcluded = value; }
        }
        #region IScanSet Members

        string[] IScanSet.Hosts {
            get {
                // Order follows first appearance across the included ranges. A null include list
                // gives an empty array.
                ArrayList hosts = new ArrayList();
                if (ipAddressesIncluded != null) {
                    foreach (IpAddressRange ip in ipAddressesIncluded) {
                        // Ranges with a null or empty start or end are skipped instead of being
                        // expanded.
                        if (ip.StartAddress != null && ip.StartAddress != String.Empty && ip.StartAddress.Length > 0 &&
                            ip.EndAddress != null && ip.EndAddress != String.Empty && ip.EndAddress.Length > 0) {
                            string[] ips = IpUtilities.GetIpAddressRange(ip.StartAddress, ip.EndAddress);
                            foreach (string ipAddress in ips) {
                                // The linear IndexOf keeps each address once even when ranges
                                // overlap, at a cost that grows with the square of the list size.
                                if (hosts.IndexOf(ipAddress) == -1)
                                    hosts.Add(ipAddress);
                            }
                        }
                    }
                }
                if (ipAddressesExcluded != null && ipAddressesExcluded.Length > 0) {
                    foreach (IpAddressRange ip in ipAddressesExcluded) {
                        if (ip.StartAddress != null && ip.StartAddress != String.Empty && ip.StartAddress.Length > 0 &&
                            ip.EndAddress != null && ip.EndAddress != String.Empty && ip.EndAddress.Length > 0) {
                            string[] ips = IpUtilities.GetIpAddressRange(ip.StartAddress, ip.EndAddress);
                            foreach (string ipAddress in ips) {
                                // Matching is by exact string, so an excluded address removes only
                                // an included one written the same way. Example: if the includes
                                // yield a, b, c and an exclude yields b and d, the result is a, c.
                                if (hosts.IndexOf(ipAddress) != -1) {
                                    hosts.RemoveAt(hosts.IndexOf(ipAddress));
                                }
                            }
                        }
                    }
                }
                return (string[])hosts.ToArray(typeof(string));
            }
        }

        string IScanSet.Username {
            get { return this.wmiUsername; }
        }

        string IScanSet.Password {
            get { return this.wmiPassword; }
        }

        ScanDefCollection IScanSet.ScanDefinitions {
            get { return this.scanDefinitions; }
        }

        string IScanSet.IdentifierString {
            get { return this.identifier; }
        }
        #endregion
    }
}
