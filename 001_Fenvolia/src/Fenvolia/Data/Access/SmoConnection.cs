/*
 * Builds an SMO Server object for a SQL Server database, either from a full connection string or
 * from separate server, database, credential and security fields. Both parameterised constructors
 * call EstablishConnection at once, so Server is set when they return. With the parameterless
 * constructor the caller must set the properties and call EstablishConnection before using Server.
 * When a parsed connection string is present it takes precedence over the separate fields.
 */
using System;
using Microsoft.SqlServer.Management.Common;

namespace Fenvolia.Data.Access
{
    public class SmoConnection
    {
        private string _serverName;
        private string _databaseName;
        private string _userName;
        private string _password;
        private Boolean _useIntegratedSecurity;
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

        public Boolean UseIntegratedSecurity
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

        #region Constructor

        /// <summary>
        /// Leaves Server null until the caller sets the fields and calls EstablishConnection.
        /// </summary>
        public SmoConnection()
		{
		}

        public SmoConnection(string serverName, string databaseName, string userName, string password, string useIntegratedSecurity)
        {
            _serverName = serverName;
            _databaseName = databaseName;
            _userName = userName;
            _password = password;
            // TryParse accepts only "true" or "false" in any letter case, so "True" turns
            // integrated security on, while "1", "yes" or null leave it false.
            Boolean.TryParse(useIntegratedSecurity, out _useIntegratedSecurity);
            EstablishConnection();
        }

        public SmoConnection(string connectionString)
        {
            // Once _connectionString is set, EstablishConnection takes its first branch and
            // ignores the separate fields and their validation.
            this._connectionString = ConnectionString.Parse(connectionString);
            EstablishConnection();
        }

        #endregion


        // ------------------------------------
        //  EstablishConnection Method          
        // ------------------------------------

        public void EstablishConnection()
        {
            ServerConnection serverConnection;

            if (_connectionString != null)
            {
                serverConnection = new ServerConnection();

                serverConnection.ConnectionString = _connectionString.ToString();
            }
            else
            {
                SqlConnectionInfo connectionInfo = new SqlConnectionInfo();

                // The timeout is set only on the field-based path; a connection string supplies
                // its own settings.
                connectionInfo.ConnectionTimeout = 300;

                // The server and database names must not be empty strings. User name and password
                // are required only when integrated security is off.
                if (_serverName == string.Empty ||
                    _databaseName == string.Empty ||
                    (_useIntegratedSecurity == false &&
                     (_userName == string.Empty || _password == string.Empty)))
                {
                    throw new Exception("Connection parameters were not initialized");
                }

                connectionInfo.ServerName = _serverName;
                connectionInfo.DatabaseName = _databaseName;
                connectionInfo.UserName = _userName;
                connectionInfo.Password = _password;
                connectionInfo.UseIntegratedSecurity = _useIntegratedSecurity;

                serverConnection = new ServerConnection(connectionInfo);
            }

            // Each call replaces any earlier Server, so calling it again after changing fields or
            // ConnectionString rebuilds the connection.
            _server = new Microsoft.SqlServer.Management.Smo.Server(serverConnection);
        }
    }
}
