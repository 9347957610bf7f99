/*
 * Lists the attachments of one knowledge base entry, named by the KBNumber query value, and lets
 * the user upload or delete them. Page_Load renders the list on the first request. On postback,
 * the Add and delete handlers change the stored attachments through KBaseProxyService and then
 * call WriteOutAttachmentHTML to rebuild the table, because rows added in code are not recreated
 * on postback. GetTableRowWithFileDetails builds each row, and each row's Delete button calls the
 * client function Attachments.deleteAttachmentEntry with the attachment ID.
 * btnDeleteAttachment_Click expects that ID in the hidden txtEntryToDelete field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI.Common;

namespace Fenvolia.cSupport.Web.UI.KBasePages
{
	public class AttachmentsPage : LicensedPageBase
	{
		protected HtmlTableRow trAddAttachment;
        protected HtmlTableCell thDelete;
        protected Label lblAttachment;

        /// <summary>
        /// Container that receives the generated attachment rows; it holds only what the current
        /// request added.
        /// </summary>
        protected HtmlGenericControl tbodyAttachments;
        protected HtmlInputFile			txtFile;
        /// <summary>
        /// Carries the ID of the attachment to delete back to the server; an empty value or 0 means
        /// none was chosen.
        /// </summary>
        protected HtmlInputHidden		txtEntryToDelete;
        protected HtmlInputButton		btnDeleteAttachment;
        protected HtmlInputButton		btnAdd;

		/// <summary>
		/// Read from the query string on every request, so the postback handlers can also use it.
		/// </summary>
		private string m_strKBNumber;
		/// <summary>
		/// Set only on the first request; on postbacks it keeps its default of false.
		/// </summary>
		private bool m_ReadOnly;	// ReadOnly mode?

		#region Page Event Handlers

		/// <summary>
		/// Page Load event handler.
		/// </summary>
		/// <param name="sender">Object firing the event</param>
		/// <param name="e">Event args</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Assigned outside the IsPostBack check because Add_OnClick and the delete handler
			// need the entry number on postback too.
			m_strKBNumber = Request.QueryString["KBNumber"];
			if (!this.Page.IsPostBack)
			{
                // Only the exact string True turns read-only on; any other value or no value
                // leaves editing enabled.
                if (Request.QueryString["ReadOnly"] == "True")
                    m_ReadOnly = true;
				
				// write out existing attachments
				if (m_strKBNumber != null)
				{
					// When KBNumber is absent, the table stays empty.
					WriteOutAttachmentHTML();
				}

				// if we are readonly, disable inputs
				if (m_ReadOnly)
				{
					// Hides the upload row and the Delete column header;
					// GetTableRowWithFileDetails reads the same flag to leave out the per-row
					// Delete buttons.
					trAddAttachment.Visible = false;
					thDelete.Visible = false;
				}
			}
		}

		/// <summary>
		/// Writes out the HTML rows for the existing attachments.
        /// </summary>
		private void WriteOutAttachmentHTML()
		{
			bool even = false;

            // get attachment records
			KBaseProxyService svc = new KBaseProxyService();
            DataSet ds = null;
            // The proxy is disposed even if the call throws, and the exception still propagates to
            // the caller.
            try
            {
                ds = svc.GetAttachmentsForKBEntry(m_strKBNumber);
            }
            finally
            {
                svc.Dispose();
            }

            if (ds.Tables["KBASE_ATTACHMENTS"].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    string fileName = row["FILE_NAME"].ToString();
                    int fileSize = (int)row["FILE_SIZE"];
                    string fileType = row["FILE_TYPE"].ToString();
                    string attachmentID = row["ID"].ToString();

                    // Rows alternate starting with clsOddRow: the first row is odd, the second
                    // even, the third odd again.
                    TableRow tr = GetTableRowWithFileDetails(fileName, fileSize, fileType, attachmentID);

                    //switch the color
                    if (even) tr.CssClass = "clsEvenRow";
                    else tr.CssClass = "clsOddRow";

                    // add row to table
                    tbodyAttachments.Controls.Add(tr);

                    // switch row coloring
                    even = !even;
                }
            }
        }

		/// <summary>
		/// Builds a TableRow with FileName, FileSize and FileType as TableCells with a Delete button.
		/// </summary>
		/// <param name="fileName">FileName as string.</param>
		/// <param name="fileSize">FileSize as int.</param>
		/// <param name="fileType">FileType as string.</param>
		/// <param name="attachmentID">Attachment identifier.</param>
		/// <returns>TableRow.</returns>
        private TableRow GetTableRowWithFileDetails(string fileName, int fileSize, string fileType, string attachmentID)
		{
			TableRow tr = new TableRow();
            TableCell tc = null;

			// set table id
			tr.ID = "arow" + attachmentID;
			// Clicking anywhere on the row opens FileDownload.aspx in a popup, passing the
			// KnowledgeAttachment download type as an integer and the attachment ID as Identifier.
			tr.Attributes.Add("onclick", "cSupport.openWindow('" + Page.ResolveUrl("~/common/dialogs/FileDownload.aspx") + "?FileDownloadType=" + (int)FileDownloadTypes.KnowledgeAttachment + "&Identifier=" + attachmentID + "',700,400,'',false,true,true,false,false,false,true);");

			// add document name
			tc = new TableCell();
			tc.CssClass = "clsInnerCell";
			// The file name is HTML-encoded before it is written as cell text; the type gets the
			// same treatment below.
			tc.Text = HttpUtility.HtmlEncode(fileName);
			tr.Cells.Add(tc);
			
			// add document size
			tc = new TableCell();
			tc.CssClass = "clsInnerCell";
            // The size is shown in units of 1000 bytes without rounding: 2500 bytes gives 2.5K and
            // 1234 gives 1.234K.
            float fsize = ((float)fileSize / 1000);
            tc.Text = Convert.ToString(fsize) + "K";
			tr.Cells.Add(tc);

			// add document type
			tc = new TableCell();
			tc.CssClass = "clsInnerCell";
			tc.Text = HttpUtility.HtmlEncode(fileType);
			tr.Cells.Add(tc);

			// add delete button
			if (!m_ReadOnly)
			{
				tc = new TableCell();
				tc.CssClass = "clsInnerCell";
				HtmlInputButton button = new HtmlInputButton();
				// cancelBubble keeps the click from also reaching the row's onclick, so pressing
				// Delete does not open the download window.
				button.Attributes.Add("onclick", "event.cancelBubble=true;Attachments.deleteAttachmentEntry(" + attachmentID  + ");");
				button.Value = "Delete";
				tc.Controls.Add(button);
				tr.Cells.Add(tc);
			}

			// return TableRow
			return tr;
		}

        #endregion

        #region Event Handlers

        /// <summary>
        /// Add onClick method (handles OnServerClick() event)
        /// </summary>
        private void Add_OnClick(object sender, EventArgs e)
        {
            KBaseProxyService svc = new KBaseProxyService();

            // Multiple files uploaded ?
            for (int i = 0; i < Request.Files.Count; i++)
            {
                // Get a reference to PostedFile object
                HttpPostedFile attach = Request.Files[i];

                //uploaded file is empty
                if (attach.ContentLength == 0)
                {
                    // A zero-length file is rejected with an alert, and the list is still redrawn
                    // so the page is not left empty.
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "emptyAttachJS", "alert('This attachment is an empty file and will not be added.');", true);
                    WriteOutAttachmentHTML();
                }
                else if (attach.FileName.Length > 0)
                {
                    // Get some information about the file to write to the DB (file name, file size, file type)
                    string fileName = attach.FileName;
                    int fileSize = attach.ContentLength;
                    string fileType = attach.ContentType;

                    // remove pathing
                    if (fileName.LastIndexOf("\\") != -1)
                    {
                        fileName = fileName.Remove(0, fileName.LastIndexOf("\\") + 1); 
                    }

                    // Create a Byte array of the correct size based on attach.ContentLength
                    Byte[] fileData = new Byte[attach.ContentLength];

                    // Get the uploaded file's stream
                    Stream stream = attach.InputStream;

                    // Read in file data.
                    stream.Read(fileData, 0, attach.ContentLength);

                    // attempt file upload
                    try
                    {
                        KBaseAttachmentData newItem = new KBaseAttachmentData();
                        newItem.FileName = fileName;
                        newItem.FileSize = fileSize;
                        newItem.FileType = fileType;
                        newItem.FileData = fileData;
                        // Saves under the KBNumber from the query string, then redraws the list so
                        // it includes the new file.
                        svc.SaveAttachmentForKBEntry(m_strKBNumber, newItem);
                        WriteOutAttachmentHTML();
                    }
                    catch (Exception)
                    {
                        // Any save failure is reported with an alert instead of an error page, and
                        // the existing list is still shown.
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "attachErrorJS", "alert('The attachment could not be saved.');", true);
                        WriteOutAttachmentHTML();
                    }
                    finally
                    {
                        svc.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// btnDeleteAttachment button Click handler
        /// </summary>
        private void btnDeleteAttachment_Click(object sender, EventArgs e)
        {
            // For an empty value or 0, nothing is deleted and the list is not redrawn; any other
            // non-numeric value makes Int32.Parse throw.
            if (txtEntryToDelete.Value != "" && txtEntryToDelete.Value != "0")
            {
                int attachmentKey = Int32.Parse(txtEntryToDelete.Value);

                KBaseProxyService svc = new KBaseProxyService();
                try
                {
                    svc.DeleteAttachmentFromKBEntry(attachmentKey);
                }
                finally
                {
                    svc.Dispose();
                }

                WriteOutAttachmentHTML();
            }
        }

        #endregion

        #region Web Form Designer generated code

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and ServerClick handlers
            // are attached before those events fire.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnAdd.ServerClick += new System.EventHandler(Add_OnClick);
            btnDeleteAttachment.ServerClick += new System.EventHandler(btnDeleteAttachment_Click);
            this.Load += new System.EventHandler(this.Page_Load);		
        }

        #endregion
    }
}
