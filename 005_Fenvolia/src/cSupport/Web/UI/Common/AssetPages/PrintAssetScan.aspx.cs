/*
 * Shows the print view of an asset scan: on load, the page passes the path of the print user
 * control to LoadPrintUI, inherited from PrintPage.
 */
#region UsingDirectives
using System;
#endregion UsingDirectives

namespace Fenvolia.cSupport.Web.UI.Common.AssetPages
{
    public class PrintAssetScan : PrintPage
    {

        #region Event Handlers

        #region Page Events

        /// <summary>
        /// Loads the print view of the asset scan.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        private void Page_Load(object sender, EventArgs e)
        {
            // The path is relative to this page's folder and points to the UserControls folder one
            // level up.
            LoadPrintUI("../UserControls/PrintAssetScanControl.ascx");
        }

        #endregion Page Events

        #region Web Form Designer generated code

        #region OnInit

        /// <summary>
        /// Raises the Init event to initialize the contained controls. 
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnInit(EventArgs e)
        {
            // Load is attached before base.OnInit, so Page_Load runs when the page loads.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Load += Page_Load;
        }
        #endregion OnInit

        #endregion Web Form Designer generated code

        #endregion Event Handlers

    }
}
