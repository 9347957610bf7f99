using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Fenvolia.cSupport.Setup.WizardScreenControls;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The wizard's window. It holds the screens in the order the run goes through them and
	/// shows one at a time: Next shows the next screen whose Display is true for the choices made
	/// so far, Back returns to the screen shown before. An exception that no screen handles
	/// brings up the error reporting screen.
	/// </summary>
	public class SetupWizard : Form
	{
		private static SetupData _context;
		private readonly List<WizardScreen> _screens = new List<WizardScreen>();
		private readonly Stack<int> _history = new Stack<int>();
		private readonly ErrorReportingScreen _errorReportingScreen = new ErrorReportingScreen();
		private int _current = -1;

		/// <summary>
		/// The settings of the run, shared by every screen.
		/// </summary>
		public static SetupData Context
		{
			get { return _context; }
		}

		public SetupWizard(SetupData context)
		{
			_context = context;

			this.Text = "iSupport Setup";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = true;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(504, 358);

			// Licence file before the agreement and the options (both depend on the licence
			// type); paths before the database login (an upgrade reads the installed version);
			// the error screen right after the login, which sends to it; the upgrade warnings
			// once the database is known; then accounts, pool, virtual directories, review, the
			// work itself, and the end.
			AddScreen(new WelcomeScreen());
			AddScreen(new SetupInstructionsScreen());
			AddScreen(new SelectLicenseFilePathScreen());
			AddScreen(new LicenseErrorScreen());
			AddScreen(new LicenseScreen());
			AddScreen(new SetupOptionsScreen());
			AddScreen(new SelectFilePathScreen());
			AddScreen(new EnterDBLoginScreen());
			AddScreen(new ErrorScreen());
			AddScreen(new UpgradeWarningScreen(UpgradeWarningScreen.WarningTypes.Ldap));
			AddScreen(new UpgradeWarningScreen(UpgradeWarningScreen.WarningTypes.CrmContracts));
			AddScreen(new EnterUserInfo(EnterUserInfo.UserType.WebUser));
			AddScreen(new EnterUserInfo(EnterUserInfo.UserType.DBWebUser));
			AddScreen(new EnterUserInfo(EnterUserInfo.UserType.ServiceUser));
			AddScreen(new EnterAppPoolInfo());
			AddScreen(new SelectVirtualDirectoriesScreen());
			AddScreen(new ReviewSettingScreen());
			AddScreen(new PerformInstallScreen());
			AddScreen(new PerformUninstallScreen());
			AddScreen(new FinishedScreen());
			// After the finished screen: feedback, or the report of what went wrong.
			AddScreen(_errorReportingScreen);

			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

			ShowScreen(NextToDisplay(-1));
		}

		/// <summary>
		/// The screens in the order of the run.
		/// </summary>
		public IList<WizardScreen> Screens
		{
			get { return _screens.AsReadOnly(); }
		}

		/// <summary>
		/// The screen shown now.
		/// </summary>
		public WizardScreen CurrentScreen
		{
			get { return _current < 0 ? null : _screens[_current]; }
		}

		private void AddScreen(WizardScreen screen)
		{
			screen.Context = _context;
			screen.Visible = false;
			screen.Location = new Point(0, 0);
			screen.Next += new EventHandler(Screen_Next);
			screen.Back += new EventHandler(Screen_Back);
			screen.Cancel += new EventHandler(Screen_Cancel);
			_screens.Add(screen);
		}

		private int NextToDisplay(int after)
		{
			for (int i = after + 1; i < _screens.Count; i++)
			{
				if (_screens[i].Display)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Shows the screen (its Load runs the first time it becomes visible) and activates it. A
		/// screen joins the window when it is first shown, so that the checks of screens not yet
		/// reached (the licence request's boxes) don't hold the window open on Close.
		/// </summary>
		private void ShowScreen(int index)
		{
			if (index < 0)
			{
				Close();
				return;
			}

			if (_current >= 0)
			{
				_screens[_current].Visible = false;
			}

			_current = index;
			WizardScreen screen = _screens[index];
			if (!this.Controls.Contains(screen))
			{
				this.Controls.Add(screen);
			}
			screen.Visible = true;
			screen.BringToFront();
			screen.Activate();
			this.AcceptButton = screen.DefaultButton;
			this.CancelButton = screen.CancelButton;
		}

		private void Screen_Next(object sender, EventArgs e)
		{
			int from = _screens.IndexOf((WizardScreen)sender);
			_history.Push(from);
			ShowScreen(NextToDisplay(from));
		}

		private void Screen_Back(object sender, EventArgs e)
		{
			if (_history.Count > 0)
			{
				ShowScreen(_history.Pop());
			}
		}

		/// <summary>
		/// An exception that escaped a screen: it is logged and the error reporting screen offers
		/// to send it.
		/// </summary>
		private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			LogService.AddEntryToLog("Unhandled exception:" + Environment.NewLine + Fenvolia.Exceptions.ExceptionManager.BuildMessage(e.Exception));
			_context.ErrorOccurred = true;
			_errorReportingScreen.UnhandledExceptionOccurred = true;

			int index = _screens.IndexOf(_errorReportingScreen);
			if (_current != index)
			{
				ShowScreen(index);
			}
		}

		private void Screen_Cancel(object sender, EventArgs e)
		{
			Close();
		}
	}
}
