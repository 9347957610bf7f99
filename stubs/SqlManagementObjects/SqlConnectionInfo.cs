// Stand-in for SQL Server Management Objects (SMO), written for this Linux build of Fenvolia c.Support:
// the parts of a connection to SQL Server, turned into a System.Data.SqlClient connection string.
using System.Data.SqlClient;

namespace Microsoft.SqlServer.Management.Common
{
	public class SqlConnectionInfo
	{
		private int _connectionTimeout = 15;

		public SqlConnectionInfo()
		{
		}

		public SqlConnectionInfo(string serverName, string userName, string password)
		{
			ServerName = serverName;
			UserName = userName;
			Password = password;
		}

		public string ServerName { get; set; }
		public string DatabaseName { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public bool UseIntegratedSecurity { get; set; }
		public string ApplicationName { get; set; }

		/// <summary>Seconds to wait for the connection to open.</summary>
		public int ConnectionTimeout
		{
			get { return _connectionTimeout; }
			set { _connectionTimeout = value; }
		}

		/// <summary>The System.Data.SqlClient connection string of these parts.</summary>
		public string ConnectionString
		{
			get
			{
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
				builder.DataSource = ServerName ?? string.Empty;
				if (!string.IsNullOrEmpty(DatabaseName)) builder.InitialCatalog = DatabaseName;
				if (UseIntegratedSecurity)
				{
					builder.IntegratedSecurity = true;
				}
				else
				{
					builder.UserID = UserName ?? string.Empty;
					builder.Password = Password ?? string.Empty;
				}
				if (!string.IsNullOrEmpty(ApplicationName)) builder.ApplicationName = ApplicationName;
				builder.ConnectTimeout = _connectionTimeout;
				return builder.ConnectionString;
			}
		}
	}
}
