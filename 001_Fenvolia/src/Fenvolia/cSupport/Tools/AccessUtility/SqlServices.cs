/*
 * Gives Windows directory accounts a SQL Server login and database access by running scripts
 * through SMO against master, and lists the SQL Server instances installed on the local machine.
 * CreateSQLServerAccount resolves the account's objectSid to a login name, creates the login with
 * GrantLogin, then hands over to GrantDBAccess. GrantDBAccess queries sp_helplogins, skips
 * databases the login is already mapped to, checks that each remaining database exists, and runs
 * one batch that adds a database user with db_owner membership. Every script opens a new
 * SmoConnection from the connection string. ExecuteSQL turns any exception into false, while
 * ExecuteSql returns a DataSet and lets exceptions through. Values placed into SQL text are
 * escaped first, and connection strings are traced with the password masked.
 */
namespace Fenvolia.cSupport.Tools.AccessUtility
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Data;
    using System.Diagnostics;
    using System.DirectoryServices;
    using System.Text;
    using Fenvolia.Data.Access;
    using Microsoft.SqlServer.Management.Smo;
    using Microsoft.Win32;
    using Microsoft.Win32.Security;

    class SqlServices
    {
        /// <summary>
        /// The registry lists the default instance under this name, and that instance is addressed
        /// by the machine name alone.
        /// </summary>
        private const string MicrosoftReservedInstanceNameConst = "MSSQLSERVER";  //Reserved word by Microsoft for local default instance name

        /// <summary>
        /// Runs sp_grantlogin and then sp_revokelogin for the same account in one script. The
        /// result is true only if the whole script ran without an exception.
        /// </summary>
        public static bool TryGrantLogin(DirectoryEntry user, ConnectionString connectionString)
        {
            const string sql = @"
                        -- sp_grantlogin
                        -- Creates a SQL Server login.
                        -- The Windows user or group must be qualified with a Windows domain name in the form Domain\User
                        EXEC sp_grantlogin @loginame='{0}'
                        GO

                        -- sp_revokelogin
                        -- Removes a SQL Server login.
                        -- The Windows user or group must be qualified with a Windows domain name in the form Domain\User
                        EXEC sp_revokelogin @loginame='{0}'
                        GO";

            // The login name comes from the account's binary objectSid rather than from its
            // directory path.
            var sid = new Sid((byte[])user.Properties["objectSid"].Value);
            var userName = sid.CanonicalName;
            var sqlScript = string.Format(sql, EscapeSqlLiteral(userName));
            return ExecuteSQL(sqlScript, connectionString);
        }

        public static void CreateSQLServerAccount(DirectoryEntry user, ConnectionString connectionString, Dictionary<string, bool> databasesToGrantAccess)
        {
            Trace.WriteLine(string.Format("{0}.{1} called.", MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            Trace.WriteLine(string.Format("  User: {0}", user.Path));
            Trace.WriteLine(string.Format("  ConnectionString: {0}", HidePassword(connectionString.ToString())));

            // Get the CanonincalName for the user
            var sid = new Sid((byte[])user.Properties["objectSid"].Value);
            var userName = sid.CanonicalName;
            Trace.WriteLine(string.Format("  CanonicalName: {0}", userName));

            // The copy keeps the caller's dictionary unchanged when GrantDBAccess marks entries
            // false. The copy compares keys case-sensitively, so database names from sp_helplogins
            // must match exactly.
            var dbsToGrant = new Dictionary<string, bool>();
            foreach (var kvp in databasesToGrantAccess) dbsToGrant.Add(kvp.Key, kvp.Value);

            // The login must exist before sp_grantdbaccess can map it into a database. GrantLogin
            // throws on failure, so no database access is attempted without a login.
            GrantLogin(userName, connectionString);
            GrantDBAccess(userName, connectionString, dbsToGrant);
        }
        /// <summary>
        /// A value of true in the dictionary means the login still needs access to that database.
        /// The method sets an entry to false when a mapping is found, then scripts a grant for
        /// every entry still true.
        /// </summary>
        private static void GrantDBAccess(string userName, ConnectionString connectionString, Dictionary<string, bool> databasesToGrantAccess)
        {
            Trace.WriteLine(string.Format("{0}.{1} called.", MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));

            var escapedUserName = EscapeSqlLiteral(userName);
            // sp_helplogins returns two result sets: the matching logins and their per-database
            // mappings. The code needs both, because it indexes Tables[1].
            var sqlScript = string.Format("sp_helplogins @LoginNamePattern='{0}'", escapedUserName);
            Trace.WriteLine(string.Format("  Execute sql to get logins:"));
            Trace.WriteLine(string.Format("    {0}", sqlScript));

            var dataset = ExecuteSql(sqlScript, connectionString);
            TraceTables(dataset);

            Trace.WriteLine(string.Format("    results tables ({0}):", dataset.Tables.Count));
            var loginsTable = dataset.Tables[0];
            var dbLoginsTable = dataset.Tables[1];
            Trace.WriteLine(string.Format("    results table 1 ({0}):", loginsTable.Rows.Count));
            Trace.WriteLine(string.Format("    results table 2 ({0}):", dbLoginsTable.Rows.Count));

            // compare the results to the dbs we need to grant access to
            foreach (DataRow row in dbLoginsTable.Rows)
            {
                // The second result set has one row per database mapping, and its DBName column
                // names the database.
                var db = row["DBName"].ToString();
                if (databasesToGrantAccess.ContainsKey(db))
                {
                    // it is in the list, set it to nonsetting in the dictionary
                    databasesToGrantAccess[db] = false;
                }
            }
            var sql = new StringBuilder();
            foreach (var kvp in databasesToGrantAccess)
            {
                Trace.WriteLine(string.Format("  Grant db access to '{0}'? '{1}'", kvp.Key, kvp.Value));
                // Entries the caller passed as false are skipped as well as those that are already
                // mapped.
                if (kvp.Value)
                {
                    // this login does not have access to this database, grant the access
                    //  first, verify db exists
                    var verifyDbScript = string.Format(@"
                        IF NOT EXISTS (SELECT name FROM dbo.sysdatabases WHERE name = N'{0}')
                        begin
                            RAISERROR('The {0} database does not exist.', 20, 127) with log
                        end
                        GO", EscapeSqlLiteral(kvp.Key));
                    var dbVerified = ExecuteSQL(verifyDbScript, connectionString);
                    if (dbVerified)
                    {
                        // db exists so grant access
                        sql.AppendFormat("USE [{0}]{1}", EscapeSqlIdentifier(kvp.Key), System.Environment.NewLine);
                        // Each database adds a USE, sp_grantdbaccess and sp_addrolemember triple,
                        // and all the triples run together in one script.
                        sql.AppendFormat("EXEC sp_grantdbaccess @loginame='{0}'{1}", escapedUserName, System.Environment.NewLine);
                        sql.AppendFormat("EXEC sp_addrolemember @rolename='db_owner', @membername='{0}'{1}", escapedUserName, System.Environment.NewLine);
                    }
                }
            }
            // The batch is empty when every entry was passed as false, was already mapped, or
            // failed verification.
            if (sql.Length == 0)
            {
                Trace.WriteLine(string.Format("  '{0}' already has access to the databases", userName));
                return;
            }
            
            Trace.WriteLine(string.Format("  Running grant db access statements.", sql));
            var success = ExecuteSQL(sql.ToString(), connectionString);
            Trace.WriteLine(string.Format("    Success = {0}", success));
            // On failure the script is traced and an exception is thrown. The login created
            // earlier by GrantLogin is not removed by this code.
            if (!success)
            {
                Trace.WriteLine(string.Empty);
                Trace.WriteLine(sql.ToString());
                Trace.WriteLine(string.Empty);
                throw new ApplicationException(string.Format("Failed to create SQL Login '{0}'", userName));
            }
        }

        private static void GrantLogin(string userName, ConnectionString connectionString)
        {
            const string sql = @"
                        -- sp_grantlogin
                        -- Creates a SQL Server login.
                        -- The Windows user or group must be qualified with a Windows domain name in the form Domain\User
                        EXEC sp_grantlogin @loginame='{0}'
                        GO";

            var sqlScript = string.Format(sql, EscapeSqlLiteral(userName));
            var success = ExecuteSQL(sqlScript, connectionString);
            if (!success)
                throw new ApplicationException("GrantLogin failed!");
        }

        /// <summary>
        /// Each call builds a new SmoConnection and runs the script against master without reading
        /// results. Any exception from connecting or executing is traced and reported as false
        /// instead of being thrown.
        /// </summary>
        public static bool ExecuteSQL(string sqlScript, ConnectionString connectionString)
        {
            Trace.WriteLine("  opening connection to database");

            try
            {
                Trace.WriteLine("Connecting to database: " + HidePassword(connectionString.ToString()));
                Trace.WriteLine("Execute sql statement: " + sqlScript);

                var _dbConnection = new SmoConnection(connectionString.ToString());
                // Statements start in master's context, so scripts that target another database
                // switch with USE.
                _dbConnection.Server.Databases["master"].ExecuteNonQuery(sqlScript);

                Trace.WriteLine("Execution successful");

                return true;
            }
            catch (Microsoft.SqlServer.Management.Smo.SmoException ex)
            {
                Trace.WriteLine("Failed to execute the sql script - smo exception." + System.Environment.NewLine + "Error:" + System.Environment.NewLine + ex.ToString());
                return false;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Trace.WriteLine("Failed to execute the sql script - sql exception." + System.Environment.NewLine + "Error:" + System.Environment.NewLine + ex.ToString());
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Failed to execute the sql script." + System.Environment.NewLine + "Error:" + System.Environment.NewLine + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Differs from ExecuteSQL only in letter case. It returns one DataTable per result set and
        /// lets exceptions propagate to the caller.
        /// </summary>
        private static DataSet ExecuteSql(string sqlScript, ConnectionString connectionString)
        {
            Trace.WriteLine(string.Format("{0}.{1} called.", MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            Trace.WriteLine(string.Format("  connectionString: {0}", HidePassword(connectionString == null ? null : connectionString.ToString())));
            Trace.WriteLine(string.Format("  sqlScript:{0}", System.Environment.NewLine));
            Trace.WriteLine(sqlScript);

            var _dbConnection = new SmoConnection(connectionString.ToString());
            var results = _dbConnection.Server.Databases["master"].ExecuteWithResults(sqlScript);

            Trace.WriteLine(string.Format("{0}.{1} exited.", MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name));
            return results;
        }

        /// <summary>
        /// Doubles single quotes so the value can be placed inside a SQL string literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // A null value comes back unchanged; for example, x'y becomes x''y.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets so the value can be placed inside a bracketed SQL identifier.
        /// </summary>
        private static string EscapeSqlIdentifier(string value)
        {
            // Only the closing bracket ends a bracketed identifier, so a]b becomes a]]b and
            // opening brackets are left alone.
            return value == null ? value : value.Replace("]", "]]");
        }

        /// <summary>
        /// Returns the connection string with its password masked, for tracing.
        /// </summary>
        private static string HidePassword(string connectionString)
        {
            // A null or empty string is returned unchanged.
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;

            try
            {
                // Rebuilding through SqlConnectionStringBuilder can normalise key names and order
                // in the traced text. A string the builder cannot parse is replaced by a fixed
                // placeholder, so the raw text is never traced.
                var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
                // Strings without a password, such as integrated-security ones, keep their
                // settings and only pass through the rebuild.
                if (!string.IsNullOrEmpty(builder.Password))
                    builder.Password = "*****";
                return builder.ToString();
            }
            catch (Exception)
            {
                return "(connection string hidden)";
            }
        }

        /// <summary>
        /// Write out the tables to the open connection.
        /// </summary>
        /// <param name="dataset"></param>
        private static void TraceTables(DataSet dataset)
        {
            // Writes each table's name, column names and rows. Cells are left-aligned in
            // 22-character columns and longer values are not cut.
            Trace.WriteLine("Content of Tables ...\r\n");

            foreach (DataTable dataTable in dataset.Tables)
            {
                Trace.WriteLine("TableName = " + dataTable.TableName);
                Trace.WriteLine(string.Format("{0}", "---------"));

                Trace.WriteLine("Columns ...\r\n");

                foreach (DataColumn dataColumn in dataTable.Columns)
                {
                    Trace.Write(string.Format("{0,-22}", dataColumn.ColumnName));
                }
                Trace.WriteLine(string.Empty);

                Trace.WriteLine(string.Format("\r\nNumber of rows = {0}", dataTable.Rows.Count.ToString()));

                Trace.WriteLine("Rows ...\r\n");

                // Write the table
                foreach (DataRow row in dataTable.Rows)
                {
                    foreach (var item in row.ItemArray)
                    {
                        Trace.Write(string.Format("{0,-22}", item.ToString()));
                    }
                    Trace.WriteLine(string.Empty);
                }
                Trace.WriteLine(string.Empty);
            }
        }

        /// <summary>
        /// Get all the SQL Servers running on the local machine
        /// </summary>
        /// <returns>Collection of string objects representing all the SQL Servers on the local machine</returns>
        public static List<string> GetLocalSQLServers()
        {
            // Reads the InstalledInstances value from HKLM. A missing key, or a value that is not
            // a string array, yields an empty list.
            var sqlServers = new List<string>();

            // Get instances from the registry
            var key = Registry.LocalMachine;
            const string keyName = @"SOFTWARE\Microsoft\Microsoft SQL Server";
            var softwareKey = key.OpenSubKey(keyName);

            if (softwareKey != null)
            {
                object value = softwareKey.GetValue("InstalledInstances");

                // A multi-string registry value comes back as string[]; any other type makes the
                // cast yield null.
                var instances = value as string[];
                if (instances != null)
                {
                    var machineName = Environment.MachineName;

                    foreach (string instance in instances)
                    {
                        var completeInstanceName = string.Empty;
                        // For example, on machine HOST with instances MSSQLSERVER and SQLEXPRESS,
                        // the list is "HOST" and "HOST\SQLEXPRESS".
                        if (instance == MicrosoftReservedInstanceNameConst)
                            completeInstanceName = machineName;
                        else
                            completeInstanceName = machineName + @"\" + instance;
                        
                        sqlServers.Add(completeInstanceName);
                    }
                }
            }

            return sqlServers;
        }

	}
}
