using System;
using System.Web;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Web;
using System.Data;

namespace Fenvolia.cSupport.Web.UI.ArchivePages.Dialogs
{
    /// <summary>
    /// Summary description for ArchivedCorrespondence.
    /// </summary>
    public class ArchivedCorrespondence : LicensedPageBase
    {
        #region declerations
        /// <summary>Label to display the Submitter's Name.</summary>
        protected global::System.Web.UI.WebControls.Label lblFrom;

        /// <summary>Literal to display the Submitter's Name.</summary>
        protected global::System.Web.UI.WebControls.Literal txtFrom;

        /// <summary>Label for the Date type the message is sent.</summary>
        protected global::System.Web.UI.WebControls.Label lblDate;

        /// <summary>Literal to display the Date the message is sent.</summary>
        protected global::System.Web.UI.WebControls.Literal txtDate;

        /// <summary>Label for the email addresses sent to the message.</summary>
        protected global::System.Web.UI.WebControls.Label lblTo;

        /// <summary>Literal to display the email addresses sent to the message.</summary>
        protected global::System.Web.UI.WebControls.Literal txtTo;

        /// <summary>Label for the time type message is sent.</summary>
        protected global::System.Web.UI.WebControls.Label lblTime;

        /// <summary>Literal to display the time the message is sent.</summary>
        protected global::System.Web.UI.WebControls.Literal txtTime;

        /// <summary>Label for the CC List of the message sent.</summary>
        protected global::System.Web.UI.WebControls.Label lblCC;

        /// <summary>Literal to display the CC List of the message sent.</summary>
        protected global::System.Web.UI.WebControls.Literal txtCC;

        /// <summary>Label for the Level of Priority of the message sent.</summary>
        protected global::System.Web.UI.WebControls.Label lblPriority;

        /// <summary>Label for the BCC List of the message sent.</summary>
        protected global::System.Web.UI.WebControls.Label lblBCC;

        /// <summary>Literal to display the BCC List of the message sent.</summary>
        protected global::System.Web.UI.WebControls.Literal txtBCC;

        /// <summary>Label for the Subject of the Message.</summary>
        protected global::System.Web.UI.WebControls.Label lblSubject;

        /// <summary>Literal to display the Level of Priority of the message sent.</summary>
        protected global::System.Web.UI.WebControls.Literal txtPriority;

        /// <summary>Literal to display the Subject of the Message.</summary>
        protected global::System.Web.UI.WebControls.Literal txtSubject;

        /// <summary>Literal to display the body text of the message sent.</summary>
        protected global::System.Web.UI.WebControls.Literal txtMailBody;

        /// <summary>The print button anchor.</summary>
        protected global::System.Web.UI.HtmlControls.HtmlAnchor idPrintButton;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tbodyAttachments;
        protected global::System.Web.UI.WebControls.PlaceHolder phAttachments;
        /// <summary>
        /// Correspondence Identifier
        /// </summary>
        private int _correspondenceIdentifier;
        #endregion

        #region Pageload/Init code
        /// <summary>
        /// When page loads retrives the request methods and outputs the details of the Message sent and its attachments.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">EventArgs</param>
        private void Page_Load(object sender, EventArgs e)
        {
            // With no ID the identifier stays 0, and Load_Existing then registers the close-window
            // script.
            if (!string.IsNullOrEmpty(Request.QueryString["ID"]))
            {
                // A non-numeric ID returns before Load_Existing, so no data is loaded and no close
                // script is registered.
                if (!int.TryParse(Request.QueryString["ID"], out _correspondenceIdentifier))
                {
                    _correspondenceIdentifier = 0;
                    return;
                }
            }

            Load_Existing();
        }
    
        /// <summary>
        /// Populates the page with existing data.
        /// </summary>
        protected void Load_Existing()
        {
            if (_correspondenceIdentifier > 0)
            {
                DataSet ds;
                // Attachments are loaded on the same proxy before the details are checked, so they
                // are loaded even when the details come back empty.
                using (ArchiveProxyService archiveProxy = new ArchiveProxyService())
                {
                    ds = archiveProxy.GetArchivedCorrespondenceDetails(_correspondenceIdentifier);
                    LoadAttachments(archiveProxy, _correspondenceIdentifier);
                }
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    // Close the window as no information is available
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "CloseWindow",
                                                                 "<script language=\"JavaScript\">window.close();</script>");
                }
                else
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    
                    string from = dr["ARCH_FROM"].ToString();
                    // Inserts a space after "<" and before ">". The second index comes from the
                    // unmodified string, and the first insert has shifted it by one. For example,
                    // "Ann <a@b>" becomes "Ann < a@b >". With no "<" or ">", IndexOf gives -1 and
                    // the space goes at position 0.
                    txtFrom.Text = HttpUtility.HtmlEncode(from.Insert(from.IndexOf("<") + 1, " ").Insert(from.IndexOf(">") + 1, " "));

                    if (!dr.IsNull("ARCH_DT_MESSAGE"))
                    {
                        // Parses the value's string form with the current culture. Date and time
                        // go to two separate literals.
                        DateTime messageDate = DateTime.Parse(dr["ARCH_DT_MESSAGE"].ToString());
                        txtDate.Text = DateFormatter.FormatDate(messageDate, DateFormat.ShortDate);
                        txtTime.Text = DateFormatter.FormatDate(messageDate, DateFormat.ShortTime);
                    }

