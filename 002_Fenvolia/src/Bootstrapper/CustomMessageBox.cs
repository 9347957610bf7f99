/*
 * A message dialog whose OK button closes it and whose link label opens a fixed web page in the
 * default browser.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Bootstrapper
{
    public partial class CustomMessageBox : Form
    {

        #region Constructors

        public CustomMessageBox()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        private void uxButton_OK_Click(
            Object sender,
            EventArgs e)
        {
            this.Close();
        }

        private void uxLinkLabel_Message_LinkClicked(
            Object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            // Opening the site on a separate thread keeps the dialog responsive.
            Thread thread = new Thread(this.OpenWebSite);
            // This is a foreground thread, so the process keeps running until Process.Start has
            // handed the address to the shell.
            thread.Start();
        }

        private void OpenWebSite()
        {
            Process.Start("http://www.microsoft.com/net/Download.aspx");
        }

        #endregion Methods

    }
}
