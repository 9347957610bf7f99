using System;
using System.Data.SqlClient;
using System.Text;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The setup's SQL Server connection string. ToString(true) gives the encoded form that the
	/// web applications keep in their web.config (the UTF-16 bytes of the text as Base64), and
	/// Parse(text, true) reads it back; plain text parses as well.
	/// </summary>
	public class ConnectionString
	{
		public enum AuthenticationModeEnum { WindowsAuthentication, MixedModeAuthentication };

		private SqlConnectionStringBuilder _builder;

		public ConnectionString()
		{
			_builder = new SqlConnectionStringBuilder();
		}

		/// <summary>
		/// Text that is not a connection string gives an empty one rather than an error.
		/// </summary>
		private ConnectionString(string text, bool encoded)
		{
			if (encoded)
			{
				text = Decode(text);
			}

			try
			{
				_builder = new SqlConnectionStringBuilder(text ?? string.Empty);
			}
			catch (ArgumentException)
			{
				_builder = new SqlConnectionStringBuilder();
			}
			catch (FormatException)
			{
				_builder = new SqlConnectionStringBuilder();
			}
		}

		public static ConnectionString Parse(string text)
		{
			return new ConnectionString(text, true);
		}

		public static ConnectionString Parse(string text, bool encoded)
		{
			return new ConnectionString(text, encoded);
		}

		public string Server
		{
			get { return _builder.DataSource; }
			set { _builder.DataSource = value; }
		}

		public string DatabaseName
		{
			get { return _builder.InitialCatalog; }
			set { _builder.InitialCatalog = value; }
		}

		public string UserName
		{
			get { return _builder.UserID; }
			set { _builder.UserID = value; }
		}

		public string Password
		{
			get { return _builder.Password; }
			set { _builder.Password = value; }
		}

		/// <summary>
		/// Windows authentication is integrated security; mixed mode logs in with UserName and
		/// Password.
		/// </summary>
		public AuthenticationModeEnum AuthenticationMode
		{
			get
			{
				return _builder.IntegratedSecurity ? AuthenticationModeEnum.WindowsAuthentication : AuthenticationModeEnum.MixedModeAuthentication;
			}
			set
			{
				_builder.IntegratedSecurity = (value == AuthenticationModeEnum.WindowsAuthentication);
				if (_builder.IntegratedSecurity)
				{
					// A Windows login carries no SQL credentials.
					_builder.Remove("User ID");
					_builder.Remove("Password");
				}
			}
		}

		public override string ToString()
		{
			return _builder.ConnectionString;
		}

		public string ToString(bool encode)
		{
			return encode ? Encode(ToString()) : ToString();
		}

		private static string Encode(string text)
		{
			return Convert.ToBase64String(Encoding.Unicode.GetBytes(text));
		}

		/// <summary>
		/// Text that is not Base64 of UTF-16 is taken as plain.
		/// </summary>
		private static string Decode(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			try
			{
				string decoded = Encoding.Unicode.GetString(Convert.FromBase64String(text));
				return decoded.IndexOf('=') >= 0 ? decoded : text;
			}
			catch (FormatException)
			{
				return text;
			}
		}
	}
}