                    if (!dr.IsNull("ARCH_PRIORITY"))
                        txtPriority.Text = HttpUtility.HtmlEncode(dr["ARCH_PRIORITY"].ToString());

                    // Opens its own proxy, separate from the one used above.
                    GetRecipients();

                    if (!dr.IsNull("ARCH_SUBJECT"))
                        txtSubject.Text = HtmlUtility.EscapeString(dr["ARCH_SUBJECT"].ToString());

                    if (!dr.IsNull("ARCH_BODY"))
                    {
                        // The body is HTML (a plain-text mail is kept with <br> for its line breaks): its text is
                        // shown with its line breaks, and none of the sender's markup, a script included, reaches
                        // the page.
                        txtMailBody.Text = HtmlUtility.EscapeString(HtmlUtility.HtmlToTextByLine(dr["ARCH_BODY"].ToString(), Server));
                    }
                }
            }
            else
            {
                // Close the window as no information is available
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "CloseWindow",
                                                               "<script language=\"JavaScript\">window.close();</script>");
            }
        }

        /// <summary>
        /// Gets the recipients of the email.
        /// </summary>
        private void GetRecipients()
        {
            // Recipients are read for the identifier already validated in Page_Load.
            DataSet ds;
            using (ArchiveProxyService archiveProxy = new ArchiveProxyService())
            {
                ds = archiveProxy.GetRecipientsForArchivedCorrespondence(_correspondenceIdentifier);
            }

            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return;

            DataRow dr = null;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                dr = ds.Tables[0].Rows[i];
                string recipientEmail = HttpUtility.HtmlEncode(dr["ARCH_RECIPIENT"].ToString());
                // Recipient types other than TO, CC and BCC are ignored.
                switch (dr["ARCH_RECIPIENT_TYPE"].ToString())
                {
                    case "TO":
                        // Each address is followed by ", ". The trailing separator is removed
                        // after the loop.
                        txtTo.Text = txtTo.Text + recipientEmail + ", ";
                        break;
                    case "CC":
                        txtCC.Text = txtCC.Text + recipientEmail + ", ";
                        break;
                    case "BCC":
                        txtBCC.Text = txtBCC.Text + recipientEmail + ", ";
                        break;
                }
            }

            // Removes the trailing two-character ", ". For example, "a, b, " becomes "a, b". An
            // empty list is left untouched.
            if (txtTo.Text.Length > 0)
                txtTo.Text = txtTo.Text.Substring(0, txtTo.Text.Length - 2);

            if (txtCC.Text.Length > 0)
                txtCC.Text = txtCC.Text.Substring(0, txtCC.Text.Length - 2);

            if (txtBCC.Text.Length > 0)
                txtBCC.Text = txtBCC.Text.Substring(0, txtBCC.Text.Length - 2);
        }

        /// <summary>
        /// Loads the attachments.
        /// </summary>
        private void LoadAttachments(ArchiveProxyService archiveProxy, int identifier)
        {
            DataSet ds = archiveProxy.GetAttachmentsForArchivedCorrespondence(identifier);
            // With no attachments the whole attachment section is hidden instead of showing an
            // empty table.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                // Hide the placeholder that holds the Attachments
                phAttachments.Visible = false;
                return;
            }

            string archCorspAttachmentName = string.Empty;
            string archCorspAttachmentType = string.Empty;
            string archCorspAttachmentId = string.Empty;

            TableRow tr = null;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                archCorspAttachmentName = dr["ARCH_CORSP_ATTACHMENT_NAME"].ToString();
                archCorspAttachmentType = dr["ARCH_CORSP_ATTACHMENT_TYPE"].ToString();
                archCorspAttachmentId = dr["ID"].ToString();
                // Rows are added in the order the data set returns them.
                tr = GetTableRowWithFileDetails(archCorspAttachmentName, archCorspAttachmentType, archCorspAttachmentId);
                tbodyAttachments.Controls.Add(tr);
            }
        }

        /// <summary>
        /// Gets table row with file details.
        /// </summary>
        private TableRow GetTableRowWithFileDetails(string fileName, string fileType, string attachmentId)
        {
            TableRow newTableRow = new TableRow();
            TableCell tc = null;
            // The row ID is built from the attachment ID, for example "arow17". It stays unique
            // only if attachment IDs are unique.
            newTableRow.ID = "arow" + attachmentId;

            tc = new TableCell();
            tc.Wrap = false;
            // The ID sits inside a JavaScript string inside an href attribute, so it is
            // JavaScript-encoded first and attribute-encoded second. The file name is HTML-encoded
            // as link text.
            tc.Text = "<a href=\"javascript: void(cSupport.openWindow('../../Common/dialogs/FileDownload.aspx?FileDownloadType=1&Identifier=" +
                HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(attachmentId.ToString())) + "',700,400,'',false,true,true,false,false,false,true))\">" + HttpUtility.HtmlEncode(fileName) + "</a>";
            tc.Attributes.Add("scope", "row");
            newTableRow.Cells.Add(tc);

            tc = new TableCell();
            tc.Text = HttpUtility.HtmlEncode(fileType);
            newTableRow.Cells.Add(tc);

            return newTableRow;
        }

        /// <summary>
        /// Overrides the Method for OnInit.
        /// </summary>
        /// <param name="e">Event Args</param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs first so that Page_Load is attached to Load before the base
            // initialisation continues.
            base.OnInit(e);
        }
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {   
            this.Load += new EventHandler(Page_Load);
        }
        #endregion
    }
}
