/*
 * Holds settings for three synchronization sources, labelled NAB, CRM and RDB, in internal fields
 * filled elsewhere in the assembly and exposed through read-only properties. The two password
 * fields hold Base64 text, and their getters return the UTF-8 decoding rather than the stored
 * value. The RDB column mapping is kept as an RdbColumData object.
 */
using System;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class SyncronizationConfig
	{
		#region Private Members
		// NAB Synchronization variables
		internal bool nabSyncEnabled;
		internal string nabSearchRoot = "";
		internal string nabUsername = "";
		/// <summary>
		/// Holds Base64 text that NABPassword decodes on each read, so whatever assigns this field
		/// must store the encoded form.
		/// </summary>
		internal string nabPassword = "";

		// CRM Synchronization variables
		internal bool crmSyncEnabled;
		internal string crmServerAddress = "";
		internal string crmDatabaseName = "";
		internal string crmSqlUserName = "";
		/// <summary>
		/// Stored in Base64 like nabPassword and decoded by CRMSqlPassword.
		/// </summary>
		internal string crmSqlPassword = "";

		// RDB Synchronization variables
		internal bool rdbSyncEnabled;
		internal string rdbConnectionString = "";
		internal string rdbQuery = "";
		/// <summary>
		/// Stays null until assigned; RDBColumData returns it as is.
		/// </summary>
		internal RdbColumData rdbColumData;
		internal bool rdbEudAccessEnabled;
		#endregion

		#region Public Accessors
		public bool NABSyncEnabled
		{
			get
			{
				return nabSyncEnabled;
			}
		}

		public string NABSearchRoot
		{
			get
			{
				return nabSearchRoot;
			}
		}

		public string NABUsername
		{
			get
			{
				return nabUsername;
			}
		}

		public string NABPassword
		{
			get
			{
				// Decoded on every call. A value that is not valid Base64 throws FormatException.
				return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(nabPassword));
			}
		}

		public bool CRMSyncEnabled
		{
			get
			{
				return crmSyncEnabled;
			}
		}

		public string CRMServerAddress
		{
			get
			{
				return crmServerAddress;
			}
		}

		public string CRMDatabaseName
		{
			get
			{
				return crmDatabaseName;
			}
		}

		public string CRMSqlUserName
		{
			get
			{
				return crmSqlUserName;
			}
		}

		/// <summary>
		/// Uses the same decoding as NABPassword and has the same failure on a stored value that is
		/// not valid Base64.
		/// </summary>
		public string CRMSqlPassword
		{
			get
			{
				return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(crmSqlPassword));
			}
		}

		public bool RDBSyncEnabled
		{
			get
			{
				return rdbSyncEnabled;
			}
		}

		public bool RDBEudAccessEnabled
		{
			get
			{
				return rdbEudAccessEnabled;
			}
		}

		public string RDBConnectionString
		{
			get
			{
				return rdbConnectionString;
			}
		}

		public string RDBQuery
		{
			get
			{
				return rdbQuery;
			}
		}

		public RdbColumData RDBColumData
		{
			get
			{
				return rdbColumData;
			}
		}
		#endregion
	}
}
