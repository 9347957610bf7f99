/*
 * Holds application-wide settings in fields that code elsewhere in the assembly fills, and exposes
 * them through properties that add normalisation or gating. URL getters append a trailing slash,
 * feature flags are combined with the license type, and several values are read straight from
 * WebConfigProxyService. The time zone list and the unauthorized image are loaded on first read.
 * It also keeps a per-instance category cache: a Hashtable of categories keyed by identifier plus
 * a list of root identifiers. The AddToCache methods fill it, and the Get methods read it back
 * with load spans merged into each cached entry.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Fenvolia.Globalization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
	/// <summary>
	/// Holds configuration values from the database
	/// </summary>
	public class GlobalConfig
	{
		#region Private Members
		// URLs
		private string techClientURL = "";
		/// <summary>
		/// Internal URL fields may be assigned without a trailing slash; the matching getters add
		/// one on first read and write it back, so later reads see the normalised value.
		/// </summary>
		internal string userClientURL = "";
		internal string mobileDesktopURL = "";
		internal string surveyClientURL = string.Empty;
		// Email
		internal string emailReplyToAddress = "";

		// LoginTimeOut
		internal int loginTimeOut = 20;

		// Permissions
		internal bool permissionsEnabled;

		// Force Mobile Desktop
		internal bool mobileDesktopEnabled;

		// AllowEUDCreation
		internal bool eudEnabled;

		// OthersToNotifyEnabled
		internal bool othersToNotifyEnabled;

		// ForceCustomFieldsDatePicker
		internal bool forceCustomFieldsDatePicker;

		// DatabaseEventLogDaysToAutoPurge
		internal int databaseEventLogDaysToAutoPurge = 15;

		// AllowImageUploads
		internal bool allowImageUploads = true;

		// Time Zones
		internal WorldTimeZoneCollection timeZoneCollection;

		// Problem Management - Knowledge Tool module
		internal bool useProblemManagement;

		// Change Management
		internal bool useChangeManagement;
		//purchase module usage
		internal bool usePurchasing;

		// ServiceContracts
		internal bool useSilverlightCharts;
		internal bool useServiceContracts;

		// Database Version
		internal string sqlServerProductVersion = "";
		internal string sqlServerProductLevel = "";
		internal string sqlServerProductEdition = "";

		//Notification Loop Limit
		internal int emailNotificationLoopLimit = 10;

		//Permissions Last Updated
		private DateTime _permissionsLastUpdated = DateTime.MinValue;
		/// <summary>
		/// Both timestamps stay at DateTime.MinValue until a caller assigns them through the public
		/// setters.
		/// </summary>
		private DateTime _loginTimeOutLastUpdated = DateTime.MinValue;

		// Default Dashboard
		internal NewDashboard defaultDashboard;

		// Unauthorized Image
		// by default dashboards use this for a common image for unauthorized images they use
		private ImageData unauthorizedImage;

		// image not found
		// used by the picture viewer when an image is not found
		private ImageData imageNotFound;

		internal bool useCMDB;
		internal bool useServiceCatalogs;
		internal bool useMultiLevelCompanies;

		/// <summary>
		/// Holds root category identifiers only; the Category objects themselves live in
		/// loadedCategories under the same identifier. Both collections are created on first access
		/// through their properties, which the cache methods and their lock statements always go
		/// through.
		/// </summary>
		private ArrayList rootCategories;
		private Hashtable loadedCategories;
		private bool _applicationUrlRedirectEnabled;
		private string _applicationHost;
		private bool _sqlServerReportingEnabled;
		private string _sqlReportServerRootFolder;
		private string _sqlReportServerURL;

		/// <summary>
		/// Created empty on first read of DefaultOutboundEmailAccount rather than loaded from
		/// anywhere here.
		/// </summary>
		private EmailServerAccount _defaultOutboundEmailAccount;

		#endregion

		#region CategoryCache
		public ArrayList LoadedRootCategories
		{
			get
			{
				if( rootCategories == null )
				{
					rootCategories = new ArrayList();
				}

				return rootCategories;
			}
		}

		public Hashtable LoadedCategories
		{
			get
			{
				if( loadedCategories == null )
				{
					loadedCategories = new Hashtable();
				}

				return loadedCategories;
			}
		}
		#endregion

		#region Public Accessors
		#region Timezones
		/// <summary>
		/// Fetched from WorldTimeZone on first read and kept, unless the internal field was already
		/// assigned.
		/// </summary>
		public WorldTimeZoneCollection TimeZoneCollection
		{
			get
			{
				if( timeZoneCollection == null )
				{
					timeZoneCollection = WorldTimeZone.TimeZonesCollection;
				}
				return timeZoneCollection;
			}
		}
		#endregion

		#region URLs
		public string TechClientURL
		{
			get
			{
				// The getter changes the field itself, so after the first read the stored value
				// ends with a slash; an empty value is left empty.
				if( techClientURL.Length > 0 && !techClientURL.EndsWith( "/" ) )
				{
					techClientURL += "/";
				}
				return techClientURL;
			}

			internal set
			{
				techClientURL = value;

				// Assigning the URL also derives ApplicationHost from it. A value that does not
				// parse as an absolute URI, such as an empty string, leaves the host empty instead
				// of throwing.
				try
				{
					Uri uri = new Uri( techClientURL );
					if( uri != null )
					{
						ApplicationHost = uri.Host;
					}
					else
					{
						ApplicationHost = string.Empty;
					}
				}
				catch( UriFormatException )
				{
					ApplicationHost = string.Empty;
				}
			}
		}

		public string TechClientURLVirtualPath
		{
			get
			{
				int pos = 0;
				pos = this.TechClientURL.IndexOf( "//", 0 );
				pos = this.TechClientURL.IndexOf( "/", pos + 2 );
				return this.TechClientURL.Substring( pos, this.TechClientURL.Length - pos );
			}
		}

		public bool ApplicationUrlRedirectEnabled
		{
			get
			{
				return _applicationUrlRedirectEnabled;
			}

			internal set
			{
				_applicationUrlRedirectEnabled = value;
			}
		}

		public string ApplicationHost
		{
			get
			{
				if( _applicationHost == null )
				{
					_applicationHost = string.Empty;
				}

				// A null field is replaced with empty before lowercasing, and every read returns
				// the lowercase form whatever case the setter stored.
				return _applicationHost.ToLower();
			}

			private set
			{
				_applicationHost = value;
			}
		}

		public string MobileDesktopURL
		{
			get
			{
				if( mobileDesktopURL.Length > 0 && !mobileDesktopURL.EndsWith( "/" ) )
				{
					mobileDesktopURL += "/";
				}
				return mobileDesktopURL;
			}
		}

		public string UserClientURL
		{
			get
			{
				if( userClientURL.Length > 0 && !userClientURL.EndsWith( "/" ) )
				{
					userClientURL += "/";
				}
				return userClientURL;
			}
		}

		public string SurveyClientURL
		{
			get
			{
				if( surveyClientURL.Length > 0 && !surveyClientURL.EndsWith( "/" ) )
				{
					surveyClientURL += "/";
				}
				return surveyClientURL;
			}
		}
		#endregion

		#region Email
		public string EmailReplyToAddress
		{
			get
			{
				return emailReplyToAddress;
			}
		}
		#endregion

		#region Other Settings
		/// <summary>
		/// Not stored here; each read goes to WebConfigProxyService, as do IncidentImagesEnabled,
		/// CategorizedViewEngineLimit and the inbound email settings further down.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return WebConfigProxyService.ConnectionString;
			}
		}

		public bool IncidentImagesEnabled
		{
			get
			{
				return WebConfigProxyService.IncidentImagesEnabled;
			}
		}

		public int LoginTimeOut
		{
			get
			{
				return loginTimeOut;
			}
		}

		public bool PermissionsEnabled
		{
			get
			{
				return permissionsEnabled;
			}
		}

		public bool MobileDesktopEnabled
		{
			get
			{
				return mobileDesktopEnabled;
			}
		}

		public bool EUDEnabled
		{
			get
			{
				return eudEnabled;
			}
		}

		public bool OthersToNotifyEnabled
		{
			get
			{
				return othersToNotifyEnabled;
			}
		}

		public bool ForceCustomFieldsDatePicker
		{
			get
			{
				return forceCustomFieldsDatePicker;
			}
		}

		public int CategorizedViewEngineLimit
		{
			get
			{
				return WebConfigProxyService.categorizedViewEngineLimit;
			}
		}

		public int DatabaseEventLogDaysToAutoPurge
		{
			get
			{
				return databaseEventLogDaysToAutoPurge;
			}
		}

		public bool AllowImageUploads
		{
			get
			{
				return allowImageUploads;
			}
		}

		/// <summary>
		/// True only when the license type is Full and the database flag is set. The matching
		/// DatabaseValue property returns the flag without the license check; UseChangeManagement,
		/// UseCMDB and UseServiceCatalogs follow the same pattern.
		/// </summary>
		public bool UseProblemManagement
		{
			get
			{
				return
					SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Full &&
					useProblemManagement;
			}
		}

		public bool UseProblemManagementDatabaseValue
		{
			get
			{
				return useProblemManagement;
			}
		}

		public bool UseChangeManagement
		{
			get
			{
				return
					SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Full &&
					useChangeManagement;
			}
		}

		public bool UseChangeManagementDatabaseValue
		{
			get
			{
				return useChangeManagement;
			}
		}

		public bool UseCMDB
		{
			get
			{
				return
					SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Full &&
					useCMDB;
			}
		}

		public bool UseCMDBDatabaseValue
		{
			get
			{
				return useCMDB;
			}
		}

		public bool UseServiceCatalogs
		{
			get
			{
				return
					SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Full &&
					useServiceCatalogs;
			}
		}

		/// <summary>
		/// Unlike the Full-only flags, this accepts every license type except AssetManagement.
		/// </summary>
		public bool UseMultiLevelCompanies
		{
			get
			{
				return
					SysConfig.License.LicenseType != LicenseProvider.LicenseTypes.AssetManagement &&
					useMultiLevelCompanies;
			}
		}

		public bool UseServiceCatalogsDatabaseValue
		{
			get
			{
				return useServiceCatalogs;
			}
		}

		/// <summary>
		/// Needs all three: the asset module enabled, the database flag set and a Full license.
		/// </summary>
		public bool UsePurchasing
		{
			get
			{
				return
					SysConfig.Asset.Enabled &&
					this.usePurchasing &&
					SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.Full;
			}
		}

		public bool UseServiceContracts
		{
			get
			{
				return useServiceContracts;
			}
		}

		public bool UseSilverlightCharts
		{
			get
			{
				return useSilverlightCharts;
			}
		}

		public bool UsePurchasingDatabaseValue
		{
			get
			{
				return this.usePurchasing;
			}
		}

		public string SqlServerProductVersion
		{
			get
			{
				return sqlServerProductVersion;
			}
		}

		public string SqlServerProductLevel
		{
			get
			{
				return sqlServerProductLevel;
			}
		}

		public string SqlServerProductEdition
		{
			get
			{
				return sqlServerProductEdition;
			}
		}

		public bool SqlServerReportingEnabled
		{
			get
			{
				return _sqlServerReportingEnabled;
			}

			internal set
			{
				_sqlServerReportingEnabled = value;
			}
		}

		/// <summary>
		/// Requires reporting to be switched on here and the edition reported by
		/// SqlReportingService to differ from "Express".
		/// </summary>
		public bool SqlReportBuilderEnabled
		{
			get
			{
				// don't allow for express edition, 
				// http://social.msdn.microsoft.com/forums/en-US/sqlreportingservices/thread/90086821-2558-4ee3-ba7f-90a54f47f448/
				return (SqlServerReportingEnabled && Fenvolia.cSupport.Services.SqlReportingService.ReportServerEdition != "Express");
			}
		}

		public string SqlReportServerRootFolder
		{
			get
			{
				return _sqlReportServerRootFolder;
			}

			internal set
			{
				_sqlReportServerRootFolder = value;
			}
		}

		public string SqlReportServerURL
		{
			get
			{
				return _sqlReportServerURL;
			}

			// Besides storing the URL, this rewrites the application setting for the report
			// service endpoint to the URL combined with "ReportService2005.asmx", so the setting
			// follows every assignment.
			internal set
			{
				_sqlReportServerURL = value;
				Properties.Settings.Default["Fenvolia_cSupport_ReportingService_ReportingService2005"] = System.IO.Path.Combine(_sqlReportServerURL, "ReportService2005.asmx");
			}
		}

		public DateTime PermissionsLastUpdated
		{
			get
			{
				return _permissionsLastUpdated;
			}

			set
			{
				_permissionsLastUpdated = value;
			}
		}

		public DateTime LoginTimeOutLastUpdated
		{
			get
			{
				return _loginTimeOutLastUpdated;
			}

			set
			{
				_loginTimeOutLastUpdated = value;
			}
		}

		public NewDashboard DefaultDashboard
		{
			get
			{
				return defaultDashboard;
			}
		}

		public int EmailNotificationLoopLimit
		{
			get
			{
				return emailNotificationLoopLimit;
			}
		}

		public string KnownAutomatedEmailSenders
		{
			get
			{
				return WebConfigProxyService.knownAutomatedEmailSenders;
			}
		}

		public string KnownAutomatedEmailSubjects
		{
			get
			{
				return WebConfigProxyService.knownAutomatedEmailSubjects;
			}
		}

		public bool DeleteUnparseableInboundEmail
		{
			get
			{
				return WebConfigProxyService.deleteUnparseableInboundEmail;
			}
		}

		public ImageData UnauthorizedImage
		{
			get
			{
				if( unauthorizedImage == null )
				{
					ImageDataLoadSpan loadSpan = new ImageDataLoadSpan( false );
					loadSpan.Content.Load = true;
					loadSpan.MimeType.Load = true;
					loadSpan.Name.Load = true;
					loadSpan.Size.Load = true;

					// Identifier 2 is requested with content, MIME type, name and size loaded. A
					// null result leaves the field null, so the next read queries the service
					// again.
					unauthorizedImage = Fenvolia.cSupport.Services.ImageDataService.Get( 2, loadSpan );
				}

				return unauthorizedImage;
			}
		}

		public EmailServerAccount DefaultOutboundEmailAccount
		{
			get
			{
				if( _defaultOutboundEmailAccount == null )
				{
					_defaultOutboundEmailAccount = new EmailServerAccount();
				}

				return _defaultOutboundEmailAccount;
			}
		}

		#endregion

		#endregion

		#region Category Cache Methods
		/// <summary>
		/// Returns the cached instance itself, not a copy, so callers share it. When the identifier
		/// is absent, a new Category is returned in place of null, which callers tell apart through
		/// IsNew.
		/// </summary>
		public Category GetFromCache(int identifier, CategoryLoadSpan loadSpan)
		{
			Category returnCategory = new Category();

			if (this.LoadedCategories.ContainsKey(identifier))
			{
				returnCategory = (Category)this.LoadedCategories[identifier];

				// The requested span is copied and merged with the cached span, then that union is
				// merged back into the cached category. The cached entry's span therefore grows to
				// cover every span asked for, and the caller's span is left unchanged.
				CategoryLoadSpan mergedLoadSpan = new CategoryLoadSpan(loadSpan);
				mergedLoadSpan.Merge(returnCategory.LoadSpan);
				returnCategory.LoadSpan.Merge(mergedLoadSpan);
			}

			return returnCategory;
		}
		
		public void AddToCache(CategoryCollection categoriesToAdd)
		{
			// Monitor locks are re-entrant, so the nested lock taken by the single-category
			// overload on the same SyncRoot does not block.
			lock (this.LoadedCategories.SyncRoot)
			{
				foreach (Category category in categoriesToAdd)
				{
					this.AddToCache(category);
				}
			}
		}

		public void AddToCache(Category categoryToAdd)
		{
			lock (this.LoadedCategories.SyncRoot)
			{
				// The first category stored under an identifier wins; later duplicates are ignored
				// rather than replacing it.
				if (!this.LoadedCategories.ContainsKey(categoryToAdd.Identifier))
				{
					this.LoadedCategories.Add(categoryToAdd.Identifier, categoryToAdd);
				}
			}
		}

		public void AddRootCategoriesToCache(CategoryCollection rootCategories)
		{
			// Locks are taken in the order categories, then roots. GetRootCategoriesFromCache
			// takes only the root lock, so the two never wait on each other in opposite orders.
			lock (this.LoadedCategories.SyncRoot)
			{
				lock (this.LoadedRootCategories.SyncRoot)
				{
					foreach (Category rootCategory in rootCategories)
					{
						if (!this.LoadedRootCategories.Contains(rootCategory.Identifier))
						{
							this.LoadedRootCategories.Add(rootCategory.Identifier);
						}

						this.AddToCache(rootCategory);
					}
				}
			}
		}

		public CategoryCollection GetRootCategoriesFromCache(CategoryLoadSpan loadSpan)
		{
			CategoryCollection returnRootCategories = new CategoryCollection ();

			lock (this.LoadedRootCategories.SyncRoot)
			{
				// Identifiers whose lookup comes back as IsNew are skipped, so the result holds
				// only root categories still present in the category table.
				foreach (int rootCategoryIdentifier in this.LoadedRootCategories)
				{
					Category rootCategory = this.GetFromCache(rootCategoryIdentifier, loadSpan);
					if (!rootCategory.IsNew)
					{
						returnRootCategories.Add(rootCategory);
					}
				}
			}

			return returnRootCategories;
		}

		public CategoryCollection GetChildrenFromCache(Category category, CategoryLoadSpan loadSpan)
		{
			CategoryCollection returnCategories = new CategoryCollection ();

			Category parentCategory = this.GetFromCache(category.Identifier, loadSpan);
			if (!parentCategory.IsNew)
			{
				// Children are looked up by identifier in the cache. Unlike the root listing, a
				// child that is not cached still enters the result as the new Category that
				// GetFromCache returns.
				foreach (Category childCategory in parentCategory.Children)
				{
					returnCategories.Add(this.GetFromCache(childCategory.Identifier, loadSpan));
				}
			}

			return returnCategories;
		}

		public void ClearCategoryCache()
		{
			// Clears both collections so that root identifiers never point at categories that are
			// gone.
			this.LoadedCategories.Clear();
			this.LoadedRootCategories.Clear();
		}
		#endregion
	}
}
