/*
 * Starts the setup program by running the setup wizard over a new SetupData until it closes.
 */
using System;
using System.Windows.Forms;

namespace Fenvolia.cSupport.Setup
{
	/// <summary>
	/// The start of cSupportSetup.exe.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new SetupWizard(new WizardScreenControls.SetupData()));
		}
	}
}
