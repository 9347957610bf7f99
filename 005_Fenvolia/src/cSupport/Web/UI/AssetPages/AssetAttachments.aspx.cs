/*
 * Shows the files attached to one asset, named by the GUID query value, and lets the user upload
 * or delete them. Page_Load stores the GUID on every request and builds the table rows on the
 * first request only. The upload and delete handlers change the stored attachments through
 * AssetProxyService and then rebuild the rows, because rows added in code are not kept across
 * postbacks. Clicking a row opens a download dialog, and in read-only mode the add row and the
 * delete column are hidden.
 */
using System;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using Fenvolia.cSupport.Services;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using System.Web;
using System.IO;

namespace Fenvolia.cSupport.Web.UI.AssetPages
{
    public class frmAssetAttachments : LicensedPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlTableRow trAddAttachment;
        protected System.Web.UI.HtmlControls.HtmlTableCell thDelete;
        protected System.Web.UI.WebControls.Label lblAttachment;
        protected System.Web.UI.HtmlControls.HtmlGenericControl tbodyAttachments;
        protected System.Web.UI.HtmlControls.HtmlInputFile txtFile;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtEntryToDelete;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnDeleteAttachment;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnAdd;
        /// <summary>
        /// This is read from the query string on every request, postbacks included, because the
        /// upload and delete handlers need it. It must parse as a Guid, or new Guid throws
        /// FormatException.
        /// </summary>
        private string m_strAssetGUID;
        /// <summary>
        /// This is set only on the first request. On postbacks it keeps false, so rows rebuilt by
        /// the click handlers include the Delete cell.
        /// </summary>
        private bool m_ReadOnly = false;

        private void Page_Load(object sender, System.EventArgs e)
        {
            m_strAssetGUID = Request.QueryString["GUID"];

            if(!Page.IsPostBack)
            {
                // Only the exact text "True" turns read-only on, so "true" or "1" leave it off.
                if(Request.QueryString["ReadOnly"] == "True")
                    m_ReadOnly = true;

                if(m_strAssetGUID != null)
                    WriteOutAttachmentHTML();

                if(m_ReadOnly)
                {
                    trAddAttachment.Visible = false;
                    thDelete.Visible = false;
                }
            }
        }
        
        /// <summary>
        /// Appends one row per attachment to tbodyAttachments, alternating clsOddRow and clsEvenRow
        /// and starting with odd. Three attachments give odd, even, odd.
        /// </summary>
        private void WriteOutAttachmentHTML()
        {
            bool bAlternate = false;
            string strFileName;
            int intFileSize;
            string strFileType;
            string strID;
            TableRow tr = null;
            DataSet dSet = null;

            using (AssetProxyService proxSvc = new AssetProxyService())
                dSet = proxSvc.GetAttachmentsForAsset(new Guid(m_strAssetGUID));

            // The count comes from the ASSET_ATTACHMENTS table while the loop reads table 0, so
            // both must be the same table. An empty result adds no rows.
            if(dSet.Tables["ASSET_ATTACHMENTS"].Rows.Count > 0)
            {
                foreach(DataRow r in dSet.Tables[0].Rows)
                {
                    strFileName = r["FILE_NAME"].ToString();
                    // FILE_SIZE must hold a boxed Int32, because unboxing any other numeric type
                    // throws InvalidCastException.
                    intFileSize = (int)r["FILE_SIZE"];
                    strFileType = r["FILE_TYPE"].ToString();
                    strID = r["ID"].ToString();

                    tr = GetTableRowWithFileDetails(strFileName,
                                                                                    intFileSize,
                                                                                    strFileType,
                                                                                    strID);

                    //style rows accordingly!
                    if(bAlternate)
                        tr.CssClass = "clsEvenRow";
                    else
                        tr.CssClass = "clsOddRow";

                    tbodyAttachments.Controls.Add(tr);

                    bAlternate = !bAlternate;
                }
            }
        }

