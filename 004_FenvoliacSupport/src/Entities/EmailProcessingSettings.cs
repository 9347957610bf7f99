/*
 * Holds the settings for reading mail from an incoming server: SSL use, server name, account
 * credentials, port and timeout. Every property is a plain get/set over a private field with no
 * validation, so null strings and zero or negative numbers are stored as given. A new instance
 * starts with false, null strings and 0.
 */
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities
{
	public class EmailProcessingSettings
	{
		#region Constructors
		public EmailProcessingSettings()
		{
		}		
		#endregion

		#region Variables
		private bool _useSSL;
		private string _incomingMailServer;
		private string _accountUserName;
		private string _accountPassword;
		private int _mailServerPortNumber;
		private int _mailServerTimeout;

		#endregion

		#region Properties

		public bool UseSSL
		{
			get
			{
				return _useSSL;
			}
			set
			{
				_useSSL = value;
			}
		}

		public string ServerName
		{
			get
			{
				return _incomingMailServer;
			}
			set
			{
				_incomingMailServer = value;
			}
		}

		public string UserName
		{
			get
			{
				return _accountUserName;
			}
			set
			{
				_accountUserName = value;
			}
		}

		public string Password
		{
			get
			{
				return _accountPassword;
			}
			set
			{
				_accountPassword = value;
			}
		}

		public int PortNumber
		{
			get
			{
				return _mailServerPortNumber;
			}
			set
			{
				_mailServerPortNumber = value;
			}
		}

		public int MailServerTimeOut
		{
			get
			{
				return _mailServerTimeout;
			}
			set
			{
				_mailServerTimeout = value;
			}
		}
		#endregion

	}

}
