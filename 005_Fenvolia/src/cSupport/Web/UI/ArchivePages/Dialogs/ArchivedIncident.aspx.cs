/*
 * Shows a closed, archived incident as a read-only page, after checking that the current user
 * holds the archive-viewer role. Page_Load reads the ID and IncNum query values, fetches the
 * incident's DataSet through ArchiveProxyService, and passes it to LoadFieldValues.
 * LoadFieldValues fills the literals from the first row of the ARCH_INCIDENT table, then hands
 * that row to the customer, assignee, group, closed-by, category and SLA loaders, and hands tables
 * 2 and 1 to the asset and custom-field builders. Attachments and SLA statistics are loaded
 * afterwards with the same open proxy. Every field read goes through GetColumnValue, which turns
 * DB nulls into a default text and DateTime values into DateFormatter output.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Web.Common;
using System.Data;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI.ArchivePages;
using Table = System.Web.UI.HtmlControls.HtmlTable;
using TableCell = System.Web.UI.WebControls.TableCell;
using TableRow = System.Web.UI.WebControls.TableRow;
using Control = System.Web.UI.Control;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.ArchivePages.Dialogs
{
    /// <summary>
    /// Read-only dialog page for one archived incident; all content is filled in Page_Load, with no
    /// postback handling.
    /// </summary>
    public class ArchivedIncident : LicensedPageBase
    {
        /// <summary>
        /// Default text GetColumnValue returns for null columns; other methods also compare values
        /// against it, so changing it changes those checks.
        /// </summary>
        private const string UnspecifiedText = "Unspecified";

#pragma warning disable 1591 // Missing XML comments for publicly visible type or member
        protected Label lblCustomerName;
        protected Literal txtCustomerName;
        protected Label lblCustomerEmail;
        protected Literal txtCustomerEmail;
        protected Label lblCustomerPhone;
        protected Literal txtCustomerPhone;
        protected Label lblCustomerCompany;
        protected Literal txtCustomerCompany;
        protected Label lblCustomerLocation;
        protected Literal txtCustomerLocation;
        protected Label lblCustomerDepartment;
        protected Literal txtCustomerDepartment;
        protected Literal txtStatus;
        protected Label lblPriority;
        protected Literal ddlPriority;
        protected Label lblCategorization;
        protected Literal lstCategories;
        protected Label lblNumber;
        protected Literal txtTicketNumber;
        protected Label lblOpenedDate;
        protected Literal txtOpenedDate;
        protected Label lblAssignee;
        protected Literal txtAssignee;
        protected Label lblGroup;
        protected Literal txtGroup;
        protected Label lblCallAuthor;
        protected Literal txtIncidentAuthor;
        protected Label lblClosedBy;
        protected Literal txtClosedBy;
        protected Label lblClosedDate;
        protected Literal txtClosedDate;
        protected Label lblAssetTagNumber;
        protected Literal txtAssetTagNumber;
        protected Label lblAssetName;
        protected Literal txtAssetName;
        protected Label lblAssetType;
        protected Literal txtAssetType;
        protected Label lblAssetOwner;
        protected Literal txtAssetOwner;
        protected Label lblAssetLocation;
        protected Literal txtAssetLocation;
        protected Literal txtIssueDescription;
        protected Literal txtIssueResolution;
        protected HtmlGenericControl tbodyAttachments;
        protected Label lblTotalTimeWorked;
        protected Literal txtTotalTimeWorkedHr;
        protected Literal txtTotalTimeWorkedMin;
        protected Label lblRouteCount;
        protected Literal txtRouteCount;
        protected Label lblEscalationCount;
        protected Literal txtEscalationCount;
        protected PlaceHolder phCustomFields;
        protected PlaceHolder phAssetSection;
        protected HtmlAnchor idPrintButton;
        protected Label lblFollowUp;
        protected Literal txtFollowUp;
        protected Label lblSource;
        protected Literal txtSourceDisplay;
        protected System.Web.UI.WebControls.Label lblCustomerNumber;
        protected System.Web.UI.WebControls.Literal txtCustomerNumber;
        protected System.Web.UI.WebControls.Label lblEffectiveSLA;
        protected System.Web.UI.WebControls.Literal txtEffectiveSLA;
        protected Literal ltlOpenedDate;
        protected Literal ltlIncidentAuthor;
        protected Literal ltlOpenedVia;
        protected Literal ltlOpenedVerb;
        protected Literal ltlClosedBy;
        protected Literal ltlCustomTabLabel;

        protected HtmlTableCell tdModifiedDate;
        protected HtmlTableCell tdClosedDate;
        protected Literal ltlCustomSectionLabel;
        protected HtmlTableRow trCustomSectionLabel;
        protected HtmlTableRow trRelatedIncidentsSection;
        protected HtmlTable tblHierarchy;
        protected Literal txtSlaMatrix;
        protected Literal txtWorkHistory;
        protected Literal txtAuditHistory;
        protected Literal txtSlaHistory;
        protected Literal txtApprovalHistory;
        protected Literal ltlClosedDate;
        protected Literal txtCustomerWorkHistory;
        protected PlaceHolder phAttachments;
        protected Common.UserControls.SlaStatistics slaStats;
        protected Label trOTNSectionLabel;
        protected HtmlContainerControl uxOTNSection;

        protected HtmlTable uxTable_Assets;

        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ShortDescription;
        protected Literal txtShortDescription;

#pragma warning restore 1591 // Missing XML comments for publicly visible type or member

        /// <summary>
        /// Runs on every load, wired in InitializeComponent; the role check comes first so an
        /// unauthorised user never reaches the data calls.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // check for archived incident display access
            if (!(CurrentRepProxyService.IsInRole(AccessRoleTypes.Archive_Viewer)))
            {
                //if not in proper role, no view permissions, so send to permission denied page.
                DenyPermission();
            }

            // Zero means "no incident" and stops the load before any data call is made.
            int identifier = 0;
            string incNumber = string.Empty;

            if (Request.QueryString["ID"] != null)
            {
                // A value that is not an integer makes int.Parse throw, so only numeric IDs reach
                // the archive lookup.
                identifier = int.Parse(Request.QueryString["ID"].ToString());
            }

            // With no ID (or ID=0) the page returns early, and the server controls keep whatever
            // the markup gives them.
            if (identifier == 0)
            {
                return; //cannot view a new entity
            }

            // IncNum is optional for the archive lookup, but it is the only key used to find a
            // live incident when the archive has no row.
            if (Request.QueryString["IncNum"] != null)
            {
                incNumber = Request.QueryString["IncNum"].ToString();
            }

            // The proxy is disposed at the end of the using block, so every archive call,
            // including attachments and SLA stats, must stay inside it.
            using (ArchiveProxyService archiveProxy = new ArchiveProxyService())
            {
                // Table 0 is checked for rows here, table "ARCH_INCIDENT" is read by name in
                // LoadFieldValues, and tables 1 and 2 are read by index for custom fields and
                // assets.
                DataSet dsForTabs = archiveProxy.GetArchivedIncidentDetails(identifier, incNumber);

                // No rows in table 0 is the signal to fall back to the live incident tables before
                // treating the request as not found.
                if (dsForTabs.Tables[0].Rows.Count == 0)
                {
                    //If the tab name is empty, it mean the sproc returns 0 because the incident exists in the 
                    //normal Incident tables. So instead show an error, we forward the user to the incident and
                    //let the incident figure out the type (normal vs. archive)
                    Incident incident = IncidentService.Get(incNumber, new IncidentLoadSpan());
                    // A returned but new (unsaved) Incident counts as not found, so only an
                    // existing incident triggers the redirect.
                    if (incident != null && !incident.IsNew)
                    {

                        // Redirect with endResponse true ends the request, so the error publishing
                        // below only runs when no live incident was found.
                        Response.Redirect(string.Format("~/Incident/default.aspx?ID={0}", incident.Identifier), true);
                    }

                    // Records the missing incident number in the exception's extra data before
                    // sending the user to the error page.
                    Fenvolia.Exceptions.ExceptionManager.Publish(
                        new Fenvolia.Exceptions.FenvoliaException("Unable to get the specified Archived Incident")
                        {
                            AdditionalInformation = { { "Archived Incident Number", incNumber } }
                        });
                    // Also ends the response, so LoadFieldValues never sees an empty DataSet on
                    // this path.
                    Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                }

                // Fields are filled before attachments and SLA statistics; the three loads do not
                // depend on each other's results.
                LoadFieldValues(dsForTabs);

                LoadAttachments(archiveProxy, identifier);
                LoadSLAStatistics(archiveProxy, identifier);
            }

        }

        /// <summary>
        /// Shared guard for the DataTable loaders: a null table and a table with zero rows both
        /// return false, so callers skip the table the same way in both cases.
        /// </summary>
        private bool ValidateTable(DataTable table)
        {
            if (table == null)
            {
                return false;
            }

            if (table.Rows.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one two-cell row per attachment into tbodyAttachments, or hides the whole
        /// attachment area when there is nothing to show.
        /// </summary>
        private void LoadAttachments(ArchiveProxyService archiveProxy, int identifier)
        {
            DataSet dsAttachments = archiveProxy.GetAttachmentsForArchivedIncident(identifier);
            string strFilename, strFiletype, strAttchmentID;
            TableRow trAttachment = null;

            // Covers a null DataSet, a DataSet without tables and an empty first table, so the
            // indexing below always has a row to read.
            if (dsAttachments == null ||
                dsAttachments.Tables.Count == 0 ||
                dsAttachments.Tables[0].Rows.Count == 0)
            {
                phAttachments.Visible = false;
                return;
            }

            // Rows are added in the order the proxy returns them; the column values are read with
            // ToString, so a null column becomes an empty string.
            foreach (DataRow drAttachment in dsAttachments.Tables[0].Rows)
            {
                strFilename = drAttachment["ARCH_INCIDENT_ATTACHMENT_NAME"].ToString();
                strFiletype = drAttachment["ARCH_INCIDENT_ATTACHMENT_TYPE"].ToString();
                strAttchmentID = drAttachment["ID"].ToString();

                // The attachment ID string is the key in both the row ID and the download link, so
                // it must be unique per attachment for the row IDs to stay distinct.
                trAttachment = GetTableRowWithFileDetails(strFilename, strFiletype, strAttchmentID);

                tbodyAttachments.Controls.Add(trAttachment);
            }
        }

        /// <summary>
        /// Binds whatever the proxy returns to the SlaStatistics control; the page does no checking
        /// of its own, so empty or null data is left to that control.
        /// </summary>
        private void LoadSLAStatistics(ArchiveProxyService archiveProxy, int incidentIdentifier)
        {
            slaStats.DataSource = archiveProxy.GetSLAStatsForArchivedIncident(incidentIdentifier);
            slaStats.DataBind();
        }

        /// <summary>
        /// Returns a row with a file-name cell holding a download link and a file-type cell, with
        /// the row ID set to "arow" plus the attachment ID.
        /// </summary>
        private TableRow GetTableRowWithFileDetails(string fileName, string fileType, string attachmentID)
        {
            TableRow curRow = new TableRow();
            TableCell curCell = null;

            // build Togle cell
            curRow.ID = "arow" + attachmentID;


            // build the File Name cell
            curCell = new TableCell();
            curCell.Wrap = false;
            // The ID is URL-encoded for the query string and the file name HTML-encoded for the
            // link text, so neither value can break the anchor markup; the openWindow arguments
            // are passed through unchanged.
            curCell.Text = string.Format("<a href=\"javascript: void(cSupport.openWindow('../../Common/dialogs/FileDownload.aspx?FileDownloadType=2&Identifier={0}',700,400,'',false,true,true,false,false,false,true))\">{1}</a>", HttpUtility.UrlEncode(attachmentID.ToString()), HttpUtility.HtmlEncode(fileName));
            curCell.Attributes.Add("scope", "row");
            curRow.Cells.Add(curCell);

            // build the File Type cell
            curCell = new TableCell();
            // Cell.Text is written as raw HTML, so the type is encoded here by hand.
            curCell.Text = HttpUtility.HtmlEncode(fileType);
            curRow.Cells.Add(curCell);

            return curRow;
        }

        /// <summary>
        /// Fills every field from the first row of the ARCH_INCIDENT table; if that table is
        /// missing or empty, nothing is set and the controls keep their markup content.
        /// </summary>
        private void LoadFieldValues(DataSet dsTables)
        {
            int timeWorked;

            // Looked up by name, unlike tables 1 and 2 below, so this part does not depend on
            // table order in the DataSet.
            DataTable incidentTable = dsTables.Tables["ARCH_INCIDENT"];

            // Only the first row is read; any further rows in the table are ignored.
            if (ValidateTable(incidentTable))
            {
                DataRow incidentRow = incidentTable.Rows[0];

                // Begin populating field values
                txtTicketNumber.Text = GetColumnValue(incidentRow, "ARCH_INCIDENT_NUMBER");
                ltlOpenedDate.Text = GetColumnValue(incidentRow, "ARCH_INCIDENT_DTOPEN");
                ltlClosedDate.Text = GetColumnValue(incidentRow, "ARCH_INCIDENT_DTCLOSED");
                // Encoding comes before the newline replacement, so the added <br /> tags stay
                // markup while the stored text cannot add tags of its own; reversing the order
                // would encode the breaks too.
                txtIssueDescription.Text = HttpUtility.HtmlEncode(GetColumnValue(incidentRow, "ARCH_ISSUE")).Replace("\n", "<br />");
                txtIssueResolution.Text = HttpUtility.HtmlEncode(GetColumnValue(incidentRow, "ARCH_RESOLUTION")).Replace("\n", "<br />");
                // Passes "Closed" instead of the usual default, so a null status shows as Closed
                // rather than Unspecified.
                txtStatus.Text = GetColumnValue(incidentRow, "ARCH_INCIDENT_STATUS", "Closed");
                ddlPriority.Text = GetColumnValue(incidentRow, "ARCH_INCIDENT_PRIORITY");
                // The short description is always loaded, but its placeholder is shown only when
                // the system configuration turns the feature on.
                uxPlaceHolder_ShortDescription.Visible = Config.SysConfig.Incident.Features.ShortDescriptionEnabled;
                txtShortDescription.Text = HttpUtility.HtmlEncode(GetColumnValue(incidentRow, "ARCH_SHORT_DESCRIPTION")).Replace("\n", "<br />");

                try
                {
                    // Round-trips the value through DateTime.Parse; a null column gives
                    // "Unspecified", which fails to parse, and any DateFormatter output that Parse
                    // cannot read fails the same way.
                    txtFollowUp.Text = DateTime.Parse(GetColumnValue(incidentRow, "ARCH_INCIDENT_FUD")).ToShortDateString();
                }
                catch
                {
                    // Example: a null follow-up date gives "Unspecified" from GetColumnValue,
                    // Parse throws, and this branch shows "Unspecified" again.
                    txtFollowUp.Text = UnspecifiedText;
                }

                ltlIncidentAuthor.Text = HttpUtility.HtmlEncode(GetColumnValue(incidentRow, "ARCH_INCIDENT_AUTHOR"));

                ltlOpenedVia.Text = GetColumnValue(incidentRow, "ARCH_INCIDENT_SOURCE");
                // Only the exact source text "Schedule" changes the verb; any other source,
                // including "Unspecified", leaves ltlOpenedVerb untouched.
                if (ltlOpenedVia.Text == "Schedule")
                {
                    ltlOpenedVerb.Text = "from";
                }

                txtAuditHistory.Text = HttpUtility.HtmlEncode(GetColumnValue(incidentRow, "ARCH_AUDIT_HISTORY")).Replace("\n", "<br />");
                // SLA and approval history default to an empty string, not "Unspecified", so a
                // null column shows nothing.
                txtSlaHistory.Text = HttpUtility.HtmlEncode(GetColumnValue(incidentRow, "ARCH_INC_SLA_HISTORY", string.Empty)).Replace("\n", "<br />");
                txtApprovalHistory.Text = HttpUtility.HtmlEncode(GetColumnValue(incidentRow, "ARCH_INC_APPROVAL_HISTORY", string.Empty)).Replace("\n", "<br />");
                // Unlike the history fields, this value is neither encoded nor given line breaks;
                // the column's content goes into the page unchanged.
                txtSlaMatrix.Text = GetColumnValue(incidentRow, "ARCH_SLA_MATRIX", string.Empty);
                txtCustomerWorkHistory.Text = HttpUtility.HtmlEncode(GetColumnValue(incidentRow, "ARCH_CUST_WK_HISTORY")).Replace("\n", "<br />");
                txtWorkHistory.Text = HttpUtility.HtmlEncode(GetColumnValue(incidentRow, "ARCH_WK_HISTORY")).Replace("\n", "<br />");

                txtRouteCount.Text = GetColumnValue(incidentRow, "ARCH_ROUTE_COUNT");
                txtEscalationCount.Text = GetColumnValue(incidentRow, "ARCH_ESC_COUNT");

                // GetColumnValue is called with an empty default, so a null ARCH_OTN column writes
                // an empty string into the section's InnerHtml.
                if (GetColumnValue(incidentRow, "ARCH_OTN", "") != null)
                    uxOTNSection.InnerHtml = GetColumnValue(incidentRow, "ARCH_OTN", "");
                    
               
                // Each sub-loader reads the same incident row; their order does not matter except
                // that all of them run before the time-worked fields are set.
                LoadCustomerFieldValues(incidentRow);
                LoadAssigneeFieldValues(incidentRow);
                LoadGroupFieldValue(incidentRow);
                LoadClosedByFieldValue(incidentRow);
                // Assets come from table index 2 and custom fields from index 1, so these loaders
                // depend on the proxy keeping that table order.
                LoadAssetFieldValues(dsTables.Tables[2]);
                LoadCategoryFieldValue(incidentRow);
                LoadCustomFieldValues(dsTables.Tables[1]);

                UpdateEffectiveSLA(incidentRow);

                try
                {
                    // Reads the raw column, not GetColumnValue, so a null value becomes an empty
                    // string, which fails to parse and falls to zero.
                    timeWorked = int.Parse(incidentRow["ARCH_TIME_WORKED"].ToString());
                }
                catch
                {
                    timeWorked = 0;
                }

                // Minutes are split into hours and remaining minutes; for example 135 gives 2
                // hours and 15 minutes, and a failed parse shows 0 and 0.
                txtTotalTimeWorkedHr.Text = (timeWorked / 60).ToString();
                txtTotalTimeWorkedMin.Text = (timeWorked % 60).ToString();

            }
        }

        /// <summary>
        /// Builds the display name and the contact fields from the incident row, HTML-encoding each
        /// value before it is written to its literal.
        /// </summary>
        private void LoadCustomerFieldValues(DataRow srcRow)
        {
            if (srcRow != null)
            {
                string custName; ;
                string firstName;
                string lastName;

                DataRow row = srcRow;

                firstName = GetColumnValue(row, "ARCH_CUSTOMER_FIRST");
                lastName = GetColumnValue(row, "ARCH_CUSTOMER_LAST");

                // If either name part is null the whole name shows as "Unspecified" rather than
                // something like "John Unspecified".
                if (firstName == UnspecifiedText || lastName == UnspecifiedText)
                {
                    custName = UnspecifiedText;
                }
                else
                {
                    custName = firstName + " " + lastName;
                }

                // Trim removes the joining space when one part is an empty string, so "" plus
                // "Smith" shows as "Smith".
                txtCustomerName.Text = HttpUtility.HtmlEncode(custName.Trim());

                // Customer Number
                txtCustomerNumber.Text = HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CUST_NUMBER"));

                // Email
                txtCustomerEmail.Text = HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CUST_EMAIL"));

                // Location
                txtCustomerLocation.Text = HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CUST_LOCATION"));

                // Department
                txtCustomerDepartment.Text = HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CUST_DEPT"));

                // Company 
                txtCustomerCompany.Text = HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_COMPANY"));

                // Phone Number
                txtCustomerPhone.Text = HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CUST_PHONE"));
            }
        }

        private void LoadAssigneeFieldValues(DataRow srcRow)
        {
            if (srcRow != null)
            {
                // Assignee, group and closed-by each read one column from the same row; only the
                // closed-by loader uses a different default.
                txtAssignee.Text = HttpUtility.HtmlEncode(GetColumnValue(srcRow, "ARCH_INCIDENT_ASSIGNEE"));
            }
        }

        private void LoadGroupFieldValue(DataRow srcRow)
        {
            if (srcRow != null)
            {
                txtGroup.Text = HttpUtility.HtmlEncode(GetColumnValue(srcRow, "ARCH_INCIDENT_GROUP"));
            }
        }

        private void LoadClosedByFieldValue(DataRow srcRow)
        {
            if (srcRow != null)
            {
                // A null closed-by column shows "System" instead of "Unspecified".
                ltlClosedBy.Text = HttpUtility.HtmlEncode(GetColumnValue(srcRow, "ARCH_INCIDENT_CLOSED_BY", "System"));
            }
        }

        /// <summary>
        /// Writes each asset as rows of label and value cells into uxTable_Assets: name and type,
        /// then location and tag number, then one row per owner, with a spacer row between assets.
        /// </summary>
        private void LoadAssetFieldValues(DataTable srcTable)
        {
            if (ValidateTable(srcTable))
            {
                // Counts down the assets still to come, so the spacer row is added after every
                // asset but the last.
                int leftAssets = srcTable.Rows.Count;

                foreach (DataRow assetRow in srcTable.Rows)
                {
                    // Decremented before the asset is drawn; with three assets the values are 2, 1
                    // and 0, so spacers follow only the first two.
                    leftAssets--;
                    HtmlTableRow curRow = new HtmlTableRow();
                    HtmlTableCell curCell = new HtmlTableCell();

                    curCell.InnerText = "Name: ";
                    curCell.NoWrap = true;
                    curCell.Width = Unit.Percentage(20).ToString();
                    curRow.Cells.Add(curCell);

                    curCell = new HtmlTableCell();
                    curCell.InnerText = GetColumnValue(assetRow, "ARCH_ASSET_NAME");
                    curCell.NoWrap = true;
                    curCell.Width = Unit.Percentage(30).ToString();
                    curRow.Cells.Add(curCell);

                    curCell = new HtmlTableCell();
                    curCell.InnerText = "Type: ";
                    curCell.NoWrap = true;
                    curCell.Width = Unit.Percentage(20).ToString();
                    curRow.Cells.Add(curCell);

                    curCell = new HtmlTableCell();
                    curCell.InnerText = GetColumnValue(assetRow, "ARCH_ASSET_TYPE");
                    curCell.NoWrap = true;
                    curCell.Width = Unit.Percentage(30).ToString(); ;
                    curRow.Cells.Add(curCell);

                    uxTable_Assets.Rows.Add(curRow);

                    //New row
                    curRow = new HtmlTableRow();
                    curCell = new HtmlTableCell();

                    curCell.InnerText = "Location: ";
                    curCell.NoWrap = true;
                    curCell.Width = Unit.Percentage(20).ToString();
                    curRow.Cells.Add(curCell);

                    curCell = new HtmlTableCell();
                    curCell.InnerText = GetColumnValue(assetRow, "ARCH_ASSET_LOCATION");
                    curCell.NoWrap = true;
                    curCell.Width = Unit.Percentage(30).ToString();
                    curRow.Cells.Add(curCell);

                    curCell = new HtmlTableCell();
                    curCell.InnerText = "Tag Number: ";
                    curCell.NoWrap = true;
                    curCell.Width = Unit.Percentage(20).ToString();
                    curRow.Cells.Add(curCell);

                    curCell = new HtmlTableCell();
                    curCell.InnerText = GetColumnValue(assetRow, "ARCH_ASSET_TAG_NUMBER");
                    curCell.NoWrap = true;
                    curCell.Width = Unit.Percentage(30).ToString(); ;
                    curRow.Cells.Add(curCell);

                    uxTable_Assets.Rows.Add(curRow);
                    
                    //New row
                    curRow = new HtmlTableRow();
                    curCell = new HtmlTableCell();

                    curCell.InnerText = "Owners: ";
                    curCell.NoWrap = true;
                    curCell.Width = Unit.Percentage(20).ToString();
                    curRow.Cells.Add(curCell);

                    // Owners are stored as one pipe-separated string; a null column gives
                    // "Unspecified", which splits into a single owner.
                    string[] owners = GetColumnValue(assetRow, "ARCH_ASSET_OWNER").Split('|');
                    
                    foreach(string owner in owners)
                    {
                        // The first owner shares the row that already holds the "Owners: " label;
                        // each later owner gets a new row with a blank label cell, so "A|B" makes
                        // two rows.
                        if (curRow.Cells.Count == 1)
                        {
                            curCell = new HtmlTableCell();
                            curCell.InnerText = owner;
                            curCell.NoWrap = true;
                            curCell.ColSpan = 3;
                            curCell.Width = Unit.Percentage(80).ToString(); ;
                            curRow.Cells.Add(curCell);
                        }
                        else
                        {
                            // A new row is started here because the previous row was already added
                            // to the table at the end of the last pass.
                            curRow = new HtmlTableRow();
                            curCell = new HtmlTableCell();
                            curCell.InnerText = " ";
                            curCell.NoWrap = true;
                            curCell.Width = Unit.Percentage(20).ToString();
                            curRow.Cells.Add(curCell);

                            curCell = new HtmlTableCell();
                            curCell.InnerText = owner;
                            curCell.NoWrap = true;
                            curCell.ColSpan = 3;
                            curCell.Width = Unit.Percentage(80).ToString(); ;
                            curRow.Cells.Add(curCell);
                        }
                        uxTable_Assets.Rows.Add(curRow);
                    }
                    
                    // A spacer with a non-breaking space keeps the empty row visible in the
                    // layout.
                    if (leftAssets > 0)
                    {
                        curRow = new HtmlTableRow();
                        curCell = new HtmlTableCell();
                        curCell.InnerHtml = "&nbsp;";
                        curCell.NoWrap = true;
                        curCell.ColSpan = 5;
                        curCell.Width = Unit.Percentage(100).ToString(); ;
                        curRow.Cells.Add(curCell);
                        uxTable_Assets.Rows.Add(curRow);
                    }
                }
            }
        }

        /// <summary>
        /// Appends all five category levels to the literal, each followed by a line break; null
        /// levels become empty strings, so five breaks are always written.
        /// </summary>
        private void LoadCategoryFieldValue(DataRow srcRow)
        {
            if (srcRow != null)
            {
                DataRow row = srcRow;

                // The literal is appended to, not replaced, so the category text follows whatever
                // text the control already holds.
                lstCategories.Text += HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CATEGORY1", "")) + "<br />";
                lstCategories.Text += HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CATEGORY2", "")) + "<br />";
                lstCategories.Text += HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CATEGORY3", "")) + "<br />";
                lstCategories.Text += HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CATEGORY4", "")) + "<br />";
                lstCategories.Text += HttpUtility.HtmlEncode(GetColumnValue(row, "ARCH_CATEGORY5", "")) + "<br />";
            }
        }

        /// <summary>
        /// Adds one row per custom field, holding a label cell and a value cell, to phCustomFields;
        /// the section label row is shown only when the table has rows.
        /// </summary>
        private void LoadCustomFieldValues(DataTable srcTable)
        {
            HtmlTableRow curRow = null;
            HtmlTableCell curCell;
            string customLabel = "";
            string customValue = "";

            // Hide empty tables
            trCustomSectionLabel.Visible = false;

            // If table 1 is missing or empty, the label row stays hidden and no rows are added.
            if (ValidateTable(srcTable))
            {
                trCustomSectionLabel.Visible = true;
                curRow = new HtmlTableRow();
                
                foreach (DataRow customRow in srcTable.Rows)
                {
                    // Custom label
                    customLabel = GetColumnValue(customRow, "ARCH_CUSTOM_FIELD_LABEL");
                    // Makes sure every label ends with exactly one colon; for example "Color"
                    // becomes "Color:" while "Color:" is left as it is.
                    if (!customLabel.EndsWith(":"))
                    {
                        customLabel += ":";
                    }
                    curCell = new HtmlTableCell("td");
                    curCell.NoWrap = true;
                    // Sets 1% for the label and 99% for the value, so the label column shrinks to
                    // fit its text and the value column takes up the rest of the row.
                    curCell.Width = "1%"; // prevents wrapping
                    curCell.InnerText = customLabel;
                    curRow.Cells.Add(curCell);

                    // Custom field                    
                    curCell = new HtmlTableCell("td");
                    curCell.Width = "99%";
                    customValue = GetColumnValue(customRow, "ARCH_CUSTOM_FIELD_VALUE");
                    // Adds a space after each comma so multi-value fields wrap; for example
                    // "red,blue" shows as "red, blue". InnerText encodes the result.
                    curCell.InnerText = customValue.Replace(",", ", "); 
                    curRow.Cells.Add(curCell);

                    // add table row
                    if (curRow != null)
                    {
                        phCustomFields.Controls.Add(curRow);
                    }
                    // A new row is made for the next field because the current one now belongs to
                    // the placeholder.
                    curRow = new HtmlTableRow();
                }
            }
        }

        /// <summary>
        /// Shows the stored SLA column text, or "Unspecified" when it is null.
        /// </summary>
        private void UpdateEffectiveSLA(DataRow drSrc)
        {
            this.txtEffectiveSLA.Text = GetColumnValue(drSrc, "ARCH_INCIDENT_SLA");
        }

        /// <summary>
        /// Redirect with endResponse true stops the rest of Page_Load, so no incident data is
        /// fetched for a user without the role.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Overload that uses "Unspecified" as the null default.
        /// </summary>
        private string GetColumnValue(DataRow row, string columnName)
        {
            return GetColumnValue(row, columnName, UnspecifiedText);
        }

        /// <summary>
        /// Returns display text for one column: the default for a null row or a DB-null value,
        /// DateFormatter output for DateTime values, and ToString for everything else.
        /// </summary>
        private string GetColumnValue(DataRow row, string columnName, string defaultValue)
        {
            // IsNull throws for a column name that is not in the table, so callers must use names
            // the proxy's result set contains.
            if (row == null || row.IsNull(columnName))
            {
                return defaultValue;
            }
            else
            {
                // Dates are formatted here, so every DateTime column on the page shares
                // DateFormatter's format, including the follow-up date that is parsed again later.
                if (row[columnName] is DateTime)
                {
                    return DateFormatter.FormatDate((DateTime)row[columnName]);
                }
                else
                {
                    return row[columnName].ToString();
                }
            }
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Wires the Load handler before base.OnInit, so Page_Load is attached before the page
        /// lifecycle reaches the Load event.
        /// </summary>
        override protected void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
