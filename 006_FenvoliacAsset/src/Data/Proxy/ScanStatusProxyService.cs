/*
 * Records one scan result (time, scan set, host and status) through the SAVE_SCAN_STATUS stored
 * procedure on the inherited data access service.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Config;

namespace Fenvolia.cAsset.Data.Proxy {
    public class ScanStatusProxyService : DataProxyService {
        /// <summary>
        /// Saves the status of a scanned host.
        /// </summary>
        /// <param name="scanTime">The time of the scan.</param>
        /// <param name="scanSet">The scan set name.</param>
        /// <param name="host">The scanned host.</param>
        /// <param name="status">The scan status.</param>
        public void SaveScanStatus(DateTime scanTime, string scanSet, string host, string status) {
            // Length 8 matches the DATETIME size the base class uses.
            das.AddParameter("@scanTime", ParameterDirection.Input, ParameterType.DateTime, 8, scanTime);
            das.AddParameter("@scanSet", ParameterDirection.Input, ParameterType.VarChar, 255, scanSet);
            das.AddParameter("@host", ParameterDirection.Input, ParameterType.VarChar, 255, host);
            das.AddParameter("@status", ParameterDirection.Input, ParameterType.VarChar, 255, status);
            das.Execute(CommandType.StoredProcedure, "SAVE_SCAN_STATUS");
            // Clears the four parameters so the next call on this proxy starts with an empty set.
            das.ClearParameters();
        }
    }
}
