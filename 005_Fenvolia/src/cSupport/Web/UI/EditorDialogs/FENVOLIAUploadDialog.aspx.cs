/*
 * Handles two postbacks from an image-manager dialog: creating a folder and uploading one image
 * file. Both pick a target folder from the hidden selected-folder value. If it is empty, folder
 * creation uses the folder with identifier 1, and an upload uses a subfolder named after the
 * current representative beneath it. The work itself goes to ImageDataContentProvider. Results
 * reach the browser as script: a block written into ScriptLabel that refreshes the opener's tree
 * and closes the RadWindow, or a registered alert when a DuplicateEntryException reports a name
 * clash. An upload runs in a TransactionManager transaction that is committed only after SaveImage
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Telerik.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.Framework;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.UI.EditorDialogs
{
    /// <summary>
    /// Handles the upload control for the ImageManager.
    /// </summary>
    public partial class FENVOLIAUploadDialog : System.Web.UI.Page
    {
        #region WEB FORM CONTROLS

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
        protected System.Web.UI.WebControls.Panel uxPanel_Image;
        protected Telerik.Web.UI.RadUpload RadUpload1;
        protected System.Web.UI.WebControls.Button uxButton_Submit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenField;
        protected System.Web.UI.WebControls.Label ScriptLabel;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox uxCheckbox_Overwrite;
        protected System.Web.UI.WebControls.Panel uxPanel_Folder;
        protected System.Web.UI.WebControls.TextBox uxTextBox_FolderName;
        protected System.Web.UI.WebControls.Button uxButton_OK;
        protected System.Web.UI.WebControls.Button uxButton_Cancel;
        /// <summary>
        /// Carries the numeric identifier of the folder chosen in the browser; an empty value means
        /// no folder was chosen.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SelectedFolder;

        #endregion

        #region WEB FORM EVENT HANDLING

        private void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// InitializeComponent attaches the OK, Submit and Load handlers; without this call neither
        /// button does anything on postback.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
	
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxButton_OK.Click += new System.EventHandler(this.uxButton_OK_Click);
            this.uxButton_Submit.Click += new System.EventHandler(this.uxButton_Submit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Creates a new folder if one does not already exist.
        /// </summary>
        private void uxButton_OK_Click(object sender, System.EventArgs e)
        {
            ImageData newFolder = null;

            //get the folder ID if the hidden field is non empty.
            if (!String.IsNullOrEmpty(uxHiddenField_SelectedFolder.Value))
            {
                // Int32.Parse throws on a value that is not numeric, and nothing in this handler
                // catches that.
                newFolder = new ImageData(Int32.Parse(uxHiddenField_SelectedFolder.Value));
            }
            else //otherwise, the folder should be the root, so get that.
            {
                newFolder = new ImageData(1); //creating a new Image Data instance with the ID instead of making a DB round trip.
            }

            try
            {
                // A name that already exists under newFolder surfaces as DuplicateEntryException,
                // which is caught below so the dialog stays open and shows an alert instead.
                ImageDataContentProvider.SaveNewDirectory(uxTextBox_FolderName.Text, newFolder);
                // Written only after the save returns; the emitted script refreshes the opener's
                // tree view and then closes this window.
                ScriptLabel.Text = "<script>getRadWindow().BrowserWindow.RefreshTreeView();getRadWindow().close();</script>";
            }
            catch (DuplicateEntryException)
            {
                ScriptManager.RegisterClientScriptBlock(
                this,
                this.GetType(),
                "Overwrite Error",
                @"alert('A folder with the same name already exists.');",
                true);
            }
        }

        /// <summary>
        /// Uploads a new file if one does not already exist in a given folder.
        /// </summary>
        private void uxButton_Submit_Click(object sender, System.EventArgs e)
        {
            //Set the upload configuration
            RadUpload1.OverwriteExistingFiles = uxCheckbox_Overwrite.Checked;
            // Only the first uploaded file is processed, and an empty upload returns without any
            // message.
            if (RadUpload1.UploadedFiles.Count == 0)
                return;
            UploadedFile uploadedImage = RadUpload1.UploadedFiles[0];

            //Validate the file type against the accepted image extensions.
            List<string> allowedExtensions = new List<string> { ".gif", ".xbm", ".xpm", ".png", ".ief", ".jpg", ".jpe", ".jpeg", ".tiff", ".tif", ".rgb", ".g3f", ".xwd", ".pict", ".ppm", ".pgm", ".pbm", ".pnm", ".bmp", ".ras", ".pcd", ".cgm", ".mil", ".cal", ".fif", ".dsf", ".cmx", ".wi", ".dwg", ".dxf", ".svf" };

            // The extension is lower-cased before the lookup, so "PHOTO.JPG" yields ".jpg" and is
            // accepted. The rejected file name is JavaScript-encoded before it is placed inside
            // the alert string.
            if (!allowedExtensions.Contains(uploadedImage.GetExtension().ToLower()))
            {
                ScriptManager.RegisterClientScriptBlock(
                this,
                this.GetType(),
                "Extension Error",
                String.Format("alert('{0} : The extension of the uploaded file is not valid.');", HttpUtility.JavaScriptStringEncode(uploadedImage.FileName)),
                true);

                return;
            }
            
            ImageData imageData = null;

            // The transaction starts only after validation, so a rejected file never opens one;
            // the directory creation and the image save below share it.
            TransactionManager.BeginTransaction();
            try
            {
                //get the folder ID if the hidden field is non empty.
                if(!string.IsNullOrEmpty(uxHiddenField_SelectedFolder.Value))
                {
                    imageData = new ImageData(Int32.Parse(uxHiddenField_SelectedFolder.Value));
                }
                else
                {

                    //Try to create the folder for the CURRENT REP
                    string newDir = Data.Proxy.CurrentRepProxyService.SupportRepresentative.DisplayName.Replace(" ", "_");

                    // With no folder selected, newDir is the rep's display name with spaces turned
                    // into underscores, e.g. "First Last" becomes "First_Last". It is created
                    // under folder 1, and a duplicate means that folder already exists, so its
                    // identifier is reused and repeated uploads land in the same folder.
                    try
                    {
                        imageData = ImageDataContentProvider.SaveNewDirectory(newDir, new ImageData(1));
                    } 
                    catch (DuplicateEntryException ex)
                    {
                        imageData = new ImageData(ex.DuplicateIdentifier);
                    }

                }

                //bubble up the exception and save the image here.
                try
                {
                    // The overwrite checkbox, copied onto RadUpload1 above, is passed through.
                    // When it is unchecked, a same-named file raises DuplicateEntryException, and
                    // the commit on the next line is skipped.
                    ImageData image = ImageDataContentProvider.SaveImage(uploadedImage, imageData, RadUpload1.OverwriteExistingFiles);

                    //commit everything here if the file was saved.
                    TransactionManager.ActiveTransaction.Commit();

                    // The reply depends on how the dialog was opened: with a selected folder, the
                    // tree refreshes and the window closes; otherwise finishInsert receives the
                    // URL of the saved image.
                    if (!string.IsNullOrEmpty(uxHiddenField_SelectedFolder.Value))
                    {
                        ScriptLabel.Text = "<script>getRadWindow().BrowserWindow.RefreshTreeView();getRadWindow().close();</script>";
                    }
                    else
                    {
                        ScriptLabel.Text = "<script>finishInsert('" + ImageDataContentProvider.GetImageUrl(image.Identifier) + "');</script>";
                    }
                }
                catch (DuplicateEntryException)
                {
                    // Rolling back here also undoes a representative folder created earlier in
                    // this same transaction.
                    TransactionManager.ActiveTransaction.Rollback();

                    ScriptManager.RegisterClientScriptBlock(
                    this,
                    this.GetType(),
                    "Overwrite Error",
                    @"alert('A file with the same name already exists and the overwrite option is not enabled.');",
                    true);
                }
            }
            finally
            {
                // Runs on every exit, including exceptions not caught above, so a transaction that
                // TransactionManager still reports as active is rolled back rather than left open.
                if (TransactionManager.InTransaction)
                    TransactionManager.ActiveTransaction.Rollback();
            }
        }

        #endregion
    }
}
