/*
 * Holds synchronization settings for the Nab, Crm and Rdb sources, each switched by its own
 * enabled flag. String fields start as String.Empty rather than null, so they can be read or
 * concatenated before any values are loaded.
 */
using System;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class DirectorySyncConfigData
    {
        public bool NabEnabled;
        public string NabSearchRoot = String.Empty;
        public string NabUsername = String.Empty;
        public bool CrmEnabled;
        public bool CrmContractsEnabled;
        public string CrmServer = String.Empty;
        public string CrmDatabase = String.Empty;
        public string CrmSqlUsername = String.Empty;
        public string CrmUrl = String.Empty;
        public string CrmUserName = String.Empty;
        public bool RdbEnabled;
        public string RdbConnectionString = String.Empty;
        public string RdbQuery =  String.Empty;
        public Config.RdbColumData RdbColumData;
        public bool RdbEnableEUDAccess;
    }
}
