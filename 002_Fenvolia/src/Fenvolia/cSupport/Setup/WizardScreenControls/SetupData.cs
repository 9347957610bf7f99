/*
 * Holds the choices and detected facts that the setup wizard gathers, in one mutable object whose
 * screens read and write it through properties. Most properties only store a field. A few derive
 * their value on read: component folders built from the application folder, the detected Windows
 * server version, process bitness, the installer's creation time, and whether a command-line
 * switch turned the version check off. Properties marked with the Logging attribute are the ones
 * LogSettings writes to the setup log and GetNameValueSettings returns as name and value text,
 * both found by reflection at call time. Both methods read through the getters, so lazy defaults
 * and detection run as a side effect.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Principal;
using System.DirectoryServices;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.ServiceProcess;
using FENVOLIA.Setup.Win;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Fenvolia.cSupport.Web.Licensing;

namespace Fenvolia.cSupport.Setup.WizardScreenControls
{
	/// <summary>
	/// No property checks its value against another. The ApplicationFilePath setter's trailing
	/// separator is what lets most component path getters append a folder name by plain
	/// concatenation.
	/// </summary>
	public class SetupData
	{
		#region Members
		//General Settings
		private bool _handleRepClient;
        private bool _handleMobileRepClient;
		private bool _handleUserClient;
        /// <summary>
        /// Starts true, so a database backup is chosen unless a screen clears it.
        /// </summary>
        private bool _backupDatabase = true;
		private bool _handleDatabase;
        private bool _handleSurveyClient;

		//Information Settings
		private SetupType _setupType;
		/// <summary>
		/// The ApplicationFilePath setter keeps this either empty or ending in a directory
		/// separator. The RepClient, MobileRepClient, UserClient and SurveyClient path getters rely
		/// on that.
		/// </summary>
		private string _appFilePath = "";
		private string _licenseFilePath = "";
		private string _repClientUrl;
		/// <summary>
		/// Left empty, it reads back as localhost through DatabaseServerName.
		/// </summary>
		private string _databaseServerName = "";
		private string _databaseUserName = "";
		private string _databasePassword = "";
        /// <summary>
        /// Default virtual directory names, used until a screen stores others.
        /// </summary>
        private string _repVirtualDir = "Rep";
        private string _mobileRepVirtualDir = "Mobile";
		private string _userVirtualDir = "User";
        private string _surveyVirtualDir = "Survey";
		/// <summary>
		/// The constructor replaces this empty start at once with the product version plus a fourth
		/// part. For example, a product version of 9.1.0 becomes 9.1.0.0.
		/// </summary>
		private string _targetVersionNumber = "";
		private string _currentInstallVersionNumber = "";
		/// <summary>
		/// Keeps its default until ServerVersion detects a match; see that getter for when
		/// detection reruns.
		/// </summary>
		private SupportedServerVersions _serverVersion;
		private bool _is64bit;
		private string _sqlServerVersion = string.Empty;
		private string _webSiteID = "";
		private string _applicationPoolID = "";
		private string _newWebUserName = "";
		private string _newWebUserFullName = "";
		private string _newWebUserDescription = "";
		private string _newWebUserPassword = "";
		private bool _createNewWebUserAccount = false;
		private string _errorMessage = "";
		/// <summary>
		/// Null until a screen picks an existing account. Logging then shows an empty value for it,
		/// because the nested Path lookup is skipped on null.
		/// </summary>
		private DirectoryEntry _existingWebUser;
		private string _existingWebUserPassword = "";
		private bool _createNewServiceUserAccount = false;
		private string _newServiceUserName = "";
		private string _newServiceUserFullName = "";
		private string _newServiceUserDescription = "";
		private string _newServiceUserPassword = "";
		private DirectoryEntry _existingServiceUser;
		private string _existingServiceUserPassword = "";
		private bool _addToPreviousInstallation;
		private bool _isEvalLicense;
		/// <summary>
		/// Starts at Null, so no license type is known until a license screen stores one.
		/// </summary>
		private LicenseManager.LicenseTypes _licenseType = LicenseManager.LicenseTypes.Null;
		private string _organizationName;
		private string _serialNumber;
		private ErrorType _ErrorType;
		private string _installerCreationDate;
		/// <summary>
		/// Stays null until set; no getter creates a default for it.
		/// </summary>
		private ConnectionString _connectionString;
        /// <summary>
        /// Both reporting choices start true, so installing and upgrading reporting are chosen by
        /// default.
        /// </summary>
        private bool _installSqlReporting = true;
        private bool _upgradeSqlReporting = true;
        private string _reportingServerEdition;
        /// <summary>
        /// Default report server address on the local machine, used until a screen stores another.
        /// </summary>
        private string _reportServerUrl = "http://localhost/ReportServer";
        /// <summary>
        /// Stays null until WarningMessage is first read, which creates it.
        /// </summary>
        private StringBuilder _warningMessage;
        private bool _errorOccurred;
        /// <summary>
        /// These log paths get defaults on first read. The main log defaults to empty, and the
        /// others to fixed file names under the startup folder.
        /// </summary>
        private string _logFilePath;
        private string _errorLogFilePath;
        private string _traceLogFilePath;
        private string _sqlReportingLogFilePath;
        /// <summary>
        /// Starts as Invalid until a license check stores another state.
        /// </summary>
        private LicenseStates _licenseState = LicenseStates.Invalid;
        private bool _goBoom;
        private bool _activeLDAPDefinitionsExist;
        private bool _crmContractsInUse;

		#endregion

		#region Constructors

		/// <summary>
		/// Summary description for SetupData.
		/// </summary>
		public SetupData()
		{
			// The version this setup installs, as the review screen names it.
			_targetVersionNumber = SetupUtility.GetProductVersion() + ".0";
		}

		#endregion

		#region Information Accessor/Mutator

		/// <summary>
		/// Gets/Sets the HandleRepClient boolean.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public bool HandleRepClient
		{
			get
			{
				return _handleRepClient;
			}
			set
			{
				_handleRepClient = value;
			}
		}

        [FENVOLIA.Setup.Win.Logging]
        public bool HandleSurveyClient
        {
            get
            {
                return _handleSurveyClient;
            }
            set
            {
                _handleSurveyClient = value;
            }
        }

		/// <summary>
		/// Gets the RepClientFilePath
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string RepClientFilePath
		{
			get
			{
				// An empty application folder gives an empty path rather than a bare folder name.
				// Otherwise the name is appended directly, relying on the setter's trailing
				// separator: C:\Apps\ gives C:\Apps\RepClient\, which also ends in a separator.
				if (this.ApplicationFilePath.Equals(""))
				{
					return "";
				}
				else
					return this.ApplicationFilePath + "RepClient" + Path.DirectorySeparatorChar;
			}
			
		}

        [FENVOLIA.Setup.Win.Logging]
        public string MobileRepClientFilePath
        {
            get
            {
                // Same rule as RepClientFilePath: C:\Apps\ gives C:\Apps\MobileRepClient\, and an
                // empty application folder gives an empty string.
                if (this.ApplicationFilePath.Equals(""))
                {
                    return "";
                }
                else
                    return this.ApplicationFilePath + "MobileRepClient" + Path.DirectorySeparatorChar;
            }
        }

        [FENVOLIA.Setup.Win.Logging]
        public string UtilitiesFilePath
        {
            get
            {
                // Unlike the other component paths, this uses Path.Combine. So C:\Apps\ gives
                // C:\Apps\Utilities with no trailing separator, and a file name must be combined
                // with it rather than concatenated.
                if(this.ApplicationFilePath.Equals(string.Empty))
                {
                    return string.Empty;
                }

                return System.IO.Path.Combine(this.ApplicationFilePath, "Utilities");
            }
        }

		/// <summary>
		/// Gets and sets the HandleUserClient boolean.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public bool HandleUserClient
		{
			get
			{
				return _handleUserClient;
			}
			set
			{
				_handleUserClient = value;
			}
		}

		/// <summary>
		/// Gets the UserClientFilePath
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string UserClientFilePath
		{
			get
			{
				// Same rule as the other client paths: C:\Apps\ gives C:\Apps\UserClient\.
				if (this.ApplicationFilePath.Equals(""))
				{
					return "";
				}
				else
					return this.ApplicationFilePath + "UserClient" + Path.DirectorySeparatorChar;
			}
		}

        [FENVOLIA.Setup.Win.Logging]
        public string SurveyClientFilePath
        {
            get
            {
                // Same rule again: C:\Apps\ gives C:\Apps\SurveyClient\, and an empty application
                // folder stays empty.
                if (this.ApplicationFilePath.Equals(""))
                {
                    return "";
                }
                else
                    return this.ApplicationFilePath + "SurveyClient" + Path.DirectorySeparatorChar;
            }
        }

		/// <summary>
		/// Gets/Sets the back up database boolean
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public bool BackupDatabase
		{
			get
			{
				return _backupDatabase;
			}
			set
			{
				_backupDatabase = value;
			}
		}

		/// <summary>
		/// Gets/Sets the HandleDatabase boolean.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public bool HandleDatabase
		{
			get
			{
				return _handleDatabase;
			}
			set
			{
				_handleDatabase = value;
			}
		}

        /// <summary>
        /// Provides the MobileRepClient website and settings.
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public bool HandleMobileRepClient
        {
            get
            {
                return _handleMobileRepClient;
            }
            set
            {
                _handleMobileRepClient = value;
            }
        }

		/// <summary>
		/// Gets and sets the DatabaseServerName
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string DatabaseServerName
		{
			get
			{
				// Empty or whitespace-only names, including the initial empty field, read back as
				// localhost. For example, after setting "  " this returns localhost while the
				// field still holds the blanks.
				if (_databaseServerName.Trim() == "")
				{
					return "localhost";
				}
				else
					return _databaseServerName;
			}
			set
			{
				_databaseServerName = value;
			}
		}

		/// <summary>
		/// Gets and sets the DatabaseUserName
		/// </summary>
		public string DatabaseUserName
		{
			get
			{
				// Carries no Logging attribute, so LogSettings and GetNameValueSettings leave the
				// user name out.
				return _databaseUserName;
			}	 
			set
			{
				_databaseUserName = value;
			}
		}

		/// <summary>
		/// Gets and sets the DatabasePassword
		/// </summary>
		public string DatabasePassword
		{
			get
			{
				// Carries no Logging attribute, so neither reflection method reads or writes the
				// password.
				return _databasePassword;
			}
			set
			{
				_databasePassword = value;
			}
		}

		/// <summary>
		/// Gets and sets the SetupType selected by the User.
		/// ie. New Install, Upgrade, Merge, etc.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public SetupType SetupType
		{
			get
			{
				return _setupType;
			}
			set
			{
				_setupType = value;
			}
		}

        /// <summary>
        /// Gets and sets the filepath of the application file
        /// in which c.Support should be installed.
        /// </summary>
        [FENVOLIA.Setup.Win.Logging()]
        public string ApplicationFilePath
        {
            get
            {
                // Guards against a null field so callers get a string. The setter itself cannot
                // store null, because it calls Trim on the value first.
                if (_appFilePath == null)
                {
                    _appFilePath = string.Empty;
                }

                return _appFilePath;
            }
            set
            {
                // Whitespace-only input is stored as empty, which the component path getters treat
                // as no folder chosen.
                if (value.Trim().Equals(string.Empty))
                {
                    _appFilePath = string.Empty;
                    return;
                }
                else
                {
                    // Adds the separator when it is missing, so C:\Apps and C:\Apps\ both store
                    // C:\Apps\. This keeps the later folder-name concatenation correct.
                    if (!value.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    {
                        value += System.IO.Path.DirectorySeparatorChar;
                    }

                    _appFilePath = value;
                }
            }
        }

		/// <summary>
		/// Gets and sets the LicenseFilePath
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string LicenseFilePath
		{
			get
			{
				return _licenseFilePath;
			}
			set
			{
				_licenseFilePath = value;
			}
		}

        /// <summary>
        /// ReportServer url prefix
        /// </summary>
        public string RepClientUrl
        {
            get
            {
				// The field has no initializer, so the first read turns null into empty and stores
				// it. A null set later is turned into empty on the next read.
				if (_repClientUrl == null)
				{
					_repClientUrl = string.Empty;
				}

                return _repClientUrl;
            }
            set
            {
                _repClientUrl = value;
            }
        }

        /// <summary>
        /// Report virtual directory
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public string RepVirtualDirectory
        {
            get
            {
                return _repVirtualDir;
            }
            set
            {
                _repVirtualDir = value;
            }
        }

        [FENVOLIA.Setup.Win.Logging]
        public string MobileRepVirtualDirectory
        {
            get
            {
                return _mobileRepVirtualDir;
            }
            set
            {
                _mobileRepVirtualDir = value;
            }
        }
        
		/// <summary>
        /// User virtual directory
        /// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string UserVirtualDirectory
		{
			get
			{
                return _userVirtualDir;
			}
			set
			{
                _userVirtualDir = value;
			}
		}

        /// <summary>
        /// Survey virtual directory
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public string SurveyVirtualDirectory
        {
            get
            {
                return _surveyVirtualDir;
            }
            set
            {
                _surveyVirtualDir = value;
            }
        }

		/// <summary>
		/// Gets and sets the TargetVersionNumber
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string TargetVersionNumber
		{
			get
			{
				// A null set value reads back as empty, and the empty string is stored back into
				// the field.
				if (_targetVersionNumber == null)
				{
					_targetVersionNumber = string.Empty;
				}

				return _targetVersionNumber;
			}
			set
			{
				_targetVersionNumber = value;
			}
		}

		/// <summary>
		/// Gets and sets the CurrentInstallVersionNumber
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string CurrentInstallVersionNumber
		{
			get
			{
				// Same lazy null-to-empty rule as TargetVersionNumber; no version is known until a
				// screen stores one.
				if (_currentInstallVersionNumber == null)
				{
					_currentInstallVersionNumber = string.Empty;
				}

				return _currentInstallVersionNumber;
			}
			set
			{
				_currentInstallVersionNumber = value;
			}
		}

        /// <summary>
        /// Gets the versions of c.Support that are supported for upgrade installations.
        /// </summary>
        public ArrayList SupportedUpgradeVersions
        {
            get
            {
                // Builds a new list on every read. A caller that adds or removes entries changes
                // only its own copy, never what the next read returns.
                return new ArrayList(new string[] { "9.0.0.0", "9.0.0.101", "9.0.0.102", "9.0.1.0" });
            }
        }
		
		/// <summary>
		/// Gets the Windows Server version installed on this machine.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public SupportedServerVersions ServerVersion
		{
			get
			{
                // Detection runs only while the field still holds UnSupported. A matched major and
                // minor version (5.2, 6.0 or 6.1) is stored and returned on later reads without
                // checking again. Any other OS leaves UnSupported in place, so the check repeats
                // on every read.
                if (_serverVersion == SupportedServerVersions.UnSupported)
                {
                    if ((System.Environment.OSVersion.Version.Major == 5)
                        && (System.Environment.OSVersion.Version.Minor == 2))
                    {
                        _serverVersion = SupportedServerVersions.Windows2003;
                    }
                    else if ((System.Environment.OSVersion.Version.Major == 6)
                        && (System.Environment.OSVersion.Version.Minor == 0))
                    {
                        _serverVersion = SupportedServerVersions.Windows2008;
                    }
                    else if ((System.Environment.OSVersion.Version.Major == 6)
                        && (System.Environment.OSVersion.Version.Minor == 1))
                    {
                        _serverVersion = SupportedServerVersions.Windows2008R2;
                    }
                }
				
				return _serverVersion;
			}
		}
		
		/// <summary>
		/// Gets if the current build is 32 or 64 bit.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public bool Is64Bit
		{
			get
			{
				// Compares the pointer size with the size of int, which is four bytes. A 64-bit
				// process has eight-byte pointers and returns true; a 32-bit process returns
				// false, even on a 64-bit OS. The value is worked out on each read rather than
				// taken from a field.
				return !(System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr)) == System.Runtime.InteropServices.Marshal.SizeOf(typeof(int)));
			}
		}
		
		/// <summary>
		/// Gets and sets the SqlServerVersion
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string SqlServerVersion
		{
			get
			{
				return _sqlServerVersion;
			}
			set
			{
				_sqlServerVersion = value;
			}
		}

		/// <summary>
		/// Gets and sets the WebSiteID
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string WebSiteID
		{
			get
			{
				return _webSiteID;
			}
			set
			{
				_webSiteID = value;
			}
		}

		/// <summary>
		/// Gets and sets the ApplicationPoolID
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string ApplicationPoolID
		{
			get
			{
				return _applicationPoolID;
			}
			set
			{
				_applicationPoolID = value;
			}
		}

		/// <summary>
		/// Gets and sets the NewWebUser
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string NewWebUserName
		{
			get
			{
				return _newWebUserName;
			}
			set
			{
				_newWebUserName = value;
			}
		}

		/// <summary>
		/// Gets and sets the NewWebUserFullName
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string NewWebUserFullName
		{
			get
			{
				return _newWebUserFullName;
			}
			set
			{
				_newWebUserFullName = value;
			}
		}

		/// <summary>
		/// Gets and sets the NewWebUserDescription
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string NewWebUserDescription
		{
			get
			{
				return _newWebUserDescription;
			}
			set
			{
				_newWebUserDescription = value;
			}
		}

		/// <summary>
		/// Gets and sets the NewWebUserPassword
		/// </summary>
		public string NewWebUserPassword
		{
			get
			{
				// Not marked for logging, so this password never appears in the log or the
				// name-value dictionary.
				return _newWebUserPassword;
			}
			set
			{
				_newWebUserPassword = value;
			}
		}

		/// <summary>
		/// Gets and sets the CreateNewWebUserAccount.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public bool CreateNewWebUserAccount
		{
			get
			{
				return _createNewWebUserAccount;
			}
			set
			{
				_createNewWebUserAccount = value;
			}
		}

		/// <summary>
		/// Gets and sets the ErrorMessage.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				// Not marked for logging, so an error message stored here is not part of the
				// settings block.
				return _errorMessage;
			}
			set
			{
				_errorMessage = value;
			}
		}
		
		/// <summary>
		/// Gets and sets the DirectoryEntry
		/// </summary>
		[FENVOLIA.Setup.Win.Logging("Path")]
		public DirectoryEntry ExistingWebUserAccount
		{
			get
			{
				// Its Logging attribute names Path, so the log shows the entry's Path rather than
				// the DirectoryEntry object's type name.
				return _existingWebUser;
			}
			set
			{
				_existingWebUser = value;
			}
		}

		/// <summary>
		/// Gets and sets the ExistingWebUserPassword
		/// </summary>
		public string ExistingWebUserPassword
		{
			get
			{
				// Not marked for logging, so the existing account's password is left out of both
				// reflection methods.
				return _existingWebUserPassword;
			}
			set
			{
				_existingWebUserPassword = value;
			}
		}
		
		/// <summary>
		/// Gets and sets the CreateNewServiceUserAccount.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public bool CreateNewServiceUserAccount
		{
			get
			{
				return _createNewServiceUserAccount;
			}
			set
			{
				_createNewServiceUserAccount = value;
			}
		}

		/// <summary>
		/// Gets and sets the NewServiceUser
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string NewServiceUserName
		{
			get
			{
				return _newServiceUserName;
			}
			set
			{
				_newServiceUserName = value;
			}
		}

		/// <summary>
		/// Gets and sets the NewServiceUserFullName
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string NewServiceUserFullName
		{
			get
			{
				return _newServiceUserFullName;
			}
			set
			{
				_newServiceUserFullName = value;
			}
		}

		/// <summary>
		/// Gets and sets the NewServiceUserDescription
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string NewServiceUserDescription
		{
			get
			{
				return _newServiceUserDescription;
			}
			set
			{
				_newServiceUserDescription = value;
			}
		}

		/// <summary>
		/// Gets and sets the NewServiceUserPassword
		/// </summary>
		public string NewServiceUserPassword
		{
			get
			{
				return _newServiceUserPassword;
			}
			set
			{
				_newServiceUserPassword = value;
			}
		}

        /// <summary>
        /// Gets and sets the DirectoryEntry
        /// </summary>
        [FENVOLIA.Setup.Win.Logging("Path")]
        public DirectoryEntry ExistingServiceUserAccount
        {
            get
            {
                // Logged through the entry's Path, like ExistingWebUserAccount. A null entry is
                // logged as an empty value.
                return _existingServiceUser;
            }
            set
            {
                _existingServiceUser = value;
            }
        }

        /// <summary>
        /// Gets and sets the ExistingServiceUserPassword
        /// </summary>
        public string ExistingServiceUserPassword
        {
            get
            {
                // Not marked for logging, like the other password properties.
                return _existingServiceUserPassword;
            }
            set
            {
                _existingServiceUserPassword = value;
            }
        }

		/// <summary>
		/// Gets and sets the bool AddToPreviousInstallation.
		/// </summary>
		public bool AddToPreviousInstallation
		{
			get
			{
				// Carries no Logging attribute, so this choice does not appear in the settings
				// block.
				return _addToPreviousInstallation;
			}
            set
            {
                _addToPreviousInstallation = value;
            }
        }

        /// <summary>
        /// Gets and sets the bool IsEvalLicense.
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public bool IsEvalLicense
        {
            get
            {
                return _isEvalLicense;
            }
            set
            {
                _isEvalLicense = value;
            }
        }

		/// <summary>
		/// Gets and sets the LicenseType
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public LicenseManager.LicenseTypes LicenseType
		{
			get
			{
				return _licenseType;
			}
            set
            {
                _licenseType = value;
            }
        }

		/// <summary>
		/// Gets and sets the OrganizationName.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string OrganizationName
		{
			get
			{
				if (_organizationName == null)
				{
					_organizationName = string.Empty;
				}

                return _organizationName;
            }
            set
            {
                _organizationName = value;
            }
        }

		/// <summary>
		/// Gets and sets the SerialNumber.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string SerialNumber
		{
			get
			{
				if (_serialNumber == null)
				{
					_serialNumber = string.Empty;
				}

                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
            }
        }	

		/// <summary>
		/// Gets and sets the ErrorType
		/// </summary>
		public ErrorType ErrorType
		{
			get
			{
				// Not marked for logging; only the error message and flag holders read or write
				// it.
				return _ErrorType;
			}
			set
			{
				_ErrorType = value;
			}
		}

		/// <summary>
		/// Gets the InstallerCreationDate.
		/// </summary>
		[FENVOLIA.Setup.Win.Logging]
		public string InstallerCreationDate
		{
			get
			{
				string installerDate;
				try
				{
					// Reads the creation time of the running executable on each call and formats
					// it with the current culture's default ToString. Any failure, such as an
					// unreadable file, gives an empty string instead of an exception.
					FileInfo info = new System.IO.FileInfo(Application.ExecutablePath);
					installerDate = info.CreationTime.ToString();
				}
				catch
				{
					installerDate = string.Empty;
				}
				
				return installerDate;
			}
		}

        /// <summary>
        /// Gets and sets the ConnectionString.
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public ConnectionString ConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Value which indicates if sql reporting should be installed.
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public bool InstallSqlReporting
        {
            get
            {
                return _installSqlReporting;
            }
            set
            {
                _installSqlReporting = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Value which indicates if sql reporting should be upgraded.
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public bool UpgradeSqlReporting
        {
            get
            {
                return _upgradeSqlReporting;
            }
            set
            {
                _upgradeSqlReporting = value;
            }
        }

        /// <summary>
        /// Gets and sets the Reporting Server Edition
        /// Will be null if not installed or version before 2008
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public string ReportingServerEdition
        {
            get
            {
				return this._reportingServerEdition;
            }
            set
            {
				this._reportingServerEdition = value;
            }
        }

        /// <summary>
        /// Gets a value that determines support for Report Builder, if the edition is not Express.
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public bool SupportsReportBuilder
        {
            get
            {
                // A null or empty edition means no Report Builder support. Otherwise only an
                // exact, case-sensitive match on Express rules it out; for example, Standard
                // returns true.
                if (!string.IsNullOrEmpty(this.ReportingServerEdition))
                    return !this.ReportingServerEdition.Equals("Express");
                else
                    return false;
            }
        }

        /// <summary>
        /// Gets and sets the ReportServerUrl
        /// </summary>
        [FENVOLIA.Setup.Win.Logging]
        public string ReportServerUrl
        {
            get
            {
                return _reportServerUrl;
            }
            set
            {
                _reportServerUrl = value;
            }
        }

        /// <summary>
        /// Gets the PerformVersionCheck
        /// </summary>
        [FENVOLIA.Setup.Win.Logging()]
        public bool PerformVersionCheck
        {
            get
            {
                // Rescans the process arguments on every read, including the executable path in
                // the first slot. Each argument is lowercased first, so /NoVersionCheck or
                // /NOVERSIONCHECK turns the check off just as /noversioncheck does.
                foreach (string param in Environment.GetCommandLineArgs())
                {
                    if (param.ToLower() == "/noversioncheck")
                    {
                        return false;
                    }
                }
                return true;
            }
        }

		#endregion

		#region Public Static Methods

        /// <summary>
        /// Writes a framed block to the setup log with one "Name: value" line for each public
        /// property of the given object that carries a Logging attribute. Properties without the
        /// attribute, such as the password properties, are never written.
        /// </summary>
        public void LogSettings(SetupData context)
        {
            LogService.AddEntryToLog("Logging Setup Properties.");
            LogService.AddEntryToLog("--------------------------------------------------");

            // Uses the runtime type of context, so properties added by a derived type are found
            // too. Lines follow the order in which reflection returns the properties.
            foreach (System.Reflection.PropertyInfo pi in context.GetType().GetProperties())
            {
                foreach (System.Attribute attribute in pi.GetCustomAttributes(false))
                {
                    object value = null;

                    // Other attributes on a property are skipped, so only Logging-marked
                    // properties produce a line.
                    if (attribute is FENVOLIA.Setup.Win.LoggingAttribute)
                    {
                        // With no PropertyName, the property's own value is logged. With one, that
                        // named property of the value is read instead, so ExistingWebUserAccount
                        // logs its DirectoryEntry Path.
                        if ((attribute as FENVOLIA.Setup.Win.LoggingAttribute).PropertyName == null)
                        {
                            // Reading through the getter runs its side effects. Lazy defaults get
                            // stored, ServerVersion may detect the OS, and InstallerCreationDate
                            // reads the executable's file information.
                            value = pi.GetValue(context, null);
                        }
                        else
                        {
                            value = pi.GetValue(context, null);

                            // A null value skips the nested lookup and is logged as an empty
                            // string after the colon.
                            if (value != null)
                            {
                                value =
                                    value.GetType().
                                        GetProperty((attribute as FENVOLIA.Setup.Win.LoggingAttribute).PropertyName).GetValue(value, null);
                            }
                        }

                        // Null values become empty text, so every marked property gets a line even
                        // when it holds nothing.
                        LogService.AddEntryToLog(string.Format("{0}: {1}", pi.Name, (value != null ? value.ToString() : string.Empty)));
                    }
                }
            }

            LogService.AddEntryToLog("--------------------------------------------------");
            LogService.AddEntryToLog("Setup Logging complete.");
        }

        /// <summary>
        /// Makes the same selection as LogSettings, but returns it as a dictionary from property
        /// name to value text instead of writing to the log. Null values become empty strings.
        /// </summary>
        public static Dictionary<string, string> GetNameValueSettings(SetupData context)
        {
            Dictionary<string, string> nameValueCollection = new Dictionary<string, string>();

            foreach (System.Reflection.PropertyInfo pi in context.GetType().GetProperties())
            {
                foreach (System.Attribute attribute in pi.GetCustomAttributes(false))
                {
                    object value = null;

                    if (attribute is FENVOLIA.Setup.Win.LoggingAttribute)
                    {
                        if ((attribute as FENVOLIA.Setup.Win.LoggingAttribute).PropertyName == null)
                        {
                            // As in LogSettings, this read runs the getter, so lazy defaults and
                            // OS detection happen here as well.
                            value = pi.GetValue(context, null);
                        }
                        else
                        {
                            value = pi.GetValue(context, null);

                            // A null DirectoryEntry or other nested holder skips the named lookup
                            // and ends up as an empty string.
                            if (value != null)
                            {
                                value =
                                    value.GetType().
                                        GetProperty((attribute as FENVOLIA.Setup.Win.LoggingAttribute).PropertyName).GetValue(value, null);
                            }
                        }

                        // Dictionary.Add needs each property name to arrive only once per call; a
                        // repeated key throws.
                        nameValueCollection.Add(pi.Name, (value != null ? value.ToString() : string.Empty));
                    }
                }
            }

            // The keys are property names exactly as declared, such as DatabaseServerName, and the
            // values are their ToString text.
            return nameValueCollection;
        }

		#endregion

        #region Public Methods
        /// <summary>
        /// Gets and sets the LicenseState.
        /// </summary>
        public LicenseStates LicenseState
        {
            get
            {
                return this._licenseState;
            }
            set
            {
                this._licenseState = value;
            }
        }

        /// <summary>
        /// Gets a warning message.
        /// </summary>
        public StringBuilder WarningMessage
        {
            get
            {
                // Created on first read and then shared, so every caller appends to the same
                // builder. There is no setter, so the builder can only be cleared through its own
                // methods, never replaced.
                if (_warningMessage == null)
                {
                    _warningMessage = new StringBuilder();
                }

                return _warningMessage;
            }
        }

        public bool ErrorOccurred
        {
            get
            {
                return _errorOccurred;
            }
            set
            {
                _errorOccurred = value;
            }
        }

        public string LogFilePath
        {
            get 
            {
                // Defaults to empty rather than a file name, unlike the error and trace log paths
                // below.
                if (_logFilePath == null)
                {
                    _logFilePath = string.Empty;
                }

                return _logFilePath;
            }
            set 
            {
                _logFilePath = value;
            }
        }

        public string ErrorLogFilePath
        {
            get 
            {
                if (_errorLogFilePath == null)
                {
                    // Defaults to Error.log in the folder the executable started from. Setting
                    // null brings this default back on the next read.
                    _errorLogFilePath = System.IO.Path.Combine(Application.StartupPath, "Error.log");
                }

                return _errorLogFilePath;
            }
            set 
            {
                _errorLogFilePath = value;
            }
        }

        public string TraceLogFilePath
        {
            get 
            {
                if (_traceLogFilePath == null)
                {
                    // Defaults to Setup.Trace.log in the startup folder, and setting null restores
                    // that default on the next read.
                    _traceLogFilePath = System.IO.Path.Combine(Application.StartupPath, "Setup.Trace.log");
                }

                return _traceLogFilePath;
            }
            set 
            {
                _traceLogFilePath = value;
            }
        }

        public string SqlReportingLogFilePath
        {
            get
            {
                if (_sqlReportingLogFilePath == null)
                {
                    // Has no setter, so this path is always the fixed file name under the startup
                    // folder, built on first read and reused after that.
                    _sqlReportingLogFilePath = System.IO.Path.Combine(Application.StartupPath, "c.Support SQL Reporting Installer.msi.log");
                }

                return _sqlReportingLogFilePath;
            }
        }

        public bool GoBoom
        {
            get
            {
                return this._goBoom;
            }
            set
            {
                this._goBoom = value;
            }
        }

        public bool ActiveLDAPDefinitionsExist
        {
            get
            {
                return this._activeLDAPDefinitionsExist;
            }
            set
            {
                this._activeLDAPDefinitionsExist = value;
            }
        }

        public bool CRMContractsInUse
        {
            get
            {
                return this._crmContractsInUse;
            }
            set
            {
                this._crmContractsInUse = value;
            }
        }

        #endregion
	}
}
