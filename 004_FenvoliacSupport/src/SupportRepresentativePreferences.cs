using System;
using Fenvolia.Globalization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport
{
	/// <summary>
	/// A lightweight container for representing the public set of a <see cref="SupportRepresentative"/>'s preferences.
	/// </summary>
	public class SupportRepresentativePreferences
	{
		/// <summary>
		/// Every setter stores the value as given, with no checks, so a null string is kept and
		/// read back as null. Fields never set keep language defaults: null for strings and
		/// references, false for flags, and zero for the page size and both enums, whether or not
		/// zero names a member.
		/// </summary>
		private string       _homeView;
		private string       _loginName;
		private string       _password;
		private WorldTimeZoneInfo _timeZone;
		/// <summary>
		/// A short with no range check, so zero or negative page sizes pass through unchanged; any
		/// range rule belongs to the code that reads it.
		/// </summary>
		private short        _entriesPerViewPage;
		private string       _signatureBlock;
		private bool         _enableTab;
		private bool         _showConfigTab;
		private bool         _useSilverlightCharts;
		private NewDashboard _defaultDashboard;
		private ToolbarMode _enabledToolbarMode;
		private bool _showReportsTab;
		/// <summary>
		/// Kept as an opaque string; nothing here parses it or checks it against
		/// DesktopCreateToolbarLocation.
		/// </summary>
		private string _desktopCreateToolbarSettings;
		private DesktopCreateToolbarLocations _desktopCreateToolbarLocation;


		/// <summary>
		/// Gets or sets the home view.
		/// </summary>
		/// <value>The home view.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public string HomeView
		{
			// Reads and writes are plain field access, so reading a preference never loads
			// anything and writing one marks nothing as changed.
			get { return _homeView; }
			set { _homeView = value; }
		}

		/// <summary>
		/// Gets or sets the login name.
		/// </summary>
		/// <value>The login name.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public string LoginName
		{
			get { return _loginName; }
			set { _loginName = value; }
		}

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		/// <summary>
		/// Gets or sets the time zone.
		/// </summary>
		/// <value>The time zone.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public WorldTimeZoneInfo TimeZone
		{
			get { return _timeZone; }
			set { _timeZone = value; }
		}

		/// <summary>
		/// Gets or sets the entries per page.
		/// </summary>
		/// <value>The entries per page.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public short EntriesPerViewPage
		{
			get { return _entriesPerViewPage; }
			set { _entriesPerViewPage = value; }
		}

		/// <summary>
		/// Gets or sets the signature block.
		/// </summary>
		/// <value>The signature block.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public string SignatureBlock
		{
			get { return _signatureBlock; }
			set { _signatureBlock = value; }
		}

		/// <summary>
		/// Gets or sets the default dashboard.
		/// </summary>
		/// <value>The default dashboard.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public NewDashboard DefaultDashboard
		{
			get { return _defaultDashboard; }
			set { _defaultDashboard = value; }
		}

		/// <summary>
		/// Gets or sets the enabled toolbar mode.
		/// </summary>
		/// <value>The enabled toolbar mode.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public ToolbarMode EnabledToolbarMode
		{
			get { return _enabledToolbarMode; }
			set { _enabledToolbarMode = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [use today TAB].
		/// </summary>
		/// <value><c>true</c> if [use today TAB]; otherwise, <c>false</c>.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public bool EnableTab
		{
			get { return _enableTab; }
			set { _enableTab = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [show config TAB].
		/// </summary>
		/// <value><c>true</c> if [show config TAB]; otherwise, <c>false</c>.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public bool ShowConfigTab
		{
			get { return _showConfigTab; }
			set { _showConfigTab = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [use silverlight graphs].
		/// </summary>
		/// <value><c>true</c> if [use silverlight graphs]; otherwise, <c>false</c>.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public bool UseSilverlightCharts
		{
			get { return _useSilverlightCharts; }
			set { _useSilverlightCharts = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [use reports TAB].
		/// </summary>
		/// <value><c>true</c> if [use reports TAB]; otherwise, <c>false</c>.</value>
		/// <Permission cat="Default Access">Any User</Permission>
		public bool ShowReportsTab
		{
			get { return _showReportsTab; }
			set { _showReportsTab = value; }
		}

		/// <summary>
		/// Gets or sets the toolbar built for on the desktop FormCreateIncident.
		/// </summary>
		/// <value>The desktop create toolbar setting.</value>
		public string DesktopCreateToolbarSettings
		{
			get { return _desktopCreateToolbarSettings; }
			set { _desktopCreateToolbarSettings = value; }
		}

		/// <summary>
		/// Gets or sets a value for the placement of the toolbar.
		/// </summary>
		/// <value>The desktop create toolbar location.</value>
		public DesktopCreateToolbarLocations DesktopCreateToolbarLocation
		{
			get { return _desktopCreateToolbarLocation; }
			set { _desktopCreateToolbarLocation = value; }
		}
	}
}
