/*
 * Wraps an SMO Server around a connection that is built either from a parsed connection string or,
 * when parsing yields null, from the separate server, database and credential fields. The
 * constructor does all of the work, so the Server and its ConnectionContext are ready once it
 * returns. Setting the name or credential properties afterwards does not rebuild the connection.
 * Informational messages the server sends on that connection are split into lines and written to
 * the log service.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Fenvolia.cSupport.Setup;
using System.Data.SqlClient;

namespace Fenvolia.Data.Access
{
    public class SmoConnection
    {
        private string _serverName;
        private string _databaseName;
        private string _userName;
        private string _password;
        private bool _useIntegratedSecurity;
        private ConnectionString _connectionString;
        private Microsoft.SqlServer.Management.Smo.Server _server;

        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        public string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public bool UseIntegratedSecurity
        {
            get { return _useIntegratedSecurity; }
            set { _useIntegratedSecurity = value; }
        }

        public ConnectionString ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public Microsoft.SqlServer.Management.Smo.Server Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// Parsing comes first. A non-null result takes the connection-string path, and the
        /// field-based branch below is skipped entirely.
        /// </summary>
        public SmoConnection(string connectionString)
        {
            _connectionString = Fenvolia.Data.Access.ConnectionString.Parse(connectionString);
            ServerConnection sc;

            if (_connectionString != null)
            {
                sc = new ServerConnection();
                // The timeout is read from application settings and applies to each statement run
                // through this connection.
                sc.StatementTimeout = global::Fenvolia.cSupport.Setup.Properties.Settings.Default.StatementTimeout;
                sc.ConnectionString = _connectionString.ToString();
            }
            else
            {
                SqlConnectionInfo connectionInfo = new SqlConnectionInfo();
                connectionInfo.ConnectionTimeout = global::Fenvolia.cSupport.Setup.Properties.Settings.Default.StatementTimeout;

                // On the field-based path, the server and database names are required. The user
                // name and password are also required unless integrated security is on. If any of
                // these checks fails, the constructor throws before any connection object is
                // created.
                if (_serverName == string.Empty
                    || _databaseName == string.Empty
                    || (!_useIntegratedSecurity && (_userName == string.Empty || _password == string.Empty)))
                {
                    throw new Exception("Connection parameters were not initialized");
                }
                connectionInfo.ServerName = _serverName;
                connectionInfo.DatabaseName = _databaseName;
                connectionInfo.UserName = _userName;
                connectionInfo.Password = _password;
                connectionInfo.UseIntegratedSecurity = _useIntegratedSecurity;

                sc = new ServerConnection(connectionInfo);
            }
            _server = new Microsoft.SqlServer.Management.Smo.Server(sc);
            // InfoMessage is hooked right after the Server is built, so server messages such as
            // PRINT output or warnings from every later command reach the log.
            _server.ConnectionContext.InfoMessage += new SqlInfoMessageEventHandler(ConnectionContext_InfoMessage);
        }

        private void ConnectionContext_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            // Split treats each newline character as its own separator. With a "\r\n" newline, the
            // message "a\r\nb" yields "a", "" and "b", and all three pieces, the empty one
            // included, become log entries such as "SqlInfoMessage: a".
            string[] messages = e.Message.Split(Environment.NewLine.ToCharArray());
            foreach (string message in messages)
            {
                string entryMessage = string.Format("{0}: {1}", "SqlInfoMessage", message);
                LogService.AddEntryToLog(entryMessage);
            }
        }
    }
}
