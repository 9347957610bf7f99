/*
 * Reads and writes inventory scan records through the inherited das data access object. Saving a
 * scan clears the asset's old data rows, inserts the asset through a separate AssetProxyService,
 * and then stores a serialized copy of the asset as a history row. The read methods build text
 * queries that resolve string IDs against lookup tables. They turn the rows into stubs, history
 * objects or software titles, and always close the reader in a finally block. Stored-procedure
 * calls add parameters to das first and clear them in finally, so the next call on the same object
 * starts with an empty parameter list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Fenvolia.cAsset.Data.Proxy.Generated;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy
{
    /// <summary>
    /// Holds one software row. Identifier is a running number from 1 that the readers below assign
    /// in read order, not a database key.
    /// </summary>
    public class InventoryScanSoftwareTitle
    {
        private int _identifier;

        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        private string _title;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _publisher;

        public string Publisher
        {
            get { return _publisher; }
            set { _publisher = value; }
        }

        private string _version;

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

    }

    public class InventoryScanProxyService : DataProxyService
    {
        /// <summary>
        /// Inserts the inventory scan for the asset and returns the asset identifier of the inserted asset
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <returns></returns>
        public int Insert(Asset asset)
        {
            int val = 0;

            try
            {
                // Old data rows are removed by asset key before the insert, so a rescan replaces
                // the stored rows. DeleteDataForAsset swallows its own failures, so the insert
                // still runs if that delete fails.
                DeleteDataForAsset(asset);
                // The using block disposes the asset proxy as soon as its insert returns, before
                // the serialized copy is saved through this object's own das.
                using (AssetProxyService proxyService = new AssetProxyService())
                {
                    val = proxyService.Insert(asset);
                }
                // Runs only after a successful insert. If it throws, the exception is rethrown and
                // the caller gets no identifier, even though the asset row was already inserted.
                SaveSerializedAsset(asset);
            }
            catch 
            {
                val = 0;
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }

            return val;
        }

        public IDataReader GetSchemaForQuery(string query)
        {
            try
            {
                // Any failure here returns null instead of throwing, so callers must test the
                // result for null.
                return das.GetSchema(CommandType.Text, query);
            }
            catch
            {
                return null;
            }

        }

        public InventoryScanStubCollection GetFilteredScans(string[] scanIdentifiersToIgnore)
        {
            // Each descriptive column is looked up from COMPUTER_SYSTEM_STRINGS. Owner and name
            // fall back to the asset's own CONTACT and NAME through ISNULL. The left joins keep
            // assets that have no computer system row, and their looked-up columns come back NULL.
            StringBuilder sql = new StringBuilder("SELECT A.ID, A.[KEY] AS SCAN_KEY, ");
            sql.Append("ISNULL((SELECT VALUE FROM COMPUTER_SYSTEM_STRINGS WHERE ID=cs.ID_PRIMARY_OWNER_NAME_STRING), A.CONTACT) AS 'PRIMARY_OWNER_NAME', ");
            sql.Append("(SELECT VALUE FROM COMPUTER_SYSTEM_STRINGS WHERE ID=cs.ID_USER_NAME_STRING) AS 'USER_NAME', ");
            sql.Append("ISNULL((SELECT VALUE FROM COMPUTER_SYSTEM_STRINGS WHERE ID=cs.ID_NAME_STRING), A.NAME) AS 'NAME', ");
            sql.Append("(SELECT VALUE FROM COMPUTER_SYSTEM_STRINGS WHERE ID=cs.ID_MANUFACTURER_STRING) AS 'MANUFACTURER', ");
            sql.Append("(SELECT VALUE FROM COMPUTER_SYSTEM_STRINGS WHERE ID=cs.ID_MODEL_STRING) AS 'MODEL', ");
            sql.Append("(SELECT VALUE FROM OPERATING_SYSTEM_STRINGS WHERE ID=os.ID_SERIAL_NUMBER_STRING) AS 'SERIAL_NUMBER', ");
            sql.Append("A.GUID AS 'GUID' ");
            sql.Append("FROM ASSET AS A ");
            sql.Append("LEFT OUTER JOIN COMPUTER_SYSTEM AS cs ON cs.ID_ASSET = A.ID ");
            sql.Append("LEFT OUTER JOIN OPERATING_SYSTEM AS os ON cs.ID_ASSET = os.ID_ASSET");
            

            // if there are IDs to ignore then modify the SQL string
            if (scanIdentifiersToIgnore.Length > 0)
            {
                // Only entries that int.TryParse accepts are kept, and each is rewritten from the
                // parsed int. For example, {"12", "abc", " 7"} becomes "12, 7", so each list item
                // reaching the query is a formatted integer. A null array throws at the Length
                // check above.
                List<string> identifiers = new List<string>();
                foreach (string scanIdentifier in scanIdentifiersToIgnore)
                {
                    int parsedIdentifier;
                    if (int.TryParse(scanIdentifier, out parsedIdentifier))
                    {
                        identifiers.Add(parsedIdentifier.ToString());
                    }
                }

                // If nothing parses, for example {"abc"}, no WHERE clause is added and every scan
                // is returned.
                if (identifiers.Count > 0)
                {
                    sql.Append(" WHERE A.ID NOT IN (");
                    sql.Append(string.Join(", ", identifiers.ToArray()));
                    sql.Append(")");
                }
            }

            IDataReader reader;

            das.Execute(CommandType.Text, sql.ToString(), out reader);

            InventoryScanStubCollection stubs = new InventoryScanStubCollection();

            try
            {
                while (reader.Read())
                {
                    InventoryScanStub stub = new InventoryScanStub();

                    // The first column is cast straight to int. The other columns go through
                    // GetValueFromReader, and its third argument is the fallback passed for that
                    // column.
                    stub.Identifier = (int)reader[0];
                    stub.ScanKey = DataAccessHelper.GetValueFromReader(reader, "SCAN_KEY", "");
                    stub.PrimaryOwnerName = DataAccessHelper.GetValueFromReader(reader, "PRIMARY_OWNER_NAME", "");
                    stub.UserName = DataAccessHelper.GetValueFromReader(reader, "USER_NAME", "");
                    stub.ComputerName = DataAccessHelper.GetValueFromReader(reader, "NAME", "");
                    stub.Manufacturer = DataAccessHelper.GetValueFromReader(reader, "MANUFACTURER", "");
                    stub.Model = DataAccessHelper.GetValueFromReader(reader, "MODEL", "");
                    stub.SerialNumber = DataAccessHelper.GetValueFromReader(reader, "SERIAL_NUMBER", "");
                    // Guid.Empty is the fallback passed for GUID, rather than an empty string.
                    stub.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", Guid.Empty);

                    stubs.Add(stub);
                }
            }
            finally
            {
                // The reader is closed even if a cast above throws, so the connection behind it
                // isn't left holding an open reader.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return stubs;
        }

        public string GetMachineNameForScan(int scanIdentifier)
        {
            // The machine name prefers the computer system name string and falls back to
            // ASSET.NAME. The identifier is appended as an int, so only its digits reach the
            // query, for example "WHERE A.ID=42".
            string sql = "SELECT ISNULL((SELECT VALUE FROM COMPUTER_SYSTEM_STRINGS WHERE ID=CS.ID_NAME_STRING), A.NAME) AS 'NAME' " +
                "FROM ASSET AS A LEFT OUTER JOIN COMPUTER_SYSTEM CS ON CS.ID_ASSET = A.ID " +
                "WHERE A.ID=";

            sql += scanIdentifier;

            // The result stays string.Empty when no asset row matches the identifier.
            string machine = string.Empty;
            IDataReader reader;

            das.Execute(CommandType.Text, sql.ToString(), out reader);

            try
            {
                if (reader.Read())
                {
                    // Only the first row is used. The value is cast directly to string, so a NULL
                    // name would throw here rather than return empty.
                    machine = (string)reader["NAME"];
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return machine;
        }

        public List<InventoryScanHistory> GetHistoryForScan(int scanIdentifier)
        {
            // Delegates with an empty filter, which adds nothing after the asset condition.
            return GetHistoryForScan(scanIdentifier, string.Empty);
        }

        public List<InventoryScanHistory> GetHistoryForScan(int scanIdentifier, string whereClause)
        {
            // A non-empty whereClause is inserted as "AND " + clause after the asset condition.
            // For example, 42 and "X = 1" give "WHERE ISD.ID_ASSET = 42 AND X = 1". Rows come back
            // newest first, and the machine name falls back to ASSET.NAME when no name string
            // joins.
            string sql = String.Format(@"
                SELECT ISD.ID, ISD.DT_CREATED, ISNULL(CSS.VALUE, A.NAME) AS 'MACHINE_NAME' 
                FROM INVENTORY_SCAN_DATA AS ISD
                LEFT OUTER JOIN COMPUTER_SYSTEM AS CS
                ON ISD.ID_ASSET = CS.ID_ASSET
                LEFT OUTER JOIN COMPUTER_SYSTEM_STRINGS AS CSS
                ON CS.ID_NAME_STRING = CSS.ID
                LEFT OUTER JOIN ASSET AS A
                ON A.ID = ISD.ID_ASSET
                WHERE ISD.ID_ASSET =  {0} {1} 
                ORDER BY ISD.DT_CREATED DESC", 
                 scanIdentifier.ToString(), string.IsNullOrEmpty(whereClause) ? string.Empty : string.Format("AND {0} ",whereClause));

            IDataReader reader;

            this.das.Execute(CommandType.Text, sql.ToString(), out reader);

            List<InventoryScanHistory> scans = new List<InventoryScanHistory>();

            try
            {
                while (reader.Read())
                {
                    InventoryScanHistory scan = new InventoryScanHistory();

                    scan.Identifier = (int)reader[0];
                    // Set from the argument, not read from the row; the WHERE clause makes every
                    // row belong to this asset anyway.
                    scan.InventoryScanIdentifier = scanIdentifier;
                    scan.ScanDate = (DateTime)reader[1];
                    // ToString on a DBNull value yields an empty string, so a missing name becomes
                    // "" instead of throwing.
                    scan.MachineName = (reader["MACHINE_NAME"]).ToString();

                    scans.Add(scan);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return scans;
        }

        public InventoryScanHistory GetHistoricalScan(int historicalScanIdentifier)
        {
            // Defaults to loading and deserializing the stored scan blob.
            return GetHistoricalScan(historicalScanIdentifier, true);
        }

        public InventoryScanHistory GetHistoricalScan(int historicalScanIdentifier, bool includeAssetData)
        {
            // Zero or negative identifiers return null at once, before any parameter is added to
            // das.
            if (historicalScanIdentifier <= 0)
                return null;

            IDataReader reader = null;

            try
            {
                // These parameters stay on das until the finally block clears them. That happens
                // on every exit, including the early returns inside the try.
                this.das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, historicalScanIdentifier);
                this.das.AddParameter("@includeScanData", ParameterDirection.Input, ParameterType.Bit, 1, includeAssetData);

                // The procedure receives the id and the includeAssetData flag as a bit.
                this.das.Execute(CommandType.StoredProcedure, "GET_INVENTORY_SCAN_DATA_BY_ID", out reader);

                if (reader.Read())
                {
                    InventoryScanHistory history = new InventoryScanHistory();

                    // A failed cast or deserialization returns null instead of a half-filled
                    // history object; the outer finally still closes the reader and clears
                    // parameters.
                    try
                    {
                        history.Identifier = (int)reader["ID"];
                        history.ScanDate = (DateTime)reader["DT_CREATED"];
                        history.InventoryScanIdentifier = (int)reader["ID_ASSET"];
                        history.MachineName = (reader["MACHINE_NAME"]).ToString();

 
                        if (includeAssetData)
                        {
                            // The blob column is cast to byte[] and rebuilt into an Asset only
                            // when it was requested.
                            history.Asset = Asset.Deserialize((byte[])reader["SCAN_DATA"]);
                        }
                    }
                    catch
                    {
                        return null;
                    }

                    return history;
                }

                // Reached when the procedure returns no row for the id.
                return null;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (this.das != null)
                {
                    das.ClearParameters();
                }
            }
        }

        public List<InventoryScanHistory> GetAllHistoricalScans()
        {
            // Loads every history row with its blob and no filter.
            return GetAllHistoricalScans(true, string.Empty);
        }

        public List<InventoryScanHistory> GetAllHistoricalScans(string whereClause)
        {
            // Keeps the blob load on and passes the caller's filter through.
            return GetAllHistoricalScans(true, whereClause);
        }

        public List<InventoryScanHistory> GetAllHistoricalScans(bool includeAssetData,string whereClause)
        {
            List<InventoryScanHistory> retVal = new List<InventoryScanHistory>();
            
            IDataReader reader = null;

            try
            {
                // Inner joins drop history rows whose asset has no computer system row or name
                // string, unlike the left joins in GetHistoryForScan. SCAN_DATA is selected only
                // when includeAssetData is true, and a non-empty whereClause is prefixed with "
                // WHERE ". There is no ORDER BY, so row order is whatever the database returns.
                string sqlSelect = string.Format(@"
                    SELECT	ISD.ID, ISD.ID_ASSET, ISD.DT_CREATED, CSS.VALUE AS 'MACHINE_NAME'{0}
                    FROM	INVENTORY_SCAN_DATA AS ISD
                    INNER JOIN COMPUTER_SYSTEM AS CS
                    ON ISD.ID_ASSET = CS.ID_ASSET
                    INNER JOIN COMPUTER_SYSTEM_STRINGS AS CSS
                    ON CS.ID_NAME_STRING = CSS.ID
                    {1}", includeAssetData ? ", SCAN_DATA" : string.Empty,
                          string.IsNullOrEmpty(whereClause) ? string.Empty : string.Format(" WHERE {0}",whereClause));
               
                this.das.Execute(CommandType.Text,sqlSelect, out reader);

                while (reader.Read())
                {
                    InventoryScanHistory history = new InventoryScanHistory();

                    // These casts are not wrapped in a catch, so one bad row throws out of the
                    // method. The finally block still closes the reader, but no partial list is
                    // returned.
                    history.Identifier = (int)reader["ID"];
                    history.ScanDate = (DateTime)reader["DT_CREATED"];
                    history.InventoryScanIdentifier = (int)reader["ID_ASSET"];
                    history.MachineName = (reader["MACHINE_NAME"]).ToString();

                    if (includeAssetData)
                    {
                        history.Asset = Asset.Deserialize((byte[])reader["SCAN_DATA"]);
                    }

                    retVal.Add(history);
                }

                return retVal;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (this.das != null)
                {
                    das.ClearParameters();
                }
            }
        }

        public InventoryScanHistory GetMostRecentHistoryForScan(int inventoryScanIdentifier)
        {
            // Defaults to not loading the scan blob.
            return GetMostRecentHistoryForScan(inventoryScanIdentifier, false);
        }

        public InventoryScanHistory GetMostRecentHistoryForScan(int inventoryScanIdentifier, bool includeScanData)
        {
            // TOP 1 with ORDER BY DT_CREATED DESC picks the newest history row for the asset.
            // MACHINE_NAME is not selected, so the returned object's MachineName is left unset.
            StringBuilder sql = new StringBuilder("SELECT TOP 1 ID, ID_ASSET, DT_CREATED");
            if (includeScanData)
            {
                sql.Append(", SCAN_DATA");
            }
            sql.Append(" FROM INVENTORY_SCAN_DATA WHERE ID_ASSET = ");
            sql.Append(inventoryScanIdentifier.ToString());
            sql.Append(" ORDER BY DT_CREATED DESC");

            IDataReader reader;

            das.Execute(CommandType.Text, sql.ToString(), out reader);

            try
            {
                if (reader.Read())
                {
                    InventoryScanHistory history = new InventoryScanHistory();

                    try
                    {
                        history.Identifier = (int)reader["ID"];
                        history.ScanDate = (DateTime)reader["DT_CREATED"];
                        history.InventoryScanIdentifier = (int)reader["ID_ASSET"];

                        if (includeScanData)
                        {
                            history.Asset = Asset.Deserialize((byte[])reader["SCAN_DATA"]);
                        }
                    }
                    catch
                    {
                        // Any cast or deserialization failure gives null, the same result as when
                        // no row exists.
                        return null;
                    }

                    return history;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // Reached only when the asset has no history rows.
            return null;
        }

        public void DeleteInventoryScan(int inventoryScanIdentifier)
        {
            // The parameter is added outside the try, but the finally block still clears it after
            // the procedure runs. Exceptions from DELETE_ASSET are caught and dropped, so the
            // method returns normally either way.
            das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, inventoryScanIdentifier);

            try
            {
                das.Execute(CommandType.StoredProcedure, "DELETE_ASSET");
            }
            catch
            {
            }
            finally
            {
                das.ClearParameters();
            }
        }

        /// <summary>
        /// Gets the scan errors if any scan errors are found.
        /// </summary>
        /// <returns></returns>
        public DataSet GetScanErrors()
        {
            DataSet dataSet = null;
            // das fills the DataSet with one table named SCAN_STATUS, ordered oldest scan time
            // first.
            das.Execute(CommandType.Text, "SELECT * FROM SCAN_STATUS ORDER BY SCANTIME ASC", "SCAN_STATUS", out dataSet);
            return dataSet;
        }

        /// <summary>
        /// Purges the elapsed inventory scan log.
        /// </summary>
        /// <param name="elapsedDaysSinceCreation">The elapsed days since creation.</param>
        public void PurgeInventoryScanLog(int elapsedDaysSinceCreation)
        {
            // DATEDIFF with Day counts calendar-day boundaries crossed. With 7, a row is deleted
            // once its SCANTIME is seven or more day boundaries back. With 0, every row is
            // deleted, including today's.
            das.Execute(CommandType.Text, "DELETE FROM SCAN_STATUS WHERE DATEDIFF( Day, SCANTIME, CURRENT_TIMESTAMP ) >= " + elapsedDaysSinceCreation + ";");
        }

        /// <summary>
        /// Clears all the scan errors regardless of when they were created.
        /// </summary>
        public void ClearScanErrors()
        {
            // Deletes every SCAN_STATUS row with no time condition.
            das.Execute(CommandType.Text, "DELETE FROM SCAN_STATUS");
        }

        /// <summary>
        /// Deletes the stored data rows for the asset that is about to be updated.
        /// </summary>
        /// <param name="asset">The asset whose data is to be removed.</param>
        private void DeleteDataForAsset(Asset asset)
        {
            try
            {
                // Exceptions from the procedure are swallowed so Insert can go on. ClearParameters
                // in finally keeps @assetKey from leaking into SaveSerializedAsset, which adds its
                // own parameters to the same das.
                das.AddParameter("@assetKey", ParameterDirection.Input, ParameterType.String, 8000, asset.Key);
                das.Execute(CommandType.StoredProcedure, "DELETE_DATA_FOR_ASSET");
            }
            catch
            {
            }
            finally
            {
                das.ClearParameters();
            }
        }

        /// <summary>
        /// Saves the serialized asset as a blob in the inventory scan data table.
        /// </summary>
        /// <param name="asset">The asset to be serialized and whose data you want to save.</param>
        private void SaveSerializedAsset(Asset asset)
        {
            try
            {
                das.AddParameter("@assetKey", ParameterDirection.Input, ParameterType.String, 8000, asset.Key);
                // The timestamp is the local DateTime.Now at save time, not a UTC value.
                das.AddParameter("@timeStamp", ParameterDirection.Input, ParameterType.DateTime, 8, DateTime.Now);
                das.AddParameter("@scan", ParameterDirection.Input, ParameterType.Binary, 0, asset.Serialize());
                // The fixed value 15 is passed as @maxScanHistory on every save.
                das.AddParameter("@maxScanHistory", ParameterDirection.Input, ParameterType.Int, 4, 15);

                das.Execute(CommandType.StoredProcedure, "SAVE_INVENTORY_SCAN_DATA");
            }
            finally
            {
                // There is no catch here, so a failed save reaches Insert, which rethrows it after
                // this finally clears the parameters.
                das.ClearParameters();
            }
        }

        public List<InventoryScanSoftwareTitle> GetDistinctInventoryScanSoftware()
        {
            List<InventoryScanSoftwareTitle> retVal = new List<InventoryScanSoftwareTitle>();

            // DISTINCT applies to the title, publisher and version triple together, so the same
            // software found on many assets yields one entry.
            StringBuilder sql = new StringBuilder("SELECT DISTINCT ");
            sql.Append("(SELECT VALUE FROM SOFTWARE_TITLE_STRINGS WHERE ID=ID_NAME_STRING) AS 'TITLE', ");
            sql.Append("(SELECT VALUE FROM SOFTWARE_TITLE_STRINGS WHERE ID=ID_PUBLISHER_STRING) AS 'PUBLISHER', ");
            sql.Append("(SELECT VALUE FROM SOFTWARE_TITLE_STRINGS WHERE ID=ID_VERSION_STRING) AS 'VERSION' ");
            sql.Append("FROM SOFTWARE_TITLE");

            IDataReader reader = null;
            
            try
            {
                das.Execute(CommandType.Text, sql.ToString(), out reader);
                if (reader != null)
                {
                    // The first Read decides whether there are any rows; the do/while then handles
                    // that row and all the rest. Numbers are given in read order, so three rows
                    // get 1, 2 and 3, and the numbers may differ between calls.
                    if (reader.Read())
                    {
                        InventoryScanSoftwareTitle softwareTitle = null;
                        int identifier = 1;

                        do
                        {
                            softwareTitle = new InventoryScanSoftwareTitle();

                            softwareTitle.Identifier = identifier++;
                            softwareTitle.Title = DataAccessHelper.GetValueFromReader(reader, "TITLE", string.Empty);
                            softwareTitle.Publisher = DataAccessHelper.GetValueFromReader(reader, "PUBLISHER", string.Empty);
                            softwareTitle.Version = DataAccessHelper.GetValueFromReader(reader, "VERSION", string.Empty);

                            retVal.Add(softwareTitle);
                        }
                        while (reader.Read());
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return retVal;
        }

        public List<InventoryScanSoftwareTitle> GetDistinctInventoryScanSoftwarePerMachine()
        {
            List<InventoryScanSoftwareTitle> retVal = new List<InventoryScanSoftwareTitle>();

            // COMPUTER_NAME is part of the DISTINCT set, so the same title on two machines gives
            // two rows. TOP 1 picks a single computer system row per asset for the name lookup.
            StringBuilder sql = new StringBuilder("SELECT DISTINCT ");
            sql.Append("(SELECT VALUE FROM COMPUTER_SYSTEM_STRINGS WHERE ID=");
            sql.Append("(SELECT TOP 1 ID_NAME_STRING FROM COMPUTER_SYSTEM WHERE COMPUTER_SYSTEM.ID_ASSET = SOFTWARE_TITLE.ID_ASSET)) AS 'COMPUTER_NAME', ");
            sql.Append("(SELECT VALUE FROM SOFTWARE_TITLE_STRINGS WHERE ID=ID_NAME_STRING) AS 'TITLE', ");
            sql.Append("(SELECT VALUE FROM SOFTWARE_TITLE_STRINGS WHERE ID=ID_PUBLISHER_STRING) AS 'PUBLISHER', ");
            sql.Append("(SELECT VALUE FROM SOFTWARE_TITLE_STRINGS WHERE ID=ID_VERSION_STRING) AS 'VERSION' ");
            sql.Append("FROM SOFTWARE_TITLE");

            IDataReader reader = null;

            try
            {
                das.Execute(CommandType.Text, sql.ToString(), out reader);
                if (reader != null)
                {
                    if (reader.Read())
                    {
                        InventoryScanSoftwareTitle softwareTitle = null;
                        // Numbering restarts at 1 on every call, just as in
                        // GetDistinctInventoryScanSoftware.
                        int identifier = 1;

                        do
                        {
                            softwareTitle = new InventoryScanSoftwareTitle();

                            softwareTitle.Identifier = identifier++;
                            softwareTitle.Title = DataAccessHelper.GetValueFromReader(reader, "TITLE", string.Empty);
                            softwareTitle.Publisher = DataAccessHelper.GetValueFromReader(reader, "PUBLISHER", string.Empty);
                            softwareTitle.Version = DataAccessHelper.GetValueFromReader(reader, "VERSION", string.Empty);

                            retVal.Add(softwareTitle);
                        }
                        while (reader.Read());
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return retVal;
        }
    }
}
