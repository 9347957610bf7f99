/*
 * Serves one stored attachment, or a rep data export, as the whole HTTP response of a download
 * dialog. Page_Load reads the download kind and a record identifier from the query string and
 * passes both to the dispatching RenderFile. That method picks a source for each kind. Most proxy
 * services return a DataSet whose first row holds the name, MIME type and bytes. AttachmentService
 * returns an attachment object for a given owning entity type. The two rep exports are written as
 * HTML tables. The two writing overloads only write into the response, so the dispatcher clears it
 * first and then flushes and ends it, keeping page markup out. Page_Load is attached to Load by
 * InitializeComponent, which OnInit calls.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

//Proxy
using Fenvolia.cSupport.Data.Proxy;
using System.Text;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    /// <summary>
    /// On the normal path the response is cleared before and ended after the RenderFile overloads
    /// run, so the client receives only what those overloads write.
    /// </summary>
    public class FileDownload : LicensedPageBase
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Stays 0 when Identifier is missing, not an integer or out of Int32 range, so the
            // lookup then runs with identifier 0.
            Int32 fileIdentifier = 0;
            // FileDownloadType has to be present and numeric, or Int32.Parse throws here before
            // RenderFile runs. The cast does no range check, so a number outside the enum reaches
            // the switch, matches no case, and produces an empty response.
            FileDownloadTypes fileDownloadType = (FileDownloadTypes)Int32.Parse(Request.QueryString[ "FileDownloadType"]);
            
            try
            {
                // The empty catch swallows any parse failure (null, non-numeric text, overflow)
                // and keeps the default of 0.
                fileIdentifier = Int32.Parse(Request.QueryString[ "Identifier"]);
            }
            catch
            {
            }
            // The dispatcher both writes the content and finishes the response, so nothing after
            // this call in the page lifecycle adds output on the normal path.
            RenderFile(fileIdentifier, fileDownloadType);
        }

        /// <summary>
        /// Chooses the data source by download kind, hands name, type and content to a writing
        /// overload, then flushes and ends the response. Every proxy case renders inside its using
        /// block, so the service is disposed only after the bytes have been written.
        /// </summary>
        private void RenderFile(Int32 fileIdentifier, FileDownloadTypes FileDownloadTypes)
        {
            DataSet source;
            string fileName = null;
            string fileType = null;

            // Drops anything already buffered so the file is the only body. The writing overloads
            // append without clearing, so they depend on this step.
            Response.Clear();

            byte[] fileData;

            switch(FileDownloadTypes)
            {
                // Proxy cases all share one pattern: the first row of the first table holds name,
                // MIME type and bytes under column names specific to the kind. An empty result
                // throws on Rows[0] before anything is written, and a DBNull data cell fails the
                // byte[] cast.
                case FileDownloadTypes.ArchivedCorrespondenceAttachment:
                    using(ArchiveProxyService ArchiveProxyService = new ArchiveProxyService())
                    {
                        source = ArchiveProxyService.GetAttachmentFromArchivedCorrespondenceForDownload(fileIdentifier);

                        // ToString turns a DBNull name or type into an empty string instead of
                        // throwing.
                        fileName = source.Tables[0].Rows[0][ "ARCH_CORSP_ATTACHMENT_NAME"].ToString();

                        fileType = source.Tables[0].Rows[0][ "ARCH_CORSP_ATTACHMENT_TYPE"].ToString();

                        fileData = (byte[])source.Tables[0].Rows[0][ "ARCH_CORSP_ATTACHMENT_DATA"];
                        RenderFile(fileName, fileType, fileData);
                    }
                    break;
                // Archived incident attachments use their own column prefix rather than the shared
                // FILE_NAME, FILE_TYPE and FILE_DATA names.
                case FileDownloadTypes.ArchivedIncidentAttachment:
                    using (ArchiveProxyService ArchiveProxyService = new ArchiveProxyService())
                    {
                        source = ArchiveProxyService.GetAttachmentFromArchivedIncidentForDownload(fileIdentifier);

                        fileName = source.Tables[0].Rows[0][ "ARCH_INCIDENT_ATTACHMENT_NAME"].ToString();

                        fileType = source.Tables[0].Rows[0][ "ARCH_INCIDENT_ATTACHMENT_TYPE"].ToString();

                        fileData = (byte[])source.Tables[0].Rows[0][ "ARCH_INCIDENT_ATTACHMENT_DATA"];
                        RenderFile(fileName, fileType, fileData);
                    }
                    break;
                // From this case through KnowledgeAttachment, every proxy uses the shared
                // FILE_NAME, FILE_TYPE and FILE_DATA columns and differs only in the service and
                // method it calls.
                case FileDownloadTypes.AssetAttachment:
                    using (AssetProxyService assetProxyService = new AssetProxyService())
                    {
                        source = assetProxyService.GetAttachmentFromAssetForDownload(fileIdentifier);

                        fileName = source.Tables[0].Rows[0][ "FILE_NAME"].ToString();

                        fileType = source.Tables[0].Rows[0][ "FILE_TYPE"].ToString();

                        fileData = (byte[])source.Tables[0].Rows[0][ "FILE_DATA"];
                        RenderFile(fileName, fileType, fileData);
                    }
                    break;
                case FileDownloadTypes.CorrespondenceAttachment:
                    using(CorrespondenceProxyService correspondenceProxyService = new CorrespondenceProxyService())
                    {
                        source = correspondenceProxyService.GetAttachmentFromEmailMessageForDownload(fileIdentifier);

                        fileName = source.Tables[0].Rows[0][ "FILE_NAME"].ToString();

                        fileType = source.Tables[0].Rows[0][ "FILE_TYPE"].ToString();

                        fileData = (byte[])source.Tables[0].Rows[0][ "FILE_DATA"];
                        RenderFile(fileName, fileType, fileData);
                    }
                    break;
                case FileDownloadTypes.CorrespondenceTemplateAttachment:
                    using(CorrespondenceProxyService correspondenceProxyService = new CorrespondenceProxyService())
                    {
                        source = correspondenceProxyService.GetAttachmentFromEmailTemplateForDownload(fileIdentifier);

                        fileName = source.Tables[0].Rows[0][ "FILE_NAME"].ToString();

                        fileType = source.Tables[0].Rows[0][ "FILE_TYPE"].ToString();

                        fileData = (byte[])source.Tables[0].Rows[0][ "FILE_DATA"];
                        RenderFile(fileName, fileType, fileData);
                    }
                    break;
                case FileDownloadTypes.CustomerAttachment:
                    using(CustomerProxyService customerProxyService = new CustomerProxyService())
                    {
                        source = customerProxyService.GetAttachmentFromCustomerForDownload(fileIdentifier);

                        fileName = source.Tables[0].Rows[0][ "FILE_NAME"].ToString();

                        fileType = source.Tables[0].Rows[0][ "FILE_TYPE"].ToString();

                        fileData = (byte[])source.Tables[0].Rows[0][ "FILE_DATA"];
                        RenderFile(fileName, fileType, fileData);
                    }
                    break;
                case FileDownloadTypes.IncidentAttachment:
                    using(IncidentProxyService incidentProxyService = new IncidentProxyService())
                    {
                        source = incidentProxyService.GetAttachmentFromIncidentForDownload(fileIdentifier);

                        fileName = source.Tables[0].Rows[0][ "FILE_NAME"].ToString();

                        fileType = source.Tables[0].Rows[0][ "FILE_TYPE"].ToString();

                        fileData = (byte[])source.Tables[0].Rows[0][ "FILE_DATA"];
                        RenderFile(fileName, fileType, fileData);
                    }
                    break;
                case FileDownloadTypes.KnowledgeAttachment:
                    using(KBaseProxyService kBaseProxyService = new KBaseProxyService())
                    {
                        source = kBaseProxyService.GetAttachmentFromKBEntryForDownload(fileIdentifier);

                        fileName = source.Tables[0].Rows[0][ "FILE_NAME"].ToString();

                        fileType = source.Tables[0].Rows[0][ "FILE_TYPE"].ToString();

                        fileData = (byte[])source.Tables[0].Rows[0][ "FILE_DATA"];
                        RenderFile(fileName, fileType, fileData);
                    }
                    break;
                // Export cases ignore the identifier and render every table of the returned
                // DataSet as HTML through the DataSet overload.
                case FileDownloadTypes.RepsExport:
                    using (RepProxyService repProxyService = new RepProxyService())
                    {
                        RenderFile(repProxyService.GetRepConfigView());
                    }            
                    break;
                // Uses the same HTML export format as RepsExport, filled from the flat roles data
                // set.
                case FileDownloadTypes.RepsPermissionsExport:
                    using( RepProxyService repProxyService = new RepProxyService())
                    {
                        RenderFile(repProxyService.GetFlatRolesDataSet());
                    }
                    break;
                // Entity-backed cases ask AttachmentService for the attachment by identifier
                // together with the owning entity type. A null result writes nothing, so the
                // client gets an empty body after the flush below.
                case FileDownloadTypes.CompanyAttachment:

                    var CompanyAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.Company), true);

                    if (CompanyAttachment != null)
                    {
                        RenderFile(CompanyAttachment.Name, CompanyAttachment.Type, CompanyAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.ProblemAttachment:

                    var ProblemAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.Problem), true);

                    if (ProblemAttachment != null)
                    {
                        RenderFile(ProblemAttachment.Name, ProblemAttachment.Type, ProblemAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.ChangeAttachment:

                    var ChangeAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.Change), true);

                    if (ChangeAttachment != null)
                    {
                        RenderFile(ChangeAttachment.Name, ChangeAttachment.Type, ChangeAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.PurchaseAttachment:

                    var PurchaseAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.Purchase), true);

                    if (PurchaseAttachment != null)
                    {
                        RenderFile(PurchaseAttachment.Name, PurchaseAttachment.Type, PurchaseAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.ServiceContractAttachment:

                    var ServiceContractAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.ServiceContract), true);

                    if (ServiceContractAttachment != null)
                    {
                        RenderFile(ServiceContractAttachment.Name, ServiceContractAttachment.Type, ServiceContractAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.ConfigurationItemAttachment:

                    var ConfigurationItemAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.ConfigurationItem), true);

                    if (ConfigurationItemAttachment != null)
                    {
                        RenderFile(ConfigurationItemAttachment.Name, ConfigurationItemAttachment.Type, ConfigurationItemAttachment.Data);
                    }

                    break;
                // Custom notification attachments follow the same lookup, each keyed by its own
                // notification entity type.
                case FileDownloadTypes.IncidentCustomNotificationAttachment:

                    var IncidentCustomNotificationAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.IncidentCustomNotification), true);

                    if (IncidentCustomNotificationAttachment != null)
                    {
                        RenderFile(IncidentCustomNotificationAttachment.Name, IncidentCustomNotificationAttachment.Type, IncidentCustomNotificationAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.ProblemCustomNotificationAttachment:

                    var ProblemCustomNotificationAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.ProblemCustomNotification), true);

                    if (ProblemCustomNotificationAttachment != null)
                    {
                        RenderFile(ProblemCustomNotificationAttachment.Name, ProblemCustomNotificationAttachment.Type, ProblemCustomNotificationAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.ChangeCustomNotificationAttachment:

                    var ChangeCustomNotificationAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.ChangeCustomNotification), true);

                    if (ChangeCustomNotificationAttachment != null)
                    {
                        RenderFile(ChangeCustomNotificationAttachment.Name, ChangeCustomNotificationAttachment.Type, ChangeCustomNotificationAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.PurchaseCustomNotificationAttachment:

                    var PurchaseCustomNotificationAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.PurchaseCustomNotification), true);

                    if (PurchaseCustomNotificationAttachment != null)
                    {
                        RenderFile(PurchaseCustomNotificationAttachment.Name, PurchaseCustomNotificationAttachment.Type, PurchaseCustomNotificationAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.ServiceContractCustomNotificationAttachment:

                    var ServiceContractCustomNotificationAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.ServiceContractCustomNotification), true);

                    if (ServiceContractCustomNotificationAttachment != null)
                    {
                        RenderFile(ServiceContractCustomNotificationAttachment.Name, ServiceContractCustomNotificationAttachment.Type, ServiceContractCustomNotificationAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.ConfigurationItemCustomNotificationAttachment:

                    var ConfigurationItemCustomNotificationAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.ConfigurationItemCustomNotification), true);

                    if (ConfigurationItemCustomNotificationAttachment != null)
                    {
                        RenderFile(ConfigurationItemCustomNotificationAttachment.Name, ConfigurationItemCustomNotificationAttachment.Type, ConfigurationItemCustomNotificationAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.AssetCustomNotificationAttachment:

                    var AssetCustomNotificationAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.AssetCustomNotification), true);

                    if (AssetCustomNotificationAttachment != null)
                    {
                        RenderFile(AssetCustomNotificationAttachment.Name, AssetCustomNotificationAttachment.Type, AssetCustomNotificationAttachment.Data);
                    }

                    break;
                // Template attachments use the same lookup again, keyed by the template entity
                // type.
                case FileDownloadTypes.IncidentTemplateAttachment:

                    var IncidentTemplateAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.IncidentTemplate), true);

                    if (IncidentTemplateAttachment != null)
                    {
                        RenderFile(IncidentTemplateAttachment.Name, IncidentTemplateAttachment.Type, IncidentTemplateAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.ChangeTemplateAttachment:

                    var ChangeTemplateAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.ChangeTemplate), true);

                    if (ChangeTemplateAttachment != null)
                    {
                        RenderFile(ChangeTemplateAttachment.Name, ChangeTemplateAttachment.Type, ChangeTemplateAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.PurchaseTemplateAttachment:

                    var PurchaseTemplateAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.PurchaseTemplate), true);

                    if (PurchaseTemplateAttachment != null)
                    {
                        RenderFile(PurchaseTemplateAttachment.Name, PurchaseTemplateAttachment.Type, PurchaseTemplateAttachment.Data);
                    }

                    break;
                case FileDownloadTypes.AlertCustomNotificationAttachment:

                    var AlertCustomNotificationAttachment = AttachmentService.Get(fileIdentifier, typeof(Fenvolia.cSupport.Entities.AlertCustomNotification), true);

                    if (AlertCustomNotificationAttachment != null)
                    {
                        RenderFile(AlertCustomNotificationAttachment.Name, AlertCustomNotificationAttachment.Type, AlertCustomNotificationAttachment.Data);
                    }

                    break;
            }

            // Runs for every kind, including one that matched no case. Flush sends the headers and
            // body that the overloads set, and End stops the rest of the page lifecycle. Only an
            // HttpException carrying the one listed error code is swallowed; any other
            // HttpException is rethrown.
            try
            {
                Response.Flush();
                // Response.End stops the request by raising ThreadAbortException. That exception
                // is not an HttpException, so the catch below lets it through.
                Response.End();
             }
             catch (HttpException ex)
             {
                //swallow error 0x80072746
                if (ex.ErrorCode != -2147014842)
                    throw;
             }
        }

        //Writes a file's name, type, and contents to the Response object

        private void RenderFile(String fileName, String fileType, byte[] fileData)
        {
            // The bytes are written before the headers are set. This works only while output is
            // still buffered until the caller's Flush, since headers cannot change once sent. A
            // null fileData throws on Length.
            Response.OutputStream.Write(fileData, 0, fileData.Length);
            // fileType is used as the MIME type exactly as stored. The file name in the header is
            // URL-encoded before it is quoted, so "my file.pdf" is offered as "my+file.pdf".
            Response.ContentType = fileType;

            //double quotes around fileName
            Response.AddHeader("Content-Disposition", "attachment; filename=\"" + HttpUtility.UrlEncode(fileName) + "\"");
        }

        /// <summary>
        /// Writes every table of the data set as an HTML table served as an Excel sheet.
        /// </summary>
        /// <param name="source"></param>
        private void RenderFile(System.Data.DataSet source)
        {
            // Builds one HTML table per DataTable: a header row of column names, then one row per
            // data row, with every cell HTML-encoded. For example, columns Id and Name with a row
            // (7, "A&B") give a header row Id|Name and a data row 7|A&amp;B.
            StringBuilder builder = new StringBuilder();

            // An empty DataSet still gets the spreadsheet headers below but no table markup.
            foreach (DataTable table in source.Tables)
            {
                builder.Append("<table>");

                #region Format Header

                builder.Append("<tr>");
                foreach (DataColumn column in table.Columns)
                {
                    builder.Append("<td>");
                    builder.Append(HttpUtility.HtmlEncode(column.ColumnName));
                    builder.Append("</td>");
                }
                builder.Append("</tr>");

                #endregion

                #region Format Rows

                // Cells follow ItemArray order, which matches the column order of the header row
                // above.
                foreach (DataRow row in table.Rows)
                {
                    builder.Append("<tr>");
                    foreach (object item in row.ItemArray)
                    {
                        builder.Append("<td>");
                        // DBNull values come out as empty cells because DBNull.ToString returns an
                        // empty string.
                        builder.Append(HttpUtility.HtmlEncode(item.ToString()));
                        builder.Append("</td>");
                    }
                    builder.Append("</tr>");
                }

                #endregion

                builder.Append("</table>");
            }
            
            // Unlike the byte overload, this writes text through Response.Write. The content type
            // and the inline disposition set afterwards present the HTML as a spreadsheet named
            // viewdata.xls.
            Response.Write(builder.ToString());
            // The MIME type string is sent exactly as written.
            Response.ContentType = "Application/MS-Excel.vs";
            Response.AppendHeader("Content-Disposition", "inline; filename=viewdata.xls"); 
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Attaches Page_Load before base.OnInit runs, so the handler is in place before Load
        /// fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Calling the base class keeps the inherited page's own Init handling in the
            // lifecycle.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
