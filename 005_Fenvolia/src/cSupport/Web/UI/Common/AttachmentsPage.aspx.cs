/*
 * Shows the attachments of one container named in the query string and lets the user add or delete
 * them. On every request Page_Load turns the AttachmentType and GUID parameters into an
 * IAttachmentContainer through GetAttachmentContainer. LoadAttachments and both click handlers
 * depend on that field and do nothing when it stays null. LoadAttachments reads the container's
 * attachment view from AttachmentService and builds one table row per attachment; clicking a row
 * opens the download dialog with the type chosen by GetFileDownloadType. Uploads and deletions go
 * through AttachmentService and then rebuild the list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.WebControls;

using Telerik.Web.UI;
using IncidentTemplate = Fenvolia.cSupport.Entities.IncidentTemplate;

namespace Fenvolia.cSupport.Web.UI.Common
{
	/// <summary>
	/// Lists, adds and deletes the attachments of an attachment container.
	/// </summary>
	public class AttachmentsPage : LicensedPageBase
	{
        /// <summary>
        /// Holds the file input and add button; it is hidden when the page is read-only.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow trAddAttachment;
        /// <summary>
        /// Header cell of the delete column, hidden together with the per-row delete buttons when
        /// the page is read-only.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableCell thDelete;
        protected System.Web.UI.WebControls.Label lblAttachment;
        /// <summary>
        /// Server-side tbody that LoadAttachments fills with one generated row per attachment.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl tbodyAttachments;
        protected System.Web.UI.HtmlControls.HtmlInputFile txtFile;
        /// <summary>
        /// Hidden field read by btnDeleteAttachment_Click as the numeric ID of the attachment to
        /// delete.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtEntryToDelete;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnDeleteAttachment;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnAdd;
        /// <summary>
        /// Rebuilt by Page_Load on every request, postbacks included, because page fields do not
        /// survive between requests; stays null when the query string has no usable type or GUID.
        /// </summary>
        private IAttachmentContainer attachmentContainer = null;
        protected cSupportDataGrid attachmentsList;
        /// <summary>
        /// Set only on the first request when ReadOnly=true; it decides whether hidden header cells
        /// and per-row delete buttons are rendered.
        /// </summary>
        private bool readOnly = false;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // determine type to get.
            AttachmentTypes attachmentType = AttachmentTypes.Incident;
            // Without an AttachmentType the method returns at once, so the container stays null
            // and nothing is listed.
            if (Request.QueryString["AttachmentType"] == null) { return; }
            // A non-numeric value makes Int32.Parse throw a FormatException instead of returning.
            int itypeToGet = Int32.Parse(Request.QueryString["AttachmentType"]);
            // check to see if that type exists.
            if (!Enum.IsDefined(typeof(AttachmentTypes), itypeToGet))
            {
                // An undefined number such as 999 ends the load the same way as a missing
                // parameter.
                return;
            }
            attachmentType = (AttachmentTypes) itypeToGet;
            string id = Request.QueryString["GUID"];

            // An empty or missing GUID leaves the container null; a present but malformed GUID
            // makes the Guid constructor throw.
            if ((id != null) && (id.Length>0))
            {
                // Done before the IsPostBack check so the Add and Delete handlers, which run after
                // Load, have a container to work with.
                attachmentContainer = GetAttachmentContainer(attachmentType,new Guid(id));
            }

            // On postback the list is not built here; the dynamically added rows are not restored
            // from view state, so the Add and Delete handlers rebuild it after their change.
            if (!Page.IsPostBack)
            {
                //check to see if this page should be readonly.
                if (Request.QueryString["ReadOnly"] != null && Request.QueryString["ReadOnly"].ToLower() == "true")
                {
                    // Compared case-insensitively through ToLower, so "TRUE" and "True" also
                    // count; any other value keeps the page editable.
                    readOnly = true;
                }
                // Runs after readOnly is set, because GetTableRowWithFileDetails reads it to
                // decide whether to add a delete button to each row.
                LoadAttachments();

                //hide add new attachment section and delete column if page is readonly.
                if (readOnly)
                {
                    trAddAttachment.Visible = false;
                    thDelete.Visible = false;
                }

            }

            if (attachmentContainer is ConfigurationItem)
            {
                // Registered on every request, postbacks included, so configuration item pages
                // keep their background colour after an add or delete.
                Page.ClientScript.RegisterClientScriptBlock(GetType(),"bodyStyle","<style type=\"text/css\">BODY { BACKGROUND-COLOR: #eceff2 }</style>");
            }
        }

        /// <summary>
        /// Loades entire attachment list from database.
        /// </summary>
        private void LoadAttachments()
        {
            // Types that GetAttachmentContainer does not map leave the container null, so the
            // table stays empty.
            if (attachmentContainer == null) { return; }

            // Toggles after each row so classes alternate starting with clsOddRow: rows 1, 2, 3
            // get clsOddRow, clsEvenRow, clsOddRow.
            bool bDummy = false;
            string fileName = "";
            int fileSize = 0;
            string fileType = "";
            string theID = "";
            TableRow newRow=null;

            DataSet ds = AttachmentService.GetView(attachmentContainer);
            // An empty or row-less view leaves the tbody with no rows; only the first table of the
            // DataSet is read.
            if (global::Fenvolia.Data.Access.DataAccessHelper.DataSetContainsRows(ds))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    fileName = dr["FILE_NAME"].ToString();
                    // FILE_SIZE is unboxed straight to int, so the column must hold an Int32
                    // value.
                    fileSize = (int)dr["FILE_SIZE"];
                    fileType = dr["FILE_TYPE"].ToString();
                    theID = dr["ID"].ToString();

                    newRow = GetTableRowWithFileDetails(fileName, fileSize, fileType, theID);
                    // change row style
                    if (bDummy)
                    {
                        newRow.CssClass = "clsEvenRow";
                    }
                    else
                    {
                        newRow.CssClass = "clsOddRow";
                    }
                    // Each row is a dynamically created control, added after Load, and appended in
                    // the order the service returns them.
                    tbodyAttachments.Controls.Add(newRow);
                    bDummy = !bDummy;
                }
            }
        }

        /// <summary>
        /// Creates tablerow with all appropirate file details.
        /// </summary>
        private TableRow GetTableRowWithFileDetails(string fileName, int fileSize, string fileType, string attachmentID)
        {
            // One row with name, size and type cells, plus a delete cell when the page is
            // editable.
            TableRow rowToAdd = new TableRow();
            TableCell newCell = null;
            HtmlInputButton btnDelete = null;
            float fileSizeInKB = 0;
            // Computed once per row from the current container so the dialog knows which kind of
            // attachment the identifier refers to.
            FileDownloadTypes fileDownloadType = GetFileDownloadType();

            // The attachment ID is part of the row ID, giving each generated row a distinct ID.
            rowToAdd.ID = "arow" + attachmentID;
            // Opens the download dialog in a 700 by 400 window, passing the download type as its
            // integer value and the attachment ID as Identifier.
            rowToAdd.Attributes.Add("onclick", "cSupport.openWindow('" + this.Page.ResolveUrl("~/common/dialogs/FileDownload.aspx") + "?FileDownloadType=" + (int)fileDownloadType + "&Identifier=" + attachmentID + "',700,400,'',false,true,true,false,false,false,true);");

            newCell = new TableCell();
            newCell.CssClass = "clsInnerCell";
            // The file name and type come from stored data and are HTML-encoded before being
            // placed in the cell text.
            newCell.Text = HttpUtility.HtmlEncode(fileName);
            rowToAdd.Cells.Add(newCell);

            newCell = new TableCell();
            newCell.CssClass = "clsInnerCell";
            // Divides by 1000, not 1024: a FILE_SIZE of 2500 shows as "2.5K" and 512 as "0.512K".
            fileSizeInKB = (float)fileSize / 1000;
            newCell.Text = Convert.ToString(fileSizeInKB) + "K";
            rowToAdd.Cells.Add(newCell);
            
            newCell = new TableCell();
            newCell.CssClass = "clsInnerCell";
            newCell.Text = HttpUtility.HtmlEncode(fileType);
            rowToAdd.Cells.Add(newCell);

            if (!readOnly)
            {
                newCell = new TableCell();
                newCell.CssClass = "clsInnerCell";
                btnDelete = new HtmlInputButton();
                // cancelBubble stops the click from reaching the row's onclick, so pressing Delete
                // does not also open the download window; the ID is written unquoted into the
                // script.
                btnDelete.Attributes.Add("onclick", "event.cancelBubble=true;Attachments.deleteAttachmentEntry(" + attachmentID + ");");
                btnDelete.Value = "Delete";
                newCell.Controls.Add(btnDelete);
                rowToAdd.Cells.Add(newCell);
            }

            return rowToAdd;
        }

        /// <summary>
        /// Returns FileDownload type.
        /// </summary>
        private FileDownloadTypes GetFileDownloadType()
        {
            // Each test matches the container's runtime type in turn and the first match wins; a
            // container of any other type, including null, falls through to IncidentAttachment.
            if (attachmentContainer is Company)
            {
                return FileDownloadTypes.CompanyAttachment;
            }
            else if (attachmentContainer is Fenvolia.cSupport.DomainObjects.Correspondence)
            {
                return FileDownloadTypes.CorrespondenceAttachment;
            }
            else if (attachmentContainer is Fenvolia.cSupport.DomainObjects.CorrespondenceTemplate)
            {
                return FileDownloadTypes.CorrespondenceTemplateAttachment;
            }
            else if (attachmentContainer is ConfigurationItem)
            {
                return FileDownloadTypes.ConfigurationItemAttachment;
            }
            else if (attachmentContainer is IncidentTemplate)
            {
                return FileDownloadTypes.IncidentTemplateAttachment;
            }
            else if (attachmentContainer is ChangeTemplate)
            {
                return FileDownloadTypes.ChangeTemplateAttachment;
            }
            else if (attachmentContainer is PurchaseTemplate)
            {
                return FileDownloadTypes.PurchaseTemplateAttachment;
            }
            else if (attachmentContainer is IncidentCustomNotification)
            {
                return FileDownloadTypes.IncidentCustomNotificationAttachment;
            }
            else if (attachmentContainer is ChangeCustomNotification)
            {
                return FileDownloadTypes.ChangeCustomNotificationAttachment;
            }
            else if (attachmentContainer is ProblemCustomNotification)
            {
                return FileDownloadTypes.ProblemCustomNotificationAttachment;
            }
            else if (attachmentContainer is ConfigurationItemCustomNotification)
            {
                return FileDownloadTypes.ConfigurationItemCustomNotificationAttachment;
            }
            else if (attachmentContainer is AssetCustomNotification)
            {
                return FileDownloadTypes.AssetCustomNotificationAttachment;
            }
            else if (attachmentContainer is PurchaseCustomNotification)
            {
                return FileDownloadTypes.PurchaseCustomNotificationAttachment;
            }
            else if (attachmentContainer is ServiceContractCustomNotification)
            {
                return FileDownloadTypes.ServiceContractCustomNotificationAttachment;
            }
            else if (attachmentContainer is AlertCustomNotification)
            {
                return FileDownloadTypes.AlertCustomNotificationAttachment;
            }
            else
            {
                return FileDownloadTypes.IncidentAttachment;
            }
        }

        /// <summary>
        /// Maps the enum to a container object that carries only the GUID and no loaded data; it
        /// returns null for enum values without a case here, including Incident.
        /// </summary>
        private IAttachmentContainer GetAttachmentContainer(AttachmentTypes attachmentType,Guid guid)
        {
            switch (attachmentType)
            {
                case AttachmentTypes.Company:
                    Company comp = new Company();
                    comp.Guid = guid;
                    return comp;
                case AttachmentTypes.Correspondence:
                    // Correspondence and CorrespondenceTemplate take the GUID through their
                    // constructors, while the other types get it through the Guid property.
                    return new Fenvolia.cSupport.DomainObjects.Correspondence(guid);
                case AttachmentTypes.CorrespondenceTemplate:
                    return new Fenvolia.cSupport.DomainObjects.CorrespondenceTemplate(guid);
                case AttachmentTypes.IncidentCustomNotification:
                    IncidentCustomNotification incidentCustomNotification = new IncidentCustomNotification();
                    incidentCustomNotification.Guid = guid;
                    return incidentCustomNotification;
                case AttachmentTypes.ChangeCustomNotification:
                    ChangeCustomNotification changeCustomNotification = new ChangeCustomNotification();
                    changeCustomNotification.Guid = guid;
                    return changeCustomNotification;
                case AttachmentTypes.ProblemCustomNotification:
                    ProblemCustomNotification problemCustomNotification = new ProblemCustomNotification();
                    problemCustomNotification.Guid = guid;
                    return problemCustomNotification;
                case AttachmentTypes.PurchaseCustomNotification:
                    PurchaseCustomNotification purchaseCustomNotification = new PurchaseCustomNotification();
                    purchaseCustomNotification.Guid = guid;
                    return purchaseCustomNotification;
                case AttachmentTypes.ServiceContractCustomNotification:
                    ServiceContractCustomNotification serviceContractCustomNotification = new ServiceContractCustomNotification();
                    serviceContractCustomNotification.Guid = guid;
                    return serviceContractCustomNotification;
                case AttachmentTypes.IncidentTemplate:
                    IncidentTemplate incidentTemplate = new IncidentTemplate();
                    incidentTemplate.Guid = guid;
                    return incidentTemplate;
                case AttachmentTypes.ChangeTemplate:
                    ChangeTemplate changeTemplate = new ChangeTemplate();
                    changeTemplate.Guid = guid;
                    return changeTemplate;
                case AttachmentTypes.PurchaseTemplate:
                    PurchaseTemplate purchaseTemplate = new PurchaseTemplate();
                    purchaseTemplate.Guid = guid;
                    return purchaseTemplate;
                case AttachmentTypes.ConfigurationItem:
                    ConfigurationItem configurationItem = new ConfigurationItem();
                    configurationItem.Guid = guid;
                    return configurationItem;
                case AttachmentTypes.ConfigurationItemCustomNotification:
                    ConfigurationItemCustomNotification configurationItemCustomNotification = new ConfigurationItemCustomNotification();
                    configurationItemCustomNotification.Guid = guid;
                    return configurationItemCustomNotification;
                case AttachmentTypes.AssetCustomNotification:
                    AssetCustomNotification assetCustomNotification = new AssetCustomNotification();
                    assetCustomNotification.Guid = guid;
                    return assetCustomNotification;
                case AttachmentTypes.AlertCustomNotification:
                    AlertCustomNotification alertCustomNotification = new AlertCustomNotification();
                    alertCustomNotification.Guid = guid;
                    return alertCustomNotification;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds new Attachment
        /// </summary>
        private void Add_OnClick(object sender, System.EventArgs e)
        {
            // With no container the upload is dropped silently and the list is not rebuilt.
            if (attachmentContainer == null) { return; }

            // A single Attachment object is reused for every posted file, with its fields
            // overwritten before each Save.
            Attachment attach = new Attachment();
            // Walks every posted file, not only txtFile, so several file inputs in one form are
            // all handled.
            for(int fileCount = 0; fileCount<Request.Files.Count; fileCount++)
            {
                HttpPostedFile fileToAdd = Request.Files[fileCount];
                if (fileToAdd.ContentLength == 0)
                {
                    // Registered under one fixed key, so several empty files in one post still
                    // produce a single alert.
                    Page.ClientScript.RegisterStartupScript(GetType(),"emptyAttachJS","alert('This attachment is an empty file and will not be added.');",true);
                    // Empty files are skipped, and a file with a blank name is skipped without any
                    // message.
                    continue;
                }
                else if (fileToAdd.FileName.Length>0)
                {

                    string fileName = fileToAdd.FileName;
                    if ((fileName.LastIndexOf("\\")) != -1)
                    {
                        // Keeps only the part after the last backslash: "C:\docs\report.pdf"
                        // becomes "report.pdf", while a name without a backslash stays as it is.
                        fileName = fileName.Remove(0,fileName.LastIndexOf("\\")+1);
                    }
                    // Sized to ContentLength, the same byte count that is stored in attach.Size.
                    byte[] fileContents = new byte[fileToAdd.ContentLength];
                    System.IO.Stream inputFile = fileToAdd.InputStream;
                    inputFile.Read(fileContents, 0, fileToAdd.ContentLength);

                    attach.Name = fileName;
                    attach.Size = fileToAdd.ContentLength;
                    attach.Type = fileToAdd.ContentType;
                    attach.Data = fileContents;

                    AttachmentService.Save(attach,attachmentContainer);
                }
            }
            // Rebuilds the list after all files are saved, since the postback did not build it in
            // Page_Load.
            LoadAttachments();
        }

        private void btnDeleteAttachment_Click(object sender, System.EventArgs e)
        {
            //Delete Attachment.
            if (txtEntryToDelete.Value != "" && txtEntryToDelete.Value != "0")
            {
                // The hidden value must be a plain integer; any other text makes Int32.Parse
                // throw.
                int iToDelete = Int32.Parse(txtEntryToDelete.Value);

                // paying no attention to data - lookup the file type so we can get path of file.
                Attachment toDelete = AttachmentService.Get(iToDelete, attachmentContainer.GetType(), false);

                // The same container passed to Get is passed to Delete, tying the removal to this
                // container.
                AttachmentService.Delete(toDelete,attachmentContainer);
                // Rebuilds the list after the deletion so the removed row no longer appears.
                LoadAttachments();
            }
        }

		#region Web Form Designer generated code

        /// <summary>
        /// Wires the click and Load handlers before base.OnInit raises Init, so they are in place
        /// before the Load and postback events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnAdd.ServerClick += new System.EventHandler(this.Add_OnClick);
            this.btnDeleteAttachment.ServerClick += new System.EventHandler(this.btnDeleteAttachment_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

		#endregion
	}
}