        /// <summary>
        /// Builds one row with the file name, size, type and, unless read-only, a Delete button.
        /// The name and type are HTML-encoded before being written as cell text.
        /// </summary>
        private TableRow GetTableRowWithFileDetails(string fileName, 
                                                                                                                            int fileSize, 
                                                                                                                            string fileType,
                                                                                                                            string attachmentID)
        {
            TableRow tr = new TableRow();
            TableCell td = null;

            //add javascript to row
            tr.ID = "arow" + attachmentID;
            // A click anywhere on the row opens the download dialog. The query string carries the
            // numeric value of FileDownloadTypes.AssetAttachment and the attachment ID, and
            // ResolveUrl turns the ~ path into one that is valid from this page.
            tr.Attributes.Add("onclick", "cSupport.openWindow('" + Page.ResolveUrl("~/common/dialogs/FileDownload.aspx") + "?FileDownloadType=" + (int)FileDownloadTypes.AssetAttachment + "&Identifier=" + attachmentID + "',700,400,'',false,true,true,false,false,false,true);");

            //text cell
            td = new TableCell();
            td.CssClass = "clsInnerCell";
            td.Text = HttpUtility.HtmlEncode(fileName);
            tr.Cells.Add(td);

            //size cell
            td = new TableCell();
            td.CssClass = "clsInnerCell";
            // Size is shown in thousands of bytes, not 1024. For example, 2048 bytes gives 2.048
            // and is written as "2.048K", with the decimal separator following the current
            // culture.
            float kbSize = ((fileSize / 1000.0f));
            td.Text = Convert.ToString(kbSize) + "K";
            tr.Cells.Add(td);

            //file type
            td = new TableCell();
            td.CssClass = "clsInnerCell";
            td.Text = HttpUtility.HtmlEncode(fileType);
            tr.Cells.Add(td);

            //delete link
            if(!m_ReadOnly)
            {
                td = new TableCell();
                td.CssClass = "clsInnerCell";
                HtmlInputButton btn = new HtmlInputButton();
                // cancelBubble stops the click from reaching the row's onclick, so pressing Delete
                // does not also open the download dialog.
                btn.Attributes.Add("onclick","event.cancelBubble=true;Attachments.deleteAttachmentEntry(" + attachmentID + ");");

                btn.Value = "Delete";
                td.Controls.Add(btn);
                tr.Cells.Add(td);
            }

            return tr;
        }
        /// <summary>
        /// Saves every posted file as an attachment of the current asset, with one
        /// SaveAttachmentForAsset call per file, and rebuilds the rows after each file it handles.
        /// A file with no content is refused with an alert. A save failure shows a generic alert,
        /// and the loop goes on with the next file.
        /// </summary>
        private void Add_OnClick(object sender, EventArgs e)
        {
            AssetProxyService proxSvc = new AssetProxyService();
            try
            {
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFile hpostF = Request.Files[i];

                    if (hpostF.ContentLength == 0)
                    {
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "emptyAttachJS", "alert('This attachment is an empty file and will not be added.');", true);
                        WriteOutAttachmentHTML();
                    }
                    else if (hpostF.FileName.Length > 0)
                    {
                        //get bytes of image
                        string strFileName = hpostF.FileName;

                        // Keeps only the part after the last backslash, so a full client path such
                        // as C:\Docs\report.pdf is stored as report.pdf. Names without a backslash
                        // pass through unchanged.
                        if (strFileName.LastIndexOf("\\") != -1)
                            strFileName = strFileName.Remove(0, strFileName.LastIndexOf("\\") + 1);

                        // The whole upload is held in memory as one array of ContentLength bytes
                        // before it is sent to the service.
                        byte[] fileBytes = new byte[hpostF.ContentLength];
                        Stream theStream = hpostF.InputStream;
                        theStream.Read(fileBytes, 0, hpostF.ContentLength);

                        try
                        {
                            AssetAttachmentData attachmentData = new AssetAttachmentData();

                            attachmentData.FileName = strFileName;

                            int fileSize = hpostF.ContentLength;
                            string mimetype = hpostF.ContentType;

                            attachmentData.FileSize = fileSize;
                            attachmentData.FileType = mimetype;
                            attachmentData.FileData = fileBytes;

                            proxSvc.SaveAttachmentForAsset(new Guid(m_strAssetGUID), attachmentData);

                            WriteOutAttachmentHTML();
                        }
                        catch (Exception ex)
                        {
                            string str = "";
                            str += ex.Message;
                            str += ex.Source;
                            Page.ClientScript.RegisterStartupScript(this.GetType(), "saveAttachErrorJS", "alert('The attachment could not be saved.');", true);
                        }
                    }
                }
            }
            finally
            {
                // The proxy is disposed even when an exception escapes the loop.
                if (proxSvc != null)
                    proxSvc.Dispose();
            }
        }

        /// <summary>
        /// Deletes the attachment whose ID is in the hidden txtEntryToDelete field. An empty value
        /// or "0" skips both the delete and the row rebuild. Any other value must be an integer, or
        /// int.Parse throws FormatException.
        /// </summary>
        private void btnDeleteAttachment_Click(object sender, EventArgs e)
        {
            string iEntryToDelete = txtEntryToDelete.Value;

            if (iEntryToDelete != "" && iEntryToDelete != "0")
            {
                int attachmentID = int.Parse(txtEntryToDelete.Value);

                using (AssetProxyService proxSvc = new AssetProxyService())
                    proxSvc.DeleteAttachmentFromAsset(attachmentID);

                WriteOutAttachmentHTML();
            }
        }

        /// <summary>
        /// InitializeComponent attaches the Load and click handlers before base.OnInit runs, so
        /// they are in place before those events are raised.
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
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnAdd.ServerClick += new System.EventHandler(this.Add_OnClick);
            this.btnDeleteAttachment.ServerClick += new System.EventHandler(this.btnDeleteAttachment_Click);
        }
    }
}
