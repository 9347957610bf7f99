/*
 * Shows, adds and deletes file attachments for one of six kinds of owning record: incident,
 * problem, change, purchase, service contract or configuration item. The kind is picked by
 * whichever owner identifier property is non-empty first, in that order. Every entry point runs
 * this same priority chain: the first page load, the add button, the delete button and the public
 * redraw method. Each one ends by calling the matching WriteOut method, which clears the table
 * body and rebuilds one row per stored attachment through GetTableRowWithFileDetails. Owner
 * identifiers and the read-only flag live in hidden fields, so they are posted back with the form
 * on every request. Incident data goes through a disposable proxy service, and the other kinds go
 * through static entity services.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.Common.userControls
{
    /// <summary>
    /// User control that the hosting page configures by setting one owner identifier property and
    /// m_ReadOnly. If several identifiers are set, only the first in the dispatch order is used,
    /// and every chain in the class uses that same order.
    /// </summary>
    public class WorkItemAttachments : System.Web.UI.UserControl
    {
        /// <summary>
        /// Row holding the upload control and the add button; it is hidden on the first load when
        /// m_ReadOnly is true, so no files can be added.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow trAddAttachment;
        /// <summary>
        /// Telerik asynchronous upload whose UploadedFiles collection is read by the Add methods
        /// after the add button posts back.
        /// </summary>
        protected Telerik.Web.UI.RadAsyncUpload AsyncUpload1;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnAdd;
        protected System.Web.UI.WebControls.Label lblAttachment;
        protected System.Web.UI.HtmlControls.HtmlTableCell thDelete;
        /// <summary>
        /// Server-side tbody whose child controls are the attachment rows; every WriteOut method
        /// clears it before adding rows, so a redraw replaces the old rows instead of appending to
        /// them.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl tbodyAttachments;
        /// <summary>
        /// Carries the identifier of the attachment to delete into the postback; the Delete methods
        /// act only when it is neither empty nor "0".
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtEntryToDelete;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnDeleteAttachment;
        /// <summary>
        /// Owner identifiers: which one is non-empty decides the attachment kind in every dispatch
        /// chain. As hidden fields their values are posted back with the form, so the kind stays
        /// the same across postbacks.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_IncidentNumber;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ProblemNumber;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ChangeNumber;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_PurchaseNumber;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ServiceContractGuid;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ConfigurationItemGuid;
        /// <summary>
        /// Holds the read-only flag as the lower-case text "true" or "false", as written by the
        /// m_ReadOnly setter.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ReadOnly;

        #region "Properties"

        /// <summary>
        /// Incident number that selects incident attachments; it is checked first, so when set it
        /// wins over every other identifier.
        /// </summary>
        public string m_strIncidentNumber
        {
            get
            { return uxHiddenField_IncidentNumber.Value; }
            set
            { uxHiddenField_IncidentNumber.Value = value; }
        }
        /// <summary>
        /// Problem number, used only when the incident number is empty.
        /// </summary>
        public string m_strProblemNumber
        {
            get
            { return uxHiddenField_ProblemNumber.Value; }
            set
            { uxHiddenField_ProblemNumber.Value = value; }
        }
        public string m_strChangeNumber
        {
            get
            { return uxHiddenField_ChangeNumber.Value; }
            set
            { uxHiddenField_ChangeNumber.Value = value; }
        }
        public string m_strPurchaseNumber
        {
            get
            { return uxHiddenField_PurchaseNumber.Value; }
            set
            { uxHiddenField_PurchaseNumber.Value = value; }
        }
        /// <summary>
        /// Held as text; the service contract add path converts it with new Guid, so a value that
        /// is not a valid GUID makes every save fail and show the not-added alert.
        /// </summary>
        public string m_strServiceContractGuid
        {
            get
            { return uxHiddenField_ServiceContractGuid.Value; }
            set
            { uxHiddenField_ServiceContractGuid.Value = value; }
        }
        /// <summary>
        /// Configuration item GUID text, the last identifier in every chain, so it is used only
        /// when all the others are empty.
        /// </summary>
        public string m_strConfigurationItemGuid
        {
            get
            { return uxHiddenField_ConfigurationItemGuid.Value; }
            set
            { uxHiddenField_ConfigurationItemGuid.Value = value; }
        }
        /// <summary>
        /// Read-only flag backed by the hidden field. Boolean.Parse accepts only "true" or "false",
        /// so reading the property while the field holds anything else, for example an empty value,
        /// throws FormatException; the field must be set before Page_Load and
        /// GetTableRowWithFileDetails read it.
        /// </summary>
        public bool m_ReadOnly
        {
            get
            { return Boolean.Parse(uxHiddenField_ReadOnly.Value.ToString().ToLower()); }
            set
            { uxHiddenField_ReadOnly.Value = value.ToString().ToLower(); }
        }
        #endregion

        /// <summary>
        /// Runs on every request, postbacks included, so a fresh stylesheet link is added to the
        /// header each time the page is built.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The stylesheet can only be inserted into a server-side head; without one Page.Header
            // is null and the control stops the request with this exception.
            if (Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            // Register the CSS named WorkItemAttachments.ascx.css
            LiteralControl load = new LiteralControl(string.Format(
                    "{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>",
                    this.ResolveUrl("WorkItemAttachments.ascx.css"), Environment.NewLine));
            // Inserting at index 0 rather than appending puts the link ahead of the head's
            // existing children, so stylesheets the page already declares come later and win
            // equal-specificity rules.
            Page.Header.Controls.AddAt(0, load);

            // The base call raises the Init event after the link is in place.
            base.OnInit(e);
        }


        /// <summary>
        /// Registers the client script once per page, then builds the list and applies read-only
        /// hiding on the first request only.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Register the javacript named WorkItemAttachments.ascx.js
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("WorkItemAttachmentsJavascript"))
            {
                // Checking the key first means several instances of this control on one page share
                // a single include of the script file.
                Page.ClientScript.RegisterClientScriptInclude(
                    "WorkItemAttachmentsJavascript",
                    ResolveClientUrl("WorkItemAttachments.ascx.js"));
            }

            // Only the initial request renders rows here; on postbacks the rows are rebuilt by the
            // add and delete handlers or by UpdateAttachments.
            if (!Page.IsPostBack)
            {
                // Uploaded files are staged in the operating system temp directory before the Add
                // methods read them.
                AsyncUpload1.TemporaryFolder = System.IO.Path.GetTempPath();

                // Same priority chain as Add_OnClick, btnDeleteAttachment_Click, UpdateAttachments
                // and GetTableRowWithFileDetails. The chains must keep one order, or a row could
                // be built for one kind while its download link carries another kind's type. If
                // every identifier is empty, no rows are rendered.
                if (!String.IsNullOrEmpty(m_strIncidentNumber))
                {
                    WriteOutAttachmentHTML();
                }
                else if (!String.IsNullOrEmpty(m_strProblemNumber))
                {
                    WriteOutProblemAttachmentHTML();
                }
                else if (!String.IsNullOrEmpty(m_strChangeNumber))
                {
                    WriteOutChangeAttachmentHTML();
                }
                else if (!String.IsNullOrEmpty(m_strPurchaseNumber))
                {
                    WriteOutPurchaseAttachmentHTML();
                }
                else if (!String.IsNullOrEmpty(m_strServiceContractGuid))
                {
                    WriteOutServiceContractAttachmentHTML();
                }
                else if (!String.IsNullOrEmpty(m_strConfigurationItemGuid))
                {
                    WriteOutConfigurationItemAttachmentHTML();
                }

                // Hide the Add Button and Delete button if Read only is true
                if (m_ReadOnly)
                {
                    trAddAttachment.Visible = false;
                    // The header Delete cell is hidden to match the rows, which
                    // GetTableRowWithFileDetails builds with no delete cell when read-only, so the
                    // header and the row cells stay aligned.
                    thDelete.Visible = false;
                }
            }

        }
        //////////////////////////////////////////////////////////////////////////////
        private void WriteOutAttachmentHTML()
        {
            // Fetches incident attachments as a DataSet through the incident proxy and rebuilds
            // the table body from it. Rows alternate clsOddRow and clsEvenRow starting with odd,
            // so three attachments get odd, even, odd, and the count ' (3)' is shown.
            bool EvenRecord = false;

            string strFileName;
            int iFileSize;
            string strFileType;
            string sID;
            int iAttachmentCount = 0;

            TableRow tr = null;

            // The proxy is disposed in the finally even when the fetch throws; the exception still
            // reaches the caller.
            Fenvolia.cSupport.Data.Proxy.IncidentProxyService incidentProxyService = new Fenvolia.cSupport.Data.Proxy.IncidentProxyService();
            DataSet dsAttachments = null;
            try { dsAttachments = incidentProxyService.GetAttachmentsForIncident(m_strIncidentNumber); }
            finally { incidentProxyService.Dispose(); }

            // Clearing first lets this method run again after an add or delete in the same request
            // without leaving the previous rows in place.
            this.tbodyAttachments.Controls.Clear();

            // The count test reads the INCIDENT_ATTACHMENTS table by name, but the loop reads
            // Tables[0], so the returned DataSet is expected to hold that table first.
            if (dsAttachments.Tables["INCIDENT_ATTACHMENTS"].Rows.Count > 0)
            {
                foreach (DataRow dr in dsAttachments.Tables[0].Rows)
                {
                    iAttachmentCount = iAttachmentCount + 1;
                    strFileName = dr["FILE_NAME"].ToString();
                    // Direct unboxing cast: FILE_SIZE must come back as a 32-bit integer column,
                    // otherwise this throws InvalidCastException.
                    iFileSize = (Int32)dr["FILE_SIZE"];
                    strFileType = dr["FILE_TYPE"].ToString();
                    sID = dr["ID"].ToString();

                    // A DBNull creation date gives the row an empty Date cell instead of a
                    // converted time.
                    if (dr["DT_CREATED"] != System.DBNull.Value)
                    {

                        DateTime sDate;
                        sDate = (DateTime)dr["DT_CREATED"];
                        // Passes the stored time through WorldTimeZone.Convert with the current
                        // rep's time zone and the local time zone; the result is formatted by
                        // DateTime.ToString, so its text follows the server thread's current
                        // culture.
                        sDate = Fenvolia.Globalization.WorldTimeZone.Convert(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.TimeZone, Fenvolia.Globalization.WorldTimeZone.LocalTimeZone, sDate);

                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, sDate.ToString());
                    }
                    else
                    {
                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, "");
                    }
                    // EvenRecord starts false, so the first row gets clsOddRow, and the flag flips
                    // after every row.
                    if (EvenRecord)
                    {
                        tr.CssClass = "clsEvenRow";
                    }
                    else
                    {
                        tr.CssClass = "clsOddRow";
                    }

                    this.tbodyAttachments.Controls.Add(tr);
                    EvenRecord = !EvenRecord;
                }

                // Show (x) count for number of Attachments next to Attachments heading
                string script = "";
                // Sets the text of the element with id attachmentCount through jQuery; with five
                // rows the text becomes ' (5)'.
                script = "$('#attachmentCount').text(' (" + iAttachmentCount.ToString() + ")');";
                // Appending DateTime.Now.Ticks makes each key unique, so ScriptManager keeps every
                // count script registered in one response instead of dropping later ones as
                // duplicates; they are emitted in registration order, and the last one sets the
                // text.
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }
            else
            {
                // Show no count for number of Attachments next to Attachments heading
                string script = "";
                // With no attachments the count text is blanked rather than shown as ' (0)'.
                script = "$('#attachmentCount').text('');";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }

        }
        //////////////////////////////////////////////////////////////////////////////
        private void WriteOutProblemAttachmentHTML()
        {
            // Problem version of the list builder: the same row layout, striping and count script
            // as the incident version, but the attachments come from
            // ProblemAttachmentCollectionService as typed entities keyed by the problem number.
            bool EvenRecord = false;

            string strFileName;
            int iFileSize;
            string strFileType;
            string sID;
            int iAttachmentCount = 0;

            TableRow tr = null;

            // The load span is built with true for every kind, and the collection it returns is
            // used as it stands; only Count and enumeration are used.
            Fenvolia.cSupport.Entities.Collections.ProblemAttachmentCollection ProblemAttachmentsColl = Fenvolia.cSupport.Services.ProblemAttachmentCollectionService.Get(m_strProblemNumber, new Fenvolia.cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan(true));            
            this.tbodyAttachments.Controls.Clear();

            if (ProblemAttachmentsColl.Count > 0)
            {
                foreach (Fenvolia.cSupport.Entities.ProblemAttachment ProblemAttachment in ProblemAttachmentsColl)
                {
                    iAttachmentCount = iAttachmentCount + 1;
                    strFileName = ProblemAttachment.FileName;
                    iFileSize = ProblemAttachment.FileSize;
                    strFileType = ProblemAttachment.FileType;
                    sID = ProblemAttachment.Identifier.ToString();

                    // An entity whose CreatedDate equals DateTime.MinValue is shown with an empty
                    // Date cell instead of a converted time.
                    if (ProblemAttachment.CreatedDate != DateTime.MinValue)
                    {
                        DateTime sDate;
                        sDate = ProblemAttachment.CreatedDate;
                        // The Add methods store DateTime.Now as CreatedDate, and that value is
                        // shown here after the same time zone conversion as the incident path.
                        sDate = Fenvolia.Globalization.WorldTimeZone.Convert(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.TimeZone, Fenvolia.Globalization.WorldTimeZone.LocalTimeZone, sDate);

                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, sDate.ToString());
                    }
                    else
                    {
                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, "");
                    }
                    if (EvenRecord)
                    {
                        tr.CssClass = "clsEvenRow";
                    }
                    else
                    {
                        tr.CssClass = "clsOddRow";
                    }

                    this.tbodyAttachments.Controls.Add(tr);
                    EvenRecord = !EvenRecord;
                }

                // Show (x) count for number of Attachments next to Attachments heading
                string script = "";
                // Same count script as the incident path, for example ' (2)' after two problem
                // attachments.
                script = "$('#attachmentCount').text(' (" + iAttachmentCount.ToString() + ")');";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }
            else
            {
                // Show no count for number of Attachments next to Attachments heading
                string script = "";
                script = "$('#attachmentCount').text('');";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }

        }
        //////////////////////////////////////////////////////////////////////////////
        private void WriteOutChangeAttachmentHTML()
        {
            // Change version of the list builder. Apart from the service and entity types it
            // matches the problem version, so a change to row layout, striping or counting has to
            // be made in all six builders to keep the kinds consistent.
            bool EvenRecord = false;

            string strFileName;
            int iFileSize;
            string strFileType;
            string sID;
            int iAttachmentCount = 0;

            TableRow tr = null;

            // Loads the change's attachments by change number.
            Fenvolia.cSupport.Entities.Collections.ChangeAttachmentCollection ChangeAttachmentsColl = Fenvolia.cSupport.Services.ChangeAttachmentCollectionService.Get(m_strChangeNumber, new Fenvolia.cSupport.Entities.LoadSpans.ChangeAttachmentLoadSpan(true));
            this.tbodyAttachments.Controls.Clear();

            if (ChangeAttachmentsColl.Count > 0)
            {
                foreach (Fenvolia.cSupport.Entities.ChangeAttachment ChangeAttachment in ChangeAttachmentsColl)
                {
                    iAttachmentCount = iAttachmentCount + 1;
                    strFileName = ChangeAttachment.FileName;
                    iFileSize = ChangeAttachment.FileSize;
                    strFileType = ChangeAttachment.FileType;
                    sID = ChangeAttachment.Identifier.ToString();

                    // DateTime.MinValue again means no creation date, giving an empty Date cell.
                    if (ChangeAttachment.CreatedDate != DateTime.MinValue)
                    {
                        DateTime sDate;
                        sDate = ChangeAttachment.CreatedDate;
                        sDate = Fenvolia.Globalization.WorldTimeZone.Convert(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.TimeZone, Fenvolia.Globalization.WorldTimeZone.LocalTimeZone, sDate);

                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, sDate.ToString());
                    }
                    else
                    {
                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, "");
                    }
                    if (EvenRecord)
                    {
                        tr.CssClass = "clsEvenRow";
                    }
                    else
                    {
                        tr.CssClass = "clsOddRow";
                    }

                    this.tbodyAttachments.Controls.Add(tr);
                    EvenRecord = !EvenRecord;
                }

                // Show (x) count for number of Attachments next to Attachments heading
                string script = "";
                script = "$('#attachmentCount').text(' (" + iAttachmentCount.ToString() + ")');";
                // Ticks in the key keep this registration distinct from any other count script in
                // the same response.
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }
            else
            {
                // Show no count for number of Attachments next to Attachments heading
                string script = "";
                script = "$('#attachmentCount').text('');";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }

        }
        //////////////////////////////////////////////////////////////////////////////
        private void WriteOutPurchaseAttachmentHTML()
        {
            // Purchase version of the list builder, keyed by purchase number; otherwise identical
            // to the problem and change versions.
            bool EvenRecord = false;

            string strFileName;
            int iFileSize;
            string strFileType;
            string sID;
            int iAttachmentCount = 0;

            TableRow tr = null;

            Fenvolia.cSupport.Entities.Collections.PurchaseAttachmentCollection PurchaseAttachmentsColl = Fenvolia.cSupport.Services.PurchaseAttachmentCollectionService.Get(m_strPurchaseNumber, new Fenvolia.cSupport.Entities.LoadSpans.PurchaseAttachmentLoadSpan(true));
            this.tbodyAttachments.Controls.Clear();

            if (PurchaseAttachmentsColl.Count > 0)
            {
                foreach (Fenvolia.cSupport.Entities.PurchaseAttachment PurchaseAttachment in PurchaseAttachmentsColl)
                {
                    iAttachmentCount = iAttachmentCount + 1;
                    strFileName = PurchaseAttachment.FileName;
                    iFileSize = PurchaseAttachment.FileSize;
                    strFileType = PurchaseAttachment.FileType;
                    sID = PurchaseAttachment.Identifier.ToString();

                    // Rows with CreatedDate equal to DateTime.MinValue get an empty Date cell.
                    if (PurchaseAttachment.CreatedDate != DateTime.MinValue)
                    {
                        DateTime sDate;
                        sDate = PurchaseAttachment.CreatedDate;
                        sDate = Fenvolia.Globalization.WorldTimeZone.Convert(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.TimeZone, Fenvolia.Globalization.WorldTimeZone.LocalTimeZone, sDate);

                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, sDate.ToString());
                    }
                    else
                    {
                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, "");
                    }
                    if (EvenRecord)
                    {
                        tr.CssClass = "clsEvenRow";
                    }
                    else
                    {
                        tr.CssClass = "clsOddRow";
                    }

                    this.tbodyAttachments.Controls.Add(tr);
                    EvenRecord = !EvenRecord;
                }

                // Show (x) count for number of Attachments next to Attachments heading
                string script = "";
                script = "$('#attachmentCount').text(' (" + iAttachmentCount.ToString() + ")');";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }
            else
            {
                // Show no count for number of Attachments next to Attachments heading
                string script = "";
                script = "$('#attachmentCount').text('');";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }

        }
        //////////////////////////////////////////////////////////////////////////////
        private void WriteOutServiceContractAttachmentHTML()
        {
            // Service contract version of the list builder. Unlike the number-keyed kinds, it
            // loads through an EntityQuery search filter instead of passing the identifier
            // directly.
            bool EvenRecord = false;

            string strFileName;
            int iFileSize;
            string strFileType;
            string sID;
            int iAttachmentCount = 0;

            TableRow tr = null;

            // Filters on the Guid field with the Is condition, using the contract's GUID text as
            // given; the text is not parsed into a Guid first.
            Fenvolia.cSupport.Entities.Collections.ServiceContractAttachmentCollection ServiceContractAttachmentsColl = Fenvolia.cSupport.Services.ServiceContractAttachmentCollectionService.Get(new Fenvolia.cSupport.EntityQuery { SearchFilters = { new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Guid", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, m_strServiceContractGuid) } }, new Fenvolia.cSupport.Entities.LoadSpans.ServiceContractAttachmentLoadSpan(true));
            this.tbodyAttachments.Controls.Clear();

            if (ServiceContractAttachmentsColl.Count > 0)
            {
                foreach (Fenvolia.cSupport.Entities.ServiceContractAttachment ServiceContractAttachment in ServiceContractAttachmentsColl)
                {
                    iAttachmentCount = iAttachmentCount + 1;
                    strFileName = ServiceContractAttachment.FileName;
                    iFileSize = ServiceContractAttachment.FileSize;
                    strFileType = ServiceContractAttachment.FileType;
                    sID = ServiceContractAttachment.Identifier.ToString();

                    // A DateTime.MinValue creation date again produces an empty Date cell.
                    if (ServiceContractAttachment.CreatedDate != DateTime.MinValue)
                    {
                        DateTime sDate;
                        sDate = ServiceContractAttachment.CreatedDate;
                        sDate = Fenvolia.Globalization.WorldTimeZone.Convert(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.TimeZone, Fenvolia.Globalization.WorldTimeZone.LocalTimeZone, sDate);

                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, sDate.ToString());
                    }
                    else
                    {
                        tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, "");
                    }
                    if (EvenRecord)
                    {
                        tr.CssClass = "clsEvenRow";
                    }
                    else
                    {
                        tr.CssClass = "clsOddRow";
                    }

                    this.tbodyAttachments.Controls.Add(tr);
                    EvenRecord = !EvenRecord;
                }

                // Show (x) count for number of Attachments next to Attachments heading
                string script = "";
                script = "$('#attachmentCount').text(' (" + iAttachmentCount.ToString() + ")');";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }
            else
            {
                // Show no count for number of Attachments next to Attachments heading
                string script = "";
                script = "$('#attachmentCount').text('');";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "displayAttachmentCount_" + DateTime.Now.Ticks, script, true);
            }

        }

        //////////////////////////////////////////////////////////////////////////////
        private void WriteOutConfigurationItemAttachmentHTML()
        {
            // Configuration item version of the list builder. It loads through the same Guid query
            // form as service contracts, but it never reads a creation date, so every row's Date
            // cell is empty. It registers no count script, so the attachmentCount text is not
            // changed here.
            bool EvenRecord = false;

            string strFileName;
            int iFileSize;
            string strFileType;
            string sID;
            int iAttachmentCount = 0;

            TableRow tr = null;

            // Query filter on the Guid field equal to the configuration item's GUID text.
            var configurationItemAttachmentsColl = Fenvolia.cSupport.Services.ConfigurationItemAttachmentCollectionService.Get(new Fenvolia.cSupport.EntityQuery { SearchFilters = { new Fenvolia.cSupport.EntityQuery.SearchFilterCriteria("Guid", Fenvolia.cSupport.EntityQuery.SearchFilterCondition.Is, m_strConfigurationItemGuid) } }, new Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemAttachmentLoadSpan(true));
            this.tbodyAttachments.Controls.Clear();

            if (configurationItemAttachmentsColl.Count > 0)
            {
                foreach (var entity in configurationItemAttachmentsColl)
                {
                    iAttachmentCount = iAttachmentCount + 1;
                    strFileName = entity.FileName;
                    iFileSize = entity.FileSize;
                    strFileType = entity.FileType;
                    sID = entity.Identifier.ToString();

                    // The date argument is always empty for this kind.
                    tr = GetTableRowWithFileDetails(strFileName, iFileSize, strFileType, sID, "");

                    // The odd/even striping is the same as in the other builders, starting with
                    // clsOddRow.
                    if (EvenRecord)
                    {
                        tr.CssClass = "clsEvenRow";
                    }
                    else
                    {
                        tr.CssClass = "clsOddRow";
                    }

                    this.tbodyAttachments.Controls.Add(tr);
                    EvenRecord = !EvenRecord;
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////////
        private TableRow GetTableRowWithFileDetails(string fileName, int fileSize, string fileType, string attachmentID, string creationDate)
        {
            // Builds one row: name, size, type and date cells, plus a Delete button cell unless
            // read-only. Clicking anywhere on the row opens the download dialog for this
            // attachment.
            TableRow tr = new TableRow();
            TableCell tc = null;
            HtmlInputButton btn = null;

            // Holds the byte count divided by 1000 as a float for display.
            float iFileSize = 0;
            int iFileDownloadType = 0;

            // The same owner chain picks the FileDownloadType value sent to the download page.
            // Each kind has its own value, for example 12 for problems, and the value stays 0 when
            // every identifier is empty.
            if (!String.IsNullOrEmpty(m_strIncidentNumber))
            {
                iFileDownloadType = 7;
            }
            else if (!String.IsNullOrEmpty(m_strProblemNumber))
            {
                iFileDownloadType = 12;
            }
            else if (!String.IsNullOrEmpty(m_strChangeNumber))
            {
                iFileDownloadType = 13;
            }
            else if (!String.IsNullOrEmpty(m_strPurchaseNumber))
            {
                iFileDownloadType = 14;
            }
            else if (!String.IsNullOrEmpty(m_strServiceContractGuid))
            {
                iFileDownloadType = 27;
            }
            else if (!String.IsNullOrEmpty(m_strConfigurationItemGuid))
            {
                iFileDownloadType = 18;
            }

            // The row ID is "arow" plus the attachment identifier, for example arow42; the
            // rendered client id may carry naming container prefixes.
            tr.ID = "arow" + attachmentID;
            // The row's onclick calls cSupport.openWindow with FileDownload.aspx in a 700 by 400
            // window. The query string carries the download type and the identifier, for example
            // FileDownloadType=12&Identifier=42 for problem attachment 42.
            tr.Attributes.Add("onclick", "cSupport.openWindow('" +
                this.Page.ResolveUrl("~/common/dialogs/FileDownload.aspx") + "?FileDownloadType=" + iFileDownloadType + "&Identifier=" + attachmentID + "',700,400,'',false,true,true,false,false,false,true);");


            tc = new TableCell();
            tc.CssClass = "clsInnerCell";
            // The file name comes from stored data and is HTML-encoded, so markup in a name shows
            // as text.
            tc.Text = HttpUtility.HtmlEncode(fileName);
            tc.Attributes.Add("scope", "row");
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.CssClass = "clsInnerCell";
            // Size is shown in units of 1000 bytes using float division without rounding: 2048
            // bytes gives 2.048K, 500 gives 0.5K and 0 gives 0K. Convert.ToString uses the current
            // culture, so the decimal mark can be a comma.
            iFileSize = fileSize / 1000f;
            tc.Text = Convert.ToString(iFileSize) + "K";
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.CssClass = "clsInnerCell";
            // The file type, taken from the content type stored at upload, is encoded the same way
            // as the name.
            tc.Text = HttpUtility.HtmlEncode(fileType);
            tr.Cells.Add(tc);

            tc = new TableCell();
            tc.CssClass = "clsInnerCell";
            // The date text is produced by this control, either a formatted time or an empty
            // string, and is placed in the cell as it is.
            tc.Text = creationDate;
            tr.Cells.Add(tc);

            // Show the Delete column if Read only is false
            if (!m_ReadOnly)
            {
                // The cell is omitted entirely rather than hidden, so each row has the same number
                // of cells as the header, where thDelete is hidden in read-only mode.
                tc = new TableCell();
                tc.CssClass = "clsInnerCell";
                btn = new HtmlInputButton();
                // event.cancelBubble keeps the click from reaching the row's onclick, so pressing
                // Delete does not also open the download window. The identifier is inserted as a
                // bare JavaScript number literal.
                btn.Attributes.Add("onclick", "event.cancelBubble=true;deleteAttachmentEntry(" + attachmentID + ");");
                btn.Value = "Delete";
                tc.Controls.Add(btn);
                tr.Cells.Add(tc);
            }



            // The caller assigns the stripe class and appends the row to tbodyAttachments.
            return tr;

        }

        protected void Add_OnClick(object sender, EventArgs e)
        {
            // Upload button handler: passes the files in AsyncUpload1 to the add method for the
            // first non-empty owner identifier, and does nothing when all identifiers are empty.
            if (!String.IsNullOrEmpty(m_strIncidentNumber))
            {
                AddIncidentAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strProblemNumber))
            {
                AddProblemAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strChangeNumber))
            {
                AddChangeAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strPurchaseNumber))
            {
                AddPurchaseAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strServiceContractGuid))
            {
                AddServiceContractAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strConfigurationItemGuid))
            {
                AddConfigurationItemAttachment();
            }
        }

        /// <summary>
        /// Tells the user that a file's attachment failed to save.
        /// </summary>
        private void AlertAttachmentNotAdded(string fileName)
        {
            // JavaScriptStringEncode escapes quotes and backslashes in the name, so the name
            // cannot end the alert's string literal early.
            string script = string.Format("alert('{0} attachment could not be added.');", HttpUtility.JavaScriptStringEncode(fileName));
            // The key holds the raw file name plus the tick count, so each failed file gets its
            // own alert even when several fail in one postback.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "saveAttachErrorJS_" + fileName + DateTime.Now.Ticks, script, true);
        }

        //////////////////////////////////////////////////////////////////////////////
        private void AddIncidentAttachment()
        {
            // Incident Attachment

            Fenvolia.cSupport.Data.Proxy.IncidentProxyService incidentProxyService = new Fenvolia.cSupport.Data.Proxy.IncidentProxyService();

            // No validation will be done here on the file as it would parse
            // all of the content for this file which could be very large

            foreach (Telerik.Web.UI.UploadedFile file in AsyncUpload1.UploadedFiles)
            {
                // Entries with an empty file name are skipped without an alert.
                if (file.FileName.Length > 0)
                {
                    String fileName = file.FileName;

                    // Keeps only the part after the last backslash, for clients that send a full
                    // local path: C:\docs\report.pdf becomes report.pdf. Names without a
                    // backslash, or with only forward slashes, are left unchanged.
                    if (fileName.LastIndexOf(@"\") != -1)
                    {
                        fileName = fileName.Remove(0, fileName.LastIndexOf(@"\") + 1);
                    }

                    // The upload is read into one array sized by ContentLength with a single Read
                    // call; for an empty file the array has length 0.
                    byte[] fileContents = new byte[file.ContentLength];
                    Stream inputStream = file.InputStream;
                    inputStream.Read(fileContents, 0, file.ContentLength);

                    // The try covers one file, so a failure on that file shows an alert and the
                    // loop carries on with the next file.
                    try
                    {
                        Fenvolia.cSupport.Data.Proxy.IncidentAttachmentData attachmentData = new Fenvolia.cSupport.Data.Proxy.IncidentAttachmentData();

                        attachmentData.FileName = fileName;


                        // Zero-length files are rejected with a client alert before any save, and
                        // the loop moves on to the next file.
                        if (file.ContentLength == 0)
                        {
                            string script = "";
                            script = string.Format("alert('{0} attachment is an empty file and will not be added.');", HttpUtility.JavaScriptStringEncode(fileName));
                            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "emptyAttachJS_" + DateTime.Now.Ticks, script, true);
                            incidentProxyService.Dispose();
                            continue;
                        }


                        // Size and type come from the upload itself: ContentLength in bytes and
                        // the content type reported with the file.
                        int fileSize = file.ContentLength;
                        String fileType = file.ContentType;

                        attachmentData.FileSize = fileSize;
                        attachmentData.FileType = fileType;
                        attachmentData.FileData = fileContents;

                        // Saves the filled IncidentAttachmentData through the proxy, keyed by
                        // incident number; no creation date is set on the data object here.
                        incidentProxyService.SaveAttachmentForIncident(m_strIncidentNumber, attachmentData);
                    }

                    catch (Exception exp)
                    {
                        // The user sees only the generic not-added alert naming the file; the
                        // exception details do not reach the page.
                        string saveerrorinfo = "";
                        saveerrorinfo += exp.Message;
                        saveerrorinfo += exp.Source;
                        AlertAttachmentNotAdded(fileName);
                    }

                }
            }

            // The list is redrawn once after all files are handled, so successfully saved files
            // appear even when others failed.
            WriteOutAttachmentHTML();
            incidentProxyService.Dispose();
        }

        private void AddProblemAttachment()
        {
            // Problem Attachment

            // No validation will be done here on the file as it would parse
            // all of the content for this file which could be very large

            foreach (Telerik.Web.UI.UploadedFile file in AsyncUpload1.UploadedFiles)
            {
                // Same empty-name skip as the incident path.
                if (file.FileName.Length > 0)
                {
                    String fileName = file.FileName;

                    if (fileName.LastIndexOf(@"\") != -1)
                    {
                        // Same path stripping as the incident path: everything up to and including
                        // the last backslash is removed.
                        fileName = fileName.Remove(0, fileName.LastIndexOf(@"\") + 1);
                    }

                    byte[] fileContents = new byte[file.ContentLength];
                    Stream inputStream = file.InputStream;
                    inputStream.Read(fileContents, 0, file.ContentLength);

                    try
                    {
                        // Saves each uploaded file as a ProblemAttachment through
                        // ProblemAttachmentService, with the same name stripping, empty-file check
                        // and per-file error handling as the incident version, then redraws the
                        // problem list.
                        Fenvolia.cSupport.Entities.ProblemAttachment entity = new Fenvolia.cSupport.Entities.ProblemAttachment();

                        entity.FileName = fileName;

                        // Empty files get the same alert and skip as in the incident path.
                        if (file.ContentLength == 0)
                        {
                            string script = "";
                            script = string.Format("alert('{0} attachment is an empty file and will not be added.');", HttpUtility.JavaScriptStringEncode(fileName));
                            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "emptyAttachJS_" + DateTime.Now.Ticks, script, true);
                            continue;
                        }


                        int fileSize = file.ContentLength;
                        String fileType = file.ContentType;

                        entity.FileSize = fileSize;
                        entity.FileType = fileType;
                        entity.FileData = fileContents;
                        // Number ties the attachment to its problem.
                        entity.Number = m_strProblemNumber;

                        // CreatedDate is the server's local time now; the list builder later runs
                        // it through the WorldTimeZone conversion.
                        entity.CreatedDate = DateTime.Now;

                        Fenvolia.cSupport.Services.ProblemAttachmentService.Save(entity);
                    }

                    catch (Exception exp)
                    {
                        string saveerrorinfo = "";
                        saveerrorinfo += exp.Message;
                        saveerrorinfo += exp.Source;
                        AlertAttachmentNotAdded(fileName);
                    }

                }
            }

            // One redraw after all files, showing every file that was saved.
            WriteOutProblemAttachmentHTML();
        }

        private void AddChangeAttachment()
        {
            // Change Attachment

            // No validation will be done here on the file as it would parse
            // all of the content for this file which could be very large

            foreach (Telerik.Web.UI.UploadedFile file in AsyncUpload1.UploadedFiles)
            {
                if (file.FileName.Length > 0)
                {
                    String fileName = file.FileName;

                    if (fileName.LastIndexOf(@"\") != -1)
                    {
                        fileName = fileName.Remove(0, fileName.LastIndexOf(@"\") + 1);
                    }

                    byte[] fileContents = new byte[file.ContentLength];
                    Stream inputStream = file.InputStream;
                    inputStream.Read(fileContents, 0, file.ContentLength);

                    try
                    {
                        // Change version of the add: the same flow, saved through
                        // ChangeAttachmentService with the change number as Number.
                        Fenvolia.cSupport.Entities.ChangeAttachment entity = new Fenvolia.cSupport.Entities.ChangeAttachment();

                        entity.FileName = fileName;

                        if (file.ContentLength == 0)
                        {
                            string script = "";
                            script = string.Format("alert('{0} attachment is an empty file and will not be added.');", HttpUtility.JavaScriptStringEncode(fileName));
                            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "emptyAttachJS_" + DateTime.Now.Ticks, script, true);
                            continue;
                        }


                        int fileSize = file.ContentLength;
                        String fileType = file.ContentType;

                        entity.FileSize = fileSize;
                        entity.FileType = fileType;
                        entity.FileData = fileContents;
                        // Links the attachment to the change record by number.
                        entity.Number = m_strChangeNumber;

                        entity.CreatedDate = DateTime.Now;

                        Fenvolia.cSupport.Services.ChangeAttachmentService.Save(entity);
                    }

                    catch (Exception exp)
                    {
                        string saveerrorinfo = "";
                        saveerrorinfo += exp.Message;
                        saveerrorinfo += exp.Source;
                        AlertAttachmentNotAdded(fileName);
                    }

                }
            }

            // Redraws the change list once after every file has been handled.
            WriteOutChangeAttachmentHTML();
        }

        private void AddPurchaseAttachment()
        {
            // Purchase Attachment

            // No validation will be done here on the file as it would parse
            // all of the content for this file which could be very large

            foreach (Telerik.Web.UI.UploadedFile file in AsyncUpload1.UploadedFiles)
            {
                if (file.FileName.Length > 0)
                {
                    String fileName = file.FileName;

                    if (fileName.LastIndexOf(@"\") != -1)
                    {
                        fileName = fileName.Remove(0, fileName.LastIndexOf(@"\") + 1);
                    }

                    byte[] fileContents = new byte[file.ContentLength];
                    Stream inputStream = file.InputStream;
                    inputStream.Read(fileContents, 0, file.ContentLength);

                    try
                    {
                        // Purchase version of the add: the same flow, saved through
                        // PurchaseAttachmentService with the purchase number as Number.
                        Fenvolia.cSupport.Entities.PurchaseAttachment entity = new Fenvolia.cSupport.Entities.PurchaseAttachment();

                        entity.FileName = fileName;

                        if (file.ContentLength == 0)
                        {
                            string script = "";
                            script = string.Format("alert('{0} attachment is an empty file and will not be added.');", HttpUtility.JavaScriptStringEncode(fileName));
                            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "emptyAttachJS_" + DateTime.Now.Ticks, script, true);
                            continue;
                        }


                        int fileSize = file.ContentLength;
                        String fileType = file.ContentType;

                        entity.FileSize = fileSize;
                        entity.FileType = fileType;
                        entity.FileData = fileContents;
                        // Links the attachment to the purchase record by number.
                        entity.Number = m_strPurchaseNumber;

                        entity.CreatedDate = DateTime.Now;

                        Fenvolia.cSupport.Services.PurchaseAttachmentService.Save(entity);
                    }

                    catch (Exception exp)
                    {
                        string saveerrorinfo = "";
                        saveerrorinfo += exp.Message;
                        saveerrorinfo += exp.Source;
                        AlertAttachmentNotAdded(fileName);
                    }

                }
            }

            // Redraws the purchase list once after every file has been handled.
            WriteOutPurchaseAttachmentHTML();
        }

        private void AddServiceContractAttachment()
        {
            // ServiceContract Attachment

            // No validation will be done here on the file as it would parse
            // all of the content for this file which could be very large

            foreach (Telerik.Web.UI.UploadedFile file in AsyncUpload1.UploadedFiles)
            {
                if (file.FileName.Length > 0)
                {
                    String fileName = file.FileName;

                    if (fileName.LastIndexOf(@"\") != -1)
                    {
                        fileName = fileName.Remove(0, fileName.LastIndexOf(@"\") + 1);
                    }

                    byte[] fileContents = new byte[file.ContentLength];
                    Stream inputStream = file.InputStream;
                    inputStream.Read(fileContents, 0, file.ContentLength);

                    try
                    {
                        // Service contract version of the add, keyed by GUID instead of a number.
                        Fenvolia.cSupport.Entities.ServiceContractAttachment entity = new Fenvolia.cSupport.Entities.ServiceContractAttachment();

                        entity.FileName = fileName;

                        if (file.ContentLength == 0)
                        {
                            string script = "";
                            script = string.Format("alert('{0} attachment is an empty file and will not be added.');", HttpUtility.JavaScriptStringEncode(fileName));
                            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "emptyAttachJS_" + DateTime.Now.Ticks, script, true);
                            continue;
                        }


                        int fileSize = file.ContentLength;
                        String fileType = file.ContentType;

                        entity.FileSize = fileSize;
                        entity.FileType = fileType;
                        entity.FileData = fileContents;
                        // new Guid throws FormatException for text that is not a GUID. That lands
                        // in the catch below, so the file is reported as not added and the
                        // postback continues.
                        entity.Guid = new Guid(m_strServiceContractGuid);

                        // Set to the server's local time now, like the number-keyed kinds.
                        entity.CreatedDate = DateTime.Now;

                        Fenvolia.cSupport.Services.ServiceContractAttachmentService.Save(entity);
                    }

                    catch (Exception exp)
                    {
                        string saveerrorinfo = "";
                        saveerrorinfo += exp.Message;
                        saveerrorinfo += exp.Source;
                        AlertAttachmentNotAdded(fileName);
                    }

                }
            }

            // Redraws the service contract list once after every file has been handled.
            WriteOutServiceContractAttachmentHTML();
        }



        private void AddConfigurationItemAttachment()
        {
            // ConfigurationItem Attachment

            // No validation will be done here on the file as it would parse
            // all of the content for this file which could be very large

            foreach (Telerik.Web.UI.UploadedFile file in AsyncUpload1.UploadedFiles)
            {
                if (file.FileName.Length > 0)
                {
                    String fileName = file.FileName;

                    if (fileName.LastIndexOf(@"\") != -1)
                    {
                        fileName = fileName.Remove(0, fileName.LastIndexOf(@"\") + 1);
                    }

                    byte[] fileContents = new byte[file.ContentLength];
                    Stream inputStream = file.InputStream;
                    inputStream.Read(fileContents, 0, file.ContentLength);

                    try
                    {
                        // Configuration item version of the add, keyed by GUID like service
                        // contracts.
                        Fenvolia.cSupport.Entities.ConfigurationItemAttachment entity = new Fenvolia.cSupport.Entities.ConfigurationItemAttachment();

                        entity.FileName = fileName;

                        if (file.ContentLength == 0)
                        {
                            string script = "";
                            script = string.Format("alert('{0} attachment is an empty file and will not be added.');", HttpUtility.JavaScriptStringEncode(fileName));
                            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "emptyAttachJS_" + DateTime.Now.Ticks, script, true);
                            continue;
                        }


                        int fileSize = file.ContentLength;
                        String fileType = file.ContentType;

                        entity.FileSize = fileSize;
                        entity.FileType = fileType;
                        entity.FileData = fileContents;
                        // Same GUID parsing as the service contract path; invalid text makes this
                        // file fail into the catch and show the alert.
                        entity.Guid = new Guid(m_strConfigurationItemGuid);

                        // No CreatedDate is assigned for this kind, and the configuration item
                        // list shows no date in any case.
                        Fenvolia.cSupport.Services.ConfigurationItemAttachmentService.Save(entity);
                    }

                    catch (Exception exp)
                    {
                        string saveerrorinfo = "";
                        saveerrorinfo += exp.Message;
                        saveerrorinfo += exp.Source;
                        AlertAttachmentNotAdded(fileName);
                    }

                }
            }

            // Redraws the configuration item list, which leaves the attachment count text as it
            // was.
            WriteOutConfigurationItemAttachmentHTML();
        }

        //////////////////////////////////////////////////////////////////////////////
        protected void btnDeleteAttachment_Click(object sender, System.EventArgs e)
        {
            // Delete button handler: the attachment id arrives in txtEntryToDelete, and the same
            // owner chain decides which service deletes it.
            if (!String.IsNullOrEmpty(m_strIncidentNumber))
            {
                DeleteIncidentAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strProblemNumber))
            {
                DeleteProblemAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strChangeNumber))
            {
                DeleteChangeAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strPurchaseNumber))
            {
                DeletePurchaseAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strServiceContractGuid))
            {
                DeleteServiceContractAttachment();
            }
            else if (!String.IsNullOrEmpty(m_strConfigurationItemGuid))
            {
                DeleteConfigurationItemAttachment();
            }
        }

        //////////////////////////////////////////////////////////////////////////////
        private void DeleteIncidentAttachment()
        {
            // Empty and "0" mean no attachment was chosen, so nothing happens. Any other value
            // must parse as an integer, or int.Parse throws FormatException, which is not caught
            // here.
            if (txtEntryToDelete.Value != "" && txtEntryToDelete.Value != "0")
            {
                int iAttachID = int.Parse(txtEntryToDelete.Value);

                Fenvolia.cSupport.Data.Proxy.IncidentProxyService incidentProxyService = new Fenvolia.cSupport.Data.Proxy.IncidentProxyService();
                // The proxy is disposed in the finally whether or not the delete succeeds; the
                // redraw below runs only when the delete returns normally.
                try { incidentProxyService.DeleteAttachmentFromIncident(iAttachID); }
                finally { incidentProxyService.Dispose(); }

                // The redraw after the delete drops the removed row and updates the count.
                WriteOutAttachmentHTML();
            }
        }

        private void DeleteProblemAttachment()
        {
            // Same guard as the incident delete: empty and "0" are ignored.
            if (txtEntryToDelete.Value != "" && txtEntryToDelete.Value != "0")
            {
                int iAttachID = int.Parse(txtEntryToDelete.Value);
                // The entity is built from the identifier alone and passed to
                // ProblemAttachmentService.Delete.
                Fenvolia.cSupport.Services.ProblemAttachmentService.Delete(new Fenvolia.cSupport.Entities.ProblemAttachment(iAttachID));

                WriteOutProblemAttachmentHTML();
            }
        }

        private void DeleteChangeAttachment()
        {
            if (txtEntryToDelete.Value != "" && txtEntryToDelete.Value != "0")
            {
                int iAttachID = int.Parse(txtEntryToDelete.Value);
                // The change entity is built from the identifier alone, as for problems.
                Fenvolia.cSupport.Services.ChangeAttachmentService.Delete(new Fenvolia.cSupport.Entities.ChangeAttachment(iAttachID));

                WriteOutChangeAttachmentHTML();
            }
        }

        private void DeletePurchaseAttachment()
        {
            if (txtEntryToDelete.Value != "" && txtEntryToDelete.Value != "0")
            {
                int iAttachID = int.Parse(txtEntryToDelete.Value);
                // The purchase entity is built from the identifier alone, as for problems.
                Fenvolia.cSupport.Services.PurchaseAttachmentService.Delete(new Fenvolia.cSupport.Entities.PurchaseAttachment(iAttachID));

                WriteOutPurchaseAttachmentHTML();
            }
        }

        private void DeleteServiceContractAttachment()
        {
            if (txtEntryToDelete.Value != "" && txtEntryToDelete.Value != "0")
            {
                int iAttachID = int.Parse(txtEntryToDelete.Value);
                // The service contract delete uses the attachment's integer identifier, not the
                // contract GUID.
                Fenvolia.cSupport.Services.ServiceContractAttachmentService.Delete(new Fenvolia.cSupport.Entities.ServiceContractAttachment(iAttachID));

                WriteOutServiceContractAttachmentHTML();
            }
        }

        private void DeleteConfigurationItemAttachment()
        {
            if (txtEntryToDelete.Value != "" && txtEntryToDelete.Value != "0")
            {
                int iAttachID = int.Parse(txtEntryToDelete.Value);
                // The configuration item delete likewise uses the attachment's integer identifier.
                Fenvolia.cSupport.Services.ConfigurationItemAttachmentService.Delete(new Fenvolia.cSupport.Entities.ConfigurationItemAttachment(iAttachID));

                WriteOutConfigurationItemAttachmentHTML();
            }
        }

        //////////////////////////////////////////////////////////////////////////////
        public void UpdateAttachments()
        {
            // Public redraw for the hosting page, for example after a postback that did not pass
            // through the add or delete handlers. It uses the same dispatch as the first page
            // load, but it does not change the read-only visibility or the upload temp folder.
            if (!String.IsNullOrEmpty(m_strIncidentNumber))
            {
                WriteOutAttachmentHTML();
            }
            else if (!String.IsNullOrEmpty(m_strProblemNumber))
            {
                WriteOutProblemAttachmentHTML();
            }
            else if (!String.IsNullOrEmpty(m_strChangeNumber))
            {
                WriteOutChangeAttachmentHTML();
            }
            else if (!String.IsNullOrEmpty(m_strPurchaseNumber))
            {
                WriteOutPurchaseAttachmentHTML();
            }
            else if (!String.IsNullOrEmpty(m_strServiceContractGuid))
            {
                WriteOutServiceContractAttachmentHTML();
            }
            else if (!String.IsNullOrEmpty(m_strConfigurationItemGuid))
            {
                WriteOutConfigurationItemAttachmentHTML();
            }
        }

    }
}
