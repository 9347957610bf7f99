/*
 * Builds the sections of an HTML diagnosis report as server-side HtmlTable controls, mostly by
 * appending rows to a report table the caller passes in. Four of the section builders (service
 * contract statuses, purchase statuses, change types, email rules) follow one pattern. Each loads
 * its entities through a collection service, adds a row wrapping a small table with a header and a
 * count, and only when the count is above zero adds a second row wrapping a table with one row per
 * entity. The configuration item status builder follows the same pattern but adds leading spacers
 * and shows only two columns. Cells come from the class's GenerateHeaderCell, GenerateContentCell,
 * GenerateSpacerCell and GenerateHtmlContentCell helpers and its Css constants. Other helpers
 * render the workflow template hierarchy from a data reader, render a workflow item tree
 * recursively, add label/value rows, and assemble a connection string with its password masked.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using System.Data;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Utilities;
using Telerik.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using System.Data.SqlClient;

namespace Fenvolia.cSupport.Web.UI.Configuration
{
    internal sealed partial class Utilities
    {
        private Hashtable _originalAdapters = new Hashtable();

        #region report generation
        /// <summary>
        /// Appends the service contract custom-status section to the report: one row with the
        /// count, then, if any statuses exist, one row holding a Label / Alternate Label on EUD /
        /// Type table.
        /// </summary>
        private void AddServiceContractStatusesReport(HtmlTable diagnosisReport)
        {
            // The load span is built with true, and all three fields the rows read (Label,
            // EudLabel, Type) come from this one call.
            ServiceContractStatusCollection statusCategories = ServiceContractStatusCollectionService.Get(new ServiceContractStatusLoadSpan(true));
            HtmlTableRow contentRow;
            HtmlTableCell contentCell;
            // The count is laid out in its own nested table, which is then placed in a single cell
            // of the report row.
            HtmlTable customStatusContent = new HtmlTable();
            customStatusContent.Width = "100%";
            customStatusContent.Border = 0;
            // custom status count row
            contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateHeaderCell("Custom Status", "100%", 3, "10"));
            customStatusContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateContentCell("Number of Custom Statuses:", "1%", true));
            contentRow.Cells.Add(GenerateSpacerCell());
            // An empty collection still produces this section, showing "0", and the list below is
            // skipped.
            contentRow.Cells.Add(GenerateContentCell(statusCategories.Count.ToString(), "99%"));
            customStatusContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            contentCell = new HtmlTableCell("td");
            contentCell.Attributes.Add("style", CssTableCellConstant);
            contentCell.Controls.Add(customStatusContent);
            // The count cell spans two report columns, while the list cell below spans three.
            contentCell.ColSpan = 2;
            contentRow.Cells.Add(contentCell);
            diagnosisReport.Rows.Add(contentRow);
            // With no statuses the section ends after the count row, so the report has no empty
            // list table.
            if (statusCategories.Count > 0)
            {
                HtmlTable customStatusListContent = new HtmlTable();
                customStatusListContent.Width = "100%";
                customStatusListContent.Border = 0;
                // add statuses heading row
                contentRow = new HtmlTableRow();
                contentRow.Cells.Add(GenerateSpacerCell("5"));
                // Label and alternate-label columns are sized at 1% and Type at 100%, so the first
                // columns shrink to their text and Type takes the remaining width.
                contentRow.Cells.Add(GenerateContentCell("Label", "1%", true, CssHeaderConstant));
                contentRow.Cells.Add(GenerateSpacerCell());
                contentRow.Cells.Add(GenerateContentCell("Alternate Label on EUD", "1%", true, CssHeaderConstant));
                contentRow.Cells.Add(GenerateSpacerCell());
                contentRow.Cells.Add(GenerateContentCell("Type", "100%", CssHeaderConstant));
                customStatusListContent.Rows.Add(contentRow);
                // One row per status, in the order the collection returns them; each row repeats
                // the heading's spacer pattern so its cells line up under the headings.
                foreach (ServiceContractStatus status in statusCategories)
                {
                    contentRow = new HtmlTableRow();
                    contentRow.Cells.Add(GenerateSpacerCell("5"));
                    contentRow.Cells.Add(GenerateContentCell(status.Label, "1%", true));
                    contentRow.Cells.Add(GenerateSpacerCell());
                    contentRow.Cells.Add(GenerateContentCell(status.EudLabel, "1%", true));
                    contentRow.Cells.Add(GenerateSpacerCell());
                    // Type is shown through ToString, so the cell shows the text form of whatever
                    // value Type holds.
                    contentRow.Cells.Add(GenerateContentCell(status.Type.ToString(), "1%"));
                    customStatusListContent.Rows.Add(contentRow);
                }
                contentRow = new HtmlTableRow();
                contentCell = new HtmlTableCell("td");
                contentCell.Attributes.Add("style", CssTableCellConstant);
                contentCell.Controls.Add(customStatusListContent);
                // The list table is wrapped like the count table, in a styled cell appended as a
                // new report row.
                contentCell.ColSpan = 3;
                contentRow.Cells.Add(contentCell);
                diagnosisReport.Rows.Add(contentRow);
            }
        }

        /// <summary>
        /// Same layout and steps as the service contract section, but reading purchase statuses
        /// from PurchaseStatusCollectionService.
        /// </summary>
        private void AddPurchaseStatusesReport(HtmlTable diagnosisReport)
        {
            PurchaseStatusCollection statusCategories = PurchaseStatusCollectionService.Get(new PurchaseStatusLoadSpan(true));
            HtmlTableRow contentRow;
            HtmlTableCell contentCell;
            HtmlTable customStatusContent = new HtmlTable();
            customStatusContent.Width = "100%";
            customStatusContent.Border = 0;
            // custom status count row
            contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateHeaderCell("Custom Status", "100%", 3, "10"));
            customStatusContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateContentCell("Number of Custom Statuses:", "1%", true));
            contentRow.Cells.Add(GenerateSpacerCell());
            contentRow.Cells.Add(GenerateContentCell(statusCategories.Count.ToString(), "99%"));
            customStatusContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            contentCell = new HtmlTableCell("td");
            contentCell.Attributes.Add("style", CssTableCellConstant);
            contentCell.Controls.Add(customStatusContent);
            contentCell.ColSpan = 2;
            contentRow.Cells.Add(contentCell);
            diagnosisReport.Rows.Add(contentRow);
            if (statusCategories.Count > 0)
            {
                HtmlTable customStatusListContent = new HtmlTable();
                customStatusListContent.Width = "100%";
                customStatusListContent.Border = 0;
                // add statuses heading row
                contentRow = new HtmlTableRow();
                contentRow.Cells.Add(GenerateSpacerCell("5"));
                contentRow.Cells.Add(GenerateContentCell("Label", "1%", true, CssHeaderConstant));
                contentRow.Cells.Add(GenerateSpacerCell());
                contentRow.Cells.Add(GenerateContentCell("Alternate Label on EUD", "1%", true, CssHeaderConstant));
                contentRow.Cells.Add(GenerateSpacerCell());
                contentRow.Cells.Add(GenerateContentCell("Type", "100%", CssHeaderConstant));
                customStatusListContent.Rows.Add(contentRow);
                foreach (PurchaseStatus status in statusCategories)
                {
                    contentRow = new HtmlTableRow();
                    contentRow.Cells.Add(GenerateSpacerCell("5"));
                    contentRow.Cells.Add(GenerateContentCell(status.Label, "1%", true));
                    contentRow.Cells.Add(GenerateSpacerCell());
                    contentRow.Cells.Add(GenerateContentCell(status.EudLabel, "1%", true));
                    contentRow.Cells.Add(GenerateSpacerCell());
                    contentRow.Cells.Add(GenerateContentCell(status.Type.ToString(), "1%"));
                    customStatusListContent.Rows.Add(contentRow);
                }
                contentRow = new HtmlTableRow();
                contentCell = new HtmlTableCell("td");
                contentCell.Attributes.Add("style", CssTableCellConstant);
                contentCell.Controls.Add(customStatusListContent);
                contentCell.ColSpan = 3;
                contentRow.Cells.Add(contentCell);
                diagnosisReport.Rows.Add(contentRow);
            }
        }

        /// <summary>
        /// Configuration item variant: the count rows start with a 5-wide spacer, and the list has
        /// only Label and Alternate Label on EUD columns with no Type.
        /// </summary>
        private void AddConfigurationItemStatusesReport(HtmlTable diagnosisReport)
        {
            ConfigurationItemStatusCollection statusCategories = ConfigurationItemStatusCollectionService.Get(new ConfigurationItemStatusLoadSpan(true));
            HtmlTableRow contentRow;
            HtmlTableCell contentCell;
            HtmlTable customStatusContent = new HtmlTable();
            customStatusContent.Width = "100%";
            customStatusContent.Border = 0;
            // custom status count row
            contentRow = new HtmlTableRow();
            // The leading spacer sits before the header and count cells in these rows.
            contentRow.Cells.Add(GenerateSpacerCell("5"));
            contentRow.Cells.Add(GenerateHeaderCell("Custom Status", "100%", 3, "10"));
            customStatusContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateSpacerCell("5"));
            contentRow.Cells.Add(GenerateContentCell("Number of Custom Statuses:", "1%", true));
            contentRow.Cells.Add(GenerateSpacerCell());
            contentRow.Cells.Add(GenerateContentCell(statusCategories.Count.ToString(), "99%"));
            customStatusContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            contentCell = new HtmlTableCell("td");
            contentCell.Attributes.Add("style", CssTableCellConstant);
            contentCell.Controls.Add(customStatusContent);
            contentCell.ColSpan = 2;
            contentRow.Cells.Add(contentCell);
            diagnosisReport.Rows.Add(contentRow);
            if (statusCategories.Count > 0)
            {
                HtmlTable customStatusListContent = new HtmlTable();
                customStatusListContent.Width = "100%";
                customStatusListContent.Border = 0;
                // add statuses heading row
                contentRow = new HtmlTableRow();
                contentRow.Cells.Add(GenerateSpacerCell("5"));
                contentRow.Cells.Add(GenerateContentCell("Label", "1%", true, CssHeaderConstant));
                contentRow.Cells.Add(GenerateSpacerCell());
                // The alternate-label heading takes the 100% width here because it is the last
                // column.
                contentRow.Cells.Add(GenerateContentCell("Alternate Label on EUD", "100%", CssHeaderConstant));
                customStatusListContent.Rows.Add(contentRow);
                foreach (ConfigurationItemStatus status in statusCategories)
                {
                    contentRow = new HtmlTableRow();
                    contentRow.Cells.Add(GenerateSpacerCell("5"));
                    contentRow.Cells.Add(GenerateContentCell(status.Label, "1%", true));
                    contentRow.Cells.Add(GenerateSpacerCell());
                    // LabelOnEud is rendered through ToString, whereas the other sections read a
                    // string EudLabel.
                    contentRow.Cells.Add(GenerateContentCell(status.LabelOnEud.ToString(), "1%"));
                    customStatusListContent.Rows.Add(contentRow);
                }
                contentRow = new HtmlTableRow();
                contentCell = new HtmlTableCell("td");
                contentCell.Attributes.Add("style", CssTableCellConstant);
                contentCell.Controls.Add(customStatusListContent);
                contentCell.ColSpan = 3;
                contentRow.Cells.Add(contentCell);
                diagnosisReport.Rows.Add(contentRow);
            }
        }

        /// <summary>
        /// Appends the custom change type section with the same count-then-list layout and columns
        /// as the status sections; only the header and count labels differ.
        /// </summary>
        private void AddChangeTypeReport(HtmlTable diagnosisReport)
        {
            CustomChangeTypeCollection statusCategories = CustomChangeTypeCollectionService.Get(new CustomChangeTypeLoadSpan(true));
            HtmlTableRow contentRow;
            HtmlTableCell contentCell;
            HtmlTable customStatusContent = new HtmlTable();
            customStatusContent.Width = "100%";
            customStatusContent.Border = 0;
            // custom change type count row
            contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateHeaderCell("Custom Change Type", "100%", 3, "10"));
            customStatusContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateContentCell("Number of Custom Change Types:", "1%", true));
            contentRow.Cells.Add(GenerateSpacerCell());
            contentRow.Cells.Add(GenerateContentCell(statusCategories.Count.ToString(), "99%"));
            customStatusContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            contentCell = new HtmlTableCell("td");
            contentCell.Attributes.Add("style", CssTableCellConstant);
            contentCell.Controls.Add(customStatusContent);
            contentCell.ColSpan = 2;
            contentRow.Cells.Add(contentCell);
            diagnosisReport.Rows.Add(contentRow);
            if (statusCategories.Count > 0)
            {
                HtmlTable customStatusListContent = new HtmlTable();
                customStatusListContent.Width = "100%";
                customStatusListContent.Border = 0;
                // add change types heading row
                contentRow = new HtmlTableRow();
                contentRow.Cells.Add(GenerateSpacerCell("5"));
                contentRow.Cells.Add(GenerateContentCell("Label", "1%", true, CssHeaderConstant));
                contentRow.Cells.Add(GenerateSpacerCell());
                contentRow.Cells.Add(GenerateContentCell("Alternate Label on EUD", "1%", true, CssHeaderConstant));
                contentRow.Cells.Add(GenerateSpacerCell());
                contentRow.Cells.Add(GenerateContentCell("Type", "100%", CssHeaderConstant));
                customStatusListContent.Rows.Add(contentRow);
                foreach (CustomChangeType status in statusCategories)
                {
                    contentRow = new HtmlTableRow();
                    contentRow.Cells.Add(GenerateSpacerCell("5"));
                    contentRow.Cells.Add(GenerateContentCell(status.Label, "1%", true));
                    contentRow.Cells.Add(GenerateSpacerCell());
                    contentRow.Cells.Add(GenerateContentCell(status.EudLabel, "1%", true));
                    contentRow.Cells.Add(GenerateSpacerCell());
                    contentRow.Cells.Add(GenerateContentCell(status.Type.ToString(), "1%"));
                    customStatusListContent.Rows.Add(contentRow);
                }
                contentRow = new HtmlTableRow();
                contentCell = new HtmlTableCell("td");
                contentCell.Attributes.Add("style", CssTableCellConstant);
                contentCell.Controls.Add(customStatusListContent);
                contentCell.ColSpan = 3;
                contentRow.Cells.Add(contentCell);
                diagnosisReport.Rows.Add(contentRow);
            }
        }

        /// <summary>
        /// Appends the email rules section: a count row, then, if rules exist, a fixed-width Name /
        /// Template / Active table, where each rule's template name is looked up separately.
        /// </summary>
        private void AddRulesReport(HtmlTable diagnosisReport)
        {
            // The span starts from false and enables only Name, Active and the actions'
            // ActionGuid, which are the fields this method reads from each rule.
            EmailMessageRuleLoadSpan emailrules = new EmailMessageRuleLoadSpan(false);
            emailrules.Name.Load = true;
            emailrules.Active.Load = true;
            emailrules.Actions.ActionGuid.Load = true;
            EmailMessageRuleCollection emrules = EmailMessageRuleCollectionService.Get(emailrules);

            HtmlTableRow contentRow;
            HtmlTableCell contentCell;
            HtmlTable rulesContent = new HtmlTable();
            rulesContent.Width = "100%";
            rulesContent.Border = 0;
            // email rule count row
            contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateHeaderCell("Email Rules", "100%", 3, "10"));
            rulesContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateContentCell("Number of Email Rules:", "1%", true));
            contentRow.Cells.Add(GenerateSpacerCell());
            contentRow.Cells.Add(GenerateContentCell(emrules.Count.ToString(), "99%"));
            rulesContent.Rows.Add(contentRow);
            contentRow = new HtmlTableRow();
            // Unlike the status sections, this report row begins with a spacer cell before the
            // wrapped count table, which spans 6 columns.
            contentRow.Cells.Add(GenerateSpacerCell());
            contentCell = new HtmlTableCell("td");
            contentCell.Attributes.Add("style", CssTableCellConstant);
            contentCell.Controls.Add(rulesContent);
            contentCell.ColSpan = 6;
            contentRow.Cells.Add(contentCell);
            diagnosisReport.Rows.Add(contentRow);

            if (emrules.Count > 0)
            {
                HtmlTable rulesListContent = new HtmlTable();
                // Fixed pixel widths are used here: Name 250 + Template 150 + Active 20 = 420, the
                // table width, with spacer cells added on top.
                rulesListContent.Width = "420";
                rulesListContent.Border = 0;
                // add rules heading row
                contentRow = new HtmlTableRow();
                contentRow.Cells.Add(GenerateSpacerCell("5"));
                contentRow.Cells.Add(GenerateContentCell("Name", "250", true, CssHeaderConstant));
                contentRow.Cells.Add(GenerateSpacerCell());
                contentRow.Cells.Add(GenerateContentCell("Template", "150", CssHeaderConstant));
                contentRow.Cells.Add(GenerateSpacerCell());
                contentRow.Cells.Add(GenerateContentCell("Active", "20", CssHeaderConstant));
                rulesListContent.Rows.Add(contentRow);
                foreach (EmailMessageRule status in emrules)
                {
                    // A fresh span per rule that loads only the template's Name, the only template
                    // field shown.
                    IncidentTemplateLoadSpan itls = new IncidentTemplateLoadSpan(false);
                    itls.Name.Load = true;
                    IncidentTemplate temp = null;
                    try
                    {
                        // Only the first action's ActionGuid is used as the template key; a rule
                        // with no actions gets null and an empty Template cell without a lookup.
                        temp = status.Actions.Count > 0 ? IncidentTemplateService.Get(status.Actions[0].ActionGuid, itls) : null;
                    }
                    catch (Exception)
                    {
                        // No template has the key (it was deleted): the rule is listed without one.
                    }
                    contentRow = new HtmlTableRow();
                    contentRow.Cells.Add(GenerateSpacerCell("5"));
                    contentRow.Cells.Add(GenerateContentCell(status.Name, "250", false));
                    contentRow.Cells.Add(GenerateSpacerCell());
                    // When no template was found, whether from no actions or a failed lookup, the
                    // cell is an empty string.
                    contentRow.Cells.Add(GenerateContentCell(temp != null ? temp.Name : string.Empty, "150", true));
                    contentRow.Cells.Add(GenerateSpacerCell());
                    // The Active flag is shown as "Yes" or "No".
                    contentRow.Cells.Add(GenerateContentCell(status.Active ? "Yes" : "No", "20", true));
                    rulesListContent.Rows.Add(contentRow);
                }
                contentRow = new HtmlTableRow();
                contentRow.Cells.Add(GenerateSpacerCell());
                contentCell = new HtmlTableCell("td");
                contentCell.Attributes.Add("style", CssTableCellConstant);
                contentCell.Controls.Add(rulesListContent);
                contentCell.ColSpan = 3;
                contentRow.Cells.Add(contentCell);
                diagnosisReport.Rows.Add(contentRow);
            }
        }

        /// <summary>
        /// Builds and returns a standalone table listing every workflow template with its indent
        /// and dependency, read row by row from GetAllTemplatesAndHierarchies.
        /// </summary>
        private HtmlTable RenderTemplateHierarchy()
        {
            // The proxy service and the reader are both released in the finally block, even if
            // reading or building rows throws.
            WorkflowTemplateProxyService workflowTemplates = new WorkflowTemplateProxyService();
            IDataReader reader = null;
            HtmlTable all = new HtmlTable();
            all.Width = "100%";
            all.Border = 0;

            HtmlTableRow row = null;
            HtmlTableCell cell = null;
            StringBuilder sb = null;
            string id = "";
            string name = "";
            int parentId = 0;
            string parent = "";
            int indent = -1;

            try
            {
                reader = workflowTemplates.GetAllTemplatesAndHierarchies();

                row = new HtmlTableRow();
                cell = new HtmlTableCell("td");
                // Cell IDs are fixed for the heading and suffixed with the template id for data
                // rows, so each cell gets a distinct ID when ids are unique.
                cell.ID = "templateSpacer";
                cell.Attributes.Add("style", CssTableCellConstant);
                cell.Width = "5";
                cell.InnerHtml = "&nbsp;";
                cell.NoWrap = true;
                row.Cells.Add(cell);
                cell = new HtmlTableCell("td");
                cell.ID = "templateHeader";
                cell.Attributes.Add("style", CssHeaderConstant);
                cell.Width = "100%";
                cell.InnerText = "Name";
                cell.NoWrap = true;
                row.Cells.Add(cell);
                all.Rows.Add(row);

                // Rows are emitted in the reader's order, so any nesting in the output relies on
                // the order the query returns.
                while (reader.Read())
                {
                    // The reader's columns are read by position: 0 id, 1 name, 2 indent level, 3
                    // parent id, 4 parent name; 3 and 4 may be DBNull.
                    id = reader.GetInt32(0).ToString();

                    row = new HtmlTableRow();
                    // add the spacer cell
                    cell = new HtmlTableCell("td");
                    cell.ID = "templateSpacer" + id;
                    cell.Attributes.Add("style", CssTableCellConstant);
                    cell.Width = "5";
                    cell.InnerHtml = "&nbsp;";
                    cell.NoWrap = true;
                    row.Cells.Add(cell);

                    cell = new HtmlTableCell("td");
                    cell.ID = "template" + id;
                    cell.Width = "100%";
                    cell.NoWrap = true;

                    name = reader.GetString(1);
                    indent = reader.GetInt32(2);

                    // A DBNull parent id becomes 0, which below means no dependency to show.
                    if (!reader.IsDBNull(3))
                        parentId = reader.GetInt32(3);
                    else
                        parentId = 0;

                    // A DBNull parent name becomes an empty string.
                    if (!reader.IsDBNull(4))
                        parent = reader.GetString(4);
                    else
                        parent = "";

                    cell.Attributes.Add("style", CssTableCellConstant);

                    sb = new StringBuilder();
                    // The indent level is turned into a pixel width of 20 per level; for example,
                    // level 2 gives a 40px span before the name.
                    sb.AppendFormat("<span style=\"width:{0}px\"></span>", (indent * 20));
                    // The name is HTML-encoded because the cell content is set through InnerHtml.
                    sb.Append(HttpUtility.HtmlEncode(name));

                    // The "Depends on closure of" note is added only for a non-zero parent id,
                    // with the parent name encoded as well.
                    if (parentId != 0)
                        sb.Append(string.Format(" (Depends on closure of {0})", HttpUtility.HtmlEncode(parent)));

                    cell.InnerHtml = sb.ToString();
                    row.Cells.Add(cell);
                    all.Rows.Add(row);
                }
            }
            finally
            {
                // Closing the reader before disposing the service releases the read first; reader
                // is null here if the call that returns it threw.
                if (reader != null)
                    reader.Close();

                workflowTemplates.Dispose();
            }

            // The finished table is returned to the caller for placement, not added to a report
            // here.
            return all;
        }

        /// <summary>
        /// Adds one row for the item and then, depth first, rows for all its descendants, so each
        /// child appears right after its parent.
        /// </summary>
        private void AddChangeWorkflowItem(WorkflowItem item, int indent, HtmlTable table)
        {
            HtmlTableRow contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateSpacerCell("5"));
            // The indent value is used directly as the span width in pixels, and the item name is
            // HTML-encoded before going into the HTML cell.
            contentRow.Cells.Add(GenerateHtmlContentCell(string.Format("<span style=\"width:{0}px\"></span>{1}", indent.ToString(), HttpUtility.HtmlEncode(item.Name)), "100%", true));
            table.Rows.Add(contentRow);

            foreach (WorkflowItem child in item.ChildItems)
            {
                // Each level adds 20 to the indent: starting from 0, a child gets 20px and a
                // grandchild 40px.
                AddChangeWorkflowItem(child, indent + 20, table);
            }
        }

        /// <summary>
        /// Adds a label, spacer, value row to the given table and returns that same row to the
        /// caller; the 1%/99% widths keep the label narrow and give the value the rest.
        /// </summary>
        private HtmlTableRow AddNameValueRow(HtmlTable table, string label, string data)
        {
            HtmlTableRow contentRow = new HtmlTableRow();
            contentRow.Cells.Add(GenerateContentCell(label, "1%", true));
            contentRow.Cells.Add(GenerateSpacerCell());
            contentRow.Cells.Add(GenerateContentCell(data, "99%", true));
            table.Rows.Add(contentRow);

            return contentRow;
        }

        /// <summary>
        /// Builds a display connection string from the definition's base string, adding either a
        /// trusted-connection setting or a user id and a masked password.
        /// </summary>
        private string GetAssetIntegrationConnectionString(AssetRDBIntegrationDefinition def)
        {
            StringBuilder constr = new StringBuilder(def.ConnectionString);

            // Get the credentials from the definition
            string user = def.User;

            // The password written into the result is always this fixed mask, never a value read
            // from the definition.
            string password = "******";
            // A ';' is appended unless the string already ends with one, so the parts added next
            // form separate key=value pairs; "Server=a;Database=b" becomes "Server=a;Database=b;".
            constr.Append(constr.ToString().EndsWith(";") ? string.Empty : ";");
            // Add the user and password back to the connection string
            if (def.WindowsAuthentication)
            {
                // The check lowercases the whole string, so an existing Trusted_Connection key in
                // any letter case stops a second one being added.
                if (!constr.ToString().ToLower().Contains("trusted_connection"))
                {
                    constr.Append("Trusted_Connection=True;");
                }
            }
            else
            {
                // An empty user adds no User Id part; otherwise, for user "u", the SQL branch adds
                // "User Id=u;Password=******;".
                constr.Append(user == string.Empty ? string.Empty : string.Format("User Id={0};", user));
                constr.Append(password == string.Empty ? string.Empty : string.Format("Password={0};", password));
            }

            // The result always ends with ';' after the parts are added, for example
            // "Server=a;Trusted_Connection=True;".
            return constr.ToString();
        }
        #endregion
    }
}
