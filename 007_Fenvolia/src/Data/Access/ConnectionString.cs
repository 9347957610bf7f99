/*
 * Holds a SQL Server connection string in one SqlConnectionStringBuilder and converts it to and
 * from Base64 text of its UTF-16 bytes. Parse decodes if asked and then parses, the properties
 * read and write keywords of that builder, ToString gives the string back encoded or not, and
 * Validate tries to open a connection with it. Failures are not thrown: input that is not Base64
 * is parsed as it stands, and input the builder rejects leaves an empty builder.
 */
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using Fenvolia.LoggingManagement;

namespace Fenvolia.Data.Access 
{
	/// <summary>
	/// Wraps a SQL Server connection string and its optional encoded form.
	/// </summary>
	public class ConnectionString
	{
		public enum AuthenticationModeEnum {WindowsAuthentication, MixedModeAuthentication};
		private SqlConnectionStringBuilder _connectionBuilder;

		public ConnectionString()
		{
			_connectionBuilder = new SqlConnectionStringBuilder();
		}

		/// <summary>
		/// Decrypt returns its input unchanged when it is not Base64, so
		/// Parse("Server=a;Database=b", true) still parses the plain text, because the ';' makes
		/// FromBase64String fail.
		/// </summary>
		private ConnectionString(string conString, bool encrypted)
		{
			if (encrypted)
			{
				try
				{
					conString = Decrypt(conString);
				}
				catch (CryptographicException)
				{
				}
			}

			// A string the builder rejects, such as one with an unknown keyword, gives an empty
			// builder with every property at its default instead of an exception.
			try
			{
				ConnectionBuilder = new SqlConnectionStringBuilder(conString);
			}
			catch (ArgumentException)
			{
				ConnectionBuilder = new SqlConnectionStringBuilder();
			}
			catch (FormatException)
			{
				ConnectionBuilder = new SqlConnectionStringBuilder();
			}
		}

		/// <summary>
		/// Assumes encoded input; plain input still parses through the Decrypt fallback.
		/// </summary>
		public static ConnectionString Parse(string conString)
		{
			return new ConnectionString(conString, true);
		}

		public static ConnectionString Parse(string conString, bool encrypted)
		{
			return new ConnectionString(conString, encrypted);
		}

		private SqlConnectionStringBuilder ConnectionBuilder
		{
			get { return _connectionBuilder; }
			set { _connectionBuilder = value; }
		}

		public string Server
		{
			get { return ConnectionBuilder.DataSource; }
			set { ConnectionBuilder.DataSource = value; }
		}

		public string DatabaseName
		{
			get { return ConnectionBuilder.InitialCatalog; }
			set { ConnectionBuilder.InitialCatalog = value; }
		}

		public string UserName
		{
			get { return ConnectionBuilder.UserID; }
			set { ConnectionBuilder.UserID = value; }
		}

		public string Password
		{
			get { return ConnectionBuilder.Password; }
			set { ConnectionBuilder.Password = value; }
		}

		/// <summary>
		/// Takes the keyword (such as "User ID" or "Password") out of the connection string; a
		/// keyword that is not there is ignored.
		/// </summary>
		public void RemoveProperty(string keyword)
		{
			ConnectionBuilder.Remove(keyword);
		}

		public override string ToString()
		{
			return ConnectionBuilder.ConnectionString;
		}

		public string ToString(bool encrypt)
		{
			if (encrypt)
			{
				try
				{
					return	Encrypt(ToString());
				}
				catch
				{
					return ToString();
				}
			}
			else
			{
				return ToString();
			}
		}

		private string Decrypt(string input)
		{
			try
			{
				UnicodeEncoding encoding = new UnicodeEncoding();
				byte[] result = Convert.FromBase64String(input);
				return encoding.GetString(result);
			}
			catch 
			{
				return input;
			}
		}

		/// <summary>
		/// UTF-16 gives two bytes per character, so "ab" becomes four bytes and eight Base64
		/// characters; any failure returns the input.
		/// </summary>
		private string Encrypt(string input)
		{
			try
			{
				UnicodeEncoding encoding = new UnicodeEncoding();
				byte[] input2 = encoding.GetBytes(input);
				return Convert.ToBase64String(input2);
			}
			catch
			{
				return input;
			}
		}

		/// <summary>
		/// Opens a real connection with the plain string; any exception, from a wrong server to a
		/// failed login, gives false, and the finally closes the connection only if it was left
		/// open.
		/// </summary>
		public bool Validate()
		{
			SqlConnection testConnection = new SqlConnection();

			testConnection.ConnectionString = this.ToString();
			try
			{
				testConnection.Open();
				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (testConnection != null && testConnection.State != System.Data.ConnectionState.Closed)
				{
					testConnection.Close();
				}
			}
		}

		/// <summary>
		/// Gets or sets the type of authentication that should be used to connect to the database
		/// server.
		/// </summary>
		public AuthenticationModeEnum AuthenticationMode
		{
			// The builder's IntegratedSecurity defaults to false, so a new ConnectionString
			// reports MixedModeAuthentication.
			get
			{
				if (ConnectionBuilder.IntegratedSecurity == false)
				{
					return AuthenticationModeEnum.MixedModeAuthentication;
				}
				else
				{
					return AuthenticationModeEnum.WindowsAuthentication;
				}
			}
			// Any value other than WindowsAuthentication turns integrated security off; user name
			// and password are left as they are.
			set
			{
				if (value == AuthenticationModeEnum.WindowsAuthentication)
				{
					ConnectionBuilder.IntegratedSecurity = true;
				}
				else
				{
					ConnectionBuilder.IntegratedSecurity = false;
				}
			}
		}

	}
}
